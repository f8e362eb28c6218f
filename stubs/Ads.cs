// Ad stand-in for the two ad plug-ins: the AdMob controller (banners and interstitials) and Unity Ads
// (rewarded videos). Banners are kept by id, an interstitial "opens" on the next frame as a real one
// opens once loaded, and a rewarded video is reported watched to its end. No ad is fetched or shown.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public enum GADBannerSize { BANNER, SMART_BANNER, MEDIUM_RECTANGLE, FULL_BANNER, LEADERBOARD }

public enum GADInAppResolution { RESOLUTION_SUCCESS, RESOLUTION_FAILURE, RESOLUTION_INVALID_PRODUCT, RESOLUTION_CANCELED }

public class GoogleMobileAdBanner
{
	public GoogleMobileAdBanner(int id)
	{
		this.id = id;
	}

	public int id { get; private set; }
	public bool ShowOnLoad;

	public void Hide() { }
}

public class AndroidAdMobController : SA_Singleton<AndroidAdMobController>
{
	readonly Dictionary<int, GoogleMobileAdBanner> banners = new Dictionary<int, GoogleMobileAdBanner>();
	int lastId;

	public void Init(string adUnitId) { }
	public void SetInterstisialsUnitID(string adUnitId) { }
	public void RecordInAppResolution(GADInAppResolution resolution) { }

	public GoogleMobileAdBanner CreateAdBanner(TextAnchor anchor, GADBannerSize size)
	{
		GoogleMobileAdBanner banner = new GoogleMobileAdBanner(++lastId);
		banners[banner.id] = banner;
		return banner;
	}

	public GoogleMobileAdBanner GetBanner(int id)
	{
		GoogleMobileAdBanner banner;
		return banners.TryGetValue(id, out banner) ? banner : null;
	}

	public void DestroyBanner(int id) { banners.Remove(id); }

	public void StartInterstitialAd()
	{
		StartCoroutine(OpenInterstitial());
	}

	IEnumerator OpenInterstitial()
	{
		yield return null;
		dispatch("on_interstitial_ad_opened");
	}
}

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public bool pause;
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		static bool initialized;

		public static void Initialize(string appId, bool testMode) { initialized = true; }
		public static bool IsReady() { return initialized; }

		public static void Show(string zoneId, ShowOptions options)
		{
			if (options.resultCallback != null)
				options.resultCallback(ShowResult.Finished);
		}
	}
}
