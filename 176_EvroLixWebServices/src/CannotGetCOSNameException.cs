/*
 * Detail-free exception for a COS name that could not be obtained; Message is a localized
 * resource.
 */
namespace EvroLix.WebServices
{
    public class CannotGetCOSNameException : WSException
    {
        #region Constructors

        public CannotGetCOSNameException()
            : base()
        {

        }

        #endregion

        #region WSException Members

        public override string Message
        {
            get
            {
                // The resource must hold no format item, as none is supplied.
                return (string.Format(Resources.Strings.Ex_CannotGetCOSNameException));
            }
        }

        #endregion
    }
}
