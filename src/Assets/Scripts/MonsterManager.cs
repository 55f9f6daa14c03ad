using UnityEngine;

/// <summary>
/// One per monster type. It must sit on the same object as WaveManager, because Spawn reads numbers
/// through GetComponent.
/// </summary>
public class MonsterManager : MonoBehaviour
{
    public PlayerHealth playerHealth;       // Reference to the player's heatlh.
    public GameObject enemy;                // The monster prefab to be spawned.
    public Transform spawnPoints;           // Parent of the spawn points this enemy can spawn from.
    public int monsterType = 0;             // An int for count which type of monster is it
    /// <summary>
    /// Counts spawns in the current wave, not living monsters. WaveManager.newWave resets it to 0.
    /// </summary>
    public int currentMonsters = 0;         // Current count of monsters on the map
    public WaveManager waveManager;

    public float spawnTime = 3f;            // How long between each spawn.
    
    void Start ()
    {
        // Call the Spawn function after a delay of the spawnTime and then continue to call after the same amount of time.
        InvokeRepeating("Spawn", spawnTime, spawnTime);
    }

    public void Cancel()
    {
       CancelInvoke();
    }
    
    void Spawn ()
    {
        // If the player has no health left...
        if(playerHealth.currentHealth <= 0f)
        {
            // ... exit the function.
            return;
        }

        // monsterType is 1-based and must be 1..5, because type 1 reads numbers[0].
        if (currentMonsters >= GetComponent<WaveManager>().numbers[monsterType-1])
        {
            return;
        }

        // False between waves until WaveText sets it back after its 2 second delay.
        if (!waveManager.newAppear)
        {
            return;
        }
        // Find a random index between zero and one less than the number of spawn points.
        int spawnPointIndex = Random.Range (0, spawnPoints.childCount);
        
        // Create an instance of the enemy prefab at the randomly selected spawn point's position and rotation.
        Instantiate (enemy, spawnPoints.GetChild (spawnPointIndex).transform.position, spawnPoints.GetChild(spawnPointIndex).transform.rotation);

        // Increase current monster count
        currentMonsters += 1;
    }
}
