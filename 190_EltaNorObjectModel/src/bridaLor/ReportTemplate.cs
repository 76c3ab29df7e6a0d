/*
 * Represents a template report that may link to a style report and owns a parameter set stored as
 * XML in XMLTemplateContext. The parameter object is built on first use and dropped on refresh;
 * DoUpdate and UpdateSingle copy its XML back before the base update, but only once it has been
 * built. Export writes the style reference and the parameter XML, import reads them back, and
 * dependency collection and remapping also go through the parameters. Moving to a style folder
 * first asks the reporting subsystem's callback for an XML definition and refuses the move if none
 * is given.
 */
using System;

namespace EltaNor.ObjectModel.bridaLor
{
    using Common;
    using AlnoLix.ObjectModel;
    using AlnoLix.Tree;
    using EltaNor.ObjectModel;
    using EltaNor.ObjectModel.Internal;

    internal class ReportTemplate : ReportBase, IReportTemplate
    {
        #region Fields
        private ReportParameters parameters;
        #endregion

        #region Construction
        public ReportTemplate(AlnoLix.Tree.ReportingReport report)
            : base(report)
        {
        }
        #endregion

        #region Implementation
        public override ReportType Type
        {
            get { return ReportType.Template; }
        }
        public IReportStyle Style
        {
            get 
            {
                // The style is read through the underlying template link; RealReport of that
                // wrapper is cast, so a linked report that is not a style gives null.
                if (report.ReportTemplate == null)
                    return null;

                return (report.ReportTemplate as ReportEx).RealReport as IReportStyle;
            }
            set
            {
                SetStyleInternal(value);
                // After the link changes, an existing definition context is refreshed.
                if (context != null)
                    context.Refresh();
            }
        }
        public IReportParameters ReportParameters
        {
            get
            {
                if (parameters == null)
                    parameters = new ReportParameters(this, true);

                return parameters;
            }
        }
        protected override void DoRefresh()
        {
            parameters = null;
            base.DoRefresh();
        }
        public override bool UpdateSingle(UpdateMode mode)
        {
            // The parameter XML is written only when the mode includes XmlTemplateContext and the
            // parameters have been built; otherwise the stored XML stays unchanged.
            if ((mode & UpdateMode.XmlTemplateContext) == UpdateMode.XmlTemplateContext
                && parameters != null)
                report.XMLTemplateContext = parameters.Definition;

            return base.UpdateSingle(mode);
        }
        protected override void DoUpdate()
        {
            if (parameters != null)
                report.XMLTemplateContext = parameters.Definition;
            base.DoUpdate();
        }
        protected override void ExportAdditional(PackageManager manager)
        {
            base.ExportAdditional(manager);
            // The style reference is exported only when one is set, while the parameter XML is
            // always written, building the parameters if needed.
            if (Style != null)
                ReportBase.PutReportToXml(manager.Builder, "Style", Style);
            manager.Builder.AddXmlFragment("Parameters", (ReportParameters as ReportParameters).Definition);
        }
        protected override bool ImportAdditional(PackageManager manager, bool overwrite)
        {
            if (!base.ImportAdditional(manager, overwrite))
                return false;

            IReportBase style;
            // An imported style is applied only when it is found and its type is Style; otherwise
            // the current link stays.
            if (ReportBase.GetReportFromXmlEx(manager.Loader, "Style", Parent.Catalog, out style) &&
                style != null && style.Type == ReportType.Style)
                SetStyleInternal(style as IReportStyle);

            string xmlParameters;
            if (manager.Loader.GetXmlFragment("Parameters", out xmlParameters))
                report.XMLTemplateContext = xmlParameters;

            return true;
        }
        public override bool UpdateDependencies(ContextObjectIDManager updater, bool generateNewObjectIDs)
        {
            if (!base.UpdateDependencies(updater, generateNewObjectIDs))
                return false;

            // Any cached parameters are replaced by a fresh set loaded through the updater.
            parameters = new ReportParameters(this, false);
            parameters.LoadParameters(updater);
            return true;
        }

        public override bool CollectDependencies(Common.ContextObjectIDManager collector)
        {
            if (!base.CollectDependencies(collector))
                return false;

            (ReportParameters as ReportParameters).CollectDependencies(collector);
            return true;
        }

        public override bool OnChangeParentType(FolderType toType)
        {
            if (toType == FolderType.Template)
                return true;
            if (toType == FolderType.Standard)
            {
                // Moving to a standard folder only changes the type; the parameter XML is kept.
                Type = ReportType.Standard;
                return true;
            }
            if (toType == FolderType.Style)
            {
                string xmlDefinition;
                var parentSubsystem = Parent.Catalog.Parent.SubSystems[SubSystemType.Reporting]
                    as IReportingSubSystem;
                // If the callback reports failure, the move is refused before anything is changed.
                if (!(parentSubsystem as ReportingSubSystem).Callback.GetXmlDefinition(this, out xmlDefinition))
                    return false;

                report.XMLTemplate = xmlDefinition;
                Type = ReportType.Style;
                // The style link is cleared last; its setter also refreshes the context if there
                // is one.
                Style = null;
                return true;	
            }
            return false;
        }
        #endregion
    }
}
