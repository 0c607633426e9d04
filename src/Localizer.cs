using System;
using System.Collections;

/// <summary>
/// The game's text for each key.
/// </summary>
public class Localizer
{
	private static Hashtable strings = new Hashtable
	{
		{ "youHaveNoPermission", "Purchases are not possible on this device." }
	};

	public static string getString(string key)
	{
		return (string)strings[key];
	}
}
