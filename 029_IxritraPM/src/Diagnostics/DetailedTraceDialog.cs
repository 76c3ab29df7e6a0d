/*
 * Presents a tabbed dialog that shows and edits the settings of one DetailedTraceListener: general
 * output options, plus the options of its file, memory and console writers. On Load, the Populate
 * methods copy the listener's current values into the controls, and any tab whose writer is null
 * is disabled. The OK handler copies the controls back while setting saving and loading is halted,
 * then saves. In between, the Enable helpers keep dependent controls in step with the trace level,
 * each writer's enable checkbox, the Class detail and the file size limit. Control events raised
 * during population feed the same helpers, so the order in which values are populated affects the
 * final enable state.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using Ixritra.PM.Windows.Forms;

namespace Ixritra.PM.Diagnostics
{
	/// <summary>
	/// A dialog to edit the trace settings.  Do not dispose of the dialog because this has be be
	/// retained between viewings to remember the last settings.
	/// </summary>
	public class DetailedTraceDialog : System.Windows.Forms.Form
	{
		#region [O] control declarations

		private System.Windows.Forms.Button o_okButton;
		private System.Windows.Forms.Button o_cancelButton;
		private System.Windows.Forms.TabControl o_tracingTabControl;
		private System.Windows.Forms.TabPage o_generalTab;
		private System.Windows.Forms.TabPage o_fileTab;
		private System.Windows.Forms.TabPage o_memoryTab;
		private System.Windows.Forms.Label o_traceLevelLabel;
		private System.Windows.Forms.ComboBox o_traceLevel;
		private System.Windows.Forms.CheckBox o_autoFlush;
		private System.Windows.Forms.CheckBox o_displayDialogs;
		private System.Windows.Forms.CheckedListBox o_outputDetailsList;
		private System.Windows.Forms.Label o_outputDetailsLabel;
		private System.Windows.Forms.CheckBox o_outputFullClassNamespace;
		private System.Windows.Forms.CheckedListBox o_outputCategoriesList;
		private System.Windows.Forms.Label o_outputCategoriesLabel;
		private System.Windows.Forms.Label o_filesToKeepLabel;
		private System.Windows.Forms.NumericUpDown o_filesToKeep;
		private System.Windows.Forms.NumericUpDown o_fileSizeLimitKB;
		private System.Windows.Forms.Label o_fileSizeLimitLabel;
		private System.Windows.Forms.TextBox o_traceToFile;
		private System.Windows.Forms.Label o_traceToFileLabel;
		private System.Windows.Forms.CheckBox o_closeAfterWrite;
		private System.Windows.Forms.TextBox o_dumpMemoryToFile;
		private System.Windows.Forms.Label o_dumpMemoryToFileLabel;
		private System.Windows.Forms.CheckBox o_enableFileTracing;
		private System.Windows.Forms.CheckBox o_enableMemoryTracing;
		private System.Windows.Forms.CheckedListBox o_dumpCategoriesList;
		private System.Windows.Forms.Label o_dumpCategoriesListLabel;
		private System.Windows.Forms.Button o_dumpMemoryNowButton;
		private System.Windows.Forms.Button o_displayMemoryNowButton;

		private System.ComponentModel.Container components = null;
        private System.Windows.Forms.NumericUpDown o_memoryBufferSizeKB;
        private System.Windows.Forms.Label o_memoryBufferSizeKBLabel;
        private System.Windows.Forms.TabPage o_consoleTab;
        private System.Windows.Forms.CheckBox o_enableConsoleTracing;

		#endregion

		/// <summary>
		/// The listener whose settings are read into and written back from the controls. It is
		/// assigned once by the constructor and is never null.
		/// </summary>
		private DetailedTraceListener _detailedTraceListener;

		/// <summary>
		/// Builds the controls, takes their text and layout from resources, and wires the event
		/// handlers. The numeric limits matter later: files to keep ranges from 1 to 1000 with a
		/// default of 1; the file size limit ranges from 0 to 100000 in steps of 100; the memory
		/// buffer ranges from 1 to 100000 with a default of 100.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DetailedTraceDialog));
            this.o_tracingTabControl = new System.Windows.Forms.TabControl();
            this.o_generalTab = new System.Windows.Forms.TabPage();
            this.o_outputCategoriesLabel = new System.Windows.Forms.Label();
            this.o_outputCategoriesList = new System.Windows.Forms.CheckedListBox();
            this.o_outputFullClassNamespace = new System.Windows.Forms.CheckBox();
            this.o_outputDetailsLabel = new System.Windows.Forms.Label();
            this.o_outputDetailsList = new System.Windows.Forms.CheckedListBox();
            this.o_displayDialogs = new System.Windows.Forms.CheckBox();
            this.o_autoFlush = new System.Windows.Forms.CheckBox();
            this.o_traceLevelLabel = new System.Windows.Forms.Label();
            this.o_traceLevel = new System.Windows.Forms.ComboBox();
            this.o_fileTab = new System.Windows.Forms.TabPage();
            this.o_enableFileTracing = new System.Windows.Forms.CheckBox();
            this.o_filesToKeepLabel = new System.Windows.Forms.Label();
            this.o_filesToKeep = new System.Windows.Forms.NumericUpDown();
            this.o_fileSizeLimitKB = new System.Windows.Forms.NumericUpDown();
            this.o_fileSizeLimitLabel = new System.Windows.Forms.Label();
            this.o_traceToFile = new System.Windows.Forms.TextBox();
            this.o_traceToFileLabel = new System.Windows.Forms.Label();
            this.o_closeAfterWrite = new System.Windows.Forms.CheckBox();
            this.o_memoryTab = new System.Windows.Forms.TabPage();
            this.o_memoryBufferSizeKB = new System.Windows.Forms.NumericUpDown();
            this.o_memoryBufferSizeKBLabel = new System.Windows.Forms.Label();
            this.o_displayMemoryNowButton = new System.Windows.Forms.Button();
            this.o_dumpMemoryNowButton = new System.Windows.Forms.Button();
            this.o_dumpCategoriesList = new System.Windows.Forms.CheckedListBox();
            this.o_dumpCategoriesListLabel = new System.Windows.Forms.Label();
            this.o_dumpMemoryToFile = new System.Windows.Forms.TextBox();
            this.o_dumpMemoryToFileLabel = new System.Windows.Forms.Label();
            this.o_enableMemoryTracing = new System.Windows.Forms.CheckBox();
            this.o_consoleTab = new System.Windows.Forms.TabPage();
            this.o_enableConsoleTracing = new System.Windows.Forms.CheckBox();
            this.o_okButton = new System.Windows.Forms.Button();
            this.o_cancelButton = new System.Windows.Forms.Button();
            this.o_tracingTabControl.SuspendLayout();
            this.o_generalTab.SuspendLayout();
            this.o_fileTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.o_filesToKeep)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.o_fileSizeLimitKB)).BeginInit();
            this.o_memoryTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.o_memoryBufferSizeKB)).BeginInit();
            this.o_consoleTab.SuspendLayout();
            this.SuspendLayout();
            // 
            // o_tracingTabControl
            // 
            this.o_tracingTabControl.Controls.Add(this.o_generalTab);
            this.o_tracingTabControl.Controls.Add(this.o_fileTab);
            this.o_tracingTabControl.Controls.Add(this.o_memoryTab);
            this.o_tracingTabControl.Controls.Add(this.o_consoleTab);
            resources.ApplyResources(this.o_tracingTabControl, "o_tracingTabControl");
            this.o_tracingTabControl.Name = "o_tracingTabControl";
            this.o_tracingTabControl.SelectedIndex = 0;
            // 
            // o_generalTab
            // 
            this.o_generalTab.Controls.Add(this.o_outputCategoriesLabel);
            this.o_generalTab.Controls.Add(this.o_outputCategoriesList);
            this.o_generalTab.Controls.Add(this.o_outputFullClassNamespace);
            this.o_generalTab.Controls.Add(this.o_outputDetailsLabel);
            this.o_generalTab.Controls.Add(this.o_outputDetailsList);
            this.o_generalTab.Controls.Add(this.o_displayDialogs);
            this.o_generalTab.Controls.Add(this.o_autoFlush);
            this.o_generalTab.Controls.Add(this.o_traceLevelLabel);
            this.o_generalTab.Controls.Add(this.o_traceLevel);
            resources.ApplyResources(this.o_generalTab, "o_generalTab");
            this.o_generalTab.Name = "o_generalTab";
            // 
            // o_outputCategoriesLabel
            // 
            resources.ApplyResources(this.o_outputCategoriesLabel, "o_outputCategoriesLabel");
            this.o_outputCategoriesLabel.Name = "o_outputCategoriesLabel";
            // 
            // o_outputCategoriesList
            // 
            this.o_outputCategoriesList.CheckOnClick = true;
            resources.ApplyResources(this.o_outputCategoriesList, "o_outputCategoriesList");
            this.o_outputCategoriesList.Name = "o_outputCategoriesList";
            // 
            // o_outputFullClassNamespace
            // 
            resources.ApplyResources(this.o_outputFullClassNamespace, "o_outputFullClassNamespace");
            this.o_outputFullClassNamespace.Name = "o_outputFullClassNamespace";
            // 
            // o_outputDetailsLabel
            // 
            resources.ApplyResources(this.o_outputDetailsLabel, "o_outputDetailsLabel");
            this.o_outputDetailsLabel.Name = "o_outputDetailsLabel";
            // 
            // o_outputDetailsList
            // 
            this.o_outputDetailsList.CheckOnClick = true;
            this.o_outputDetailsList.Items.AddRange(new object[] {
            resources.GetString("o_outputDetailsList.Items"),
            resources.GetString("o_outputDetailsList.Items1"),
            resources.GetString("o_outputDetailsList.Items2"),
            resources.GetString("o_outputDetailsList.Items3"),
            resources.GetString("o_outputDetailsList.Items4"),
            resources.GetString("o_outputDetailsList.Items5"),
            resources.GetString("o_outputDetailsList.Items6"),
            resources.GetString("o_outputDetailsList.Items7"),
            resources.GetString("o_outputDetailsList.Items8")});
            resources.ApplyResources(this.o_outputDetailsList, "o_outputDetailsList");
            this.o_outputDetailsList.Name = "o_outputDetailsList";
            this.o_outputDetailsList.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.o_outputDetailsList_ItemCheck);
            // 
            // o_displayDialogs
            // 
            resources.ApplyResources(this.o_displayDialogs, "o_displayDialogs");
            this.o_displayDialogs.Name = "o_displayDialogs";
            // 
            // o_autoFlush
            // 
            resources.ApplyResources(this.o_autoFlush, "o_autoFlush");
            this.o_autoFlush.Name = "o_autoFlush";
            // 
            // o_traceLevelLabel
            // 
            resources.ApplyResources(this.o_traceLevelLabel, "o_traceLevelLabel");
            this.o_traceLevelLabel.Name = "o_traceLevelLabel";
            // 
            // o_traceLevel
            // 
            resources.ApplyResources(this.o_traceLevel, "o_traceLevel");
            this.o_traceLevel.Name = "o_traceLevel";
            this.o_traceLevel.SelectedIndexChanged += new System.EventHandler(this.o_traceLevel_SelectedIndexChanged);
            // 
            // o_fileTab
            // 
            this.o_fileTab.Controls.Add(this.o_enableFileTracing);
            this.o_fileTab.Controls.Add(this.o_filesToKeepLabel);
            this.o_fileTab.Controls.Add(this.o_filesToKeep);
            this.o_fileTab.Controls.Add(this.o_fileSizeLimitKB);
            this.o_fileTab.Controls.Add(this.o_fileSizeLimitLabel);
            this.o_fileTab.Controls.Add(this.o_traceToFile);
            this.o_fileTab.Controls.Add(this.o_traceToFileLabel);
            this.o_fileTab.Controls.Add(this.o_closeAfterWrite);
            resources.ApplyResources(this.o_fileTab, "o_fileTab");
            this.o_fileTab.Name = "o_fileTab";
            // 
            // o_enableFileTracing
            // 
            resources.ApplyResources(this.o_enableFileTracing, "o_enableFileTracing");
            this.o_enableFileTracing.Name = "o_enableFileTracing";
            this.o_enableFileTracing.CheckedChanged += new System.EventHandler(this.o_enableFileTracing_CheckedChanged);
            // 
            // o_filesToKeepLabel
            // 
            resources.ApplyResources(this.o_filesToKeepLabel, "o_filesToKeepLabel");
            this.o_filesToKeepLabel.Name = "o_filesToKeepLabel";
            // 
            // o_filesToKeep
            // 
            resources.ApplyResources(this.o_filesToKeep, "o_filesToKeep");
            this.o_filesToKeep.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.o_filesToKeep.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.o_filesToKeep.Name = "o_filesToKeep";
            this.o_filesToKeep.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // o_fileSizeLimitKB
            // 
            this.o_fileSizeLimitKB.Increment = new decimal(new int[] {
            100,
            0,
            0,
            0});
            resources.ApplyResources(this.o_fileSizeLimitKB, "o_fileSizeLimitKB");
            this.o_fileSizeLimitKB.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.o_fileSizeLimitKB.Name = "o_fileSizeLimitKB";
            this.o_fileSizeLimitKB.ValueChanged += new System.EventHandler(this.o_fileSizeLimitKB_ValueChanged);
            // 
            // o_fileSizeLimitLabel
            // 
            resources.ApplyResources(this.o_fileSizeLimitLabel, "o_fileSizeLimitLabel");
            this.o_fileSizeLimitLabel.Name = "o_fileSizeLimitLabel";
            // 
            // o_traceToFile
            // 
            this.o_traceToFile.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.o_traceToFile, "o_traceToFile");
            this.o_traceToFile.Name = "o_traceToFile";
            this.o_traceToFile.Validating += new System.ComponentModel.CancelEventHandler(this.o_traceToFile_Validating);
            // 
            // o_traceToFileLabel
            // 
            resources.ApplyResources(this.o_traceToFileLabel, "o_traceToFileLabel");
            this.o_traceToFileLabel.Name = "o_traceToFileLabel";
            // 
            // o_closeAfterWrite
            // 
            resources.ApplyResources(this.o_closeAfterWrite, "o_closeAfterWrite");
            this.o_closeAfterWrite.Name = "o_closeAfterWrite";
            // 
            // o_memoryTab
            // 
            this.o_memoryTab.Controls.Add(this.o_memoryBufferSizeKB);
            this.o_memoryTab.Controls.Add(this.o_memoryBufferSizeKBLabel);
            this.o_memoryTab.Controls.Add(this.o_displayMemoryNowButton);
            this.o_memoryTab.Controls.Add(this.o_dumpMemoryNowButton);
            this.o_memoryTab.Controls.Add(this.o_dumpCategoriesList);
            this.o_memoryTab.Controls.Add(this.o_dumpCategoriesListLabel);
            this.o_memoryTab.Controls.Add(this.o_dumpMemoryToFile);
            this.o_memoryTab.Controls.Add(this.o_dumpMemoryToFileLabel);
            this.o_memoryTab.Controls.Add(this.o_enableMemoryTracing);
            resources.ApplyResources(this.o_memoryTab, "o_memoryTab");
            this.o_memoryTab.Name = "o_memoryTab";
            // 
            // o_memoryBufferSizeKB
            // 
            this.o_memoryBufferSizeKB.Increment = new decimal(new int[] {
            100,
            0,
            0,
            0});
            resources.ApplyResources(this.o_memoryBufferSizeKB, "o_memoryBufferSizeKB");
            this.o_memoryBufferSizeKB.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.o_memoryBufferSizeKB.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.o_memoryBufferSizeKB.Name = "o_memoryBufferSizeKB";
            this.o_memoryBufferSizeKB.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            // 
            // o_memoryBufferSizeKBLabel
            // 
            resources.ApplyResources(this.o_memoryBufferSizeKBLabel, "o_memoryBufferSizeKBLabel");
            this.o_memoryBufferSizeKBLabel.Name = "o_memoryBufferSizeKBLabel";
            // 
            // o_displayMemoryNowButton
            // 
            resources.ApplyResources(this.o_displayMemoryNowButton, "o_displayMemoryNowButton");
            this.o_displayMemoryNowButton.Name = "o_displayMemoryNowButton";
            this.o_displayMemoryNowButton.Click += new System.EventHandler(this.o_displayMemoryNowButton_Click);
            // 
            // o_dumpMemoryNowButton
            // 
            resources.ApplyResources(this.o_dumpMemoryNowButton, "o_dumpMemoryNowButton");
            this.o_dumpMemoryNowButton.Name = "o_dumpMemoryNowButton";
            this.o_dumpMemoryNowButton.Click += new System.EventHandler(this.o_dumpMemoryNowButton_Click);
            // 
            // o_dumpCategoriesList
            // 
            this.o_dumpCategoriesList.CheckOnClick = true;
            resources.ApplyResources(this.o_dumpCategoriesList, "o_dumpCategoriesList");
            this.o_dumpCategoriesList.Name = "o_dumpCategoriesList";
            // 
            // o_dumpCategoriesListLabel
            // 
            resources.ApplyResources(this.o_dumpCategoriesListLabel, "o_dumpCategoriesListLabel");
            this.o_dumpCategoriesListLabel.Name = "o_dumpCategoriesListLabel";
            // 
            // o_dumpMemoryToFile
            // 
            this.o_dumpMemoryToFile.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.o_dumpMemoryToFile, "o_dumpMemoryToFile");
            this.o_dumpMemoryToFile.Name = "o_dumpMemoryToFile";
            this.o_dumpMemoryToFile.Validating += new System.ComponentModel.CancelEventHandler(this.o_dumpMemoryToFile_Validating);
            // 
            // o_dumpMemoryToFileLabel
            // 
            resources.ApplyResources(this.o_dumpMemoryToFileLabel, "o_dumpMemoryToFileLabel");
            this.o_dumpMemoryToFileLabel.Name = "o_dumpMemoryToFileLabel";
            // 
            // o_enableMemoryTracing
            // 
            resources.ApplyResources(this.o_enableMemoryTracing, "o_enableMemoryTracing");
            this.o_enableMemoryTracing.Name = "o_enableMemoryTracing";
            this.o_enableMemoryTracing.CheckedChanged += new System.EventHandler(this.o_enableMemoryTracing_CheckedChanged);
            // 
            // o_consoleTab
            // 
            this.o_consoleTab.Controls.Add(this.o_enableConsoleTracing);
            resources.ApplyResources(this.o_consoleTab, "o_consoleTab");
            this.o_consoleTab.Name = "o_consoleTab";
            // 
            // o_enableConsoleTracing
            // 
            resources.ApplyResources(this.o_enableConsoleTracing, "o_enableConsoleTracing");
            this.o_enableConsoleTracing.Name = "o_enableConsoleTracing";
            // 
            // o_okButton
            // 
            resources.ApplyResources(this.o_okButton, "o_okButton");
            this.o_okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.o_okButton.Name = "o_okButton";
            this.o_okButton.Click += new System.EventHandler(this.o_okButton_Click);
            // 
            // o_cancelButton
            // 
            resources.ApplyResources(this.o_cancelButton, "o_cancelButton");
            this.o_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.o_cancelButton.Name = "o_cancelButton";
            // 
            // DetailedTraceDialog
            // 
            this.AcceptButton = this.o_okButton;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.o_cancelButton;
            this.Controls.Add(this.o_cancelButton);
            this.Controls.Add(this.o_okButton);
            this.Controls.Add(this.o_tracingTabControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "DetailedTraceDialog";
            this.Load += new System.EventHandler(this.DetailedTraceDialog_Load);
            this.o_tracingTabControl.ResumeLayout(false);
            this.o_generalTab.ResumeLayout(false);
            this.o_fileTab.ResumeLayout(false);
            this.o_fileTab.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.o_filesToKeep)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.o_fileSizeLimitKB)).EndInit();
            this.o_memoryTab.ResumeLayout(false);
            this.o_memoryTab.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.o_memoryBufferSizeKB)).EndInit();
            this.o_consoleTab.ResumeLayout(false);
            this.ResumeLayout(false);

		}

		public DetailedTraceDialog( DetailedTraceListener detailedTraceListener )
		{
			// The argument is checked before InitializeComponent, so no controls are built for a
			// null listener.
			if ( detailedTraceListener == null )
			{
				throw new ArgumentNullException( "detailedTraceListener" );
			}

			InitializeComponent();
			_detailedTraceListener = detailedTraceListener;
		}

		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if ( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		#region [O] event handlers

		private void DetailedTraceDialog_Load(object sender, System.EventArgs e)
		{
			// A failure here still lets the dialog open, but the tabs after the failing step keep
			// their designer defaults. For example, a NumericUpDown throws
			// ArgumentOutOfRangeException when given a Value outside its Minimum and Maximum.
			try
			{
				PopulateControls();
			}
			catch ( Exception ex )
			{
				LogErrorMessageBox.Show( "There was a problem populating the dialog with the current trace settings.", ex );
			}
		}

		private void o_enableFileTracing_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
				// Only the controls that depend on the checkbox are toggled; the checkbox itself
				// stays enabled.
				EnableFileTracingControls( o_enableFileTracing.Checked );
			}
			catch ( Exception ex )
			{
				LogErrorMessageBox.Show( "There was a problem enabling tracing to a file.", ex );
			}
		}

		private void o_enableMemoryTracing_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
				EnableMemoryTracingControls( o_enableMemoryTracing.Checked );
			}
			catch ( Exception ex )
			{
				LogErrorMessageBox.Show( "There was a problem enabling tracing to memory.", ex );
			}
		}

		private void o_outputDetailsList_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
		{
			try
			{
				// the 'Class' option is the eight item (index 7) in the Output Details List.
				// If new options are added to this list or if the order is changed then
				// this must be recoded!
				//
				// This prevents the 'Class Namesapce' option from being enabled when the 'Class'
				// option is disabled.

				if ( e.Index == (int)OutputDetailIndex.Class )
				{
					// ItemCheck fires before the checked state changes, so GetItemChecked would
					// still return the old value here; e.NewValue holds the value the item is
					// about to take.
					bool isClassSelected = ( e.NewValue == CheckState.Checked );
					EnableOutputFullClassNamespaceControls( true, isClassSelected );
				}
			}
			catch ( Exception ex )
			{
				LogErrorMessageBox.Show( "There was a problem checking an item in the output details list.", ex );
			}
		}

		private void o_fileSizeLimitKB_ValueChanged(object sender, System.EventArgs e)
		{
			try
			{
				// Passes true unconditionally, and EnableFilesToKeepControls re-checks for a size
				// of 0. This handler also runs when PopulateFileTab assigns Value, so
				// PopulateFileTab has to reapply the writer's own state afterwards.
				EnableFilesToKeepControls( true );
			}
			catch ( Exception ex )
			{
				LogErrorMessageBox.Show( "There was a problem changing the file size.", ex );
			}
		}

		private void o_traceLevel_SelectedIndexChanged( object sender, System.EventArgs e )
		{
			try
			{
				bool traceOn = false;
				// Compares display text, because the combo items are the TraceLevel names added in
				// PopulateGeneralTab.
				if ( this.o_traceLevel.SelectedItem.ToString() != TraceLevel.Off.ToString() )
				{
					traceOn = true;
				}

				// The trace level combo and its label are never disabled, so tracing can always be
				// turned back on.
				EnableGeneralControls( traceOn );
				// Each tab call also resets its dependent controls, so turning tracing on
				// re-enables them regardless of each writer's own Enabled flag; the memory tab
				// stays disabled when there is no memory writer.
				EnableFileTab( traceOn );
				EnableMemoryTab( traceOn && _detailedTraceListener.MemoryWriter != null );
				EnableConsoleTab( traceOn );
			}
			catch ( Exception ex )
			{
				LogErrorMessageBox.Show( "There was a problem changing the trace level.", ex );
			}
		}

		private void o_displayMemoryNowButton_Click(object sender, System.EventArgs e)
		{
			// Reaches the memory writer without a null check. It relies on the button staying
			// disabled whenever MemoryWriter is null, which PopulateMemoryTab and the trace level
			// handler ensure.
			string msg = _detailedTraceListener.MemoryWriter.GetBufferContents();
			ScrollMessageBox.Show( this, msg );
		}

		private void o_dumpMemoryNowButton_Click(object sender, System.EventArgs e)
		{
			// Acts on the writer's settings as they are now. Edits on the memory tab, such as a
			// new dump file or new categories, are not passed to the writer before OK.
			_detailedTraceListener.MemoryWriter.DumpMemoryBuffer();
		}

		/// <summary>
		/// Called when the 'Trace Output To File' control loses focus.  Validates that it contains either a blank
		/// value or a valid value.  This stops the process of losing focus and displays a red warning triangle
		/// if the entered text is invalid.
		/// </summary>
		private void o_traceToFile_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			bool success = IsFilePathValid( o_traceToFile.Text );
			if ( false == success )
			{
				// Cancelling keeps the focus in the text box until the path is blank or can be
				// opened.
				e.Cancel = true;
			}
		}

		/// <summary>
		/// Called when the 'Dump Memory To File' control loses focus.  Validates that it contains either a blank
		/// value or a valid value.  This stops the process of losing focus and displays a red warning triangle
		/// if the entered text is invalid.
		/// </summary>
		private void o_dumpMemoryToFile_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			bool success = IsFilePathValid( o_dumpMemoryToFile.Text );
			if ( false == success )
			{
				e.Cancel = true;
			}
		}

		private void o_okButton_Click(object sender, System.EventArgs e)
		{
			try
			{
				// This stops any changes to the trace level from being made until after all of the other changes have been made.
				// ie If the trace level was switched to a higher one, then many of the loggers may immediately be unable to log
				// the settings until all changes have been saved, hence stopping the save process.
				_detailedTraceListener.HaltSettingSavingAndLoading = true;

				// general tab
				_detailedTraceListener.Level = (TraceLevel)Enum.Parse( typeof( TraceLevel ), this.o_traceLevel.Text, true );
				// The Enum.Parse above ignores case and round-trips, because the combo items are
				// exactly TraceLevel.ToString() values.
				_detailedTraceListener.AutoFlush = this.o_autoFlush.Checked;
				_detailedTraceListener.DisplayDialogs = this.o_displayDialogs.Checked;
				_detailedTraceListener.WriteDate = this.o_outputDetailsList.GetItemChecked( (int)OutputDetailIndex.Date );
				_detailedTraceListener.WriteTime = this.o_outputDetailsList.GetItemChecked( (int)OutputDetailIndex.Time );
				_detailedTraceListener.WriteThreadID = this.o_outputDetailsList.GetItemChecked( (int)OutputDetailIndex.ThreadID );
				_detailedTraceListener.WriteProcessID = this.o_outputDetailsList.GetItemChecked( (int)OutputDetailIndex.ProcessID );
				_detailedTraceListener.WriteFileName = this.o_outputDetailsList.GetItemChecked( (int)OutputDetailIndex.FileName );
				_detailedTraceListener.WriteLineNumber = this.o_outputDetailsList.GetItemChecked( (int)OutputDetailIndex.LineNumber );
				_detailedTraceListener.WriteClass = this.o_outputDetailsList.GetItemChecked( (int)OutputDetailIndex.Class );
				_detailedTraceListener.WriteMethod = this.o_outputDetailsList.GetItemChecked( (int)OutputDetailIndex.Method );
				_detailedTraceListener.WriteCategory = this.o_outputDetailsList.GetItemChecked( (int)OutputDetailIndex.Category );
				_detailedTraceListener.WriteClassNamespace = this.o_outputFullClassNamespace.Checked;

				// The Hashtable serves as a set: only key presence matters, and every value is
				// null. Unchecked categories are the ones collected. For example, with known
				// categories A, B and C and only B unchecked, IgnoredCategories becomes {B}.
				Hashtable list = new Hashtable( this.o_outputCategoriesList.Items.Count );
				int n = this.o_outputCategoriesList.Items.Count;
				for ( int i=0; i<n; i++ )
				{
					if ( false == this.o_outputCategoriesList.GetItemChecked( i ) )
					{
						string category = this.o_outputCategoriesList.Items[i].ToString();
						list[category] = null;
					}
				}
				// Replaces the listener's whole ignored set rather than editing it, so categories
				// checked again drop out.
				_detailedTraceListener.IgnoredCategories = list;

				// the listener will be created after the dialog is created, so guard against null reference
				if ( _detailedTraceListener.FileWriter != null )
				{
					// file tab
					_detailedTraceListener.FileWriter.Enabled = this.o_enableFileTracing.Checked;
					_detailedTraceListener.FileWriter.BaseFileName = this.o_traceToFile.Text;
					_detailedTraceListener.FileWriter.CloseAfterEachWrite = this.o_closeAfterWrite.Checked;
					// The decimal converts without rounding, because the control's increment is a
					// whole number and it shows no decimal places.
					_detailedTraceListener.FileWriter.FileSizeLimitKB = Convert.ToInt32( this.o_fileSizeLimitKB.Value );
					_detailedTraceListener.FileWriter.OldFilesToKeep = Convert.ToInt32( this.o_filesToKeep.Value );
				}

				// the listener will be created after the dialog is created, so guard against null reference
				if ( _detailedTraceListener.MemoryWriter != null )
				{
					// memory tab
					_detailedTraceListener.MemoryWriter.Enabled = this.o_enableMemoryTracing.Checked;
					_detailedTraceListener.MemoryWriter.DumpFileName = this.o_dumpMemoryToFile.Text;
					_detailedTraceListener.MemoryWriter.BufferSizeKB = Convert.ToInt32( o_memoryBufferSizeKB.Value );
					// The dump set works the opposite way to the ignored set: checked categories
					// are the ones collected.
					Hashtable dumpCategories = new Hashtable( this.o_dumpCategoriesList.Items.Count );
					// Reuses n from the ignored-categories loop.
					n = this.o_dumpCategoriesList.Items.Count;
					for ( int i=0; i<n; i++ )
					{
						if ( this.o_dumpCategoriesList.GetItemChecked( i ) )
						{
							string category = this.o_dumpCategoriesList.Items[i].ToString();
							dumpCategories[category] = null;
						}
					}
					_detailedTraceListener.MemoryWriter.DumpCategories = dumpCategories;
				}

                // the listener will be created after the dialog is created, so guard against null reference
                if (_detailedTraceListener.ConsoleWriter != null)
                {
                    // console tab
                    _detailedTraceListener.ConsoleWriter.Enabled = this.o_enableConsoleTracing.Checked;
                }
			}
			catch ( Exception ex )
			{
				LogErrorMessageBox.Show( "There was a problem applying the changes.", ex );
			}
			finally
			{
				// Placed in finally so the halt flag is always cleared, even when an assignment
				// above throws.
				_detailedTraceListener.HaltSettingSavingAndLoading = false;
				// Runs after the flag is cleared so the save is not halted. It also runs after a
				// failure, so any values assigned before the exception are still saved.
				_detailedTraceListener.SaveSettings();
			}
		}

		#endregion

		private void PopulateControls()
		{
			// Order matters. The general tab sets the trace level first, which can raise the
			// handler that enables every tab. The writer tabs that follow then narrow that state
			// to each writer's own values.
			PopulateGeneralTab();
			PopulateFileTab();
			PopulateMemoryTab();
            PopulateConsoleTab();
		}

		private void PopulateGeneralTab()
		{
			// Guarded so that repeated population does not add the levels twice.
			if ( o_traceLevel.Items.Count == 0 )
			{
				o_traceLevel.Items.Add( TraceLevel.Off.ToString() );
				o_traceLevel.Items.Add( TraceLevel.Error.ToString() );
				o_traceLevel.Items.Add( TraceLevel.Warning.ToString() );
				o_traceLevel.Items.Add( TraceLevel.Info.ToString() );
				o_traceLevel.Items.Add( TraceLevel.Verbose.ToString() );
			}

			// Changing the selection raises o_traceLevel_SelectedIndexChanged, which applies
			// enable state to all tabs. At that point the Class item still has its previous check
			// state.
			o_traceLevel.SelectedItem = _detailedTraceListener.Level.ToString();
			// Sets the namespace checkbox from the listener's WriteClass. This overrides what the
			// trace level handler derived from the list.
			o_outputFullClassNamespace.Enabled = _detailedTraceListener.WriteClass;
			o_outputFullClassNamespace.Checked = _detailedTraceListener.WriteClassNamespace;
			o_autoFlush.Checked = _detailedTraceListener.AutoFlush;
			o_displayDialogs.Checked = _detailedTraceListener.DisplayDialogs;
			o_outputDetailsList.SetItemChecked( (int)OutputDetailIndex.Date, _detailedTraceListener.WriteDate );
			o_outputDetailsList.SetItemChecked( (int)OutputDetailIndex.Time, _detailedTraceListener.WriteTime );
			o_outputDetailsList.SetItemChecked( (int)OutputDetailIndex.Category, _detailedTraceListener.WriteCategory );
			o_outputDetailsList.SetItemChecked( (int)OutputDetailIndex.ThreadID, _detailedTraceListener.WriteThreadID );
			o_outputDetailsList.SetItemChecked( (int)OutputDetailIndex.ProcessID, _detailedTraceListener.WriteProcessID );
			o_outputDetailsList.SetItemChecked( (int)OutputDetailIndex.FileName, _detailedTraceListener.WriteFileName );
			o_outputDetailsList.SetItemChecked( (int)OutputDetailIndex.LineNumber, _detailedTraceListener.WriteLineNumber );
			// When this changes the Class item's state, ItemCheck fires and recomputes the
			// namespace checkbox's enable state from the new value.
			o_outputDetailsList.SetItemChecked( (int)OutputDetailIndex.Class, _detailedTraceListener.WriteClass );
			o_outputDetailsList.SetItemChecked( (int)OutputDetailIndex.Method, _detailedTraceListener.WriteMethod );

			ArrayList sortedList = GetSortedCategoryList();
			Hashtable ignoredList = _detailedTraceListener.IgnoredCategories;
			// The list is rebuilt from the listener's known categories each time, so categories
			// that appear between showings are listed.
			this.o_outputCategoriesList.Items.Clear();
			foreach ( string category in sortedList )
			{
				// An item is checked when its category is not in the ignored set.
				this.o_outputCategoriesList.Items.Add( category, !ignoredList.Contains( category ) );
			}
		}

		private void PopulateFileTab()
		{
			if ( _detailedTraceListener.FileWriter == null )
			{
				// With no file writer, the whole file tab is disabled and keeps its designer
				// defaults. The OK handler skips this tab for the same reason.
				EnableFileTab( false );
				return;
			}

			this.o_enableFileTracing.Checked = _detailedTraceListener.FileWriter.Enabled;
			this.o_traceToFile.Text = _detailedTraceListener.FileWriter.BaseFileName;
			this.o_closeAfterWrite.Checked = _detailedTraceListener.FileWriter.CloseAfterEachWrite;
			// Values outside 0 to 100000 throw, which stops population (see the Load handler).
			this.o_fileSizeLimitKB.Value = _detailedTraceListener.FileWriter.FileSizeLimitKB;
			this.o_filesToKeep.Value = _detailedTraceListener.FileWriter.OldFilesToKeep;

			// Must come after the assignments above. Setting Checked raises CheckedChanged only
			// when the value changes, and setting the size raises ValueChanged, which enables
			// files-to-keep regardless. This call restores the state that matches the writer's
			// Enabled flag.
			EnableFileTracingControls( _detailedTraceListener.FileWriter.Enabled );
		}

		private void PopulateMemoryTab()
		{
			if ( _detailedTraceListener.MemoryWriter == null )
			{
				// With no memory writer, the tab is disabled, and that keeps the display and dump
				// buttons unusable.
				EnableMemoryTab( false );
				return;
			}

			this.o_enableMemoryTracing.Checked = _detailedTraceListener.MemoryWriter.Enabled;
			this.o_dumpMemoryToFile.Text = _detailedTraceListener.MemoryWriter.DumpFileName;
			// The buffer control accepts only 1 to 100000; any other value throws.
			this.o_memoryBufferSizeKB.Value = _detailedTraceListener.MemoryWriter.BufferSizeKB;

			ArrayList sortedList = GetSortedCategoryList();
			Hashtable dumpCategories = _detailedTraceListener.MemoryWriter.DumpCategories;
			this.o_dumpCategoriesList.Items.Clear();
			foreach ( string category in sortedList )
			{
				// An item is checked when its category is in the writer's dump set.
				this.o_dumpCategoriesList.Items.Add( category, dumpCategories.Contains( category ) );
			}

			// Applied explicitly, because CheckedChanged does not fire when Checked already held
			// this value.
			EnableMemoryTracingControls( _detailedTraceListener.MemoryWriter.Enabled );
		}

        private void PopulateConsoleTab()
        {
            if (_detailedTraceListener.ConsoleWriter == null)
            {
                // The console tab has only its enable checkbox, so disabling that checkbox
                // disables the whole tab.
                EnableConsoleTab(false);
                return;
            }

            this.o_enableConsoleTracing.Checked = _detailedTraceListener.ConsoleWriter.Enabled;
        }

		private void EnableGeneralTab( bool enable )
		{
			// Only forwards its argument. The trace level controls are not part of the general
			// controls.
			EnableGeneralControls( enable );
		}

		private void EnableFileTab( bool enable )
		{
			o_enableFileTracing.Enabled = enable;
			// Dependent controls follow the tab's flag, not the enable checkbox's own Checked
			// state.
			EnableFileTracingControls( enable );
		}

		private void EnableMemoryTab( bool enable )
		{
			o_enableMemoryTracing.Enabled = enable;
			EnableMemoryTracingControls( enable );
		}

        private void EnableConsoleTab(bool enable)
        {
            o_enableConsoleTracing.Enabled = enable;
        }

		private void EnableGeneralControls( bool enable )
		{
			o_autoFlush.Enabled = enable;
			o_displayDialogs.Enabled = enable;
			o_outputDetailsLabel.Enabled = enable;
			o_outputDetailsList.Enabled = enable;
			o_outputCategoriesLabel.Enabled = enable;
			o_outputCategoriesList.Enabled = enable;

			// when the general controls are disabled, we also want to force the 'Class Full Namespace'
			// control to be disabled, regardless of whether or not the cass control is enabled.  If we
			// are enabling the general controls, then we want to see of the full namespace control should
			// be enabled or not depending on whether or not the class control is enabled.

			//
			// This prevents the 'Class Namesapce' option from being enabled when the 'Class'
			// option is disabled.
			bool classOptionChecked = this.o_outputDetailsList.GetItemChecked( (int)OutputDetailIndex.Class );
			// Reads the Class item's current check state so the namespace checkbox is enabled only
			// when both conditions hold.
			EnableOutputFullClassNamespaceControls( enable, classOptionChecked );
		}

		private void EnableFileTracingControls( bool enable )
		{
			o_traceToFileLabel.Enabled = enable;
			o_traceToFile.Enabled = enable;
			o_closeAfterWrite.Enabled = enable;
			o_fileSizeLimitLabel.Enabled = enable;
			o_fileSizeLimitKB.Enabled = enable;
			// The files-to-keep controls go through their own helper so that a file size limit of
			// 0 can keep them disabled.
			EnableFilesToKeepControls( enable );
		}

		private void EnableMemoryTracingControls( bool enable )
		{
			o_memoryBufferSizeKB.Enabled    = enable;
			o_memoryBufferSizeKBLabel.Enabled = enable;
			o_dumpMemoryToFileLabel.Enabled = enable;
			o_dumpMemoryToFile.Enabled      = enable;
			o_dumpCategoriesListLabel.Enabled = enable;
			o_dumpCategoriesList.Enabled    = enable;
			// The display and dump buttons share the memory writer's enable state, so they are
			// usable only while the memory writer is enabled.
			o_displayMemoryNowButton.Enabled     = enable;
			o_dumpMemoryNowButton.Enabled   = enable;
		}

		private void EnableOutputFullClassNamespaceControls( bool enable, bool classOptionChecked )
		{
			// pretend to disable if the class option is unchecked, regardless of whether or not the enable flag is true or false
			if ( enable && false == classOptionChecked )
			{
				enable = false;
			}
			// Worked cases: enable true with Class checked gives true; enable true with Class
			// unchecked gives false; enable false always gives false.
			this.o_outputFullClassNamespace.Enabled = enable;
		}

		private void EnableFilesToKeepControls( bool enable )
		{
			// pretend to disable if the file size limit is unchecked, regardless of whether or not the enable flag is true or false
			if ( enable && this.o_fileSizeLimitKB.Value == 0 )
			{
				// For example, a size of 0 with enable true disables files-to-keep, while a size
				// of 100 leaves it enabled.
				enable = false;
			}
			o_filesToKeep.Enabled = enable;
			o_filesToKeepLabel.Enabled = enable;
		}

		/// <summary>
		/// Uses the known categories hash table to dump all the categories into an array.  This is then
		/// sorted and returned.  This can then be used to back a combo box with sorted values.
		/// </summary>
		private ArrayList GetSortedCategoryList()
		{
			// Capacity is set to the category count up front. Only the keys are copied; the values
			// are ignored.
			ArrayList list = new ArrayList( _detailedTraceListener.KnownCategories.Count );

			IDictionaryEnumerator myEnumerator =  _detailedTraceListener.KnownCategories.GetEnumerator();
			while ( myEnumerator.MoveNext() )
			{
				list.Add( myEnumerator.Key );
			}

			// ArrayList.Sort uses the default comparer, which orders strings culture-sensitively.
			// The keys must be mutually comparable, and the callers' foreach loops cast each one
			// to string.
			list.Sort();

			return list;
		}

		private bool IsFilePathValid( string fileName )
		{
			bool success = false;

			// A blank path counts as valid, so the field may be left empty.
			if ( fileName == null || fileName.Length == 0 )
			{
				return true;
			}

			FileStream fs = null;
			StreamWriter sw = null;
			try
			{
				// Opening in Append mode creates the file if it does not exist.
				// FileShare.ReadWrite lets the open succeed while another stream with compatible
				// sharing holds the file.
				fs = new FileStream( fileName, FileMode.Append, FileAccess.Write, FileShare.ReadWrite );
				sw = new StreamWriter( fs );

				success = true;
			}
			catch ( DirectoryNotFoundException ex )
			{
				// This handler comes before the general catch, so a missing directory gets its
				// own, more specific message.
				LogErrorMessageBox.Show( this, "The specified path is not accessible because the directory does not exist.  Please choose a new file.", "Unable to open file", ex );
			}
			catch ( Exception ex )
			{
				LogErrorMessageBox.Show( this, "The specified file could not be opened.  This may be because the path is invalid, because you do not have sufficient rights to open the file, or because the file is in use.  Please choose a new file.", "Unable to open file", ex );
			}
			finally
			{
				// The writer and the stream are closed in finally, so the probe never leaves the
				// file open, whether it succeeds or fails.
				if ( sw != null )
				{
					sw.Close();
				}
				if ( fs != null )
				{
					fs.Close();
				}
			}

			return success;
		}

		/// <summary>
		/// An enumeration of the indexes of the major details being output by the
		/// trace listener.  This is used when selecting a particular item
		/// that the current settings are to be checked against.
		/// </summary>
		/// <remarks>
		/// The first item is the ZERO-BAsed index and not necessarily the
		/// index items as read from the listener.  The OutputDetailsList
		/// control will be used in this indexed manner, rather than
		/// using the listener' output details values, which are of a type
		/// OutputDetails.
		/// </remarks>
		private enum OutputDetailIndex
		{
			/// <summary>
			/// Each value is a position in o_outputDetailsList, whose nine items come from
			/// resources in InitializeComponent. If these values and the resource order disagree,
			/// Populate and OK read and write the wrong checkbox.
			/// </summary>
			Date			= 0,
			Time			= 1,
			Category		= 2,
			ThreadID		= 3,
			ProcessID		= 4,
			FileName		= 5,
			LineNumber		= 6,
			Class			= 7,
			Method			= 8
		}
	}
}
