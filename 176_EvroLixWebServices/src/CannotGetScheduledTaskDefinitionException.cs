/*
 * Detail-free exception for a scheduled task definition that could not be retrieved.
 */
using EvroLix.WebServices;
namespace EvroLix.WebServices
{
    public class CannotGetScheduledTaskDefinitionException : WSException
    {
        #region Constructors

        public CannotGetScheduledTaskDefinitionException()
            : base()
        {

        }

        #endregion

        #region WSException Members

        public override string Message
        {
            get
            {
                // Formatting with no arguments still turns doubled braces in the resource into
                // single ones.
                return (string.Format(Resources.Strings.EX_CANNOT_GET_SCHEDULED_TASK_DEFINITION));
            }
        }

        #endregion
    }
}
