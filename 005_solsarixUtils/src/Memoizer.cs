using System;
using System.Collections.Concurrent;

namespace solsarix.Utils
{
	/// <summary>
	/// Caches f's result per key, one cache for each (TKey, TValue) pair, so one instance can hold
	/// results of different types for the same key. Null results are cached too.
	/// </summary>
	public class Memoizer
	{
		private readonly ConcurrentDictionary<Tuple<Type, Type>, object> _caches = new ConcurrentDictionary<Tuple<Type, Type>, object>();

		public TValue Memoize<TKey, TValue>(TKey key, Func<TKey, TValue> f)
		{
			var cache = (ConcurrentDictionary<TKey, TValue>)_caches.GetOrAdd(Tuple.Create(typeof(TKey), typeof(TValue)), _ => new ConcurrentDictionary<TKey, TValue>());
			return cache.GetOrAdd(key, f);
		}
	}
}
