/*
 * Extends the common validator base with a notification-task check that hands the To, Cc and Bcc
 * recipient fields to a single Required call with one missing-email message, and is itself
 * extended by the export validator.
 */
using EvroLix.ScheduledTasks.Common.Helpers;
using EvroLix.ScheduledTasks.Resources;

namespace EvroLix.ScheduledTasks.Validators
{
    public class ScheduledTaskNotificationValidator : ValidatorBase
    {
        public ScheduledTaskNotificationValidator()
        {
            Log.Info("Entered ScheduledTaskNotificationValidator.ctor");
        }

        public bool EmailToOrEmailCcOrEmailBccMustBeSet(string propertyNameEmailTo, string propertyNameEmailCc, 
                                string propertyNameEmailBcc, string emailTo, string emailCc, string emailBcc)
        {
            // Names and values travel as two parallel arrays, so both must keep the To, Cc, Bcc
            // order for each property name to line up with its value.
            string[] propertyNames = { propertyNameEmailTo, propertyNameEmailCc, propertyNameEmailBcc };
            return Required(propertyNames, ScheduledTasksEditorStrings.VALIDATION_EMAIL_MISSING,
                                                                                new string[] { emailTo, emailCc, emailBcc });
        }

    }
}
