// Stand-ins for Prime31's Android plug-ins: Chartboost, Flurry, Google and Amazon in-app billing, Etcetera and
// OpenUDID, with its Json and Utils helpers. These are not the ad, analytics and billing services: they print
// what they are asked and answer through their events on the next Engine.Step, as the real plug-ins answer
// later. Both stores answer every purchase unpaid, unless a test calls setPaying(true).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using UnityEngine;

namespace Prime31
{
	public static class ChartboostAndroidManager
	{
		public static Action<string> didCacheInterstitialEvent, didFailToCacheInterstitialEvent;
	}

	public static class ChartboostAndroid
	{
		private static readonly HashSet<string> cached = new HashSet<string>();
		public static readonly List<string> shown = new List<string>();

		public static void init(string appId, string appSignature, bool shouldRequestInterstitialsInFirstSession) =>
			Debug.Log("Chartboost: init " + appId);

		/// <summary>
		/// Caching always succeeds on the next frame; this stub never raises
		/// didFailToCacheInterstitialEvent, which Chartboost raises when no ad can be cached.
		/// </summary>
		public static void cacheInterstitial(string location) => Engine.Answer(() =>
		{
			cached.Add(location);
			ChartboostAndroidManager.didCacheInterstitialEvent?.Invoke(location);
		});

		public static bool hasCachedInterstitial(string location) => cached.Contains(location);

		public static void showInterstitial(string location)
		{
			Debug.Log("Chartboost: showing the interstitial of " + location);
			shown.Add(location);
			cached.Remove(location);
		}

		internal static void Reset()
		{
			cached.Clear();
			shown.Clear();
		}
	}

	public static class FlurryAnalytics
	{
		public static void startSession(string apiKey, bool enableCrashReporting) => Debug.Log("Flurry: session started, key " + apiKey);

		public static void onEndSession() => Debug.Log("Flurry: session ended");

		public static void logEvent(string eventName, Dictionary<string, string> parameters, bool isTimed) =>
			Debug.Log("Flurry: event " + eventName + " " + string.Join(", ", parameters));
	}

	public class GooglePurchase
	{
		public enum GooglePurchaseState { Purchased, Canceled, Refunded }

		public string orderId, packageName, productId, purchaseToken, signature;
		public long purchaseTime;
	}

	public class GoogleSkuInfo
	{
		public string productId;
	}

	public static class GoogleIABManager
	{
		public static Action billingSupportedEvent;
		public static Action<string> billingNotSupportedEvent, purchaseFailedEvent, queryInventoryFailedEvent, consumePurchaseFailedEvent;
		public static Action<GooglePurchase> purchaseSucceededEvent, consumePurchaseSucceededEvent;
		public static Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	}

	public static class GoogleIAB
	{
		private static bool paying;
		/// <summary>
		/// Ownership is kept only in memory for this run, whereas the store keeps purchases with
		/// the user's account across installs.
		/// </summary>
		private static readonly Dictionary<string, GooglePurchase> owned = new Dictionary<string, GooglePurchase>();

		/// <summary>Only a test calls this: purchases are paid from then on.</summary>
		public static void setPaying(bool pays) => paying = pays;

		/// <summary>
		/// Billing is always reported as supported; this stub never raises
		/// billingNotSupportedEvent, queryInventoryFailedEvent or either consume event, which the
		/// plug-in raises when those calls fail.
		/// </summary>
		public static void init(string publicKey) => Engine.Answer(() =>
		{
			Debug.Log("GoogleIAB: billing supported");
			GoogleIABManager.billingSupportedEvent?.Invoke();
		});

		/// <summary>Answers with the owned purchases among the skus.</summary>
		public static void queryInventory(string[] skus) => Engine.Answer(() =>
			GoogleIABManager.queryInventorySucceededEvent?.Invoke(skus.Where(owned.ContainsKey).Select(s => owned[s]).ToList(),
				skus.Select(s => new GoogleSkuInfo { productId = s }).ToList()));

		public static void purchaseProduct(string sku) => Engine.Answer(() =>
		{
			if (!paying)
			{
				GoogleIABManager.purchaseFailedEvent?.Invoke("GoogleIAB: " + sku + " was not paid");
				return;
			}
			owned[sku] = new GooglePurchase { orderId = Guid.NewGuid().ToString("N"), productId = sku,
				purchaseTime = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(), purchaseToken = Guid.NewGuid().ToString("N") };
			GoogleIABManager.purchaseSucceededEvent?.Invoke(owned[sku]);
		});

		public static void unbindService() => Debug.Log("GoogleIAB: service unbound");

		internal static void Reset()
		{
			paying = false;
			owned.Clear();
		}
	}

	public class AmazonItem
	{
		public string sku;
	}

	public class AmazonReceipt
	{
		public string sku, token;
	}

	public static class AmazonIAPManager
	{
		public static Action<List<string>, List<AmazonItem>> itemDataRequestFinishedEvent;
		public static Action<string> purchaseFailedEvent, onGetUserIdResponseEvent;
		public static Action<AmazonReceipt> purchaseSuccessfulEvent;
		public static Action<bool> onSdkAvailableEvent;
		public static Action<List<string>, List<AmazonReceipt>> purchaseUpdatesRequestSuccessfulEvent;
	}

	public static class AmazonIAP
	{
		private static bool paying;
		private static readonly Dictionary<string, AmazonReceipt> owned = new Dictionary<string, AmazonReceipt>();
		/// <summary>
		/// A new id each run, whereas Amazon's service gives the same id for the same customer.
		/// </summary>
		private static readonly string userId = Guid.NewGuid().ToString("N");

		/// <summary>Only a test calls this: purchases are paid from then on.</summary>
		public static void setPaying(bool pays) => paying = pays;

		/// <summary>The SDK says it is available, not in test mode, then gives the items.</summary>
		public static void initiateItemDataRequest(string[] skus) => Engine.Answer(() =>
		{
			AmazonIAPManager.onSdkAvailableEvent?.Invoke(false);
			AmazonIAPManager.itemDataRequestFinishedEvent?.Invoke(new List<string>(), skus.Select(s => new AmazonItem { sku = s }).ToList());
		});

		public static void initiateGetUserIdRequest() => Engine.Answer(() => AmazonIAPManager.onGetUserIdResponseEvent?.Invoke(userId));

		public static void initiatePurchaseRequest(string sku) => Engine.Answer(() =>
		{
			if (!paying)
			{
				AmazonIAPManager.purchaseFailedEvent?.Invoke("AmazonIAP: " + sku + " was not paid");
				return;
			}
			owned[sku] = new AmazonReceipt { sku = sku, token = Guid.NewGuid().ToString("N") };
			AmazonIAPManager.purchaseSuccessfulEvent?.Invoke(owned[sku]);
		});

		/// <summary>Answers with the owned receipts.</summary>
		public static void initiatePurchaseUpdatesRequest() => Engine.Answer(() =>
			AmazonIAPManager.purchaseUpdatesRequestSuccessfulEvent?.Invoke(new List<string>(), owned.Values.ToList()));

		internal static void Reset()
		{
			paying = false;
			owned.Clear();
		}
	}

	public static class EtceteraAndroid
	{
		public static void hideProgressDialog() => Debug.Log("Etcetera: progress dialog hidden");
	}

	public static class OpenUdidAndroid
	{
		/// <summary>
		/// A new id each run, whereas OpenUDID keeps one identifier for the device across launches.
		/// </summary>
		private static readonly string udid = Guid.NewGuid().ToString("N");

		public static string getOpenUDID() => udid;
	}

	public static class Json
	{
		public static string jsonEncode(object obj) => JsonSerializer.Serialize(obj, new JsonSerializerOptions { IncludeFields = true });
	}

	public static class Utils
	{
		public static void logObject(object obj) => Debug.Log(Json.jsonEncode(obj));
	}
}
