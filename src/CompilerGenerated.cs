using System;

namespace CompilerGenerated
{
	/// <summary>
	/// What the UnityScript compiler generates for a function taking the location string.
	/// </summary>
	public delegate void ca(string location);

	public sealed class cb
	{
		/// <summary>
		/// The adapter calls the same method on the same object, so adapting one function twice gives
		/// equal delegates, and an event's -= removes what its += added.
		/// </summary>
		public static Action<string> Adapt(ca from)
		{
			return (Action<string>)Delegate.CreateDelegate(typeof(Action<string>), from.Target, from.Method);
		}
	}
}
