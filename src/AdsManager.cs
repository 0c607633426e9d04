/*
 * Decides when an interstitial is shown and from which network. showAd counts each request in
 * Configuration, and only the requests that hit the rate go on to chooseAdNetworkAndShowAd;
 * AdMediationLoader sets that rate. The chooser rolls 0–99 against the cumulative thresholds
 * Configuration.adMediationRevMob and adMediationChartboost. It tries each network at most once
 * per call and asks ChartBoostOperations.instance to show a cached ad.
 */
using System;
using System.Collections;
using UnityEngine;

public enum AdPlacement
{
	MainMenu,
	PuzzleMenu
}

[Serializable]
public class AdsManager : MonoBehaviour
{
	[NonSerialized]
	public static AdsManager instance;

	public int adsShowingRate;

	[NonSerialized]
	private static int TRIES_TO_SHOW_ADS = 100;

	public virtual void Awake()
	{
		if ((bool)instance)
		{
			global::UnityEngine.MonoBehaviour.print("Only one instance of the AdsManager script in a scene is allowed");
		}
		else
		{
			instance = this;
		}
	}

	public virtual void setAdsShowingRate(int rate)
	{
		// Clamping negatives to 0 keeps the modulo in showAd from ever getting a negative divisor.
		if (rate >= 0)
		{
			adsShowingRate = rate;
		}
		else
		{
			adsShowingRate = 0;
		}
	}

	public virtual int getAdsShowingRate()
	{
		return adsShowingRate;
	}

	/// <summary>
	/// Counts every request and shows an ad only on every Nth one, N being the showing rate; with
	/// rate 5, requests 5, 10 and 15 show. A rate of 0, as before the ad list loads, shows none.
	/// </summary>
	public virtual void showAd(AdPlacement type)
	{
		if (!Configuration.adsRemoved())
		{
			Configuration.adOccurrence(Configuration.adOccurrence() + 1);
			if (getAdsShowingRate() > 0 && Configuration.adOccurrence() % getAdsShowingRate() == 0)
			{
				chooseAdNetworkAndShowAd(type);
			}
		}
	}

	private void chooseAdNetworkAndShowAd(AdPlacement type)
	{
		int roll = UnityEngine.Random.Range(0, 100);
		bool adShown = false;
		// Holds the networks already tried in this call, keyed by name; the value only marks that
		// the key is present.
		Hashtable triedNetworks = new global::Boo.Lang.Hash();
		UnityEngine.MonoBehaviour.print("\t ==================== chooseAdNetworkAndShowAd()");
		// Each pass rolls again. The loop ends once a network reports shown, or breaks when the
		// roll lands on a network already tried or outside both ranges. Example: with thresholds
		// 30 and 70, a roll of 50 tries Chartboost; if nothing is cached, the next roll decides.
		while (!adShown)
		{
			roll = UnityEngine.Random.Range(0, 100);
			if (type == AdPlacement.MainMenu)
			{
				// A roll below the RevMob threshold marks the ad as shown and logs, without
				// calling any ad API here.
				if (roll < Configuration.adMediationRevMob() && !triedNetworks.ContainsKey("revMob"))
				{
					adShown = true;
					UnityEngine.MonoBehaviour.print("RevMob\t\t==================== REVMOB " + adShown);
					triedNetworks["revMob"] = new global::Boo.Lang.Hash();
				}
				else
				{
					// Only rolls from the RevMob threshold up to, but not including, the
					// Chartboost threshold go to Chartboost, and only once per call.
					if (roll < Configuration.adMediationRevMob() || roll >= Configuration.adMediationChartboost() || triedNetworks.ContainsKey("chartBoost"))
					{
						break;
					}
					// showInterstitial returns false when nothing is cached for this location,
					// which sends the loop round for another roll.
					adShown = ChartBoostOperations.instance.showInterstitial("onMainMenuBtnPressed");
					UnityEngine.MonoBehaviour.print("ChartBoost\t\t==================== CHART BOOST willShow: " + adShown);
					triedNetworks["chartBoost"] = new global::Boo.Lang.Hash();
				}
			}
			else
			{
				if (!(type == AdPlacement.PuzzleMenu))
				{
					continue;
				}
				if (roll < Configuration.adMediationRevMob() && !triedNetworks.ContainsKey("revMob"))
				{
					adShown = true;
					UnityEngine.MonoBehaviour.print("RevMob\t\t==================== REVMOB " + adShown);
					triedNetworks["revMob"] = new global::Boo.Lang.Hash();
					continue;
				}
				// Same range test as the main-menu branch, using the puzzles-menu location name.
				if (roll >= Configuration.adMediationRevMob() && roll < Configuration.adMediationChartboost() && !triedNetworks.ContainsKey("chartBoost"))
				{
					adShown = ChartBoostOperations.instance.showInterstitial("onPuzzlesMenuBtnPressed");
					UnityEngine.MonoBehaviour.print("ChartBoost\t\t==================== CHART BOOST willShow: " + adShown);
					triedNetworks["chartBoost"] = new global::Boo.Lang.Hash();
					continue;
				}
				break;
			}
		}
	}

	public virtual void Main()
	{
	}
}
