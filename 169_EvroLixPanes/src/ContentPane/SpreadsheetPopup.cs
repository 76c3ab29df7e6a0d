/*
 * Hosts a Spreadsheet in a borderless-looking tool window that shows one report picked by the
 * settings and closes with OK or Cancel. The constructor sets up the window and the spreadsheet
 * and subscribes to the spreadsheet's close event. Init must run next: it finds and loads the
 * report, then sizes and places the window against a parent control and chooses scrollbars.
 * Escape, when no cell is being edited, and the spreadsheet's close event both set DialogResult
 * and close the form. LoadReport blocks spreadsheet updates while loading and stacks an error on
 * failure, and SelectAndLoadReport also shows that stack.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using EvroLix.Application;
using EltaNor.ObjectModel.bridaLor;
using OvStrings = EvroLix.Panes.Resources.Strings;
using EltaNor.ObjectModel.bridaLor.Engine;

namespace EvroLix.Panes.ContentPane
{
    class SpreadsheetPopup : Form, IJumpHandler
    {
        private OVSession _session;
        private Spreadsheet _spreadsheet;
        private SpreadsheetPopupSettings _settings;

        public SpreadsheetPopup(OVSession session, ScriptManager scriptManager, SpreadsheetPopupSettings settings, IntPtr actionParams)
        {
            _session = session;
            _settings = settings;

            // Location and Size start empty because Init sets the real geometry after the report
            // has been loaded.
            this.Location = Point.Empty;
            this.Size = Size.Empty;
            Text = _settings.Title;

            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.HelpButton = false;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;

            // Cancel is the default, so closing through any path that does not set DialogResult
            // counts as cancelled.
            DialogResult = DialogResult.Cancel;
             
            _spreadsheet = new Spreadsheet(this, Spreadsheets.ActionsEngineID, session, scriptManager, this);
            _spreadsheet.SpreadsheetPopupClosed += new System.EventHandler<CloseSpreadsheetPopupEventArgs>(OnSpreadsheetPopupClosed);
            _spreadsheet.SetPopupSpreadsheetParameters(actionParams);
            _spreadsheet.Dock = DockStyle.Fill;
            _spreadsheet.Visible = true;
        }

        /// <summary>
        /// Returns false if the report is not in the catalog, in which case an error is shown at
        /// once, or if it fails to load, in which case only a message is stacked. Otherwise it
        /// sizes and places the window; call it before showing the form.
        /// </summary>
        public bool Init(Control parentSpreadsheet)
        {
            var report = _session.Connection.Connection.ReportCatalog.RealReporting.FindReport(_settings.Report);
            if (report == null)
            {
                _session.Application.Context.Messages.Error(OvStrings.Error_NoReportForJump);
                return false;
            }

            if (!LoadReport(report))
                return false;

            int width = _settings.Size.Width;
            int height = _settings.Size.Height;
            // With no size in the settings, the report area is used. For example, 1300x600 exceeds
            // the width cap, so both sides become 1200x800 even though the height fitted.
            if (_settings.Size.IsEmpty)
            {
                var size = _spreadsheet.ReportArea;
                width = size.Width;
                height = size.Height;
                if (_settings.ShowScrollbars)
                {
                    //calcolo le dimensioni dell'area includendo gli scrollbar di sistema, che non appaiono visibili ma occupano spazio
                    width += SystemInformation.VerticalScrollBarWidth;
                    height += SystemInformation.HorizontalScrollBarHeight;
                }

                //dimensioni massime concesse
                if (width > 1200 || height > 800)
                {
                    // This writes to the settings object that was passed in, so the scrollbar
                    // branch below sees it and the caller's instance keeps the change.
                    _settings.ShowScrollbars = true;
                    width = 1200;
                    height = 800;
                }
            }

            // ClientSize is set, so the border and title bar are added around the report area.
            this.ClientSize = new Size(width, height);

            // Manual is needed, or the Location assigned below would be ignored when the form is
            // shown.
            this.StartPosition = FormStartPosition.Manual;
            if (_settings.Location.IsEmpty)
            {
                //centro all'interno dello spreadsheet
                var location = parentSpreadsheet.PointToScreen(parentSpreadsheet.Location);
                // this.Size now includes the border. For example, with a parent width of 1000 and
                // a form width of 600, the form is shifted right by 200; a form wider than the
                // parent gets a negative offset.
                location.X += (parentSpreadsheet.Width - this.Size.Width) / 2;
                location.Y += (parentSpreadsheet.Height - this.Size.Height) / 2;

                this.Location = location;
            }
            else
            {
                //posizione specificata dall'utente
                this.Location = parentSpreadsheet.PointToScreen(_settings.Location);
            }

            // Scrolling windows can be resized down to 100x100, while windows without scrolling
            // keep a fixed dialog border.
            if (_settings.ShowScrollbars)
            {
                this.FormBorderStyle = FormBorderStyle.Sizable;
                this.MinimumSize = new Size(100, 100);
                _spreadsheet.HorizontalScrollbar = true;
                _spreadsheet.VerticalScrollbar = true;
            }
            else
            {
                this.FormBorderStyle = FormBorderStyle.FixedDialog;
                _spreadsheet.HorizontalScrollbar = false;
                _spreadsheet.VerticalScrollbar = false;
            }

            return true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The handler is removed before the spreadsheet is disposed and the field is set
                // to null.
                _spreadsheet.SpreadsheetPopupClosed -= OnSpreadsheetPopupClosed;
                _spreadsheet.Dispose();
                _spreadsheet = null;
            }
            base.Dispose(disposing);
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            //in edit mode Escape is just used to cancel the editing of a cell
            if (keyData == Keys.Escape && !_spreadsheet.IsEditing)
            {
                this.DialogResult = DialogResult.Cancel;
                Close();
                // Returning true consumes the key so it does not reach the spreadsheet.
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData); 
        }
        private void OnSpreadsheetPopupClosed(object sender, CloseSpreadsheetPopupEventArgs e)
        {
            this.DialogResult = e.Confirmed ? DialogResult.OK : DialogResult.Cancel;
            Close();
        }
        #region IJumpHandler Members

        /// <summary>
        /// Used when a jump asks this popup to show a report; on failure it shows the messages
        /// stacked by LoadReport.
        /// </summary>
        public bool SelectAndLoadReport(IReportBase report)
        {
            bool loaded = LoadReport(report);
            if (!loaded)
            {
                _session.Application.Context.Messages.ShowStack();
            }
            return loaded;
        }

        private bool LoadReport(IReportBase report)
        {
            // AllowUpdate is set back to true in finally, whatever its value was before, even if
            // loading throws.
            _spreadsheet.AllowUpdate = false;

            try
            {
                var result = true;
                // The mode callback may override result, so a failed SetMode makes the load fail
                // even when LoadReport itself returns true.
                if (!_spreadsheet.LoadReport(report, ViewMode.ReportView, (newMode) => { result = _spreadsheet.SetMode(newMode); }))
                {
                    result = false;
                }

                if (!result)
                {
                    // The error is only stacked here, and each caller decides whether to display
                    // it.
                    _session.Application.Context.Messages.Stack.Add(Panes.Resources.Strings.Error_LoadReport);
                    return false;
                }
            }
            finally
            {
                _spreadsheet.AllowUpdate = true;
            }
            return true;
        }
        #endregion
    }
}
