/*
 * Represents a style report whose content is a spreadsheet-workbook XML document kept as text in
 * the underlying report's XMLTemplate. Definition parses that text on first read and caches it;
 * setting it writes the text back, and a refresh drops the cache so the next read parses again.
 * Export and import carry the text as a StyleDefinition fragment, each update notifies the
 * catalog, and moving to a standard or template folder clears the XML and changes the report type.
 */
using System;
using System.Xml;

namespace EltaNor.ObjectModel.bridaLor
{
    using Common;
    using AlnoLix.ObjectModel;
    using AlnoLix.Tree;
    using EltaNor.ObjectModel;

    internal class ReportStyle : ReportBase, IReportStyle
    {
        #region Fields
        /// <summary>
        /// Parsed copy of XMLTemplate; null until first read and again after each refresh.
        /// </summary>
        private XmlDocument definition;
        #endregion

        #region Construction
        public ReportStyle(ReportingReport report)
            : base(report)
        {
        }
        #endregion

        #region Implementation
        public override ReportType Type
        {
            get { return ReportType.Style; }
        }
        public XmlDocument Definition
        {
            get
            {
                // Parsed with no external resolver; malformed stored XML makes LoadXml throw on
                // this read.
                if (definition == null)
                {
                    definition = new XmlDocument();
                    definition.XmlResolver = null;
                    definition.LoadXml(report.XMLTemplate);
                }

                return definition;
            }
            set
            {
                definition = value;
                // Setting null stores the minimal workbook from EmptyDefinition, so XMLTemplate
                // still holds parseable text; the cache stays null and the next read parses that
                // workbook.
                if (definition == null)
                    report.XMLTemplate = EmptyDefinition;
                else
                    report.XMLTemplate = definition.InnerXml;
            }
        }
        public static string EmptyDefinition
        {
            get
            {
                return "<?xml version=\"1.0\"?>" +
                        "<OnVisionWorkbook xmlns=\"urn:schemas-microsoft-com:office:spreadsheet\"" +
                        " xmlns:o=\"urn:schemas-microsoft-com:office:office\"" +
                        " xmlns:x=\"urn:schemas-microsoft-com:office:excel\"" +
                        " xmlns:ss=\"urn:schemas-microsoft-com:office:spreadsheet\"" +
                        " xmlns:html=\"http://www.w3.org/TR/REC-html40\">" +
                        "<Worksheet ss:Name=\"Report\" ss:Type=\"onVision\" ss:Version=\"4\" ss:ReportName=\"Report\"></Worksheet>" +
                        "</OnVisionWorkbook>";
            }
        }
        protected override void ExportAdditional(PackageManager manager)
        {
            base.ExportAdditional(manager);
            manager.Builder.AddXmlFragment("StyleDefinition", Definition.DocumentElement);
        }
        protected override bool ImportAdditional(PackageManager manager, bool overwrite)
        {
            if (!base.ImportAdditional(manager, overwrite))
                return false;

            string xmlStyleDefinition;
            // When the package has no StyleDefinition fragment, the current XML is kept and the
            // import still succeeds.
            if (manager.Loader.GetXmlFragment("StyleDefinition", out xmlStyleDefinition))
                report.XMLTemplate = xmlStyleDefinition;

            return true;
        }
        protected override void DoRefresh()
        {
            base.DoRefresh();
            definition = null;
        }
        public override void OnUpdated()
        {
            base.OnUpdated();
            (Parent.Catalog as ReportCatalog).OnStyleReportChanged(this);
        }
        /// <summary>
        /// A style folder keeps the report as it is; a standard or template folder drops the XML
        /// and changes the type; any other folder type is refused with false.
        /// </summary>
        public override bool OnChangeParentType(FolderType toType)
        {
            if (toType == FolderType.Style)
                return true;
            else if (toType == FolderType.Standard)
            {
                report.XMLTemplate = null;
                Type = ReportType.Standard;
                return true;
            }
            else if (toType == FolderType.Template)
            {
                report.XMLTemplate = null;
                Type = ReportType.Template;
                return true;
            }
            return false;
        }
        #endregion
    }
}
