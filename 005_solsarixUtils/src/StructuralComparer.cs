/*
 * Compares and hashes objects of type T property by property. On first use, each of two lazily
 * built expression trees reads every public instance property with a public getter and calls
 * UniversalComparer for that property's type, which can lead back here for nested types. Compare
 * returns the first nonzero property result in reflection order, and the hash XORs the property
 * hashes. The non-generic class only lets callers infer T.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace solsarix.Utils
{

	public class StructuralComparer<T> : IComparer<T>, IEqualityComparer<T>
	{
		public static readonly StructuralComparer<T> Default = new StructuralComparer<T>();

		/// <summary>
		/// Each property contributes res = Compare(a.P, b.P) followed by a jump to the exit label
		/// when res is nonzero; when all properties are equal, or there are none, res keeps its
		/// default of 0.
		/// </summary>
		private static readonly Lazy<Func<T, T, int>> _compare = new Lazy<Func<T, T, int>>(() =>
		{
			var res = Expression.Variable(typeof(int));
			var a = Expression.Parameter(typeof(T));
			var b = Expression.Parameter(typeof(T));
			var zero = Expression.Constant(0);
			var exitLabel = Expression.Label();
			var exp = typeof(T).GetProperties(BindingFlags.Instance | BindingFlags.Public)
				.Where(p => p.CanRead)
				.Select(p => new { p, gm = p.GetGetMethod() })
				.Where(e => e.gm.IsPublic)
				.Select(f => new { f.p, f.gm, comparer = Expression.Field(null, typeof(UniversalComparer<>).MakeGenericType(f.p.PropertyType), "Default") })
				.SelectMany(c => new Expression[]
				{
				Expression.Assign(res, Expression.Call(c.comparer, "Compare", null, Expression.Call(a, c.gm), Expression.Call(b, c.gm))),
				Expression.IfThen(Expression.NotEqual(res, zero), Expression.Goto(exitLabel))
				},
				(h, e) => e);

			var comparer = Expression.Block(
					new[] { res },
					exp.Concat(
					new Expression[]{
						Expression.Label(exitLabel),
						res,
					})
				);

			var result = Expression.Lambda<Func<T, T, int>>(comparer, a, b);

			return result.Compile();
		});

		private static readonly Lazy<Func<T, int>> _getHash = new Lazy<Func<T, int>>(() =>
		{
			var a = Expression.Parameter(typeof(T));

			// Property hashes are combined with XOR; Aggregate has no seed, so a type with no
			// readable public properties throws InvalidOperationException on the first
			// GetHashCode.
			var hash = Expression.Block(typeof(T).GetProperties(BindingFlags.Instance | BindingFlags.Public)
				.Where(p => p.CanRead)
				.Select(p => new { p, gm = p.GetGetMethod() })
				.Where(c => c.gm.IsPublic)
				.Select(d => new { d.p, d.gm, comparer = Expression.Field(null, typeof(UniversalComparer<>).MakeGenericType(d.p.PropertyType), "Default") })
				.Select(b => (Expression)Expression.Call(Expression.Field(null, typeof(UniversalComparer<>).MakeGenericType(b.p.PropertyType), "Default"), "GetHashCode", null, Expression.Call(a, b.gm)))
				.Aggregate(Expression.ExclusiveOr));

			var result = Expression.Lambda<Func<T, int>>(hash, a);

			return result.Compile();
		});

		public int Compare(T a, T b)
		{
			// Null sorts before any non-null value and two nulls are equal; the same reference
			// returns 0 without running the compiled delegate.
			return ((object)a == null) ? ((object)b == null) ? 0 : -1 :
				((object)b == null) ? 1 : ((object)a == (object)b) ? 0 : _compare.Value(a, b);
		}

		public bool Equals(T x, T y)
		{
			return Compare(x, y) == 0;
		}

		public int GetHashCode(T obj)
		{
			// Null hashes to 0, matching Compare treating two nulls as equal.
			return ((object)obj == null) ? 0 : _getHash.Value(obj);
		}
	}

	public static class StructuralComparer
	{
		/// <summary>
		/// The argument is only used to infer T, which lets this work with anonymous types.
		/// </summary>
		public static StructuralComparer<T> For<T>(T t)
		{
			return StructuralComparer<T>.Default;
		}

		public static int Compare<T>(T a, T b)
		{
			return StructuralComparer<T>.Default.Compare(a, b);
		}
	}
}
