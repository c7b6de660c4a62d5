using System;
using System.Linq.Expressions;

namespace Quarovan.Standard.Reflection
{
    /// <summary>
    /// Reads the name of the property that a lambda such as <c>x => x.Height</c> selects.
    /// </summary>
    public static class PropertyName
    {
        public static string Of(LambdaExpression expression)
        {
            Expression body = expression.Body;
            // A value-type property selected as object is wrapped in a conversion.
            var unary = body as UnaryExpression;
            if (unary != null && (unary.NodeType == ExpressionType.Convert || unary.NodeType == ExpressionType.ConvertChecked))
            {
                body = unary.Operand;
            }

            var member = body as MemberExpression;
            if (member == null)
            {
                throw new ArgumentException("The expression does not select a property: " + expression, "expression");
            }

            return member.Member.Name;
        }
    }
}
