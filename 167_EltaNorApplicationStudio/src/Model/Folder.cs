/*
 * Wraps one folder from the bridaLor object model and builds its child folder and report
 * collections only on first access. Setters for the localized name and description write only
 * after a successful CheckOut. Refresh reloads the inner folder and then rebuilds whichever child
 * collections already exist. Child collections receive this wrapper, so the folders they create
 * report it as their Parent.
 */
using EltaNor.ObjectModel.bridaLor;
using System;

namespace EltaNor.ApplicationStudio.Model
{
    class Folder : IFolder
    {
        private Folder parent;
        private EltaNor.ObjectModel.bridaLor.IFolder folder;
        private Folders folders;
        private Reports reports;

        public Guid ID
        {
            get
            {
                return (folder.ID);
            }
        }

        public string LocalizedName
        {
            get
            {
                return (folder.LocalizedName);
            }

            set
            {
                // CheckOut(false) must succeed before the write; if it returns false, the new
                // value is dropped without any error.
                if (folder.CheckOut(false))
                {
                    folder.LocalizedName = value;
                }
            }
        }

        public string Description
        {
            get
            {
                return (folder.Description);
            }

            set
            {
                if (folder.CheckOut(false))
                {
                    folder.Description = value;
                }
            }
        }

        public FolderType Type
        {
            get
            {
                return ((FolderType)folder.Type);
            }
        }

        public bool IsRootFolder
        {
            get
            {
                return (folder.IsRootFolder);
            }
        }

        public float Position
        {
            get
            {
                return (folder.Position);
            }
        }

        public ObjectPermissionAccess Permission
        {
            get
            {
                return ((ObjectPermissionAccess)folder.Permission);
            }
        }

        public IFolder Parent
        {
            get
            {
                // Null unless a parent wrapper was passed to the constructor.
                return (parent);
            }
        }

        public IFolders Folders
        {
            get
            {
                // Built once and then reused, so every caller shares the same collection and its
                // cache.
                if (folders == null)
                {
                    folders = new Folders(this, folder.Folders);
                }

                return (folders);
            }
        }

        public IReports Reports
        {
            get
            {
                if (reports == null)
                {
                    // Created lazily in the same way as Folders, with this wrapper as the reports'
                    // owner.
                    reports = new Reports(this, folder.Reports);
                }

                return (reports);
            }
        }

        public Folder(Folder _parent, EltaNor.ObjectModel.bridaLor.IFolder _folder)
        {
            parent = _parent;
            folder = _folder;
        }

        public bool Update()
        {
            return (folder.Update());
        }

        public bool Refresh()
        {
            // The inner Refresh result is ignored, and this method returns true in every case.
            folder.Refresh();
            // Collections that were never opened are skipped; they load fresh data when they are
            // first built.
            if (folders != null)
            {
                folders.RefreshInternal();
            }

            if (reports != null)
            {
                reports.RefreshInternal();
            }

            return (true);
        }
    }
}
