/*
 * Adds an export-task rule to the notification validator it extends: a delivery target is checked
 * through ValidateRule against a condition that accepts only an unset target or the file system.
 */
using EvroLix.ScheduledTasks.Common.Helpers;
using EvroLix.ScheduledTasks.Resources;
using EvroLix.ScheduledTasks.ScheduledTasksService;

namespace EvroLix.ScheduledTasks.Validators
{
    public class ScheduledTaskExportValidator : ScheduledTaskNotificationValidator
    {
        public ScheduledTaskExportValidator()
        {
            Log.Info("Entered ScheduledTaskExportValidator.ctor");
        }

        public bool Required(string propertyName, string message, FileDeliveryTarget value)
        {
            // The condition holds when the target's integer value is 0 (no member chosen) or
            // FileDeliveryTarget.FileSystem; any other target makes it false.
            return ValidateRule(propertyName, message, () => (int)value == 0 ||
                                                value == FileDeliveryTarget.FileSystem);
        }
        
    }

}
