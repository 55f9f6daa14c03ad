/*
 * When DestroyImmediately is called, plays the explosion clip through the SoundPlay found via the
 * Sounds tag in Awake, spawns the effect, damages every object tagged Monster1 to Monster5 within
 * radius, then destroys the barrel.
 */
using UnityEngine;

public class Explosion : MonoBehaviour
{
	public AudioClip explosionSound;
	public GameObject effect;
	public float damage = 50f;
	public float radius = 5f;

	private SoundPlay soundPlay;

	void Awake ()
	{
		soundPlay = GameObject.FindGameObjectWithTag("Sounds").GetComponent<SoundPlay>();
	}

	public void DestroyImmediately()
	{
		soundPlay.PlaySound(explosionSound);
		Instantiate(effect, transform.position, Quaternion.identity);

		// Hurt every monster within the radius
		for (int i = 1; i < 6; i++)
		{
			foreach (GameObject monster in GameObject.FindGameObjectsWithTag("Monster" + i))
			{
				if (Vector3.Distance(transform.position, monster.transform.position) <= radius)
				{
					monster.GetComponent<EnemyHealth>().TakeDamage(damage);
				}
			}
		}
		Destroy(gameObject);
	}
}
