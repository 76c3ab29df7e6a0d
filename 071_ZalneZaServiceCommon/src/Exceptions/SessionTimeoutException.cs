using System;
using System.Runtime.Serialization;
using ZalneZa.Common;
using ZalneZa.Common.Exceptions;

namespace ZalneZa.Service.Common.Exceptions
{
	/// <summary>
	/// A call that names a session the service no longer (or not yet) holds.
	/// </summary>
	[Serializable]
	public class SessionTimeoutException : CommonException
	{
		public SessionTimeoutException(Type type, string message, params object[] args)
			: base(type, LogId.Session, message, args)
		{
		}

		protected SessionTimeoutException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
