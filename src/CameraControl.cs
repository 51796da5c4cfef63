/*
 * Fits the main orthographic camera to a narrow portrait aspect once at start. Each frame it then
 * glides the camera between two fixed positions, depending on how far up the court the ball is.
 */
using UnityEngine;

public class CameraControl : MonoBehaviour {

    private GameObject ball;
    public GameObject myCamera;
    public float height = 12.6f;
    public float speed = 100;

    private Vector3 normalCameryPosition;
    private Vector3 offsetCameryPosition;

    // Use this for initialization
    void Start () {
        SetCameraSize();

        ball = GameObject.Find("Ball");
        normalCameryPosition = new Vector3(4.5f, 7f, height);
        offsetCameryPosition = new Vector3(4.5f, 9.4f, height);
    }

    void Update()
    {
        // Moves at most 0.1 units per frame, so the glide speed depends on frame rate.
        if (ball.transform.position.y > 17)
        {
            myCamera.transform.position = Vector3.MoveTowards(myCamera.transform.position, offsetCameryPosition, 0.1f);
        }
        else
        {
            myCamera.transform.position = Vector3.MoveTowards(myCamera.transform.position, normalCameryPosition, 0.1f);
        }
    }

    private void SetCameraSize()
    {
        float targetAspect = 0.5625f;
        float screenVerticalSize = 2.0F * Camera.main.orthographicSize;
        
        float screenHorizontalSize = targetAspect * screenVerticalSize;

        // Compares aspects in thousandths as integers, so tiny differences leave the size alone.
        // With aspect 0.5 and size s, the width to keep is 0.5625·2s, the new height is 2.25s and
        // the size becomes 1.125s.
        var ratio = (int) (targetAspect * 1000.0F);
        var screenAspect = (int) (Camera.main.aspect * 1000.0F);

        if (screenAspect < ratio)
        {
            var height = screenHorizontalSize / Camera.main.aspect;
            Camera.main.orthographicSize = height / 2.0F;
        }
        else if (screenAspect > ratio)
        {
            Camera.main.orthographicSize = screenVerticalSize / 2.0F;
        }
    }
}
