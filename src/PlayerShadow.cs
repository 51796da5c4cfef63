/*
 * Destroys the assigned shadow object on Awake when settings turn player shadows off.
 */
using UnityEngine;

public class PlayerShadow : MonoBehaviour
{
    public GameObject shadow;
    /// <summary>
    /// Stays true unless Awake destroys the shadow.
    /// </summary>
    private bool isEnabled = true;

    private void Awake()
    {
        if (!Settings.getShowPlayerShadows())
        {
            isEnabled = false;
            Destroy(shadow);
        }
    }

    void FixedUpdate()
    {
    }
}
