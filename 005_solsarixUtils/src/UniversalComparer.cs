/*
 * Picks a comparison and equality strategy for any type T, and offers an object-based comparer
 * that dispatches on runtime type. UniversalComparer<T> decides once per T, on first use, between
 * the framework default comparers, a SequenceComparer for types implementing IEnumerable<X>, and
 * StructuralComparer<T> for the rest. StructuralComparer calls back into UniversalComparer for
 * each property, so nested objects and collections are compared recursively. The non-generic
 * UniversalComparer handles nulls and mismatched types itself and forwards everything else,
 * through a Helper<T> built for the runtime type, to UniversalComparer<T>.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace solsarix.Utils
{
    public class UniversalComparer<T> : IComparer<T>, IEqualityComparer<T>
	{
        public static readonly UniversalComparer<T> Default = new UniversalComparer<T>();

        /// <summary>
        /// Checks run in order and the first match wins: primitives and string, then IComparable or
        /// IComparable&lt;T&gt;, then sequences, then structural comparison.
        /// </summary>
        private static readonly Lazy<IComparer<T>> _default = new Lazy<IComparer<T>>(() =>
        {
            if (typeof(T).IsPrimitive || typeof(T) == typeof(string)) return Comparer<T>.Default;

            if (typeof(IComparable).IsAssignableFrom(typeof(T))) return Comparer<T>.Default;

            if (typeof(IComparable<T>).IsAssignableFrom(typeof(T))) return Comparer<T>.Default;

            if (typeof(T).GetInterfaces().Any(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(Nullable<>))) return Comparer<T>.Default;

            // T itself is checked before its interfaces, so a T declared as IEnumerable<X> also
            // matches and the SequenceComparer is built for X; string never gets here because the
            // first check catches it.
            var enumerable = typeof(T).GetInterfaces().StartWith(typeof(T)).FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>));

            if (enumerable != null)
            {
                return Activator.CreateInstance(typeof(SequenceComparer<>).MakeGenericType(enumerable.GetGenericArguments())) as IComparer<T>;
            }

            // Any other type falls back to property-by-property comparison.
            return StructuralComparer<T>.Default;
        });

        /// <summary>
        /// Equality follows its own order: IEquatable&lt;T&gt; is enough for the default, but a
        /// type that is only IComparable gets sequence or structural equality here while sorting
        /// uses its CompareTo.
        /// </summary>
        private static readonly Lazy<IEqualityComparer<T>> _equality = new Lazy<IEqualityComparer<T>>(() =>
        {
            if (typeof(T).IsPrimitive || typeof(T) == typeof(string)) return EqualityComparer<T>.Default;

            if (typeof(IEquatable<T>).IsAssignableFrom(typeof(T))) return EqualityComparer<T>.Default;

            if (typeof(T).GetInterfaces().Any(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(Nullable<>))) return EqualityComparer<T>.Default;

            var enumerable = typeof(T).GetInterfaces().StartWith(typeof(T)).FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>));

            if (enumerable != null)
            {
                return Activator.CreateInstance(typeof(SequenceComparer<>).MakeGenericType(enumerable.GetGenericArguments())) as IEqualityComparer<T>;
            }

            return StructuralComparer<T>.Default;
        });

        public bool Equals(T x, T y)
        {
            return _equality.Value.Equals(x, y);
        }

        public int GetHashCode(T obj)
        {
            return _equality.Value.GetHashCode(obj);
        }

        public int Compare(T x, T y)
        {
            return _default.Value.Compare(x, y);
        }
    }

    public partial class UniversalComparer : System.Collections.IEqualityComparer, System.Collections.IComparer, IEqualityComparer<object>, IComparer<object>
    {
        public static readonly UniversalComparer Default = new UniversalComparer();

		/// <summary>
		/// Receives each runtime type along with a factory for its Helper; see GetHelper.
		/// </summary>
		private static readonly Memoizer _memoizer = new Memoizer();

		/// <summary>
		/// The argument only infers T; this returns the typed comparer, not the object-based one.
		/// </summary>
		public static IComparer<T> For<T>(T t)
        {
            return UniversalComparer<T>.Default;
        }

		public int Compare(object x, object y)
        {
            if (x == null) return ((y == null) ? 0 : -1);
            if (y == null) return 1;

            // Values of different runtime types are ordered by full type name, e.g. an int against
            // a string compares "System.Int32" with "System.String" and comes first.
            if (x.GetType() != y.GetType()) return x.GetType().FullName.CompareTo(y.GetType().FullName);

            return GetHelper(x).Compare(x, y);
        }

        private IHelper GetHelper(object obj)
        {
            // MakeGenericType builds Helper<T> for the runtime type, so the object values can be
            // cast back and handed to UniversalComparer<T>.
            return _memoizer.Memoize(obj.GetType(), t => Activator.CreateInstance(typeof(Helper<>).MakeGenericType(t)) as IHelper);
        }

		public bool Equals(object x, object y)
        {
            if (x == null) return y == null;
            if (y == null) return false;

            // Different runtime types are never equal, matching Compare giving them a nonzero
            // order.
            if (x.GetType() != y.GetType()) return false;

            return GetHelper(x).Equals(x, y);
        }

		public int GetHashCode(object obj)
        {
            if (obj == null) return 0;

            return GetHelper(obj).GetHashCode(obj);
        }

        /// <summary>
        /// The explicit implementation is needed because IEqualityComparer and
        /// IEqualityComparer&lt;object&gt; both declare GetHashCode(object); both route to the same
        /// method.
        /// </summary>
        int System.Collections.IEqualityComparer.GetHashCode(object obj)
        {
            return GetHashCode(obj);
        }

        /// <summary>
        /// Callers pass only objects whose runtime type this helper was built for, so the casts to
        /// T match.
        /// </summary>
        private class Helper<T> : IHelper
        {
            public int Compare(object x, object y)
            {
                return UniversalComparer<T>.Default.Compare((T)x, (T)y);
            }

            public bool Equals(object x, object y)
            {
                return UniversalComparer<T>.Default.Equals((T)x, (T)y);
            }

            public int GetHashCode(object obj)
            {
                return UniversalComparer<T>.Default.GetHashCode((T)obj);
            }
        }
    }
}
