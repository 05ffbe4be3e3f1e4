/*
 * Extension helpers for a string property map: a key counts as set only when present with a
 * non-empty value, and DoIfSet runs its callback just then.
 */
using System;
using System.Collections.Generic;

namespace solsarix.Phones.Extensions
{
	static class PhoneSystemHelper
	{
		public static bool IsSet(this Dictionary<string, string> props, string key)
		{
			if (!props.ContainsKey(key) || string.IsNullOrEmpty(props[key]))
			{
				return false;
			}

			return true;
		}

		public static bool DoIfSet(this Dictionary<string, string> props, string key, Action<string> f)
		{
			if (props.IsSet(key))
			{
				f(props[key]);
				return true;
			}

			return false;
		}
	}
}
