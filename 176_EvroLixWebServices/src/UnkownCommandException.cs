/*
 * Detail-free exception for a command that is not known, reporting a localized resource.
 */
namespace EvroLix.WebServices
{
    public class UnkownCommandException : WSException
    {
        #region Constructors

        public UnkownCommandException()
            : base()
        {

        }

        #endregion

        #region WSException Members

        public override string Message
        {
            get
            {
                // No arguments are passed, so the resource must hold no format item.
                return (string.Format(Resources.Strings.ERROR_UNKOWN_COMMAND));
            }
        }

        #endregion
    }
}
