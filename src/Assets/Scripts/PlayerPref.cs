/*
 * Prepares the menu scene. It restores normal time scale, resets any negative saved setting or
 * upgrade level to 0 and, when the Garage flag is set, jumps straight into the garage. It then
 * starts or pauses the menu music, and Update fades the menu track's volume up from 0.
 */
using UnityEngine;

public class PlayerPref : MonoBehaviour {

    public GameObject main;
    public GameObject logo;
    public GameObject garage;
    AudioSource inmenu_audio;
    AudioSource music1;
    AudioSource music2;

	// Use this for initialization
	void Start () {
        // Joystick.Update ignores touches while timeScale is 0, so normal speed is set here first.
        Time.timeScale = 1f;

        // The three AudioSources on the object found by name are taken in component order: index 0
        // is the menu track, and 1 and 2 are the other two tracks.
        inmenu_audio = GameObject.Find ("Chartboost").GetComponents<AudioSource>()[0];
        music1 = GameObject.Find("Chartboost").GetComponents<AudioSource>()[1];
        music2 = GameObject.Find("Chartboost").GetComponents<AudioSource>()[2];

        // Starts at 0 so that Update can fade the track in.
        inmenu_audio.volume = 0;

        // Each block repairs only a negative stored value; a missing key already reads as 0, and a
        // save happens only when a value is changed.
        if (PlayerPrefs.GetInt("damage1") < 0)
        {
            PlayerPrefs.SetInt("damage1", 0);
            PlayerPrefs.Save();
        }
        if (PlayerPrefs.GetInt("damage2") < 0)
        {
            PlayerPrefs.SetInt("damage2", 0);
            PlayerPrefs.Save();
        }
        if (PlayerPrefs.GetInt("damage3") < 0)
        {
            PlayerPrefs.SetInt("damage3", 0);
            PlayerPrefs.Save();
        }
        if (PlayerPrefs.GetInt("damage4") < 0)
        {
            PlayerPrefs.SetInt("damage4", 0);
            PlayerPrefs.Save();
        }
        if (PlayerPrefs.GetInt("damage5") < 0)
        {
            PlayerPrefs.SetInt("damage5", 0);
            PlayerPrefs.Save();
        }

        if (PlayerPrefs.GetInt("sounds") < 0)
        {
            PlayerPrefs.SetInt("sounds", 0);
            PlayerPrefs.Save();
        }
        if (PlayerPrefs.GetInt("music") < 0)
        {
            PlayerPrefs.SetInt("music", 0);
            PlayerPrefs.Save();
        }
        if (PlayerPrefs.GetInt("controls") < 0)
        {
            PlayerPrefs.SetInt("controls", 0);
            PlayerPrefs.Save();
        }

        if (PlayerPrefs.GetInt("bank") < 0)
        {
            PlayerPrefs.SetInt("bank", 0);
            PlayerPrefs.Save();
        }
        if (PlayerPrefs.GetInt("engine") < 0)
        {
            PlayerPrefs.SetInt("engine", 0);
            PlayerPrefs.Save();
        }
        if (PlayerPrefs.GetInt("fuel") < 0)
        {
            PlayerPrefs.SetInt("fuel", 0);
            PlayerPrefs.Save();
        }
        if (PlayerPrefs.GetInt("economy") < 0)
        {
            PlayerPrefs.SetInt("economy", 0);
            PlayerPrefs.Save();
        }
        if (PlayerPrefs.GetInt("strength") < 0)
        {
            PlayerPrefs.SetInt("strength", 0);
            PlayerPrefs.Save();
        }
        if (PlayerPrefs.GetInt("durability") < 0)
        {
            PlayerPrefs.SetInt("durability", 0);
            PlayerPrefs.Save();
        }

        // The flag is used once and reset to 0. The menu fade-out and logo animations are played
        // at normalized time 1, their final pose, and the garage is shown instead.
        if (PlayerPrefs.GetInt("Garage") == 1)
        {
            PlayerPrefs.SetInt("Garage", 0);
            PlayerPrefs.Save();
            Camera.main.transform.rotation = Quaternion.Euler(355, 50, 0);
            main.GetComponent<Animator>().Play("main_menu_fadeOut", -1, 1f);
            logo.GetComponent<Animator>().Play("logo_idle", -1, 1f);
            garage.SetActive(true);
            garage.GetComponent<Animator>().SetTrigger("in");
        }

        // A saved music value of 0 means the menu track plays; the other two tracks are paused in
        // both cases.
        if (PlayerPrefs.GetInt("music")==0) {
            inmenu_audio.Play();
            music1.Pause();
            music2.Pause();
        }
        else
        {
            inmenu_audio.Pause();
            music1.Pause();
            music2.Pause();
        }
	}
	
	// Update is called once per frame
	void Update () {
        // Uses a fixed 0.02 per frame rather than deltaTime, so each frame closes 2% of the gap to
        // full volume and the fade speed depends on frame rate.
        inmenu_audio.volume = Mathf.Lerp(inmenu_audio.volume, 1f, 0.02f);
	}
}
