/*
 * Wraps a framework configuration failure in a CommonException whose error identifier is fixed to
 * ErrorIdentifierList.FrameworkConfigurationError, cast to int. The four public constructors
 * differ only in whether an inner exception and args are supplied. Each one forwards the caller's
 * type and message unchanged, so no caller can attach a different code.
 */
using System;
using System.Runtime.Serialization;

namespace ZalneZa.Common.Exceptions
{
	[Serializable]
	public sealed class FrameworkCommunicationException : CommonException
	{
		public FrameworkCommunicationException(Type type, string message)
			: base(type, (int)(ErrorIdentifierList.FrameworkCommunicationError), message)
		{
		}

		public FrameworkCommunicationException(Type type, string message, params object[] args)
			: base(type, (int)ErrorIdentifierList.FrameworkCommunicationError, message, args)
		{
		}

		public FrameworkCommunicationException(Type type, Exception inner, string message)
			: base(type, (int)ErrorIdentifierList.FrameworkCommunicationError, inner, message)
		{
		}

		public FrameworkCommunicationException(Type type, Exception inner, string message, params object[] args)
			: base(type, (int)ErrorIdentifierList.FrameworkCommunicationError, inner, message, args)
		{
		}

		#region serializable support

		/// <summary>
		/// Private is enough in a sealed class, because deserialization reaches this constructor
		/// through reflection rather than through a call in code.
		/// </summary>
		private FrameworkCommunicationException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		#endregion
	}
}
