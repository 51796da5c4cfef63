/*
 * Moves an orthographic camera toward a challenge point in two coroutine stages. FirstZoom pans
 * toward the point in x and y while shrinking the view size, and SecondZoom then shrinks the size
 * alone. Each stage steps once per fixed update. Reset restores the start pose, and Awake must run
 * first to cache the camera.
 */
using System.Collections;
using UnityEngine;

public class CameraZoom : MonoBehaviour {
    private Camera m_camera;

    public Vector3 m_challengePoint;
    public float m_Speed = 0.05f;
    public float m_firstZoomOrtographicSize = 4;
    public float m_secondZoomDistance = 1;
    public Vector3 startPosition = new Vector3(4.5f, 9, 12);
    public float initialOrthographicSize = 12.1f;

    private void Awake() {
        m_camera = GetComponent<Camera>();
    }

    public void Reset() {
        transform.localPosition = startPosition;
        GetComponent<Camera>().orthographicSize = initialOrthographicSize;
    }

    public IEnumerator FirstZoom() {
        Vector3 oldPos = m_camera.transform.localPosition;

        float distance = 100;
        // The z coordinate is pinned at 5, so only x and y follow the challenge point.
        var cameraTarget = new Vector3(m_challengePoint.x, m_challengePoint.y, 5);

        // Lerp covers a fraction m_Speed of the remaining gap, so steps shrink each frame. The
        // loop stops once a step moves less than 0.01 in x and y, or once the size drops below the
        // first target.
        while ((distance > 0.01f) && (m_camera.orthographicSize >= m_firstZoomOrtographicSize)) {
            // With the defaults the size drops 0.1 per step, so going from 12.1 to 4 takes about
            // 81 steps.
            if (m_camera.orthographicSize > m_firstZoomOrtographicSize) m_camera.orthographicSize -= m_Speed * 2;
            oldPos = m_camera.transform.localPosition;
            m_camera.transform.localPosition =
                Vector3.Lerp(m_camera.transform.localPosition, cameraTarget, m_Speed);
            distance = Vector2.Distance(oldPos, m_camera.transform.localPosition);
            yield return new WaitForFixedUpdate();
        }

        yield return null;
    }

    public IEnumerator SecondZoom() {
        // With the defaults the size drops 0.15 per step, so it can end up to one step below
        // m_secondZoomDistance.
        while (m_camera.orthographicSize >= m_secondZoomDistance) {
            m_camera.orthographicSize -= m_Speed * 3;
            yield return new WaitForFixedUpdate();
        }

        yield return null;
    }
}
