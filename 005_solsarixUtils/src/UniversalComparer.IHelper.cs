namespace solsarix.Utils
{
	public partial class UniversalComparer
	{
		/// <summary>
		/// Compares values whose runtime type the implementation was made for.
		/// </summary>
		private interface IHelper
		{
			int Compare(object x, object y);
			bool Equals(object x, object y);
			int GetHashCode(object obj);
		}
	}
}
