/*
 * Sort order; Descending is zero, so it is the default.
 */
namespace solsarix.Utils
{
	public enum SortDirection
	{
		Descending = 0,
		Ascending = 1
	}
}
