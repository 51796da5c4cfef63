/*
 * Makes a UI element follow the player at a fixed offset.
 */
using UnityEngine;

public class PlayerLabel : MonoBehaviour
{
    public GameObject player;
    public Vector3 offset = new Vector3(2f, 2f, 0f);
    private RectTransform rectTransform;

    private void Awake()
    {
        rectTransform = GetComponent<RectTransform>();
    }

    void FixedUpdate()
    {
        // Runs every physics step; the offset, by default (2, 2, 0), is added in world space.
        rectTransform.position = player.transform.position + offset;
    }
}
