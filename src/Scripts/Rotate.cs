/*
 * Turns the main camera toward a fixed yaw of 50 or 0 degrees at pitch 355, chosen by lerpForward
 * and lerpBack, and disables itself once within 0.05 degrees of the target yaw.
 */
using UnityEngine;

public class Rotate : MonoBehaviour
{
    public float smooth = 3f;

    private bool lerp = true;

    public void lerpForward()
    {
        lerp = true;
    }

    public void lerpBack()
    {
        lerp = false;
    }

    void Update()
    {
        if (lerp)
        {
            // The fraction Time.deltaTime * smooth, e.g. 0.016 * 3 = 0.048, moves about 5% of the
            // remaining angle per frame.
            Camera.main.transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(355, 50, 0), Time.deltaTime * smooth);
            if (transform.eulerAngles.y > 49.95f)
            {
                transform.rotation = Quaternion.Euler(355, 50, 0);
                GetComponent<Rotate>().enabled = false;
            }
        }
        else
        {
            Camera.main.transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(355, 0, 0), Time.deltaTime * smooth);
            if (transform.eulerAngles.y < 0.05f)
            {
                transform.rotation = Quaternion.Euler(355, 0, 0);
                GetComponent<Rotate>().enabled = false;
            }
        }
    }
}
