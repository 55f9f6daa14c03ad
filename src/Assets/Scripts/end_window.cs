/*
 * Shows the end-of-round summary. OnEnable fills in the score, the cash and one reward line for
 * each of the five monster types; each reward is the kill count times its score field, floored.
 * calcScore(level) shows the cash plus the rewards of monster types 1 through level, and plays a
 * coin sound. Only level 5 also adds the rewards to the "bank" pref. skip jumps the animation to
 * its end and applies level 5 at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class end_window : MonoBehaviour 
{
    public Text text1;
    public Text text2;
    public Text text3;
    public Text text4;
    public Text text5;
    public Text score;
    public Text cash;
    public AudioClip coins;

    public GameObject loadImage;

    public Waterfall waterfall;
    
    /// <summary>
    /// Coins per kill for each monster type; with score1 at 2.5 and 3 kills, the reward is
    /// floor(7.5) = 7.
    /// </summary>
    public float score1 = 10;
    public float score2 = 10;
    public float score3 = 10;
    public float score4 = 10;
    public float score5 = 10;

        

    void OnEnable()
    {
        score.text = "" + ScoreManager.score;
        cash.text = "" + ScoreManager.cash;
        // The reward here uses the same floored product as calcScore, so the shown line and the
        // cash total agree.
        text1.text = "+" + Mathf.FloorToInt(score1 * ScoreManager.monster1) + " coins for killing " + ScoreManager.monster1 + " green monsters.";
        text2.text = "+" + Mathf.FloorToInt(score2 * ScoreManager.monster2) + " coins for killing " + ScoreManager.monster2 + " blue monsters.";
        text3.text = "+" + Mathf.FloorToInt(score3 * ScoreManager.monster3) + " coins for killing " + ScoreManager.monster3 + " yellow monsters.";
        text4.text = "+" + Mathf.FloorToInt(score4 * ScoreManager.monster4) + " coins for killing " + ScoreManager.monster4 + " purple monsters.";
        text5.text = "+" + Mathf.FloorToInt(score5 * ScoreManager.monster5) + " coins for killing " + ScoreManager.monster5 + " red monsters.";
    }

    public void skip()
    {
        // Normalized time 1 puts the animation at the end of its "end_window" state on the default
        // layer.
        this.GetComponent<Animator>().Play("end_window", -1, 1f);
        calcScore(5);
    }

    /// <summary>
    /// Levels outside 1 to 5 change nothing. Each level adds one more reward term to the displayed
    /// cash.
    /// </summary>
    public void calcScore(int level) 
    {
        if (level == 1)
        {
            cash.text = "" + (ScoreManager.cash + Mathf.FloorToInt(ScoreManager.monster1 * score1));
            this.GetComponent<SoundPlay>().PlaySoundPitchCustom(coins, 0.01f);
        }
        else if (level == 2)
        {
            cash.text = "" + (ScoreManager.cash + Mathf.FloorToInt(ScoreManager.monster1 * score1) + Mathf.FloorToInt(ScoreManager.monster2 * score2));
            this.GetComponent<SoundPlay>().PlaySoundPitchCustom(coins, 0.01f);
        }
        else if (level == 3)
        {
            cash.text = "" + (ScoreManager.cash + Mathf.FloorToInt(ScoreManager.monster1 * score1) + Mathf.FloorToInt(ScoreManager.monster2 * score2) + Mathf.FloorToInt(ScoreManager.monster3 * score3));
            this.GetComponent<SoundPlay>().PlaySoundPitchCustom(coins, 0.01f);
        }
        else if (level == 4)
        {
            cash.text = "" + (ScoreManager.cash + Mathf.FloorToInt(ScoreManager.monster1 * score1) + Mathf.FloorToInt(ScoreManager.monster2 * score2) + Mathf.FloorToInt(ScoreManager.monster3 * score3) + Mathf.FloorToInt(ScoreManager.monster4 * score4));
            this.GetComponent<SoundPlay>().PlaySoundPitchCustom(coins, 0.01f);
        }
        else if (level == 5)
        {
            cash.text = "" + (ScoreManager.cash + Mathf.FloorToInt(ScoreManager.monster1 * score1) + Mathf.FloorToInt(ScoreManager.monster2 * score2) + Mathf.FloorToInt(ScoreManager.monster3 * score3) + Mathf.FloorToInt(ScoreManager.monster4 * score4) + Mathf.FloorToInt(ScoreManager.monster5 * score5));
            this.GetComponent<SoundPlay>().PlaySoundPitchCustom(coins, 0.01f);

            // Every call with level 5 adds the full reward to bank again and saves. The prefs are
            // written only at this level, not at levels 1 to 4.
            PlayerPrefs.SetInt("bank", PlayerPrefs.GetInt("bank") + Mathf.FloorToInt(ScoreManager.monster1 * score1) + Mathf.FloorToInt(ScoreManager.monster2 * score2) + Mathf.FloorToInt(ScoreManager.monster3 * score3) + Mathf.FloorToInt(ScoreManager.monster4 * score4) + Mathf.FloorToInt(ScoreManager.monster5 * score5));
            PlayerPrefs.Save();

            // When Waterfall.skaitliukas is at least 2, Waterfall.showInterstitial is called after
            // the bank is saved.
            if(Waterfall.skaitliukas >= 2)
            {
                Waterfall.showInterstitial();
            }
        }
    }
}
