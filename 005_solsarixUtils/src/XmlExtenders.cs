/*
 * LINQ to XML helpers: the slash-joined element path from root to element, and typed reading of an
 * attribute value with a default.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace solsarix.Utils
{
	public static class XmlExtenders
	{
		private static readonly Memoizer _parseMemo = new Memoizer();

		public static string GetElementPathName(this XElement element)
		{
			// Example: for element c inside b inside a, the result is "a/b/c".
			return string.Join("/", element.AncestorsAndSelf().Select(x => x.Name.LocalName).Reverse());
		}

		public static T ValueOrDefault<T>(this XAttribute el, T defaultValue, bool parse = false)
		{
			var getParseException = new Func<Exception, Exception>(ex =>
				new ArgumentException(string.Format("Unable to parse value {0} for attribute {1} on element {2}", el.Value, el.Name, el.Parent != null ? el.Parent.Name.ToString() : string.Empty), ex));

			if (el == null) return defaultValue;

			try
			{
				if (defaultValue is Enum)
					return (T)Enum.Parse(typeof(T), el.Value);

				// The type's Parse(string) method is used only when parse is true and T has one.
				// Otherwise Convert.ChangeType converts the value.
				var memoizedParseMethod = _parseMemo.Memoize<Type, MethodInfo>(typeof(T), t => t.GetMethod("Parse", new[] { typeof(string) }));
				if (parse && memoizedParseMethod != null)
					return (T)memoizedParseMethod.Invoke(null, new[] { el.Value });
				
				return (T)Convert.ChangeType(el.Value, typeof(T));
			}
			catch (TargetInvocationException tie)
			{
				// Reflection wraps Parse failures. An inner FormatException is reported as an
				// ArgumentException naming the value, the attribute and the element. Other
				// failures are rethrown unchanged.
				if (tie.InnerException is FormatException)
					// parse failure
					throw getParseException(tie.InnerException);
				throw;
			}
			catch (ArgumentException ae)
			{
				throw getParseException(ae);
			}
		}
	}
}
