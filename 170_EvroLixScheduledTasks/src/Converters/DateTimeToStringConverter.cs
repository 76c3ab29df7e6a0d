/*
 * Turns a DateTime into display text for bindings. DateTime.MaxValue maps to the "never" text.
 * DateTime.MinValue maps to "never" or "indeterminate", depending on whether a converter parameter
 * is given. Converting back always throws.
 */
using System;
using System.Windows.Data;
using System.Globalization;
using EvroLix.ScheduledTasks.Resources;

namespace EvroLix.ScheduledTasks.Converters
{
    public class DateTimeToStringConverter : IValueConverter
    {
        public DateTimeToStringConverter()
        {
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any value that is not a DateTime throws NotSupportedException, and a null value
            // throws NullReferenceException at GetType.
            if (value.GetType() != typeof(DateTime))
            {
                throw new NotSupportedException();
            }

            var date = (DateTime)value;

            if (date == DateTime.MaxValue)
            {
                return ScheduledTasksEditorStrings.DATETIME_NEVER;
            }

            if (date == DateTime.MinValue)
            {
                // Any non-null parameter selects "never" for MinValue, whatever its value.
                if (parameter != null)
                {
                    return ScheduledTasksEditorStrings.DATETIME_NEVER;
                }
                return ScheduledTasksEditorStrings.DATETIME_INDETERMINATE;
            }

            try
            {
                // This uses the current thread culture, and the culture argument is not used. If
                // formatting throws, the indeterminate text is returned instead.
                return date.ToString();
            }
            catch
            {
            }
            return ScheduledTasksEditorStrings.DATETIME_INDETERMINATE;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

}
