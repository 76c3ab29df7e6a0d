/*
 * Exception types for sign-on failures of two provider kinds, one named with SSO and one with Fs,
 * each overriding Message with a localized resource. Both groups cover the same four cases:
 * authentication failure, failed COS connection, a requested repository lacking support, and no
 * repository with support found; one more class covers combining SSO with Windows authentication.
 * Only the two repository-lacking-support classes take a detail, which their Message formats into
 * the resource; the others pass no arguments.
 */
using EvroLix.WebServices;
namespace EvroLix.WebServices
{
    public class DorverenSSOAuthenticationException : WSException
    {
        public DorverenSSOAuthenticationException()
            : base()
        {

        }
        public override string Message
        {
            get
            {
                // string.Format with no arguments still parses the resource, so it must contain no
                // {0} item.
                return (string.Format(Resources.Strings.Ex_DorverenSSOAuthenticationException));
            }
        }
    }

    public class DorverenSSOCannotConnectToCOSException : WSException
    {
        public DorverenSSOCannotConnectToCOSException()
            : base()
        {
        }

        public override string Message
        {
            get
            {
                return (string.Format(Resources.Strings.Ex_DorverenSSOCannotConnectToCOSException));
            }
        }
    }

    /// <summary>
    /// Carries the caller's detail; null is stored as null and formatted as empty text.
    /// </summary>
    public class DesiredRepositoryDoesNotSupportDorverenSSOException : WSException
    {
        private string m_strUserMessage = "";

        public DesiredRepositoryDoesNotSupportDorverenSSOException(string userMessage)
            : base()
        {
            m_strUserMessage = userMessage;
        }
        public override string Message
        {
            get
            {
                return (string.Format(Resources.Strings.Ex_DesiredRepositoryDoesNotSupportDorverenSSOException, m_strUserMessage));
            }
        }
    }

    public class CannotFoundRepositoryWithDorverenSSOSupportException : WSException
    {
        public CannotFoundRepositoryWithDorverenSSOSupportException()
            : base()
        {

        }
        public override string Message
        {
            get
            {
                return (string.Format(Resources.Strings.Ex_CannotFoundRepositoryWithDorverenSSOSupportException));
            }
        }
    }

    /// <summary>
    /// The only class here without an Fs counterpart; like the others it takes no detail.
    /// </summary>
    public class DorverenSSOAndWindowsAuthCannotBeUsedTogetherException : WSException
    {
        public DorverenSSOAndWindowsAuthCannotBeUsedTogetherException()
            : base()
        {

        }
        public override string Message
        {
            get
            {
                return (string.Format(Resources.Strings.Ex_DorverenSSOAndWindowsAuthCannotBeUsedTogetherException));
            }
        }
    }

    /// <summary>
    /// Fs counterpart of the SSO authentication exception, with its own resource.
    /// </summary>
    public class DorverenFsAuthenticationException : WSException
    {
        public DorverenFsAuthenticationException()
            : base()
        {

        }
        public override string Message
        {
            get
            {
                return (string.Format(Resources.Strings.Ex_DorverenFsAuthenticationException));
            }
        }
    }

    public class DorverenFsCannotConnectToCOSException : WSException
    {
        public DorverenFsCannotConnectToCOSException()
            : base()
        {
        }

        public override string Message
        {
            get
            {
                return (string.Format(Resources.Strings.Ex_DorverenFsCannotConnectToCOSException));
            }
        }
    }

    /// <summary>
    /// Same shape as the SSO variant above: the detail is stored unformatted and inserted on each
    /// Message read.
    /// </summary>
    public class DesiredRepositoryDoesNotSupportDorverenFsException : WSException
    {
        private string m_strUserMessage = "";

        public DesiredRepositoryDoesNotSupportDorverenFsException(string userMessage)
            : base()
        {
            m_strUserMessage = userMessage;
        }
        public override string Message
        {
            get
            {
                return (string.Format(Resources.Strings.Ex_DesiredRepositoryDoesNotSupportDorverenFsException, m_strUserMessage));
            }
        }
    }

    /// <summary>
    /// Detail-free counterpart of the SSO class for a missing supporting repository, with its own
    /// resource.
    /// </summary>
    public class CannotFindRepositoryWithDorverenFsSupportException : WSException
    {
        public CannotFindRepositoryWithDorverenFsSupportException()
            : base()
        {

        }
        public override string Message
        {
            get
            {
                return (string.Format(Resources.Strings.Ex_CannotFindRepositoryWithDorverenFsSupportException));
            }
        }
    }
}
