/*
 * Receives lambda expression trees through a single Expr method.
 */
using System.Linq.Expressions;

namespace solsarix
{
	public interface ISubstSink
	{
		void Expr(LambdaExpression expr);
	}
}
