using UnityEngine;

public class ChallengeFollowMainCamera : MonoBehaviour
{
    public GameObject mainCamera;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Follows only the camera's y, keeping this object's own x and z.
        gameObject.transform.position = new Vector3(transform.position.x, mainCamera.transform.position.y, transform.position.z);
    }
}
