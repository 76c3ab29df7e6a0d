/*
 * Provides two KPI collections behind IKpis. Kpis wraps each KPI of a cube's database object in a
 * Kpi, and its base class does the rest from the source sequence and wrapper factory. FolderKpis
 * takes from the cube's Kpis those whose display folder matches a KpiFolder's unique name, keys
 * them case-insensitively by KPI unique name, and rebuilds that selection on Refresh.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using EltaNor.Common;
using EltaNor.DatabaseObjectModel.Olap;

namespace Torvodex.Olap.ObjectModel
{
    /// <summary>
    /// KPIs list
    /// </summary>
    internal sealed class Kpis : OlapObjects<Cube, IKpi, IKPI>, IKpis
    {
        #region Constructor

        public Kpis(Cube cube)
            : base(cube)
        {
            
        }

        #endregion
        
        #region OlapObjects<Kpi,KPI> implementation

        protected override IEnumerable<IKPI> GetInnerCollection()
        {
            foreach (IKPI kpi in parent.DbObject.KPIs)
                yield return kpi;
        }

        protected override IKpi GetWrapper(Cube parent,IKPI inner)
        {
            return new Kpi(parent, inner);
        }

        #endregion

        #region IOlapObjects<IKpi> Members

        int IOlapObjects<IKpi>.Count
        {
            get
            {
                return base.Count;
            }
        }

        #endregion
    }

    internal sealed class FolderKpis : LinkedDictionary<string, IKpi>, IKpis
    {
        private KpiFolder folder;

        #region Constructor

        public FolderKpis(KpiFolder _folder)
            : base(StringComparer.InvariantCultureIgnoreCase)
        {
            folder = _folder;
            Fill();
        }

        #endregion

        #region Private methods

        private void Fill()
        {
            // Reaches the cube through the folder chain and casts each entry to Kpi. Folder names
            // are compared ignoring case, so "\Sales" matches "\sales".
            foreach (Kpi kpi in folder.Cube.Kpis)
                if (string.Compare(folder.UniqueName, kpi.DisplayFolderName,true)==0)
                    Put(kpi.UniqueName, kpi);
        }

        #endregion

        #region IRefreshable Members

        /// <summary>
        /// Clears first so KPIs moved out of the folder are dropped, then raises Refreshed; the
        /// result is always true.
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

        #region IOlapObjects<IKpi> Members

        int IOlapObjects<IKpi>.Count
        {
            get { return base.Count; }
        }

        #endregion
    }
}
