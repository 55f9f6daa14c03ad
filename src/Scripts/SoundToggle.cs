/*
 * Flips the saved sounds preference between 0 and 1 and updates the label; 1 displays Sounds OFF,
 * any other value Sounds ON.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundToggle : MonoBehaviour
{
    public Text tekstas;

    void Start()
    {
        updateText();
    }

    void updateText()
    {
        if (PlayerPrefs.GetInt("sounds") == 1) { tekstas.text = "Sounds OFF"; }
        else { tekstas.text = "Sounds ON"; }
    }
    public void toggleText()
    {
        // A missing key reads as 0, so the first toggle sets 1, sounds off.
        if (PlayerPrefs.GetInt("sounds") == 0)
        {
            FlurryAndroid.logEvent("Sound OFF");
            PlayerPrefs.SetInt("sounds", 1); PlayerPrefs.Save();
        }
        else
        {
            FlurryAndroid.logEvent("Sound ON");
            PlayerPrefs.SetInt("sounds", 0); PlayerPrefs.Save();
        }
        updateText();
    }
}
