/*
 * Wraps a report template for the properties pane and adds a style-sheet option that is edited
 * with the style-sheet browser. The getter wraps the current style with its localized name as the
 * caption, or an empty caption when no style is set. The setter stores the chosen style, saves the
 * report and raises a change notification.
 */
using EltaNor.ObjectModel.bridaLor;
using EltaNor.ObjectProperties.Common;

namespace EltaNor.ObjectProperties.ReportCatalog
{
    internal class ReportTemplate : ReportBase
    {
        private readonly IReportTemplate _report;

        public ReportTemplate(IReportTemplate report)
            : base(report)
        {
            _report = report;
        }

        protected override IReportBase TheReport
        {
            get { return _report; }
        }

        [Property(EditorType = EditorType.StyleSheetBrowser,
                     Category = "Category_Options",
                     Name = "Name_StyleSheet",
                     Description = "Description_StyleSheet")]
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
                if (_report.Style == value)
                    return;
                // A null item clears the style. Otherwise the item's Value is stored.
                _report.Style = value == null ? null : value.Value;
                TheReport.Update();
                // The change notification carries the Item wrapper, not the bare style.
                FireChanged("Style", value);
            }
        }
    }
}
