/*
 * Exposes a wrapped IReportLink to a property editor: the IReport it links to (chosen with the
 * report browser editor), a style sheet, and two writeback settings. Each setter writes to the
 * wrapped link, calls Update on TheReport, which returns that same object, and then calls
 * FireChanged. Unlike the Report wrapper, it has no report wizard setting.
 */
using EltaNor.ObjectProperties.Common;
using EltaNor.ObjectProperties.Common.TypeConverters;
using EltaNor.ObjectProperties.Resources;
using EltaNor.ObjectModel;
using EltaNor.ObjectModel.bridaLor;
using IReport = EltaNor.ObjectModel.bridaLor.IReport;
using WritebackMode = EltaNor.ObjectModel.bridaLor.WritebackMode;

namespace EltaNor.ObjectProperties.ReportCatalog
{
    internal class ReportLink : ReportBase
    {
        private readonly IReportLink _report;

        public ReportLink(IReportLink report)
            : base(report)
        {
            _report = report;
        }

        /// <summary>
        /// Same object as _report, typed as IReportBase for the base class and for the writeback
        /// getters.
        /// </summary>
        protected override IReportBase TheReport
        {
            get { return _report; }
        }

        [Property(EditorType = EditorType.ReportBrowser, Category = "Category_General",
        Name = "Name_Link", Description = "Description_Link")]
        public Item<IReport> Link
        {
            get
            {
                // Built fresh on each read. Caption is the linked report's LocalizedName, or empty
                // when no report is linked.
                return new Item<IReport>
                {
                    Value = _report.Link,
                    Caption = _report.Link == null ? string.Empty : _report.Link.LocalizedName
                };
            }
            set
            {
                if (_report.Link != value)
                {
                    // A null Item removes the link; otherwise its Value becomes the linked report.
                    // Update is then called before the change is announced under "Link".
                    _report.Link = value == null ? null : value.Value;
                    TheReport.Update();
                    FireChanged("Link", value);
                }
            }
        }

        [Property(EditorType = EditorType.StyleSheetBrowser, Category = "Category_Options",
        Name = "Name_StyleSheet", Description = "Description_StyleSheet")]
        public Item<IReportStyle> StyleSheet
        {
            get
            {
                return new Item<IReportStyle>
                {
                    Value = _report.Style,
                    Caption = _report.Style == null ? string.Empty : _report.Style.LocalizedName
                };
            }
            set
            {
                if (_report.Style != value)
                {
                    // A null Item clears the style; otherwise its Value is stored.
                    _report.Style = value == null ? null : value.Value;
                    TheReport.Update();
                    FireChanged("Style", value);
                }
            }
        }

        [Property(TypeConverter = typeof(EnumTypeConverter), Category = "Category_Options",
        Name = "Name_ImmediateWriteback", Description = "Description_ImmediateWriteback")]
        public WritebackMode ImmediateWriteback
        {
            get { return TheReport.Settings.ImmediateWriteback; }
            set
            {
                // Always calls Update and FireChanged, even when the mode is unchanged.
                _report.Settings.ImmediateWriteback = value;
                TheReport.Update();
                FireChanged("##ANY", value);
            }
        }

        [Property(TypeConverter = typeof(EnumTypeConverter), Category = "Category_Options",
        Name = "Name_WritebackBehavior", Description = "Description_WritebackBehavior")]
        public WritebackBehavior WritebackBehavior
        {
            get { return TheReport.Settings.WritebackBehavior; }
            set
            {
                // As with the writeback mode, no comparison is made before Update and FireChanged.
                _report.Settings.WritebackBehavior = value;
                TheReport.Update();
                FireChanged("##ANY", value);
            }
        }
    }
}
