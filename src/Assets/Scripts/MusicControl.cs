/*
 * Takes the three AudioSources on the object named "Chartboost" by position: 0 is the menu track
 * and 1 and 2 are the level tracks. Start mutes both level tracks and pauses the menu one. If the
 * "music" pref is 1, it pauses both level tracks and deactivates its own object, which also stops
 * Update. Otherwise it plays one level track at random, and Update fades it in while fading the
 * menu track out.
 */
using UnityEngine;

public class MusicControl : MonoBehaviour 
{
    public AudioSource inmenu;
    public AudioSource music1;
    public AudioSource music2;

    void Start()
    {
        inmenu = GameObject.Find("Chartboost").GetComponents<AudioSource>()[0];
        music1 = GameObject.Find("Chartboost").GetComponents<AudioSource>()[1];
        music2 = GameObject.Find("Chartboost").GetComponents<AudioSource>()[2];
        music1.volume = 0;
        music2.volume = 0;
        inmenu.Pause();

        if (PlayerPrefs.GetInt("music") == 1)
        {
            music1.Pause();
            music2.Pause();
            gameObject.SetActive(false);
        }
        else
        {
            // Range returns ints from 0 to 99, so 51 to 99 (49 values) pick music1 and 0 to 50 (51
            // values) pick music2.
            int rand = Random.Range(0, 100);

            if (rand > 50)
            {
                music1.Play();
            }
            else
            {
                music2.Play();
            }
        }
        
    }

    void Update()
    {
        // Each frame closes 2% of the remaining gap, so the fade speed depends on the frame rate.
        inmenu.volume = Mathf.Lerp(inmenu.volume, 0, 0.02f);
        music1.volume = Mathf.Lerp(music1.volume, 1, 0.02f);
        music2.volume = Mathf.Lerp(music2.volume, 1, 0.02f);
    }
}
