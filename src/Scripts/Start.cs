/*
 * If no Chartboost impression is showing, raises Waterfall.skaitliukas, shows the loading window,
 * logs events and loads main_scene.
 */
using UnityEngine;

public class Start : MonoBehaviour
{

    public GameObject LoadWind;

    public void start()
    {
        if (!ChartboostSDK.Chartboost.isImpressionVisible())
        {
            Waterfall.skaitliukas++;
            LoadWind.SetActive(true);
            FlurryAndroid.logEvent("Start pressed");
            FlurryAndroid.endTimedEvent("In menu");
            Application.LoadLevel("main_scene");
        }
    }
}
