// Does the engine's part for the game's scripts: builds one scene of them on GameObjects, with their inspector
// fields set, steps a few seconds of frames on a tilted phone with a one-finger drag across the menu, pauses,
// resumes and quits, and prints where the camera, the background texture and the menu ended up.
using System;
using System.IO;
using System.Threading;
using UnityEngine;

Screen.width = 720;
Screen.height = 1280;
Application.isEditor = false;
Application.loadedLevelName = Scenes.MAIN_MENU;

GameObject managers = new GameObject("Managers");
managers.AddComponent<Configuration>();
managers.AddComponent<FlurryEvents>();
managers.AddComponent<AchievementsList>();
managers.AddComponent<CursorUtils>();
managers.AddComponent<TiltUtils>().camLook = CameraLook.XY;
managers.AddComponent<AdsManager>();
managers.AddComponent<AdMediationLoader>().xmlData = new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "AdMediation.plist")));
managers.AddComponent<ChartBoostOperations>();
managers.AddComponent<FlurryOperations>();
managers.AddComponent<TransactionOperations>();
managers.AddComponent<PopupManager>();
managers.AddComponent<AchievementsAndScoresOperations>();
Clock clock = managers.AddComponent<Clock>();

GameObject camera = new GameObject("Main Camera");
camera.transform.position = new Vector3(0f, 0f, -10f);
camera.AddComponent<Camera>();
camera.AddComponent<CameraTilt>();
managers.AddComponent<StoreKitOperations>().hudCam = camera.GetComponent<Camera>();

GameObject fader = new GameObject("BlackFader");
fader.AddComponent<BlackFader>().guiTex = fader.AddComponent<GUITexture>();

GameObject background = new GameObject("Background");
background.transform.position = new Vector3(0f, 0f, 10f);
background.AddComponent<Renderer>();
background.AddComponent<BackgroundEffect>();

GameObject menu = new GameObject("Menu");
ScrollingScript scrolling = menu.AddComponent<ScrollingScript>();
scrolling.minBound = scrolling.maxBound = 0f;
GameObject items = new GameObject("Menu items");
items.transform.parent = menu.transform;
items.AddComponent<Renderer>().bounds = new Bounds(new Vector3(8f, 0f, 0f), new Vector3(22f, 2f, 0f));

// Three seconds of frames, in real time, and on until the ad list's download has answered.
Input.acceleration = new Vector3(0.3f, -0.5f, -0.8f);
for (int frame = 0; frame < 192 || AdsManager.instance.getAdsShowingRate() == 0 && frame < 6000; frame++)
{
	if (frame == 1) clock.startClock();
	TouchPhase phase = frame == 10 ? TouchPhase.Began : frame < 40 ? TouchPhase.Moved : TouchPhase.Ended;
	Input.touches = frame < 10 || frame > 40 ? new Touch[0] : new[]
	{
		new Touch { position = new Vector2(600f - 15f * (frame - 10), 640f), deltaPosition = new Vector2(-15f, 0f), deltaTime = Time.deltaTime, phase = phase }
	};
	Engine.Step();
	Thread.Sleep(10);
}

Console.WriteLine("Ad shares: RevMob " + Configuration.adMediationRevMob() + ", Chartboost " + Configuration.adMediationChartboost()
	+ "; an ad every " + AdsManager.instance.getAdsShowingRate() + " requests");
Console.WriteLine("Clock: " + clock.getTime());
Console.WriteLine("Camera at " + camera.transform.position);
Console.WriteLine("Background texture offset " + background.GetComponent<Renderer>().material.mainTextureOffset);
Console.WriteLine("Menu at " + menu.transform.position);

Engine.Pause(true);
Engine.Pause(false);
Engine.Quit();
