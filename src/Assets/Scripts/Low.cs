/*
 * Makes a Text blink on a timer that counts up each frame and resets after two periods.
 */
using UnityEngine;
using UnityEngine.UI;

public class Low : MonoBehaviour 
{
    public float blinkSpeed;
    public string textToBlink;
    private float timer = 0f;
	// Update is called once per frame
	void Update () 
    {
        timer += Time.deltaTime;

        if (timer > blinkSpeed)
        {
            GetComponent<Text>().text = string.Empty;
        }
        else
        {
            GetComponent<Text>().text = textToBlink;
        }

        // With blinkSpeed 0.5, the text shows for 0.5 s, is blank for the next 0.5 s, then the
        // timer resets and the cycle repeats.
        if (timer > blinkSpeed * 2)
        {
            timer = 0;
        }
	}
}
