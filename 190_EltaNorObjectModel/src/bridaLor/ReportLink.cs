/*
 * A report of type Link that holds no content of its own and points at another report through the
 * wrapped ReportingReport's LinkedReport. Stream, definition context, scripts, XML context and
 * variables are all taken from the linked report, and each returns null when no link is set.
 * Setting Link or Style writes to the underlying report and then refreshes the context, if there
 * is one. Package export writes the link and optional style as report references, and import
 * rebuilds them in the same order. ReportSnapshot derives from this class and reuses its link and
 * import handling.
 */
using System;

using EltaNor.Common;
using EltaNor.ObjectModel.Internal;
using EltaNor.ObjectModel.Resources;
using EltaNor.ObjectModel.bridaLor;
using AlnoLix.ObjectModel;
using AlnoLix.ServerAPI;
using AlnoLix.Tree;

namespace EltaNor.ObjectModel.bridaLor
{
    #region Report
    internal class ReportLink : ReportBase, IReportLink
    {
        public ReportLink(ReportingReport report) : base(report) { }

        public override ReportType Type { get { return ReportType.Link; } }

        /// <summary>
        /// Returns null when nothing is linked instead of calling GetStream on a null Link.
        /// </summary>
        public override StreamWrapper GetStream()
        {
            if (report.LinkedReport == null)
                return null;
            return Link.GetStream();
        }

        /// <summary>
        /// The definition context and scripts are available only when the target is a ReportBase;
        /// any other IReport, or no link, yields null.
        /// </summary>
        public override IReportContext ReportDefinitionContext
        {
            get
            {
                var res = Link as ReportBase;
                if (res == null)
                    return null;
                return res.ReportDefinitionContext;
            }
        }

        public override IReportScripts Scripts
        {
            get
            {
                var res = Link as ReportBase;
                if (res == null)
                    return null;
                return res.Scripts;
            }
        }

        #region IReportLink Members
        /// <summary>
        /// The getter unwraps the stored LinkedReport as ReportEx to reach the object-model report,
        /// and the setter stores the DWReport of the given ReportBase; null clears the link.
        /// </summary>
        public IReport Link
        {
            get
            {
                if (report.LinkedReport == null)
                    return null;
                return (report.LinkedReport as ReportEx).RealReport as IReport;
            }
            set
            {
                if (value == null)
                    report.LinkedReport = null;
                else
                    report.LinkedReport = (value as ReportBase).DWReport;

                if (context != null)
                    context.Refresh();
            }
        }

        /// <summary>
        /// Style is the linked report template, read the same way as Link; the setter goes through
        /// SetStyleInternal, which import also uses.
        /// </summary>
        public IReportStyle Style
        {
            get
            {
                if (report.ReportTemplate == null)
                    return null;
                return (report.ReportTemplate as ReportEx).RealReport as IReportStyle;
            }
            set
            {
                SetStyleInternal(value);
                if (context != null)
                    context.Refresh();
            }
        }

        public IReportBookReports ReportBooks { get { return report.ReportingBookReports as IReportBookReports; } }
        #endregion

        /// <summary>
        /// Link is always written, but Style is written only when one is set, so on import a
        /// missing "Style" element is normal.
        /// </summary>
        protected override void ExportAdditional(PackageManager manager)
        {
            PutReportToXml(manager.Builder, "Link", Link);
            if (Style != null)
            {
                PutReportToXml(manager.Builder, "Style", Style);
            }
        }

        /// <summary>
        /// Import fails in two cases: reading the "Link" element fails, or no link results. A link
        /// is applied only when the referenced report is Standard, so a reference to any other
        /// report type also ends with the error message and false. A style that cannot be read, or
        /// whose report is not of type Style, is skipped without failing the import.
        /// </summary>
        protected override bool ImportAdditional(PackageManager manager, bool overwrite)
        {
            IReportBase m_LinkReport;
            if (!GetReportFromXmlEx(manager.Loader, "Link", Parent.Catalog, out m_LinkReport))
                return false;

            if (m_LinkReport != null)
            {
                if (m_LinkReport.Type == ReportType.Standard)
                    Link = m_LinkReport as IReport;
            }
            if (Link == null)
            {
                // The error is added to the message stack reached through the catalog's parent
                // chain, so the user sees why the paste was refused.
                Parent.Catalog.Parent.Parent.Parent.Parent.MessageStack.Add(Strings.Error_PasteNonExistingReportLink);
                return false;
            }

            IReportBase m_StyleReport;
            if (GetReportFromXmlEx(manager.Loader, "Style", Parent.Catalog, out m_StyleReport))
            {
                if (m_StyleReport != null && m_StyleReport.Type == ReportType.Style)
                {
                    SetStyleInternal(m_StyleReport as IReportStyle);
                }
            }

            return true;
        }

        /// <summary>
        /// Returns true without doing anything; ReportSnapshot rebuilds its parameters here before
        /// calling this.
        /// </summary>
        public override bool UpdateDependencies(ContextObjectIDManager updater, bool generateNewObjectIDs)
        {
            return true;
        }

        public override string XMLReportContext
        {
            get
            {
                var res = Link as ReportBase;
                if (res == null)
                    return null;
                return res.DWReport.XMLContext;
            }
        }

        public override IReportVariables ReportVariables
        {
            get
            {
                var res = Link as ReportBase;
                if (res == null)
                    return null;
                return res.DWReport.ReportingReportVariables as IReportVariables;
            }
        }

        /// <summary>
        /// Returning false means a link report does not accept its parent folder changing to
        /// another type.
        /// </summary>
        public override bool OnChangeParentType(FolderType toType)
        {
            return false;
        }


        /// <summary>
        /// Reads the linked report's Guid from the "Link" element of a package, and returns
        /// Guid.Empty when that element cannot be read.
        /// </summary>
        public static Guid RetreiveLinkID(ReportPackageManager manager)
        {
            Guid guid;
            if (!manager.Loader.ReadElement<Guid>("Link", out guid))
                return Guid.Empty;
            return guid;
        }
    }
    #endregion
}
