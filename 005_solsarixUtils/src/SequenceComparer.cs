using System.Collections.Generic;

namespace solsarix.Utils
{
	/// <summary>
	/// Compares sequences element by element in order, each element through UniversalComparer; a
	/// sequence that is a prefix of the other sorts first.
	/// </summary>
	public class SequenceComparer<TElem> : IComparer<IEnumerable<TElem>>, IEqualityComparer<IEnumerable<TElem>>
	{
		public int Compare(IEnumerable<TElem> x, IEnumerable<TElem> y)
		{
			if (x == null) return y == null ? 0 : -1;
			if (y == null) return 1;

			using (var ex = x.GetEnumerator())
			using (var ey = y.GetEnumerator())
			{
				while (true)
				{
					var hasX = ex.MoveNext();
					var hasY = ey.MoveNext();
					if (!hasX || !hasY) return hasX ? 1 : hasY ? -1 : 0;

					var res = UniversalComparer<TElem>.Default.Compare(ex.Current, ey.Current);
					if (res != 0) return res;
				}
			}
		}

		public bool Equals(IEnumerable<TElem> x, IEnumerable<TElem> y)
		{
			if (x == null || y == null) return x == null && y == null;

			using (var ex = x.GetEnumerator())
			using (var ey = y.GetEnumerator())
			{
				while (true)
				{
					var hasX = ex.MoveNext();
					if (hasX != ey.MoveNext()) return false;
					if (!hasX) return true;
					if (!UniversalComparer<TElem>.Default.Equals(ex.Current, ey.Current)) return false;
				}
			}
		}

		public int GetHashCode(IEnumerable<TElem> obj)
		{
			if (obj == null) return 0;

			var hash = 17;
			foreach (var e in obj) hash = hash * 31 + UniversalComparer<TElem>.Default.GetHashCode(e);
			return hash;
		}
	}
}
