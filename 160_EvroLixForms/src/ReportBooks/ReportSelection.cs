using System.Windows.Forms;
using EltaNor.Common;
using EltaNor.ObjectModel.bridaLor;

namespace EvroLix.Forms.ReportBooks
{
    /// <summary>
    /// The report page of a report book: the book's reports in their order, and below them the
    /// parameters (ranges) of the selected report.
    /// </summary>
    class ReportSelection : BaseControl
    {
        private ListView _reports;
        private ReportObjectsRanges _ranges;
        private bool _allowEditReportSelection = true;

        public ReportSelection() { }

        public ReportSelection(IApplicationConnection connection, ReportBookEditorMode mode)
            : base(connection, mode)
        {
        }

        /// <summary>
        /// Whether reports may be taken in or out of the book's run.
        /// </summary>
        public bool AllowEditReportSelection
        {
            get { return _allowEditReportSelection; }
            set
            {
                _allowEditReportSelection = value;
                if (_reports != null)
                    _reports.CheckBoxes = value;
            }
        }

        public bool AllowEditReportParameters
        {
            get { return _ranges.AllowEdit; }
            set { _ranges.AllowEdit = value; }
        }

        protected override void Initialize()
        {
            base.Initialize();

            _reports = new ListView { Dock = DockStyle.Top, Height = 140, View = View.Details, FullRowSelect = true, HideSelection = false, CheckBoxes = true };
            _reports.Columns.Add(Resources.Strings.ReportObjectsRanges_Column_Name, 300);
            _reports.SelectedIndexChanged += (s, e) => ShowParameters();
            _ranges = new ReportObjectsRanges(Connection, IsDefinitionMode, this) { Dock = DockStyle.Fill };
            Controls.Add(_ranges);
            Controls.Add(_reports);
        }

        protected override void LoadContent()
        {
            _reports.Items.Clear();
            foreach (IBookReport bookReport in ReportBook.Reports)
            {
                ListViewItem item = new ListViewItem(bookReport.Report != null ? bookReport.Report.LocalizedName : bookReport.ReportFileName) { Tag = bookReport, Checked = true };
                _reports.Items.Add(item);
            }
            if (_reports.Items.Count > 0)
                _reports.Items[0].Selected = true;
            ShowParameters();
        }

        protected override void ClearContent()
        {
            base.ClearContent();
            if (_reports != null)
                _reports.Items.Clear();
            if (_ranges != null)
                _ranges.BookReport = null;
        }

        private void ShowParameters()
        {
            _ranges.BookReport = _reports.SelectedItems.Count > 0 ? (IBookReport)_reports.SelectedItems[0].Tag : null;
        }

        /// <summary>
        /// A deliver book's report changed which parameter drives the delivery: the page is changed.
        /// </summary>
        internal void OnDeliverByChanged()
        {
            OnValueFieldChanged(this, System.EventArgs.Empty);
        }
    }
}
