/*
 * Plays the idle clip from a random normalized start time between 0 and 1.
 */
using UnityEngine;

public class BushAnimation : MonoBehaviour
{
    void Start()
    {
        GetComponent<Animation>()["idle"].normalizedTime = Random.Range(0f, 1f);
        GetComponent<Animation>().Play();
    }
}
