/*
 * Edits a scheduled task in a WPF user control bound to a ScheduledTasksViewModel. The constructor
 * builds the layout, paints every listed container with one form background brush, then sets the
 * model as DataContext and keeps it for the handlers. Two tree-expansion handlers pass the
 * expanded item's DataContext to the matching view model command and show any exception as an
 * error message.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using Dorveren.Common.Controls;
using Dorveren.Common.Controls.Helpers;

using EvroLix.ScheduledTasks.ViewModels;
using EvroLix.ScheduledTasks.Common.Helpers;

namespace EvroLix.ScheduledTasks.Views
{
    public partial class TaskEditor : UserControl
    {

        #region Private fields

        /// <summary>
        /// The view model of mvvm design pattern
        /// </summary>
        private ScheduledTasksViewModel _viewModel;

        #endregion

        #region Public TaskEditor

        /// <summary>
        /// Initializes a new instance of the <see cref="TaskEditor"/> class.
        /// </summary>
        /// <param name="model">The model.</param>
        public TaskEditor(ScheduledTasksViewModel model)
        {
            Log.Info("Entered TaskEditor.ctor");
            // InitializeComponent must run first because it creates the named containers used
            // below; before it they are null.
            this.InitializeComponent();

            // apply onvision specific backgroundcolor

            SolidColorBrush color = ColorHelper.GetCurrentFormBackgroundColor();
            // The same brush instance is assigned to each container, so all of them share one
            // background.
            GeneralPropertiesContainer.Background = color;
            GeneralContentContainer.Background = color;
            GeneralRunAsUserContainer.Background = color;
            StartTimeContainer.Background = color;
            EndTimeContainer.Background = color;
            RecurrenceTimeIntervalContainer.Background = color;
            RecurrenceDaysContainer.Background = color;
            RecurrenceMonthsContainer.Background = color;
            GroupSendOnContainer.Background = color;
            GroupFileContainer.Background = color;
            GroupDestinationContainer.Background = color;
            GroupEmailOptionsContainer.Background = color;
            GeneralPrinterContainer.Background = color;
            GeneralPrinterRangeContainer.Background = color;
            GeneralPrinterPrintContainer.Background = color;

            // initalize vars
            this.DataContext = model;
            // The expansion handlers below need this field to reach the expand commands and
            // ShowMessage.
            this._viewModel = model;
        }

        #endregion


        #region treeview handling

        private void ddlReport_ContainerExpanded(object sender, RoutedEventArgs e)
        {
            try
            {
                DropDownTreeViewItem item = sender as DropDownTreeViewItem;
                // If sender is not a DropDownTreeViewItem, item is null and reading DataContext
                // throws; the catch shows that as an error message instead of letting it leave the
                // event.
                this._viewModel.ExpandReportTreeCommand.Execute(item.DataContext);
            }
            catch (Exception exc)
            {
                this._viewModel.ShowMessage("Exception", exc.Message, MessageType.Error);
            }
        }

        private void ddlBook_ContainerExpanded(object sender, RoutedEventArgs e)
        {
            try
            {
                DropDownTreeViewItem item = sender as DropDownTreeViewItem;
                // This follows the report handler, but goes to the book expand command.
                this._viewModel.ExpandBookTreeCommand.Execute(item.DataContext);
            }
            catch (Exception exc)
            {
                this._viewModel.ShowMessage("Exception", exc.Message, MessageType.Error);
            }
        }

        #endregion
    }
}
