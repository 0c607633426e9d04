/*
 * Holds the app's build-wide settings as static fields, and wraps each saved player value in a
 * pair of same-named static methods. The form without a value argument reads and returns the
 * stored value; the form with one overwrites it. Each reader writes the value it just read
 * straight back, so after any read the key exists in storage, holding either the saved value or
 * the reader's default. Booleans go through PlayerPrefsProxy, while numbers and strings go through
 * PlayerPrefs directly. Per-puzzle keys are the puzzle name, an underscore and a suffix.
 */
using System;
using UnityEngine;


[Serializable]
public class Configuration : MonoBehaviour
{
    /// <summary>
    /// Being static, this and every setting below is never serialized by Unity or shown in the
    /// Inspector, so it can be changed only in code. When true, FlurryOperations starts its
    /// sessions with the Amazon analytics key instead of the Android one.
    /// </summary>
    [NonSerialized]
	public static bool AMAZON_BUILD					= false;// Amazon build
	
    // stars points
    [NonSerialized]
	public static float STARS_MULTIPLIER_BRONZE	= 3.3f;
    [NonSerialized]
	public static float STARS_MULTIPLIER_SILVER 	= 4.4f;
    [NonSerialized]
	public static float STARS_MULTIPLIER_GOLD	= 5.1f;
	
    // formula for getting points from the puzzle
    [NonSerialized]
	public static float POINTS_COEF_1 		= 116f;
    [NonSerialized]
	public static float POINTS_COEF_2 		= 10000f;
    [NonSerialized]
	public static float POINTS_COEF_3 		= 10f;
	
    // app related
    [NonSerialized]
	public static string APP_NAME          		= "Snake Walk";
    [NonSerialized]
	public static string BUNDLE_INDENTIFIER 	= "com.velsato.snakewalk";
    [NonSerialized]
	public static string APP_VERSION       		= "1.6";

    [NonSerialized]
	public static string IOS_LINK 			= "https://itunes.apple.com/app/idYOUR_APPSTORE_ID";
    /// <summary>
    /// Static field initializers run in declaration order, so BUNDLE_INDENTIFIER must stay declared
    /// above this line and AMAZON_LINK. If it were moved below them, it would still be null here,
    /// and each link would end right after its query key.
    /// </summary>
    [NonSerialized]
	public static string GOOGLE_LINK 		= "https://play.google.com/store/apps/details?id=" + BUNDLE_INDENTIFIER;
    [NonSerialized]
	public static string AMAZON_LINK 		= "http://www.amazon.com/gp/mas/dl/android?p=" + BUNDLE_INDENTIFIER;

    [NonSerialized]
	public static string FB_SERVICES_AUTORIZATION 	= "Basic YOUR_SERVICE_CREDENTIALS";

    [NonSerialized]
	public static string SUBSCRIBE_URL_APPLE		= "http://www.gamestudio.example/subscribe/mobile/apple/snake-walk/";
    [NonSerialized]
	public static string SUBSCRIBE_URL_GOOGLE		= "http://www.gamestudio.example/subscribe/mobile/google-play/snake-walk/";
	
    [NonSerialized]
	public static string DATA_SERVICE_URL			= "http://mobile.gameservices.example/dcs/services/collect_data/";
	
    /// <summary>
    /// The unsuffixed field is the iOS variant. The _AMAZON and _GOOGLE fields keep the same path
    /// with only the store segment changed, and the mediation URLs below follow the same pattern.
    /// </summary>
    [NonSerialized]
	public static string PURCHASE_DATA_COLLECTION_URL	= "http://mobile.gameservices.example/ultimate/purchase-log/ios/com.velsato.snakewalk";
    [NonSerialized]
	public static string PURCHASE_DATA_COLLECTION_URL_AMAZON	= "http://mobile.gameservices.example/ultimate/purchase-log/amazon/com.velsato.snakewalk";
    [NonSerialized]
	public static string PURCHASE_DATA_COLLECTION_URL_GOOGLE	= "http://mobile.gameservices.example/ultimate/purchase-log/google/com.velsato.snakewalk";
	
    [NonSerialized]
	public static string MEDIATION_URL			= "http://mobile.gameservices.example/ultimate/ad-configuration/ios/com.velsato.snakewalk";
    [NonSerialized]
	public static string MEDIATION_URL_AMAZON	= "http://mobile.gameservices.example/ultimate/ad-configuration/amazon/com.velsato.snakewalk";
    [NonSerialized]
	public static string MEDIATION_URL_GOOGLE	= "http://mobile.gameservices.example/ultimate/ad-configuration/google/com.velsato.snakewalk";
	
    [NonSerialized]
	public static string IAB_ANDROID_KEY			= "YOUR_GOOGLE_PLAY_LICENSE_KEY";
    [NonSerialized]
	public static string FLURRY_IOS_KEY			= "YOUR_FLURRY_IOS_KEY";
    [NonSerialized]
	public static string FLURRY_ANDROID_KEY		= "YOUR_FLURRY_ANDROID_KEY";
    [NonSerialized]
	public static string FLURRY_AMAZON_KEY		= "YOUR_FLURRY_AMAZON_KEY";

    [NonSerialized]
	public static string CHARBOOST_ID		= "YOUR_CHARTBOOST_IOS_APP_ID";
    [NonSerialized]
	public static string CHARBOOST_SIG		= "YOUR_CHARTBOOST_IOS_APP_SIGNATURE";
    [NonSerialized]
	public static string CHARBOOST_GOOGLE_ID	= "YOUR_CHARTBOOST_GOOGLE_APP_ID";
    [NonSerialized]
	public static string CHARBOOST_GOOGLE_SIG= "YOUR_CHARTBOOST_GOOGLE_APP_SIGNATURE";
    [NonSerialized]
	public static string CHARBOOST_AMAZON_ID	= "YOUR_CHARTBOOST_AMAZON_APP_ID";
    [NonSerialized]
	public static string CHARBOOST_AMAZON_SIG= "YOUR_CHARTBOOST_AMAZON_APP_SIGNATURE";
    [NonSerialized]
	public static string REVMOB_IOS_ID 		= "YOUR_REVMOB_IOS_APP_ID";
    [NonSerialized]
	public static string REVMOB_GOOGLE_ID 		= "YOUR_REVMOB_GOOGLE_APP_ID";
    [NonSerialized]
	public static string REVMOB_AMAZON_ID 		= "YOUR_REVMOB_AMAZON_APP_ID";
	
	// data storage
	public static bool soundIsOn()
	{
		// An unsaved key counts as sound on, and the write-back then stores that true so later
		// reads find a saved value. PlayerPrefs keeps writes in memory until Unity saves them, for
		// example on quit.
		bool value 	= PlayerPrefsProxy.GetBool( "soundIsOn", true );
		PlayerPrefsProxy.SetBool( "soundIsOn", value );
		return value;
	}
	public static void soundIsOn( bool value ) { PlayerPrefsProxy.SetBool( "soundIsOn", value );	}
	
	public static bool adsRemoved()
	{
		// Ads count as not removed until the setter stores true.
		bool value 	= PlayerPrefsProxy.GetBool( "adsRemoved", false );
		PlayerPrefsProxy.SetBool( "adsRemoved", value );
		return value;
	}
	public static void adsRemoved( bool value ) { PlayerPrefsProxy.SetBool( "adsRemoved", value );	}

    public static int appLaunchCounter()
	{
		// The getter never increments, so counting launches is up to the caller. For example, it
		// reads 4 and then calls appLaunchCounter(5). An unsaved key reads as 0.
		int value 	= PlayerPrefs.GetInt( "appLaunchCount", 0 );
		PlayerPrefs.SetInt( "appLaunchCount", value );
		return value;
	}
	public static void appLaunchCounter( int value ) { PlayerPrefs.SetInt( "appLaunchCount", value );	}

    public static string lastScene()
	{
		// On a first run with no saved key, this resolves to Scenes.THE_FIRST.
		string value 	= PlayerPrefs.GetString( "lastScene", Scenes.THE_FIRST );
		PlayerPrefs.SetString( "lastScene", value );
		return value;
	}
	public static void lastScene( string value ) { PlayerPrefs.SetString( "lastScene", value );	}

    public static int pointsForPuzzle( string puzzle )
	{
        // For puzzle "p7" the key is "p7_points", and a null puzzle gives "_points". GetInt
        // without a default returns 0 for an unsaved key, so an unplayed puzzle reports 0 points.
        string id 		= puzzle + "_" + "points";
		int value 	= PlayerPrefs.GetInt( id );
		PlayerPrefs.SetInt( id , value );
		return value;
	}
	public static void pointsForPuzzle( string puzzle, int value ) { PlayerPrefs.SetInt( puzzle + "_" + "points", value );	}
	
    public static int resultForPuzzle( string puzzle )
	{
		string id 		= puzzle + "_" + "result";
		// Shares the "<puzzle>_" prefix with the points key; only the suffix differs.
		int value 	= PlayerPrefs.GetInt( id, 0 );
		PlayerPrefs.SetInt( id , value );
		return value;
	}
	public static void resultForPuzzle( string puzzle, int value ) { PlayerPrefs.SetInt( puzzle + "_" + "result", value );	}

    public static bool isPuzzleLocked( string puzzle )
	{
		string id 		= puzzle + "_" + "locked";
		// Every puzzle counts as locked until isPuzzleLocked(puzzle, false) has been called for
		// it.
		bool value 	= PlayerPrefsProxy.GetBool( id, true );
		PlayerPrefsProxy.SetBool( id , value );	
		return value;
	}
	public static void isPuzzleLocked( string puzzle, bool value ) { PlayerPrefsProxy.SetBool( puzzle + "_" + "locked", value );	}

    public static int lastPlayedPuzzleIndex()
	{
		// Defaults to index 0 when nothing is saved.
		int value 	= PlayerPrefs.GetInt( "lastPlayedPuzzleIndex", 0 );
		PlayerPrefs.SetInt( "lastPlayedPuzzleIndex", value );
		return value;
	}	
	public static void lastPlayedPuzzleIndex( int value ) { PlayerPrefs.SetInt( "lastPlayedPuzzleIndex", value );	}

    public static int adOccurrence()
	{
        const string id = "adOccurrence";
		int value   = PlayerPrefs.GetInt( id, 0 );
		PlayerPrefs.SetInt( id , value );
		return value;
	}
	public static void adOccurrence( int value ) { PlayerPrefs.SetInt( "adOccurrence", value );	}
	
    public static int adMediationRevMob()
	{
        const string id = "adMediationRevMob";
		// Defaults to 50, unlike the other three mediation values, which default to 100.
		int value   = PlayerPrefs.GetInt( id, 50 );
		PlayerPrefs.SetInt( id , value );
		return value;
	}
	public static void adMediationRevMob( int value ) { PlayerPrefs.SetInt( "adMediationRevMob", value );	}
	
    public static int adMediationChartboost()
	{
        const string id = "adMediationChartboost";
		int value   = PlayerPrefs.GetInt( id, 100 );
		PlayerPrefs.SetInt( id , value );
		return value;
	}
	public static void adMediationChartboost( int value ) { PlayerPrefs.SetInt( "adMediationChartboost", value );	}

    public static int adMediationMobclix()
	{
        const string id = "adMediationMobclix";
		int value   = PlayerPrefs.GetInt( id, 100 );
		PlayerPrefs.SetInt( id , value );
		return value;
	}
	public static void adMediationMobclix( int value ) { PlayerPrefs.SetInt( "adMediationMobclix", value );	}

    public static int adMediationFlurry()
	{
        const string id = "adMediationFlurry";
		int value   = PlayerPrefs.GetInt( id, 100 );
		PlayerPrefs.SetInt( id , value );
		return value;
	}
	public static void adMediationFlurry( int value ) { PlayerPrefs.SetInt( "adMediationFlurry", value );	}	

    public static bool flurryUnique( string id )
	{
		// The id is the storage key exactly as given, with nothing added. It must not clash with
		// the other keys here; passing "soundIsOn", for example, would read the sound setting.
		bool value 	= PlayerPrefsProxy.GetBool( id, false );
		PlayerPrefsProxy.SetBool( id, value );
		return value;
	}
	public static void flurryUnique( string id, bool value ) { PlayerPrefsProxy.SetBool( id , value ); }
	
    public static float timePurchase()
	{
		// GetFloat without a default returns 0 for an unsaved key.
		float value 	= PlayerPrefs.GetFloat( "timePurchase" );
		PlayerPrefs.SetFloat( "timePurchase", value );
		return value;
	}
	public static void timePurchase( float value ) { PlayerPrefs.SetFloat( "timePurchase", value );	}

	public static bool pushNotifSet()
	{
		// The stored key, "PushNotificationsSet", differs from the method name.
		bool value 	= PlayerPrefsProxy.GetBool( "PushNotificationsSet", false );
		PlayerPrefsProxy.SetBool( "PushNotificationsSet", value );
		return value;
	}
	public static void pushNotifSet( bool val ) { PlayerPrefsProxy.SetBool( "PushNotificationsSet", val ); }
}
