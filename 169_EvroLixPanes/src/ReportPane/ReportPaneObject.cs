using System.Windows.Forms;
using AlnoLix.ObjectModel;
using QuaneRaControls;
using EltaNor.Common;
using EltaNor.Controls;
using EltaNor.Forms;
using EltaNor.ObjectModel.bridaLor;
using EltaNor.Panes;
using EvroLix.Application;
using EvroLix.Forms;
using EvroLix.Forms.Reporting;
using EvroLix.Panes.Resources;
using EltaNor.ObjectModel;

namespace EvroLix.Panes.ReportPane
{
	/// <summary>
	/// Implementation of the report pane object
	/// </summary>
	abstract class ReportPaneObject<TInner> : PaneObject<ReportPaneDocument, ReportPaneCommands> where TInner : class
	{

		/// <summary>
		/// Report format level id.
		/// </summary>
		public const string ReportFormatName = "AS_REPORT_734C2543-D205-4FAB-82AA-58391E133822";

		/// <summary>
		/// Folder format level id.
		/// </summary>
		public const string FolderFormatName = "AS_FOLDER_31F64139-DFF6-4DFC-967F-1F6A180020C7";

		/// <summary>
		/// Book Folder format level id.
		/// </summary>
		public const string BookFolderFormatName = "AS_BOOKFOLDER_46DA8717-3ABE-4D23-AA8B-366781DD3161";

		/// <summary>
		/// Book format level id.
		/// </summary>
		public const string BookFormatName = "AS_BOOK_70523D72-A3B4-407F-BC1B-34D5858C6497";

		/// <summary>
		/// Scheduled Task format level id.
		/// </summary>
		public const string ScheduledTaskFormatName = "AS_TASK_BE3FEF3D-FB27-4ABA-AAEA-DF8C22C25BCB";

		/// <summary>
		/// Inner object.
		/// </summary>
		protected TInner inner;

		/// <summary>
		/// Creates a new instance.
		/// </summary>
		/// <param name="theInner">Inner object.</param>
		protected ReportPaneObject(TInner theInner)
		{
			inner = theInner;
		}

		/// <summary>
		/// Returns the inner object.
		/// </summary>
		public TInner InnerObject
		{
			get { return inner; }
		}

		/// <summary>
		/// Returns an object that represents the node specific data.
		/// </summary>
		protected override object GetNodeInnerData()
		{
			return inner;
		}

		/// <summary>
		/// Fires on command registration of the menu of a node.
		/// </summary>
		protected override void RegisterMenuCommands(EltaNor.Panes.ICommandRegistrator<ReportPaneCommands> register)
		{
			// Non-designer users get no menu entries from this level at all, so a derived node
			// that calls the base gets nothing added for them.
			if (!Document.Session.IsDesignerUser)
				return;

			register.AddSeparator();
			register.AddItem(ReportPaneCommands.Properties);
		}

		/// <summary>
		/// Fires on command registration of the toolbar of a node.
		/// </summary>
		protected override void RegisterToolbarCommands(EltaNor.Panes.ICommandRegistrator<ReportPaneCommands> register)
		{
			// Non-designer users get no toolbar buttons; the Settings and Properties buttons exist
			// only for designer sessions.
			if (!Document.Session.IsDesignerUser)
				return;

			register.AddItem(ReportPaneCommands.Settings);
			register.AddItem(ListViewCommands.Separator);
			register.AddItem(ReportPaneCommands.Properties);
			register.AddItem(ListViewCommands.Separator);
		}

		/// <summary>
		/// Update a command.
		/// </summary>
		/// <param name="command">Command.</param>
		protected override bool UpdateCommand(ReportPaneCommands command)
		{
			// Properties and Settings are always enabled here; any other command is reported as
			// unavailable unless a derived node handles it first.
			switch (command)
			{
				case ReportPaneCommands.Properties:
					return true;

				case ReportPaneCommands.Settings:
					return true;
			}
			return false;
		}

		/// <summary>
		/// Execute a command.
		/// </summary>
		/// <param name="command">Command.</param>
		protected override bool ExecuteCommand(ReportPaneCommands command)
		{
			// Returns true only for commands this level handles, so the caller can tell whether
			// the command was consumed.
			switch (command)
			{
				case ReportPaneCommands.Properties:
					ShowProperties();
					return true;

				case ReportPaneCommands.Settings:
					ShowSettings();
					return true;
			}
			return false;
		}
	}
}
