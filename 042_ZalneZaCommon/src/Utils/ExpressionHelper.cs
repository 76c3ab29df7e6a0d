/*
 * Returns the name of the member a lambda reads, e.g. p => p.Age yields "Age". Each public
 * overload passes its lambda to GetMemberInfo and takes Member.Name from the result; any other
 * lambda body raises InvalidOperationException.
 */
using System;
using System.Linq.Expressions;

namespace ZalneZa.Common.Utils
{
    /// <summary>
    /// Helper utilities for expressions.
    /// </summary>
    public static class ExpressionHelper
    {
        /// <summary>
        /// Gets property name.
        /// </summary>
        public static string GetPropertyName<TObjectType, TPropertyType>(Expression<Func<TObjectType, TPropertyType>> expression)
        {
            return GetMemberInfo(expression).Member.Name;
        }

        /// <summary>
        /// Gets property name.
        /// </summary>
        public static string GetPropertyName<TObjectType>(Expression<Func<TObjectType, object>> expression)
        {
            // When the lambda returns object, a value-type member such as p => p.Age arrives
            // wrapped in a Convert node, which GetMemberInfo unwraps.
            return GetMemberInfo(expression).Member.Name;
        }

        /// <summary>
        /// Gets property name.
        /// </summary>
        public static string GetPropertyName<TObjectType, TPropertyType>(TObjectType instance, Expression<Func<TObjectType, TPropertyType>> expression)
        {
            return GetMemberInfo(expression).Member.Name;
        }

        /// <summary>
        /// Gets property name.
        /// </summary>
        public static string GetPropertyName<TObjectType>(TObjectType instance, Expression<Func<TObjectType, object>> expression)
        {
            return GetMemberInfo(expression).Member.Name;
        }

        private static MemberExpression GetMemberInfo(Expression method)
        {
            LambdaExpression lambda = method as LambdaExpression;
            if (lambda == null)
                throw new InvalidOperationException("Expression is not property type.");

            MemberExpression memberExpr = null;

            // Converting to object adds a Convert node around the member access, and its Operand
            // holds the member itself.
            if (lambda.Body.NodeType == ExpressionType.Convert)
            {
                memberExpr = ((UnaryExpression)lambda.Body).Operand as MemberExpression;
            }
            else if (lambda.Body.NodeType == ExpressionType.MemberAccess)
            {
                // A field access is also MemberAccess, so fields pass as well as properties.
                memberExpr = lambda.Body as MemberExpression;
            }

            // Reached for bodies such as method calls or constants, or for a Convert whose operand
            // is not a member.
            if (memberExpr == null)
                throw new InvalidOperationException("Expression is not property type.");

            return memberExpr;
        }
    }
}
