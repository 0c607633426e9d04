/*
 * Checks the branches beneath the scene jobs: fallbacks when a download fails, limits on values,
 * conditions that gate a feature, and callbacks that must not fire. Several tests call
 * Engine.Reset partway through and rebuild the scene, so one method can cover several
 * configurations from a clean state. Expected values are either given by the test itself or come
 * from the bundled AdMediation.plist that Mediation loads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Prime31;
using UnityEngine;
using Xunit;

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class RuleTests : SceneTest
{
	[Fact]
	public void MediationFallsBackToTheBundledListReadsItWhenLocalAndAsksTheBuildsUrl()
	{
		Configuration.MEDIATION_URL_GOOGLE = Serve(500, ServedList);
		Mediation();
		StepUntil(() => AdsManager.instance.getAdsShowingRate() == 3);
		// A 500 answer is logged, and the bundled list supplies RevMob 30, Chartboost 100 and a
		// rate of 3.
		Assert.Contains("ERROR: 500", Output);
		Assert.Equal(30, Configuration.adMediationRevMob());
		Assert.Equal(100, Configuration.adMediationChartboost());

		Engine.Reset();
		Configuration.AMAZON_BUILD = true;
		// An Amazon build asks the Amazon URL, which serves the list with a rate of 5.
		Configuration.MEDIATION_URL_AMAZON = Serve(200, ServedList);
		Mediation();
		StepUntil(() => AdsManager.instance.getAdsShowingRate() == 5);

		Engine.Reset();
		AdMediationLoader.USING_LOCAL_XML = true;
		Mediation();
		// With local XML set, one frame is enough because the bundled list is read without any
		// download.
		Step();
		Assert.Equal(3, AdsManager.instance.getAdsShowingRate());
	}

	[Fact]
	public void AdsCountNothingOnceRemovedAndTakeANegativeRateAsZero()
	{
		AdsManager ads = Add<AdsManager>();
		Step();
		ads.setAdsShowingRate(-4);
		// A negative rate is clamped to zero, so no request shows an ad.
		Assert.Equal(0, ads.getAdsShowingRate());
		ads.showAd(AdPlacement.PuzzleMenu);
		Assert.Empty(ChartboostAndroid.shown);
		Configuration.adsRemoved(true);
		ads.showAd(AdPlacement.PuzzleMenu);
		// Only the call made before ads were removed is counted, so the occurrence stays at 1.
		Assert.Equal(1, Configuration.adOccurrence());
	}

	[Fact]
	public void LaunchAdShowsOnceInTheMainMenuAfterTheFirstLaunchUnlessAdsAreRemoved()
	{
		bool LaunchAdShown(int launches, string scene, bool adsRemoved)
		{
			// Each case resets the engine, so the four launch conditions never share state.
			Engine.Reset();
			Configuration.appLaunchCounter(launches);
			Configuration.adsRemoved(adsRemoved);
			Application.loadedLevelName = scene;
			Add<ChartBoostOperations>();
			Step(2);
			return ChartboostAndroid.shown.Contains("onInit");
		}
		Assert.False(LaunchAdShown(1, Scenes.MAIN_MENU, false));
		Assert.False(LaunchAdShown(2, "Puzzle", false));
		Assert.False(LaunchAdShown(2, Scenes.MAIN_MENU, true));
		Assert.True(LaunchAdShown(2, Scenes.MAIN_MENU, false));

		Assert.False(ChartBoostOperations.instance.showInterstitial("onInit"));
		Step();
		// A location that was just shown is not ready again until the next frame has re-cached it.
		Assert.True(ChartBoostOperations.instance.showInterstitial("onInit"));
		Assert.Single(ChartboostAndroid.shown);

		// An uncached location shows nothing but is cached on the following frame.
		Assert.False(ChartBoostOperations.instance.showInterstitial("onLevelEnd"));
		Assert.Single(ChartboostAndroid.shown);
		Step();
		Assert.True(ChartboostAndroid.hasCachedInterstitial("onLevelEnd"));
	}

	[Fact]
	public void PurchasesNeedBillingAndPaymentAndLogTheSecondPurchaseOnce()
	{
		StoreKitOperations store = Store();
		Step();
		store.buyProduct(ProductsIDs.REMOVE_ADS, 1, null, null);
		Assert.True(PopupManager.isPopupActive());
		Assert.Contains("Purchases are not possible on this device.", Output);
		Touch(TouchPhase.Began);
		Step();
		// A touch that only begins does not close the popup; the full tap from Drag does.
		Assert.True(PopupManager.isPopupActive());
		Drag(0f, 0);
		Assert.False(PopupManager.isPopupActive());

		store.buyProduct(ProductsIDs.REMOVE_ADS, 1, null, null);
		Step();
		Assert.False(Configuration.adsRemoved());
		// While payment is off, the purchase fails, the failure is logged, the progress dialog is
		// hidden and nothing is granted.
		Assert.Contains("onGooglePurchaseFailedEvent GoogleIAB: remove_ads was not paid", Output);
		Assert.Contains("Etcetera: progress dialog hidden", Output);

		// The unique flag set in advance keeps First Purchase from being logged. The test expects
		// a stored purchase time of 90000.5 to fall in the 1d-2d bucket.
		Configuration.flurryUnique(FlurryEvents.UNIQUE + FlurryEvents.FIRST_PURCHASE, true);
		Configuration.timePurchase(90000.5f);
		GoogleIAB.setPaying(true);
		store.buyProduct(ProductsIDs.REMOVE_ADS, 1, null, null);
		Step();
		store.buyProduct(ProductsIDs.REMOVE_ADS, 1, null, null);
		Step();
		Assert.True(Configuration.adsRemoved());
		// Two paid purchases log Second Purchase exactly once.
		Assert.Single(Output.Split("Flurry: event"), s => s.StartsWith(" Second Purchase [byUniqueUsers, 1d-2d]"));
		Assert.DoesNotContain("First Purchase", Output);
	}

	[Fact]
	public void AmazonBuildBuysAndRestoresFromAmazon()
	{
		List<string> posts = new List<string>();
		Configuration.AMAZON_BUILD = true;
		Configuration.PURCHASE_DATA_COLLECTION_URL_AMAZON = Serve(200, "ok", posts);
		StoreKitOperations store = Store();
		Step(3);
		AmazonIAP.setPaying(true);
		store.buyProduct(ProductsIDs.REMOVE_ADS, 1, null, null);
		StepUntil(() => posts.Count == 1);
		Assert.True(Configuration.adsRemoved());
		string receipt = Receipt(posts[0]);
		// An Amazon receipt carries a user and a purchaseToken made of word characters in place of
		// Google's signedData.
		Assert.Matches("\"user\":\"\\w+\"", receipt);
		Assert.Matches("\"purchaseToken\":\"\\w+\"", receipt);

		AssertRestoreGrantsAgain(store);
	}

	[Fact]
	public void ClockFormatsMinutesAndSeconds()
	{
		Assert.Equal("00:00", Clock.getTime(0));
		// The value 125 splits into 2 minutes and 5 seconds, each padded to two digits.
		Assert.Equal("02:05", Clock.getTime(125));
	}

	[Fact]
	public void TiltIsNormalizedBeyondOneAndTheEditorReadsTheArrowsAndTheMouse()
	{
		Add<TiltUtils>();
		Input.acceleration = new Vector3(0f, -3f, 0f);
		Step(2);
		// A reading of length 3 is normalized to length 1, while the raw form keeps it. With -y
		// mapped to x, the raw x is 3.
		Assert.Equal(1f, TiltUtils.tiltDirection().magnitude, 3);
		Assert.Equal(3f, TiltUtils.tiltDirection(false).x, 3);

		Application.isEditor = true;
		Input.axes["Horizontal"] = 0.5f;
		Input.axes["Vertical"] = -0.25f;
		Input.mousePosition = new Vector3(10f, 20f, 0f);
		Input.buttonsDown.Add("Fire1");
		Add<CursorUtils>();
		Step();
		// In the editor, the Horizontal and Vertical axes fill x and z.
		Assert.Equal(new Vector3(0.5f, 0f, -0.25f), TiltUtils.tiltDirection());
		// The mouse's Fire1 button goes through the same Down, DownNoChange, Up and UpNoChange
		// states as a touch.
		Assert.Equal(HitState.Down, CursorUtils.hitState());
		Assert.Equal(Input.mousePosition, CursorUtils.cursorPositionPx());
		Input.buttonsDown.Clear();
		Step();
		Assert.Equal(HitState.DownNoChange, CursorUtils.hitState());
		Input.buttonsUp.Add("Fire1");
		Step();
		Assert.Equal(HitState.Up, CursorUtils.hitState());
		Input.buttonsUp.Clear();
		Step();
		Assert.Equal(HitState.UpNoChange, CursorUtils.hitState());
	}

	[Fact]
	public void MenuStaysWithinTheScreenAndStillWhileAPopupShows()
	{
		Transform menu = Menu();
		float left = Camera.main.ScreenToWorldPoint(new Vector3(0f, 0f, 10f)).x;
		// left is the world x of the screen's left edge at the strip's depth, so the strip rests
		// with its left end, origin - 3, on that edge.
		Assert.Equal(left + 3f, menu.position.x, 3);
		Drag(20f, 10);
		// Dragging right at the left bound leaves the strip where it is.
		Assert.Equal(left + 3f, menu.position.x, 3);
		Drag(-40f, 60);
		Step(64);
		// A long drag to the left, plus its glide, stops with the right end, origin + 19, on the
		// right edge, which is at -left for a centred camera.
		Assert.Equal(-left - 19f, menu.position.x, 3);
		PopupManager.instance.showMessage("Wait", null, null, false);
		Drag(20f, 10);
		// While a popup is showing, drags are ignored.
		Assert.Equal(-left - 19f, menu.position.x, 3);

		Engine.Reset();
		menu = Menu(5f);
		Assert.Equal(menu.gameObject.GetComponent<ScrollingScript>().minBound, menu.position.x - 3f, 3);
	}

	[Fact]
	public void InstantFadesJumpAndATweenCallbackNeedsBothKeys()
	{
		BlackFader fader = Add<BlackFader>();
		fader.guiTex = fader.gameObject.AddComponent<GUITexture>();
		Step();
		fader.StartCoroutine(fader.fadeIn(true));
		Assert.True(fader.guiTex.enabled);
		// An instant fade changes the texture synchronously, before any frame is stepped.
		Assert.Equal(1f, fader.guiTex.color.a);
		fader.StartCoroutine(fader.fadeOut(true));
		Assert.False(fader.guiTex.enabled);

		Receiver receiver = Add<Receiver>();
		fader.gameObject.SendMessage("onFadedIn", new Hashtable { { "onCompleteFunction", "called" } }, SendMessageOptions.RequireReceiver);
		fader.gameObject.SendMessage("onFadedOut", new Hashtable { { "onCompleteTarget", receiver.gameObject } }, SendMessageOptions.RequireReceiver);
		// The callback needs both the function name and the target, so a message carrying only one
		// of them calls nothing. RequireReceiver checks that the fader handles both messages.
		Assert.Equal(0, receiver.calls);
	}
}
