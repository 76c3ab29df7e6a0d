/*
 * Handles a report snapshot node. It works like a link node, with icons by check-out state for
 * designers, snapshot creation, format exports and following the link, and adds a Save Snapshot
 * command. Save Snapshot writes the report context now shown in the content pane into this
 * snapshot. It is only enabled while this snapshot is the item selected in the content pane. All
 * other commands are left to ReportBase.
 */
using QuaneRaControls;
using EltaNor.Panes;
using EltaNor.Common;
using EltaNor.ObjectModel.bridaLor;
using EvroLix.Panes.Resources;
using AlnoLix.ObjectModel;
using RepositoryItemPermission = AlnoLix.ObjectModel.ObjectPermissionAccess;

namespace EvroLix.Panes.ReportPane.Nodes
{
	/// <summary>
	/// Report snapshot node handling inside the reports panel.
	/// </summary>
	sealed class ReportSnapshot : ReportBase
	{
		public ReportSnapshot(IReportBase report) : base(report)
		{
		}

		/// <summary>
		/// Designer users see the icon for the check-out state; other users always see one fixed
		/// icon.
		/// </summary>
		protected override Images GetNodeIcon(IconType icon)
		{
			if (Document.Session.IsDesignerUser)
			{
				switch (inner.CheckStatus)
				{
					case CheckStatus.CheckedOut:
						return Images.ReportSnapshot6Ex;
					case CheckStatus.Locked:
						return Images.ReportSnapshot5Ex;
					default:
						return Images.ReportSnapshot4Ex;
				}
			}
			return Images.ReportSnapshot3Ex;
		}

		protected override void RegisterAddObjectCommands(ICommandRegistrator<ReportPaneCommands> register)
		{
			register.BeginSubMenu(Resources.Strings.Command_New);
			register.AddItem(ReportPaneCommands.AddSnapshot);
			register.EndSubMenu();
		}

		/// <summary>
		/// Returning true makes ReportBase add a separator rather than the generic Export item.
		/// </summary>
		protected override bool RegisterExportCommands(ICommandRegistrator<ReportPaneCommands> register)
		{
			register.AddItem(ReportPaneCommands.ExportPdf);
			register.AddItem(ReportPaneCommands.ExportXls);
			register.AddItem(ReportPaneCommands.ExportHtml);
			register.AddItem(ReportPaneCommands.ExportOther);
			register.AddItem(ReportPaneCommands.ExportWizard);
			return true;
		}

		/// <summary>
		/// Both entries go in the special section, which ReportBase follows with a separator.
		/// </summary>
		protected override bool RegisterSpecialCommands(ICommandRegistrator<ReportPaneCommands> register)
		{
			register.AddItem(ReportPaneCommands.FollowLink);
			register.AddItem(ReportPaneCommands.SaveSnapshot);
			return true;
		}

		protected override bool UpdateCommand(ReportPaneCommands command)
		{
			// Write access means every bit of the Write permission is set.
			var hasWritePermissions = (inner.Permission & RepositoryItemPermission.Write) == RepositoryItemPermission.Write;
			switch (command)
			{
				case ReportPaneCommands.AddSnapshot:
					return (Parent as Folder).CanAddReport();

				case ReportPaneCommands.FollowLink:
					return (inner as IReportLink).Link != null;

				// Saving requires write access, a snapshot that is not locked, and this snapshot
				// being the item selected in the content pane, since the saved data comes from
				// that pane.
				case ReportPaneCommands.SaveSnapshot:
					return hasWritePermissions && inner.CheckStatus != CheckStatus.Locked && Document.Panes.ContentPane.IsSelected(inner);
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
					// Selects the report this snapshot points to.
					Document.Select((inner as IReportSnapshot).Link);
					return true;

				case ReportPaneCommands.SaveSnapshot:
					// Looks up the context for the document's engine context in the spreadsheet's
					// current report. If none is found, nothing is saved, but the command still
					// counts as handled.
					IReportContext context = Document.Panes.ContentPane.Spreadsheet.CurrentReport.FindContext(Document.EngineContext);
					if (context != null)
						(inner as IReportSnapshot).SaveSnapshot(context);
					return true;
			}

			return base.ExecuteCommand(command);
		}
	}
}
