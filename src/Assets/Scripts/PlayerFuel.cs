using UnityEngine;
using UnityEngine.UI;             // UI namespace is needed when working with UI objects

// PlayerFuelCounter
// Slowly takes fuel, fuel gives a time to move (behaviour the same as health)

public class PlayerFuel : MonoBehaviour
{

    public float startingFuel = 60f;        // The amount of fuel the player starts the game with.
    public float currentFuel;                // The current fuel the player has.
    public Slider healthSlider;                 // Reference to the UI's fuel bar.
    public GameObject lowFuel;
    public GameObject joystick;
    public float fuelSpeed = 1;            // Speed of consuming fuel by character
    PlayerMovement playerMovement;           // Reference to the player's movement.
    PlayerHealth playerHealth;
    GarageManager gamemaster;

    void Awake()
    {
        gamemaster = GameObject.FindGameObjectWithTag("GM").GetComponent<GarageManager>();
        playerMovement = GetComponent<PlayerMovement>();
        playerHealth = GetComponent<PlayerHealth>();

        if (PlayerPrefs.GetInt("fuel") > 0)
        {
            // The fuel upgrade replaces startingFuel with the list value rather than scaling it.
            startingFuel = gamemaster.fuelPercentage[PlayerPrefs.GetInt("fuel") - 1];
        }

        if (PlayerPrefs.GetInt("damage2") > 0)
        {
            startingFuel *= gamemaster.damagedFuelPerc;
        }

        // Set before the economy modifiers below, which change only the burn rate.
        currentFuel = startingFuel;

        if (PlayerPrefs.GetInt("economy") > 0)
        {
            // Economy lowers the burn rate, e.g. 0.25 gives fuelSpeed 0.75. damage3 then raises it
            // by damagedEconomyPerc.
            fuelSpeed *= 1 - gamemaster.economyPercentage[PlayerPrefs.GetInt("economy") - 1];
        }

        if (PlayerPrefs.GetInt("damage3") > 0)
        {
            fuelSpeed *= 1 + gamemaster.damagedEconomyPerc;
        }
    }

    void Update()
	{
		if (playerHealth.currentHealth > 0f) {
			// Warning appears below 25 and hides at 25 or more. It is toggled only on crossing,
			// and only while alive.
			if (!lowFuel.activeSelf && currentFuel < 25f)
			{
				lowFuel.SetActive(true);
			}
			else if (lowFuel.activeSelf && currentFuel >= 25f)
			{
				lowFuel.SetActive(false);
			}
		}
	}
		
	/// <summary>
	/// Reaching zero ends the run through Death(true). It stops both control schemes and disables
	/// this component.
	/// </summary>
	public void TakeFuel (float amount)
	{
		currentFuel -= amount;
		healthSlider.value = currentFuel;
		
		if (currentFuel <= 0f)
		{
			lowFuel.SetActive(false);
			healthSlider.value = 0f;
			GetComponent<fuelPitch>().enabled = true;
			playerMovement.enabled = false;
			GetComponent<Joystick>().enabled = false;
			joystick.SetActive(false);
			playerHealth.Death(true);
			GetComponent<PlayerFuel>().enabled = false;
		}
	}

    public void AddFuel(float amount)
    {
        currentFuel += amount;
        // Capped at 100 even when startingFuel is larger.
        if (currentFuel > 100) currentFuel = 100;
        healthSlider.value = currentFuel;
    }
}
