/*
 * A named, keyed group of rows that can nest further subgroups recursively.
 */
using System.Collections.Generic;

namespace solsarix.Utils
{
	public interface IListGroup<TRow, TGroupKey>
	{
		string Name { get; }
		TGroupKey Key { get; }
		IEnumerable<IListGroup<TRow, TGroupKey>> SubGroups { get; }
		IEnumerable<TRow> Rows { get; }
	}
}
