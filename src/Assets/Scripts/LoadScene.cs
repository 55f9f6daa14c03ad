/*
 * Turns itself off, shows the loading window, ends the intro timing event in analytics, starts a
 * timed menu event, then loads the named scene.
 */
using UnityEngine;

public class LoadScene : MonoBehaviour {

    public GameObject LoadWind;

    public void LoadCustomScene(string scene)
    {
        this.GetComponent<LoadScene>().enabled = false;
        LoadWind.SetActive(true);

        FlurryAndroid.logEvent("Intro skipped");
        FlurryAndroid.endTimedEvent("Intro length");

        FlurryAndroid.logEvent("In menu", true);
        Application.LoadLevel(scene);
    }
}
