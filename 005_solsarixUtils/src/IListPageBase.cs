/*
 * One page of a list result: its rows or grouped rows, the page index and size, total and
 * secondary counts, errors, and flags for sorting and the count limit.
 */
using System.Collections.Generic;

namespace solsarix.Utils
{
	public interface IListPageBase<TRow, TGroupKey>
	{
		IEnumerable<string> Errors { get; set; }
		int TotalCount { get; }
		IDictionary<string, int> SecondaryTotalCounts { get; }
		bool SecondaryCountsIncludedInTotal { get; }
		int PageSize { get; }
		int PageIndex { get; }
		IEnumerable<TRow> Rows { get; }
		IEnumerable<IListGroup<TRow, TGroupKey>> RowGroups { get; }
		bool RemoveSort { get; }
		bool TotalCountLimitReached { get; }
	}
}
