using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using System;

namespace solsarix.Utils
{
	/// <summary>
	/// Simplifies the creation of Func's. Allows lambda parameter inferencing, 
	/// so generic type information doesn't have to be explicitly specified.
	/// </summary>
	/// <see cref="http://stackoverflow.com/questions/8724259/why-c-sharp-compiler-cannot-infer-type-of-lambda-parameter-from-expression-tree"/>
	public static class Func
	{
		/// <summary>
		/// Returns e unchanged; the wrapper only lets the compiler infer the delegate type from the
		/// lambda.
		/// </summary>
		public static Func<T> Create<T>(Func<T> e)
		{
			return (e);
		}

		public static Func<T, R> Create<T,R>(Func<T,R> e)
		{
			return(e);
		}

		/// <summary>
		/// argumentInstance is never read; it only fixes T, for example to an anonymous type.
		/// </summary>
		public static Func<T,R> Create<T,R>(T argumentInstance, Func<T,R> e)
		{
			return(e);
		}

		public static Func<T,U,R> Create<T,U,R>(Func<T,U,R> e)
		{
			return (e);
		}

		public static Func<T,U,V,R> Create<T,U,V,R>(Func<T,U,V,R> e)
		{
			return (e);
		}
	}

}
