// Stand-in for the UnityScript runtime (Boo.Lang and UnityScript.Lang) that the scripts compiled from
// UnityScript call.
using System.Collections;

namespace Boo.Lang
{
	public class Hash : Hashtable
	{
	}
}

namespace UnityScript.Lang
{
	public static class UnityBuiltins
	{
		public static int parseInt(string value) => int.Parse(value);
	}
}
