using UnityEngine;

public class CameraFollow : MonoBehaviour
{

    public Transform target;            // The position that the camera will be following.
    public float smoothing = 5f;        // The speed with which the camera will be following.

    private Vector3 offset;             // The initial offset from the target.

    void Start()
    {
        offset = transform.position - target.position;
    }

    void FixedUpdate()
    {
        Vector3 targetCamPos = target.position + offset;
        // Each step closes a fraction of the remaining gap: smoothing 5 with a 0.02 s step closes
        // a tenth.
        transform.position = Vector3.Lerp(transform.position, targetCamPos, smoothing * Time.deltaTime);
    }
}
