/*
 * Initializes Unity Ads on Start; OnClick shows an ad only when one is ready, pausing the game
 * while it plays.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class UnityAdsC : MonoBehaviour
{
    void Start()
    {
        Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);
    }
    public void OnClick()
    {
        if (Advertisement.IsReady())
        {
            ShowOptions options = new ShowOptions();
            options.pause = true;
            options.resultCallback = result =>
            {
                // Only a finished view pays: the saved Money, 50000 if unset, rises by 10000 (for
                // example to 60000), and the header label is refreshed.
                if (result == ShowResult.Finished)
                {
                    PlayerPrefs.SetFloat("Money", PlayerPrefs.GetFloat("Money", 50000)+10000);
                    GameObject.Find("UI/Header/Balance").GetComponent<Text>().text = "Balance: $" + PlayerPrefs.GetFloat("Money", 50000).ToString("N0");
                }
            };
            Advertisement.Show(null, options);
        }
    }
}
