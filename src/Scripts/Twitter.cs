/*
 * Logs a press event, then opens a fixed Twitter profile URL.
 */
using UnityEngine;

public class Twitter : MonoBehaviour
{

    public void tw()
    {
        FlurryAndroid.logEvent("Twitter pressed");
        Application.OpenURL("https://www.twitter.com/Seltenix");
    }
}
