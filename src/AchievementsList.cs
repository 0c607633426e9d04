/*
 * Holds two static Hashtables, GC_ACHIEVEMENTS_IDS and OF_ACHIEVEMENTS_IDS, which start empty; the
 * component has no behaviour of its own.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class AchievementsList : MonoBehaviour
{
	[NonSerialized]
	public static Hashtable GC_ACHIEVEMENTS_IDS = new global::Boo.Lang.Hash();

	[NonSerialized]
	public static Hashtable OF_ACHIEVEMENTS_IDS = new global::Boo.Lang.Hash();

	public virtual void Main()
	{
	}
}
