/*
 * Tests whether an exception's runtime type is exactly one of the given types. The generic
 * overloads only build the type list for the params version.
 */
using System;
using System.Linq;

namespace ZalneZa.Common.Extenders
{
	public static class ExceptionExtender
	{
		public static bool IsOneOf<TE1, TE2>( this Exception exception )	
			where TE1 : Exception
		  where TE2 : Exception
		{
		    return IsOneOf(exception, typeof(TE1), typeof(TE2));
		}

		public static bool IsOneOf<TE1, TE2, TE3>(this Exception exception)
			where TE1 : Exception
			where TE2 : Exception
			where TE3 : Exception
		{
			return IsOneOf(exception, typeof(TE1), typeof(TE2), typeof(TE3));
		}
		
		public static bool IsOneOf<TE1, TE2, TE3, TE4>(this Exception exception)
			where TE1 : Exception
			where TE2 : Exception
			where TE3 : Exception
			where TE4 : Exception
		{
			return exception.IsOneOf(typeof(TE1), typeof(TE2), typeof(TE3), typeof(TE4));
		}
		
		/// <summary>
		/// Subclasses do not match: an ArgumentNullException checked against ArgumentException
		/// gives false. An empty type list also gives false.
		/// </summary>
		public static bool IsOneOf( this Exception exception, params Type[] exceptions )
		{
		    return exceptions.Any(e => exception.GetType() == e);
		}
	}
}
