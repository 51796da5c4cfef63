/*
 * Two seconds after start, sends the scene object named player toward goToLocation.
 */
using UnityEngine;

public class TestKretanja : MonoBehaviour {
    public Vector3 goToLocation = new Vector3(5, 5, 0);
	// Use this for initialization
	void Start () {
        Invoke("Move", 2);
	}


    public void Move() {
        Player p = GameObject.Find("player").GetComponent<Player>();
        SidePoint sp = new SidePoint(goToLocation, 0);

        p.SetDesiredDestination(sp);
    }

}
