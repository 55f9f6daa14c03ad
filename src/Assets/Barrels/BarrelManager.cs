using UnityEngine;

/// <summary>
/// Spawns a barrel at a random child of spawnPoints every spawnTime seconds while the player has
/// health.
/// </summary>
public class BarrelManager : MonoBehaviour
{
	/// <summary>
	/// Spawning is skipped at zero health, but the repeating timer keeps running, so spawns
	/// continue if health rises above zero again.
	/// </summary>
	public PlayerHealth playerHealth;			
	public GameObject barrel;			// The barrel prefab to be spawned.
	public Transform spawnPoints;			// Parent whose children are the spawn points.
	public float spawnTime = 15f;            // How long between each spawn.


	void Start ()
	{
		// Call the Spawn function after a delay of the spawnTime and then continue to call after the same amount of time.
		InvokeRepeating ("Spawn", spawnTime, spawnTime);
	}
	
	
	void Spawn ()
	{
		// If the player has no health left...
		if(playerHealth.currentHealth <= 0f)
		{
			// ... exit the function.
			return;
		}

		// Find a random index between zero and one less than the number of spawn points.
		int spawnPointIndex = Random.Range (0, spawnPoints.childCount);
		
		// Create an instance of the barrel prefab at the randomly selected spawn point's position and rotation.
		Instantiate (barrel, spawnPoints.GetChild(spawnPointIndex).transform.position, spawnPoints.GetChild(spawnPointIndex).transform.rotation);
	}
}
