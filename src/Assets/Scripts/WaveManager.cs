using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

// Class for managing waves of monsters

public class WaveManager : MonoBehaviour {

    /// <summary>
    /// Static and reset in Start, so it restarts at 0 each level.
    /// </summary>
    public static int wave = 0;    // Count of waves

    public static int kills = 0;    // Count of monster kills

    /// <summary>
    /// Both lists need at least five entries, since indexes 0..4 are used.
    /// </summary>
    public List<float> percentage;  // Hierarchy of percentages for monster types spawn
    public List<int> numbers;       // Hierarchy of number of monsters/type

    public Text waveText;           // Text object for wave
    
    public int numOfMonsters;       // Number of monsters overall in the wave

    public int monstersRange;       // How many types of monsters

    public int wavesToAddAdditional; // DIfficulty level - how many waves should pass for adding more monsters 

    public int wavesToUnlockType;   // DIfficulty level - how many waves should pass for adding new monster type ability

    public int minRangeAdd;         // Minimum monsters to ADD
    public int maxRangeAdd;         // Maximum monsters to ADD

    public int daugiklis;           // Multiplier for the monsters to add

    public int maxMonstersOverall;  // Max monsters overall in any wave

    public Animator anim1;

    public bool newAppear = true;   

    // Use this for initialization
    void Start () {
        FlurryAndroid.logEvent("In level", true);
        kills = 0;
        wave = 0;
        // Adds 20 points at random across the five weights, on top of the inspector values.
        for (int i = 1; i <= 20; i++) percentage[Random.Range(0, 5)] += 1;
        CalculateNumbers();
    }
    
    /// <summary>
    /// Splits numOfMonsters across the first monstersRange types by weight. Types 2..N are floored
    /// and type 1 takes the remainder, e.g. 10 monsters with weights 3 and 1 gives 8 and 2. Types
    /// past the range get 0.
    /// </summary>
    void CalculateNumbers()
    {
        float all = 0;

        for (int i = 1; i <= monstersRange; i++) all += percentage[i-1];

        int numongo = 0;

        for (int i = monstersRange; i >= 2; i--)
        {
            numbers[i - 1] = Mathf.FloorToInt(numOfMonsters * percentage[i - 1] / all);
            numongo += numbers[i - 1];
        }

        numbers[0] = numOfMonsters - numongo;

        for (int i = monstersRange+1; i <= 5; i++) numbers[i-1] = 0;
    }

    public void checkFinish()
    {
        // Kills reset here, and newWave starts the next wave.
        if (kills>=numOfMonsters)
        {
            kills = 0;
            newWave();
        }
    }

    IEnumerator WaveText()
    {

        // No new spawns until this runs 2 seconds after the wave ends.
        yield return new WaitForSeconds(2);
        waveText.text = "Wave "+(wave+1);
        waveText.GetComponent<WaveTextFade>().fade = true;
        anim1.Play("top_bottom", -1, 0);
        newAppear = true;
    }

    /// <summary>
    /// wavesToAddAdditional and wavesToUnlockType must be nonzero, since the wave number is taken
    /// modulo each.
    /// </summary>
    void newWave()
    {
        wave+=1;

        if (wave == 2) PlayGameServices.unlockAchievement("ACHIEVEMENT_ID_WAVE_2", true);

        if (wave == 10) PlayGameServices.unlockAchievement("ACHIEVEMENT_ID_WAVE_10", true);

        // Add more monsters
        if (wave % wavesToAddAdditional == 0)
        {
            // Integer Random.Range excludes its upper bound, so +1 makes maxRangeAdd reachable.
            // For example, 2 with 1..3 adds 2, 4 or 6.
            numOfMonsters += Mathf.FloorToInt(daugiklis*Random.Range(minRangeAdd, maxRangeAdd + 1));
            numOfMonsters = Mathf.Min(numOfMonsters, maxMonstersOverall);
        }

        // Add monster type
        if (wave % wavesToUnlockType == 0)
        { 
            monstersRange += 1;    // Add monster type
            // Never more than five types.
            monstersRange = Mathf.Min(monstersRange, 5);
        } 
                
        newAppear = false;

        StartCoroutine("WaveText");

        CalculateNumbers();
        // Per-type spawn counts restart after the quotas are recomputed.
        foreach (MonsterManager go in GetComponents<MonsterManager>()) go.currentMonsters = 0;

    }
}
