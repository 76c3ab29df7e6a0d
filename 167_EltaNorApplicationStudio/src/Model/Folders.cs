/*
 * Exposes a folder's child folders as Folder wrappers, cached by ID. The cache is filled on
 * construction and rebuilt from scratch on the inner Refreshed event, on a cache miss and when the
 * owning Folder refreshes. Each rebuild creates new wrappers, so a Folder obtained earlier stays a
 * separate object, with its own lazily built children, and is no longer the one this collection
 * returns.
 */
using EltaNor.ObjectModel.bridaLor;
using System;
using System.Collections;
using System.Collections.Generic;

namespace EltaNor.ApplicationStudio.Model
{
    class Folders : IFolders
    {
        private Folder parent;
        private EltaNor.ObjectModel.bridaLor.IFolders mtFolders;
        private Dictionary<Guid, Folder> folders;

        public Folders(Folder _parent, EltaNor.ObjectModel.bridaLor.IFolders _folders)
        {
            // Owning folder, given to every child wrapper as its Parent.
            parent = _parent;
            mtFolders = _folders;

            mtFolders.Refreshed += new EventHandler<EventArgs>(mtFolders_Refreshed);
            mtFolders.Added += new EventHandler<EltaNor.ObjectModel.bridaLor.FolderEventArgs>(mtFolders_Added);
            folders = new Dictionary<Guid, Folder>();
            RefreshInternal();
        }

        public int Count
        {
            get
            {
                return (mtFolders.Count);
            }
        }

        public IFolder this[Guid id]
        {
            get
            {
                return (Get(mtFolders[id]));
            }
        }

        public IFolder this[int index]
        {
            get
            {
                return (Get(mtFolders[index]));
            }
        }

        public void Refresh()
        {
            mtFolders.Refresh();
        }

        public IEnumerator<IFolder> GetEnumerator()
        {
            foreach (EltaNor.ApplicationStudio.Model.Folder folder in folders.Values)
            {
                yield return folder;
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            foreach (EltaNor.ApplicationStudio.Model.Folder folder in folders.Values)
            {
                yield return folder;
            }
        }

        public void RefreshInternal()
        {
            // Clearing drops every previous wrapper, including any child collections it had built.
            folders.Clear();
            foreach (EltaNor.ObjectModel.bridaLor.IFolder folder in mtFolders)
            {
                folders.Add(folder.ID, new EltaNor.ApplicationStudio.Model.Folder(parent, folder));
            }
        }

        private IFolder Get(EltaNor.ObjectModel.bridaLor.IFolder folder)
        {
            if (folder != null)
            {
                // The rebuild on a miss also replaces every other cached wrapper, not just the
                // missing one.
                if (!folders.ContainsKey(folder.ID))
                {
                    RefreshInternal();
                }

                // Throws KeyNotFoundException if the ID is still absent after the rebuild.
                return (folders[folder.ID]);
            }

            return (null);
        }

        private void mtFolders_Added(object sender, EltaNor.ObjectModel.bridaLor.FolderEventArgs e)
        {
            // Dictionary.Add throws ArgumentException if this ID is already cached.
            folders.Add(e.Object.ID, new EltaNor.ApplicationStudio.Model.Folder(parent, e.Object));
        }

        private void mtFolders_Refreshed(object sender, EventArgs e)
        {
            RefreshInternal();
        }
    }
}
