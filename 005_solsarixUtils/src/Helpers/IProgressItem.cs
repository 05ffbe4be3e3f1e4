/*
 * Anything that reports its progress as a decimal percentage.
 */
namespace solsarix.Utils.Helpers
{
	public interface IProgressItem
	{
		decimal ProgressPercent { get; }
	}
}
