using EvroLix.ScheduledTasks.ViewModels;

using Dorveren.Common.Controls.Helpers;

namespace EvroLix.ScheduledTasks.Views
{
    using Dorveren.Common.Controls;

    public partial class Container : ModuleContainer
    {
        /// <summary>
        /// Module container view that applies the current form background colour, hides the footer,
        /// and binds to the given ScheduledTasksViewModel.
        /// </summary>
        public Container(ScheduledTasksViewModel model)
        {
            this.InitializeComponent();

            this.LayoutRoot.Background = ColorHelper.GetCurrentFormBackgroundColor();
            this.footer.Visibility = System.Windows.Visibility.Collapsed;

            this.DataContext = model;
        }
    }
}
