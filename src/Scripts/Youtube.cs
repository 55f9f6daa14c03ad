/*
 * Logs a press event, then opens a fixed YouTube channel URL.
 */
using UnityEngine;

public class Youtube : MonoBehaviour
{

    public void you()
    {
        FlurryAndroid.logEvent("Youtube pressed");
        Application.OpenURL("https://www.youtube.com/user/melnotro");
    }
}
