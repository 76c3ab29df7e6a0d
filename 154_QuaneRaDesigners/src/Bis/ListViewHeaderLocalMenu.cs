using QuateTo.Controls;
using QuaneRaControls;
using System;
using System.Collections;
using System.Windows.Forms;
using System.Collections.Generic;

namespace QuaneRa.Designers.Bis
{
    /// <summary>
    /// List view local menu for column header.
    /// This kind of list view local menus consists only of alignment menu items.
    /// </summary>
    public class ListViewHeaderLocalMenu : IListViewLocalMenu
    {
        #region CControlPartLocalMenu Members

        /// <summary>
        /// Occurs when the menu is shown.
        /// </summary>
        public event EventHandler<EventArgs> Showing;

        /// <summary>
        /// Occurs when the user clicks to a menu item.
        /// </summary>
        public event EventHandler<CommandEventArgs> Clicked;

        /// <summary>
        /// Adds the separator.
        /// </summary>
        public void AddSeparator()
        {
            // Each separator gets its own negative key, starting at SeparatorID and counting down.
            _menuItems.Add(_nextSeparatorId--, _menuBuilder.AddSeparator());
        }

        /// <summary>
        /// Adds the command.
        /// </summary>
        /// <param name="caption">The caption.</param>
        /// <param name="command">The command.</param>
        public void AddCommand(string caption, int command)
        {
            // The command number is the dictionary key; adding the same command twice throws, and
            // it must not match a negative key that separators use.
            _menuItems.Add(command, _menuBuilder.AddItem(caption, command));
        }

        /// <summary>
        /// Enables the command.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <param name="enable">if set to <c>true</c> [enable].</param>
        public void EnableCommand(int command, bool enable)
        {
            // Throws if the command was never added.
            _menuItems[command].Enabled = enable;
        }
        
        /// <summary>
        /// Checks the command.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <param name="check">if set to <c>true</c> [check].</param>
        public void CheckCommand(int command, bool check)
        {
            // Only menu items carry a checked state; for a separator or other item the call has no
            // effect.
            ToolStripMenuItem menuItem = _menuItems[command] as ToolStripMenuItem;
            if (menuItem != null) 
            {
                menuItem.Checked = check;
            }
        }
        /// <summary>
        /// Sets the control part.
        /// </summary>
        /// <value>The control part.</value>
        public ControlPart ControlPart
        {
            set { _controlPart = value; }
        }

        /// <summary>
        /// Sets the nodes.
        /// </summary>
        /// <value>The nodes.</value>
        public ITreeNodeCollection Nodes
        {
            set { _nodeCollection = value; }
        }

        /// <summary>
        /// Gets the menu items.
        /// </summary>
        /// <returns></returns>
        public IEnumerator GetEnumerator()
        {
            // Menu items are offered only for the column header; for any other control part an
            // empty sequence is returned.
            if (_controlPart != ControlPart.Header)
            {
                return new ArrayList().GetEnumerator();
            }

            // Subscribers get the Showing event before the items are enumerated so they can enable
            // or check commands first.
            if (Showing != null)
                Showing(this, EventArgs.Empty);

            // Items come back in the order the dictionary enumerates them.
            return _menuItems.Values.GetEnumerator();
        }

        /// <summary>
        /// Called by <see cref="ListViewLocalMenuManager"/> when a menu item was clicked.
        /// </summary>
        /// <param name="itemCmd">The items command.</param>
        /// <returns>
        /// Always true since the menu item was found by <see cref="ListViewLocalMenuManager"/>
        /// </returns>
        /// <param name="position">The popup position.</param>
        /// <remarks>Since the menu item was found, this method always returns <b>true</b>.
        /// </remarks>
        public bool OnCommand(int itemCmd, int position)
        {
            // The click is forwarded as a command event; true is returned whether or not anyone
            // listens.
            if (Clicked != null)
                Clicked(this, new CommandEventArgs(itemCmd));
            return true;
        }

        /// <summary>
        /// Sets the tree node column identifier.
        /// </summary>
        public int ColumnID 
        {
            set { _columnId = value; }
        }

        /// <summary>
        /// Gets a value indicating whether to support command routing.
        /// </summary>
        /// <value><c>true</c> if support command routing; otherwise, <c>false</c>.</value>
        public bool RouteCommand
        {
            // Commands are handled here and not routed on.
            get { return false; }
        }

        #endregion

        #region Private data

        private const int SeparatorID = -1;
        private int _nextSeparatorId = SeparatorID;
        private readonly Dictionary<int, ToolStripItem> _menuItems = new Dictionary<int, ToolStripItem>();
        private readonly MenuBuilder _menuBuilder;
        private int _columnId;
        private ITreeNodeCollection _nodeCollection;
        private ControlPart _controlPart;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ListViewHeaderLocalMenu"/> class.
        /// </summary>
        /// <exception cref="T:System.OutOfMemoryException">There is insufficient memory to allocate a new object.</exception>
        public ListViewHeaderLocalMenu()
        {
            _menuBuilder = new MenuBuilder();
            // The container must exist before any separator or command is added through the
            // builder.
            _menuBuilder.CreateContainer();
        }

        #endregion
    }
}
