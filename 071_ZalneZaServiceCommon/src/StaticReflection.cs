using System;
using System.Linq.Expressions;

namespace ZalneZa.Service.Common
{
	/// <summary>
	/// Names of members taken from expressions, so renaming a member renames its uses.
	/// </summary>
	public static class StaticReflection
	{
		/// <summary>
		/// The name of the method the expression calls: c => c.OpenSession() gives "OpenSession".
		/// </summary>
		public static string GetMemberName<T>(Expression<Action<T>> expression)
		{
			return ((MethodCallExpression)expression.Body).Method.Name;
		}
	}
}
