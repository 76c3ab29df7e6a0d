/*
 * Exposes a wrapped IReport to a property editor through attributed properties: style sheet,
 * editing by the report wizard, and two writeback settings. Each setter writes to the wrapped
 * report, calls Update on TheReport (the same object), and then calls FireChanged, in that order.
 * The wizard setter skips all three steps when the value is unchanged; the writeback setters
 * always run them.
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
    internal class Report : ReportBase
    {
        private readonly IReport _report;

        public Report(IReport report)
            : base(report)
        {
            _report = report;
        }

        [Property(EditorType = EditorType.StyleSheetBrowser, Category = "Category_Options",
        Name = "Name_StyleSheet", Description = "Description_StyleSheet")]
        public Item<IReportStyle> StyleSheet
        {
            get
            {
                // A new Item is built on every read. With no style, Value is null and Caption is
                // empty.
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
                    // A null Item clears the style; otherwise the Item's Value is stored.
                    _report.Style = value == null ? null : value.Value;
                    TheReport.Update();
                    FireChanged("Style", value);
                }
            }
        }

        [Property(Category = "Category_Options",
        Name = "Name_EditableByReportWizard", Description = "Description_EditableByReportWizard")]
        public bool EditableByReportWizard
        {
            get { return TheReport.Settings.EditParameterValues; }
            set
            {
                // Compares before writing, so assigning the current value neither calls Update nor
                // FireChanged.
                if (_report.Settings.EditParameterValues != value)
                {
                    _report.Settings.EditParameterValues = value;
                    TheReport.Update();
                    FireChanged("##ANY", value);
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
                // There is no equality check here, so assigning the mode already set still calls
                // Update and FireChanged.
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
                _report.Settings.WritebackBehavior = value;
                TheReport.Update();
                FireChanged("##ANY", value);
            }
        }

        /// <summary>
        /// Hands the base class the same object held in _report, typed as IReportBase.
        /// </summary>
        protected override IReportBase TheReport
        {
            get { return _report; }
        }
    }
}
