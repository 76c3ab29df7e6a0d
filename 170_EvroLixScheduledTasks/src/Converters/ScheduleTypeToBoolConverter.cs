/*
 * Binding converter that yields true only for a boxed ScheduleType equal to Export, and false for
 * null, any other ScheduleType value or any other type. Conversion is one-way, and ConvertBack
 * always throws NotSupportedException.
 */
using System;
using System.Windows.Data;
using EvroLix.ScheduledTasks.ScheduledTasksService;
using EvroLix.ScheduledTasks.Common.Helpers;

namespace EvroLix.ScheduledTasks.Converters
{
    public class ScheduleTypeToBoolConverter : IValueConverter
    {
        public ScheduleTypeToBoolConverter()
            : base()
        {
            Log.Info("Entered ScheduleTypeToBoolConverter.ctor");
        }

        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The exact-type check means a value of another enum, or an int with the same number,
            // returns false instead of being cast.
            if (value == null || value.GetType() != typeof(ScheduleType))
            {
                return false;
            }
            ScheduleType result = (ScheduleType)value;
            if (result == ScheduleType.Export)
            {
                return true;
            }
            return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
