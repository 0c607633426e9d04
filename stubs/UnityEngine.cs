// Stand-in for the Unity engine's scene objects: Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform, Camera, Renderer, Material, GUITexture, TextAsset and Coroutine, with only the members that the
// scripts, the example and the tests call. Nothing is drawn; Engine.cs runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object
	{
		internal bool destroyed;

		// As in the engine, a destroyed object tests false and equals null.
		public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;

		public static bool operator ==(Object a, Object b) => a ? ReferenceEquals(a, b) : !b;

		public static bool operator !=(Object a, Object b) => !(a == b);

		// Only one scene is ever loaded here, so nothing is unloaded that this would keep.
		public static void DontDestroyOnLoad(Object target) { }

		public static void Destroy(Object obj) => Engine.Destroy(obj);
	}

	public class GameObject : Object
	{
		public string name;
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			Engine.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

		public T[] GetComponentsInChildren<T>() where T : Component =>
			Engine.components.OfType<T>().Where(c => IsUnder(c.transform)).ToArray();

		private bool IsUnder(Transform t)
		{
			for (; t != null; t = t.parent)
				if (t == transform) return true;
			return false;
		}

		/// <summary>
		/// Calls the named method, public or not, on each of this object's components, with the value
		/// where the method takes one.
		/// </summary>
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (Component component in components.ToArray())
				received |= Engine.Call(component, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.Log("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public Renderer renderer => gameObject.GetComponent<Renderer>();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public static void print(object message) => Debug.Log(message);

		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);

		public Coroutine StartCoroutine_Auto(IEnumerator routine) => StartCoroutine(routine);
	}

	/// <summary>
	/// A coroutine runs to its first yield when started; a yielded null waits one frame, a yielded
	/// Coroutine until it ends, a yielded WWW until it is done.
	/// </summary>
	public sealed class Coroutine
	{
		private readonly MonoBehaviour owner;
		private readonly IEnumerator routine;
		internal bool done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			this.routine = routine;
			done = !routine.MoveNext();
		}

		internal void Resume()
		{
			object awaited = routine.Current;
			if (awaited is Coroutine c && !c.done || awaited is WWW w && !w.isDone) return;
			done = !owner || !routine.MoveNext();
		}
	}

	/// <summary>
	/// Position is in the world; a parent only places the transform in the hierarchy. LookAt turns the
	/// right, up and forward axes that TransformPoint, InverseTransformPoint and the camera use.
	/// </summary>
	public class Transform : Component
	{
		public Vector3 position;
		public Transform parent;
		internal Vector3 right = Vector3.right, up = Vector3.up, forward = Vector3.forward;

		public void LookAt(Vector3 target, Vector3 worldUp)
		{
			forward = (target - position).normalized;
			right = Vector3.Cross(worldUp, forward).normalized;
			up = Vector3.Cross(forward, right);
		}

		public Vector3 TransformPoint(Vector3 point) => position + right * point.x + up * point.y + forward * point.z;

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			Vector3 offset = point - position;
			return new Vector3(Vector3.Dot(offset, right), Vector3.Dot(offset, up), Vector3.Dot(offset, forward));
		}
	}

	/// <summary>
	/// A perspective camera along its transform's axes, over the Screen's size; fieldOfView is vertical.
	/// </summary>
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;

		public static Camera main => Engine.components.OfType<Camera>().FirstOrDefault(c => c.enabled);

		/// <summary>position.z is the distance in front of the camera.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float halfHeight = position.z * (float)Math.Tan(fieldOfView * Math.PI / 360.0);
			float halfWidth = halfHeight * Screen.width / Screen.height;
			return transform.TransformPoint(new Vector3((2f * position.x / Screen.width - 1f) * halfWidth,
				(2f * position.y / Screen.height - 1f) * halfHeight, position.z));
		}

		public Ray ScreenPointToRay(Vector3 position) =>
			new Ray(transform.position, ScreenToWorldPoint(new Vector3(position.x, position.y, 1f)) - transform.position);
	}

	/// <summary>The host sets bounds, in world space, as the engine would measure the mesh.</summary>
	public class Renderer : Component
	{
		public Material material = new Material();
		public Bounds bounds;
	}

	public class Material : Object
	{
		public Vector2 mainTextureOffset;
	}

	public class GUITexture : Behaviour
	{
		public Color color;
	}

	public class TextAsset : Object
	{
		public readonly string text;

		public TextAsset(string text) => this.text = text;
	}
}
