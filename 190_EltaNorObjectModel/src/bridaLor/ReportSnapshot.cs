/*
 * A Link report that also stores a set of variable values taken from the linked report. The
 * parameters are built on first use and dropped on refresh. SaveSnapshot fills them, and
 * OnEngineVariablesCreated pushes them into a new engine context. Updates and package export write
 * their XML definition to the underlying report.
 */
using System;

using EltaNor.Common;
using QuateTo.Tools;

using AlnoLix.ObjectModel;
using AlnoLix.Tree;
using QuateTo.ObjectModel;

namespace EltaNor.ObjectModel.bridaLor
{
    internal class ReportSnapshot : ReportLink, IReportSnapshot
    {
        private ReportSnapshotParameters parameters;

        public ReportSnapshot(ReportingReport report) : base(report) { }

        public override ReportType Type { get { return ReportType.Snapshot; } }

        #region Implementation of IReportSnapshot
        /// <summary>
        /// Builds the parameters on first access with the flag true; the cache lives until
        /// DoRefresh or UpdateDependencies replaces it.
        /// </summary>
        public IReportSnapshotParameters Parameters
        {
            get
            {
                if (parameters == null)
                    parameters = new ReportSnapshotParameters(this, true);
                return parameters;
            }
        }

        /// <summary>
        /// Nothing is recorded when no report is linked. Values come from the given context, or
        /// from the linked report's definition context when context is null.
        /// </summary>
        public void SaveSnapshot(IReportContext context)
        {
            IReport m_BaseReport = Link;
            if (m_BaseReport == null)
                return;

            IReportVariables variables = ReportDefinitionContext.ReportVariables;
            if (context != null)
                variables = context.ReportVariables;

            (Parameters as ReportSnapshotParameters).Clear();
            foreach (IReportVariable variable in variables)
            {
                // System variables are never stored, only user variables.
                if (!variable.IsSystemVariable)
                    parameters.Add(variable);
            }
        }
        #endregion

        protected override void DoRefresh()
        {
            parameters = null;
            base.DoRefresh();
        }

        /// <summary>
        /// Each stored value is copied onto the engine variable with the same UniqueName;
        /// parameters without a variable, or with no matching engine variable, are skipped.
        /// </summary>
        public override void OnEngineVariablesCreated(IReportContext engineContext)
        {
            foreach (ReportSnapshotParameter param in Parameters)
            {
                if (param.Variable != null)
                {
                    IReportVariable variable = engineContext.ReportVariables[param.Variable.UniqueName];
                    if (variable != null)
                        variable.Value = param.Value;
                }
            }
        }

        /// <summary>
        /// The definition is written back only when mode includes the XmlSnapshotDefinition flag
        /// and the parameters have been built; otherwise the current XMLReport is kept.
        /// </summary>
        public override bool UpdateSingle(UpdateMode mode)
        {
            if ((mode & UpdateMode.XmlSnapshotDefinition) == UpdateMode.XmlSnapshotDefinition &&
                parameters != null)
                this.report.XMLReport = parameters.Definition;

            return base.UpdateSingle(mode);
        }

        protected override void DoUpdate()
        {
            if (parameters != null)
                this.report.XMLReport = parameters.Definition;

            base.DoUpdate();
        }

        protected override void ExportAdditional(PackageManager manager)
        {
            base.ExportAdditional(manager);

            manager.Builder.AddXmlFragment("SnapshotParameters", (Parameters as ReportSnapshotParameters).Definition);
        }

        /// <summary>
        /// Import requires the base link import to succeed and a "SnapshotParameters" fragment to
        /// be present. The fragment is stored as the report's XML as it stands, without building
        /// parameters.
        /// </summary>
        protected override bool ImportAdditional(PackageManager manager, bool overwrite)
        {
            if (!base.ImportAdditional(manager, overwrite))
                return false;

            string xml;
            if (!manager.Loader.GetXmlFragment("SnapshotParameters", out xml))
                return false;

            report.XMLReport = xml;
            
            return true;
        }

        /// <summary>
        /// Replaces any cached parameters with new ones built with the flag false and loaded
        /// through the updater, before the base link handling runs.
        /// </summary>
        public override bool UpdateDependencies(ContextObjectIDManager updater, bool generateNewObjectIDs)
        {
            parameters = new ReportSnapshotParameters(this, false);
            parameters.LoadParameters(updater);
            return base.UpdateDependencies(updater, generateNewObjectIDs);
        }
    }
}
