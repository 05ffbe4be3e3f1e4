/*
 * Disposable pool that hands out one item or a list of all items.
 */
using System;
using System.Collections.Generic;

namespace solsarix.Utils
{
	public interface IPool<T> : IDisposable
	{
		T Get();

		IList<T> GetAll();
	}
}
