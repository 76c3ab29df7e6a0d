/*
 * Moves report-related preferences between the inherited Settings object and a set of WinForms
 * controls: three check-in/check-out prompt flags, whether reports open on a single or double
 * click, and the unique name of a default style report. LoadSettings fills the controls from
 * Settings. It also prepares the style-report browser through the inherited ApplicationConnection.
 * SaveSettings copies the control state back into Settings. IsValid rejects a browser selection
 * that is not a style report. LoadSettings has to run before SaveSettings or IsValid mean
 * anything, because it is the only place the browser gets its connection and items.
 */
namespace EvroLix.Forms.Settings {
	#region Using directives
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using EvroLix.ObjectModel;
	using EvroLix.InteropSqlGenerator;
	using AlnoLix.ObjectModel;
	using AlnoLix.ServerAPI;
	using QuateTo.Tools;
	using AlnoLix.Controls;
	using AlnoLix.Tools;
	using AlnoLix.Tree;
	using EltaNor.Common;
	using EltaNor.DatabaseInterfaces;
	using EltaNor.ObjectModel.bridaLor;
	using EltaNor.Controls;
	#endregion
	
    using Resources = EvroLix.Forms.Resources;
	
	/// <summary>
	/// This preferences control contains configuration settings concerning report behaviors.
	/// </summary>
	public class ReportPaneControl : OnVisionSettingsControl {
        /// <summary>
        /// Owns the components registered with it; in the code shown, only errNoDefaultStyleSheet
        /// is added, so Dispose frees that error provider through it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private GroupBox gbCheckInOut;
        private CheckBox cbUndoCheckOutPrompt;
        private CheckBox cbCheckInPrompt;
        private CheckBox cbCheckOutPrompt;
        private GroupBox groupBox2;
        private RadioButton rbOpenReportWithDoubleClick;
        private RadioButton rbOpenReportWithSingleClick;
        private GroupBox groupBox1;
        private ReportBrowserComboBox reportBrowserStyleSheetReport;
        /// <summary>
        /// Shows a non-blinking icon beside the style-report browser when IsValid finds a selection
        /// that is not a style report.
        /// </summary>
        private ErrorProvider errNoDefaultStyleSheet;

		/// <summary>
		/// Initializes a new instance of the <see cref="ReportPaneControl"/>.
		/// </summary>
		public ReportPaneControl() {
            // Only builds and lays out the controls; no setting is read until LoadSettings is
            // called.
            this.InitializeComponent();
		}
		
		/// <summary>
		/// Reloads the settings.
		/// </summary>
		public override void LoadSettings() {
			
			// Enable the check in/out stuff only if the user has designer rights; else, disable it.
			this.gbCheckInOut.Enabled = this.IsDesignerUser;
			
			// Set the "Ask before report check out" checkbox.
			this.cbCheckOutPrompt.Checked = this.Settings.AskForCheckOut;
			// Set the "Ask before report check in" checkbox.
			this.cbCheckInPrompt.Checked = this.Settings.AskForCheckIn;
			// Set the "Ask before report undo check out" checkbox.
			this.cbUndoCheckOutPrompt.Checked = this.Settings.AskForUndoCheckOut;
			
			// Set the "Folder browser behavior" radio buttons.
			if (this.Settings.ReportPaneSelectionMode == ContentOpenMode.SingleClick) {
				// Only the SingleClick mode selects this button.
				this.rbOpenReportWithSingleClick.Checked = true;
			} else {
				// Every other mode falls here, so any value besides SingleClick shows as
				// double-click, and SaveSettings will write it back as DoubleClick.
				this.rbOpenReportWithDoubleClick.Checked = true;
			}

            // Must come before FindReport and SelectItem so the browser has its connection and has
            // reloaded its tree before a selection is made in it.
            InitializeDefaultStyleSheetBrowser();
            IReportBase foundReport = this.ApplicationConnection.ReportCatalog.RealReporting.FindReport(this.Settings.DefaultStyleUName);
            // When the saved name matches no report, the first style report is preselected
            // instead.
            if (foundReport != null) {
                this.reportBrowserStyleSheetReport.SelectItem(foundReport);
            }
            else {
                this.reportBrowserStyleSheetReport.SelectFirstItem(ReportingStructureMode.StyleReport);
            }
        }

        /// <summary>
        /// Limits what the browser lists and what may be selected to style folders and style
        /// reports, then binds it to the current connection and reloads.
        /// </summary>
        private void InitializeDefaultStyleSheetBrowser() {
            this.reportBrowserStyleSheetReport.Document.StructureMode = ReportingStructureMode.StyleFolderPath | ReportingStructureMode.StyleReport | ReportingStructureMode.None;
            this.reportBrowserStyleSheetReport.Document.SelectionStructureMode = ReportingStructureMode.StyleReport | ReportingStructureMode.StyleReport;
            this.reportBrowserStyleSheetReport.ApplicationConnection = this.ApplicationConnection;
            this.reportBrowserStyleSheetReport.Reload(true);
        }
		
		/// <summary>
		/// Save the settings back to the configuration.
		/// </summary>
		public override void SaveSettings() {
			
			// Get the "Ask before report check out" checkbox.
			this.Settings.AskForCheckOut = this.cbCheckOutPrompt.Checked;
			// Get the "Ask before report check in" checkbox.
			this.Settings.AskForCheckIn = this.cbCheckInPrompt.Checked;
			// Get the "Ask before report undo check out" checkbox.
			this.Settings.AskForUndoCheckOut = this.cbUndoCheckOutPrompt.Checked;
			
			// Get the "Report pane selection mode" radio buttons.
			this.Settings.ReportPaneSelectionMode = rbOpenReportWithSingleClick.Checked ? ContentOpenMode.SingleClick : ContentOpenMode.DoubleClick;

            // With no active report an empty string is stored, and LoadSettings later looks that
            // name up like any other.
            this.Settings.DefaultStyleUName = this.reportBrowserStyleSheetReport.ActiveReport != null ? this.reportBrowserStyleSheetReport.ActiveReport.UniqueName : string.Empty;
    	}

        public override bool IsValid() {
            // A null selection passes; only a chosen report that is not an IReportStyle fails the
            // check.
            if (!(this.reportBrowserStyleSheetReport.ActiveReport is IReportStyle) && this.reportBrowserStyleSheetReport.ActiveReport != null) {
                errNoDefaultStyleSheet.SetError(this.reportBrowserStyleSheetReport, Resources.Strings.Error_NoDefaultStyleSheetSelected);
                // Leaves five pixels between the error icon and the browser.
                errNoDefaultStyleSheet.SetIconPadding(this.reportBrowserStyleSheetReport, 5);
                return false;
            } 
            return true;
        }
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            // The base control still disposes its child controls after the components container is
            // released.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-generated; ApplyResources takes text, size and position from the resource file,
        /// and layout is suspended so all children are added before a single layout pass.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportPaneControl));
            this.gbCheckInOut = new System.Windows.Forms.GroupBox();
            this.cbUndoCheckOutPrompt = new System.Windows.Forms.CheckBox();
            this.cbCheckInPrompt = new System.Windows.Forms.CheckBox();
            this.cbCheckOutPrompt = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.rbOpenReportWithDoubleClick = new System.Windows.Forms.RadioButton();
            this.rbOpenReportWithSingleClick = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.reportBrowserStyleSheetReport = new EltaNor.Controls.ReportBrowserComboBox();
            this.errNoDefaultStyleSheet = new System.Windows.Forms.ErrorProvider(this.components);
            this.gbCheckInOut.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errNoDefaultStyleSheet)).BeginInit();
            this.SuspendLayout();
            // 
            // gbCheckInOut
            // 
            resources.ApplyResources(this.gbCheckInOut, "gbCheckInOut");
            this.gbCheckInOut.Controls.Add(this.cbUndoCheckOutPrompt);
            this.gbCheckInOut.Controls.Add(this.cbCheckInPrompt);
            this.gbCheckInOut.Controls.Add(this.cbCheckOutPrompt);
            this.gbCheckInOut.Name = "gbCheckInOut";
            this.gbCheckInOut.TabStop = false;
            // 
            // cbUndoCheckOutPrompt
            // 
            resources.ApplyResources(this.cbUndoCheckOutPrompt, "cbUndoCheckOutPrompt");
            this.cbUndoCheckOutPrompt.Name = "cbUndoCheckOutPrompt";
            this.cbUndoCheckOutPrompt.UseVisualStyleBackColor = true;
            // 
            // cbCheckInPrompt
            // 
            resources.ApplyResources(this.cbCheckInPrompt, "cbCheckInPrompt");
            this.cbCheckInPrompt.Name = "cbCheckInPrompt";
            this.cbCheckInPrompt.UseVisualStyleBackColor = true;
            // 
            // cbCheckOutPrompt
            // 
            resources.ApplyResources(this.cbCheckOutPrompt, "cbCheckOutPrompt");
            this.cbCheckOutPrompt.Name = "cbCheckOutPrompt";
            this.cbCheckOutPrompt.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Controls.Add(this.rbOpenReportWithDoubleClick);
            this.groupBox2.Controls.Add(this.rbOpenReportWithSingleClick);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // rbOpenReportWithDoubleClick
            // 
            resources.ApplyResources(this.rbOpenReportWithDoubleClick, "rbOpenReportWithDoubleClick");
            this.rbOpenReportWithDoubleClick.Name = "rbOpenReportWithDoubleClick";
            this.rbOpenReportWithDoubleClick.TabStop = true;
            this.rbOpenReportWithDoubleClick.UseVisualStyleBackColor = true;
            // 
            // rbOpenReportWithSingleClick
            // 
            resources.ApplyResources(this.rbOpenReportWithSingleClick, "rbOpenReportWithSingleClick");
            this.rbOpenReportWithSingleClick.Name = "rbOpenReportWithSingleClick";
            this.rbOpenReportWithSingleClick.TabStop = true;
            this.rbOpenReportWithSingleClick.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.reportBrowserStyleSheetReport);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // reportBrowserStyleSheetReport
            // 
            this.reportBrowserStyleSheetReport.CheckboxSelectionMode = false;
            this.reportBrowserStyleSheetReport.CheckSpecialPermission = false;
            resources.ApplyResources(this.reportBrowserStyleSheetReport, "reportBrowserStyleSheetReport");
            this.reportBrowserStyleSheetReport.Name = "reportBrowserStyleSheetReport";
            // 
            // errNoDefaultStyleSheet
            // 
            this.errNoDefaultStyleSheet.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.errNoDefaultStyleSheet.ContainerControl = this;
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.gbCheckInOut);
            this.Name = "ReportPaneControl";
            this.gbCheckInOut.ResumeLayout(false);
            this.gbCheckInOut.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.errNoDefaultStyleSheet)).EndInit();
            this.ResumeLayout(false);

        }
	}
}
