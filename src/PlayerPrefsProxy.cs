using System;
using UnityEngine;

/// <summary>
/// PlayerPrefs holds no booleans: they are kept as the ints 1 and 0.
/// </summary>
public class PlayerPrefsProxy
{
	public static bool GetBool(string key, bool defaultValue)
	{
		return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) != 0;
	}

	public static void SetBool(string key, bool value)
	{
		PlayerPrefs.SetInt(key, value ? 1 : 0);
	}
}
