/*
 * Start and end pair; it is covariant, so an IRange<string> can serve as an IRange<object>.
 */
namespace solsarix.Utils
{
	public interface IRange<out T>
	{
		T Start { get; }
		T End { get; }
	}
}
