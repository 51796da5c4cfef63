/*
 * Visualises the hit scenarios for one type and action side. Each scenario gets a clone of the
 * template button placed over its area, coloured from a cycling palette and labelled with its
 * number and probability. The summed probability is logged at the end.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class TestHitScenario : MonoBehaviour {

    public List<HitScenario> hitScenarios;
    public string type = "third_ball_spike_position_4";
    public Player.ActionSide actionSide = Player.ActionSide.ANY;

    public Color[] colors = {
        Color.blue,
        Color.white,
        Color.red,
        Color.green,
        Color.gray,
        Color.yellow,
        Color.magenta,
        Color.clear,
        Color.black,
        Color.white,
    };

    public GameObject button;
    int currentColor;

    void Start () {
        ProbabilityCalculator.init();
        // ProbabilityCalculator.init runs first. The untyped ArrayList is then copied into a typed
        // list, and the foreach casts each element to HitScenario.
        ArrayList scenarios = ProbabilityCalculator.getHitScenariosForTypeAndActionSide(type, actionSide);
        hitScenarios = new List<HitScenario>();
        foreach (HitScenario h in scenarios) {
            hitScenarios.Add(h);
        }
        int i = 0;

        float totalProbability = 0;
        foreach (HitScenario hs in hitScenarios) {
            totalProbability += hs.probability;
            i++;

            GameObject butt = GameObject.Instantiate(button);

            // Clones share the template's parent, so the offsets below are relative to the same
            // parent rect.
            butt.transform.parent = button.transform.parent;


            RectTransform rect = butt.GetComponent<RectTransform>();
            
            // X is mirrored by negating and swapping the bounds, then widened by 0.02 on each
            // side, while y is narrowed by 0.02. For example, minX 1 and maxX 2 give x offsets of
            // -2.02 to -0.98.
            rect.offsetMin = new Vector2(-hs.maxX - 0.02f, hs.minY + 0.02f);
            rect.offsetMax = new Vector2(-hs.minX + 0.02f, hs.maxY - 0.02f);

            rect.localRotation = Quaternion.Euler(0, 0, 0);

            butt.transform.Find("Text").GetComponent<Text>().text = i+") "+(hs.probability*100).ToString("0.00") + "%";

            Debug.Log(i + ". " + hs.ToString() + "(" + hs.minX + "," + hs.maxX + "),(" + hs.minY + "," + hs.maxY + ") probability: " + hs.probability);
            // The palette index wraps after the last of its ten colours.
            butt.GetComponent<Image>().color = colors[currentColor];
            currentColor++;
            if (currentColor >= colors.Length) {
                currentColor = 0;
            }
        }
        Debug.Log("TOTAL PROBABILITY: " + totalProbability);
	}
	
    /// <summary>
    /// Draws the rectangle outline for 100000 seconds in the next palette colour, sharing the index
    /// that Start advances.
    /// </summary>
    public void DrawRect(float left, float top, float right, float bottom) {
        Debug.DrawLine(new Vector3(left, top), new Vector3(right, top), colors[currentColor], 100000, false);
        Debug.DrawLine(new Vector3(left, bottom), new Vector3(right, bottom), colors[currentColor], 100000);
        Debug.DrawLine(new Vector3(left, top), new Vector3(left, bottom), colors[currentColor], 100000);
        Debug.DrawLine(new Vector3(right, top), new Vector3(right, bottom), colors[currentColor], 100000);
        currentColor++;
        if (currentColor >= colors.Length) {
            currentColor = 0;
        }
    }

	// Update is called once per frame
	void Update () {
	
	}
}
