using System.Collections;
using System.Windows.Forms;
using QuateTo.Controls;
using AlnoLix.Resource;
using Strings = SolviTix.Reporting.SchedulerAdministration.Resources.Strings;
using QuaneRaControls;
using ZalneZa.Common.UserInterface.Controls;
using SolviTix.Reporting.SchedulerAdministration.Resources;

namespace SolviTix.Reporting.SchedulerAdministration
{
    /// <summary>
    /// Catalogs toolbar.
    /// </summary>
    class CatalogsToolbar : IListViewToolbar, ITreeItemToolbar
    {
        #region Constants

        /// <summary>
        /// Catalog commands.
        /// </summary>
        private enum Command
        {
            /// <summary>
            /// These values (Add = 0, Edit = 1) are the ints the buttons carry and OnCommand casts
            /// back. Reordering the members changes the ids.
            /// </summary>
            Add,
            Edit
        }

        #endregion

        #region Fields

        private System.Collections.Generic.List<ToolStripItem> _toolbarItems;

        private SchedulerAdministrationControl _control;

        #endregion

        #region Methods

        /// <summary>
        /// Initializes a new instance of the <see cref="CatalogsToolbar"/> class. 
        /// </summary>
        /// <param name="control"><see cref="SchedulerAdministrationControl"/> instance.</param>
        public CatalogsToolbar(SchedulerAdministrationControl control)
        {
            _control = control;
        }

        #endregion

        #region IListViewToolbar Members

        public System.Windows.Forms.ImageList ImageList
        {
            get
            {
                return ImageManager.Singleton.ImageList;
            }
        }

        /// <summary>
        /// Gets the enumerator.
        /// </summary>
        /// <returns>Collection enumerator.</returns>
        public IEnumerator GetEnumerator()
        {
            // Built once, on first enumeration. Later enumerations reuse the same buttons, so
            // their enabled state is kept.
            if (_toolbarItems == null)
            {
                ToolbarBuilder toolbarBuilder = new ToolbarBuilder();
                _toolbarItems = toolbarBuilder.CreateContainer();

                toolbarBuilder.AddButton(Command.Add,
                    91,
                        Strings.NewCatalogRegistration);

                // Edit and Remove start disabled until SetButtonsEnabled turns them on.
                toolbarBuilder.AddButton(Command.Edit,
                    121,
                        Strings.EditCatalogRegistration).Enabled = false;

                toolbarBuilder.AddButton(ListViewCommands.DeleteNode,
                    75,
                        Strings.RemoveCatalogRegistration).Enabled = false;
            }

            return _toolbarItems.GetEnumerator();
        }  

        /// <summary>
        /// Invoked when a toolbar command is selected.
        /// </summary>
        /// <param name="itemCmd">Sender command.</param>
        /// <param name="position">The position where the command originated.</param>
        /// <returns>True if command was executed; False otherwise.</returns>
        public bool OnCommand(int itemCmd, int position)
        {
            // Any int casts to Command. Ids that match neither case return false, reporting the
            // command as not executed here.
            switch ((Command)itemCmd)
            {
                case Command.Add:
                    {
                        _control.OnAddToCatalog();
                        return true;
                    }
                case Command.Edit:
                    {
                        _control.OnEditCatalog();
                        return true;
                    }
            }
            return false;
        }

        /// <summary>
        /// Requires GetEnumerator to have run first, or _toolbarItems is null. Indices 1 and 2 are
        /// the Edit and Remove buttons only while those are added second and third.
        /// </summary>
        public void SetButtonsEnabled(bool enabled)
        {
            (_toolbarItems[1] as ToolStripButton).Enabled = enabled;
            (_toolbarItems[2] as ToolStripButton).Enabled = enabled;
        }

        #endregion

        #region ITreeItemToolbar Members

        /// <summary>
        /// Gets a value indicating whether the Commands invoked with ContextMenu created from this 
        /// toolbar are routed to control or node.
        /// </summary>
        public bool RouteCommand
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Sets the control part.
        /// </summary>
        /// <value>Control part.</value>
        public QuaneRaControls.ControlPart ControlPart
        {
            set
            {
                // Nothing to do
            }
        }

        /// <summary>
        /// Sets the nodes.
        /// </summary>
        /// <value>Tree node.</value>
        public ITreeNodeCollection Nodes
        {
            set
            {
                // Nothing to do
            }
        }

        /// <summary>
        /// Sets the column id.
        /// </summary>
        /// <value>Column id.</value>
        public int ColumnID
        {
            set
            {
                // Nothing to do
            }
        }

        #endregion
    }
}
