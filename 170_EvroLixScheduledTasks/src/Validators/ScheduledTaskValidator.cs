/*
 * Provides the validation rules for scheduled task properties. Each rule is built on
 * ValidatorBase's Required or ValidateRule and takes the property name and message to report. Each
 * rule returns whether its check passed.
 */
using System;
using System.ComponentModel.DataAnnotations;

using EvroLix.ScheduledTasks.ScheduledTasksService;
using EvroLix.ScheduledTasks.Common.Helpers;

namespace EvroLix.ScheduledTasks.Validators
{
    public class ScheduledTaskValidator : ValidatorBase
    {
        public ScheduledTaskValidator()
        {
            Log.Info("Entered ScheduledTaskValidator.ctor");
        }
        /// <summary>
        /// Stops at the first missing value, then needs start strictly earlier than end, so 09:00
        /// to 09:00 fails. The HasValue test in the lambda turns a missing value into false rather
        /// than an exception.
        /// </summary>
        public bool EndTimeMustBeLaterThanStartTime(string propertyName, string message
            , DateTime? startTime
            , DateTime? endTime)
        {
            var isOK = Required(propertyName, message, startTime);
            if (!isOK) return false;
            isOK = Required(propertyName, message, endTime);
            if (!isOK) return false;
            return ValidateRule(propertyName, message, () => { return startTime.HasValue && endTime.HasValue ? startTime.Value < endTime.Value : false; });
        }
        public bool OutputFormatMustNotBeUnknown(string propertyName, string message, ScheduleOutputFormat value)
        {
            return ValidateRule(propertyName, message, () => { return value != ScheduleOutputFormat.Unknown; });
        }
        /// <summary>
        /// Passes for any non-null provider; no provider value is treated as unknown.
        /// </summary>
        public bool AuthenticationTypeMustNotBeUnknown(string propertyName, string message, SsoProvider value)
        {
            return ValidateRule(propertyName, message, () => { return value != null; });
        }
        public bool ValidateType(string propertyName, string message, ScheduleType value)
        {
            return ValidateRule(propertyName, message, () => { return value != ScheduleType.Unknown; });
        }
        /// <summary>
        /// This overload and the LodReportTreeNode one pass for any non-null value.
        /// </summary>
        public bool Required(string propertyName, string message, ReportBook value)
        {
            return ValidateRule(propertyName, message, () => { return value != null; });
        }
        public bool Required(string propertyName, string message, LodReportTreeNode value)
        {
            return ValidateRule(propertyName, message, () => { return value!=null; });
        }
    }
}
