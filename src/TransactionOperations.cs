/*
 * Records a store purchase. Awake sets the single shared instance. proceedPurchase maps the
 * store's product id through the Amazon or Google table, marks ads removed for the remove-ads
 * product, then notifies the caller by SendMessage.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class TransactionOperations : MonoBehaviour
{
	[NonSerialized]
	public static TransactionOperations instance;

	public Camera hudCam;

	public virtual void Awake()
	{
		if (instance != null) print("Only one instance of the TransactionOperations script in a scene is allowed");
		else instance = this;
	}

	/// <summary>
	/// Grants the game's product bought under the store's productId, then sends callback["callback"] to
	/// callback["callbackTarget"].
	/// </summary>
	public virtual void proceedPurchase(string productId, int quantity, Hashtable callback)
	{
		Hashtable ids = Configuration.AMAZON_BUILD ? ProductsIDs.AMAZON_IDS : ProductsIDs.GOOGLE_IDS;
		// A product id that is not in the table reads as null from the Hashtable, so nothing is
		// granted, but the callback is still sent.
		if ((string)ids[productId] == ProductsIDs.REMOVE_ADS) Configuration.adsRemoved(true);

		if (callback != null)
			((GameObject)callback["callbackTarget"]).SendMessage((string)callback["callback"], null, SendMessageOptions.DontRequireReceiver);
	}
}
