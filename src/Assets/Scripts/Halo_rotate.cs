using UnityEngine;

public class Halo_rotate : MonoBehaviour {

    public float speed = 30f;
	// Update is called once per frame
	void Update () 
    {
        // Spins in place around the Z axis, speed in degrees per second.
        transform.RotateAround(transform.position, Vector3.forward, speed * Time.deltaTime);
	}
}
