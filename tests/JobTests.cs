/*
 * Drives the game's scripts through whole scenes built by SceneTest. Each test adds components
 * with Add, advances frames with Step, or with StepUntil when a download is involved, then checks
 * statics such as Configuration, the Chartboost stub's shown list and the captured console Output.
 * Network cases point a configured URL at a local listener from Serve, so the script's request is
 * answered asynchronously. SceneTest's constructor calls Engine.Reset before each test, so every
 * case starts from defaults; the settings test depends on that.
 */
using System;
using System.Collections.Generic;
using Prime31;
using UnityEngine;
using Xunit;

/// <summary>One test for each job in shared/JOBS.md.</summary>
public class JobTests : SceneTest
{
	[Fact]
	public void AdMediationDownloadsTheListAndSetsSharesAndRate()
	{
		// ServedList carries RevMob 20, Chartboost 60 and a showing rate of 5, so each expected
		// value below comes from it.
		Configuration.MEDIATION_URL_GOOGLE = Serve(200, ServedList);
		Mediation();
		// The download finishes on another thread, so the test waits until the rate from the list
		// appears rather than stepping a fixed count.
		StepUntil(() => AdsManager.instance.getAdsShowingRate() == 5);
		Assert.Equal(20, Configuration.adMediationRevMob());
		Assert.Equal(60, Configuration.adMediationChartboost());
	}

	[Fact]
	public void AdsShowOnEveryNthRequestThroughChartboost()
	{
		AdsManager ads = Add<AdsManager>();
		ads.gameObject.AddComponent<ChartBoostOperations>();
		Step(2);
		ads.setAdsShowingRate(2);
		// A 0/100 split leaves Chartboost as the only network the assertions can observe.
		Configuration.adMediationRevMob(0);
		Configuration.adMediationChartboost(100);
		ads.showAd(AdPlacement.MainMenu);
		Assert.Empty(ChartboostAndroid.shown);
		// With a rate of 2, the first request shows nothing and the second shows the main-menu
		// location.
		ads.showAd(AdPlacement.MainMenu);
		Assert.Equal(new[] { "onMainMenuBtnPressed" }, ChartboostAndroid.shown);
	}

	[Fact]
	public void ChartboostCachesItsLocationsAndShowsACachedOne()
	{
		ChartBoostOperations chartboost = Add<ChartBoostOperations>();
		// Two frames let the script start and cache its locations before anything is checked.
		Step(2);
		Assert.Contains("Chartboost: init YOUR_CHARTBOOST_GOOGLE_APP_ID", Output);
		foreach (string location in new[] { "onMainMenuBtnPressed", "onPuzzlesMenuBtnPressed", "onInit" })
			Assert.True(ChartboostAndroid.hasCachedInterstitial(location));
		Assert.True(chartboost.showInterstitial("onPuzzlesMenuBtnPressed"));
		Assert.Equal(new[] { "onPuzzlesMenuBtnPressed" }, ChartboostAndroid.shown);
		// Showing consumes the cached interstitial, and one more frame is expected to cache it
		// again.
		Step();
		Assert.True(ChartboostAndroid.hasCachedInterstitial("onPuzzlesMenuBtnPressed"));
	}

	[Fact]
	public void PaidPurchaseGrantsCallsBackPostsTheReceiptAndLogs()
	{
		List<string> posts = new List<string>();
		// Every request body reaches posts, which lets the test decode the receipt the purchase
		// sent.
		Configuration.PURCHASE_DATA_COLLECTION_URL_GOOGLE = Serve(200, "ok", posts);
		StoreKitOperations store = Store();
		// Three frames make the store ready to sell, as Store's summary states.
		Step(3);
		Receiver receiver = Add<Receiver>();
		GoogleIAB.setPaying(true);
		store.buyProduct(ProductsIDs.REMOVE_ADS, 1, "called", receiver.gameObject);
		StepUntil(() => posts.Count == 1);
		Assert.True(Configuration.adsRemoved());
		Assert.Equal(1, receiver.calls);
		// Receipt reads the receipt form field and Base64-decodes it; a Google receipt is expected
		// to start with signedData JSON.
		string receipt = Receipt(posts[0]);
		Assert.StartsWith("signedData={\"orderId\":", receipt);
		Assert.Contains("\"productId\":\"remove_ads\"", receipt);
		Assert.Contains("Flurry: event First Purchase", Output);
	}

	[Fact]
	public void RestoringGrantsTheOwnedProductsAgain()
	{
		StoreKitOperations store = Store();
		Step(3);
		GoogleIAB.setPaying(true);
		store.buyProduct(ProductsIDs.REMOVE_ADS, 1, null, null);
		Step();
		// The single frame after buying lets the grant settle before restore clears and re-grants
		// it.
		AssertRestoreGrantsAgain(store);
	}

	[Fact]
	public void AnalyticsSessionEndsOnPauseAndQuitAndStartsOnAwakeAndResume()
	{
		Add<FlurryOperations>();
		Step();
		Engine.Pause(true);
		Engine.Pause(false);
		Engine.Quit();
		string started = "Flurry: session started, key YOUR_FLURRY_ANDROID_KEY", ended = "Flurry: session ended";
		// Step starts a session, Pause(true) ends it, Pause(false) starts another and Quit ends
		// it, which gives exactly four lines in that order.
		Assert.Equal(new[] { started, ended, started, ended }, Output.Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries));
	}

	[Fact]
	public void LeaderboardGetsThePointsTotalAndAchievementsGoThroughTheGameService()
	{
		AchievementsAndScoresOperations scores = Add<AchievementsAndScoresOperations>();
		Step();
		Configuration.pointsForPuzzle("level1", 5);
		Configuration.pointsForPuzzle("level10", 7);
		scores.openLeadeboard();
		// The leaderboard total is the sum of the stored puzzle points, 5 + 7 = 12.
		Assert.Equal(12, Social.reportedScores["total"]);
		scores.reportScore(3, "speed");
		Assert.Equal(3, Social.reportedScores["speed"]);
		scores.reportAchievement("done", 100f);
		scores.reportAchievement("half", 50f);
		// Only an achievement reported at 100 percent counts as earned; 50 percent is still listed
		// when achievements are opened.
		Assert.True(scores.hasAchievement("done"));
		Assert.False(scores.hasAchievement("half"));
		scores.openAchievements();
		Assert.Contains("Achievement half: 50%", Output);
	}

	[Fact]
	public void FadesMoveTheTextureAndTheCameraFadeCallsBack()
	{
		BlackFader fader = Add<BlackFader>();
		fader.guiTex = fader.gameObject.AddComponent<GUITexture>();
		Step();
		// After one frame the fader has hidden its texture.
		Assert.False(fader.guiTex.enabled);
		fader.StartCoroutine(fader.fadeIn());
		// The expected values tie 16 frames to the middle of the fade in and 32 to its end at
		// exactly 1.
		Step(16);
		Assert.InRange(fader.guiTex.color.a, 0.1f, 0.9f);
		Step(16);
		Assert.Equal(1f, fader.guiTex.color.a);
		fader.StartCoroutine(fader.fadeOut());
		Step(34);
		Assert.Equal(0f, fader.guiTex.color.a);
		Assert.False(fader.guiTex.enabled);

		Receiver receiver = Add<Receiver>();
		// The stub tween adds Time.deltaTime each Update and calls back once elapsed reaches 0.25
		// s. The test expects 15 frames to fall short and the 16th to fire, so each step adds 1/64
		// s.
		fader.fadeInTweener(0.25f, "called", receiver.gameObject);
		Step(15);
		Assert.Equal(0, receiver.calls);
		Step();
		Assert.Equal(1, receiver.calls);

		BlackFader again = Add<BlackFader>();
		again.guiTex = again.gameObject.AddComponent<GUITexture>();
		Step();
		// A second fader's texture is expected to be destroyed after its first frame, so only one
		// overlay stays live.
		Assert.False(again.guiTex);
	}

	[Fact]
	public void TiltMovesTheCameraAndScrollsTheBackground()
	{
		// CameraLook.XY makes the tilt drive the camera's x and y.
		Add<TiltUtils>().camLook = CameraLook.XY;
		CameraTilt tilt = new GameObject("Camera").AddComponent<CameraTilt>();
		tilt.transform.position = tilt.initialPos;
		BackgroundEffect background = Add<BackgroundEffect>();
		background.gameObject.AddComponent<Renderer>();
		Input.acceleration = new Vector3(0.3f, -0.5f, 0f);
		// Two hundred frames let the camera settle. An acceleration of (0.3, -0.5) is expected at
		// x 0.5, y 0.3: the axes are swapped and y is negated, while z stays at -10.
		Step(200);
		Assert.Equal(0.5f, tilt.transform.position.x, 2);
		Assert.Equal(0.3f, tilt.transform.position.y, 2);
		Assert.Equal(-10f, tilt.transform.position.z);
		Assert.True(background.renderer.material.mainTextureOffset.x > 0.5f && background.renderer.material.mainTextureOffset.y > 0.3f);
		// Reversing the acceleration mirrors the settled position.
		Input.acceleration = new Vector3(-0.3f, 0.5f, 0f);
		Step(200);
		Assert.Equal(-0.5f, tilt.transform.position.x, 2);
		Assert.Equal(-0.3f, tilt.transform.position.y, 2);
	}

	[Fact]
	public void CursorFollowsATouchFromDownToUp()
	{
		new GameObject("Camera").AddComponent<Camera>();
		Add<CursorUtils>();
		Touch(TouchPhase.Began);
		Step();
		Assert.Equal(HitState.Down, CursorUtils.hitState());
		// Touch presses at (360, 640), the centre of the 720 by 1280 screen, so the ray from the
		// default camera points straight forward.
		Assert.Equal(new Vector3(360f, 640f, 0f), CursorUtils.cursorPositionPx());
		Assert.Equal(Vector3.forward, ((Ray)CursorUtils.ray()).direction);
		Assert.Equal(Vector3.forward * 5f, CursorUtils.cursorPosition3D(5f));
		Touch(TouchPhase.Moved, -12f);
		Step();
		Assert.Equal(HitState.DownNoChange, CursorUtils.hitState());
		Assert.Equal(-12f, CursorUtils.deltaPosition().x);
		Touch(TouchPhase.Ended);
		Step();
		Assert.Equal(HitState.Up, CursorUtils.hitState());
		// Once the touch ends, no ray is returned.
		Assert.Null(CursorUtils.ray());
		Input.touches = new UnityEngine.Touch[0];
		Step();
		Assert.Equal(HitState.UpNoChange, CursorUtils.hitState());
		// With no touches the state settles to UpNoChange, and the delta returns to zero.
		Assert.Equal(Vector2.zero, CursorUtils.deltaPosition());
	}

	[Fact]
	public void MenuMovesWithADragAndGlidesOn()
	{
		Transform menu = Menu();
		float start = menu.position.x;
		Touch(TouchPhase.Began);
		Step();
		Touch(TouchPhase.Moved, -20f);
		Step(10);
		// Ten moves of -20 px are expected to shift the strip exactly 2 world units left.
		Assert.Equal(start - 2f, menu.position.x, 3);
		Touch(TouchPhase.Ended, -20f);
		Step();
		Input.touches = new UnityEngine.Touch[0];
		Step(10);
		// After release the strip keeps gliding past start - 3.
		Assert.True(menu.position.x < start - 3f);
	}

	[Fact]
	public void ClockCountsWholeSecondsWhileRunning()
	{
		Clock clock = Add<Clock>();
		Step();
		clock.startClock();
		Step(96);
		Assert.Equal(1, clock.getSeconds());
		// Expecting 1.5 s after 96 frames ties each step to 1/64 s. Sixty-four paused frames add
		// nothing, and 32 more reach 2.0 s, shown as 00:02.
		Assert.Equal(1.5f, clock.getMiliSeconds());
		clock.pauseClock();
		Step(64);
		clock.resumeClock();
		Step(32);
		Assert.Equal("00:02", clock.getTime());
		clock.stopClock();
		// Stopping resets both the text and the fractional seconds to zero.
		Assert.Equal("00:00", clock.getTime());
		Assert.Equal(0f, clock.getMiliSeconds());
	}

	[Fact]
	public void SettingsKeepTheirValuesWithTheirDefaults()
	{
		Assert.True(Configuration.soundIsOn());
		// A fallback of -1 tells an unset key apart from a stored value; reading the setting is
		// expected to write its default of 1.
		Assert.Equal(1, PlayerPrefs.GetInt("soundIsOn", -1));
		Configuration.soundIsOn(false);
		Assert.False(Configuration.soundIsOn());
		Assert.Equal(Scenes.MAIN_MENU, Configuration.lastScene());
		Assert.True(Configuration.isPuzzleLocked("level2"));
		Configuration.isPuzzleLocked("level2", false);
		Assert.False(Configuration.isPuzzleLocked("level2"));
		Assert.Equal(50, Configuration.adMediationRevMob());
		Assert.False(Configuration.pushNotifSet());
		Configuration.timePurchase(90f);
		Assert.Equal(90f, Configuration.timePurchase());
	}
}
