/*
 * Pairs a numeric error code with a message; ToString shows only the message.
 */
namespace EvroLix.ScheduledTasks.Validators
{
    public class ValidationErrorInfo
    {
        public int ErrorCode { get; set; }

        public string ErrorMessage { get; set; }

        public override string ToString()
        {
            return this.ErrorMessage;
        }
    }
}
