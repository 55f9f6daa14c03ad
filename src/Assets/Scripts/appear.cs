/*
 * coroutine() starts endW by name, which waits 1.25 seconds of scaled time and then shows
 * endWindow.
 */
using UnityEngine;
using System.Collections;

public class appear : MonoBehaviour 
{
    public GameObject endWindow;

    public void coroutine()
    {
        StartCoroutine("endW");
    }

    IEnumerator endW()
    {
        // While Time.timeScale is 0, this wait does not advance.
        yield return new WaitForSeconds(1.25f);
        endWindow.SetActive(true);
    }
}
