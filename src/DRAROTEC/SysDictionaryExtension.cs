/*
 * Returns the value stored for key, or default(TValue) when the key is absent, the dictionary is
 * empty, or the dictionary is null.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DRAROTEC{
public static class SysDictionaryExtension{
	public static TValue GetValueOrDefault<TKey, TValue>(this IDictionary<TKey, TValue> source, TKey key) {
		if (source == null || source.Count == 0) return default(TValue);
		
		TValue s;
		if (source.TryGetValue(key, out s)) {
			return s;
		}
		return default(TValue);
	}
}
}// namespace DRAROTEC
