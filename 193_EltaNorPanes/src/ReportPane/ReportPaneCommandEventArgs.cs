using System;
using System.Windows.Forms;

namespace EltaNor.Panes.ReportPane
{
	/// <summary>
	/// Event argument for report pane commands
	/// </summary>
	public class ReportPaneCommandEventArgs:EventArgs
	{
		private ReportPaneCommands _command;
		private object _currentObject;
		private object _cancel;

		internal ReportPaneCommandEventArgs(ReportPaneCommands command, object currentObject)
		{
			_command = command;
			_currentObject = currentObject;
			// Cancel is typed object, so it starts as a boxed false and callers must cast it back
			// to bool to read it.
			_cancel = false;
		}

		/// <summary>
		/// Current executed command
		/// </summary>
		public ReportPaneCommands Command
		{
			get
			{
				return _command;
			}
		}

		/// <summary>
		/// Current object related to command
		/// </summary>
		public  object CurrentObject
		{
			get
			{
				return _currentObject;
			}
		}

		/// <summary>
		/// Canceles operation
		/// </summary>
		public  object Cancel
		{
			get
			{
				return _cancel;
			}			
			set 
			{
				_cancel = value;
			}
		}
	}
}
