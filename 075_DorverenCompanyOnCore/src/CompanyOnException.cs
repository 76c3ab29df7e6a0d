/*
 * Exceptions that carry two texts: a developer message passed to the base Exception, and a
 * localized text looked up from the CompanyOn resource file when the exception is built.
 * LocalizedMessage prefers the looked-up text and falls back to Message when that text is null.
 * The two subclasses add no behavior and have no inner-exception constructor.
 */
using System;
using System.ServiceModel;

namespace Dorveren.CompanyOn.Core
{
    public class CompanyOnException : Exception
    {

        String localizedMsg;

        public CompanyOnException(string message, Exception innerException, string resourceKey, params object[] args)
            : base(message, innerException)
        {
            // The lookup runs in the constructor, so resourceKey and args are resolved once, when
            // the exception is created.
            this.localizedMsg = Utilities.GetLocalizedString(resourceKey, Constants.CompanyOnResourceFile, args);
        }

        public CompanyOnException(string message, string resourceKey, params object[] args)
            : base(message)
        {
            this.localizedMsg = Utilities.GetLocalizedString(resourceKey, Constants.CompanyOnResourceFile, args);
        }

        public string LocalizedMessage
        {
            get
            {
                // An empty string is not null, so it is returned instead of falling back to
                // Message.
                if (this.localizedMsg != null)
                {
                    return this.localizedMsg;
                }

                return this.Message;
            }
        }
    }

    public class DeploymentRecordNotFoundException : CompanyOnException
    {
        public DeploymentRecordNotFoundException(string message, string resourceKey, params object[] args) : base(message, resourceKey, args) { }
    }

    public class ViewNotFoundException : CompanyOnException
    {
        public ViewNotFoundException(string message, string resourceKey, params object[] args) : base(message, resourceKey, args) { }
    }

}
