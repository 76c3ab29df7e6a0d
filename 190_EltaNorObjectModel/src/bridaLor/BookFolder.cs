/*
 * Represents a folder in a tree of report books and exposes it as IBookFolder on top of the
 * ReportingBookFolder record it inherits. Name and description live in project shared strings, and
 * status, check-out and saving go through DWCoreObjectUpdater. Each operation that changes data
 * opens a transaction on Root() with a preclaim list of object type names. It either commits or
 * rolls back, and some paths also turn AutoCheckIn off and back on in a finally block. Recursive
 * operations walk Folders and Books. Export writes the subtree through a BookPackageManager, and
 * Import resolves name clashes, creates or reuses folders and books, and records ID mappings.
 */
using QuateTo.Tools.Xml;
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.Linq;

using QuateTo.ObjectModel;
using QuateTo.Tools;
using AlnoLix.ObjectModel;
using AlnoLix.Tree;
using EltaNor.Common;

namespace EltaNor.ObjectModel.bridaLor
{
	internal class BookFolder : ReportingBookFolder, IBookFolder, IExport
	{
		/// <summary>
		/// Cached identifier for the unique name; the StringID getter rebuilds it whenever the
		/// cached Name no longer equals base.Name, so renaming never leaves a stale identifier.
		/// </summary>
		StringID stringID;
		/// <summary>
		/// Lazily built permission set; null means not computed yet, and RefreshInternal and
		/// PermissionsChanged reset it to null so the next Permission read asks again.
		/// </summary>
		ObjectPermissionAccess? _permissions = null;

		public BookFolder(DataCollectionBase parent, bool readOnly)
			: base(parent, readOnly)
		{ }

		#region properties

		public string UniqueName
		{
			get { return base.Name; }
			set
			{
				// value is passed by reference to MaxValues.EnsureStringMaxLength with a limit of
				// 50 before it is stored as the base name.
				MaxValues.EnsureStringMaxLength(ref value, 50, null);

				base.Name = value;
			}
		}
		public StringID StringID
		{
			get
			{
				if ((stringID == null) || (stringID.Name != base.Name))
				{
					stringID = new StringID(StringIDType.BookFolderUniqueName, base.Name);
				}
				return stringID;
			}
		}
		/// <summary>
		/// Null when the shared string is missing or is not an IString; LocalizedName falls back to
		/// the subsystem placeholder in that case.
		/// </summary>
		public IString Name
		{
			get { return ProjectNameSharedString as IString; }
		}
		public string LocalizedName
		{
			get
			{
				if (Name == null)
					return ReportingSubSystem.NameForObjectWithMissingName;

				return Name.LocalizedText;
			}

			set
			{
				Name.LocalizedText = value;
			}
		}
		public string Description
		{
			get
			{
				// Prefers the localized shared-string text and uses the plain base description
				// only when no description shared string exists.
				if (LocalizedDescription == null)
				{
					return base.Description;
				}
				return LocalizedDescription.LocalizedText;
			}

			set
			{
				// The helper gets a callback that stores the created or found shared string in
				// ProjectDescSharedString, so LocalizedDescription sees it afterwards.
				ObjectHelper.SetOrCreateDescription(Catalog.Parent, this, value, (ProjectSharedString d) => { ProjectDescSharedString = d; }, true);
			}
		}
		public IString LocalizedDescription
		{
			get { return ProjectDescSharedString as IString; }
		}
		/// <summary>
		/// True for a user folder whose parent is built-in, that is the top user folder directly
		/// below a built-in folder; built-in folders themselves are never root folders.
		/// </summary>
		public bool IsRootFolder
		{
			get
			{
				return !IsBuiltIn
					&& (ReportingParentBookFolder as BookFolder).IsBuiltIn;
			}
		}
		public bool IsBuiltIn
		{
			// A folder counts as built-in exactly when it has no parent ID.
			get { return IDReportingParentBookFolder == Guid.Empty; }
		}
		/// <summary>
		/// Backed by ChildOrder; the setter is private and used only by Move and ImportInternal,
		/// which compute fractional positions.
		/// </summary>
		public float Position
		{
			get { return (float)ChildOrder; }
			private set
			{
				ChildOrder = value;
			}
		}
		public BookFolderType Type
		{
			get { return ReportingBookFolderTypeEnum.ReportingValue(); }
		}
		public IBookFolder Parent
		{
			get { return ReportingParentBookFolder as IBookFolder; }
		}
		public IBookFolder RootFolder
		{
			get
			{
				// Built-in folders have no root folder; otherwise the loop climbs parents until
				// one reports IsRootFolder, giving null if the chain ends first.
				if (IsBuiltIn)
					return null;

				IBookFolder folder = this;

				while ((folder != null) && (!folder.IsRootFolder))
				{
					folder = folder.Parent;
				}

				return folder;
			}
		}
		public IReportCatalog Catalog
		{
			get { return (Reporting as Internal.ReportingEx).RealReporting; }
		}

		public ObjectPermissionAccess Permission
		{
			get
			{
				// Starts from Read and adds one flag per granted inherited permission; for example
				// Edit granted and Delete and Administer denied gives Read | Modify.
				if (_permissions == null)
				{
					_permissions = ObjectPermissionAccess.Read;

					if (GetInheritedPermission(PermissionID.ObjectPermission.Edit))
						_permissions |= ObjectPermissionAccess.Modify;

					if (GetInheritedPermission(PermissionID.ObjectPermission.Delete))
						_permissions |= ObjectPermissionAccess.Delete;

					if (GetInheritedPermission(PermissionID.ObjectPermission.Administer))
						_permissions |= ObjectPermissionAccess.Administer;
				}
				return _permissions.Value;
			}
		}

		public ObjectPermissionAccess PermissionRecursive
		{
			get
			{
				// Starts with all three change flags, no Read, and ANDs in each descendant, so a
				// flag survives only if every sub-folder subtree and every direct book has it. The
				// folder's own Permission is not part of the result: an empty folder yields all
				// three.
				ObjectPermissionAccess ret = ObjectPermissionAccess.Administer | ObjectPermissionAccess.Modify | ObjectPermissionAccess.Delete;

				foreach (BookFolder subFolder in Folders)
				{
					ret &= subFolder.PermissionRecursive;
				}

				foreach (Book book in Books)
				{
					ret &= book.Permission;
				}

				return ret;
			}
		}
		public CheckStatus CheckStatus
		{
			get { return DWCoreObjectUpdater.GetCheckStatus(this); }
		}
		public CheckStatus CheckStatusRecursive
		{
			get
			{
				// Flags are ORed, so the result shows whether any object in the subtree has a
				// given status; CheckOut and CheckInInternal test single bits of it.
				CheckStatus ret = CheckStatus;

				foreach (BookFolder subFolder in Folders)
				{
					ret |= subFolder.CheckStatusRecursive;
				}

				foreach (Book book in Books)
				{
					ret |= book.CheckStatus;
				}
				return ret;
			}
		}
		public string CheckedOutBy
		{
			get { return DWCoreObjectUpdater.GetCheckOutBy(this); }
		}
		public bool HasNewParent
		{
			get
			{
				// Only ancestors are checked, not this folder; true as soon as one is LocalNew.
				BookFolder parent = this.Parent as BookFolder;
				while (parent != null)
				{
					if (parent.ObjectStatus == ObjectDatabaseStatus.LocalNew)
						return true;

					parent = parent.Parent as BookFolder;
				}
				return false;
			}
		}
		public bool ContainsNewObjects
		{
			get
			{
				// True if this folder, any folder below it at any depth, or any of its direct
				// books is LocalNew; Book's own children are not examined here.
				if (ObjectStatus == ObjectDatabaseStatus.LocalNew)
				{
					return true;
				}

				foreach (BookFolder subFolder in Folders)
				{
					if (subFolder.ContainsNewObjects)
						return true;
				}

				foreach (Book book in Books)
				{
					if (book.ObjectStatus == ObjectDatabaseStatus.LocalNew)
						return true;
				}

				return false;
			}
		}
		public bool IsDeleted
		{
			get { return (DWCoreObjectUpdater.IsDeleted(this)); }
		}
		public bool IsNew
		{
			get { return DWCoreObjectUpdater.IsNew(this, true); }
		}
		public IBookFolders Folders
		{
			get { return (ReportingBookFolders as IBookFolders); }
		}
		public IBooks Books
		{
			get { return (ReportingBooks as IBooks); }
		}
		public IEnumerable<IBook> AllBooks
		{
			get
			{
				// Lazy depth-first walk that yields the books of sub-folders before this folder's
				// own books.
				foreach (BookFolder subFolder in Folders)
				{
					foreach (Book book in subFolder.AllBooks)
					{
						yield return book;
					}
				}

				foreach (Book book in Books)
				{
					yield return book;
				}
			}
		}
		public IEnumerable<IBookFolder> AllFolders
		{
			get
			{

				// Post-order: each sub-folder's descendants come before the sub-folder itself, and
				// this folder is not yielded.
				foreach (BookFolder subFolder in Folders)
				{
					foreach (IBookFolder folder in subFolder.AllFolders)
					{
						yield return folder;
					}
					yield return subFolder;
				}
			}
		}

		#endregion

		#region methods

		public IBook FindBook(Guid id)
		{
			// Own books are searched first, then sub-folders depth-first in collection order; the
			// first match wins and null means no match anywhere below.
			IBook book = Books[id];

			if (book == null)
			{
				foreach (BookFolder folder in Folders)
				{
					book = folder.FindBook(id);
					if (book != null)
					{
						break;
					}
				}
			}
			return book;
		}

		public IBook FindBook(string uniqueName)
		{
			// Same search order as the Guid overload, keyed by unique name.
			IBook book = Books[uniqueName];

			if (book == null)
			{
				foreach (BookFolder folder in Folders)
				{
					book = folder.FindBook(uniqueName);
					if (book != null)
					{
						break;
					}
				}
			}
			return book;
		}

		public bool Refresh()
		{
			// Reloads the data before raising Refreshed; the result is always true.
			RefreshInternal();

			if (Refreshed != null)
				Refreshed(this, EventArgs.Empty);

			return true;
		}
		public bool Update()
		{
			try
			{
				// PreclaimList claims folder and shared-string tables only, since a non-recursive
				// update touches just this folder and its strings.
				Root().BeginTransaction(PreclaimList);

				DWCoreObjectUpdater.AutoCheckIn = false;

				// Strings are saved before the folder; Updated is raised inside the transaction,
				// so an exception from a handler rolls everything back.
				Name.Update();

				if (LocalizedDescription != null)
					LocalizedDescription.Update();

				UpdateInternal();

				if (Updated != null)
					Updated(this, EventArgs.Empty);

				Root().CommitTransaction();
			}
			catch
			{
				Root().RollbackTransaction();
				throw;
			}
			finally
			{
				DWCoreObjectUpdater.AutoCheckIn = true;
			}

			return true;
		}
		public bool Delete()
		{
			List<IString> sharedStrings = new List<IString>();

			// Runs before DeleteRecursive, with null folder and book lists so only shared strings
			// are gathered; with reason Delete every visited folder's name and description are
			// included, not only those checked out.
			CollectCheckInOutObjects(Catalog as ReportCatalog, true, CollectObjectsReason.Delete
				, null, null, sharedStrings);

			// Root and parent are captured before deletion so the refresh after commit can still
			// reach them.
			Root root = Root();
			BookFolder parent = Parent as BookFolder;
			try
			{
				root.BeginTransaction(PreclaimListRecursive);

				DeleteRecursive(true);

				DWCoreObjectUpdater.AutoCheckIn = false;

				foreach (IString sharedString in sharedStrings)
				{
					sharedString.Delete();
				}

				root.CommitTransaction();

				// We can't do this within a transaction because the trash can will be reloaded behind our back
				if (parent != null)
					parent.Folders.Refresh();
				else
					Catalog.BookFolders.Refresh();
			}
			catch
			{
				root.RollbackTransaction();
				throw;
			}
			finally
			{
				DWCoreObjectUpdater.AutoCheckIn = true;
			}

			// Raised only after commit and refresh have succeeded.
			if (Deleted != null)
				Deleted(this, EventArgs.Empty);

			return true;
		}
		public bool Move(IBookFolder newParent, int position)
		{
			// A null target or a built-in folder is refused with false instead of an exception.
			if (newParent == null)
				return false;

			if (IsBuiltIn)
				return false;

			DWCoreObjectUpdater.AutoCheckIn = false;
			try
			{
				IBookFolder oldParent = null;

				if (Parent != newParent)
				{
					// Nesting depth is checked before the parent is reassigned; oldParent stays
					// null when the parent is unchanged so only a real move refreshes both lists.
					ObjectHelper.CheckNestingLevel(newParent, this, false);

					oldParent = Parent;
					ReportingParentBookFolder = newParent as BookFolder;
				}

				// Parent here already refers to the new parent, so position indexes into the
				// target's siblings ordered by Position.
				IEnumerable<IBookFolder> folders = (Parent as BookFolder).FoldersByPosition;
				IBookFolder other = folders.ElementAtOrDefault(position);
				float newPosition;

				// Inserting before the element at position gives the midpoint of its neighbours.
				// For example, position 0 before 4.0 gives 2.0, and position 2 between 3.0 and 5.0
				// gives 4.0. Past the end, the value is the last position plus 1, or 1.0 when the
				// list is empty.
				if (other != null)
				{
					if (position == 0)
					{
						newPosition = other.Position / 2.0f;
					}
					else
					{
						IBookFolder other2 = folders.ElementAt(position - 1);
						newPosition = other2.Position + (other.Position - other2.Position) / 2.0f;
					}
				}
				else
				{
					newPosition = folders.Count() > 0 ? folders.Last().Position + 1.0f : 1.0f;
				}

				Position = newPosition;

				// Only the folder record is saved; no transaction is opened here, unlike Update.
				UpdateInternal();

				if (oldParent != null)
				{
					oldParent.Folders.Refresh();
					Parent.Folders.Refresh();
				}
			}
			catch
			{
				// On failure the folder is reloaded before the exception is rethrown.
				RefreshInternal();
				throw;
			}
			finally
			{
				DWCoreObjectUpdater.AutoCheckIn = true;
			}

			return true;
		}

		public string Export()
		{
			return Export(null);
		}
		public string Export(Predicate<ILocalizableRepositoryObject> exportObject)
		{
			// Order matters: register the root, begin, write the subtree, end, then read the
			// builder's result string.
			BookPackageManager manager = new BookPackageManager(Catalog.Parent);

			manager.AddForExport(this);
			manager.BeginExport();

			ExportInternal(manager);

			manager.EndExport();

			return manager.Builder.Result;
		}

		public IEnumerable<ILocalizableRepositoryObject> Import(string xml)
		{
			return Import(xml, null, null);
		}
		public IEnumerable<ILocalizableRepositoryObject> Import(string xml, IImportCallback callback, ImportOptions options)
		{
			// Options that are not reporting options are replaced by defaults rather than
			// rejected.
			ReportingImportOptions reportingOptions = options as ReportingImportOptions;
			if (reportingOptions == null)
				reportingOptions = new ReportingImportOptions();

			IEnumerable<ILocalizableRepositoryObject> ret = null;

			BookPackageManager manager = null;
			try
			{
				DWCoreObjectUpdater.AutoCheckIn = false;

				manager = new BookPackageManager(Catalog.Parent, xml, callback, reportingOptions);

				if (!manager.BeginImport())
					return null;

				// The package content decides the path: a book package imports one book into this
				// folder, and a folder package imports a folder subtree. Any other content leaves
				// ret null, so EndImport is told the import failed.
				if (manager.Content == ContentType.Book)
				{
					if (!ImportBook(manager, manager.PopNextManifestDescriptor<BookPackageManager.BookDescriptor>()))
						return null;

					ret = manager.ImportedObjects.OfType<ILocalizableRepositoryObject>();
				}
				else if (manager.Content == ContentType.BookFolder)
				{
					// With IgnoreRootObject the package's root folder merges into this folder; its
					// name, description and position are overwritten only when OverwriteRootObject
					// is set, and only this folder is returned.
					if (reportingOptions.IgnoreRootObject)
					{
						if (!ImportInternal(manager, manager.PopNextManifestDescriptor<BookPackageManager.BookFolderDescriptor>(), !reportingOptions.OverwriteRootObject))
							return null;

						ret = new List<ILocalizableRepositoryObject>() { this };
					}
					else
					{
						if (!ImportFolder(manager, manager.PopNextManifestDescriptor<BookPackageManager.BookFolderDescriptor>()))
							return null;

						ret = manager.ImportedObjects.OfType<ILocalizableRepositoryObject>();
					}
				}
			}
			finally
			{
				// EndImport always runs and receives whether the import succeeded; if it reports
				// failure the result becomes null even after a successful import.
				if ((manager != null) && !manager.EndImport(ret != null))
					ret = null;

				DWCoreObjectUpdater.AutoCheckIn = true;
			}
			return ret;
		}

		public bool CanCheckOut(CheckOutFlag flag)
		{
			switch (flag)
			{
				case CheckOutFlag.Self:
					// Self needs both the folder and its name string free of other users'
					// check-outs.
					return !IsCheckedOutByOtherPerson && !ProjectNameSharedString.IsCheckedOutByOtherPerson;
				case CheckOutFlag.Parent:
					// A folder without a parent passes the Parent check.
					return (Parent == null) || Parent.CanCheckOut(CheckOutFlag.Self);
				case CheckOutFlag.SelfAndParent:
					return CanCheckOut(CheckOutFlag.Self)
						&& ((Parent == null) || Parent.CanCheckOut(CheckOutFlag.Self));
				case CheckOutFlag.Children:
				case CheckOutFlag.SelfAndChildren:
					// Children and SelfAndChildren both require every sub-folder subtree to pass
					// SelfAndChildren and no direct book to be checked out by someone else; only
					// SelfAndChildren also tests this folder.
					foreach (BookFolder folder in Folders)
					{
						if (!folder.CanCheckOut(CheckOutFlag.SelfAndChildren))
							return false;
					}
					foreach (Book book in Books)
					{
						if (book.CheckStatus == CheckStatus.CheckedOutByOther)
							return false;
					}
					if (flag == CheckOutFlag.Children)
						return true;
					return CanCheckOut(CheckOutFlag.Self);
				default:
					return false;
			}
		}
		public bool CheckOut()
		{
			return CheckOut(false);
		}
		public bool CheckOut(bool recursive)
		{
			try
			{
				// One transaction covers the whole subtree, so any child that fails rolls back
				// check-outs already done by siblings.
				Root().BeginTransaction(recursive ? PreclaimListRecursive : PreclaimList);
				if (recursive)
				{
					foreach (BookFolder folder in Folders)
					{
						if (!folder.CheckOut(true))
						{
							Root().RollbackTransaction();
							return false;
						}
					}
					foreach (Book book in Books)
					{
						if (!book.CheckOut())
						{
							Root().RollbackTransaction();
							return false;
						}
					}
				}
				CheckOutInternal();
				// After a recursive check-out, any CheckedIn bit left in the subtree counts as
				// failure and undoes everything.
				if (recursive && (CheckStatusRecursive & CheckStatus.CheckedIn) == CheckStatus.CheckedIn)
				{
					Root().RollbackTransaction();
					return false;
				}
				// Shared strings are checked out last, after the folder record.
				Name.CheckOut();
				if (LocalizedDescription != null)
					LocalizedDescription.CheckOut();
				Root().CommitTransaction();
			}
			catch
			{
				Root().RollbackTransaction();
				throw;
			}
			return true;
		}
		public bool CheckIn()
		{
			return CheckIn(false, null);
		}
		public bool CheckIn(bool recursive)
		{
			return CheckIn(recursive, null);
		}
		public bool CheckIn(string comment)
		{
			return CheckIn(false, comment);
		}
		public bool CheckIn(bool recursive, string historyComment)
		{
			try
			{
				Root().BeginTransaction(recursive ? PreclaimListRecursive : PreclaimList);
				// A false result from the internal step, for example objects still checked out by
				// me, rolls the transaction back and returns false.
				if (!CheckInInternal(Catalog as ReportCatalog, recursive, historyComment))
				{
					Root().RollbackTransaction();
					return false;
				}
				Root().CommitTransaction();
			}
			catch
			{
				Root().RollbackTransaction();
				throw;
			}
			return true;
		}
		public bool UndoCheckOut()
		{
			return UndoCheckOut(false);
		}
		public bool UndoCheckOut(bool recursive)
		{
			// Captured before the undo, because afterwards the folder may no longer be known to
			// the database.
			BookFolder parent = Parent as BookFolder;
			try
			{
				Root().BeginTransaction(recursive ? PreclaimListRecursive : PreclaimList);
				if (!UndoCheckOutInternal(Catalog as ReportCatalog, recursive))
				{
					Root().RollbackTransaction();
					return false;
				}
				Root().CommitTransaction();
			}
			catch
			{
				Root().RollbackTransaction();
				throw;
			}

			// If the folder is still known after the undo it is reloaded with its child
			// collections. Otherwise the parent's folder list is refreshed, or the catalog's
			// top-level list when there is no parent.
			if (ObjectStatus != ObjectDatabaseStatus.DatabaseUnknown)
			{
				RefreshInternal();
				ReportingBookFolders.Refresh(true);
				ReportingBooks.Refresh(true);
			}
			else
			{
				// We can't do this within a transaction because the trash can will be reloaded behind our back
				if(parent != null)
					parent.Folders.Refresh();
				else
					Catalog.BookFolders.Refresh();
			}

			return true;
		}
		public T Service<T>() where T : class
		{
			// Service lookup is keyed on the ReportingBookFolder base type.
			return this.StandardServices<T>(typeof(ReportingBookFolder));
		}

		#endregion

		#region events

		public event EventHandler<EventArgs> Refreshed;
		public event EventHandler<EventArgs> Updated;
		public event EventHandler<EventArgs> Deleted;

		#endregion

		#region internal

		/// <summary>
		/// Clears only the cached permissions; the next Permission read queries them again.
		/// </summary>
		public void PermissionsChanged()
		{
			_permissions = null;
		}

		public void RefreshInternal()
		{
			Refresh(true);

			Name.Refresh();

			if (LocalizedDescription != null)
				LocalizedDescription.Refresh();

			// Permissions are cleared last so they are recomputed against the reloaded state.
			_permissions = null;
		}
		public void UpdateInternal()
		{
			DWCoreObjectUpdater.Update(this);
		}
		public void CheckOutInternal()
		{
			DWCoreObjectUpdater.CheckOut(this);
		}
		public bool CheckInInternal(ReportCatalog catalog, bool recursive, string comment)
		{
			List<BookFolder> bookFolders = new List<BookFolder>();
			List<Book> books = new List<Book>();
			List<IString> sharedStrings = new List<IString>();

			// Status is read before any check-in so the branch below reflects the state on entry.
			CheckStatus checkStatus = CheckStatus;

			CollectCheckInOutObjects(catalog, recursive, CollectObjectsReason.CheckIn, bookFolders, books, sharedStrings);

			if (recursive)
			{
				// If this folder is checked out by me, one recursive check-in starts here.
				// Otherwise each topmost folder or book checked out by me, as gathered by
				// CollectCheckInOutObjects, is checked in on its own.
				if (checkStatus == CheckStatus.CheckedOutByMe)
				{
					DWCoreObjectUpdater.CheckInRecursive(this, comment);
				}
				else
				{
					foreach (BookFolder folder in bookFolders)
					{
						DWCoreObjectUpdater.CheckInRecursive(folder, comment);
					}
					foreach (Book book in books)
					{
						DWCoreObjectUpdater.CheckInRecursive(book, comment);
					}
				}

				// Anything still checked out by me after the recursive step makes the call fail,
				// and the caller rolls back.
				if ((CheckStatusRecursive & CheckStatus.CheckedOutByMe) == CheckStatus.CheckedOutByMe)
					return false;
			}
			else
			{
				DWCoreObjectUpdater.CheckIn(this, comment);
			}

			// Shared strings are checked in after the folder and book records.
			foreach (IString sharedString in sharedStrings)
			{
				sharedString.CheckIn();
			}

			return true;
		}
		public bool UndoCheckOutInternal(ReportCatalog catalog, bool recursive)
		{
			List<BookFolder> bookFolders = new List<BookFolder>();
			List<Book> books = new List<Book>();
			List<IString> sharedStrings = new List<IString>();

			CollectCheckInOutObjects(catalog, recursive, CollectObjectsReason.UndoCheckOut, bookFolders, books, sharedStrings);

			if (recursive)
			{
				// Same split as CheckInInternal: a single recursive undo from here when this
				// folder is checked out by me, otherwise one undo per collected topmost object.
				if (CheckStatus == CheckStatus.CheckedOutByMe)
				{
					DWCoreObjectUpdater.UndoCheckOutRecursive(this);
				}
				else
				{
					foreach (BookFolder folder in bookFolders)
					{
						DWCoreObjectUpdater.UndoCheckOutRecursive(folder);
					}
					foreach (Book book in books)
					{
						DWCoreObjectUpdater.UndoCheckOutRecursive(book);
					}
				}

				if ((CheckStatusRecursive & CheckStatus.CheckedOutByMe) == CheckStatus.CheckedOutByMe)
					return false;
			}
			else
			{
				DWCoreObjectUpdater.UndoCheckOut(this);
			}

			foreach (IString sharedString in sharedStrings)
			{
				sharedString.UndoCheckOut();
			}

			return true;
		}
		#endregion

		#region IBookFolder Members

		public IEnumerable<IBookFolder> FoldersByPosition
		{
			get
			{
				// OrderBy is deferred, so each enumeration sorts the current Folders again by
				// Position.
				return Folders.OrderBy(folder => folder, Comparers.BookFolderPositionComparer);
			}
		}

		public IEnumerable<IBook> BooksByPosition
		{
			get
			{
				return Books.OrderBy(book => book, Comparers.BookPositionComparer);
			}
		}

		#endregion

		public override string ToString()
		{
			return LocalizedName;
		}

		public override bool Equals(object obj)
		{
			return DWCoreObjectUpdater.Equals(this, obj);
		}
		/// <summary>
		/// Hashing uses ID only, while equality is decided by DWCoreObjectUpdater.
		/// </summary>
		public override int GetHashCode()
		{
			return ID.GetHashCode();
		}

		public void ExportInternal(BookPackageManager manager)
		{
			// Writes a BookFolder element with ID and UniqueName attributes, name and description,
			// Position, then nested Folders and Books sections that recurse through the same
			// methods, for example BookFolder, Folders, BookFolder, and so on.
			manager.Builder.BeginElement("BookFolder", "ID", ID);
			manager.Builder.AddAttribute("UniqueName", UniqueName);

			ObjectHelper.ExportNameAndDescription(manager, this, true);

			manager.Builder.AddElement("Position", Position);

			manager.Builder.BeginElement("Folders");
			foreach (BookFolder folder in Folders)
			{
				folder.ExportInternal(manager);
			}
			manager.Builder.EndElement();

			manager.Builder.BeginElement("Books");

			foreach (Book book in Books)
			{
				book.ExportInternal(manager);
			}

			manager.Builder.EndElement();

			manager.Builder.EndElement();
		}
		public bool ImportInternal(PackageManager manager, BookPackageManager.BookFolderDescriptor info, bool ignoreMe)
		{
			bool selectedElement = false;

			Guid bookFolderId;
			string uniqueName;

			// The loader may already be on the BookFolder element; only when this method selects
			// it does it unselect it at the end.
			if (string.Compare(manager.Loader.NodeName, "BookFolder") != 0)
			{
				if (!manager.Loader.SelectElement("BookFolder"))
					return false;

				selectedElement = true;
			}

			if (!manager.Loader.ReadAttribute<Guid>("ID", out bookFolderId))
				return false;

			if (!manager.Loader.ReadAttribute<string>("UniqueName", out uniqueName))
				return false;

			Guid nameId = Guid.Empty;
			Guid descriptionId = Guid.Empty;
			// With ignoreMe the folder's own fields are left unchanged, but ID mappings are still
			// recorded and the children are still imported.
			if (!ignoreMe)
			{
				// A unique name from the manifest descriptor, such as a rename chosen in the
				// import callback, wins over the attribute in the XML.
				UniqueName = string.IsNullOrEmpty(info.UniqueName) ? uniqueName : info.UniqueName;
				ObjectHelper.ImportNameAndDescription(manager, this, out nameId, out descriptionId);

				manager.Loader.ReadElement<float>("Position", value => Position = value);

				UpdateInternal();
			}

			// Maps the package's folder ID and unique name to this folder's current ID and
			// StringID so references elsewhere in the package can be rewritten.
			manager.Updater.Add(new ContextObjectID(ContextObjectType.Folder, bookFolderId), new ContextObjectID(ContextObjectType.Folder, ID));
			manager.Updater.Add(new StringID(StringIDType.BookFolderUniqueName, uniqueName), StringID);

			// The shared-string mappings are added only when the import produced those IDs; nameId
			// stays empty when ignoreMe is set.
			if (nameId != Guid.Empty)
			{
				manager.Updater.Add(new ContextObjectID(ContextObjectType.ProjectSharedString, nameId), new ContextObjectID(ContextObjectType.ProjectSharedString, Name.ID));
			}
			if ((descriptionId != Guid.Empty) && (LocalizedDescription != null))
			{
				manager.Updater.Add(new ContextObjectID(ContextObjectType.ProjectSharedString, descriptionId), new ContextObjectID(ContextObjectType.ProjectSharedString, LocalizedDescription.ID));
			}

			manager.RegisterImportedObject(this);

			if (manager.Loader.SelectElement("Folders"))
			{
				// One manifest descriptor is popped for each child element, so the manifest order
				// must match the element order in the XML.
				manager.Loader.ForEachChildElement(() =>
					ImportFolder(manager, manager.PopNextManifestDescriptor<BookPackageManager.BookFolderDescriptor>()));
				manager.Loader.UnselectElement();
			}

			if (manager.Loader.SelectElement("Books"))
			{
				manager.Loader.ForEachChildElement(() =>
					ImportBook(manager, manager.PopNextManifestDescriptor<BookPackageManager.BookDescriptor>()));
				manager.Loader.UnselectElement();
			}

			if (selectedElement)
				manager.Loader.UnselectElement();

			return true;
		}

		private bool ImportFolder(PackageManager manager, BookPackageManager.BookFolderDescriptor info)
		{
			ImportAction action = ImportAction.New;
			// Unique names are looked up across the whole catalog, not only under this folder.
			BookFolder folder = Catalog.FindBookFolder(info.UniqueName) as BookFolder;

			if (folder != null)
			{
				// With ID comparison and the same ID, the existing folder is not reused and a new
				// one is created below.
				if ((manager.Options.UseIdComparison && folder.ID == info.Id))
				{
					folder = null;
				}
				else
				{
					ImportedObjectInformation objectInfo = new ImportedObjectInformation(ContextObjectType.Folder, info.UniqueName,
						true, false, (string newName) => { return Catalog.FindBookFolder(newName) == null; });

					if (manager.ImportCallback != null)
						action = manager.ImportCallback.ImportingObject(objectInfo);

					// Without a callback the action stays New. Replace checks out the existing
					// folder and overwrites it in place. New takes the name the callback chose.
					// Cancel skips this folder but still reports success.
					if (action == ImportAction.Replace)
					{
						if (!folder.CanCheckOut(CheckOutFlag.Self))
							return false;

						if (!folder.CheckOut())
							return false;
					}
					else if (action == ImportAction.New)
					{
						folder = null;
						info.UniqueName = objectInfo.NewObjectName;
					}
					else if (action == ImportAction.Cancel)
					{
						return true;
					}
				}
			}

			if (folder == null)
			{
				// Created with a placeholder name and this folder's Type; ImportInternal
				// overwrites the name afterwards.
				folder = (Folders as BookFolders).AddInternal("NewBookFolder", Type);

				if (folder == null)
					return false;
			}

			if (!folder.ImportInternal(manager, info, false))
				return false;

			return true;
		}

		private bool ImportBook(PackageManager manager, BookPackageManager.BookDescriptor info)
		{
			ImportAction action = ImportAction.New;
			// Same resolution as ImportFolder, but the callback is also told whether the existing
			// book sits under a different folder, and Replace is passed on to the book's import.
			Book book = Catalog.FindBook(info.UniqueName) as Book;

			if (book != null)
			{
				if ((manager.Options.UseIdComparison && info.Id == book.ID))
				{
					book = null;
				}
				else
				{
					ImportedObjectInformation objectInfo = new ImportedObjectInformation(ContextObjectType.Book, info.UniqueName,
						true, book.Parent != this, (string newName) => { return Catalog.FindBook(newName) == null; });

					if (manager.ImportCallback != null)
						action = manager.ImportCallback.ImportingObject(objectInfo);

					if (action == ImportAction.Replace)
					{
						if (!book.CanCheckOut(CheckOutFlag.Self))
							return false;

						if (!book.CheckOut())
							return false;
					}
					else if (action == ImportAction.New)
					{
						book = null;
						info.UniqueName = objectInfo.NewObjectName;
					}
					else if (action == ImportAction.Cancel)
					{
						return true;
					}
				}
			}

			if (book == null)
			{
				// New books are added as Standard with a placeholder name that the book's import
				// then replaces.
				book = (Books as Books).AddInternal("NewBook", EReportingBookType.Standard);

				if (book == null)
					return false;
			}

			if (!book.ImportInternal(manager, info.UniqueName, action == ImportAction.Replace, true))
				return false;

			return true;
		}

		private void CollectCheckInOutObjects(ReportCatalog catalog, bool recursive, CollectObjectsReason reason
			, List<BookFolder> folders, List<Book> books, List<IString> names)
		{
			CheckStatus checkStatus = CheckStatus;

			if (recursive)
			{
				// Once a folder checked out by me is reached, the lists passed further down are
				// null, so only the topmost checked-out folders and books are gathered. Names are
				// still gathered below it. For example, with A free, B below A checked out by me,
				// and C below B checked out by me, folders receives B only, while names receives
				// the names of both B and C.
				bool recursive2 = !(checkStatus == CheckStatus.CheckedOutByMe);

				if (folders != null)
				{
					if (reason == CollectObjectsReason.CheckIn || reason == CollectObjectsReason.UndoCheckOut)
					{
						if (checkStatus == CheckStatus.CheckedOutByMe)
							folders.Add(this);
					}
				}

				// Trash-can folders and books are walked before the live children, so deleted
				// items are also collected.
				ReportingBookFolders trashFolders = ReportingBookFolders.RummageTrashcan();

				if (trashFolders != null)
				{
					foreach (ReportingBookFolder folder in trashFolders)
					{
						BookFolder bookFolder = (BookFolder)folder;

						bookFolder.CollectCheckInOutObjects(catalog, true, reason,
							recursive2 ? folders : null, recursive2 ? books : null, names);
					}
				}

				ReportingBooks trashBooks = ReportingBooks.RummageTrashcan();

				if (trashBooks != null)
				{
					foreach (ReportingBook report in trashBooks)
					{
						Book bookReport = (Book)report;

						bookReport.CollectCheckInOutObjects(catalog, reason,
							recursive2 ? books : null, names);
					}
				}

				foreach (BookFolder folder in Folders)
				{
					folder.CollectCheckInOutObjects(catalog, true, reason,
						recursive2 ? folders : null, recursive2 ? books : null, names);
				}

				foreach (Book book in Books)
				{
					book.CollectCheckInOutObjects(catalog, reason,
						recursive2 ? books : null, names);
				}
			}

			// For CheckIn and UndoCheckOut, names are added only from folders checked out by me;
			// for Delete, every visited folder adds its names.
			if (reason == CollectObjectsReason.CheckIn ||
				reason == CollectObjectsReason.UndoCheckOut)
			{
				if (checkStatus != CheckStatus.CheckedOutByMe)
					return;
			}

			{
				if (Name != null)
				{
					names.Add(Name);
				}
				else
				{
					// When the live name string is missing, it is looked up by ID in the project's
					// shared-string trash can.
					IString name = (catalog.Parent as Project).ProjectSharedStrings.RummageTrashcan()[ProjectNameSharedStringID] as IString;

					if (name != null)
						names.Add(name);
				}

				if (LocalizedDescription != null)
				{
					names.Add(LocalizedDescription);
				}
				else
				{
					// The description lookup is skipped when no description ID is set.
					if (ProjectDescSharedStringID != Guid.Empty)
					{
						IString desc = (catalog.Parent as Project).ProjectSharedStrings.RummageTrashcan()[ProjectDescSharedStringID] as IString;
						if (desc != null)
							names.Add(desc);
					}
				}
			}
		}

		public static string[] PreclaimList
		{
			// A new array is built on each read. It names the object types claimed for a
			// single-folder transaction: folders and shared strings with their values.
			get { return new string[] { ReportingBookFolder.ObjectName(), ProjectSharedString.ObjectName(), ProjectSharedStringValue.ObjectName() }; }
		}
		public static string[] PreclaimListRecursive
		{
			get
			{
				// Adds books, book reports and report actions for operations that span a subtree.
				return new string[] { ReportingBookFolder.ObjectName(), ReportingBook.ObjectName(), ProjectSharedString.ObjectName()
					, ProjectSharedStringValue.ObjectName(), ReportingBookReport.ObjectName(), ReportingBookReportAction.ObjectName() };
			}
		}

		#region IRepositoryObject Members

		Guid IRepositoryObject.ID
		{
			get { return ID; }
		}

		#endregion
	}
}

#pragma warning restore 1591
