/*
 * Lists enum values, maps member names to values, and reads a member's name, its Description text
 * or its Display name. Display names come from reflection over the enum type's static fields and
 * are requested through a shared memoizer keyed by that type. A unit type with a single instance
 * is also declared here.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;

namespace solsarix.Utils
{
	public static class Enums
	{
		public static IEnumerable<T> All<T>()
			where T : struct
		{
			// The struct constraint also admits non-enum structs, and for those Enum.GetValues
			// throws ArgumentException.
			return Enum.GetValues(typeof(T)).Cast<T>();
		}

		/// <summary>
		/// Only the runtime type of enumeration is used, not its value. Keys are member names,
		/// optionally passed through SpaceBetweenCapitals, and each boxed value is cast to T, so T
		/// has to match the enum.
		/// </summary>
		public static Dictionary<string, T> ToDictionary<T>(this Enum enumeration, bool spacebetweencapitals = false)
		{

			var values = Enum.GetValues(enumeration.GetType());
			var dictionary = new Dictionary<string, T>();
			string name;
			foreach (var v in values)
			{
				name = Enum.GetName(enumeration.GetType(), v);
				if (spacebetweencapitals) name = StringExtender.SpaceBetweenCapitals(name);
				dictionary.Add(name, (T)(v));
			}
			return dictionary;
		}

		public static string GetName(this Enum source)
		{
			return Enum.GetName(source.GetType(), source);
		}

		public static string GetDisplayName<T>(this T x)
			where T : struct
		{
			// The indexer throws KeyNotFoundException for a value that is not a declared member,
			// such as a combined flags value.
			return GetNames<T>()[x];
		}

		public static string GetDescription(this Enum source)
		{
			Type type = source.GetType();
			System.Reflection.FieldInfo fi = type.GetField(source.ToString());
			object[] attributes = fi.GetCustomAttributes(typeof(DescriptionAttribute), false);
			// With no DescriptionAttribute on the member, its ToString name is returned.
			return attributes.Length == 0
				? source.ToString()
				: ((DescriptionAttribute)attributes[0]).Description;
		}

        private static readonly Memoizer _memoizer = new Memoizer();

        /// <summary>
        /// An enum's static fields are its members. Each is keyed by its value and named by
        /// DisplayAttribute.Name, or by its spaced field name when the attribute is absent.
        /// ToDictionary throws if two members share a value.
        /// </summary>
        private static IDictionary<T, string> GetNames<T>()
		{
			return _memoizer.Memoize(typeof(T), _ => typeof(T).GetFields()
					.Where(m => m.IsStatic)
					.Select(m => new 
						{
							m, 
							a = m.GetCustomAttributes(typeof(DisplayAttribute), true).FirstOrDefault() as DisplayAttribute
						})
					.Select(c => new
						{ 
							c, 
							name = c.a==null 
								? StringExtender.SpaceBetweenCapitals(c.m.Name)
								: c.a.Name
						})
					.Select(d => new { name = d.name, v = (T)(d.c.m.GetValue(null)) })
					.ToDictionary(x => x.v, x => x.name));
		}
	}


    /// <summary>
    /// You can return this type in lieu of void methods, but also when 
    /// void methods can't be used (like in Observable.Select or Observable.Do)
    /// </summary>
	public sealed class unit
	{
		/// <summary>
		/// The private constructor makes Default the only instance.
		/// </summary>
		private unit() { }
		public static readonly unit Default = new unit();
	}
}
