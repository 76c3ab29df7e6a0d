/*
 * Exposes a reporting folder collection as typed book folders that sit either at the root of a
 * report catalog or under a parent book folder. The constructor resolves the catalog, and records
 * the parent folder only when the parent is not the catalog-level reporting object; whether that
 * parent folder is set decides the Permission source and the nesting check. Adding a folder runs
 * in one repository transaction: create the folder, attach a shared name string, set its order,
 * update, commit, then raise Added. Refresh reloads through the base class and then raises
 * Refreshed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using AlnoLix.ObjectModel;
using AlnoLix.ServerAPI;
using AlnoLix.Tree;
using EltaNor.Common.Exceptions;

namespace EltaNor.ObjectModel.bridaLor
{
    public class BookFolderEventArgs : AddedEventArgs<IBookFolder>
    {
        internal BookFolderEventArgs(IBookFolder folder)
            : base(folder)
        {
        }
    }

    internal class BookFolders : ReportingBookFolders, IBookFolders
    {
        ReportCatalog catalog;
        BookFolder parentFolder;

        public BookFolders(DataObjectBase parent, bool readOnly)
            : base(parent, readOnly)
        {
            if (parent != null)
            {
                // When the parent is not the reporting object itself, it is taken as a BookFolder
                // and its reporting object is used to reach the catalog.
                AlnoLix.Tree.Reporting pr = parent as AlnoLix.Tree.Reporting;
                if (pr == null)
                {
                    parentFolder = parent as BookFolder;
                    pr = parentFolder.Reporting;
                }
                // The catalog is reached through the wrapped reporting object, so root and nested
                // collections share the same catalog.
                catalog = (pr as EltaNor.ObjectModel.Internal.ReportingEx).RealReporting as ReportCatalog;
            }
        }

        public new IBookFolder this[int index]
        {
            get
            {
                return base[index] as IBookFolder;
            }
        }

        public new IBookFolder this[Guid guid]
        {
            get
            {
                return base[guid] as IBookFolder;
            }
        }

        public new IBookFolder this[string uniqueName]
        {
            get
            {
                return base[uniqueName] as IBookFolder;
            }
        }

        public IBookFolder Add(string name)
        {
            return AddInternal(name, BookFolderType.Standard);
        }

        public IBookFolder Add(string name, BookFolderType type)
        {
            return AddInternal(name, type);
        }

        public CollectionPermissionAccess Permission
        {
            get
            {
                // Access starts with no rights; Insert is granted only when the Modify bit is set
                // on the parent folder, or on the catalog for a root collection.
                CollectionPermissionAccess access = 0;
                if (parentFolder != null)
                {
                    if ((parentFolder.Permission & ObjectPermissionAccess.Modify) == ObjectPermissionAccess.Modify)
                    {
                        access |= CollectionPermissionAccess.Insert;
                    }
                }
                else
                {
                    if ((catalog.Permission & ObjectPermissionAccess.Modify) == ObjectPermissionAccess.Modify)
                    {
                        access |= CollectionPermissionAccess.Insert;
                    }
                }
                return access;
            }
        }

        public bool Refresh()
        {
            base.Refresh();
            // Subscribers are notified after the base reload finishes; the method returns true in
            // every case.
            if (Refreshed != null)
            {
                Refreshed(this, EventArgs.Empty);
            }
            return true;
        }

        /// <summary>
        /// A collection of child book folders ordered by the position they show on the engine UI order.
        /// </summary>
        public IEnumerable<IBookFolder> SortedByPosition
        {
            get
            {
                // Orders folders by display position with the shared comparer, whereas
                // GetEnumerator returns the values in their stored order.
                return base.Dictionary.Values.Cast<IBookFolder>().OrderBy(f => f, Comparers.BookFolderPositionComparer);
            }
        }

        /// <summary>
        /// Gets the items
        /// </summary>
        /// <returns>The enumerator</returns>
        public IEnumerator<IBookFolder> GetEnumerator()
        {
            return this.Values<IBookFolder>().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Event called when a book folder has been added to the collection
        /// </summary>
        public event EventHandler<BookFolderEventArgs> Added;

        /// <summary>
        /// Event called when collection has been refreshed
        /// </summary>
        public event EventHandler<EventArgs> Refreshed;

        /// <summary>
        /// Actually adds a new book folder to the folder
        /// </summary>
        internal BookFolder AddInternal(string name, EltaNor.ObjectModel.bridaLor.BookFolderType type)
        {
            // The nesting depth is checked before any transaction starts, so a too-deep folder is
            // rejected without repository changes.
            ObjectHelper.CheckNestingLevel(parentFolder, false);
            BookFolder folder = null;
            try
            {
                // The transaction covers folders, shared strings and their values, since all three
                // are written for one new folder.
                Root().BeginTransaction(ReportingBookFolder.ObjectName(), ProjectSharedString.ObjectName(), ProjectSharedStringValue.ObjectName());
                // Automatic check-in stays off until the finally block turns it back on, whether
                // the add succeeds or fails.
                DWCoreObjectUpdater.AutoCheckIn = false;

                folder = base.Add(type.Identification()) as BookFolder;
                // Every new folder gets the same fixed unique name; the caller's name is stored
                // only in the shared string below.
                folder.UniqueName = "BookFolder";


                QuateTo.ObjectModel.ICommonSubSystem css = catalog.Parent.SubSystems[SubSystemType.Common] as QuateTo.ObjectModel.ICommonSubSystem;
                // The display name becomes a project shared string in the common subsystem of the
                // catalog's parent.
                QuateTo.ObjectModel.IString sname = css.Strings.Add(QuateTo.ObjectModel.StringType.BookFolderName, "BookFolderName", name);
                folder.ProjectNameSharedString = sname as ProjectSharedString;
                // The new folder's order value is the collection's Count at this point, which
                // places it after the existing folders.
                folder.ChildOrder = Count;

                DWCoreObjectUpdater.Update(folder);
                Root().CommitTransaction();

                // Added is raised only after the commit, so handlers never see a folder that is
                // later rolled back.
                if (Added != null)
                {
                    Added(this, new BookFolderEventArgs(folder));
                }
                return folder;
            }
            catch (Exception exc)
            {
                // On any failure the whole transaction is undone and the error is rethrown wrapped
                // in a CollectionAddException, and Added is not raised.
                Root().RollbackTransaction();
                throw new CollectionAddException(parentFolder.Catalog.Parent.Parent.Parent.Parent, exc,
                    ReportingBookFolder.ObjectName());
            }
            finally
            {
                DWCoreObjectUpdater.AutoCheckIn = true;
            }
        }

        #region IRepositoryObjects Members

        int IRepositoryObjects.Count
        {
            get
            {
                return Count;
            }
        }

        #endregion

    }
}
