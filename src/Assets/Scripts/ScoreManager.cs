using UnityEngine;
using UnityEngine.UI;

public class ScoreManager : MonoBehaviour
{
    /// <summary>
    /// Statics outlive the scene, so Awake zeroes them for each run. PlayerHealth.Death reads score
    /// and cash.
    /// </summary>
    public static int score;        // The player's score.
    public static int cash;          // The player's cash.
    public static int monster1;
    public static int monster2;
    public static int monster3;
    public static int monster4;
    public static int monster5;
    public static int petrol;

    Text scoreText;                 // Reference to the Text component.
    public Text cashText;

    void Awake ()
    {
        // Set up the reference.
        scoreText = GetComponent <Text> ();
        petrol = 0;
        // Reset the score.
        score = 0;
        cash = 0;
        monster1 = 0;
        monster2 = 0;
        monster3 = 0;
        monster4 = 0;
        monster5 = 0;
    }


    void Update ()
    {
        // Reset the score text with the current score.
        scoreText.text = string.Empty + score ;
        cashText.text = string.Empty + cash;
    }
}
