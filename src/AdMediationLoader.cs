/*
 * Loads the plist-style ad mediation XML and pushes its values into Configuration and AdsManager.
 * Start runs loadAdMediationXML as a coroutine. Unless USING_LOCAL_XML is set, that coroutine
 * downloads from the URL for the current build and falls back to the xmlData asset on any download
 * error. parseData reads each network entry, then sets the global ad showing rate.
 */
using System;
using System.Collections;
using System.Xml;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class AdMediationLoader : MonoBehaviour
{
	[NonSerialized]
	public static bool USING_LOCAL_XML;

	public TextAsset xmlData;

	public virtual void Start()
	{
		StartCoroutine_Auto(loadAdMediationXML());
	}

	public virtual IEnumerator loadAdMediationXML()
	{
		if (USING_LOCAL_XML)
		{
			loadLocalXml();
		}
		else
		{
			string url = (!Configuration.AMAZON_BUILD) ? Configuration.MEDIATION_URL_GOOGLE : Configuration.MEDIATION_URL_AMAZON;
			WWW www = new WWW(url);
			// Yielding the WWW suspends the coroutine until the download finishes or fails.
			yield return www;
			if (www.error == null)
			{
				XmlDocument xmlDoc = new global::System.Xml.XmlDocument();
				// With no resolver, external entities or DTDs referenced by the downloaded text
				// are not fetched.
				xmlDoc.XmlResolver = null;
				xmlDoc.LoadXml(www.text);
				parseData(xmlDoc);
			}
			else
			{
				global::UnityEngine.Debug.Log("ERROR: " + www.error);
				loadLocalXml();
			}
		}
	}

	private void loadLocalXml()
	{
		XmlDocument xmlDocument = new global::System.Xml.XmlDocument();
		xmlDocument.LoadXml(xmlData.text);
		parseData(xmlDocument);
	}

	private void parseData(XmlDocument xmlDoc)
	{
		// Each plist/dict/array/array node is one network entry, with a string child for the name
		// and an integer child for the percent.
		XmlNodeList xmlNodeList = xmlDoc.SelectNodes("plist/dict/array/array");
		foreach (XmlNode xmlNode in xmlNodeList)
		{
			string networkName = xmlNode.SelectSingleNode("string").InnerText;
			int percent = UnityBuiltins.parseInt(xmlNode.SelectSingleNode("integer").InnerText);
			// A RevMob entry sets only the RevMob share. A Flurry entry, or a Mobclix entry
			// without a type child, sets the Flurry share to 100 whatever its own integer is. Any
			// other name is skipped.
			if (networkName == "RevMob")
			{
				Configuration.adMediationRevMob(percent);
				if (xmlNode.SelectSingleNode("type") != null)
				{
					continue;
				}
			}
			else
			{
				if (networkName == "Chartboost")
				{
					Configuration.adMediationChartboost(percent);
					continue;
				}
				if (!(networkName == "Mobclix"))
				{
					if (!(networkName == "Flurry"))
					{
						continue;
					}
				}
				else
				{
					Configuration.adMediationMobclix(percent);
					if (xmlNode.SelectSingleNode("type") != null)
					{
						continue;
					}
				}
				Configuration.adMediationFlurry(100);
			}
		}
		// The top-level plist/dict/integer holds the ad showing rate; int.Parse throws if that
		// text is not an integer.
		AdsManager.instance.setAdsShowingRate(int.Parse(xmlDoc.SelectSingleNode("plist/dict/integer").InnerText));
	}

	public virtual void Main()
	{
	}
}
