/*
 * Shows "engine level / number of prices1 entries Engine", or "Repair" while damage1 is above
 * zero, and refreshes on enable.
 */
using UnityEngine;
using UnityEngine.UI;

public class EngineTextUpdate : MonoBehaviour
{
	public Text tekstas;
	public PricesLists priceLists;

	void OnEnable ()
	{
		updateText();
	}

	public void updateText()
	{
		if(PlayerPrefs.GetInt("damage1") <= 0)
		{
			tekstas.text = PlayerPrefs.GetInt("engine") + "/" + priceLists.prices1.Count + " Engine";
		} else {
			tekstas.text = "Repair";
		}
	}
}
