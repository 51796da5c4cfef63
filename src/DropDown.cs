/*
 * Stores a string value on a UI object that has a RectTransform.
 */
using UnityEngine;

[RequireComponent(typeof(RectTransform))]
public class DropDown : MonoBehaviour {
    public string value;
}
