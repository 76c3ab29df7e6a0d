/*
 * Detail-free exception whose Message uses the same resource as GetListException, so both show
 * identical text.
 */
namespace EvroLix.WebServices
{
    public class SelectMemberGetListException : WSException
    {
        #region Constructors

        public SelectMemberGetListException()
            : base()
        {

        }

        #endregion

        #region WSException Members

        public override string Message
        {
            get
            {
                // A {0} in that resource would throw here.
                return (string.Format(Resources.Strings.Ex_CannotGetListException));
            }
        }

        #endregion
    }
}
