/*
 * Fades a Text's alpha by easing it each frame by fadeSpeed times deltaTime of the remaining gap.
 * Setting fade true fades the text in; once alpha passes 0.99, fade clears itself and the text
 * fades back out.
 */
using UnityEngine;
using UnityEngine.UI;

public class WaveTextFade : MonoBehaviour 
{
    public bool fade;
    public float fadeSpeed;

    void Update()
    {
        if (fade)
        {
            GetComponent<Text>().color = new Color(GetComponent<Text>().color.r, GetComponent<Text>().color.g, GetComponent<Text>().color.b, Mathf.Lerp(GetComponent<Text>().color.a, 1, fadeSpeed * Time.deltaTime));
            // Lerp only nears 1, so the 0.99 threshold is what ends the fade-in.
            if (GetComponent<Text>().color.a > 0.99f)
            {
                fade = false;
            }
        }
        else
        {
            GetComponent<Text>().color = new Color(GetComponent<Text>().color.r, GetComponent<Text>().color.g, GetComponent<Text>().color.b, Mathf.Lerp(GetComponent<Text>().color.a, 0, fadeSpeed * Time.deltaTime));
        }
    }

    
}
