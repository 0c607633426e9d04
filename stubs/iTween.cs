// Stand-ins for two pieces of Unity community code that BlackFader calls: iTween's camera fade and the Fade
// script's GUITexture alpha tween. Written from those calls, with nothing drawn.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	private static GUITexture cameraFade;
	private Hashtable args;
	private float from, elapsed;

	/// <summary>A full-screen black overlay at alpha 0, added once.</summary>
	public static GameObject CameraFadeAdd()
	{
		if (!cameraFade)
		{
			cameraFade = new GameObject("iTween Camera Fade").AddComponent<GUITexture>();
			cameraFade.color = new Color(0f, 0f, 0f, 0f);
		}
		return cameraFade.gameObject;
	}

	/// <summary>
	/// Moves the overlay's alpha to args "amount" over "time" seconds, then sends "oncomplete" with
	/// "oncompleteparams" to "oncompletetarget".
	/// </summary>
	public static void CameraFadeTo(Hashtable args)
	{
		iTween tween = CameraFadeAdd().AddComponent<iTween>();
		tween.args = args;
		tween.from = cameraFade.color.a;
	}

	private void Update()
	{
		elapsed += Time.deltaTime;
		float t = Math.Min(1f, elapsed / Convert.ToSingle(args["time"]));
		Color color = cameraFade.color;
		color.a = Mathf.Lerp(from, Convert.ToSingle(args["amount"]), t);
		cameraFade.color = color;
		if (t < 1f) return;
		Destroy(this);
		((GameObject)args["oncompletetarget"]).SendMessage((string)args["oncomplete"], args["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
	}
}

public enum EaseType { In, Out }

public class Fade
{
	public static readonly Fade use = new Fade();

	/// <summary>Moves the texture's alpha from start to end over the seconds, eased, ending exactly at end.</summary>
	public IEnumerator Alpha(GUITexture guiTexture, float start, float end, float seconds, EaseType easeType)
	{
		for (float t = 0f; t < 1f;)
		{
			t = Math.Min(1f, t + Time.deltaTime / seconds);
			Color color = guiTexture.color;
			color.a = Mathf.Lerp(start, end, easeType == EaseType.In ? t * t : t * (2f - t));
			guiTexture.color = color;
			yield return null;
		}
	}
}
