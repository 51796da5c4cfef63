/*
 * Sets the court sprite and the camera's background colour from the court type stored in Settings
 * when the scene starts. Each of five exact, case-sensitive strings selects one sprite and colour
 * pair assigned in the Inspector. Any other string leaves both as they were.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class Court : MonoBehaviour
{
    /// <summary>
    /// UP and DOWN carry opposite signs (1 and -1), and ChallengeManager's side test only compares
    /// against DOWN.
    /// </summary>
    public enum Side
    {
        UP = 1,
        DOWN = -1
    }

    public Sprite plastic;
    public Color plasticBackColor;
    public Sprite conctrete;
    public Color concreteBackColor;
    public Sprite red;
    public Color redBackColor;
    public Sprite grass;
    public Color grassBackColor;
    public Sprite wood;
    public Color woodBackColor;
    public Camera mainCamera;

    void Start()
    {
        string courtType = Settings.getCourtType();
        if (courtType == "Plastic")
        {
            gameObject.GetComponent<SpriteRenderer>().sprite = plastic;
            mainCamera.backgroundColor = plasticBackColor;
        }
        if (courtType == "Concrete")
        {
            gameObject.GetComponent<SpriteRenderer>().sprite = conctrete;
            mainCamera.backgroundColor = concreteBackColor;
        }
        if (courtType == "Red")
        {
            gameObject.GetComponent<SpriteRenderer>().sprite = red;
            mainCamera.backgroundColor = redBackColor;
        }
        if (courtType == "Grass")
        {
            gameObject.GetComponent<SpriteRenderer>().sprite = grass;
            mainCamera.backgroundColor = grassBackColor;
        }
        if (courtType == "Wood")
        {
            gameObject.GetComponent<SpriteRenderer>().sprite = wood;
            mainCamera.backgroundColor = woodBackColor;
        }
    }
}
