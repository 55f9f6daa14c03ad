/*
 * Plays intro.mp4 full screen on a black background and lets any input cancel it. After two
 * end-of-frame waits, it closes the intro timing event, starts the timed menu event and loads
 * Main_menu.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(AudioSource))]
public class Video : MonoBehaviour 
{
    public GameObject canvas;

	IEnumerator Start () 
    {
        Handheld.PlayFullScreenMovie("intro.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput, FullScreenMovieScalingMode.AspectFit);
        yield return new WaitForEndOfFrame();

        yield return new WaitForEndOfFrame();
        FlurryAndroid.endTimedEvent("Intro length");
        FlurryAndroid.logEvent("In menu", true);
        Application.LoadLevel("Main_menu"); 

	}
}
