/*
 * Detail-free exception for a next wizard step that cannot be chosen.
 */
namespace EvroLix.WebServices
{
    public class CannotDefineNextWizardDialogException : WSException
    {
        #region Constructors

        public CannotDefineNextWizardDialogException()
            : base()
        {

        }

        #endregion

        #region WSException Members

        public override string Message
        {
            get
            {
                // Any {0} in the resource would make this call throw, since no arguments are
                // passed.
                return (string.Format(Resources.Strings.Ex_CannotDefineNextUserControl));
            }
        }

        #endregion

    }

}
