using UnityEngine;

/// <summary>
/// Only holds values set in the inspector; it has no behaviour of its own.
/// </summary>
public class TestServisa : MonoBehaviour {
    public float x;
    public float y;
    public float ballAngle;
    public float spin;
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
