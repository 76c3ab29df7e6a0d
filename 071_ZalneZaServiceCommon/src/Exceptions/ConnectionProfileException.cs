using System;
using System.Runtime.Serialization;
using ZalneZa.Common;
using ZalneZa.Common.Exceptions;

namespace ZalneZa.Service.Common.Exceptions
{
	/// <summary>
	/// A connection profile, or a file of profiles, that cannot be read, written or used.
	/// </summary>
	[Serializable]
	public class ConnectionProfileException : CommonException
	{
		public ConnectionProfileException(Type type, string message, params object[] args)
			: base(type, LogId.FrameworkProfile, message, args)
		{
		}

		public ConnectionProfileException(Type type, Exception innerException, string message, params object[] args)
			: base(type, LogId.FrameworkProfile, innerException, message, args)
		{
		}

		protected ConnectionProfileException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
