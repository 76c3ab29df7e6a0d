/*
 * Converts a ScheduleType to Visible only when it is Export. A null value, a value of any other
 * type, or any other ScheduleType member gives Collapsed. ConvertBack throws, so bindings that use
 * this converter must be one-way.
 */
using System;
using System.Globalization;
using System.Windows;
using EvroLix.ScheduledTasks.Common.Helpers;
using EvroLix.ScheduledTasks.ScheduledTasksService;

namespace EvroLix.ScheduledTasks.Converters
{
    public class ScheduleTypeExportToVisibilityConverter : System.Windows.Data.IValueConverter
    {
        public ScheduleTypeExportToVisibilityConverter()
        {
            Log.Info("Entered ScheduleTypeExportToVisibilityConverter.ctor");
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The type check is exact, so for example a boxed int equal to Export's value still
            // gives Collapsed.
            if (value == null || value.GetType() != typeof(ScheduleType))
            {
                return Visibility.Collapsed;
            }

            var scheduleTypeVal = (ScheduleType)value;

            if (scheduleTypeVal == ScheduleType.Export)
            {
                return Visibility.Visible;
            }

            return Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
