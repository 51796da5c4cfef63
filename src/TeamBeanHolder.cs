/*
 * Attaches a team and an integer index to a game object.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TeamBeanHolder : MonoBehaviour {
	public Team team;
	public int index;
}
