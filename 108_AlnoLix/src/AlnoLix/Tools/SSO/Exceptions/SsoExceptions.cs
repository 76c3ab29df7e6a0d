using System;
using System.Data.SqlClient;
using AlnoLix.Resource;

namespace AlnoLix.Tools.SSO.Exceptions
{
    /// <summary>
    /// Exception if no User Name are send to SSO.
    /// </summary>
    [Serializable]
    public class UserNameNullException : DWCoreException
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public UserNameNullException() : base(1111, AlnoLix.Resource.Strings_Exceptions.Exp_UserNameNullException) { }
    }

    /// <summary>
    /// Exception if no Password are send to SSO.
    /// </summary>
    [Serializable]
    public class PasswordNullException : DWCoreException
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public PasswordNullException() : base(1112, AlnoLix.Resource.Strings_Exceptions.Exp_PasswordNullException) { }
    }

    /// <summary>
    /// Exception if no Ticket are send to SSO.
    /// </summary>
    [Serializable]
    public class TicketNullException : DWCoreException
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public TicketNullException() : base(1113, AlnoLix.Resource.Strings_Exceptions.Exp_TicketNullException) { }
    }

    /// <summary>
    /// Exception if custom authentication throws a known exception.
    /// </summary>
    [Serializable]
    public class CustomAuthenticationException : DWCoreException
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public CustomAuthenticationException() : base(1114, AlnoLix.Resource.Strings_Exceptions.Exp_CustomAuthenticationException) { }
    }

    /// <summary>
    /// Exception if the ticket version is not usable by this server.
    /// </summary>
    [Serializable]
    public class AuthenticationTicketVersionException : DWCoreException
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public AuthenticationTicketVersionException() : base(1115, AlnoLix.Resource.Strings_Exceptions.Exp_AuthenticationTicketVersionException) { }
    }

    /// <summary>
    /// Exception if SSO DAO got wrong information about delegate.
    /// </summary>
    [Serializable]
    public class SsoProviderArgumentException : DWCoreException
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public SsoProviderArgumentException() : base(1116, AlnoLix.Resource.Strings_Exceptions.Exp_SsoProviderArgumentException) { }
    }

    /// <summary>
    /// Exception when user have tried to login using false username and/or password..
    /// </summary>
    [Serializable]
    public class WrongUsernamePasswordException : DWCoreException
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public WrongUsernamePasswordException() : base(1117, AlnoLix.Resource.Strings_Exceptions.Exp_WrongUsernamePasswordException) { }
        /// <summary>
        /// Default constructor.
        /// </summary>
        public WrongUsernamePasswordException(Exception inner) : base(1117, inner, AlnoLix.Resource.Strings_Exceptions.Exp_WrongUsernamePasswordException) { }
    }

    /// <summary>
    /// Exception if custom authentication throws unknown exception.
    /// </summary>
    [Serializable]
    public class UnknownCustomAuthenticationException : DWCoreException
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public UnknownCustomAuthenticationException() : base(1118, AlnoLix.Resource.Strings_Exceptions.Exp_UnknownCustomAuthenticationException) { }
    }

    /// <summary>
    /// Turns any exception into one the SSO callers know: recognized types are rethrown as they
    /// are, and anything else is wrapped.
    /// </summary>
    public class ExceptionThrower
    {        
        public static void Throw(Exception ex)
        {
            // Order matters: a base type tested before a derived one would catch it first.
            // Everything deriving from DWCoreException stops at that check, so the
            // SsoProviderArgumentException test after it is never reached. Rethrowing the same
            // instance with throw resets its stack trace to this method.
            if (ex is WrongRepositoryException)
                throw (WrongRepositoryException)ex;
            else if (ex is WrongUsernamePasswordException)
                throw (WrongUsernamePasswordException)ex;
            else if (ex is NotConnectedException)
                throw (NotConnectedException)ex;
            else if (ex is TicketCorruptException)
                throw (TicketCorruptException)ex;
            else if (ex is TicketExpiredException)
                throw (TicketExpiredException)ex;
            else if (ex is TicketSerializationException)
                throw (TicketSerializationException)ex;
            else if (ex is TicketDeserializationException)
                throw (TicketDeserializationException)ex;
            else if (ex is UnknownSSOException)
                throw (UnknownSSOException)ex;
            else if (ex is MissingPermissionException)
                throw (MissingPermissionException)ex;
            else if (ex is RepositoryNullException)
                throw (RepositoryNullException)ex;
            else if (ex is UserNameNullException)
                throw (UserNameNullException)ex;
            else if (ex is PasswordNullException)
                throw (PasswordNullException)ex;
            else if (ex is TicketNullException)
                throw (TicketNullException)ex;
            else if (ex is CustomAuthenticationException)
                throw (CustomAuthenticationException)ex;
            else if (ex is UnknownCustomAuthenticationException)
                throw (UnknownCustomAuthenticationException)ex;
            else if (ex is AuthenticationTicketVersionException)
                throw (AuthenticationTicketVersionException)ex;
            else if (ex is DWCoreMissingRepositoryException)
                throw ex as DWCoreMissingRepositoryException;
            else if (ex is DWCoreDatabaseException)
                throw (DWCoreDatabaseException)ex;
            else if (ex is DWCoreException)
                throw (DWCoreException)ex;
            else if (ex is SsoProviderArgumentException)
                throw (SsoProviderArgumentException)ex;

            // Only exceptions that match none of the checks above reach here; the original is kept
            // as the inner exception of UnknownSSOException.
            throw new UnknownSSOException(ex);
        }
    }
}
