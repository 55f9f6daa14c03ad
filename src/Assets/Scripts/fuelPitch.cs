/*
 * Each frame eases the fuel sound's pitch toward 1 and its volume toward 0, closing 5% of the gap.
 */
using UnityEngine;

public class fuelPitch : MonoBehaviour 
{
    public AudioSource fuel;

    void Update ()
    {
        fuel.pitch = Mathf.Lerp(fuel.pitch, 1, 0.05f);
        fuel.volume = Mathf.Lerp(fuel.volume, 0, 0.05f);
    }

}
