/*
 * Models a standard report, adding a style, report parameters and points of view to what
 * ReportBase provides. Parameters and POVs are built on first access and set back to null on
 * refresh or check, so the next access rebuilds them. Export writes the style and the parameter
 * definition into the package, and import reads them back. Update and UpdateSingle write the
 * parameter definition into the report's template context. OnChangeParentType converts the report
 * when its folder changes to a template or style folder.
 */
using System;

namespace EltaNor.ObjectModel.bridaLor
{
    internal class Report : ReportBase, IReport
    {
        ReportParameters parameters = null;
        PointOfViews povs = null;

        public Report(AlnoLix.Tree.ReportingReport report) :
            base(report)
        {
        }

        public override ReportType Type
        {
            get { return ReportType.Standard; }
        }

        public IReportStyle Style
        {
            get
            {
                if (report.ReportTemplate == null)
                    return null;

                // The style is the real report object behind the stored template, or null when no
                // template is set.
                return (report.ReportTemplate as Internal.ReportEx).RealReport as IReportStyle;
            }
            set
            {
                SetStyleInternal(value);
                // Once the style has changed, the context is refreshed if one exists.
                if (context != null)
                    context.Refresh();
            }
        }

        public IReportParameters ReportParameters
        {
            get
            {
                // Built with true on first access; UpdateDependencies replaces it with a
                // false-flagged instance loaded from the updater.
                if (parameters == null)
                    parameters = new ReportParameters(this, true);

                return parameters;
            }
        }

        public IPointOfViews PointOfViews
        {
            get
            {
                if (povs == null)
                    povs = new PointOfViews(this);

                return povs;
            }
        }

        public IReportBookReports ReportBooks
        {
            get
            {
                return report.ReportingBookReports as IReportBookReports;
            }
        }

        protected override void ExportAdditional(PackageManager manager)
        {
            base.ExportAdditional(manager);

            // The style is exported only when one is set, but the parameter definition is always
            // written.
            if (Style != null)
                ReportBase.PutReportToXml(manager.Builder, "Style", Style);

            manager.Builder.AddXmlFragment("Parameters", (ReportParameters as ReportParameters).Definition);
        }

        protected override bool ImportAdditional(PackageManager manager, bool overwrite)
        {
            if (!base.ImportAdditional(manager, overwrite))
                return false;

            IReportBase report;
            // A style is applied only if the package holds one of type Style; otherwise the
            // current style is kept.
            if (ReportBase.GetReportFromXmlEx(manager.Loader, "Style", Parent.Catalog, out report) &&
                report != null && report.Type == ReportType.Style)
                SetStyleInternal(report as IReportStyle);

            string templateContext;
            // The fragment goes straight into the template context; a parameters object already
            // cached is not reset here.
            if (manager.Loader.GetXmlFragment("Parameters", out templateContext))
                this.report.XMLTemplateContext = templateContext;

            return true;
        }

        public override bool UpdateDependencies(EltaNor.Common.ContextObjectIDManager updater, bool generateNewObjectIDs)
        {
            if (!base.UpdateDependencies(updater, generateNewObjectIDs))
                return false;

            // replace with parameters object
            parameters = new ReportParameters(this, false);
            parameters.LoadParameters(updater);

            return true;
        }

        public override bool CollectDependencies(EltaNor.Common.ContextObjectIDManager collector)
        {
            if (!base.CollectDependencies(collector))
                return false;

            (ReportParameters as ReportParameters).CollectDependencies(collector);

            return true;
        }

        protected override void DoRefresh()
        {
            // Parameters are dropped so the next access rebuilds them, while a POV collection that
            // already exists is refreshed in place.
            parameters = null;
            if (povs != null)
                povs.Refresh();

            base.DoRefresh();
        }

        public override bool UpdateSingle(UpdateMode mode)
        {
            // The definition is written back only for the XmlTemplateContext flag, and only when
            // parameters were loaded.
            if((mode & UpdateMode.XmlTemplateContext) == UpdateMode.XmlTemplateContext && parameters != null)
                report.XMLTemplateContext = parameters.Definition;

            return base.UpdateSingle(mode);
        }

        protected override void DoUpdate()
        {
            if(povs != null)
                foreach (IPointOfView pov in povs)
                    pov.Update();

            // Auto check-in is switched off before the base update, and this method does not
            // switch it back on.
            AlnoLix.ObjectModel.DWCoreObjectUpdater.AutoCheckIn = false;

            if (parameters != null)
                report.XMLTemplateContext = parameters.Definition;

            base.DoUpdate();
        }

        public override bool OnChangeParentType(FolderType toType)
        {
            if (toType == FolderType.Standard)
                return true;

            if (toType == FolderType.Template)
            {
                // A template report keeps no POVs and no style.
                DeleteAllPOVs();
                Style = null;
                Type = ReportType.Template;

                return true;
            }

            if (toType == FolderType.Style)
            {
                DeleteAllPOVs();
                string xmlCode;
                IReportingSubSystem reportingSubsystem = (Parent.Catalog.Parent.SubSystems[AlnoLix.ObjectModel.SubSystemType.Reporting] as IReportingSubSystem);
                // The POVs are already deleted when this callback runs, so a false return leaves
                // the report without POVs and keeps its type.
                if (!(reportingSubsystem as ReportingSubSystem).Callback.GetXmlDefinition(this, out xmlCode))
                    return false;

                report.XMLTemplate = xmlCode;
                Style = null;
                Type = ReportType.Style;

                return true;
            }

            // Any other folder type is refused.
            return false;
        }

        #region pov methods

        public PointOfViews POVs
        {
            // Unlike PointOfViews, this returns the field without building it, so add and delete
            // propagation only reaches collections that already exist.
            get { return povs; }
        }

        public void DeleteAllPOVs()
        {
            (PointOfViews as PointOfViews).DeleteAll();
            povs = null;
        }

        #endregion

        public override void RefreshAfterCheck()
        {
            base.RefreshAfterCheck();
            // The collection is dropped so it is rebuilt on next access.
            povs = null;
        }
    }
}
