/*
 * Builds and replays revision histories for five kinds of reporting objects: a point of view, a
 * report variable, a report script, a report and a folder. Each collection fills its records in
 * its constructor by wrapping every stored history row in a History entry, attaching the matching
 * history of dependent objects as children where it has any, and then sorting all entries by time
 * with the base comparer. Rollback takes one such entry, checks the object out, copies the stored
 * values back, updates the object and then rolls back each child in order. It stops with false at
 * the first child that fails, leaving earlier changes applied.
 */
using System.IO;
using AlnoLix.ObjectModel;
using AlnoLix.Tree;

namespace EltaNor.ObjectModel.bridaLor
{
    /// <summary>
    /// Merges a point of view's own history with the history of its settings, so one entry can
    /// restore both together with the point of view's name.
    /// </summary>
    internal class PointOfViewHistoryCollection : HistoryCollection
    {
        #region Fields
        private PointOfViewBase pov;
        #endregion

        #region Construction
        /// <summary>
        /// FillCollection runs here, so the backing point-of-view and settings objects and the name
        /// history must be reachable when the collection is created.
        /// </summary>
        public PointOfViewHistoryCollection(PointOfViewBase _pov)
        {
            pov = _pov;
            FillCollection();
        }
        #endregion

        #region Implementation
        public override Root Root
        {
            get { return pov.DWPointOfView.Root(); }
        }
        /// <summary>
        /// Expects Records[0] to be the point-of-view row and, when present, Records[1] to be the
        /// settings row, as FillCollection lays them out; with no settings row the point of view is
        /// switched to inherit its settings instead.
        /// </summary>
        public override bool Rollback(IHistory history)
        {
            History objectHistory = history as History;
            ReportingPOVHistory povHistory = objectHistory.Records[0] as ReportingPOVHistory;
			ReportingPOVSettingHistory settingsHistory = objectHistory.Records.Count > 1 ?
				objectHistory.Records[1] as ReportingPOVSettingHistory : null;
            
            pov.CheckOutInternal();
            pov.Description = povHistory.Description;

			if (settingsHistory != null)
			{
                Torvodex.Olap.ObjectModel.IOlapSubSystem os;
                // The OLAP subsystem that owns the global lists is reached through the parent
                // folder's catalog when there is a parent folder, otherwise through the parent
                // report's catalog.
                if (pov.Parent.ParentFolder != null)
                    os = pov.Parent.ParentFolder.Catalog.Parent.SubSystems[SubSystemType.Olap] as Torvodex.Olap.ObjectModel.IOlapSubSystem;
                else
                    os = pov.Parent.ParentReport.Parent.Catalog.Parent.SubSystems[SubSystemType.Olap] as Torvodex.Olap.ObjectModel.IOlapSubSystem;

                pov.Visible = !settingsHistory.IsHidden;
				// The lists are indexed by the stored project list ID; the as-cast gives null when
				// the entry found is not a global list.
				pov.List = os.Lists[settingsHistory.IDProjectList] as Torvodex.Olap.ObjectModel.IGlobalList;
				pov.Selection = settingsHistory.Value;
				// A null stored format maps to Index_None; otherwise the stored number is cast
				// straight to MemberFormat.
				pov.Format = settingsHistory.FormatType.Null ? MemberFormat.Index_None : (MemberFormat)settingsHistory.FormatType.Value;
			}
			else
				pov.InheritSettings = true;

			// All restored values are written by this one update, before any child rollback runs.
			pov.UpdateInternal();

            foreach (IHistory child in objectHistory.Children)
            {
                if (!child.Rollback())
                    return false;
            }
			return true;
		}
		protected override void FillCollection()
		{
			// In each combined entry First is the point-of-view row, Second the settings row, and
			// FirstIsPrimary chooses whose stamp time stands for the pair.
			var combinedHistory = CombineHistory(pov.DWPointOfView.History,
				pov.DWPointOfViewSetting.History);

			records.Clear();
			foreach (CombinedHistoryEntry entry in combinedHistory)
			{
                History oh = new History(this);
                // A settings change with no point-of-view row of its own is paired with the last
                // point-of-view row, so Records[0] is filled for every entry Rollback may receive.
                if (entry.First == null)
                {
                    HistoryBase hb = pov.DWPointOfView.History[pov.DWPointOfView.History.Count - 1];
                    oh.Records.Add(hb);
                }
                else
                    oh.Records.Add(entry.First);

                // The settings row is kept only while the point of view does not inherit settings;
                // PrimaryRecord 1 then marks that row, not Records[0], as primary.
                if (!pov.InheritSettings && entry.Second != null)
                {
                    oh.Records.Add(entry.Second);
                    if (!entry.FirstIsPrimary)
                        oh.PrimaryRecord = 1;
                }

                // The name history is looked up by the primary row's stamp time; if nothing
                // matches, the last name row is taken, and an empty name history leaves the entry
                // with no children.
                AlnoLix.ObjectModel.History ch = pov.Name.History[entry.FirstIsPrimary ? entry.First.StampTime : entry.Second.StampTime]
					as AlnoLix.ObjectModel.History;

                if (ch == null && pov.Name.History.Count > 0)
                    ch = pov.Name.History[pov.Name.History.Count - 1] as AlnoLix.ObjectModel.History;
                if (ch != null)
                    oh.Children.Add(ch);

				records.Add(oh);
			}

            // Sorting after all entries are built orders them by time through the base comparer,
            // whatever order CombineHistory returned.
            records.Sort(new System.Comparison<IHistory>(base.SortByTime));
        }
		#endregion
	}

    /// <summary>
    /// Keeps one entry per history row of a report variable, with no child histories.
    /// </summary>
    internal class ReportVariableHistoryCollection : HistoryCollection
    {
        #region Fields
        private ReportDefinitionVariable variable;
        #endregion

        #region Construction
        public ReportVariableHistoryCollection(ReportDefinitionVariable _variable)
        {
            variable = _variable;
            FillCollection();
        }
        #endregion

        #region Implementation
        public override Root Root
        {
            get { return variable.Root(); }
        }
        public override bool Rollback(IHistory history)
        {
            History objectHistory = history as History;
            ReportingReportVariableHistory varHistory = objectHistory.Records[0] as ReportingReportVariableHistory;

            variable.CheckOut();
            variable.Name = varHistory.Name;
            variable.Description = varHistory.Description;
            // Only a stored Persistency of exactly 1 makes the variable persistent; any other
            // value clears it.
            variable.IsPersistent = varHistory.Persistency == 1;
            variable.Update();

            foreach (IHistory child in objectHistory.Children)
            {
                if (!child.Rollback())
                    return false;
            }
            return true;
        }
        protected override void FillCollection()
        {
            // The variable is used here as a ReportingReportVariable, whose history rows are
            // wrapped one per entry.
            ReportingReportVariable dwVariable = variable;
            records.Clear();

            History oh;
            for (var i = 0; (i <= (dwVariable.History.Count - 1)); i = (i + 1))
            {
                oh = new History(this);
                oh.Records.Add(dwVariable.History[i]);
                records.Add(oh);
            }

            records.Sort(new System.Comparison<IHistory>(base.SortByTime));
        }
        #endregion
    }

    /// <summary>
    /// Keeps one entry per history row of the script behind a report script, with no child
    /// histories.
    /// </summary>
    internal class ReportScriptHistoryCollection : HistoryCollection
    {
        #region Fields
        private ReportScript script;
        #endregion

        #region Construction
        public ReportScriptHistoryCollection(ReportScript _script)
        {
            script = _script;
            FillCollection();
        }
        #endregion

        #region Implementation
        public override Root Root
        {
            get { return script.Root(); }
        }
        public override bool Rollback(IHistory history)
        {
            History objectHistory = history as History;
            ReportingScriptHistory scriptHistory = objectHistory.Records[0] as ReportingScriptHistory;
            script.CheckOut();
            script.Code = scriptHistory.Script;
            // ReportingScript is cast to RepositoryScript to translate the stored language ID into
            // the language value the script expects.
            script.Language = (script.ReportingScript as RepositoryScript).TransformScriptLanguage(
                scriptHistory.IDReportingScriptLanguage);
            script.Update();

            foreach (IHistory child in objectHistory.Children)
            {
                if (!child.Rollback())
                    return false;
            }
            return true;
        }
        protected override void FillCollection()
        {
            records.Clear();

            History oh;
            for (int i = 0; i < script.ReportingScript.History.Count; i++)
            {
                oh = new History(this);
                oh.Records.Add(script.ReportingScript.History[i]);
                records.Add(oh);
            }

            records.Sort(new System.Comparison<IHistory>(base.SortByTime));
        }
        #endregion
    }

    internal class ReportHistoryCollection : HistoryCollection
    {
        #region Fields
        private ReportBase report;
        #endregion

        #region Construction
        public ReportHistoryCollection(ReportBase _report)
        {
            report = _report;
            FillCollection();
        }
        #endregion

        #region Implementation
        public override Root Root
        {
            get { return report.DWReport.Root(); }
        }
        public override bool Rollback(IHistory history)
        {
            History objectHistory = history as History;
            // Auto check-in stays off while the report and its children are rolled back together.
            // It is turned back on however the rollback ends.
            DWCoreObjectUpdater.AutoCheckIn = false;
            try
            {

            // Records[0] holds the report row; the fields after the description are restored
            // according to the concrete report type.
            ReportingReportHistory reportHistory = objectHistory.Records[0] as ReportingReportHistory;
            report.CheckOutInternal();
            report.Description = reportHistory.Description;
            (report.ReportDefinitionContext as ReportContext).Definition = reportHistory.XMLContext;

            // A plain report gets its file stream, style and parameter XML back; a style report
            // gets its template XML and stream; a template report gets its parameter XML.
            Report simpleReport = report as Report;
            if (simpleReport != null)
            {
                simpleReport.SetStreamInternal(reportHistory.FileStream);
                // An empty template ID means the report had no style; otherwise the style is
                // looked up in the catalog, and the as-cast yields null if the report found is not
                // a style.
                if (reportHistory.IDReportTemplate != System.Guid.Empty)
                    simpleReport.Style = simpleReport.Parent.Catalog.FindReport(reportHistory.IDReportTemplate)
                        as IReportStyle;
                else
                    simpleReport.Style = null;
                
                (simpleReport.ReportParameters as ReportParameters).Definition = reportHistory.XMLTemplateContext;
            }
            ReportStyle styleReport = report as ReportStyle;
            if (styleReport != null)
            {
                System.Xml.XmlDocument definition = new System.Xml.XmlDocument();
                // With no resolver, loading the stored template XML fetches no external resources.
                definition.XmlResolver = null;
                definition.LoadXml(reportHistory.XMLTemplate);
                styleReport.Definition = definition;
                styleReport.SetStreamInternal(reportHistory.FileStream);
            }
            ReportTemplate templateReport = report as ReportTemplate;
            if (templateReport != null)
            {
                (templateReport.ReportParameters as ReportParameters).Definition = reportHistory.XMLTemplateContext;
            }

            // The report itself is written before its name, variable, script and point-of-view
            // histories are rolled back as children.
            report.UpdateInternal();

            foreach (IHistory child in objectHistory.Children)
            {
                if (!child.Rollback())
                    return false;
            }
            return true;
            }
            finally
            {
                DWCoreObjectUpdater.AutoCheckIn = true;
            }
        }
        protected override void FillCollection()
        {
            records.Clear();
            for (var i = 0; i <= (report.DWReport.History.Count - 1); ++i)
            {
                History oh = new History(this);
                // This row's stamp time selects the matching row from each dependent history;
                // where none matches, that history's last row is taken instead.
                System.DateTime stampTime = report.DWReport.History[i].StampTime;
                oh.Records.Add(report.DWReport.History[i]);
                AlnoLix.ObjectModel.History ch = report.Name.History[stampTime] as
                    AlnoLix.ObjectModel.History;

                if (ch == null)
                    ch = report.Name.History[report.Name.History.Count - 1] as AlnoLix.ObjectModel.History;
                oh.Children.Add(ch);
                // Variables, scripts and points of view are the report's current ones, so an
                // object no longer attached to the report contributes no child, even to older
                // entries.
                var definition = report.ReportDefinitionContext;
                foreach (IReportDefinitionVariable reportVariable in definition.ReportVariables)
                {
                    ch = reportVariable.History[stampTime] as AlnoLix.ObjectModel.History;
                    if (ch == null)
                        ch = reportVariable.History[reportVariable.History.Count - 1] as AlnoLix.ObjectModel.History;
                    if (ch != null)
                        oh.Children.Add(ch);
                }

                foreach (IReportScript scriptVariable in report.Scripts)
                {
                    ch = scriptVariable.History[stampTime] as AlnoLix.ObjectModel.History;
                    if (ch == null)
                        ch = scriptVariable.History[scriptVariable.History.Count - 1] as AlnoLix.ObjectModel.History;
                    if (ch != null)
                        oh.Children.Add(ch);
                }

                // Points of view are collected only for a plain report.
                Report simpleReport = report as Report;
                if (simpleReport != null)
                {
                    foreach (IPointOfView povGlobal in simpleReport.PointOfViews)
                    {
                        ch = povGlobal.History[stampTime] as AlnoLix.ObjectModel.History;
                        if (ch == null)
                            ch = povGlobal.History[povGlobal.History.Count - 1] as AlnoLix.ObjectModel.History;
                        if (ch != null)
                            oh.Children.Add(ch);
                    }
                }

                records.Add(oh);
            }

            records.Sort(new System.Comparison<IHistory>(base.SortByTime));
        }
        #endregion
    }

    /// <summary>
    /// Keeps one entry per folder history row, with the folder name and the folder's points of view
    /// as children.
    /// </summary>
    internal class FolderHistoryCollection : HistoryCollection
    {
        #region Fields
        private Folder folder;
        #endregion

        #region Construction
        public FolderHistoryCollection(Folder _folder)
        {
            folder = _folder;
            FillCollection();
        }
        #endregion

        #region Implementation
        public override Root Root
        {
            get { return folder.DWFolder.Root(); }
        }
        /// <summary>
        /// Only the description is restored here; the name and points of view come back through the
        /// children.
        /// </summary>
        public override bool Rollback(IHistory history)
        {
            History objectHistory = history as History;
            // Auto check-in is handled as in the report rollback and turned back on in finally,
            // however the rollback ends.
            DWCoreObjectUpdater.AutoCheckIn = false;
            try
            {
            ReportingFolderHistory folderHistory = objectHistory.Records[0] as ReportingFolderHistory;

            folder.CheckOutInternal();
            folder.Description = folderHistory.Description;
            folder.UpdateInternal();

            foreach (IHistory child in objectHistory.Children)
            {
                if (!child.Rollback())
                    return false;
            }
            return true;
            }
            finally
            {
                DWCoreObjectUpdater.AutoCheckIn = true;
            }
        }
        protected override void FillCollection()
        {
            records.Clear();
            // Children are matched the same way as for reports: by the row's stamp time, falling
            // back to the last row of each history.
            for (var i = 0; i <= (folder.DWFolder.History.Count - 1); ++i)
            {
                History oh = new History(this);
                System.DateTime stampTime = folder.DWFolder.History[i].StampTime;
                oh.Records.Add(folder.DWFolder.History[i]);
                AlnoLix.ObjectModel.History ch = folder.Name.History[stampTime] as
                    AlnoLix.ObjectModel.History;

                if (ch == null)
                    ch = folder.Name.History[folder.Name.History.Count - 1] as AlnoLix.ObjectModel.History;
                oh.Children.Add(ch);

                foreach (IPointOfView povGlobal in folder.PointOfViews)
                {
                    ch = povGlobal.History[stampTime] as AlnoLix.ObjectModel.History;
                    if (ch == null)
                        ch = povGlobal.History[povGlobal.History.Count - 1] as AlnoLix.ObjectModel.History;
                    if (ch != null)
                        oh.Children.Add(ch);
                }
                records.Add(oh);
            }
            
            records.Sort(new System.Comparison<IHistory>(base.SortByTime));
        }
        #endregion
    }
}
