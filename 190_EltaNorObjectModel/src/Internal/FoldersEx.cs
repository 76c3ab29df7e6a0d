using System.Collections;
using QuateTo.ObjectModel;
using AlnoLix.ObjectModel;
using AlnoLix.Tree;
using EltaNor.Common;
using EltaNor.ObjectModel.Events;
using EltaNor.ObjectModel.bridaLor;
// The collection implements EltaNor.ObjectModel.IFolderCollection: its event args, not bridaLor's.
using FolderEventArgs = EltaNor.ObjectModel.Events.FolderEventArgs;

namespace EltaNor.ObjectModel.Internal
{

    /// <summary>
    /// Collection of Reporting Folders.
    /// </summary>
    /// <remarks>
    /// Use this class to get information about all or one specific report 
    /// folder inside an OLAP Catalog or inside another report folder.
    /// </remarks>
    internal sealed class FoldersEx : ReportingFolders, IFolderCollection, IEnumerable
    {
        private bool disposable;
        /// <summary>
        /// Defines the parent folder.
        /// </summary>
        public IFolder parentFolder;
        /// <summary>
        /// Defines the parent report catalog.
        /// </summary>
        public IReportCatalog parentReportCatalog;

        #region Events

        /// <summary>
        /// Raised when a folder has been added to the collection.
        /// </summary>
        public event System.EventHandler<FolderEventArgs> Added;

        /// <summary>
        /// Raised when all folders in the collection have been refreshed.
        /// </summary>
        public event System.EventHandler<FolderCollectionEventArgs> Refreshed;

        #endregion

        public FoldersEx(AlnoLix.Tree.DataObjectBase Parent)
            :
            base(Parent, false)
        {
            // A null parent leaves both parent references null and disposable false; Add then
            // fails when it reaches the parent catalog.
            if (Parent != null)
            {
                // Any parent that is not a folder is cast to IReportCatalog, so another parent
                // type throws InvalidCastException here.
                if (Parent is IFolder)
                {
                    this.parentFolder = (IFolder)Parent;
                    this.parentReportCatalog = parentFolder.ReportCatalog;
                }
                else
                    this.parentReportCatalog = (IReportCatalog)Parent;
                // The flag is true only when the application four levels above the catalog is
                // EReportingLib; without a catalog it stays false.
                this.disposable = this.parentReportCatalog != null ? parentReportCatalog.Parent.Parent.Parent.Parent.ApplicationInfo.Type == EltaNor.Common.ApplicationType.EReportingLib : false;

            }
        }

        internal void Dispose()
        {
            // Child folders are disposed before the parent references are cleared, because each
            // child may still reach them through this collection.
            foreach (FolderEx fold in this)
            {
                fold.Dispose();
            }
            this.parentFolder = null;
            this.parentReportCatalog = null;
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Get a folder by its index number.
        /// </summary>
        /// <param name="index"></param>
        /// <returns>
        /// This member is overriden to return an IFolder interface instead of
        /// a IReportingFolder interface.
        /// </returns>
        public new IFolder this[int index]
        {
            get
            {
                return (IFolder)base[index];
            }
        }

        /// <summary>
        /// Get a folder by its ID.
        /// </summary>
        /// <param name="guid"></param>
        /// <remarks>
        /// This member is overriden to return an IFolder interface instead of
        /// a IReportingFolder interface.
        /// </remarks>
        /// <returns></returns>
        public new IFolder this[System.Guid guid]
        {
            get
            {
                return (IFolder)base[guid];
            }
        }

        #region IFolderCollection Members

        /// <summary>
        /// Get the permission access for the user working in this session.
        /// </summary>
        public CollectionPermissionAccess Permission
        {
            get
            {
                CollectionPermissionAccess result = 0;
                // With no catalog the Add right comes from the parent folder's inherited Edit
                // permission; with no folder either, the result stays empty.
                if (this.parentReportCatalog == null)
                {
                    if ((parentFolder != null) && ((FolderEx)this.parentFolder).GetInheritedPermission((PermissionID.ObjectPermission.Edit)))
                        result |= CollectionPermissionAccess.Insert;

                }
                else
                {
                    if (((ReportingEx)this.parentReportCatalog).GetInheritedPermission((PermissionID.ObjectPermission.Edit)))
                        result |= CollectionPermissionAccess.Insert;

                }

                return result;
            }
        }

        /// <summary>
        /// Get a list of all folders sorted by its Localized name property.
        /// </summary>
        /// <returns></returns>
        /// <remarks>The list returned is an inmemory read-only list.</remarks>
        public ICollection SortedByLocalizedName
        {
            get
            {
                // Each call copies the values into a new list, so sorting never reorders the
                // collection and later changes to the collection do not show in the returned list.
                ArrayList sortedList = new ArrayList(this.Dictionary.Values);
                sortedList.Sort(new FolderLocalizedNameComparer());
                return sortedList;
            }
        }

        /// <summary>
        /// Get a list of all folders sorted by its Position property.
        /// </summary>
        /// <returns></returns>
        /// <remarks>The list returned is an inmemory read-only list.</remarks>
        public ICollection SortedByPosition
        {
            get
            {
                ArrayList sortedList = new ArrayList(this.Dictionary.Values);
                sortedList.Sort(new FolderPositionComparer());
                return sortedList;
            }
        }

        /// <summary>
        /// Enumerates the dictionary values directly, so adding or removing folders while
        /// enumerating throws.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return this.Dictionary.Values.GetEnumerator();
        }

        /// <summary>
        /// Refreshes the collection.
        /// </summary>
        /// <returns>Success or not.</returns>
        public new bool Refresh()
        {
            // Each child folder is refreshed before the collection reloads itself, and Refreshed
            // is raised only after both, so handlers see the new state.
            foreach (FolderEx fold in this)
            {
                fold.Refresh();
            }
            base.Refresh(true);
            OnRefreshed(new FolderCollectionEventArgs(this));
            // Always returns true; failures surface as exceptions instead.
            return true;

        }

        /// <summary>
        /// Adds a new folder to the collection.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="description"></param>
        /// <param name="before"></param>
        /// <returns></returns>
        public IFolder Add(string name, string description, IFolder before)
        {
            FolderTypeEnum type;
            if (this.parentFolder != null)
            {
                // A new folder inherits its parent folder's type; at catalog level it is Standard.
                type = this.parentFolder.FolderType;
            }
            else
            {
                type = FolderTypeEnum.Standard;
            }
            return Add(name, description, type, before);
        }

        /// <summary>
        /// Adds a new folder to the collection.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="description"></param>
        /// <param name="type"></param>
        /// <param name="before"></param>
        /// <returns></returns>
        public IFolder Add(string name, string description, FolderTypeEnum type, IFolder before)
        {
            // The nesting depth is checked before the transaction starts, so a rejected depth
            // needs no rollback.
            EltaNor.ObjectModel.bridaLor.ObjectHelper.CheckNestingLevel(this.parentFolder, false);

            FolderEx inst;

            try
            {
                // The transaction covers folders, shared strings, languages and string values
                // because the new folder and its localized name string are written together.
                Root().BeginTransaction(new string[] {
                    ReportingFolder.ObjectName(),
                    ProjectSharedString.ObjectName(),
                    ProjectLanguage.ObjectName(),
                    ProjectSharedStringValue.ObjectName()
                });

                EReportingFolderType id = 0;

                switch (type) {
                    case FolderTypeEnum.Standard: id = EReportingFolderType.StandardFolder; break;
                    case FolderTypeEnum.Template: id = EReportingFolderType.TemplateFolder; break;
                    case FolderTypeEnum.Local: id = EReportingFolderType.PlainLocalFolder; break;
                    case FolderTypeEnum.Linked: id = EReportingFolderType.PlainLinkedFolder; break;
                    // An unknown type returns null while the transaction is still open; the catch
                    // block does not run on this path.
                    default: return null;
                }

                inst = (FolderEx)this.Add(ExtenderEReportingFolderType.Id(id));
                inst.UniqueName = name;
                inst.Description = description;

                // Requires a parent catalog; a collection under a folder gets it from that folder
                // in the constructor.
                QuateTo.ObjectModel.ICommonSubSystem commonSubsystem = this.parentReportCatalog.Parent.SubSystems[SubSystemType.Common] as QuateTo.ObjectModel.ICommonSubSystem;
                inst.ProjectLanguage = commonSubsystem.Language as ProjectLanguage;
                // The folder name is stored as a shared string in the current language, so the
                // name is saved both as UniqueName and as a localized string.
                QuateTo.ObjectModel.IString sharedString = commonSubsystem.Strings.Add(QuateTo.ObjectModel.StringType.FolderName, "FolderName", name);
                inst.ProjectNameSharedString = sharedString as ProjectSharedString;

                // Taking the ChildOrder of the given sibling places the new folder at that
                // position; with no sibling the default order from creation is kept.
                if (before != null)
                    inst.ChildOrder = ((ReportingFolder)before).ChildOrder;

                // The folder is written before the commit; any failure up to the commit rolls back
                // the folder and its string together.
                DWCoreObjectUpdater.Update(inst);

                Root().CommitTransaction();

                // Logging and the Added event run after the commit, so an exception here still
                // causes a rollback call after the data is already committed.
                EltaNor.Common.IApplicationLog log = (this.parentReportCatalog.Parent.SubSystems[SubSystemType.Reporting] as EltaNor.ObjectModel.IReportingSubSystem).ApplicationLog;
                log.Debug(EltaNor.Common.LogId.ReportingModel,
                    "Folder with the Name: '{0}' and Id: '{1}' added.",
                    inst.UniqueName, inst.ID);

                OnAdded(new FolderEventArgs(inst));
            }
            catch (System.Exception)
            {
                Root().RollbackTransaction();
                throw;
            }

            return inst;
        }

        /// <summary>
        /// Explicit implementation so the interface count maps to the base collection count.
        /// </summary>
        int IFolderCollection.Count
        {
            get
            {
                return base.Count;
            }
        }

        #endregion

        private void OnAdded(FolderEventArgs e)
        {
            // Raising with no subscribers is a no-op.
            if (Added != null)
            {
                Added(this, e);
            }
        }

        private void OnRefreshed(FolderCollectionEventArgs e)
        {
            if (Refreshed != null)
            {
                Refreshed(this, e);
            }
        }

    }
}
