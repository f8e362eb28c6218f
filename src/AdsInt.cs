 /*
  * Sets an interstitial ad unit on the AdMob controller singleton and subscribes handlers that
  * track load state, answer purchase requests, and pause the game and show the "AdContinue" UI
  * object when an ad opens. OnDestroy removes the same three handlers so the singleton keeps no
  * callbacks into a destroyed object. ShowInterstitial asks the controller to start the ad.
  */
 using UnityEngine;

public class AdsInt : MonoBehaviour
{
    private const string MY_INTERSTISIALS_AD_UNIT_ID = "ca-app-pub-0000000000000000/0000000000";
    private bool IsInterstisialsAdReady = false;
    void Start()
    {

        // Setting ad unit for interstitials  
        SA_Singleton<AndroidAdMobController>.instance.SetInterstisialsUnitID(MY_INTERSTISIALS_AD_UNIT_ID);

        SA_Singleton<AndroidAdMobController>.instance.addEventListener("on_interstitial_ad_loaded", OnInterstisialsLoaded);
        SA_Singleton<AndroidAdMobController>.instance.addEventListener("on_interstitial_ad_opened", OnInterstisialsOpen);
        SA_Singleton<AndroidAdMobController>.instance.addEventListener("on_ad_purchase_request", OnInAppRequest);
    }

    void OnDestroy()
    {
        SA_Singleton<AndroidAdMobController>.instance.removeEventListener("on_interstitial_ad_loaded", OnInterstisialsLoaded);
        SA_Singleton<AndroidAdMobController>.instance.removeEventListener("on_interstitial_ad_opened", OnInterstisialsOpen);
        SA_Singleton<AndroidAdMobController>.instance.removeEventListener("on_ad_purchase_request", OnInAppRequest);
    }

    //in-app event
    void OnInAppRequest(UnionAssets.FLE.CEvent e)
    {
        string productId = (string)e.data;
        // Reports success for every purchase request, whatever product id it carries.
        SA_Singleton<AndroidAdMobController>.instance.RecordInAppResolution(GADInAppResolution.RESOLUTION_SUCCESS);
    }

    public void ShowInterstitial()
    {
        SA_Singleton<AndroidAdMobController>.instance.StartInterstitialAd();
    }

    void OnInterstisialsLoaded()
    {
        IsInterstisialsAdReady = true;
    }
    void OnInterstisialsOpen()
    {
        IsInterstisialsAdReady = false;
        // Freezes time-scaled movement and physics while the ad is up; nothing in this class
        // restores it.
        Time.timeScale = 0;
        GameObject.Find("UI").transform.FindChild("AdContinue").gameObject.SetActive(true);
    }
}
