using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using QuateTo.ObjectModel;
using AlnoLix.ObjectModel;
using EltaNor.Common.Exceptions;
using EltaNor.ObjectModel.Internal;

namespace EltaNor.ObjectModel.bridaLor
{
	internal class Folders : IFolders
	{
		private ReportCatalog catalog;
		private Folder parent;
		private AlnoLix.Tree.ReportingFolders folders;

		public Folders(ReportCatalog _catalog, Folder _parent, AlnoLix.Tree.ReportingFolders _folders)
		{
			this.catalog = _catalog;
			this.parent = _parent;
			this.folders = _folders;
		}

		/// <summary>
		/// Number of elements in this collection.
		/// </summary>
		public int Count
		{
			get { return this.folders.Count; }
		}

		/// <summary>
		/// Finds the element by 0-based index
		/// </summary>
		/// <param name="index">ordinal location</param>
		/// <returns>element or null if not found</returns>
		public IFolder this[int index]
		{
			get
			{
				// Entries that are not FolderEx give null. An out-of-range index follows the
				// behaviour of the underlying collection.
				FolderEx fex = this.folders[index] as FolderEx;
				if (fex == null)
					return null;
				return fex.RealFolder;
			}
		}

		/// <summary>
		/// Gets the element by its ID
		/// </summary>
		/// <param name="guid">object ID property</param>
		/// <returns>element or null if not found</returns>
		public IFolder this[Guid guid]
		{
			get
			{
				FolderEx folderEx = this.folders[guid] as FolderEx;
				if (folderEx == null)
					return null;
				return folderEx.RealFolder;
			}
		}

		/// <summary>
		/// Gets the element by its unique name
		/// </summary>
		/// <param name="uniqueName">object Name property</param>
		/// <returns>element or null if not found</returns>
		public IFolder this[string uniqueName]
		{
			get
			{
				FolderEx folderEx = this.folders[uniqueName] as FolderEx;
				if (folderEx == null)
					return null;
				return folderEx.RealFolder;
			}
		}
		
		#region ICollectionPermission Members

		/// <summary>
		/// Specific subobjects having Read permission.
		/// </summary>
		public CollectionPermissionAccess Permission
		{
			get
			{
				CollectionPermissionAccess access = CollectionPermissionAccess.Read;
				// A nested collection takes its read right from the parent folder; the top level
				// takes it from the catalog. Only the Read flag is ever passed on.
				if (this.parent != null)
				{
					// onVision Reporting implements only read access.
					if ((this.parent.Permission & ObjectPermissionAccess.Read) == ObjectPermissionAccess.Read)
						access |= CollectionPermissionAccess.Read;
				}
				else
				{
					// onVision Reporting implements only read access.
					if ((this.catalog.Permission & ObjectPermissionAccess.Read) == ObjectPermissionAccess.Read)
						access |= CollectionPermissionAccess.Read;
				}
				return access;
			}
		}

		#endregion ICollectionPermission Members

		#region INamedRepositoryObjectCollection Members

		/// <summary>
		/// Adds a new child folder representing container for other folders and report definitions.
		/// The returned folder has everything set as expected except ParentFolderIdentifier property.
		/// This property is always zero, as we contain the folder not by id but by parenthood.
		/// It is set by this method on the folder argument passed.
		/// </summary>
		/// <param name="name">the unique name for the new folder, can be empty</param>
		/// <returns>the new folder</returns>
		/// <exception cref="CollectionAddException">if insufficient permission is detected</exception>
		public IFolder Add(string name)
		{
			// A subfolder inherits the type of its parent folder. Folders at the top level default
			// to Custom.
			FolderType type = this.parent != null ? this.parent.Type : FolderType.Standard;
			return this.AddInternal(name, type);
		}

		/// <summary>
		/// UnReserved and UnReservedLocalized report catalog's folder types areb built-in folders.
		/// It is not possible to add folder with defined type as a subfolder to another folder.
		/// </summary>
		/// <param name="name">the unique name for the new folder, can be empty</param>
		/// <param name="type"></param>
		/// <returns></returns>
		/// <exception cref="CollectionAddException">if insufficient permission is detected</exception>
		public IFolder Add(string name, FolderType type)
		{
			// Reporting Server: Using ASAAdmin you cannot add folder with defined type - UnReserved or UnReservedLocalized - as a subfolder to another folder.
			// It is possible only adding this folders to report catalog, what is done by SAP Crystal Report Designer. 
			// onVision Reporting is already aligned to this behavior.
			if (this.parent != null)
				throw new InvalidOperationException("Folders: You cannot add specific folder type as a subfolder to another folder. This method call is allowed only on report catalog.");
			return this.AddInternal(name, type);
		}

		/// <summary>
		/// Refresh the elements in this collection.
		/// </summary>
		/// <exception cref="CollectionRefreshException">if fatal error occurs during the refresh</exception>
		/// <returns>True if the collection is refreshed successfully</returns>
		public bool Refresh()
		{
			// The Added event is not raised on refresh; only Refreshed is.
			this.folders.Refresh(true);
			if (this.Refreshed != null)
				this.Refreshed(this, EventArgs.Empty);
			return true;
		}
		
		public event EventHandler<FolderEventArgs> Added;
		public event EventHandler<EventArgs> Refreshed;

		#endregion INamedRepositoryObjectCollection Members

		/// <summary>
		/// Simplifies access to folders by position, which is used by logical schema 
		/// definition in report language in onVision Reporting.
		/// </summary>
		public IEnumerable<IFolder> SortedByPosition
		{
			get 
			{
				// The ordering comes from Comparers.FolderPositionComparer and is computed again
				// on every enumeration.
				return this.OrderBy(f => f, Comparers.FolderPositionComparer); 
			}
		}

		#region IEnumerable<IFolder> Members

		/// <summary>
		/// Retrieve an enumerator which enumerates the elements of this collection.
		/// </summary>
		/// <returns>an enumerator</returns>
		public IEnumerator<IFolder> GetEnumerator()
		{
			return this.folders.Values<FolderEx>().Select(f => f.RealFolder).GetEnumerator();
		}

		#endregion IEnumerable<IFolder> Members

		#region IEnumerable Members

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}

		#endregion IEnumerable Members

		internal Folder AddInternal(string name, FolderType type)
		{
			// The nesting depth is checked before the transaction opens, so an over-deep add
			// throws without any rollback.
			ObjectHelper.CheckNestingLevel(this.parent, false);

			AlnoLix.Tree.Root root = this.folders.Root();
			try
			{
				// The transaction covers folders, shared strings, their values and POV
				// backgrounds, because all of these may be written below.
				root.BeginTransaction(AlnoLix.Tree.ReportingFolder.ObjectName(),
										AlnoLix.Tree.ProjectSharedString.ObjectName(),
										AlnoLix.Tree.ProjectSharedStringValue.ObjectName(),
										AlnoLix.Tree.ReportingPOVAreaBackground.ObjectName());
				DWCoreObjectUpdater.AutoCheckIn = false;
				// A placeholder name is set here; the display name is stored as a shared string
				// below.
				FolderEx folderEx = this.folders.Add(type.Identification()) as FolderEx;
				if (this.parent != null)
					folderEx.IDReportingParentFolder = this.parent.ID;
				((AlnoLix.Tree.ReportingFolder)folderEx).Name = "Folder";

				// - in addition to be able to let onVision code find catalog name
				// - and to find POVBackground - need to update ProjectLanguage and ProjectNameSharedString properties
				ICommonSubSystem ss = this.catalog.Parent.SubSystems[SubSystemType.Common] as ICommonSubSystem;
				folderEx.ProjectLanguage = ss.Language as AlnoLix.Tree.ProjectLanguage;
				IString name2 = ss.Strings.Add(StringType.FolderName, "FolderName", name);
				folderEx.ProjectNameSharedString = name2 as AlnoLix.Tree.ProjectSharedString;

				// Only a direct child of a built-in folder gets a POV background.
				if ((this.parent != null) && (this.parent.IsBuiltIn == true))
					(folderEx.RealFolder as Folder).AddPOVBackground();

				DWCoreObjectUpdater.Update(folderEx);

				// AutoCheckIn is restored before the commit, and again in the catch, so a failure
				// never leaves it off.
				DWCoreObjectUpdater.AutoCheckIn = true;
				root.CommitTransaction();
				// Added is raised only after a successful commit.
				if (this.Added != null)
					this.Added(this, new FolderEventArgs(folderEx.RealFolder));
				return folderEx.RealFolder as Folder;
			}
			catch (Exception exc)
			{
				DWCoreObjectUpdater.AutoCheckIn = true;
				root.RollbackTransaction();
				// Every failure, including a permission failure, is wrapped in
				// CollectionAddException after rollback.
				throw new CollectionAddException(this.catalog.Parent.Parent.Parent.Parent, exc, AlnoLix.Tree.ReportingFolder.ObjectName());
			}
		}

		/// <summary>
		/// Returns double the largest ChildOrder, or 2 if there is none. For example, a largest
		/// value of 3 gives 6. Repeated doubling can overflow float to infinity.
		/// </summary>
		internal float GetNextFreePosition()
		{
			double position = 0;
			foreach (AlnoLix.Tree.ReportingFolder folder in this.folders)
			{
				if (position < folder.ChildOrder)
					position = folder.ChildOrder;
			}
			// double the value of the biggest position found for other reasons. 
			if (position == 0)
				position = 2;
			else
				position *= 2;
			return (float)position;
		}
	}
}
