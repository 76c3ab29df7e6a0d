/*
 * Exception for a general direct-link failure, reporting only a localized resource.
 */
namespace EvroLix.WebServices
{
    public class GeneralDirectLinkException : WSException
    {
        #region WSException Members

        public override string Message
        {
            get
            {
                // No arguments are given, so a {0} in the resource would throw.
                return (string.Format(Resources.Strings.Ex_GeneralDirectlinkException));
            }
        }

        #endregion
    }
}
