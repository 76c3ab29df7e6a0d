using EltaNor.Common;
using EltaNor.ObjectModel.bridaLor;

namespace EvroLix.Forms.ScheduledTaskProperties
{
    /// <summary>
    /// Base page of the scheduled task editor: holds the edited task, which the editor hands to
    /// every page.
    /// </summary>
    class BaseControl : EditorWizardControl
    {
        IScheduledTask _scheduledTask;

        public BaseControl() { }

        protected BaseControl(IApplicationConnection connection) :
            base(connection)
        {
        }

        /// <summary>
        /// Assigning clears the page and its errors first, then stores the task, and loads
        /// content only when the task is not null.
        /// </summary>
        public IScheduledTask ScheduledTask
        {
            get { return _scheduledTask; }
            set { AssignObject(value, o => _scheduledTask = o); }
        }
    }
}
