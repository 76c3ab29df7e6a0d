/*
 * Adds a rule that passes when a PaperSource is present. A null value records the message under
 * the property with ERROR_CODE.
 */
using EvroLix.ScheduledTasks.Common.Helpers;
using EvroLix.ScheduledTasks.ScheduledTasksService;
using EvroLix.ScheduledTasks.Resources;

namespace EvroLix.ScheduledTasks.Validators
{
    public class ScheduledTaskPrintValidator : ValidatorBase
    {
        public ScheduledTaskPrintValidator()
        {
            Log.Info("Entered ScheduledTaskPrintValidator.ctor");
        }

        public bool Required(string propertyName, string message, PaperSource value)
        {
            return ValidateRule(propertyName, message, () => value != null);
        }
    }
}
