/*
 * Gathers the event names and parameter strings used for Flurry analytics as static string fields,
 * which can be changed only in code.
 */
using System;
using UnityEngine;


[Serializable]
public class FlurryEvents : MonoBehaviour
{
    /// <summary>
    /// Ends in an underscore, so appended text stays separated; for example, adding "Entry Event"
    /// gives "flurryUnique_Entry Event".
    /// </summary>
    [NonSerialized]
	public static string UNIQUE = "flurryUnique_";
    [NonSerialized]
	public static string NO = "No";
    [NonSerialized]
	public static string YES = "Yes";

    // common values    
    [NonSerialized]
	public static string BY_UNIQUE = "byUniqueUsers";
    [NonSerialized]
	public static string BY_SESSION = "bySessions";

    [NonSerialized]
	public static string INTERNET_CONNECTIVITY = "Internet Connectivity";
    [NonSerialized]
	public static string INTERNET_WIFI = "WiFi";
    [NonSerialized]
	public static string INTERNET_3G = "3G";
    /// <summary>
    /// Holds the same text as NO, but the two are separate fields, so changing one leaves the other
    /// as it is.
    /// </summary>
    [NonSerialized]
	public static string INTERNET_NO = "No";

    [NonSerialized]
	public static string SOUND_ENABLED = "Sound Enabled";

    // events
    [NonSerialized]
	public static string ENTRY_EVENT = "Entry Event";
    [NonSerialized]
	public static string EXIT_EVENT = "Exit Event";

    [NonSerialized]
	public static string SUBSCRIBE_FORM = "Subscribe form";
    [NonSerialized]
	public static string GET_MORE = "Get More";
    [NonSerialized]
	public static string PUZZLE_SELECTION = "Puzzle Selection";
    [NonSerialized]
	public static string PURCHASE_CANCEL = "Cancel purchase";

    [NonSerialized]
	public static string FIRST_PURCHASE = "First Purchase";
    [NonSerialized]
	public static string SECOND_PURCHASE = "Second Purchase";

    [NonSerialized]
	public static string FACEBOOK_LOGIN = "Facebook Login";
    [NonSerialized]
	public static string TWITTER_LOGIN = "Twitter Login";

    [NonSerialized]
	public static string FACEBOOK_SHARES = "Facebook Shares";
    [NonSerialized]
	public static string TWITTER_SHARES = "Twitter Shares";
}
