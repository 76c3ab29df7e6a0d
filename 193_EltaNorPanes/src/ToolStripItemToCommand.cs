/*
 * Links a tool strip item to a command number. It accepts either of two enum types and stores both
 * as int, so which enum was used is lost after construction.
 */
using System.Windows.Forms;
using QuaneRaControls;

namespace EltaNor.Panes
{
    internal class ToolStripItemToCommand
    {
		#region Private data

		private int _cmd;
		private ToolStripItem _item;
		#endregion

		#region Internal Data
        public ToolStripItemToCommand(ListViewCommands cmdId, ToolStripItem item)
        {
            this._cmd = (int)cmdId;
            this._item = item;
        }
        public ToolStripItemToCommand(CommandIndexes cmdId, ToolStripItem item)
        {
            this._cmd = (int)cmdId;
            this._item = item;
        }
        public ToolStripItem Item
        {
            get { return _item; }
        }
        /// <summary>
        /// Callers comparing this value to an enum must cast it back to the right one themselves.
        /// </summary>
        public int Command
        {
            get { return _cmd; }
        }
		#endregion
    }
}
