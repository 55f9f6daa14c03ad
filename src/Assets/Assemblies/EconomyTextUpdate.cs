/*
 * Shows "economy level / number of prices3 entries Economy", or "Repair" while damage3 is above
 * zero, and refreshes on enable.
 */
using UnityEngine;
using UnityEngine.UI;

public class EconomyTextUpdate : MonoBehaviour
{
	public Text tekstas;
	public PricesLists priceLists;

	void OnEnable ()
	{
		updateText();
	}

	public void updateText()
	{
		if(PlayerPrefs.GetInt("damage3") <= 0)
		{
			tekstas.text = PlayerPrefs.GetInt("economy") + "/" + priceLists.prices3.Count + " Economy";
		} else {
			tekstas.text = "Repair";
		}
	}
}
