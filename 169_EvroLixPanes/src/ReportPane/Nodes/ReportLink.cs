/*
 * Handles a report link node. Designer users see an icon that reflects the link's check-out state.
 * The node adds menu entries for creating a snapshot, for exporting to specific formats and for
 * following the link, and it enables and runs those commands itself. All other commands are left
 * to ReportBase.
 */
using QuaneRaControls;
using EltaNor.Common;
using EltaNor.Panes;
using EltaNor.ObjectModel.bridaLor;
using EvroLix.Panes.Resources;
using AlnoLix.ObjectModel;

namespace EvroLix.Panes.ReportPane.Nodes
{
	/// <summary>
	/// Report link node handling inside the reports panel.
	/// </summary>
	sealed class ReportLink : ReportBase
	{
		public ReportLink(IReportBase report) : base(report)
		{
		}

		/// <summary>
		/// Designers see the icon for the check-out state (checked out, locked or otherwise); other
		/// users always see one fixed icon.
		/// </summary>
		protected override Images GetNodeIcon(IconType icon)
		{
			if (Document.Session.IsDesignerUser)
			{
				switch (inner.CheckStatus)
				{
					case CheckStatus.CheckedOut:
						return Images.ReportLink5Ex;
					case CheckStatus.Locked:
						return Images.ReportLink6Ex;
					default:
						return Images.ReportLink4Ex;
				}
			}
			return Images.ReportLink3Ex;
		}

		protected override void RegisterAddObjectCommands(ICommandRegistrator<ReportPaneCommands> register)
		{
			// Fills the "New" submenu that ReportBase places after Open and Print.
			register.BeginSubMenu(Resources.Strings.Command_New);
			register.AddItem(ReportPaneCommands.AddSnapshot);
			register.EndSubMenu();
		}

		protected override bool RegisterExportCommands(ICommandRegistrator<ReportPaneCommands> register)
		{
			register.AddItem(ReportPaneCommands.ExportPdf);
			register.AddItem(ReportPaneCommands.ExportXls);
			register.AddItem(ReportPaneCommands.ExportHtml);
			register.AddItem(ReportPaneCommands.ExportOther);
			register.AddItem(ReportPaneCommands.ExportWizard);
			// Returning true makes ReportBase add a separator rather than the generic Export item.
			return true;
		}

		protected override bool RegisterSpecialCommands(ICommandRegistrator<ReportPaneCommands> register)
		{
			register.AddItem(ReportPaneCommands.FollowLink);
			return true;
		}

		protected override bool UpdateCommand(ReportPaneCommands command)
		{
			switch (command)
			{
				case ReportPaneCommands.AddSnapshot:
					// A snapshot is created in the same folder, so the folder must accept reports.
					return (Parent as Folder).CanAddReport();

				case ReportPaneCommands.FollowLink:
					// Following is only possible when the link has a target.
					return (inner as IReportLink).Link != null;
			}
			return base.UpdateCommand(command);
		}

		protected override bool ExecuteCommand(ReportPaneCommands command)
		{
			switch (command)
			{
				case ReportPaneCommands.AddSnapshot:
					(Parent as Folder).AddReportSnapshot(inner as IReportLink);
					return true;

				case ReportPaneCommands.FollowLink:
					// Selects the linked target in the document.
					Document.Select((inner as IReportLink).Link);
					return true;
			}
			return base.ExecuteCommand(command);
		}
	}
}
