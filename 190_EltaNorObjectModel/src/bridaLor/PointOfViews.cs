/*
 * Holds a dictionary of points of view keyed by id, built for either a folder or a report; only
 * one of the two is set by each constructor. FillCollection reads the POV definitions stored on
 * the root folder. A root folder wraps each as a RootPointOfView; other folders and reports wrap
 * each as a ChildPointOfView linked to the same POV in the parent's collection. New POVs can be
 * added only on a root folder that is not built in. AddInternal stores the POV and its setting in
 * one transaction, then OnAddPov registers it and pushes it down recursively to subfolders and
 * standard reports. OnDeletePov removes a POV along the same path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AlnoLix.ObjectModel;

namespace EltaNor.ObjectModel.bridaLor
{
    internal sealed class PointOfViews :
        Dictionary<Guid, IPointOfView>, IPointOfViews
    {
        private Folder folder = null;
        private Report report = null;

        public PointOfViews(Folder _folder)
            : base()
        {
            folder = _folder;
            FillCollection();
        }
        public PointOfViews(Report _report)
            : base()
        {
            report = _report;
            FillCollection();
        }

        /// <summary>
        /// Hides the dictionary enumerator so that foreach over this collection yields IPointOfView
        /// values instead of key/value pairs.
        /// </summary>
        public new System.Collections.Generic.IEnumerator<IPointOfView> GetEnumerator()
        {
            return Values.GetEnumerator();
        }

        public IPointOfView this[int index]
        {
            get
            {
                // Follows the dictionary's enumeration order rather than Position, and returns
                // null for an index out of range; SortedByPosition gives the positional order.
                return this.Values.ElementAtOrDefault(index);
            }
        }

        public new IPointOfView this[Guid guid]
        {
            get
            {
                // An unknown id returns null instead of throwing KeyNotFoundException like the
                // base indexer.
                if (ContainsKey(guid) == false)
                    return null;

                return base[guid];
            }
        }


        public IPointOfView this[string uniqueName]
        {
            get
            {
                // Matches UniqueName without regard to case and returns the first match, or null.
                return Values.FirstOrDefault(pov => string.Compare(pov.UniqueName, uniqueName, true) == 0);
            }
        }

        public AlnoLix.ObjectModel.CollectionPermissionAccess Permission
        {
            get
            {
                AlnoLix.ObjectModel.CollectionPermissionAccess result = AlnoLix.ObjectModel.CollectionPermissionAccess.Read;
                // Read access is always granted; Insert is added only when the root folder's
                // permission includes the Modify flag.
                if (((folder.RootFolder).Permission & AlnoLix.ObjectModel.ObjectPermissionAccess.Modify) == AlnoLix.ObjectModel.ObjectPermissionAccess.Modify)
                    result |= AlnoLix.ObjectModel.CollectionPermissionAccess.Insert;
                return result;
            }
        }

        public IEnumerable<IPointOfView> SortedByPosition
        {
            get
            {
                return this.Values.OrderBy(p => p, Comparers.POVPositionComparer);
            }
        }

        public bool Refresh()
        {
            // A built-in parent has no POVs, so refreshing it does nothing and still reports
            // success.
            if (!CanHavePovs)
                return true;

            // The stored POV list is reloaded before the collection is rebuilt, so FillCollection
            // sees the current list. Each new wrapper then refreshes its own state.
            RootFolder.DWFolder.ReportingPOVs.Refresh(true);
            Clear();
            FillCollection();

            foreach (IPointOfView pov in this)
                pov.Refresh();

            if (Refreshed != null)
                Refreshed(this, new EventArgs());

            return true;
        }

        public IPointOfView Add(string uniqueName)
        {
            // POVs are created only by the overloads that take a global list.
            throw new NotImplementedException("This method cannot be used for POV creation.");
        }

        public IPointOfView Add(string uniqueName, string name, Torvodex.Olap.ObjectModel.IGlobalList list)
        {
            return AddInternal(uniqueName, name, list);
        }

        public IPointOfView Add(string uniqueName, Torvodex.Olap.ObjectModel.IGlobalList list)
        {
            // The display name defaults to the unique name.
            return AddInternal(uniqueName, uniqueName, list);
        }

        public bool Swap(IPointOfView a, IPointOfView b)
        {
            if (a == null || b == null)
                return false;

            var povA = a as PointOfViewBase;
            var povB = b as PointOfViewBase;
            var temp = povA.Position;
            // A position of zero or less counts as unset and is replaced by a slot past the end.
            // For example, if a has Position 3, b has 0 and Count is 5, then a gets 7 and b gets
            // 3. The checked arithmetic throws OverflowException instead of wrapping.
            povA.ChangePosition(povB.Position > 0 ? povB.Position : checked(this.Count + 2));
            povB.ChangePosition(temp > 0 ? temp : checked(this.Count + 1));

            return true;
        }

        public override string ToString()
        {
            return string.Format("POVs of {0} ({1})", this.Parent, this.Count);
        }

        #region private part

        public AlnoLix.ObjectModel.IRepositoryObject Parent
        {
            // Yields the folder when one is set, otherwise the report.
            get { return folder as AlnoLix.ObjectModel.IRepositoryObject ?? report; }
        }

        public AlnoLix.ObjectModel.IProject Project
        {
            get
            {
                // A report reaches the project through its parent folder's catalog.
                if (folder == null)
                    return report.Parent.Catalog.Parent;

                return folder.Catalog.Parent;
            }
        }

        public Folder ParentFolder
        {
            get
            {
                return folder;
            }
        }

        public Report ParentReport
        {
            get
            {
                return report;
            }
        }

        public void DeleteAll()
        {
            // The values are copied to a list first, so the dictionary can change while the
            // deletes run; Clear then empties whatever is left.
            foreach (PointOfViewBase pov in Values.ToList())
                pov.DeleteInternal();
            Clear();
        }

        public void OnDeletePov(PointOfViewBase pov)
        {
            // The POV is removed here, then the same call is made on every child folder and every
            // standard report that already holds a collection.
            Remove(pov.ID);

            if (folder != null)
            {
                foreach (Folder fld in folder.Folders)
                {
                    if (fld.POVs != null)
                        fld.POVs.OnDeletePov(pov);
                }
                foreach (Report rep in folder.Reports.Where(a => a.Type == ReportType.Standard))
                {
                    if (rep.POVs != null)
                        rep.POVs.OnDeletePov(pov);
                }
            }
        }

        private bool CanHavePovs
        {
            get
            {
                // For a report, the built-in flag of its parent folder decides.
                if (folder == null)
                    return !report.Parent.IsBuiltIn;

                return !folder.IsBuiltIn;
            }
        }

        private Folder RootFolder
        {
            // Stored POVs always live on the root folder's tree item, so both folder and report
            // collections read them from there.
            get { return (folder != null ? folder.RootFolder : report.Parent.RootFolder) as Folder; }
        }

        private IPointOfView AddInternal(string uniqueName, string name, Torvodex.Olap.ObjectModel.IGlobalList list)
        {
            // Reports, subfolders and built-in root folders are refused before any transaction
            // starts.
            if (folder == null || !folder.IsRootFolder || folder.IsBuiltIn)
                throw new InvalidOperationException("You cannot add POV on the report or sub-folder.");

            try
            {
                var root = folder.DWFolder.Root();
                // The lambda runs in one transaction on the folder's root without check-in; any
                // failure is rethrown below as a CollectionAddException.
                return AlnoLix.ObjectModel.DWCoreObjectUpdater.ExecuteInTransactionNoCheckIn<IPointOfView>(root,
                    PointOfViewBase.PreclaimList,
                    () =>
                    {
                        var project = Project;
                        var commonSubsystem = project.SubSystems[AlnoLix.ObjectModel.SubSystemType.Common] as QuateTo.ObjectModel.ICommonSubSystem;

                        // The display name is stored as a project shared string in the common
                        // subsystem, and the POV then references it.
                        var str = commonSubsystem.Strings.Add(QuateTo.ObjectModel.StringType.PointOfViewName, "PointOfView_Name", name);

                        var pov = folder.DWFolder.ReportingPOVs.Add();
                        pov.Name = uniqueName;
                        pov.ProjectSharedString = str as AlnoLix.Tree.ProjectSharedString;
                        // The POV just added is already counted, so the fourth POV gets ChildOrder
                        // 4; the value is set again and saved once the setting exists.
                        pov.ChildOrder = folder.DWFolder.ReportingPOVs.Count;
                        AlnoLix.ObjectModel.DWCoreObjectUpdater.Update(pov);

                        var povSetting = pov.ReportingPOVSettings.Add();
                        // The setting is tied to the root folder's tree item, which is how
                        // FillCollection later finds it by ReportingTreeItemID.
                        povSetting.ReportingTreeItem = folder.DWFolder;
                        povSetting.ProjectList = list as AlnoLix.Tree.ProjectList;
                        povSetting.Value = PointOfViewBase.FirstSelectionName;
                        povSetting.FormatType = new AlnoLix.Tree.IntValue((int)MemberFormat.Index_None, false);
                        AlnoLix.ObjectModel.DWCoreObjectUpdater.Update(povSetting);

                        pov.ChildOrder = folder.DWFolder.ReportingPOVs.Count;
                        AlnoLix.ObjectModel.DWCoreObjectUpdater.Update(pov);

                        // A root-level POV has no parent POV.
                        PointOfViewBase result = OnAddPov(null, pov, povSetting);

                        if (Added != null)
                            Added(this, new PointOfViewEventArgs(result));

                        return result;
                    });
            }
            catch (Exception ex)
            {
                throw new EltaNor.Common.Exceptions.CollectionAddException(folder.Catalog.Parent.Parent.Parent.Parent, ex, AlnoLix.Tree.ReportingPOV.ObjectName());
            }
        }

        private PointOfViewBase OnAddPov(PointOfViewBase parent, AlnoLix.Tree.ReportingPOV pov, AlnoLix.Tree.ReportingPOVSetting setting)
        {
            PointOfViewBase result;
            // Only a root folder gets a RootPointOfView with the stored POV and setting.
            // Descendants get a ChildPointOfView that wraps the parent's new object and has no
            // setting of its own yet.
            if (folder != null && folder.IsRootFolder)
                result = new RootPointOfView(this, pov, setting);
            else
                result = new ChildPointOfView(this, parent, null);

            Add(result.ID, result);

            if (folder != null)
            {
                // Each child collection adds its own wrapper and recurses again, so the new POV
                // reaches the whole subtree below this folder.
                foreach (Folder fld in folder.Folders)
                {
                    if (fld.POVs != null)
                        fld.POVs.OnAddPov(result, pov, null);
                }
                foreach (Report rep in folder.Reports.Where(a => a.Type == ReportType.Standard))
                {
                    if (rep.POVs != null)
                        rep.POVs.OnAddPov(result, pov, null);
                }
            }

            return result;
        }

        private void FillCollection()
        {
            if (!CanHavePovs)
                return;

            var isRootFolder = folder != null && folder.IsRootFolder;
            var parentPOVs = folder != null ? folder.Parent.PointOfViews : report.Parent.PointOfViews;

            foreach (AlnoLix.Tree.ReportingPOV dwPov in RootFolder.DWFolder.ReportingPOVs)
            {
                PointOfViewBase pov;
                // Picks the setting stored for this folder or report, matched by tree item id; it
                // is null when this level has no value of its own.
                var setting = dwPov.ReportingPOVSettings.Values<AlnoLix.Tree.ReportingPOVSetting>().FirstOrDefault(s => s.ReportingTreeItemID == Parent.ID);

                if (isRootFolder)
                    pov = new RootPointOfView(this, dwPov, setting);
                else
                    pov = new ChildPointOfView(this, parentPOVs[dwPov.ID] as PointOfViewBase, setting);

                Add(pov.ID, pov);
            }
        }

        #endregion

        public event EventHandler<EventArgs> Refreshed;
        public event EventHandler<PointOfViewEventArgs> Added;
    }
}
