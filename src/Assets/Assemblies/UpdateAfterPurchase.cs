/*
 * Handles buy and repair presses in the upgrade shop. buyUpgrade picks an upgrade by number and
 * either charges its next level price and raises the level by one, or charges the repair price and
 * clears its damage flag. In both cases it saves PlayerPrefs, logs an analytics event and plays a
 * sound. updateAfter then pushes the new values through CoinsUpdate, the five label scripts,
 * PricesLists and UpdateAppearance, which all read the same preferences. Nothing is charged while
 * a Chartboost impression is visible or when the bank is too small.
 */
using UnityEngine;

public class UpdateAfterPurchase : MonoBehaviour
{
	public GameObject buttonTexts;
	/// <summary>
	/// Supplies the price tables and repair percentages used both for charging here and for the
	/// displayed prices, so both read the same numbers.
	/// </summary>
	public PricesLists priceLists;
	public CoinsUpdate coinsUpdate;
	public UpdateAppearance appearance;
	public SoundPlay soundPlay;
	/// <summary>
	/// Played after a repair; upgrade is played after a level increase, both at volume 0.8.
	/// </summary>
	public AudioClip repair;
	public AudioClip upgrade;

	void OnEnable ()
	{
		// Brings every display in line with the saved preferences when the shop opens.
		updateAfter();
	}


	/// <summary>
	/// no selects the upgrade: 1 engine, 2 fuel, 3 economy, 4 strength, 5 durability; any other
	/// value does nothing. Each branch has three cases: below the maximum and undamaged (upgrade),
	/// below the maximum and damaged (repair at the next level's price), and at the maximum and
	/// damaged (repair at the last level's price). At the maximum and undamaged nothing happens.
	/// </summary>
	public void buyUpgrade(int no)
	{
		// Presses are ignored entirely while a Chartboost impression is on screen.
		if(!ChartboostSDK.Chartboost.isImpressionVisible())
		{
			if(no == 1)
			{
				// Below the maximum level the saved engine level is a valid index into prices1.
				if(priceLists.prices1.Count > PlayerPrefs.GetInt("engine"))
				{
					// Upgrade example: engine 2, prices1 [100, 250, 500] and bank 600 gives bank
					// 100 and engine 3.
					if(PlayerPrefs.GetInt("damage1") <= 0)
					{
						// When the bank is short, nothing changes and no sound plays.
						if(PlayerPrefs.GetInt("bank") >= priceLists.prices1[PlayerPrefs.GetInt("engine")])
						{
							// The bank is charged before the level rises, because the price is
							// looked up by the current level; swapping the two lines would charge
							// the following level's price.
							PlayerPrefs.SetInt("bank", PlayerPrefs.GetInt("bank") - priceLists.prices1[PlayerPrefs.GetInt("engine")] );
							PlayerPrefs.SetInt("engine", PlayerPrefs.GetInt("engine") + 1);
							// Save writes the new bank and level to disk right away, rather than
							// waiting for application exit.
							PlayerPrefs.Save();
							FlurryAndroid.logEvent("Upgrade engine");
							soundPlay.PlaySoundVolumed(upgrade,0.8f);
							// Runs after the new level is stored, so the achievement check sees
							// it.
							checkAch();
							// Refreshes coins, labels, prices and car parts so the shop reflects
							// the purchase.
							updateAfter();
						}
					}
					else if(PlayerPrefs.GetInt("bank") >= Mathf.FloorToInt(priceLists.prices1[PlayerPrefs.GetInt("engine")] * priceLists.repairFullPrice[0] / 100.0f))
					{
						// A damaged upgrade below the maximum is repaired, not upgraded: the
						// floored percentage of the next level's price is charged, the level stays
						// the same and only damage1 is reset. Example: price 500 with
						// repairFullPrice[0] of 20 charges 100.
						PlayerPrefs.SetInt("bank", PlayerPrefs.GetInt("bank") - Mathf.FloorToInt(priceLists.prices1[PlayerPrefs.GetInt("engine")] * priceLists.repairFullPrice[0] / 100.0f) );
						PlayerPrefs.SetInt("damage1", 0);
						PlayerPrefs.Save();
						FlurryAndroid.logEvent("Repair engine");
						soundPlay.PlaySoundVolumed(repair,0.8f);
						updateAfter();
					}
				}
				else if(PlayerPrefs.GetInt("damage1") > 0)
				{
					// At the maximum level there is no next price, so the repair is priced from
					// the last bought level at index level - 1, matching the cost PricesLists
					// shows.
					if(PlayerPrefs.GetInt("bank") >= Mathf.FloorToInt(priceLists.prices1[PlayerPrefs.GetInt("engine") - 1] * priceLists.repairFullPrice[0] / 100.0f))
					{
						PlayerPrefs.SetInt("bank", PlayerPrefs.GetInt("bank") - Mathf.FloorToInt(priceLists.prices1[PlayerPrefs.GetInt("engine") - 1] * priceLists.repairFullPrice[0] / 100.0f) );
						PlayerPrefs.SetInt("damage1", 0);
						PlayerPrefs.Save();
						FlurryAndroid.logEvent("Repair engine");
						soundPlay.PlaySoundVolumed(repair,0.8f);
						updateAfter();
					}
				}
			}
			else if(no == 2)
			{
				// Same three cases as engine, using fuel, prices2, damage2 and repairFullPrice[1].
				if(priceLists.prices2.Count > PlayerPrefs.GetInt("fuel"))
				{
					if(PlayerPrefs.GetInt("damage2") <= 0)
					{
						if(PlayerPrefs.GetInt("bank") >= priceLists.prices2[PlayerPrefs.GetInt("fuel")])
						{
							PlayerPrefs.SetInt("bank", PlayerPrefs.GetInt("bank") - priceLists.prices2[PlayerPrefs.GetInt("fuel")] );
							// The level rises only after the price at the old level has been taken
							// from the bank.
							PlayerPrefs.SetInt("fuel", PlayerPrefs.GetInt("fuel") + 1);
							PlayerPrefs.Save();
							FlurryAndroid.logEvent("Upgrade fuel");
							checkAch();
							soundPlay.PlaySoundVolumed(upgrade,0.8f);
							updateAfter();
						}
					}
					else if(PlayerPrefs.GetInt("bank") >= Mathf.FloorToInt(priceLists.prices2[PlayerPrefs.GetInt("fuel")] * priceLists.repairFullPrice[1] / 100.0f))
					{
						PlayerPrefs.SetInt("bank", PlayerPrefs.GetInt("bank") - Mathf.FloorToInt(priceLists.prices2[PlayerPrefs.GetInt("fuel")] * priceLists.repairFullPrice[1] / 100.0f) );
						PlayerPrefs.SetInt("damage2", 0);
						PlayerPrefs.Save();
						FlurryAndroid.logEvent("Repair fuel");
						soundPlay.PlaySoundVolumed(repair,0.8f);
						updateAfter();
					}
				}
				else if(PlayerPrefs.GetInt("damage2") > 0)
				{
					if(PlayerPrefs.GetInt("bank") >= Mathf.FloorToInt(priceLists.prices2[PlayerPrefs.GetInt("fuel") - 1] * priceLists.repairFullPrice[1] / 100.0f))
					{
						PlayerPrefs.SetInt("bank", PlayerPrefs.GetInt("bank") - Mathf.FloorToInt(priceLists.prices2[PlayerPrefs.GetInt("fuel") - 1] * priceLists.repairFullPrice[1] / 100.0f) );
						PlayerPrefs.SetInt("damage2", 0);
						PlayerPrefs.Save();
						FlurryAndroid.logEvent("Repair fuel");
						soundPlay.PlaySoundVolumed(repair,0.8f);
						updateAfter();
					}
				}
			}
			else if(no == 3)
			{
				// Same three cases as engine, using economy, prices3, damage3 and
				// repairFullPrice[2].
				if(priceLists.prices3.Count > PlayerPrefs.GetInt("economy"))
				{
					if(PlayerPrefs.GetInt("damage3") <= 0)
					{
						if(PlayerPrefs.GetInt("bank") >= priceLists.prices3[PlayerPrefs.GetInt("economy")])
						{
							PlayerPrefs.SetInt("bank", PlayerPrefs.GetInt("bank") - priceLists.prices3[PlayerPrefs.GetInt("economy")] );
							PlayerPrefs.SetInt("economy", PlayerPrefs.GetInt("economy") + 1);
							PlayerPrefs.Save();
							FlurryAndroid.logEvent("Upgrade economy");
							checkAch();
							soundPlay.PlaySoundVolumed(upgrade,0.8f);
							updateAfter();
						}
					}
					else if(PlayerPrefs.GetInt("bank") >= Mathf.FloorToInt(priceLists.prices3[PlayerPrefs.GetInt("economy")] * priceLists.repairFullPrice[2] / 100.0f))
					{
						PlayerPrefs.SetInt("bank", PlayerPrefs.GetInt("bank") - Mathf.FloorToInt(priceLists.prices3[PlayerPrefs.GetInt("economy")] * priceLists.repairFullPrice[2] / 100.0f) );
						PlayerPrefs.SetInt("damage3", 0);
						PlayerPrefs.Save();
						FlurryAndroid.logEvent("Repair economy");
						soundPlay.PlaySoundVolumed(repair,0.8f);
						updateAfter();
					}
				}
				else if(PlayerPrefs.GetInt("damage3") > 0)
				{
					if(PlayerPrefs.GetInt("bank") >= Mathf.FloorToInt(priceLists.prices3[PlayerPrefs.GetInt("economy") - 1] * priceLists.repairFullPrice[2] / 100.0f))
					{
						PlayerPrefs.SetInt("bank", PlayerPrefs.GetInt("bank") - Mathf.FloorToInt(priceLists.prices3[PlayerPrefs.GetInt("economy") - 1] * priceLists.repairFullPrice[2] / 100.0f) );
						PlayerPrefs.SetInt("damage3", 0);
						PlayerPrefs.Save();
						FlurryAndroid.logEvent("Repair economy");
						soundPlay.PlaySoundVolumed(repair,0.8f);
						updateAfter();
					}
				}
			}
			else if(no == 4)
			{
				// Same three cases as engine, using strength, prices4, damage4 and
				// repairFullPrice[3].
				if(priceLists.prices4.Count > PlayerPrefs.GetInt("strength"))
				{
					if(PlayerPrefs.GetInt("damage4") <= 0)
					{
						if(PlayerPrefs.GetInt("bank") >= priceLists.prices4[PlayerPrefs.GetInt("strength")])
						{
							PlayerPrefs.SetInt("bank", PlayerPrefs.GetInt("bank") - priceLists.prices4[PlayerPrefs.GetInt("strength")] );
							PlayerPrefs.SetInt("strength", PlayerPrefs.GetInt("strength") + 1);
							PlayerPrefs.Save();
							FlurryAndroid.logEvent("Upgrade strength");
							checkAch();
							soundPlay.PlaySoundVolumed(upgrade,0.8f);
							updateAfter();
						}
					}
					else if(priceLists.prices4.Count > PlayerPrefs.GetInt("strength"))
					{
						if(PlayerPrefs.GetInt("bank") >= Mathf.FloorToInt(priceLists.prices4[PlayerPrefs.GetInt("strength")] * priceLists.repairFullPrice[3] / 100.0f))
						{
							// Strength repair below the maximum is the floored percentage of the
							// next level's price; the strength level is unchanged.
							PlayerPrefs.SetInt("bank", PlayerPrefs.GetInt("bank") - Mathf.FloorToInt(priceLists.prices4[PlayerPrefs.GetInt("strength")] * priceLists.repairFullPrice[3] / 100.0f) );
							PlayerPrefs.SetInt("damage4", 0);
							PlayerPrefs.Save();
							FlurryAndroid.logEvent("Repair strength");
							soundPlay.PlaySoundVolumed(repair,0.8f);
							updateAfter();
						}
					}
				}
				else if(PlayerPrefs.GetInt("damage4") > 0)
				{
					if(PlayerPrefs.GetInt("bank") >= Mathf.FloorToInt(priceLists.prices4[PlayerPrefs.GetInt("strength") - 1] * priceLists.repairFullPrice[3] / 100.0f))
					{
						PlayerPrefs.SetInt("bank", PlayerPrefs.GetInt("bank") - Mathf.FloorToInt(priceLists.prices4[PlayerPrefs.GetInt("strength") - 1] * priceLists.repairFullPrice[3] / 100.0f) );
						PlayerPrefs.SetInt("damage4", 0);
						PlayerPrefs.Save();
						FlurryAndroid.logEvent("Repair strength");
						soundPlay.PlaySoundVolumed(repair,0.8f);
						updateAfter();
					}
				}
			}
			else if(no == 5)
			{
				// Same three cases as engine, using durability, prices5, damage5 and
				// repairFullPrice[4].
				if(priceLists.prices5.Count > PlayerPrefs.GetInt("durability"))
				{
					if(PlayerPrefs.GetInt("damage5") <= 0)
					{
						if(PlayerPrefs.GetInt("bank") >= priceLists.prices5[PlayerPrefs.GetInt("durability")])
						{
							PlayerPrefs.SetInt("bank", PlayerPrefs.GetInt("bank") - priceLists.prices5[PlayerPrefs.GetInt("durability")] );
							PlayerPrefs.SetInt("durability", PlayerPrefs.GetInt("durability") + 1);
							PlayerPrefs.Save();
							FlurryAndroid.logEvent("Upgrade durability");
							checkAch();
							soundPlay.PlaySoundVolumed(upgrade,0.8f);
							updateAfter();
						}
					}
					else if(priceLists.prices5.Count > PlayerPrefs.GetInt("durability") )
					{
						if(PlayerPrefs.GetInt("bank") >= Mathf.FloorToInt(priceLists.prices5[PlayerPrefs.GetInt("durability")] * priceLists.repairFullPrice[4] / 100.0f))
						{
							PlayerPrefs.SetInt("bank", PlayerPrefs.GetInt("bank") - Mathf.FloorToInt(priceLists.prices5[PlayerPrefs.GetInt("durability")] * priceLists.repairFullPrice[4] / 100.0f) );
							PlayerPrefs.SetInt("damage5", 0);
							PlayerPrefs.Save();
							FlurryAndroid.logEvent("Repair durability");
							soundPlay.PlaySoundVolumed(repair,0.8f);
							updateAfter();
						}
					}
				}
				else if(PlayerPrefs.GetInt("damage5") > 0)
				{
					// Durability repair at the maximum level uses the last bought level's price.
					if(PlayerPrefs.GetInt("bank") >= Mathf.FloorToInt(priceLists.prices5[PlayerPrefs.GetInt("durability") - 1] * priceLists.repairFullPrice[4] / 100.0f))
					{
						PlayerPrefs.SetInt("bank", PlayerPrefs.GetInt("bank") - Mathf.FloorToInt(priceLists.prices5[PlayerPrefs.GetInt("durability") - 1] * priceLists.repairFullPrice[4] / 100.0f) );
						PlayerPrefs.SetInt("damage5", 0);
						PlayerPrefs.Save();
						FlurryAndroid.logEvent("Repair durability");
						soundPlay.PlaySoundVolumed(repair,0.8f);
						updateAfter();
					}
				}
			}
		}
	}

	/// <summary>
	/// Makes at most one unlock call per purchase. If all five levels are 3 or higher, the
	/// all-level-3 achievement is sent. Otherwise, if all five are at least 1, the all-level-1
	/// achievement is sent. The first test wins, so once every level reaches 3 the level-1 call is
	/// no longer made here.
	/// </summary>
	public void checkAch()
	{
		if( PlayerPrefs.GetInt("engine") >= 3 && PlayerPrefs.GetInt("fuel") >= 3 && PlayerPrefs.GetInt("economy") >= 3 && PlayerPrefs.GetInt("strength") >= 3 && PlayerPrefs.GetInt("durability") >= 3 )
		{
			PlayGameServices.unlockAchievement("YOUR_ACHIEVEMENT_ID_ALL_LEVEL_3",true);
		} else if( PlayerPrefs.GetInt("engine") >= 1 && PlayerPrefs.GetInt("fuel") >= 1 && PlayerPrefs.GetInt("economy") >= 1 && PlayerPrefs.GetInt("strength") >= 1 && PlayerPrefs.GetInt("durability") >= 1 )
		{
			PlayGameServices.unlockAchievement("YOUR_ACHIEVEMENT_ID_ALL_LEVEL_1",true);
		}
	}

	/// <summary>
	/// Refreshes the coin display first, then the five label scripts, then the price texts, whose
	/// colours compare against the new bank, and finally the visible car parts.
	/// GetComponentInChildren looks each label script up under this object, so all five must exist
	/// as children.
	/// </summary>
	public void updateAfter()
	{
		coinsUpdate.updateCoins();
		GetComponentInChildren<EngineTextUpdate>().updateText();
		GetComponentInChildren<FuelTextUpdate>().updateText();
		GetComponentInChildren<EconomyTextUpdate>().updateText();
		GetComponentInChildren<StrengthTextUpdate>().updateText();
		GetComponentInChildren<DurabilityTextUpdate>().updateText();
		// Rewrites the price texts, and through isEnough recolours them against the updated bank.
		priceLists.updateTexts();
		appearance.upgrades();
	}
}
