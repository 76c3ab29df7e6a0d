/*
 * Defines the serializable SSO exception types, each passing a fixed numeric code and a localized
 * resource message to DWCoreException. The codes run 1100 and 1103 to 1108, one per type. Some
 * types add overloads that carry extra text or a causing exception.
 */
using System;
using System.Security;
using AlnoLix.Resource;

namespace AlnoLix.Tools.SSO.Exceptions
{
	[Serializable]
	public class WrongRepositoryException : DWCoreException
	{
		public WrongRepositoryException(): base(1100, Strings_Exceptions.Exp_WrongRepositoryException){} 
	}

	[Serializable]
	public class MissingPermissionException : DWCoreException
	{
		public MissingPermissionException()
			: base(1103, Strings_Exceptions.Exp_MissingPermissionException) { }
	}

	[Serializable]
	public class NotConnectedException : DWCoreException
	{
		public NotConnectedException()
			: base(1104, Strings_Exceptions.Exp_NotConnectedException) { }
		/// <summary>
		/// Puts the standard message and the extra text on two lines through the "{0}\n{1}" format.
		/// </summary>
		public NotConnectedException(string additionalMessage)
			: base(1104, "{0}\n{1}", Strings_Exceptions.Exp_NotConnectedException, additionalMessage) { }
	}

	[Serializable]
	public class TicketCorruptException : DWCoreException
	{
		public TicketCorruptException()
			: base(1105, Strings_Exceptions.Exp_TicketCorruptException) { }
	}

	[Serializable]
	public class TicketExpiredException : DWCoreException
	{
		public TicketExpiredException()
			: base(1106, Strings_Exceptions.Exp_TicketExpiredException) { }
	}

	[Serializable]
	public class TicketSerializationException : DWCoreException
	{
		public TicketSerializationException()
			: base(1107, Strings_Exceptions.Exp_TicketSerializationException) { }
		/// <summary>
		/// Keeps code 1107 and the standard message, and adds the causing exception as the inner
		/// exception.
		/// </summary>
		public TicketSerializationException(Exception inner)
			: base(1107, inner, Strings_Exceptions.Exp_TicketSerializationException) { }
	}

	[Serializable]
	public class TicketDeserializationException : DWCoreException
	{
		public TicketDeserializationException()
			: base(1108, Strings_Exceptions.Exp_TicketDeserializationException) { }
		/// <summary>
		/// Same as the plain constructor, code 1108, but also stores the exception that stopped
		/// deserialization.
		/// </summary>
		public TicketDeserializationException(Exception inner)
			: base(1108, inner, Strings_Exceptions.Exp_TicketDeserializationException) { }
	}
}
