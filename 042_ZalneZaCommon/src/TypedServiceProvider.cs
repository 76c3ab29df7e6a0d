/*
 * Reports a requested service type as unsupported: ThrowServiceNotSupported always throws a
 * CommonException carrying LogId.ServiceNotSupported and the full name of T.
 */
using System;
using ZalneZa.Common.Exceptions;

namespace ZalneZa.Common
{
	public static class TypedServiceProvider
	{
		public static T AssertServiceNotSupported<T>()
			where T : class
		{
			return null;
		}

		public static T ThrowServiceNotSupported<T>(Type type)
			where T : class
		{
			throw new CommonException(type, LogId.ServiceNotSupported, "Service '{0}' is not supported.", typeof (T).FullName);
		}
	}
}
