/*
 * Builds a CommonException for framework configuration problems, always tagging it with
 * ErrorIdentifierList.FrameworkConfigurationError, cast to int. The caller supplies only the type
 * and message, with an optional inner exception and args. Every constructor passes these straight
 * to the base, and the error code never comes from the caller.
 */
using System;
using System.Runtime.Serialization;

namespace ZalneZa.Common.Exceptions
{
	[Serializable]
	public sealed class FrameworkConfigurationException : CommonException
	{
		public FrameworkConfigurationException(Type type, string message)
			: base(type, (int)(ErrorIdentifierList.FrameworkConfigurationError), message)
		{
		}

		public FrameworkConfigurationException(Type type, string message, params object[] args)
			: base(type, (int)ErrorIdentifierList.FrameworkConfigurationError, message, args)
		{
		}

		public FrameworkConfigurationException(Type type, Exception inner, string message)
			: base(type, (int)ErrorIdentifierList.FrameworkConfigurationError, inner, message)
		{
		}

		public FrameworkConfigurationException(Type type, Exception inner, string message, params object[] args)
			: base(type, (int)ErrorIdentifierList.FrameworkConfigurationError, inner, message, args)
		{
		}

		#region serializable support

		/// <summary>
		/// The runtime calls this when a serialized instance is read back. It only hands the stored
		/// info and context to the base, as this class holds no fields of its own.
		/// </summary>
		private FrameworkConfigurationException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		#endregion
	}
}
