/*
 * Supplies the toolbar for the jobs list, building Refresh, Select All and Kill Jobs buttons on
 * first enumeration and passing each button command to the owning SchedulerAdministrationControl.
 * A select-all flag flips on every SelectAll command before it is forwarded, and the SelectAll
 * setter copies the flag onto the button's checked state. The SelectAll setter and UpdateButtons
 * use buttons that exist only after GetEnumerator has run. Tree-node, column and control-part
 * values are accepted and dropped.
 */
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using QuateTo.Controls;
using AlnoLix.Resource;
using Strings = SolviTix.Reporting.SchedulerAdministration.Resources.Strings;
using QuaneRaControls;
using ZalneZa.Common.UserInterface.Controls;

namespace SolviTix.Reporting.SchedulerAdministration
{
	/// <summary>
	/// Used for Jobs part of panel
	/// </summary>
    class JobsToolbar : IListViewToolbar, ITreeItemToolbar
    {
    	private System.Collections.Generic.List<ToolStripItem> _toolbarItems = null;

        #region Constructors

		public JobsToolbar(SchedulerAdministrationControl control)
        {
			_control = control;
		    selectAll = false;
        }

		#endregion

		#region Properties

		/// <summary>
		/// Image strip to use.
		/// </summary>
		public ImageList ImageList
		{
			get { return ImageManager.Singleton.ImageList; }
		}

		public bool SelectAll
		{
			get { return selectAll; }
			set
			{
				selectAll = value;
				buttonSelectAll.Checked = selectAll;
			}
		}

		#endregion

		#region IListViewToolbar Members

        public System.Collections.IEnumerator GetEnumerator()
        {
			// The items are built once; later calls enumerate the same list.
			if (_toolbarItems == null)
			{
				ToolbarBuilder builder = new ToolbarBuilder();
				_toolbarItems = builder.CreateContainer();

				buttonRefresh = builder.AddButton(JobViewCommand.Refresh, 102, Reporting.SchedulerAdministration.Resources.Strings.Refresh);

                builder.AddSeparator();
                buttonSelectAll = builder.AddButton(JobViewCommand.SelectAll, 68, Resources.Strings.SelectAll, false);
                buttonKill = builder.AddButton(JobViewCommand.KillJobs, 75, Resources.Strings.KillJobs);
            }

			return _toolbarItems.GetEnumerator();
        }


	    private SchedulerAdministrationControl _control;

    	private ToolStripButton buttonRefresh;
    	private ToolStripButton buttonSelectAll;
        private ToolStripButton buttonKill;

    	private bool selectAll;

	    public bool OnCommand(int itemCmd, int position)
		{
            if ((JobViewCommand)itemCmd == JobViewCommand.SelectAll)
            {
                // The toggle comes first, so SelectAll already holds the new value while
                // OnJobsCommand runs; only the field changes here, not the button's Checked state.
                selectAll = !selectAll;
            }

			// Every command, SelectAll included, goes to the control, and its result is returned
			// unchanged.
			return _control.OnJobsCommand((JobViewCommand)itemCmd);
		}

		public bool RouteCommand
		{
			get { return false; }
		}

		#endregion

		#region ICommandTarget Members

		public ControlPart ControlPart
		{
			set {  }
		}

		#endregion

		#region ITreeItemToolbar Members

		public ITreeNodeCollection Nodes
		{
			set {  }
		}

		public int ColumnID
		{
			set {  }
		}

		#endregion

        /// <summary>
        /// Select All is not touched here; it stays as built.
        /// </summary>
        internal void UpdateButtons(bool enableRefresh, bool enableKill)
        {
            buttonRefresh.Enabled = enableRefresh;
            buttonKill.Enabled = enableKill;
        }
	}
}
