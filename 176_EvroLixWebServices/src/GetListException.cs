/*
 * Detail-free exception for a list that could not be fetched; SelectMemberGetListException uses
 * the same resource, so their messages match.
 */
namespace EvroLix.WebServices
{
    public class GetListException : WSException
    {
        #region Constructors

        public GetListException()
            : base()
        {

        }

        #endregion

        #region WSException Members

        public override string Message
        {
            get
            {
                return (string.Format(Resources.Strings.Ex_CannotGetListException));
            }
        }

        #endregion
    }
}
