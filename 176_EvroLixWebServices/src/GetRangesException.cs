/*
 * Detail-free exception for ranges that could not be fetched, reporting a localized resource.
 */
namespace EvroLix.WebServices
{
    public class GetRangesException : WSException
    {
        #region Constructors

        public GetRangesException()
            : base()
        {

        }

        #endregion

        #region WSException Members

        public override string Message
        {
            get
            {
                // No argument is supplied, so the resource must contain no format item.
                return (string.Format(Resources.Strings.Ex_CannotGetRangesException));
            }
        }

        #endregion
    }
}
