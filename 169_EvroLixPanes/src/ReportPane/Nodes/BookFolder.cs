/*
 * Wraps a book folder as a report-pane tree node. It shows the folder's name and description and a
 * check-status icon, lists subfolders and then books as children, and orders itself among sibling
 * node kinds. Each change (add, delete, rename, move, paste, check-in/out, permissions) first
 * checks permissions and check status, then checks out the underlying object. AddFolder and
 * AddBook set the addInfo field, which CanAddNode and DoAddNode read, only while the base AddChild
 * command runs, and reset it to the default afterwards. BookFolderAddNodeInfo is the immutable
 * carrier of that choice.
 */
namespace EvroLix.Panes.ReportPane.Nodes
{
	using System;
	using System.Collections.Generic;
	using System.Linq;

	using QuateTo.Controls;
	using AlnoLix.ObjectModel;
	using ObjectPermissions = AlnoLix.ObjectModel.ObjectPermissionAccess;
	using QuaneRaControls;
	using EvroLix.Application;
	using EvroLix.Forms;
	using EvroLix.Forms.Reporting;
	using EvroLix.Panes;
	using EvroLix.Panes.Resources;
	using EltaNor.Common;
	using EltaNor.Forms;
	using EltaNor.ObjectModel.bridaLor;
	using EltaNor.Panes;

	using Strings = Resources.Strings;

	internal class BookFolder : ReportPaneObject<IBookFolder>
	{
		/// <summary>
		/// Says what the next add creates. The default (not a folder, no base folder) means a plain
		/// empty book, so adds produce books unless AddFolder or AddBook switches this temporarily.
		/// </summary>
		private BookFolderAddNodeInfo addInfo;

		public BookFolder(IBookFolder folder)
			: base(folder)
		{
			this.addInfo = BookFolderAddNodeInfo.Default;
		}

		protected override Enum PaneObjectType
		{
			get { return ReportPaneObjectType.BookFolder; }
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
		/// Only designer users see check-status icons. Everyone else, and any status other than
		/// checked out or removed, gets the closed-folder icon.
		/// </summary>
		protected override Images GetNodeIcon(IconType icon)
		{
			if (this.Document.Session.IsDesignerUser)
			{
				switch (inner.CheckStatus)
				{
					case CheckStatus.CheckedOut:
						return Images.CheckedOut;

					case CheckStatus.Removed:
						return Images.Removed;

					default:
						break;
				}
			}

			return Images.FolderClosed;
		}

		/// <summary>
		/// Subfolders are yielded before books, and each enumeration wraps every child in a new
		/// node object.
		/// </summary>
		protected override IEnumerator<ITreeItemData> GetChildren()
		{
			foreach (var folder in inner.Folders)
				yield return new BookFolder(folder);

			foreach (var book in inner.Books)
				yield return new Book(book);
		}

		/// <summary>
		/// Two book folders compare by Position, e.g. positions 2 and 5 give a negative result, so
		/// the position-2 folder comes first. Against a Folder this node sorts after it (1), before
		/// Book and ScheduledTasks nodes (-1), and equal to anything else (0).
		/// </summary>
		protected override int Compare(PaneObject<ReportPaneDocument, ReportPaneCommands> other)
		{
			var folder = other as BookFolder;
			if (folder != null)
				return inner.Position.CompareTo(folder.inner.Position);

			if (other is Folder)
				return 1;

			if (other is Book)
				return -1;

			if (other is ScheduledTasks)
				return -1;

			return 0;
		}

		/// <summary>
		/// showMessage is cleared, so a refusal here raises no prompt; which check applies depends
		/// on addInfo.
		/// </summary>
		protected override bool CanAddNode(ref bool showMessage)
		{
			showMessage = false;

			if (!this.addInfo.AddingFolder)
				return this.CanAddBook();

			return this.CanAddFolder();
		}

		/// <summary>
		/// Nothing is created unless this folder can be checked out first.
		/// </summary>
		protected override bool DoAddNode(ref ITreeItemData data, ref ITreeNodeExt2 parent, ref bool showMessage)
		{
			// Take over ownership
			if (this.Document.CheckOut(inner, false, true, false) != ActionResult.Ok)
				return false;

			this.Document.AddNodeAndEdit = true;

			if (this.addInfo.AddingFolder)
			{
				var folder = inner.Folders.Add(Strings.NewBookFolderName);
				data = new BookFolder(folder);
			}
			else
			{
				IBook newBook;
				// Without a base folder, an empty book with the default new-book name is added.
				if (this.addInfo.BaseOnFolder == null)
				{
					newBook = inner.Books.Add(Strings.NewBookName);
				}
				else
				{
					// baseFileName is taken only from the first report of any type, made into a
					// valid file name. Every copied report gets that same file name. Reports of
					// types other than the three below are skipped, and a base folder with no
					// reports yields an empty book.
					string baseFileName = null;

					newBook = inner.Books.Add(Strings.NewBookName);
					foreach (var report in this.addInfo.BaseOnFolder.AllReports)
					{
						if (baseFileName == null)
							baseFileName = FilePathHelper.MakeValidFileName(report.LocalizedName);

						switch (report.Type)
						{
							case ReportType.Report:
								newBook.Reports.Add(report as IReport).ReportFileName = baseFileName;
								break;

							case ReportType.ReportLink:
								newBook.Reports.Add(report as IReportLink).ReportFileName = baseFileName;
								break;

							case ReportType.ReportSnapshot:
								newBook.Reports.Add(report as IReportSnapshot).ReportFileName = baseFileName;
								break;
						}
					}
				}

				data = new Book(newBook);
			}

			return true;
		}

		/// <summary>
		/// Built-in folders are refused without a message. If the document refuses the delete,
		/// showMessage is left as passed in. When showMessage is true the user must answer Yes; any
		/// other answer cancels with no further message.
		/// </summary>
		protected override bool CanDeleteNode(ref bool showMessage)
		{
			if (inner.IsBuiltIn)
			{
				showMessage = false;
				return false;
			}

			if (!this.Document.CanDelete(inner, false))
				return false;

			if (showMessage)
			{
				QuestionResult dr = this.Messages.Question(
					Strings.Question_DeleteBookFolder,
					inner.LocalizedName);

				if (dr != QuestionResult.Yes)
				{
					showMessage = false;
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Repeats the delete check with the second argument true, then checks out the parent and
		/// then this folder. Any failure stops before Delete. recursive is set to true before the
		/// delete result is returned.
		/// </summary>
		protected override bool DoDeleteNode(ref bool recursive)
		{
			if (!this.Document.CanDelete(inner, true))
				return false;

			if (this.Document.CheckOut(inner.Parent, false, false, false) != ActionResult.Ok)
				return false;

			if (this.Document.CheckOut(inner, true, false, false) != ActionResult.Ok)
				return false;

			recursive = true;
			return inner.Delete();
		}

		/// <summary>
		/// Inline rename starts only for a non-built-in, non-removed folder with Modify permission,
		/// and only after a successful check-out.
		/// </summary>
		protected override bool OnNodeEditing()
		{
			if (inner.IsBuiltIn)
				return false;

			if ((inner.Permission & ObjectPermissions.Modify) != ObjectPermissions.Modify)
				return false;

			if (inner.CheckStatus == CheckStatus.Removed)
				return false;

			if (this.Document.CheckOut(inner, false, true, true) != ActionResult.Ok)
				return false;

			return true;
		}

		/// <summary>
		/// The edited text is written to LocalizedName and saved at once; no value is ever rejected
		/// here.
		/// </summary>
		protected override bool OnValidateNodeChange(ref string value)
		{
			inner.LocalizedName = value;
			inner.Update();
			this.ActiveObjectChanged();
			return true;
		}

		/// <summary>
		/// A folder can be moved only under another book folder that accepts new subfolders. This
		/// folder must also be modifiable, not built in and not removed.
		/// </summary>
		protected override bool CanMoveNode(IPaneObjectAccessor<ReportPaneCommands> target)
		{
			if ((ReportPaneObjectType)target.Type != ReportPaneObjectType.BookFolder)
				return false;

			if (inner.IsBuiltIn)
				return false;

			if ((inner.Permission & ObjectPermissions.Modify) != ObjectPermissions.Modify)
				return false;

			if (inner.CheckStatus == CheckStatus.Removed)
				return false;

			var folder = target.PaneObject<BookFolder, ReportPaneDocument>();
			return folder.CanAddFolder();
		}

		/// <summary>
		/// Both the target folder and this folder are checked out before Move. newImplementation
		/// stays null.
		/// </summary>
		protected override bool DoMoveNode(IPaneObjectAccessor<ReportPaneCommands> target, int position, ref bool showMessage, out PaneObject<ReportPaneDocument, ReportPaneCommands> newImplementation)
		{
			var folder = target.PaneObject<BookFolder, ReportPaneDocument>();
			showMessage = true;
			newImplementation = null;

			if (this.Document.CheckOut(folder.inner, false, false, false) != ActionResult.Ok)
				return false;

			if (this.Document.CheckOut(inner, false, false, false) != ActionResult.Ok)
				return false;

			return inner.Move(folder.inner, position);
		}

		/// <summary>
		/// Refresh errors are swallowed; the node survives only if the object is not deleted
		/// afterwards.
		/// </summary>
		protected override bool OnRefreshNode()
		{
			try
			{
				inner.Refresh();
			}
			catch
			{
				// Ignore exception
			}

			return !inner.IsDeleted;
		}

		protected override bool CanCopy()
		{
			return !inner.IsBuiltIn;
		}

		protected override bool CanCut()
		{
			return !inner.IsBuiltIn && this.Document.CanDelete(inner, false);
		}

		/// <summary>
		/// Folder data is accepted if subfolders can be created, and book data if books can be
		/// created. When both formats are present, the folder format decides.
		/// </summary>
		protected override bool CanPaste(System.Windows.Forms.IDataObject data)
		{
			if (inner.CheckStatus == CheckStatus.Removed)
				return false;

			if (data.GetDataPresent(BookFolderFormatName))
				return (inner.Folders.Permission & CollectionPermissionAccess.Create) == CollectionPermissionAccess.Create;

			if (data.GetDataPresent(BookFormatName))
				return (inner.Books.Permission & CollectionPermissionAccess.Create) == CollectionPermissionAccess.Create;

			return false;
		}

		/// <summary>
		/// Copy places only the exported folder package, under the folder format.
		/// </summary>
		protected override System.Windows.Forms.IDataObject DoCopy()
		{
			var data = new System.Windows.Forms.DataObject();
			data.SetData(BookFolderFormatName, inner.Export());
			return data;
		}

		/// <summary>
		/// Check-out happens before the data is read, so empty or missing data fails after checking
		/// out. Folder data is preferred over book data, and both go through the same importer into
		/// this folder. The node refreshes only on a successful import.
		/// </summary>
		protected override bool DoPaste(System.Windows.Forms.IDataObject data)
		{
			if (this.Document.CheckOut(inner, false, false, false) != ActionResult.Ok)
				return false;

			string importedData = null;
			if (data.GetDataPresent(BookFolderFormatName))
				importedData = (string)data.GetData(BookFolderFormatName);
			else if (data.GetDataPresent(BookFormatName))
				importedData = (string)data.GetData(BookFormatName);

			if (string.IsNullOrEmpty(importedData))
				return false;

			PackageImporter<IBookFolder> importer = new BookPackageImporter(this.Document.Session, inner, null, true);
			if (importer.ImportPackage(importedData) == ActionResult.Ok)
			{
				this.Refresh(true);
				return true;
			}

			return false;
		}

		/// <summary>
		/// Non-designer users return before the base call, so they get no menu items from this
		/// override or from the base.
		/// </summary>
		protected override void RegisterMenuCommands(ICommandRegistrator<ReportPaneCommands> register)
		{
			if (!this.Document.Session.IsDesignerUser)
				return;

			register.BeginSubMenu(Strings.Command_New);
			register.AddItem(ReportPaneCommands.AddBook);
			register.AddItem(ReportPaneCommands.AddBookFolder);
			register.EndSubMenu();

			register.BeginSubMenu(Strings.Command_Check);
			register.AddItem(ReportPaneCommands.CheckIn);
			register.AddItem(ReportPaneCommands.CheckOut);
			register.AddItem(ReportPaneCommands.UndoCheckOut);
			register.EndSubMenu();

			register.BeginSubMenu(Strings.Command_ExportImport);
			register.AddItem(ReportPaneCommands.Export);
			register.AddItem(ReportPaneCommands.Import);
			register.EndSubMenu();

			register.AddSeparator();
			register.AddItem(ListViewCommands.Cut);
			register.AddItem(ListViewCommands.Copy);
			register.AddItem(ListViewCommands.Paste);

			register.AddSeparator();
			register.AddItem(ReportPaneCommands.Rename);
			register.AddItem(ListViewCommands.Delete);
			register.AddSeparator();
			register.AddItem(ReportPaneCommands.Permissions);

			base.RegisterMenuCommands(register);
		}

		/// <summary>
		/// As with the menu, non-designer users get no toolbar items, including the base ones.
		/// </summary>
		protected override void RegisterToolbarCommands(ICommandRegistrator<ReportPaneCommands> register)
		{
			if (!this.Document.Session.IsDesignerUser)
				return;

			register.AddItem(ReportPaneCommands.AddBook);
			register.AddItem(ReportPaneCommands.AddBookFolder);
			register.AddSeparator();
			base.RegisterToolbarCommands(register);
		}

		/// <summary>
		/// The check commands test a flag in CheckStatusRecursive rather than the folder's own
		/// status. Import needs Modify plus the right to create both books and folders. Export is
		/// always enabled, and Permissions needs Manage instead of Modify.
		/// </summary>
		protected override bool UpdateCommand(ReportPaneCommands command)
		{
			bool hasPermission = (inner.Permission & ObjectPermissions.Modify) == ObjectPermissions.Modify;

			switch (command)
			{
				case ReportPaneCommands.AddBook:
					return this.CanAddBook();

				case ReportPaneCommands.AddBookFolder:
					return this.CanAddFolder();

				case ReportPaneCommands.CheckOut:
					return hasPermission && ((inner.CheckStatusRecursive & CheckStatus.CheckedIn) == CheckStatus.CheckedIn);

				case ReportPaneCommands.CheckIn:
					return hasPermission && ((inner.CheckStatusRecursive & CheckStatus.CheckedOut) == CheckStatus.CheckedOut);

				case ReportPaneCommands.UndoCheckOut:
					return hasPermission && ((inner.CheckStatusRecursive & CheckStatus.CheckedOut) == CheckStatus.CheckedOut);

				case ReportPaneCommands.Import:
					return hasPermission && this.CanAddBook() && this.CanAddFolder();

				case ReportPaneCommands.Export:
					return true;

				case ReportPaneCommands.Rename:
					return hasPermission && !inner.IsBuiltIn && inner.CheckStatus != CheckStatus.Removed;

				case ReportPaneCommands.Permissions:
					return inner.CheckStatus != CheckStatus.Removed && (inner.Permission & ObjectPermissions.Manage) == ObjectPermissions.Manage;

				default:
					return base.UpdateCommand(command);
			}
		}

		protected override bool ExecuteCommand(ReportPaneCommands command)
		{
			switch (command)
			{
				// Runs AddChild with addInfo at its default, so a plain empty book is created.
				case ReportPaneCommands.AddBook:
					base.ExecuteCommand(ListViewCommands.AddChild);
					return true;

				case ReportPaneCommands.AddBookFolder:
					this.AddFolder();
					return true;

				case ReportPaneCommands.CheckOut:
					this.Document.CheckOut(inner, false, true, true);
					this.ActiveObjectChanged();
					return true;

				case ReportPaneCommands.CheckIn:
					// After a successful check-in, the content pane switches to report view if its
					// open book is now checked in and lies within this folder.
					if (this.Document.CheckIn(inner, true, true) == ActionResult.Ok)
					{
						// Openede Bericht deze in gezameld mode, stel dan de ReportView tab in
						IBook openedBook = this.Document.Panes.ContentPane.OpenedBook;
						if (openedBook != null && openedBook.CheckStatus == CheckStatus.CheckedIn && inner.AllBooks.Contains(openedBook))
							this.Document.Panes.Mode = ViewMode.ReportView;
						this.ActiveObjectChanged();
					}

					return true;

				case ReportPaneCommands.UndoCheckOut:
					// Same report-view switch as for check-in, but the node also refreshes after
					// the undo.
					if (this.Document.UndoCheckOut(inner, true, true) == ActionResult.Ok)
					{
						// Openede Bericht de in gezameld mode terug kan zetten, stel dan de ReportView tab in
						IBook openedBook = this.Document.Panes.ContentPane.OpenedBook;
						if (openedBook != null && openedBook.CheckStatus == CheckStatus.CheckedIn && inner.AllBooks.Contains(openedBook))
							this.Document.Panes.Mode = ViewMode.ReportView;

						this.Refresh(true);
						this.ActiveObjectChanged();
					}

					return true;

				case ReportPaneCommands.Export:
					this.Document.Export(inner);
					return true;

				case ReportPaneCommands.Import:
					if (this.Document.ImportPackage(inner) == ActionResult.Ok)
						this.Refresh(true);

					return true;

				case ReportPaneCommands.Rename:
					// Renaming through the dialog requires a successful check-out; a failed
					// check-out still reports the command as handled.
					if (this.Document.CheckOut(inner, false, true, true) == ActionResult.Ok)
					{
						using (var form = new RenameForm(this.Document.Session.Connection.Connection))
						{
							form.Id = inner.ID.ToString();
							form.UniqueName = inner.UniqueName;

							if (inner.LocalizedDescription == null)
								inner.Description = inner.Description;

							form.SetLocalizedNameAndDescription(inner.Name, inner.LocalizedDescription);

							if (form.ShowDialog(this.Document.Session.Application.Context.MainWindow) == System.Windows.Forms.DialogResult.OK)
							{
								// The object is saved only if something changed: the unique name
								// (compared case-sensitively), the localized name or the localized
								// description.
								bool update = false;
								if (string.Compare(inner.UniqueName, form.UniqueName, false) != 0)
								{
									inner.UniqueName = form.UniqueName;
									update = true;
								}

								if (form.UpdateLocalizedName(inner.Name))
									update = true;

								if (form.UpdateLocalizedDescription(inner.LocalizedDescription))
									update = true;

								if (update)
								{
									inner.Update();
									this.ActiveObjectChanged();
								}
							}
						}
					}

					return true;

				case ReportPaneCommands.Permissions:
					using (ManagePermissionsForm form = new ManagePermissionsForm(this.Document.Session.Connection.Connection, inner))
					{
						// After OK, built-in folders refresh the whole catalog and others refresh
						// their parent. The node is refreshed afterwards.
						if (form.ShowDialog(this.Document.Session.Application.Context.MainWindow) == System.Windows.Forms.DialogResult.OK)
						{
							// Some built in items are not included in parents in the DB
							// so refresh the catalog
							if (inner.IsBuiltIn)
								inner.Catalog.Refresh();
							else
								inner.Parent.Refresh();
							this.Refresh(true);
							this.ActiveObjectChanged();
						}
					}

					return true;

				default:
					return base.ExecuteCommand(command);
			}
		}

		#region Add folder and book

		/// <summary>
		/// Adding a subfolder needs Create on the Folders collection and a folder that is not
		/// removed.
		/// </summary>
		private bool CanAddFolder()
		{
			if ((inner.Folders.Permission & CollectionPermissionAccess.Create) != CollectionPermissionAccess.Create)
				return false;

			if (inner.CheckStatus == CheckStatus.Removed)
				return false;

			return true;
		}

		/// <summary>
		/// The finally block restores the default even if the command throws, so later adds don't
		/// stay in folder mode.
		/// </summary>
		private void AddFolder()
		{
			try
			{
				this.addInfo = new BookFolderAddNodeInfo(true);
				base.ExecuteCommand(ListViewCommands.AddChild);
			}
			finally
			{
				this.addInfo = BookFolderAddNodeInfo.Default;
			}
		}

		/// <summary>
		/// Mirrors CanAddFolder, but checks the Books collection.
		/// </summary>
		internal bool CanAddBook()
		{
			if ((inner.Books.Permission & CollectionPermissionAccess.Create) != CollectionPermissionAccess.Create)
				return false;

			if (inner.CheckStatus == CheckStatus.Removed)
				return false;

			return true;
		}

		/// <summary>
		/// Selects this node first, then adds a book filled with the given folder's reports;
		/// addInfo is reset afterwards even on failure.
		/// </summary>
		internal void AddBook(IFolder folder)
		{
			try
			{
				this.Document.SelectNode(this.treeNode.ID, true, 0);
				this.addInfo = new BookFolderAddNodeInfo(folder);
				base.ExecuteCommand(ListViewCommands.AddChild);
			}
			finally
			{
				this.addInfo = BookFolderAddNodeInfo.Default;
			}
		}

		#endregion Add folder and book
	}

	/// <summary>
	/// Immutable choice for the next add: a folder, or a book optionally based on another folder's
	/// reports.
	/// </summary>
	internal class BookFolderAddNodeInfo
	{
		/// <summary>
		/// A single shared default instance, so every reset assigns the same object.
		/// </summary>
		private static BookFolderAddNodeInfo defaultInfo = new BookFolderAddNodeInfo(false);

		private bool addFolder;
		private IFolder baseOnFolder;

		public BookFolderAddNodeInfo(bool folder)
		{
			this.addFolder = folder;
		}

		/// <summary>
		/// Basing a book on a folder always means adding a book, never a folder.
		/// </summary>
		public BookFolderAddNodeInfo(IFolder folder)
		{
			this.addFolder = false;
			this.baseOnFolder = folder;
		}

		public static BookFolderAddNodeInfo Default
		{
			get { return defaultInfo; }
		}

		public bool AddingFolder
		{
			get { return addFolder; }
		}

		public IFolder BaseOnFolder
		{
			get { return baseOnFolder; }
		}
	}
}
