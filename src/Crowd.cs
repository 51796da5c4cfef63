/*
 * Skins a court's surrounding edges to match the chosen court surface. On Start it looks up six
 * child sprite renderers, reads the court type string from Settings, and assigns that surface's
 * four edge sprites plus one pixel sprite shared by both pixel renderers.
 */
using UnityEngine;

public class Crowd : MonoBehaviour
{
    /// <summary>
    /// Renderers of the six named child objects, filled once in Start.
    /// </summary>
    SpriteRenderer bottom, left, right, top, pixelLeft, pixelRight;
    /// <summary>
    /// Inspector-assigned sprites, five per surface: bottom, right, left and top edges, then a
    /// pixel sprite.
    /// </summary>
    public Sprite plasticB, plasticR, plasticL, plasticT, plasticPixel, woodB, woodR, woodL, woodT, woodPixel, 
        redB, redR, redL, redT, redPixel, concreteB, concreteR, concreteL, concreteT, concretePixel, grassB, grassR, grassL, grassT, grassPixel;

    // Start is called before the first frame update
    void Start()
    {
        // Transform.Find with a plain name searches only direct children, so each of these six
        // children must exist, or GetComponent on the null result throws.
        bottom = transform.Find("bottom").GetComponent<SpriteRenderer>();
        top = transform.Find("top").GetComponent<SpriteRenderer>();
        left = transform.Find("left").GetComponent<SpriteRenderer>();
        right = transform.Find("right").GetComponent<SpriteRenderer>();

        pixelLeft = transform.Find("pixelLeft").GetComponent<SpriteRenderer>();
        pixelRight = transform.Find("pixelRight").GetComponent<SpriteRenderer>();

        // Each branch below uses exact, case-sensitive equality, so a value such as "grass" or any
        // unlisted type matches none and the renderers keep their existing sprites.
        string courtType = Settings.getCourtType();

        if (courtType == "Plastic"){
            bottom.sprite = plasticB;
            left.sprite = plasticL;
            right.sprite = plasticR;
            top.sprite = plasticT;

            pixelLeft.sprite = plasticPixel;
            pixelRight.sprite = plasticPixel;
        }

        if(courtType == "Concrete"){
            bottom.sprite = concreteB;
            left.sprite = concreteL;
            right.sprite = concreteR;
            top.sprite = concreteT;

            pixelLeft.sprite = concretePixel;
            pixelRight.sprite = concretePixel;
        }

        if(courtType == "Red"){
            bottom.sprite = redB;
            left.sprite = redL;
            right.sprite = redR;
            top.sprite = redT;

            pixelLeft.sprite = redPixel;
            pixelRight.sprite = redPixel;
        }

        if(courtType == "Grass"){
            bottom.sprite = grassB;
            left.sprite = grassL;
            right.sprite = grassR;
            top.sprite = grassT;

            pixelLeft.sprite = grassPixel;
            pixelRight.sprite = grassPixel;
        }

        if(courtType == "Wood"){
            bottom.sprite = woodB;
            left.sprite = woodL;
            right.sprite = woodR;
            top.sprite = woodT;

            pixelLeft.sprite = woodPixel;
            pixelRight.sprite = woodPixel;
        }

    }
}
