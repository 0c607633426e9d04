using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows messages over the HUD camera; a popup is active until its message closes.
/// </summary>
[Serializable]
public class PopupManager : MonoBehaviour
{
	[NonSerialized]
	public static PopupManager instance;

	public Camera hudCam;

	private List<Hashtable> messages = new List<Hashtable>();

	public virtual void Awake()
	{
		if (instance != null) print("Only one instance of the PopupManager script in a scene is allowed");
		else instance = this;
	}

	/// <summary>
	/// With closeOnTap, a tap closes the message and sends callback to callbackTarget.
	/// </summary>
	public virtual void showMessage(string text, string callback, GameObject callbackTarget, bool closeOnTap)
	{
		print("POPUP: " + text);
		messages.Add(new Boo.Lang.Hash { { "callback", callback }, { "callbackTarget", callbackTarget }, { "closeOnTap", closeOnTap } });
	}

	public virtual void Update()
	{
		if (CursorUtils.hitState() != HitState.Up) return;

		foreach (Hashtable message in messages.ToArray())
		{
			if (!(bool)message["closeOnTap"]) continue;
			messages.Remove(message);
			((GameObject)message["callbackTarget"]).SendMessage((string)message["callback"], null, SendMessageOptions.DontRequireReceiver);
		}
	}

	public virtual void clearMessages()
	{
		messages.Clear();
	}

	public static bool isPopupActive()
	{
		return instance != null && instance.messages.Count > 0;
	}
}
