/*
 * Stores a string value for a UI element that requires a RectTransform.
 */
using UnityEngine;

[RequireComponent(typeof(RectTransform))]
public class DropDownItem : MonoBehaviour {
    public string value;
}
