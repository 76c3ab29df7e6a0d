/*
 * Defines the serializable single sign-on exceptions, numbered 1109 to 1118 and all derived from
 * DWCoreException. It also defines ExceptionThrower, which rethrows a caught exception as its own
 * type when that type is on a known list, and otherwise wraps it in UnknownSSOException. Code that
 * catches errors from a sign-on step can pass them to Throw, so that only listed types or the
 * wrapper leave it.
 */
using System;

namespace AlnoLix.Tools.SSO.Exceptions
{
    [Serializable]
    public class UnknownSSOException : DWCoreException
    {
        public UnknownSSOException()
            : base(1109, Resource.Strings_Exceptions.Exp_UnknownSSOException)
        { }

        /// <summary>
        /// Keeps the underlying exception as the inner exception; ExceptionThrower uses this
        /// overload for anything it does not recognise.
        /// </summary>
        public UnknownSSOException(Exception inner)
            : base(1109, inner, Resource.Strings_Exceptions.Exp_UnknownSSOException)
        { }
    }

    [Serializable]
    public class RepositoryNullException : DWCoreException
    {
        public RepositoryNullException()
            : base(1110, Resource.Strings_Exceptions.Exp_RepositoryNullException)
        { }
    }

    [Serializable]
    public class UserNameNullException : DWCoreException
    {
        public UserNameNullException()
            : base(1111, Resource.Strings_Exceptions.Exp_UserNameNullException)
        { }
    }

    [Serializable]
    public class PasswordNullException : DWCoreException
    {
        public PasswordNullException()
            : base(1112, Resource.Strings_Exceptions.Exp_PasswordNullException)
        { }
    }

    [Serializable]
    public class TicketNullException : DWCoreException
    {
        public TicketNullException()
            : base(1113, Resource.Strings_Exceptions.Exp_TicketNullException)
        { }
    }

    [Serializable]
    public class CustomAuthenticationException : DWCoreException
    {
        public CustomAuthenticationException()
            : base(1114, Resource.Strings_Exceptions.Exp_CustomAuthenticationException)
        { }
    }

    [Serializable]
    public class AuthenticationTicketVersionException : DWCoreException
    {
        public AuthenticationTicketVersionException()
            : base(1115, Resource.Strings_Exceptions.Exp_AuthenticationTicketVersionException)
        { }
    }

	[Serializable]
	public class SsoProviderArgumentException : DWCoreException
	{
		public SsoProviderArgumentException()
			: base(1116, Resource.Strings_Exceptions.Exp_SsoProviderArgumentException)
		{ }
	}

	[Serializable]
	public class WrongUsernamePasswordException : DWCoreException
	{
		public WrongUsernamePasswordException()
			: base(1117, Resource.Strings_Exceptions.Exp_WrongUsernamePasswordException)
		{ }

		/// <summary>
		/// This overload keeps the cause of a failed credential check as the inner exception.
		/// </summary>
		public WrongUsernamePasswordException( Exception inner )
			: base( 1117, inner, Resource.Strings_Exceptions.Exp_WrongUsernamePasswordException )
		{ }
	}

    [Serializable]
    public class UnknownCustomAuthenticationException : DWCoreException
	{
		public UnknownCustomAuthenticationException()
			: base(1118, Resource.Strings_Exceptions.Exp_UnknownCustomAuthenticationException)
		{ }
    }

	/// <summary>
	/// Every path through Throw ends in a throw, so a call to it never returns normally.
	/// </summary>
	public class ExceptionThrower
	{
		/// <summary>
		/// The tests run top to bottom and the first match wins, so a type must be listed before
		/// any base type it derives from. DWCoreException is the base of every exception declared
		/// here, so it catches any of them not matched by an earlier test. A null argument matches
		/// no test and falls through to the final wrap.
		/// </summary>
		public static void Throw( Exception ex )
		{
			if (ex is WrongRepositoryException)					throw (WrongRepositoryException)ex;
			if (ex is WrongUsernamePasswordException)			throw (WrongUsernamePasswordException)ex;
			if (ex is NotConnectedException)					throw (NotConnectedException)ex;
			if (ex is TicketCorruptException)					throw (TicketCorruptException)ex;
			if (ex is TicketExpiredException)					throw (TicketExpiredException)ex;
			if (ex is TicketSerializationException)				throw (TicketSerializationException)ex;
			if (ex is TicketDeserializationException)			throw (TicketDeserializationException)ex;
			if (ex is UnknownSSOException)						throw (UnknownSSOException)ex;
			if (ex is MissingPermissionException)				throw (MissingPermissionException)ex;
			if (ex is RepositoryNullException)					throw (RepositoryNullException)ex;
			if (ex is UserNameNullException)					throw (UserNameNullException)ex;
			if (ex is PasswordNullException)					throw (PasswordNullException)ex;
			if (ex is TicketNullException)						throw (TicketNullException)ex;
			if (ex is CustomAuthenticationException)			throw (CustomAuthenticationException)ex;
			if (ex is UnknownCustomAuthenticationException)		throw (UnknownCustomAuthenticationException)ex;
			if (ex is AuthenticationTicketVersionException)     throw (AuthenticationTicketVersionException)ex;
			if (ex is DWCoreMissingRepositoryException)			throw (ex as DWCoreMissingRepositoryException);
			if (ex is DWCoreDatabaseException)					throw (DWCoreDatabaseException)ex;
			if (ex is DWCoreException)							throw (DWCoreException)ex;
			if (ex is SsoProviderArgumentException)				throw (SsoProviderArgumentException)ex;
			// Anything left unmatched becomes an UnknownSSOException (number 1109), with the
			// original kept as the inner exception.
			throw new UnknownSSOException(ex);
		}
	}
}
