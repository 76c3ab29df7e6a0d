/*
 * Builds the reporting catalog objects (reportings, folders, reports, repository scripts, report
 * scripts, report variables and their vars) by overriding the base reporting factory's creation
 * hooks. Reportings, folders and reports come from Internal Ex types, while scripts, variables and
 * vars come from bridaLor types. Each constructor receives only the parent. The readOnly flag and
 * any type Guid are not forwarded, so no object built here learns that flag from this factory.
 */
using System;
using AlnoLix.Tree;

namespace EltaNor.ObjectModel
{
    internal sealed class ClassFactoryReport : AlnoLix.Tree.ClassFactoryReporting
    {
        // Reportings
        protected override Reportings CreateReportings(DataObjectBase parent, Boolean readOnly)
        {
            // The readOnly argument is dropped, so ReportingsEx is built the same way for
            // read-only and writable callers.
            return new Internal.ReportingsEx(parent);
        }

        /// <summary>
        /// idType is not used, so a reporting of any type comes out as ReportingEx.
        /// </summary>
        protected override Reporting CreateReporting(DataCollectionBase parent, Guid idType, Boolean readOnly)
        {
            return new Internal.ReportingEx(parent);
        }

        // ReportingFolders
        protected override ReportingFolders CreateReportingFolders(DataObjectBase parent, Boolean readOnly)
        {
            return new Internal.FoldersEx(parent);
        }

        protected override ReportingFolder CreateReportingFolder(DataCollectionBase parent, Guid idIDReportingFolderType, Boolean readOnly)
        {
            return new Internal.FolderEx(parent);
        }

        // ReportingReports
        protected override ReportingReports CreateReportingReports(DataObjectBase parent, Boolean readOnly)
        {
            return new Internal.ReportsEx(parent);
        }

        /// <summary>
        /// Every report type Guid yields the same ReportEx; choosing a class per type would have to
        /// happen in this method.
        /// </summary>
        protected override ReportingReport CreateReportingReport(DataCollectionBase parent, Guid idIDReportingReportType, Boolean readOnly)
        {
            return new Internal.ReportEx(parent);
        }

        // ReportingScripts
        protected override ReportingScripts CreateReportingScripts(DataObjectBase parent, Boolean readOnly)
        {
            return new bridaLor.RepositoryScripts(parent);
        }

        protected override ReportingScript CreateReportingScript(DataCollectionBase parent, Boolean readOnly)
        {
            return new bridaLor.RepositoryScript(parent);
        }

        // ReportingReportScripts
        protected override ReportingReportScripts CreateReportingReportScripts(DataObjectBase parent, Boolean readOnly)
        {
            return new bridaLor.ReportScripts(parent);
        }

        protected override ReportingReportScript CreateReportingReportScript(DataCollectionBase parent, Boolean readOnly)
        {
            return new bridaLor.ReportScript(parent);
        }

        // ReportingReportVariables
        protected override ReportingReportVariables CreateReportingReportVariables(DataObjectBase parent, Boolean readOnly)
        {
            return new bridaLor.ReportDefinitionVariables(parent);
        }

        protected override ReportingReportVariable CreateReportingReportVariable(DataCollectionBase parent, Boolean readOnly)
        {
            return new bridaLor.ReportDefinitionVariable(parent);
        }

        // ReportingReportVariableVars
        protected override ReportingReportVariableVars CreateReportingReportVariableVars(DataObjectBase parent, Boolean readOnly)
        {
            // The vars below a variable use Ex types from bridaLor, not from Internal as the
            // reporting, folder and report objects above do.
            return new bridaLor.ReportingReportVariableVarsEx(parent);
        }

        protected override ReportingReportVariableVar CreateReportingReportVariableVar(DataCollectionBase parent, Boolean readOnly)
        {
            return new bridaLor.ReportingReportVariableVarEx(parent);
        }
    }
}
