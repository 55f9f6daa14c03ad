/*
 * Pauses and resumes play by freezing Time.timeScale and silencing the engine, and quits to the
 * main menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseGame : MonoBehaviour 
{
    public Slider healthSlider;
    public Slider fuelSlider;
    public AudioSource engine;

    private AudioSource music1;
    private AudioSource music2;
    private bool mus;

    /// <summary>
    /// Uses the same index layout on the "Chartboost" object as the menu music, with 1 and 2 as the
    /// level tracks.
    /// </summary>
    void Start()
    {
        music1 = GameObject.Find("Chartboost").GetComponents<AudioSource>()[1];
        music2 = GameObject.Find("Chartboost").GetComponents<AudioSource>()[2];
    }

    /// <summary>
    /// Music is only touched when the "music" pref is 0, and Pause must run before Resume so that
    /// mus names the track to restart.
    /// </summary>
    public void Pause()
    {
        if (PlayerPrefs.GetInt("music") == 0)
        {
            if (music1.isPlaying == true)
            {
                mus = true;
                music1.Pause();
            }
            else
            {
                // Any state other than music1 playing counts as music2, so music2 is paused and
                // later replayed even if it was not playing.
                mus = false;
                music2.Pause();
            }
        }

        FlurryAndroid.logEvent("Pause");
        Time.timeScale = 0;
        engine.volume = 0;
    }

    public void Resume()
    {
        if (PlayerPrefs.GetInt("music") == 0)
        {
            // mus starts false, so Resume without an earlier Pause replays music2.
            if (mus == true)
            {
                music1.Play();
            }
            else
            {
                music2.Play();
            }
        }

        FlurryAndroid.logEvent("Resume");
        Time.timeScale = 1;
        // A "sounds" pref of 1 keeps the engine muted; any other value restores full volume.
        engine.volume = PlayerPrefs.GetInt("sounds") == 1 ? 0 : 1;
    }

    public void ToMenu()
    {
        // Any health below 100 rewrites all five damage prefs to 100.
        if (healthSlider.value < 100)
        {
            PlayerPrefs.SetInt("damage1", 100);
            PlayerPrefs.SetInt("damage2", 100);
            PlayerPrefs.SetInt("damage3", 100);
            PlayerPrefs.SetInt("damage4", 100);
            PlayerPrefs.SetInt("damage5", 100);
            PlayerPrefs.Save();
        }

        // Flurry
        System.Collections.Generic.Dictionary<string, string> item = new System.Collections.Generic.Dictionary<string, string>();
        // The wave is logged one higher than WaveManager.wave, so a stored 0 is reported as "1".
        item.Add("Wave", "" + (WaveManager.wave + 1));
        item.Add("Health", "" + healthSlider.value);
        item.Add("Fuel", "" + fuelSlider.value);
        item.Add("Score", "" + ScoreManager.score);
        item.Add("Cash", "" + ScoreManager.cash);

        FlurryAndroid.logEvent("Quit game", item, false);
        FlurryAndroid.endTimedEvent("In level");

        Application.LoadLevel("Main_menu");

    }
}
