/*
 * Looks a key up in a dictionary, returning a given fallback when the key is absent.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace DictionaryExtensions
{
	internal static class DictionaryHelper
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static TValue GetValueOrFallback<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, object key, object fallback)
		{
			TValue val;
			// The key is cast to TKey first, so a key of the wrong type throws
			// InvalidCastException.
			bool res = dictionary.TryGetValue((TKey) key, out val);
			if (!res)
				return (TValue) fallback;
			return val;
		}
	}
}
