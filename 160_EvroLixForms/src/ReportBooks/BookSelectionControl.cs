/*
 * Wizard page where the user chooses between the current report and a report book picked in a
 * BookBrowser, with texts that follow the print or export schedule type. The constructor connects
 * the browser and turns it on only while the book option is checked. Activate reloads the browser
 * on first activation and selects any book given earlier through SelectedBook. Deactivate refuses
 * to leave when the book option has no selection, then raises PageDeactivating so a subscriber can
 * cancel or supply the next page's data.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using EltaNor.Controls;
using EltaNor.ObjectModel.bridaLor;
using EltaNor.Forms;
using EltaNor.Common;

namespace EvroLix.Forms.ReportBooks
{
    public class BookSelectionControl : UserControl, IWizardPage
    {
        #region Private fields /////////////////////////////////////////////////

        private IContainer components;
        private Label labelSelection;
        private RadioButton radioReport;
        private RadioButton radioBook;
        private BookBrowser bookBrowser;

        private IApplicationConnection _connection;
        private ScheduleType _scheduleType;
        /// <summary>
        /// Book requested through the SelectedBook setter; it is applied only on the first
        /// Activate.
        /// </summary>
        private IBook _bookToSelect;

        #endregion // ==========================================================
        /////////////////////////////////////////////////////////////////////////
        #region Private properties and methods /////////////////////////////////

        protected override void Dispose(bool disposing)
        {
          if (disposing && components != null)
          {
            components.Dispose();
          }
          base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
          ComponentResourceManager resources = new ComponentResourceManager(typeof(BookSelectionControl));
          this.labelSelection = new Label();
          this.radioReport = new RadioButton();
          this.radioBook = new RadioButton();
          this.bookBrowser = new BookBrowser();
          this.SuspendLayout();
          // 
          // labelSelection
          // 
          resources.ApplyResources(this.labelSelection, "labelSelection");
          this.labelSelection.Name = "labelSelection";
          // 
          // radioReport
          // 
          resources.ApplyResources(this.radioReport, "radioReport");
          this.radioReport.Name = "radioReport";
          this.radioReport.TabStop = true;
          this.radioReport.UseVisualStyleBackColor = true;
          // 
          // radioBook
          // 
          resources.ApplyResources(this.radioBook, "radioBook");
          this.radioBook.Name = "radioBook";
          this.radioBook.TabStop = true;
          this.radioBook.UseVisualStyleBackColor = true;
          // 
          // bookBrowser
          // 
          resources.ApplyResources(this.bookBrowser, "bookBrowser");
          this.bookBrowser.Name = "bookBrowser";
          // 
          // BookSelectionControl
          // 
          resources.ApplyResources(this, "$this");
          this.AutoScaleMode = AutoScaleMode.Font;
          this.Controls.Add(this.bookBrowser);
          this.Controls.Add(this.radioBook);
          this.Controls.Add(this.radioReport);
          this.Controls.Add(this.labelSelection);
          this.Name = "BookSelectionControl";
          this.ResumeLayout(false);
          this.PerformLayout();
        }

        #endregion // ==========================================================
        /////////////////////////////////////////////////////////////////////////
        #region Public fields, properties and methods //////////////////////////

        public event EventHandler<PageDeactivatingEventArgs> PageDeactivating;

        public bool AllowCurrentReportSelection
        {
          get
          {
            return (false);
          }
          // True both checks and enables the current-report option; false disables it and moves
          // the choice to the book option.
          set
          {
            radioReport.Checked = value;
            radioReport.Enabled = value;

            if (value == false)
            {
              // Select "Report Book"
              radioBook.Checked = true;
            }
          }
        }

        public ScheduleType ScheduleType
        {
          get
          {
            return _scheduleType;
          }
          set
          {
            _scheduleType = value;

            // Any value other than Print shows the export text here, while Description treats any
            // value other than Export as print.
            labelSelection.Text = _scheduleType == ScheduleType.Print
              ? Resources.Strings.PageBookSelection_Print
              : Resources.Strings.PageBookSelection_Export;
          }
        }

        public bool CurrentReport
        {
          get
          {
            return (radioReport.Checked);
          }
          set
          {
            radioReport.Checked = value;
          }
        }

        public IBook SelectedBook
        {
          get
          {
            // Reads the browser's live selection, not the value given to the setter.
            return (bookBrowser.Document.SelectedBook);
          }

          set
          {
            // Only stored; after the first Activate this value no longer reaches the browser.
            this._bookToSelect = value;
          }
        }

        public BookSelectionControl(IApplicationConnection connection)
        {
          _connection = connection;

          InitializeComponent();

          // Print is the default, matching the label text set just below.
          _scheduleType = ScheduleType.Print;

          labelSelection.Text = Resources.Strings.PageBookSelection_Print;

          bookBrowser.Connection = connection;

          bookBrowser.Document.ExpandRootElements = true;
          bookBrowser.Document.StructureMode = BookStructureMode.All;
          bookBrowser.Document.SelectionStructureMode = BookStructureMode.ReportBook;

          // Keeps the browser usable only while the book option is selected.
          this.radioBook.CheckedChanged += delegate(object sender, EventArgs e)
          {
            this.bookBrowser.Enabled = radioBook.Checked;
          };
        }

        #endregion

        #region IWizardPage Members ////////////////////////////////////////////

        public int PreviousPage
        {
            get { return -1; }
        }

        public int NextPage
        {
            get { return -1; }
        }

        public bool ShowHelpButton
        {
            get { return true; }
        }

        public bool ShowFinishButton
        {
            get { return true; }
        }

        public string Caption
        {
            get { return Resources.Strings.PageBookSelection_Title; }
        }

        public string Description
        {
          get
          {
            return (_scheduleType == ScheduleType.Export
              ? Resources.Strings.PageBookSelection_Description_Export
              : Resources.Strings.PageBookSelection_Description_Print);
          }
        }

        public string ErrorText
        {
            // Returns the missing-book message whatever the current state.
            get { return Resources.Strings.Error_SelectObject_NoBook; }
        }

        public bool ErrorInBox
        {
          get { return false; }
        }

        public void OnHelp()
        {
          _connection.Parent.ApplicationHelp.Open(HelpIDs.jusPrintOrExportDefinitionBook);
        }

        public void Activate(bool firstTime, object previousPageData)
        {
          // Applied again on each activation so the browser's enabled state matches the radio
          // buttons.
          this.bookBrowser.Enabled = radioBook.Checked;

          if (firstTime == true)
          {
            // Reloading and the pending selection happen only on the first activation.
            bookBrowser.Reload();
            if (this._bookToSelect != null)
            {
              bookBrowser.Document.Select(this._bookToSelect);
            }
          }
        }

        /// <summary>
        /// For example, with the book option checked and no book selected, this returns false and
        /// nextPageData stays null; if a subscriber sets Cancel it also returns false; otherwise
        /// the subscriber's NextPageData is passed on.
        /// </summary>
        public bool Deactivate(bool advancing, out object nextPageData)
        {
            nextPageData = null;

            if (radioBook.Checked == true && SelectedBook == null)
            {
              return false;
            }

            var pda = new PageDeactivatingEventArgs(advancing);

            // Raised only when a handler is attached; with none, Cancel keeps its initial value
            // and NextPageData is passed on unchanged.
            if (PageDeactivating != null)
            {
              PageDeactivating(this, pda);
            }

            if (pda.Cancel == true)
            {
              return false;
            }

            nextPageData = pda.NextPageData;

            return (true);
        }

        public void ForEachAction(object parameter, bool isActive)
        {
        }

        #endregion // ==========================================================
    }
}
