/*
 * When the "ads" preference allows it, removes the banner saved from the previous start, then
 * creates a top-centred smart banner and stores its id, keeping this object across scene loads.
 */
using UnityEngine;

public class AdsBan : MonoBehaviour
{
        private const string MY_BANNERS_AD_UNIT_ID = "YOUR_ADMOB_BANNER_AD_UNIT_ID";

    void Start()
    {
        DontDestroyOnLoad(this);

        // A missing key reads as 1, so ads are on by default.
        if (PlayerPrefs.GetInt("ads", 1) == 1)
        {
              // Any failure finding or destroying the old banner is ignored, so creation still
              // happens.
              try
              {
                   int last = PlayerPrefs.GetInt("LastBanner");
                   AndroidAdMobController.instance.GetBanner(last);
                   AndroidAdMobController.instance.DestroyBanner(last);
             }
             catch { }


             AndroidAdMobController.instance.Init(MY_BANNERS_AD_UNIT_ID);
             GoogleMobileAdBanner banner = AndroidAdMobController.instance.CreateAdBanner(TextAnchor.UpperCenter, GADBannerSize.SMART_BANNER);
             banner.ShowOnLoad = true;

             // Saved so the next start can destroy this banner.
             PlayerPrefs.SetInt("LastBanner", banner.id);



        }
    }
}
