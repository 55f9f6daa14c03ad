/*
 * Shows "durability level / number of prices5 entries Durability", or "Repair" while damage5 is
 * above zero, and refreshes on enable.
 */
using UnityEngine;
using UnityEngine.UI;

public class DurabilityTextUpdate : MonoBehaviour
{
	public Text tekstas;
	public PricesLists priceLists;

	void OnEnable ()
	{
		updateText();
	}

	public void updateText()
	{
		if(PlayerPrefs.GetInt("damage5") <= 0)
		{
			tekstas.text = PlayerPrefs.GetInt("durability") + "/" + priceLists.prices5.Count + " Durability";
		} else {
			tekstas.text = "Repair";
		}
	}
}
