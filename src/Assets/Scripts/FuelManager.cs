using UnityEngine;

/// <summary>
/// Spawns a fuel pickup at a random child of spawnPoints every spawnTime seconds until Cancel is
/// called.
/// </summary>
public class FuelManager : MonoBehaviour
{
    public PlayerHealth playerHealth;       // Reference to the player's heatlh.
    public GameObject fuel;                 // The fuel prefab to be spawned.
    public Transform spawnPoints;           // Parent of the spawn points the fuel can spawn from.

    public float spawnTime = 15f;            // How long between each spawn.
    
    void Start()
    {
        // Call the Spawn function after a delay of the spawnTime and then continue to call after the same amount of time.
        InvokeRepeating("Spawn", spawnTime, spawnTime);
    }

    /// <summary>
    /// Stops the repeating Spawn, along with any other Invoke pending on this component.
    /// </summary>
    public void Cancel()
    {
       CancelInvoke();
    }
    
    /// <summary>
    /// Keeps being invoked after the player dies but places nothing then. spawnPoints needs at
    /// least one child, and fuel always uses the fixed 270-degree X rotation, not the spawn
    /// point's.
    /// </summary>
    void Spawn ()
    {
        // If the player has no health left...
        if (playerHealth.currentHealth <= 0f)
        {
            // ... exit the function.
            return;
        }

        // Find a random index between zero and one less than the number of spawn points.
        int spawnPointIndex = Random.Range(0, spawnPoints.childCount);

        // Place fuel.
        Instantiate(fuel, spawnPoints.GetChild(spawnPointIndex).transform.position, Quaternion.Euler(270, 0, 0));
    }
}
