/*
 * Gives two ways to handle an unsupported service lookup: one returns null as T, and the other
 * throws a CommonException with ServiceNotSupported that names T's full type name.
 */
using System;
using System.ServiceModel;

using ZalneZa.Common.Exceptions;

#pragma warning disable 1591

namespace ZalneZa.Common
{
	public static class TypedServiceProvider
	{
		public static T AssertServiceNotSupported<T>(Type type)
			where T : class
		{
			return null;
		}

		public static T ThrowServiceNotSupported<T>(Type type)
			where T : class
		{
			throw new CommonException(type, CommonExceptionArguments.ServiceNotSupported, "Service '{0}' is not supported.", typeof(T).FullName);
		}
	}
}
#pragma warning restore 1591
