using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

// The scripts keep scene-wide state in statics.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A callback target for the scripts' SendMessage callbacks.</summary>
public class Receiver : MonoBehaviour
{
	public int calls;

	private void called() => calls++;
}

/// <summary>
/// Each test builds a scene on a phone in the main menu, as the example does, and runs its frames; the
/// console is captured, and servers are HTTP listeners on 127.0.0.1.
/// </summary>
public abstract class SceneTest : IDisposable
{
	private readonly TextWriter console = Console.Out;
	private readonly StringWriter output = new StringWriter();
	private readonly List<HttpListener> listeners = new List<HttpListener>();

	protected SceneTest()
	{
		Engine.Reset();
		Screen.width = 720;
		Screen.height = 1280;
		Application.isEditor = false;
		Application.loadedLevelName = Scenes.MAIN_MENU;
		Configuration.AMAZON_BUILD = false;
		AdMediationLoader.USING_LOCAL_XML = false;
		Console.SetOut(output);
	}

	public void Dispose()
	{
		Console.SetOut(console);
		listeners.ForEach(l => l.Close());
	}

	protected string Output => output.ToString();

	protected static T Add<T>() where T : Component, new() => new GameObject(typeof(T).Name).AddComponent<T>();

	protected static void Step(int frames = 1)
	{
		for (int i = 0; i < frames; i++) Engine.Step();
	}

	/// <summary>Steps frames in real time until the condition holds, as a download takes time.</summary>
	protected static void StepUntil(Func<bool> condition)
	{
		for (int i = 0; i < 500 && !condition(); i++)
		{
			Engine.Step();
			Thread.Sleep(10);
		}
		Assert.True(condition());
	}

	protected static void Touch(TouchPhase phase, float dx = 0f) => Input.touches = new[]
	{
		new UnityEngine.Touch { position = new Vector2(360f, 640f), deltaPosition = new Vector2(dx, 0f), deltaTime = Time.deltaTime, phase = phase }
	};

	/// <summary>A finger down, moved by dx for moves frames and lifted; the frame after it is released.</summary>
	protected static void Drag(float dx, int moves)
	{
		Touch(TouchPhase.Began);
		Step();
		Touch(TouchPhase.Moved, dx);
		Step(moves);
		Touch(TouchPhase.Ended, dx);
		Step();
		Input.touches = new UnityEngine.Touch[0];
		Step();
	}

	protected const string ServedList = "<plist><dict><array><array><string>RevMob</string><integer>20</integer></array>"
		+ "<array><string>Chartboost</string><integer>60</integer></array></array><integer>5</integer></dict></plist>";

	protected static AdMediationLoader Mediation()
	{
		AdMediationLoader loader = Add<AdMediationLoader>();
		loader.gameObject.AddComponent<AdsManager>();
		loader.xmlData = new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "AdMediation.plist")));
		return loader;
	}

	/// <summary>The store's scripts; three frames later the store is ready to sell.</summary>
	protected static StoreKitOperations Store()
	{
		StoreKitOperations store = Add<StoreKitOperations>();
		store.gameObject.AddComponent<TransactionOperations>();
		store.gameObject.AddComponent<PopupManager>();
		store.gameObject.AddComponent<CursorUtils>();
		return store;
	}

	/// <summary>A menu strip from x -3 to 19 about its origin at x, in front of a camera at (0, 0, -10).</summary>
	protected static Transform Menu(float x = 0f)
	{
		new GameObject("Camera").AddComponent<Camera>().transform.position = new Vector3(0f, 0f, -10f);
		Add<CursorUtils>().gameObject.AddComponent<PopupManager>();
		ScrollingScript menu = Add<ScrollingScript>();
		menu.minBound = menu.maxBound = 0f;
		menu.transform.position = new Vector3(x, 0f, 0f);
		GameObject items = new GameObject("Items");
		items.transform.parent = menu.transform;
		items.AddComponent<Renderer>().bounds = new Bounds(new Vector3(8f + x, 0f, 0f), new Vector3(22f, 2f, 0f));
		Step();
		return menu.transform;
	}

	/// <summary>The receipt a purchase posted to the purchase log, decoded from Base64.</summary>
	protected static string Receipt(string post) =>
		Encoding.UTF8.GetString(Convert.FromBase64String(System.Web.HttpUtility.ParseQueryString(post)["receipt"]));

	/// <summary>With ads given back, restoring grants the bought removal again and calls the caller back.</summary>
	protected static void AssertRestoreGrantsAgain(StoreKitOperations store)
	{
		Configuration.adsRemoved(false);
		Receiver receiver = Add<Receiver>();
		store.restoreTransactions("called", receiver.gameObject);
		Step();
		Assert.True(Configuration.adsRemoved());
		Assert.Equal(1, receiver.calls);
	}

	/// <summary>Serves body with the status at a new URL; each request's body goes into received.</summary>
	protected string Serve(int status, string body, List<string> received = null)
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		string url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
		probe.Stop();
		HttpListener listener = new HttpListener();
		listener.Prefixes.Add(url);
		listener.Start();
		listeners.Add(listener);
		Task.Run(async () =>
		{
			while (listener.IsListening)
			{
				HttpListenerContext context = await listener.GetContextAsync();
				string request = new StreamReader(context.Request.InputStream).ReadToEnd();
				if (received != null) lock (received) received.Add(request);
				context.Response.StatusCode = status;
				byte[] bytes = Encoding.UTF8.GetBytes(body);
				context.Response.OutputStream.Write(bytes, 0, bytes.Length);
				context.Response.Close();
			}
		});
		return url;
	}
}
