/*
 * Tracks player health, flashes the damage images and toggles the low-health warning each frame.
 * TakeDamage scales each hit by the cached durability levels and calls Death once health reaches
 * zero; PlayerFuel calls Death too when fuel runs out. Death ends the run: it stops the spawners,
 * hides the HUD, submits the score, freezes and scatters the monsters, banks the cash, saves
 * damage levels, logs an analytics event and destroys the player after a short delay.
 */
using System;
using UnityEngine;
using UnityEngine.UI;             // UI namespace is needed when working with UI objects

public class PlayerHealth : MonoBehaviour
{
    public Waterfall waterfall;

    public float startingHealth = 100f;            // The amount of health the player starts the game with.
    public float currentHealth;                   // The current health the player has.
    public Slider healthSlider;                 // Reference to the UI's health bar.
    public Slider fuelSlider;                 // Reference to the UI's fuel bar.
    public GameObject joystick;
    public Image damageImageLeft;                     // Reference to an image to flash on the screen on being hurt.
    public Image damageImageRight;                     // Reference to an image to flash on the screen on being hurt.
    public float flashSpeed = 5f;                  // The speed the damageImage will fade at.
    public Color flashColour = new Color(1f, 0f, 0f, 0.1f);     // The colour the damageImage is set to, to flash.
    public AudioClip damageAudio;

    public GameObject lowHealth;
    public GameObject effect;
    public float explosionStrength;
    public float explosionRadius;

    public GameObject canvas;
    public GameObject pauseBtn;
    public GameObject cashBar;
    public GameObject healthBar;
    public GameObject fuelBar;
    public GameObject scoreBar;
    public GameObject lowFuel;

    public AudioSource audios;
    public AudioClip boom;
    SoundPlay soundPlay;

    Animation anim;                      // Reference to the animator component.
    PlayerMovement playerMovement;           // Reference to the player's movement.
    /// <summary>
    /// Set only by Death; TakeDamage checks it so that a further lethal hit does not run Death
    /// again.
    /// </summary>
    bool isDead;                                                // Whether the player is dead.
    /// <summary>
    /// Set by TakeDamage and cleared at the end of each Update, so each hit applies the flash
    /// colour for one frame and then lets it fade.
    /// </summary>
    bool damaged;                                               // True when the player gets damaged.

    GarageManager gamemaster;
    /// <summary>
    /// Cached once here, so TakeDamage ignores the damage5 value that Death writes later in the
    /// same run.
    /// </summary>
    int durL;
    int durD;

    void Awake()
    {
        soundPlay = GetComponent<SoundPlay>();
        // The second AudioSource is used for hit sounds, while Joystick uses the first one.
        audios = GetComponents<AudioSource>()[1];
        anim = GetComponent<Animation>();
        playerMovement = GetComponent<PlayerMovement>();
        gamemaster = GameObject.FindGameObjectWithTag("GM").GetComponent<GarageManager>();
        currentHealth = startingHealth;

        durL = PlayerPrefs.GetInt("durability");
        durD = PlayerPrefs.GetInt("damage5");
    }


    void Update()
    {

        // The warning is toggled only when health crosses 25, so SetActive is not called on every
        // frame.
        if (!lowHealth.activeSelf && currentHealth < 25f)
        {
            lowHealth.SetActive(true);
        }
        else if (lowHealth.activeSelf && currentHealth >= 25f)
        {
            lowHealth.SetActive(false);
        }

        if (currentHealth <= 0)
        {
            lowHealth.SetActive(false);
            // Disabling this component stops Update, which leaves the flash images at whatever
            // colour they had at that moment.
            GetComponent<PlayerHealth>().enabled = false;
        }

        // If the player has just been damaged...
        if (damaged)
        {
            // ... set the colour of the damageImage to the flash colour.
            damageImageRight.color = flashColour;
            damageImageLeft.color = flashColour;
        }
        // Otherwise...
        else
        {
            // ... transition the colour back to clear.
            damageImageRight.color = Color.Lerp(damageImageRight.color, Color.clear, flashSpeed * Time.deltaTime);
            // Each frame closes a fraction flashSpeed * deltaTime of the remaining gap; at 5 and
            // 60 fps that is about 8%, which gives an exponential fade.
            damageImageLeft.color = Color.Lerp(damageImageLeft.color, Color.clear, flashSpeed * Time.deltaTime);
        }

        // Reset the damaged flag.
        damaged = false;
    }

    public void TakeDamage(float amount)
    {
        damaged = true;

        audios.pitch = UnityEngine.Random.Range(0.95f, 1.05f);
        // The hit sound plays only when the saved sounds value is 0.
        if (PlayerPrefs.GetInt("sounds") == 0)
            audios.PlayOneShot(damageAudio);

        if (durL > 0)
        {
            // Example: a hit of 20 with durL 1 and durabilityPercentage[0] = 0.3 becomes 20 * 0.7
            // = 14; with durD above 0 and a factor of 0.5 it then becomes 14 * 1.5 = 21.
            amount *= 1 - gamemaster.durabilityPercentage[durL - 1];
        }
        if (durD > 0)
        {
            amount *= 1 + gamemaster.damagedDurabilityPerc;
        }
        currentHealth -= amount;
        healthSlider.value = currentHealth;

        if (currentHealth <= 0 && !isDead)
        {
            healthSlider.value = 0f;
            joystick.SetActive(false);
            Death(false);
        }
    }


    public void Death(bool fuel)
    {
        isDead = true;

        // The spawners are cancelled before their object is deactivated below, because
        // FindGameObjectWithTag returns only active objects.
        foreach (MonsterManager mm in GameObject.FindGameObjectWithTag("WaveManager").GetComponents<MonsterManager>())
        {
            mm.CancelInvoke();
        }

        cashBar.SetActive(false);
        pauseBtn.SetActive(false);
        healthBar.SetActive(false);
        fuelBar.SetActive(false);
        scoreBar.SetActive(false);
        lowFuel.SetActive(false);
        lowHealth.SetActive(false);
        GameObject.FindGameObjectWithTag("WaveManager").SetActive(false);


        PlayGameServices.submitScore("LEADERBOARD_ID", ScoreManager.score);

        playerMovement.enabled = false;
        anim.enabled = false;

        soundPlay.PlaySound(boom);

        Instantiate(effect, new Vector3(transform.position.x, 0.5f, transform.position.z), Quaternion.identity);
        // Tags run from Monster1 to Monster5. Each monster found is stopped, pushed away from the
        // player by an impulse explosion, set to Idle and given a frozen animator. Its first child
        // is also deactivated, which stops PlayerAttack from damaging it.
        for (int i = 1; i < 6; i++)
        {
            GameObject[] gobjs = GameObject.FindGameObjectsWithTag("Monster" + i);
            for (int j = 0; j < gobjs.Length; j++)
            {
                if (gobjs[j].GetComponent<NavMeshAgent>() != null)
                    gobjs[j].GetComponent<NavMeshAgent>().enabled = false;

                if (gobjs[j].GetComponent<EnemyMovement>() != null)
                    gobjs[j].GetComponent<EnemyMovement>().enabled = false;

                if (gobjs[j].transform.rigidbody)
                {
                    gobjs[j].transform.rigidbody.AddExplosionForce(explosionStrength, transform.position, explosionRadius, 0f, ForceMode.Impulse);
                }
                gobjs[j].GetComponentInChildren<Animator>().SetBool("IsAttacking", false);
                gobjs[j].GetComponentInChildren<Animator>().SetBool("IsRunning", false);
                gobjs[j].GetComponentInChildren<Animator>().SetTrigger("PlayerDead");
                gobjs[j].GetComponentInChildren<Animator>().Play("Idle", -1, 0f);
                gobjs[j].GetComponentInChildren<Animator>().enabled = false;
                gobjs[j].transform.GetChild(0).gameObject.SetActive(false);
            }
        }

        Camera.main.GetComponent<CameraFollow>().enabled = false;

        // Adds the run's cash to the saved bank and sets all five damage levels to 100; the
        // upgrade scripts apply the damaged factors whenever a level is above 0, so the next run
        // starts damaged.
        PlayerPrefs.SetInt("bank", (PlayerPrefs.GetInt("bank") + ScoreManager.cash));
        PlayerPrefs.SetInt("damage1", 100);
        PlayerPrefs.SetInt("damage2", 100);
        PlayerPrefs.SetInt("damage3", 100);
        PlayerPrefs.SetInt("damage4", 100);
        PlayerPrefs.SetInt("damage5", 100);
        PlayerPrefs.Save();

        //Analitics
        System.Collections.Generic.Dictionary<string, string> Parameters = new System.Collections.Generic.Dictionary<string, string>();
        // The wave counter is zero-based, so one is added to report the wave the player reached.
        Parameters.Add("Wave", "" + (WaveManager.wave + 1));// string
        Parameters.Add("Health", "" + healthSlider.value);
        Parameters.Add("Fuel", "" + fuelSlider.value);
        Parameters.Add("Score", "" + ScoreManager.score);
        Parameters.Add("Cash", "" + ScoreManager.cash);
        FlurryAndroid.logEvent("Game over", Parameters, false);
        FlurryAndroid.endTimedEvent("In level");

        // The else-if means only the higher cash achievement is requested when both thresholds are
        // met.
        if (ScoreManager.cash >= 350) PlayGameServices.unlockAchievement("ACHIEVEMENT_ID_CASH_350", true);
        else if (ScoreManager.cash >= 200) PlayGameServices.unlockAchievement("ACHIEVEMENT_ID_CASH_200", true);

        if (ScoreManager.score >= 2000) PlayGameServices.unlockAchievement("ACHIEVEMENT_ID_SCORE_2000", true);

        damageImageLeft.enabled = false;
        damageImageRight.enabled = false;
        canvas.GetComponent<appear>().coroutine();

        // The object is destroyed after 0.3 seconds, once the explosion effect and sound have
        // already been started.
        Destroy(gameObject, 0.3f);
    }
}
