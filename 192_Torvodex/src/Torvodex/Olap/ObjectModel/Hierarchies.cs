/*
 * Two hierarchy collections share the IHierarchies contract. Hierarchies wraps each hierarchy of a
 * dimension's database object and leaves enumeration to its base class, supplying only the source
 * sequence and a wrapper factory. FolderHierarchies is a name-keyed, case-insensitive subset of
 * the folder's dimension hierarchies whose display folder matches the folder's unique name, and
 * Refresh rebuilds it on demand.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using EltaNor.Common;
using EltaNor.DatabaseObjectModel.Olap;

namespace Torvodex.Olap.ObjectModel
{
    internal sealed class Hierarchies : OlapObjects<Dimension, IHierarchy, EltaNor.DatabaseObjectModel.Olap.IHierarchy>, IHierarchies
    {
        public Hierarchies(Dimension dimension)
            : base(dimension)
        {

        }

        #region OlapObjects implementation

        protected override IEnumerable<EltaNor.DatabaseObjectModel.Olap.IHierarchy> GetInnerCollection()
        {
            // The "as" cast turns any item that is not the database hierarchy interface into null
            // instead of throwing.
            foreach (var hierarchy in parent.DbObject.Hierarchies)
                yield return hierarchy as EltaNor.DatabaseObjectModel.Olap.IHierarchy;
        }

        protected override IHierarchy GetWrapper(Dimension parent, EltaNor.DatabaseObjectModel.Olap.IHierarchy inner)
        {
            return new Hierarchy(parent, inner);
        }

        #endregion

        int IOlapObjects<IHierarchy>.Count
        {
            get
            {
                return base.Count;
            }
        }
    }

    internal sealed class FolderHierarchies : LinkedDictionary<string, IHierarchy>, IHierarchies
    {
        private HierarchyFolder folder;

        #region Constructor

        public FolderHierarchies(HierarchyFolder _folder)
            : base(StringComparer.InvariantCultureIgnoreCase)
        {
            folder = _folder;
            Fill();
        }

        #endregion

        #region Private methods

        private void Fill()
        {
            // Each item is cast to Hierarchy, and the folder match ignores case, so a display
            // folder of "time" lands in folder "Time".
            foreach (Hierarchy hierarchy in folder.Dimension.Hierarchies)
                if (string.Compare(folder.UniqueName, hierarchy.DisplayFolderName,true) == 0)
                    Put(hierarchy.UniqueName, hierarchy);
        }

        #endregion

        #region IRefreshable Members

        /// <summary>
        /// Clears before refilling so hierarchies that left the folder disappear, then notifies
        /// listeners; the result is always true.
        /// </summary>
        public bool Refresh()
        {
            Clear();
            Fill();

            if (Refreshed != null)
                Refreshed(this, EventArgs.Empty);

            return true;
        }

        public event EventHandler<EventArgs> Refreshed;

        #endregion

        #region IOlapObjects<IHierarchy> Members

        int IOlapObjects<IHierarchy>.Count
        {
            get
            {
                return base.Count;
            }
        }

        #endregion
    }
}
