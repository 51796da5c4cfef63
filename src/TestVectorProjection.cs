/*
 * Converts four court points into this object's local space at start.
 */
using UnityEngine;

public class TestVectorProjection : MonoBehaviour {
	// Use this for initialization
	void Start () {

        GetVectorProjection(new CourtPoint(new Vector3(5, 5, 0)), Court.Side.DOWN);
        GetVectorProjection(new CourtPoint(new Vector3(1, 1, 0)), Court.Side.DOWN);
        GetVectorProjection(new CourtPoint(new Vector3(1, 5, 0)), Court.Side.DOWN);
        GetVectorProjection(new CourtPoint(new Vector3(5, 1, 0)), Court.Side.DOWN);
    }
	
    public Vector3 GetVectorProjection(CourtPoint cp, Court.Side side) {

        // InverseTransformPoint applies this transform's position, rotation and scale in reverse,
        // so a point at the object's position maps to the origin.
        return transform.InverseTransformPoint(cp.vector);
    }
	// Update is called once per frame
	void Update () {
	
	}
}
