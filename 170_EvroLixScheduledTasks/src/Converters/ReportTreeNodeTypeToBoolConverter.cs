/*
 * Converts a report-tree node type to a bool for one-way bindings: report and link nodes yield
 * true, and every other node type yields false.
 */
using System;
using System.Windows.Data;
using System.Windows;
using EvroLix.ScheduledTasks.Common.Helpers;
using EvroLix.ScheduledTasks.ScheduledTasksService;

namespace EvroLix.ScheduledTasks.Converters
{
	public class ReportTreeNodeTypeToBoolConverter : IValueConverter
	{
        public ReportTreeNodeTypeToBoolConverter()
		{
            Log.Info("Entered ReportTreeNodeTypeToBoolConverter.ctor");
		}

		#region IValueConverter Members

		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
            // A null value or any other type throws ArgumentException rather than returning a
            // default.
            if (!(value is LodReportTreeNode.NodeType))
				throw new ArgumentException("ReportTreeNodeTypeToBoolConverter: Input has to be of type: 'LodReportTreeNode.NodeType'.");

            LodReportTreeNode.NodeType nodeType = (LodReportTreeNode.NodeType) value;

		    switch (nodeType)
		    {
                case LodReportTreeNode.NodeType.Report:
                case LodReportTreeNode.NodeType.Link:
                    return true;
                default:
                    return false;
		    }
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// Conversion back from bool is unsupported, so bindings must be one-way.
			throw new NotSupportedException();
		}
		#endregion
	}
}
