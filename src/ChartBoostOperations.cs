/*
 * Wraps the Prime31 Chartboost Android plugin as a singleton. Awake initializes the plugin with
 * the ID pair for the current build, subscribes to the cache events and pre-caches three
 * locations. AdsManager calls showInterstitial, and OnDestroy unsubscribes. The onInit ad is shown
 * at most once per instance, either when it finishes caching or through showInterstitial; both
 * paths share initShown.
 */
using System;
using Prime31;
using UnityEngine;

[Serializable]
public class ChartBoostOperations : MonoBehaviour
{
	[NonSerialized]
	public static ChartBoostOperations instance;

	private bool initShown;

	public virtual void Awake()
	{
		if ((bool)instance)
		{
			global::UnityEngine.MonoBehaviour.print("Only one instance of the ChartboostOperations script in a scene is allowed");
			// A duplicate returns before init and subscription, so only the first instance handles
			// events.
			return;
		}
		instance = this;
		if (Configuration.AMAZON_BUILD)
		{
			global::Prime31.ChartboostAndroid.init(Configuration.CHARBOOST_AMAZON_ID, Configuration.CHARBOOST_AMAZON_SIG, true);
		}
		else
		{
			global::Prime31.ChartboostAndroid.init(Configuration.CHARBOOST_GOOGLE_ID, Configuration.CHARBOOST_GOOGLE_SIG, true);
		}
		global::Prime31.ChartboostAndroidManager.didCacheInterstitialEvent += new global::System.Action<string>(this.didCacheInterstitialEvent);
		global::Prime31.ChartboostAndroidManager.didFailToCacheInterstitialEvent += new global::System.Action<string>(this.didFailToLoadInterstitialEvent);
		global::Prime31.ChartboostAndroid.cacheInterstitial("onMainMenuBtnPressed");
		global::Prime31.ChartboostAndroid.cacheInterstitial("onPuzzlesMenuBtnPressed");
		global::Prime31.ChartboostAndroid.cacheInterstitial("onInit");
	}

	public virtual bool showInterstitial(string location)
	{
		bool result = false;
		// true means a cached ad existed; for onInit, whether it is displayed still depends on
		// initShown.
		if (global::Prime31.ChartboostAndroid.hasCachedInterstitial(location))
		{
			result = true;
			if (location == "onInit")
			{
				if (!initShown)
				{
					global::Prime31.ChartboostAndroid.showInterstitial(location);
					initShown = true;
				}
			}
			else
			{
				global::Prime31.ChartboostAndroid.showInterstitial(location);
				// Caching again right after showing keeps the next request for this location
				// ready.
				global::Prime31.ChartboostAndroid.cacheInterstitial(location);
			}
		}
		else
		{
			// A miss starts caching so that a later request can succeed.
			global::Prime31.ChartboostAndroid.cacheInterstitial(location);
		}
		return result;
	}

	public virtual void didCacheInterstitialEvent(string location)
	{
		global::UnityEngine.MonoBehaviour.print("CHARTBOOST cached: " + location);
		if (location == "onInit")
		{
			global::UnityEngine.MonoBehaviour.print(global::UnityEngine.Application.loadedLevelName + " " + this.initShown + " " + (Configuration.appLaunchCounter() == 0));
			// Shown only when ads are not removed, the main menu scene is loaded, the ad has not
			// been shown yet and the app launch counter is above 1.
			if (!Configuration.adsRemoved() && global::UnityEngine.Application.loadedLevelName == Scenes.MAIN_MENU && !initShown && Configuration.appLaunchCounter() > 1)
			{
				initShown = true;
				global::Prime31.ChartboostAndroid.showInterstitial("onInit");
			}
		}
	}

	public virtual void didFailToLoadInterstitialEvent(string location)
	{
		global::UnityEngine.MonoBehaviour.print("didFailToLoadInterstitialEvent: " + location);
	}

	public virtual void OnDestroy()
	{
		// Delegates compare by target and method, so removing new handlers built from the same
		// methods detaches the ones added in Awake.
		global::Prime31.ChartboostAndroidManager.didCacheInterstitialEvent -= new global::System.Action<string>(this.didCacheInterstitialEvent);
		global::Prime31.ChartboostAndroidManager.didFailToCacheInterstitialEvent -= new global::System.Action<string>(this.didFailToLoadInterstitialEvent);
	}

	public virtual void Main()
	{
	}
}
