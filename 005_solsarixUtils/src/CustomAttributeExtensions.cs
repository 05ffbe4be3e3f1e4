/*
 * Reads attributes declared directly on a member, not inherited ones, either as a typed sequence
 * or as a single instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace solsarix.Utils
{
	public static class CustomAttributeExtensions
	{
		public static IEnumerable<T> GetCustomAttributesNoInherit<T>(this System.Reflection.MemberInfo member)
			where T : Attribute
		{
			return Attribute.GetCustomAttributes(member, typeof(T), false).OfType<T>();
		}

		public static T GetCustomAttributeNoInherit<T>(this System.Reflection.MemberInfo member)
			where T : Attribute
		{
			// SingleOrDefault gives null when none is declared and throws
			// InvalidOperationException when more than one is.
			return member.GetCustomAttributesNoInherit<T>().SingleOrDefault();
		}
	}
}
