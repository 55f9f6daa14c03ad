/*
 * A fuel pickup. On spawn it picks a random point up to atstumas away on x and z, then glides
 * toward that point while spinning. It destroys itself after destroyTime unless DestroyImmediately
 * runs first. That method counts the pickup, plays a sound and adds fuelValue to the player's
 * PlayerFuel.
 */
using UnityEngine;

public class Disappear : MonoBehaviour
{
	private float ax;
	private float az;
	private Vector3 newV;

	public AudioClip fuelSound;
	 
	public float rotationSpeed = 240.0f;
	public float fuelValue = 10.0f;
	public float destroyTime = 5.0f;
	public float ismetimas = 0.12f;
	public float atstumas = 2.0f;

	private PlayerFuel playerFuel;
	private SoundPlay soundPlay;

	void Awake ()
	{
		ax = Random.Range(-atstumas,atstumas);
		az = Random.Range(-atstumas,atstumas);

		// The target keeps the spawn height, because Update moves only x and z.
		newV = transform.position + new Vector3(ax,0,az);

		soundPlay = GameObject.FindGameObjectWithTag("Sounds").GetComponent<SoundPlay>();
		playerFuel = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerFuel>();
		Invoke("DestroyMe",destroyTime);
	}
	
	void Update ()
	{
		// Each frame covers a fixed fraction (ismetimas, 0.12 by default) of the remaining
		// distance, so the pickup slows as it nears newV and its speed depends on frame rate.
		transform.position = new Vector3( Mathf.Lerp(transform.position.x,newV.x,ismetimas), transform.position.y, Mathf.Lerp(transform.position.z,newV.z,ismetimas) );

		transform.RotateAround(transform.position, Vector3.up, Time.deltaTime * rotationSpeed);
	}

	void DestroyMe()
	{
		Destroy(gameObject);
	}

	public void DestroyImmediately()
	{
		// Cancels the pending DestroyMe so the timed call does not also run on a collected pickup.
		CancelInvoke();
		ScoreManager.petrol++;
		// petrol is a shared static counter, so the unlock call repeats on every pickup once it
		// reaches 10.
		if(ScoreManager.petrol >= 10)
		{
			PlayGameServices.unlockAchievement("YOUR_ACHIEVEMENT_ID_PETROL",true);
		}
		soundPlay.PlaySound(fuelSound);


		playerFuel.AddFuel(fuelValue);
		Destroy(gameObject);
	}
}
