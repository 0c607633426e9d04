// Stand-in for the UnityScript runtime (Boo.Lang and UnityScript.Lang) that the scripts compiled from
// UnityScript call.
using System;
using System.Collections;

namespace Boo.Lang
{
	public class Hash : Hashtable
	{
	}
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static string op_Addition(string lhs, object rhs) => lhs + rhs;

		public static bool EqualityOperator(object lhs, object rhs) => Equals(lhs, rhs);

		public static object Coerce(object value, Type toType) =>
			value == null || toType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, toType);
	}
}

namespace UnityScript.Lang
{
	public static class UnityRuntimeServices
	{
		public static IEnumerator GetEnumerator(object enumerable) => ((IEnumerable)enumerable).GetEnumerator();

		/// <summary>
		/// UnityScript writes a loop variable that the body changed back into the array it walks;
		/// the collections walked here are read-only node lists, so there is nothing to write.
		/// </summary>
		public static void Update(IEnumerator enumerator, object newValue)
		{
		}
	}

	public static class UnityBuiltins
	{
		public static int parseInt(string value) => int.Parse(value);

		public static int parseInt(int value) => value;
	}
}
