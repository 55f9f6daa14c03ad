/*
 * Shows the saved "bank" coin count in a text field and swaps this object's Image sprite depending
 * on whether any of four rewarded-video sources reports a video ready.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinsUpdate : MonoBehaviour
{
	public Text coinsBalance;
	public Sprite videoReady;
	public Sprite videoNot;

	void OnEnable ()
	{
		updateSprite();
		updateCoins();
	}

	public void updateSprite()
	{
		if(ChartboostSDK.Chartboost.hasRewardedVideo(ChartboostSDK.CBLocation.ItemStore) || UnityEngine.Advertisements.Advertisement.isReady("rewardedVideoZone") || VungleAndroid.isVideoAvailable() || Waterfall.applovinReward)
		{
			transform.GetComponent<Image>().sprite = videoReady;
		} else {
			transform.GetComponent<Image>().sprite = videoNot;
		}
	}

	public void updateCoins()
	{
		// Updating the coins also refreshes the sprite, so a single call after a purchase updates
		// both.
		coinsBalance.text = string.Empty + PlayerPrefs.GetInt("bank");
		updateSprite();
	}
}
