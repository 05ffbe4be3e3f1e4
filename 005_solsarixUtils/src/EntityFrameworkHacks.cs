/*
 * Rewrites a lambda so that every cast or 'as' to an interface type is removed, leaving its
 * operand. This lets LINQ providers such as Entity Framework translate a member access that went
 * through an interface.
 */
using System;
using System.Linq.Expressions;

namespace solsarix.Utils
{
    public static class EntityFrameworkHacks
    {
        public static Expression<Func<T, U>> RemoveInterfaceCasts<T, U>(this Expression<Func<T, U>> e)
        {
            return
                Expression.Lambda<Func<T, U>>(
                    new VRemoveInterfaceCasts().Visit(e.Body)
                    , e.Parameters[0]);
        }

        private class VRemoveInterfaceCasts : ExpressionVisitor
        {
            protected override Expression VisitUnary(UnaryExpression node)
            {
                if ((node.NodeType == ExpressionType.Convert || node.NodeType == ExpressionType.TypeAs) && node.Type.IsInterface)
                {
                    return Visit(node.Operand);
                }
                return base.VisitUnary(node);
            }
        }
    }
}
