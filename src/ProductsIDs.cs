using System;
using System.Collections;

/// <summary>
/// Tables from a store's product id to the game's product id. The game sells one product, the removal of ads.
/// </summary>
public class ProductsIDs
{
	public const string REMOVE_ADS = "removeAds";

	public static Hashtable GOOGLE_IDS = new Hashtable { { "remove_ads", REMOVE_ADS } };

	public static Hashtable AMAZON_IDS = new Hashtable { { "swam_removeAds", REMOVE_ADS } };

	/// <summary>
	/// The store's id of the game's product pid in the table ids; null when the store doesn't sell it.
	/// </summary>
	public static string getStoreId(string pid, Hashtable ids)
	{
		foreach (DictionaryEntry entry in ids)
		{
			if ((string)entry.Value == pid) return (string)entry.Key;
		}
		return null;
	}
}
