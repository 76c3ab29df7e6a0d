/*
 * Validates a comma-separated list of days of the month. Each entry must parse as an integer from
 * 1 to 31. The result is recorded through the message-returning ValidateRule overload, which
 * replaces every error stored for the property. For example, "1,15,31" passes, "1,,5" passes
 * because empty entries are dropped, and "0", "32" or "x" fail with a message naming that entry.
 */
using EvroLix.ScheduledTasks.Common.Helpers;
using EvroLix.ScheduledTasks.Resources;
using System;

namespace EvroLix.ScheduledTasks.Validators
{
    public class ScheduledTaskCronDefinitionValidator : ValidatorBase
    {
        public ScheduledTaskCronDefinitionValidator()
        {
            Log.Info("Entered ScheduledTaskCronDefinitionValidator.ctor");
        }

        public bool ValidateDaysPerMonth(string propertyName, string value)
        {
            return ValidateRule(propertyName, 
                delegate(out string message)
                    {
                        // This general format message is used for null or empty input and for
                        // input made only of commas. Entry-specific failures overwrite it.
                        message = ScheduledTasksEditorStrings.VALIDATION_DAYSOFMONTH_WRONG_FORMAT;
                        if (string.IsNullOrEmpty(value))
                        {
                            return false;
                        }
                        
                        var values = value.Split(new [] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                        // Input such as ",,," splits into no entries and fails here.
                        if (values.Length == 0)
                        {
                            return false;
                        }

                        foreach (var indValue in values)
                        {
                            int val;
                            // int.TryParse with default settings accepts surrounding whitespace,
                            // so "1, 2" passes.
                            if (!int.TryParse(indValue, out val))
                            {
                                message = string.Format(ScheduledTasksEditorStrings.VALIDATION_DAYS_PER_MONTH, indValue);
                                return false;
                            }

                            if (val <= 0 || val > 31)
                            {
                                message = string.Format(ScheduledTasksEditorStrings.VALIDATION_DAYS_PER_MONTH, indValue);
                                return false;
                            }
                        }

                        return true;
                    });
        }
    }
}
