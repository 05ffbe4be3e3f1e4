/*
 * Enumerable set view that offers only a membership check.
 */
using System.Collections.Generic;

namespace solsarix.Utils
{
	public interface IReadOnlySet<T> : IEnumerable<T>
	{
		bool Contains(T x);
	}
}
