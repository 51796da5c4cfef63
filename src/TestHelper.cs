using UnityEngine;

public class TestHelper : MonoBehaviour {

    // Use this for initialization
    void Start () {
        // Sets up the probability tables when this scene object starts.
        ProbabilityCalculator.init();
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
