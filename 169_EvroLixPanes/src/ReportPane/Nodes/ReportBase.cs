/*
 * Drives one report item as a node in the report pane tree, working on the wrapped IReportBase
 * held in inner. It supplies the node text, tooltip and sort order, and has no children. Each tree
 * operation (add, duplicate, delete, rename, move, copy, cut) pairs a Can check with a Do step,
 * and the Do step checks items out in the repository before changing them. UpdateCommand sets
 * which commands are enabled and ExecuteCommand carries them out. Subclasses add menu entries
 * through three virtual hooks. CreateReport chooses the subclass from the report type.
 */
using System;
using System.Collections.Generic;
using QuateTo.Controls;
using AlnoLix.ObjectModel;
using QuaneRaControls;
using EltaNor.Panes;
using EvroLix.Application;
using EvroLix.Forms;
using EvroLix.Forms.Reporting;
using EltaNor.Common;
using EltaNor.Controls;
using EltaNor.Forms;
using EvroLix.Panes.Resources;
using EltaNor.ObjectModel.bridaLor;
using EltaNor.ObjectModel;
using ReportType = EltaNor.ObjectModel.bridaLor.ReportType;
using RepositoryItemPermission = AlnoLix.ObjectModel.ObjectPermissionAccess;
using IReport = EltaNor.ObjectModel.IReport;

namespace EvroLix.Panes.ReportPane.Nodes
{
	/// <summary>
	/// Base for every report-type node; the concrete class is picked by CreateReport and may be
	/// swapped during a move.
	/// </summary>
	abstract class ReportBase : ReportPaneObject<IReportBase>
	{
		protected ReportBase(IReportBase report) : base(report)
		{
		}

		protected override Enum PaneObjectType
		{
			get { return ReportPaneObjectType.Report; }
		}

		protected override string GetNodeText()
		{
			return inner.LocalizedName;
		}

		protected override string GetNodeTooltip()
		{
			return inner.Description;
		}

		/// <summary>
		/// Reports are leaves, which is why GetChildren can return null.
		/// </summary>
		protected override bool CanHaveChildren()
		{
			return false;
		}

		protected override IEnumerator<ITreeItemData> GetChildren()
		{
			return null;
		}

		/// <summary>
		/// Two reports are ordered by their Position, e.g. positions 2 and 5 give a negative
		/// result, so the report at 2 comes first. Against a folder the result is 1, placing
		/// folders ahead of reports, and any other object compares equal.
		/// </summary>
		protected override int Compare(PaneObject<ReportPaneDocument, ReportPaneCommands> other)
		{
			var report = other as ReportBase;
			if (report != null)
				return inner.Position.CompareTo(report.inner.Position);
			if (other is Folder)
				return 1;

			return 0;
		}

		/// <summary>
		/// Adding from a report node is decided by the parent folder's CanAddReport, so Parent is
		/// expected to be a Folder. No message is shown when it refuses.
		/// </summary>
		protected override bool CanAddNode(ref bool showMessage)
		{
			showMessage = false;
			return (Parent as Folder).CanAddReport();
		}

		/// <summary>
		/// Redirects the new item to this node's parent tree node, so it is created as a sibling of
		/// the report.
		/// </summary>
		protected override bool DoAddNode(ref ITreeItemData data, ref ITreeNodeExt2 parent, ref bool showMessage)
		{
			parent = treeNode.Parent as ITreeNodeExt2;
			return true;
		}

		/// <summary>
		/// A duplicate lands in the same folder, so it is allowed under the same rule as adding a
		/// sibling.
		/// </summary>
		protected override bool CanDuplicateNode(ref bool showMessage)
		{
			return CanAddNode(ref showMessage);
		}

		/// <summary>
		/// Lets the content pane deal with unsaved edits first; if that is declined, the operation
		/// stops without a further message. The parent folder must then be checked out.
		/// </summary>
		protected override bool DoDuplicateNode(ref ITreeItemData data, ref ITreeNodeExt2 parent, ref bool showMessage)
		{
			if (!Document.Panes.ContentPane.CheckForSaving(inner))
			{
				showMessage = false;
				return false;
			}

			if (Document.CheckOut(inner.Parent, false, false, true) != ActionResult.Ok)
				return false;

			// The copy is made by exporting the report to a package and importing that package
			// into the same parent. Success means only that the import returned Ok.
			var importer = new ReportPackageImporter(Document.Session, inner.Parent, null, true);

			return importer.ImportPackage(inner.Export()) == ActionResult.Ok;
		}

		/// <summary>
		/// After Document.CanDelete passes, the user is asked to confirm only when the caller wants
		/// messages. A "no" answer clears showMessage so that the refusal is not reported a second
		/// time.
		/// </summary>
		protected override bool CanDeleteNode(ref bool showMessage)
		{
			if (!Document.CanDelete(inner, null, false))
				return false;

			if (showMessage)
			{
				if (Messages.Question(Resources.Strings.Question_DeleteReport, inner.LocalizedName) != QuestionResult.Yes)
				{
					showMessage = false;
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Deletion re-checks CanDelete with its last argument set to true. It then checks out the
		/// parent folder before the report itself, and stops at the first check-out that does not
		/// return Ok.
		/// </summary>
		protected override bool DoDeleteNode(ref bool recursive)
		{
			if (!Document.CanDelete(inner, null, true))
				return false;

			if (Document.CheckOut(inner.Parent, false, false, false) != ActionResult.Ok)
				return false;

			if (Document.CheckOut(inner, false, false) != ActionResult.Ok)
				return false;

			// Reports have no children, so nothing further is deleted below this node.
			recursive = false;
			return inner.Delete();
		}

		/// <summary>
		/// Inline renaming requires every bit of the Write permission, a report that is not locked,
		/// and a successful check-out, tested in that order.
		/// </summary>
		protected override bool OnNodeEditing()
		{
			if ((inner.Permission & RepositoryItemPermission.Write) != RepositoryItemPermission.Write)
				return false;

			if (inner.CheckStatus == CheckStatus.Locked)
				return false;

			if (Document.CheckOut(inner, true, true) != ActionResult.Ok)
				return false;

			return true;
		}

		/// <summary>
		/// The edited text is accepted as it stands: it becomes the localized name, is saved
		/// through Update, and listeners are notified.
		/// </summary>
		protected override bool OnValidateNodeChange(ref string value)
		{
			inner.LocalizedName = value;
			inner.Update();
			ActiveObjectChanged();
			return true;
		}

		/// <summary>
		/// A move is only allowed onto a folder node, for a writable report that is not locked, and
		/// into a folder that accepts reports.
		/// </summary>
		protected override bool CanMoveNode(IPaneObjectAccessor<ReportPaneCommands> target)
		{
			if ((ReportPaneObjectType) target.Type != ReportPaneObjectType.Folder)
				return false;

			if ((inner.Permission & RepositoryItemPermission.Write) != RepositoryItemPermission.Write)
				return false;

			if (inner.CheckStatus == CheckStatus.Locked)
				return false;

			var folder = target.PaneObject<Folder, ReportPaneDocument>();

			return folder.CanAddReport();
		}

		protected override bool DoMoveNode(IPaneObjectAccessor<ReportPaneCommands> target, int position, ref bool showMessage, out PaneObject<ReportPaneDocument, ReportPaneCommands> newImplementation)
		{
			var folder = target.PaneObject<Folder, ReportPaneDocument>();

			// With showMessage set to true, a failed move is reported to the user.
			// newImplementation stays null unless the report's type changes.
			showMessage = true;
			newImplementation = null;

			// Check if are compatible the operation  
			if (!Document.AreCompatible(inner, folder.InnerObject))
				return false;

			if (Document.CheckOut(folder.InnerObject, false, false, false) != ActionResult.Ok)
				return false;

			if (Document.CheckOut(inner, false, false) != ActionResult.Ok)
				return false;

			// The IReport service is taken before the move, and its RealReport is read afterwards
			// when the folder type changes.
			var service = inner.Service<IReport>();

			// Compares the current parent's folder type with the destination's. A different type
			// means the report may need a different node class.
			var differs = inner.Parent.Type != folder.InnerObject.Type;

			// The tree position counts subfolders first, because folders sort ahead of reports, so
			// they are subtracted to get an index among reports. For example, a drop at position 5
			// in a folder with 3 subfolders moves the report to index 2.
			var pos = position;
			if (folder.InnerObject != null)
			{
				if (folder.InnerObject.Folders != null)
					pos -= folder.InnerObject.Folders.Count;
			}
			
			if (!inner.Move(folder.InnerObject, pos))
				return false;

			// When the type changes, the node rebinds to the real report and builds a replacement
			// node for the caller to use in place of this one.
			if (differs)
			{
				inner = service.RealReport;
				newImplementation = CreateReport(inner);
			}

			return true;
		}
		
		/// <summary>
		/// Any exception from Refresh is ignored. The result only says whether the report still
		/// exists afterwards.
		/// </summary>
		protected override bool OnRefreshNode()
		{
			try
			{
				inner.Refresh();
			}
			catch
			{
			}
			return !inner.IsDeleted;
		}

		protected override bool CanCopy()
		{
			return true;
		}

		/// <summary>
		/// The clipboard holds the same export package that duplication uses, stored under
		/// ReportFormatName.
		/// </summary>
		protected override System.Windows.Forms.IDataObject DoCopy()
		{
			var result = new System.Windows.Forms.DataObject();
			result.SetData(ReportFormatName, inner.Export());
			return result;
		}

		/// <summary>
		/// Cut is allowed exactly when a delete would be allowed, checked without confirmation.
		/// </summary>
		protected override bool CanCut()
		{
			return Document.CanDelete(inner, null, false);
		}

		/// <summary>
		/// Non-designers get no menu at all, including the base Properties entry, because this
		/// returns before the base call. If a subclass adds its own export items, a separator
		/// follows them; otherwise the generic Export item is added. A separator follows the
		/// special commands only when some were added.
		/// </summary>
		protected override void RegisterMenuCommands(EltaNor.Panes.ICommandRegistrator<ReportPaneCommands> register)
		{
			if (!Document.Session.IsDesignerUser)
				return;
			
			register.AddItem(ReportPaneCommands.Open);
			register.AddItem(ReportPaneCommands.Print);
			register.AddSeparator();

			RegisterAddObjectCommands(register);

			register.BeginSubMenu(Resources.Strings.Command_Check);
			register.AddItem(ReportPaneCommands.CheckIn);
			register.AddItem(ReportPaneCommands.CheckOut);
			register.AddItem(ReportPaneCommands.UndoCheckOut);
			register.AddSeparator();
			register.AddItem(ReportPaneCommands.History);
			register.EndSubMenu();

			register.BeginSubMenu(Resources.Strings.Command_ExportImport);
			if (RegisterExportCommands(register))
				register.AddSeparator();
			else
				register.AddItem(ReportPaneCommands.Export);
			register.AddItem(ReportPaneCommands.Import);
			register.EndSubMenu();
			register.AddSeparator();
			if (RegisterSpecialCommands(register))
				register.AddSeparator();
			register.AddItem(ListViewCommands.Delete);
			register.AddItem(ListViewCommands.Refresh);
			register.AddItem(ReportPaneCommands.Duplicate);
			register.AddSeparator();
			register.AddItem(ReportPaneCommands.Rename);
			register.AddItem(ListViewCommands.Edit);
			register.AddSeparator();
			register.AddItem(ReportPaneCommands.Permissions);

			base.RegisterMenuCommands(register);
		}

		/// <summary>
		/// Hook for subclass "New" entries; it adds nothing by default.
		/// </summary>
		protected virtual void RegisterAddObjectCommands(ICommandRegistrator<ReportPaneCommands> register)
		{
		}

		/// <summary>
		/// Returns true when export items were added, so that the caller places a separator instead
		/// of the generic Export item.
		/// </summary>
		protected virtual bool RegisterExportCommands(ICommandRegistrator<ReportPaneCommands> register)
		{
			return false;
		}

		/// <summary>
		/// Returns true when items were added, so that a separator follows them.
		/// </summary>
		protected virtual bool RegisterSpecialCommands(ICommandRegistrator<ReportPaneCommands> register)
		{
			return false;
		}

		protected override void RegisterToolbarCommands(EltaNor.Panes.ICommandRegistrator<ReportPaneCommands> register)
		{
			if (!Document.Session.IsDesignerUser)
				return;

			base.RegisterToolbarCommands(register);
		}

		/// <summary>
		/// Write access means every bit of the Write permission is set. Commands not handled here
		/// fall through to the base class, which enables only Properties and Settings.
		/// </summary>
		protected override bool UpdateCommand(ReportPaneCommands command)
		{
			var hasWritePermissions = (inner.Permission & RepositoryItemPermission.Write) == RepositoryItemPermission.Write;
			var flag = false;
			switch (command)
			{
				case ReportPaneCommands.Print:
					// Style and template reports cannot be printed.
					return (inner.Type == ReportType.Standard ||
						inner.Type == ReportType.Link ||
						inner.Type == ReportType.Snapshot);

				case ReportPaneCommands.Open:
					// Open is enabled only when the catalog setting is
					// OpenOnSelectDisplayOnlyFolder.
					return Document.Session.Connection.Connection.ReportCatalog.RealReporting.Settings.ReportPaneSelectionMode == ContentOpenMode.OpenOnSelectDisplayOnlyFolder;

				case ReportPaneCommands.CheckOut:
					return hasWritePermissions && inner.CheckStatus == CheckStatus.CheckedIn;

				case ReportPaneCommands.CheckIn:
					return hasWritePermissions && inner.CheckStatus == CheckStatus.CheckedOut;

				case ReportPaneCommands.UndoCheckOut:
					return hasWritePermissions && inner.CheckStatus == CheckStatus.CheckedOut;

				case ReportPaneCommands.History:
					return hasWritePermissions && Document.IsHistoryEnabled;

				case ReportPaneCommands.Export:
				case ReportPaneCommands.ExportOther:
				case ReportPaneCommands.ExportWizard:
					return true;

				// The export items for specific formats work only while the panes are in report
				// view.
				case ReportPaneCommands.ExportPdf:
				case ReportPaneCommands.ExportXls:
				case ReportPaneCommands.ExportHtml:
					return Document.Panes.Mode == ViewMode.ReportView;

				// Import requires a checked-out, writable report shown in definition view, and the
				// report must not be a link or a snapshot.
				case ReportPaneCommands.Import:
					return hasWritePermissions && inner.CheckStatus == CheckStatus.CheckedOut && Document.ViewMode == ViewMode.DefinitionView && inner.Type != ReportType.Link && inner.Type != ReportType.Snapshot;

				case ReportPaneCommands.Duplicate:
					// flag is a throwaway for the showMessage argument.
					return CanDuplicateNode(ref flag);

				case ReportPaneCommands.Rename:
					return hasWritePermissions && inner.CheckStatus != CheckStatus.Locked;
	
				case ReportPaneCommands.Permissions:
					// Managing permissions requires the Admin bit and a report that is not locked.
					return (inner.CheckStatus != CheckStatus.Locked) && (inner.Permission & RepositoryItemPermission.Admin) == RepositoryItemPermission.Admin;
			}
			return base.UpdateCommand(command);
		}

		protected override bool ExecuteCommand(ReportPaneCommands command)
		{
			switch (command)
			{
				case ReportPaneCommands.Print:
					Document.Print(inner);
					return true;

				case ReportPaneCommands.Open:
					OpenActiveObject();
					return true;

				case ReportPaneCommands.CheckOut:
					Document.CheckOut(inner, true, true);
					ActiveObjectChanged();
					return true;

				// If this report is open in the content pane, it is saved before check-in so the
				// edits are included, and the pane is switched back to report view afterwards.
				case ReportPaneCommands.CheckIn:
					if (Document.Panes.ContentPane.IsSelected(inner))
						Document.Panes.ContentPane.Save();
					Document.CheckIn(inner, true);
					ActiveObjectChanged();

					if (Document.Panes.ContentPane.IsSelected(inner))
						Document.Panes.Mode = ViewMode.ReportView;
					return true;

				case ReportPaneCommands.UndoCheckOut:
					// The view switch and the refresh happen only when the undo returns Ok.
					if (Document.UndoCheckOut(inner, true) == ActionResult.Ok)
					{
						if (Document.Panes.ContentPane.IsSelected(inner))
							Document.Panes.Mode = ViewMode.ReportView;
						Refresh(true);
						ActiveObjectChanged();
					}
					return true;

				case ReportPaneCommands.Export:
				case ReportPaneCommands.ExportOther:
					Document.Export(inner);
					return true;

				case ReportPaneCommands.ExportPdf:
					Document.ExportWizard(inner, EltaNor.ObjectModel.bridaLor.ScheduleOutputFormat.Pdf);
					return true;
				
				case ReportPaneCommands.ExportXls:
					// A DefaultReportExportType of 0 selects NativeExcel; any other value selects
					// Excel.
					Document.ExportWizard(inner, Document.Session.Connection.Connection.ReportCatalog.RealReporting.Settings.DefaultReportExportType == 0 ? 
						EltaNor.ObjectModel.bridaLor.ScheduleOutputFormat.NativeExcel : EltaNor.ObjectModel.bridaLor.ScheduleOutputFormat.Excel);
					return true;
				
				case ReportPaneCommands.ExportHtml:
					Document.ExportWizard(inner, EltaNor.ObjectModel.bridaLor.ScheduleOutputFormat.Html);
					return true;

				case ReportPaneCommands.ExportWizard:
					// A null format opens the wizard with no format preset.
					Document.ExportWizard(inner, null);
					return true;

				case ReportPaneCommands.Import:
					Document.ImportReport();
					return true;

				// The dialog opens only after a successful check-out. It is seeded with the ID,
				// unique name, localized name and description.
				case ReportPaneCommands.Rename:
					if (Document.CheckOut(inner, true, true) == ActionResult.Ok)
					{
						using (var form = new RenameForm(Document.Session.Connection.Connection))
						{
							form.Id = inner.ID.ToString();
							form.UniqueName = inner.UniqueName;
							if (inner.LocalizedDescription == null)
								inner.Description = inner.Description;
							form.SetLocalizedNameAndDescription(inner.Name, inner.LocalizedDescription);
							if (form.ShowDialog(Document.Session.Application.Context.MainWindow) == System.Windows.Forms.DialogResult.OK)
							{
								var updated = false;
								// The comparison is case-sensitive, so a change in case alone
								// counts as a rename. Update is called once, and only if any field
								// changed.
								if (String.Compare(inner.UniqueName, form.UniqueName, false) != 0)
								{
									inner.UniqueName = form.UniqueName;
									updated = true;
								}
								if (form.UpdateLocalizedName(inner.Name))
									updated = true;
								if (form.UpdateLocalizedDescription(inner.LocalizedDescription))
									updated = true;
								if (updated)
								{
									inner.Update();
									ActiveObjectChanged();
								}
							}
						}
					}
					return true;

				case ReportPaneCommands.History:
					// The node is refreshed after the dialog closes, whatever its result.
					using (var dlg = new ObjectHistoryForm(Document.Session.Application.Context))
					{
						dlg.Initialize(inner);
						dlg.ShowDialog(Document.Session.Application.Context.MainWindow);
						Refresh(true);
					}
					ActiveObjectChanged();
					return true;
	
				case ReportPaneCommands.Permissions:
					using (var form = new ManagePermissionsForm(Document.Session.Connection.Connection, inner))
					{
						// On OK, the parent folder is refreshed before this node.
						if (form.ShowDialog(Document.Session.Application.Context.MainWindow) == System.Windows.Forms.DialogResult.OK)
						{
							inner.Parent.Refresh();
							Refresh(true);
							ActiveObjectChanged();
						}
					}
					return true;

				case ReportPaneCommands.Duplicate:
					InvokeDuplicateOperation();
					return true;
			}
			return base.ExecuteCommand(command);
		}

		/// <summary>
		/// Refreshes the report object.
		/// </summary>
		internal void Refresh()
		{
			// Passes false, while the command handlers above call Refresh(true).
			Refresh(false);
		}

		/// <summary>
		/// Returns an instance of ReportBase corresponding to the specified report. 
		/// </summary>
		internal static ReportBase CreateReport(IReportBase report)
		{
			// Each known ReportType maps to its node class. Any other type yields null, which
			// DoMoveNode would pass on as the replacement node.
			switch (report.Type)
			{
				case ReportType.Standard:
					return new StandardReport(report);

				case ReportType.Style:
					return new StyleReport(report);

				case ReportType.Template:
					return new TemplateReport(report);

				case ReportType.Link:
					return new ReportLink(report);

				case ReportType.Snapshot:
					return new ReportSnapshot(report);
			}
			return null;
		}

		/// <summary>
		/// Gives the default name for a new item by folder type; other folder types give an empty
		/// string.
		/// </summary>
		internal static string GetNewReportName(FolderType type)
		{
			switch (type)
			{
				case FolderType.Report:
					return Resources.Strings.NewReportName;

				case FolderType.Style:
					return Resources.Strings.NewStyleName;

				case FolderType.Template:
					return Resources.Strings.NewTemplateName;
			}
			return "";
		}

		internal static string GetNewReportName(ReportType type, IReportBase report)
		{
			switch (type)
			{
				case ReportType.Standard:
					return Resources.Strings.NewReportName;

				case ReportType.Style:
					return Resources.Strings.NewStyleName;

				case ReportType.Template:
					return Resources.Strings.NewTemplateName;

				// Link and snapshot names embed the source report's localized name, so report must
				// be non-null for those two types.
				case ReportType.Link:
					return String.Format(Resources.Strings.NewLinkName, report.LocalizedName);

				case ReportType.Snapshot:

					return String.Format(Resources.Strings.NewSnapshotName, report.LocalizedName);
			}
			return "";
		}
	}
}
