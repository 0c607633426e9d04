/*
 * Screen fader kept as a singleton. The fadeIn and fadeOut coroutines animate guiTex alpha from 0
 * to 1, or back, over 0.5 s through Fade.use.Alpha; callers yield on them to wait for the end. The
 * tweener variants use iTween's camera fade instead. onFadedIn and onFadedOut are their completion
 * handlers, and they can forward to a function on a target object through SendMessage.
 */
using System;
using System.Collections;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;

/// <summary>
/// Persists across scene loads. A duplicate, as from loading the scene again, logs and is destroyed.
/// </summary>
[Serializable]
public class BlackFader : MonoBehaviour
{
	[NonSerialized]
	public static BlackFader instance;

	public GUITexture guiTex;

	public virtual void Awake()
	{
		global::UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
		if ((bool)instance)
		{
			global::UnityEngine.MonoBehaviour.print("Only one instance of the BlackFader script in a scene is allowed");
			global::UnityEngine.Object.Destroy(base.gameObject);
			return;
		}
		instance = this;
		// The texture starts hidden so the screen is not covered until a fade is requested.
		guiTex.enabled = false;
	}

	public virtual IEnumerator fadeIn()
	{
		guiTex.enabled = true;
		Color initialColor = guiTex.color;
		// Alpha is reset to 0 before the animation so the fade always starts from fully clear,
		// whatever the last fade left.
		initialColor.a = 0f;
		guiTex.color = initialColor;
		yield return StartCoroutine_Auto(Fade.use.Alpha(guiTex, 0f, 1f, 0.5f, EaseType.In));
	}

	public virtual IEnumerator fadeIn(bool instant)
	{
		guiTex.enabled = true;
		// instant jumps straight to full opacity with no wait; otherwise it works like fadeIn().
		if (instant)
		{
			Color initialColor = guiTex.color;
			initialColor.a = 1f;
			guiTex.color = initialColor;
		}
		else
		{
			Color initialColor = guiTex.color;
			initialColor.a = 0f;
			guiTex.color = initialColor;
			yield return StartCoroutine_Auto(Fade.use.Alpha(guiTex, 0f, 1f, 0.5f, EaseType.In));
		}
	}

	public virtual IEnumerator fadeOut()
	{
		guiTex.enabled = true;
		Color initialColor = guiTex.color;
		initialColor.a = 1f;
		guiTex.color = initialColor;
		yield return StartCoroutine_Auto(Fade.use.Alpha(guiTex, 1f, 0f, 0.5f, EaseType.Out));
		// Disabling the texture once it is fully transparent keeps it from being drawn at all.
		guiTex.enabled = false;
	}

	public virtual IEnumerator fadeOut(bool instant)
	{
		// When instant is set, the texture is simply hidden at once.
		if (!instant)
		{
			guiTex.enabled = true;
			Color initialColor = guiTex.color;
			initialColor.a = 1f;
			guiTex.color = initialColor;
			yield return StartCoroutine_Auto(Fade.use.Alpha(guiTex, 1f, 0f, 0.5f, EaseType.Out));
		}
		guiTex.enabled = false;
	}

	public virtual void fadeOutTweener(float speed)
	{
		Hashtable hashtable = new global::Boo.Lang.Hash();
		// Amount 0 clears the camera fade. Completion calls onFadedOut on this object with an
		// empty table, so nothing is forwarded.
		hashtable.Add("amount", 0);
		hashtable.Add("time", speed);
		hashtable.Add("easetype", "linear");
		hashtable.Add("oncomplete", "onFadedOut");
		hashtable.Add("oncompleteparams", new global::Boo.Lang.Hash());
		hashtable.Add("oncompletetarget", base.transform.gameObject);
		iTween.CameraFadeTo(hashtable);
	}

	public virtual void fadeOutTweener(float speed, string onCompleteFunction, GameObject onCompleteTarget)
	{
		Hashtable hashtable = new global::Boo.Lang.Hash();
		hashtable.Add("amount", 0);
		hashtable.Add("time", speed);
		// Unlike the one-argument overload, no easetype is set here, so iTween's default easing
		// applies.
		hashtable.Add("oncomplete", "onFadedOut");
		// The caller's function name and target travel as oncompleteparams and come back to
		// onFadedOut.
		Hashtable onCompleteParams = new global::Boo.Lang.Hash
		{
			{ "onCompleteFunction", onCompleteFunction },
			{ "onCompleteTarget", onCompleteTarget }
		};
		hashtable.Add("oncompleteparams", onCompleteParams);
		hashtable.Add("oncompletetarget", base.transform.gameObject);
		iTween.CameraFadeTo(hashtable);
	}

	private void onFadedOut(Hashtable @params)
	{
		// Forwards only when both keys are present, so the empty table from the one-argument
		// overloads does nothing. DontRequireReceiver keeps a target without that method from
		// logging an error.
		if (@params.ContainsKey("onCompleteFunction") && @params.ContainsKey("onCompleteTarget"))
		{
			GameObject target = (GameObject)@params["onCompleteTarget"];
			target.SendMessage((string)@params["onCompleteFunction"], null, SendMessageOptions.DontRequireReceiver);
		}
	}

	public virtual void fadeInTweener(float speed)
	{
		// Only the fade-in tweeners call CameraFadeAdd, which creates the overlay that
		// CameraFadeTo animates; the fade-out tweeners work on that same overlay. Amount 1 makes
		// it fully opaque.
		iTween.CameraFadeAdd();
		Hashtable hashtable = new global::Boo.Lang.Hash();
		hashtable.Add("amount", 1);
		hashtable.Add("time", speed);
		hashtable.Add("easetype", "linear");
		hashtable.Add("oncomplete", "onFadedIn");
		hashtable.Add("oncompleteparams", new global::Boo.Lang.Hash());
		hashtable.Add("oncompletetarget", base.transform.gameObject);
		iTween.CameraFadeTo(hashtable);
	}

	public virtual void fadeInTweener(float speed, string onCompleteFunction, GameObject onCompleteTarget)
	{
		iTween.CameraFadeAdd();
		Hashtable hashtable = new global::Boo.Lang.Hash();
		hashtable.Add("amount", 1);
		hashtable.Add("time", speed);
		hashtable.Add("oncomplete", "onFadedIn");
		Hashtable onCompleteParams = new global::Boo.Lang.Hash
		{
			{ "onCompleteFunction", onCompleteFunction },
			{ "onCompleteTarget", onCompleteTarget }
		};
		hashtable.Add("oncompleteparams", onCompleteParams);
		hashtable.Add("oncompletetarget", base.transform.gameObject);
		iTween.CameraFadeTo(hashtable);
	}

	private void onFadedIn(Hashtable @params)
	{
		if (@params.ContainsKey("onCompleteFunction") && @params.ContainsKey("onCompleteTarget"))
		{
			GameObject target = (GameObject)@params["onCompleteTarget"];
			target.SendMessage((string)@params["onCompleteFunction"], null, SendMessageOptions.DontRequireReceiver);
		}
	}

	public virtual void Main()
	{
	}
}
