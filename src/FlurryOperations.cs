/*
 * Keeps a Flurry analytics session open while the app runs. It starts one on Awake and on resume,
 * using the Amazon key when AMAZON_BUILD is set and the Android key otherwise. It ends the session
 * on pause and on quit.
 */
using System;
using UnityEngine;

using Prime31;

[Serializable]
public class FlurryOperations : MonoBehaviour
{
	public void  Awake ()
	{
		if( Configuration.AMAZON_BUILD ) FlurryAnalytics.startSession( Configuration.FLURRY_AMAZON_KEY, false );
		else FlurryAnalytics.startSession( Configuration.FLURRY_ANDROID_KEY, false );
	}
	
    public void OnApplicationPause (bool pause)
	{
		if ( pause ) FlurryAnalytics.onEndSession();
		else
		{
			if( Configuration.AMAZON_BUILD ) FlurryAnalytics.startSession( Configuration.FLURRY_AMAZON_KEY, false );
			else FlurryAnalytics.startSession( Configuration.FLURRY_ANDROID_KEY, false );
		}
	}

    public void OnApplicationQuit ()
	{
		FlurryAnalytics.onEndSession();
	}
}
