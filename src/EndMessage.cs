/*
 * An empty MonoBehaviour component that holds no fields or methods.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

using Photon.Chat;
using Photon.Pun;


public class EndMessage : MonoBehaviour
{
}
