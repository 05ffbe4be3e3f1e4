namespace solsarix.Utils
{
	public class Range<T> : IRange<T>
	{
		public T Start { get; set; }
		public T End { get; set; }
	}
}
