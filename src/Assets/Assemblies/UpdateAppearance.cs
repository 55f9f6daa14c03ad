/*
 * Shows or hides six visual parts from the saved levels. upgrade1 appears at engine 1 and upgrade2
 * at engine 2; upgrade3 appears at durability 2; upgrade4 to upgrade6 appear at strength 1, 2 and
 * 3.
 */
using UnityEngine;

public class UpdateAppearance : MonoBehaviour
{
	public GameObject upgrade1;
	public GameObject upgrade2;
	public GameObject upgrade3;
	public GameObject upgrade4;
	public GameObject upgrade5;
	public GameObject upgrade6;

	void OnEnable ()
	{
		upgrades();
	}

	public void upgrades()
	{
		// Every branch sets each object explicitly, so the result depends only on the current
		// preferences and not on the parts' earlier state; a lower saved level hides parts again.
		if(PlayerPrefs.GetInt("engine") >= 2)
		{
			upgrade1.SetActive(true);
			upgrade2.SetActive(true);
		}
		else if(PlayerPrefs.GetInt("engine") >= 1)
		{
			upgrade1.SetActive(true);
			upgrade2.SetActive(false);
		} else {
			upgrade1.SetActive(false);
			upgrade2.SetActive(false);
		}
		
		if(PlayerPrefs.GetInt("durability") >= 2)
		{
			upgrade3.SetActive(true);
		}
		else
		{
			upgrade3.SetActive(false);
		}

		// Thresholds are tested from highest down, so strength 2 shows upgrade4 and upgrade5 and
		// hides upgrade6.
		if(PlayerPrefs.GetInt("strength") >= 3)
		{
			upgrade4.SetActive(true);
			upgrade5.SetActive(true);
			upgrade6.SetActive(true);
		} else if(PlayerPrefs.GetInt("strength") >= 2)
		{
			upgrade4.SetActive(true);
			upgrade5.SetActive(true);
			upgrade6.SetActive(false);
		} else if(PlayerPrefs.GetInt("strength") >= 1)
		{
			upgrade4.SetActive(true);
			upgrade5.SetActive(false);
			upgrade6.SetActive(false);
		} else {
			upgrade4.SetActive(false);
			upgrade5.SetActive(false);
			upgrade6.SetActive(false);
		}
	}	
}
