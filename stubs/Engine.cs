// Stand-in for the Unity engine's frame loop: the host (the example, a test) builds a scene of GameObjects,
// then calls Engine.Step once a frame. The methods the engine calls by name (Awake, Start, Update...) are
// found by reflection, public or not.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<Component> components = new List<Component>();
		private static readonly List<Component> waking = new List<Component>();
		private static readonly List<Coroutine> coroutines = new List<Coroutine>();
		private static readonly Queue<Action> answers = new Queue<Action>();
		private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>
		/// One frame: the plug-ins' pending answers; Awake for every component added since the last
		/// frame, all before any Start; then FixedUpdate, Update, the coroutines and LateUpdate; then
		/// the time moves on by deltaTime.
		/// </summary>
		public static void Step()
		{
			for (int n = answers.Count; n > 0; n--) answers.Dequeue()();
			Component[] woken = waking.ToArray();
			waking.Clear();
			foreach (Component c in woken) Call(c, "Awake");
			foreach (Component c in woken) Call(c, "Start");
			SendToAll("FixedUpdate");
			SendToAll("Update");
			foreach (Coroutine c in coroutines.ToArray()) c.Resume();
			coroutines.RemoveAll(c => c.done);
			SendToAll("LateUpdate");
			Time.time += Time.deltaTime;
		}

		public static void Pause(bool paused)
		{
			foreach (Component c in components.ToArray()) Call(c, "OnApplicationPause", paused);
		}

		public static void Quit()
		{
			foreach (Component c in components.ToArray()) Call(c, "OnApplicationQuit");
			DestroyAll();
		}

		/// <summary>Empties the scene, PlayerPrefs, the input, the time and the plug-ins, for the next test.</summary>
		public static void Reset()
		{
			DestroyAll();
			waking.Clear();
			coroutines.Clear();
			answers.Clear();
			PlayerPrefs.DeleteAll();
			Input.Reset();
			Time.time = 0f;
			Social.Reset();
			Prime31.ChartboostAndroid.Reset();
			Prime31.GoogleIAB.Reset();
			Prime31.AmazonIAP.Reset();
		}

		internal static void Add(Component component)
		{
			components.Add(component);
			waking.Add(component);
		}

		/// <summary>A plug-in's answer, given at the start of the next frame.</summary>
		internal static void Answer(Action answer) => answers.Enqueue(answer);

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine coroutine = new Coroutine(owner, routine);
			if (!coroutine.done) coroutines.Add(coroutine);
			return coroutine;
		}

		internal static void Destroy(Object obj)
		{
			if (!obj) return;
			if (obj is GameObject gameObject)
			{
				foreach (Component c in gameObject.components.ToArray()) Destroy(c);
			}
			else if (obj is Component component)
			{
				if (!waking.Remove(component)) Call(component, "OnDestroy");
				components.Remove(component);
				component.gameObject.components.Remove(component);
			}
			obj.destroyed = true;
		}

		private static void DestroyAll()
		{
			foreach (Component c in components.ToArray()) Destroy(c.gameObject);
		}

		private static void SendToAll(string name)
		{
			foreach (Component c in components.ToArray())
				if (c is Behaviour { enabled: true } && !waking.Contains(c)) Call(c, name);
		}

		/// <summary>Calls the named method with no argument, or with arg where it takes one; false when there is none.</summary>
		internal static bool Call(Component component, string name, object arg = null)
		{
			if (!component) return false;
			Type type = component.GetType();
			if (!methods.TryGetValue((type, name), out MethodInfo method))
				methods[(type, name)] = method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
			method?.Invoke(component, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { arg }, null);
			return method != null;
		}
	}
}
