/*
 * Holds five upgrade price tables and their repair percentages, and writes the cost of each
 * upgrade's next action into this object's first five child Text components. Each upgrade pairs a
 * level preference (engine, fuel, economy, strength, durability) with a damage flag (damage1 to
 * damage5). While an upgrade is damaged its text shows a repair cost; otherwise it shows the next
 * level's price, or blank text and a hidden coin once the level reaches the table size. isEnough
 * then colours every numeric text by whether the bank covers it.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class PricesLists : MonoBehaviour
{
	/// <summary>
	/// Level prices for engine, then fuel, economy, strength and durability in prices1 to prices5;
	/// each list's Count is that upgrade's maximum level, and the saved level indexes the next
	/// price.
	/// </summary>
	public List<int> prices1;
	public List<int> prices2;
	public List<int> prices3;
	public List<int> prices4;
	public List<int> prices5;

	/// <summary>
	/// Repair cost as a percentage of a level price, indexed 0 to 4 in the same upgrade order as
	/// prices1 to prices5.
	/// </summary>
	public List<int> repairFullPrice;
	public GameObject coin1;
	public GameObject coin2;
	public GameObject coin3;
	public GameObject coin4;
	public GameObject coin5;
	public Color notEnoughColor;

	void OnEnable ()
	{
		updateTexts();
	}

	public void updateTexts ()
	{
		// Texts are matched to upgrades by hierarchy order, so the first five Text children must
		// be the engine, fuel, economy, strength and durability labels in that order.
		Text[] upgradeTexts = GetComponentsInChildren<Text>();

		// Undamaged: the price at index level is the next upgrade cost, for example engine 1 with
		// prices1 [100, 250] shows 250.
		if(PlayerPrefs.GetInt("damage1") <= 0)
		{
			if(prices1.Count > PlayerPrefs.GetInt("engine"))
			{
				upgradeTexts[0].text = string.Empty + prices1[PlayerPrefs.GetInt("engine")];
				coin1.transform.localScale = new Vector3( 1, 1, 1 );
			}
			else
			{
				// At the maximum level the coin is scaled to zero and the text cleared, which
				// isEnough then skips.
				coin1.transform.localScale = Vector3.zero;
				upgradeTexts[0].text = string.Empty;
			}
		}
		else if(prices1.Count > PlayerPrefs.GetInt("engine"))
		{
			// Repair example: price 200 with repairFullPrice[0] of 30 shows floor(200 * 30 / 100f)
			// = 60.
			upgradeTexts[0].text = string.Empty + Mathf.FloorToInt(prices1[PlayerPrefs.GetInt("engine")] * repairFullPrice[0] / 100.0f);
			coin1.transform.localScale = new Vector3( 1, 1, 1 );
		} else {
			// Damaged at the maximum level there is no next price, so the repair is priced from
			// the last bought level at index level - 1.
			upgradeTexts[0].text = string.Empty + Mathf.FloorToInt(prices1[PlayerPrefs.GetInt("engine") - 1] * repairFullPrice[0] / 100.0f);
			coin1.transform.localScale = new Vector3( 1, 1, 1 );
		}

		if(PlayerPrefs.GetInt("damage2") <= 0)
		{
			if(prices2.Count > PlayerPrefs.GetInt("fuel"))
			{
				upgradeTexts[1].text = string.Empty + prices2[PlayerPrefs.GetInt("fuel")];
				coin2.transform.localScale = new Vector3( 1, 1, 1 );
			}
			else
			{
				upgradeTexts[1].text = string.Empty;
				coin2.transform.localScale = Vector3.zero;
			}
		}
		else if(prices2.Count > PlayerPrefs.GetInt("fuel"))
		{
			upgradeTexts[1].text = string.Empty + Mathf.FloorToInt(prices2[PlayerPrefs.GetInt("fuel")] * repairFullPrice[1] / 100.0f);
			coin2.transform.localScale = new Vector3( 1, 1, 1 );
		} else {
			upgradeTexts[1].text = string.Empty + Mathf.FloorToInt(prices2[PlayerPrefs.GetInt("fuel") - 1] * repairFullPrice[1] / 100.0f);
			coin2.transform.localScale = new Vector3( 1, 1, 1 );
		}

		if(PlayerPrefs.GetInt("damage3") <= 0)
		{
			if(prices3.Count > PlayerPrefs.GetInt("economy"))
			{
				upgradeTexts[2].text = string.Empty + prices3[PlayerPrefs.GetInt("economy")];
				coin3.transform.localScale = new Vector3( 1, 1, 1 );
			}
			else
			{
				upgradeTexts[2].text = string.Empty;
				coin3.transform.localScale = Vector3.zero;
			}
		}
		else if(prices3.Count > PlayerPrefs.GetInt("economy"))
		{
			upgradeTexts[2].text = string.Empty + Mathf.FloorToInt(prices3[PlayerPrefs.GetInt("economy")] * repairFullPrice[2] / 100.0f);
			coin3.transform.localScale = new Vector3( 1, 1, 1 );
		} else {
			upgradeTexts[2].text = string.Empty + Mathf.FloorToInt(prices3[PlayerPrefs.GetInt("economy") - 1] * repairFullPrice[2] / 100.0f);
			coin3.transform.localScale = new Vector3( 1, 1, 1 );
		}

		if(PlayerPrefs.GetInt("damage4") <= 0)
		{
			if(prices4.Count > PlayerPrefs.GetInt("strength"))
			{
				upgradeTexts[3].text = string.Empty + prices4[PlayerPrefs.GetInt("strength")];
				coin4.transform.localScale = new Vector3( 1, 1, 1 );
			}
			else
			{
				upgradeTexts[3].text = string.Empty;
				coin4.transform.localScale = Vector3.zero;
			}
		}
		else if(prices4.Count > PlayerPrefs.GetInt("strength"))
		{
			upgradeTexts[3].text = string.Empty + Mathf.FloorToInt(prices4[PlayerPrefs.GetInt("strength")] * repairFullPrice[3] / 100.0f);
			coin4.transform.localScale = new Vector3( 1, 1, 1 );
		} else {
			upgradeTexts[3].text = string.Empty + Mathf.FloorToInt(prices4[PlayerPrefs.GetInt("strength") - 1] * repairFullPrice[3] / 100.0f);
			coin4.transform.localScale = new Vector3( 1, 1, 1 );
		}

		if(PlayerPrefs.GetInt("damage5") <= 0)
		{
			if(prices5.Count > PlayerPrefs.GetInt("durability"))
			{
				upgradeTexts[4].text = string.Empty + prices5[PlayerPrefs.GetInt("durability")];
				coin5.transform.localScale = new Vector3( 1, 1, 1 );
			}
			else
			{
				upgradeTexts[4].text = string.Empty;
				coin5.transform.localScale = Vector3.zero;
			}
		}
		else if(prices5.Count > PlayerPrefs.GetInt("durability"))
		{
			upgradeTexts[4].text = string.Empty + Mathf.FloorToInt(prices5[PlayerPrefs.GetInt("durability")] * repairFullPrice[4] / 100.0f);
			coin5.transform.localScale = new Vector3( 1, 1, 1 );
		} else {
			upgradeTexts[4].text = string.Empty + Mathf.FloorToInt(prices5[PlayerPrefs.GetInt("durability") - 1] * repairFullPrice[4] / 100.0f);
			coin5.transform.localScale = new Vector3( 1, 1, 1 );
		}

		// Runs last because it reads the texts just written.
		isEnough();
	}

	public void isEnough()
	{
		Text[] upgradeTexts = GetComponentsInChildren<Text>();

		// Texts are colour-checked against the current bank.
		foreach(Text t in upgradeTexts)
		{
			// Empty text marks a maxed upgrade and is skipped. Every other Text under this object
			// is parsed as an integer, so each one must hold a plain number or be empty.
			if(t.text != string.Empty)
			{
				if(int.Parse(t.text) <= PlayerPrefs.GetInt("bank"))
				{
					t.color = Color.white;
				} else {
					t.color = notEnoughColor;
				}
			}
		}	
	}
}
