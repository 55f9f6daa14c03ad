using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Same as the other upgrade labels: "level/max Strength" from prices4, or "Repair" when damage4 is
/// positive.
/// </summary>
public class StrengthTextUpdate : MonoBehaviour
{
	public Text tekstas;
	public PricesLists priceLists;

	void OnEnable ()
	{
		updateText();
	}

	public void updateText()
	{
		if(PlayerPrefs.GetInt("damage4") <= 0)
		{
			tekstas.text = PlayerPrefs.GetInt("strength") + "/" + priceLists.prices4.Count + " Strength";
		} else {
			tekstas.text = "Repair";
		}
	}
}
