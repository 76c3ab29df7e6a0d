/*
 * Builds a tree of KPI folders keyed by backslash-separated paths, rooted at a RootKpiFolder that
 * holds the cube. Each folder registers itself in its parent's child collection when constructed,
 * and non-root folders reach the cube by walking up to the root. A folder's KPIs are gathered from
 * the cube on first access and dropped on Refresh, so the next access rebuilds them.
 */
using System;
using EltaNor.Common;
using EltaNor.DatabaseObjectModel.Olap;

namespace Torvodex.Olap.ObjectModel
{
    internal class KpiFolder : IKpiFolder, IOlapObject
    {
        private KpiFolder parent;
        private KpiFolders folders;
        private FolderKpis kpis;
        private string path;

        #region Constructor

        public KpiFolder(KpiFolder _parent, string _path)
        {
            parent = _parent;
            path = _path;

            folders = new KpiFolders();
            // Registering here makes a new folder visible to its parent's Find as soon as it is
            // constructed.
            if (parent != null)
                parent.folders.Put(path, this);
        }

        #endregion

        #region IKpiFolder Members

        public string UniqueName
        {
            get { return path; }
        }

        public string DisplayName
        {
            get
            {
                // Strips the parent's path and any leading backslashes: parent "\Sales" with path
                // "\Sales\Margins" gives "Margins". The root has no parent and shows its full path
                // "\".
                return (parent!=null) ?
                    path.Substring(parent.UniqueName.Length).TrimStart(new char[] { '\\' }) : path;
            }
        }

        public string Description
        {
            get { return null; }
        }

        public IKpiFolder Parent
        {
            get { return parent; }
        }

        public IKpiFolders Folders
        {
            get { return folders; }
        }

        public IKpis Kpis
        {
            get 
            {
                if (kpis==null)
                    kpis = new FolderKpis(this);

                return kpis;
            }
        }

        #endregion

        #region IRefreshable Members

        public bool Refresh()
        {
            // Only the KPI list is reset; child folders stay as they are.
            kpis = null;

            if (Refreshed!=null)
                Refreshed(this, EventArgs.Empty);

            return true;
        }

        public event EventHandler<EventArgs> Refreshed;

        #endregion

        
        #region Internals

        internal virtual Cube Cube
        {
            // Recurses up the parent chain; RootKpiFolder overrides this, so the walk stops there.
            get { return parent.Cube; }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Depth-first, case-insensitive search of descendants only, not this folder itself;
        /// returns the first match or null.
        /// </summary>
        internal KpiFolder Find(string uniqueName)
        {
            KpiFolder folder = null;
            foreach (KpiFolder f in folders)
            {
                if (string.Compare(f.UniqueName, uniqueName, true) == 0)
                    folder = f;
                else
                    folder = f.Find(uniqueName);

                if (folder != null)
                    break;
            }

            return folder;
        }

        #endregion
    }

    internal sealed class RootKpiFolder : KpiFolder
    {
        private Cube cube;

        /// <summary>
        /// The root path is a single backslash, which child paths extend.
        /// </summary>
        public RootKpiFolder(Cube _cube)
            : base(null, @"\")
        {
            cube = _cube;
        }

        internal override Cube Cube
        {
            get { return cube; }
        }
    }
}
