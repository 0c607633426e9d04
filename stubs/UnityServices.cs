// Stand-in for the Unity engine's services: Time, Screen, Application and Input (set by the host), Debug,
// PlayerPrefs (in memory), WWW (real HTTP through HttpClient) and Social, the platform's game service (it keeps
// what is reported and shows nothing).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }

		/// <summary>Frames of a fixed length, exact in binary, so that 64 frames make one second.</summary>
		public static float deltaTime => 1f / 64f;
	}

	public static class Screen
	{
		/// <summary>
		/// These can be set here so the host can choose the screen size; in Unity, Screen.width and
		/// Screen.height are read-only.
		/// </summary>
		public static int width { get; set; }
		public static int height { get; set; }
	}

	public static class Application
	{
		/// <summary>
		/// These can be set here by the host; Unity's Application.isEditor, isWebPlayer and
		/// loadedLevelName are read-only.
		/// </summary>
		public static bool isEditor { get; set; }
		public static bool isWebPlayer { get; set; }
		public static string loadedLevelName { get; set; }
	}

	/// <summary>The host sets the input before each frame.</summary>
	public static class Input
	{
		public static Vector3 acceleration { get; set; }
		public static Vector3 mousePosition { get; set; }
		public static Touch[] touches { get; set; } = new Touch[0];
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static readonly HashSet<string> buttonsDown = new HashSet<string>(), buttonsUp = new HashSet<string>();

		public static int touchCount => touches.Length;

		public static Touch GetTouch(int index) => touches[index];

		public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0f;

		public static bool GetButtonDown(string buttonName) => buttonsDown.Contains(buttonName);

		public static bool GetButtonUp(string buttonName) => buttonsUp.Contains(buttonName);

		internal static void Reset()
		{
			acceleration = mousePosition = Vector3.zero;
			touches = new Touch[0];
			axes.Clear();
			buttonsDown.Clear();
			buttonsUp.Clear();
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class PlayerPrefs
	{
		private static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		private static T Get<T>(string key, T defaultValue) => values.TryGetValue(key, out object value) && value is T t ? t : defaultValue;

		public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
		public static float GetFloat(string key, float defaultValue = 0f) => Get(key, defaultValue);
		public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);

		public static void SetInt(string key, int value) => values[key] = value;
		public static void SetFloat(string key, float value) => values[key] = value;
		public static void SetString(string key, string value) => values[key] = value;

		public static void DeleteAll() => values.Clear();
	}

	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value));
	}

	/// <summary>A GET, or a form POST; error is null on success, else the failure or the non-success status.</summary>
	public class WWW
	{
		private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		private readonly Task request;

		public WWW(string url, WWWForm form = null) => request = Load(url, form);

		public bool isDone => request.IsCompleted;
		public string text { get; private set; } = "";
		public string error { get; private set; }

		private async Task Load(string url, WWWForm form)
		{
			try
			{
				using HttpResponseMessage response = form == null
					? await client.GetAsync(url)
					: await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
				text = await response.Content.ReadAsStringAsync();
				if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e)
			{
				error = e.Message;
			}
		}
	}

	public static class Social
	{
		public static readonly Dictionary<string, long> reportedScores = new Dictionary<string, long>();
		private static readonly Dictionary<string, double> progress = new Dictionary<string, double>();

		/// <summary>
		/// The callback always gets true, even with no signed-in user, whereas the platform's
		/// service reports false when a report fails.
		/// </summary>
		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			reportedScores[board] = score;
			callback?.Invoke(true);
		}

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Social.progress[achievementID] = progress;
			callback?.Invoke(true);
		}

		public static void LoadAchievements(Action<IAchievement[]> callback) =>
			callback(progress.Select(p => (IAchievement)new Achievement(p.Key, p.Value)).ToArray());

		public static void ShowAchievementsUI()
		{
			foreach (KeyValuePair<string, double> p in progress) Debug.Log("Achievement " + p.Key + ": " + p.Value + "%");
		}

		internal static void Reset()
		{
			reportedScores.Clear();
			progress.Clear();
		}

		private sealed record Achievement(string id, double percentCompleted) : IAchievement
		{
			public bool completed => percentCompleted >= 100.0;
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface IAchievement
	{
		string id { get; }
		double percentCompleted { get; }
		bool completed { get; }
	}
}
