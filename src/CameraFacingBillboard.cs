/*
 * Each frame, turns the object to share m_Camera's forward and up directions.
 */
using UnityEngine;

public class CameraFacingBillboard : MonoBehaviour {
    public Camera m_Camera;
    void Update () {
        transform.LookAt(transform.position - m_Camera.transform.rotation * Vector3.back , m_Camera.transform.rotation * Vector3.up);
    }
}
