/*
 * A modal dialog for editing a ScriptEditor's settings. The constructor copies the current
 * settings and a clone of the editor font into the controls. The OK handler writes them back to
 * editor.Settings and EditorFont, but only if the highlighting file check passes. Two changes take
 * effect before OK, so Cancel does not undo them. Turning debugging on without a debugger clears
 * ScriptDebugging at once, and checking highlighting reloads the syntax file at once.
 */
using System;
using System.Windows.Forms;
using EvroLix.ScriptingEditor.Resources;
using EltaNor.Common;
using System.IO;

namespace EvroLix.ScriptingEditor
{
	class SettingsForm : Form
	{
		/// <summary>
		/// Supplies the help system and the message boxes used by the handlers.
		/// </summary>
		private IApplicationContext appContext;
		private ScriptEditor editor;

		private System.ComponentModel.IContainer components;
		private GroupBox gBoxSEngine;
		private GroupBox gBoxSEditor;
		private Button btnHelp;
		private Button btnOK;
		private Button btnCancel;
		private CheckBox chckBoxAutoSaveScripts;
		private CheckBox chckBoxEnableScriptDebugging;
		private CheckBox chckBoxAutoRunReportScripts;
		private CheckBox chckBoxAutoRunAppScript;
		private Button btnOpenFontDialog;
		private Button btnOpenFileDialog;
		private TextBox tBoxEditorFont;
		private Label lblTextFont;
		private TextBox tBoxSHLDefFile;
		private Label lblDefinitionFile;
		private CheckBox chckBoxSyntaxHighlighting;
		/// <summary>
		/// Working font that the dialog edits; the editor receives it only when OK succeeds.
		/// </summary>
		private System.Drawing.Font font;
		/// <summary>
		/// Marks the open-file button when the highlighting file is missing; it is set at load and
		/// on OK, and cleared after a file is picked.
		/// </summary>
		private ErrorProvider errorHLFile;

		public SettingsForm(IApplicationContext context, ScriptEditor editor)
			: base()
		{
			this.appContext = context;
			InitializeComponent();

			this.editor = editor;

			this.chckBoxAutoRunAppScript.Checked = this.editor.Settings.AutorunAppScript;
			this.chckBoxAutoRunReportScripts.Checked = this.editor.Settings.AutorunReportScript;
			this.chckBoxAutoSaveScripts.Checked = this.editor.Settings.AutoSave;
			// The box starts checked only when a debugger exists and the setting is on.
			this.chckBoxEnableScriptDebugging.Checked = this.editor.IsScriptDebugger() && this.editor.Settings.ScriptDebugging;
			this.chckBoxSyntaxHighlighting.Checked = this.editor.Settings.HighlightingInDlg;

      // The font is cloned so that choices made in the dialog leave the editor's font alone until
      // OK.
      this.font = this.editor.EditorFont.Clone() as System.Drawing.Font;
			this.tBoxEditorFont.Text = GetFontText();

			// Syntax highlighting.
			this.tBoxSHLDefFile.Text = this.editor.Settings.SyntaxFile;
			this.tBoxSHLDefFile.Enabled = this.editor.Settings.HighlightingInDlg;
			this.btnOpenFileDialog.Enabled = editor.Settings.HighlightingInDlg;
			this.lblDefinitionFile.Enabled = editor.Settings.HighlightingInDlg;


			// The missing-file error is shown at load only when highlighting is already enabled.
			if (this.editor.Settings.HighlightingInDlg && !File.Exists(editor.Settings.SyntaxFile))
			{
				this.errorHLFile.SetError(this.btnOpenFileDialog, Strings.ERROR_SYNTAXHL_NOSUCHFILE);
			}

			// register events.
			this.chckBoxEnableScriptDebugging.CheckedChanged +=new EventHandler(this.chckBoxEnableScriptDebugging_CheckedChanged);
			// Both handlers are attached after the initial Checked values are set, so loading the
			// dialog shows no debugger warning and reloads no syntax file.
			this.chckBoxSyntaxHighlighting.CheckedChanged +=new EventHandler(this.chckBoxEnableHighlighting_CheckedChanged);
		}


		protected override void Dispose(bool disposing)
		{
			// The components container owns the ErrorProvider.
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}


		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsForm));
			this.gBoxSEngine = new System.Windows.Forms.GroupBox();
			this.chckBoxAutoSaveScripts = new System.Windows.Forms.CheckBox();
			this.chckBoxEnableScriptDebugging = new System.Windows.Forms.CheckBox();
			this.chckBoxAutoRunReportScripts = new System.Windows.Forms.CheckBox();
			this.chckBoxAutoRunAppScript = new System.Windows.Forms.CheckBox();
			this.gBoxSEditor = new System.Windows.Forms.GroupBox();
			this.btnOpenFontDialog = new System.Windows.Forms.Button();
			this.btnOpenFileDialog = new System.Windows.Forms.Button();
			this.tBoxEditorFont = new System.Windows.Forms.TextBox();
			this.lblTextFont = new System.Windows.Forms.Label();
			this.tBoxSHLDefFile = new System.Windows.Forms.TextBox();
			this.lblDefinitionFile = new System.Windows.Forms.Label();
			this.chckBoxSyntaxHighlighting = new System.Windows.Forms.CheckBox();
			this.btnHelp = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.errorHLFile = new System.Windows.Forms.ErrorProvider(this.components);
			this.gBoxSEngine.SuspendLayout();
			this.gBoxSEditor.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.errorHLFile)).BeginInit();
			this.SuspendLayout();
			// 
			// gBoxSEngine
			// 
			this.gBoxSEngine.Controls.Add(this.chckBoxAutoSaveScripts);
			this.gBoxSEngine.Controls.Add(this.chckBoxEnableScriptDebugging);
			this.gBoxSEngine.Controls.Add(this.chckBoxAutoRunReportScripts);
			this.gBoxSEngine.Controls.Add(this.chckBoxAutoRunAppScript);
			resources.ApplyResources(this.gBoxSEngine, "gBoxSEngine");
			this.gBoxSEngine.Name = "gBoxSEngine";
			this.gBoxSEngine.TabStop = false;
			// 
			// chckBoxAutoSaveScripts
			// 
			resources.ApplyResources(this.chckBoxAutoSaveScripts, "chckBoxAutoSaveScripts");
			this.chckBoxAutoSaveScripts.Name = "chckBoxAutoSaveScripts";
			// 
			// chckBoxEnableScriptDebugging
			// 
			resources.ApplyResources(this.chckBoxEnableScriptDebugging, "chckBoxEnableScriptDebugging");
			this.chckBoxEnableScriptDebugging.Name = "chckBoxEnableScriptDebugging";
			// 
			// chckBoxAutoRunReportScripts
			// 
			resources.ApplyResources(this.chckBoxAutoRunReportScripts, "chckBoxAutoRunReportScripts");
			this.chckBoxAutoRunReportScripts.Name = "chckBoxAutoRunReportScripts";
			// 
			// chckBoxAutoRunAppScript
			// 
			resources.ApplyResources(this.chckBoxAutoRunAppScript, "chckBoxAutoRunAppScript");
			this.chckBoxAutoRunAppScript.Name = "chckBoxAutoRunAppScript";
			// 
			// gBoxSEditor
			// 
			this.gBoxSEditor.Controls.Add(this.btnOpenFontDialog);
			this.gBoxSEditor.Controls.Add(this.btnOpenFileDialog);
			this.gBoxSEditor.Controls.Add(this.tBoxEditorFont);
			this.gBoxSEditor.Controls.Add(this.lblTextFont);
			this.gBoxSEditor.Controls.Add(this.tBoxSHLDefFile);
			this.gBoxSEditor.Controls.Add(this.lblDefinitionFile);
			this.gBoxSEditor.Controls.Add(this.chckBoxSyntaxHighlighting);
			resources.ApplyResources(this.gBoxSEditor, "gBoxSEditor");
			this.gBoxSEditor.Name = "gBoxSEditor";
			this.gBoxSEditor.TabStop = false;
			// 
			// btnOpenFontDialog
			// 
			resources.ApplyResources(this.btnOpenFontDialog, "btnOpenFontDialog");
			this.btnOpenFontDialog.Name = "btnOpenFontDialog";
			this.btnOpenFontDialog.Click += new System.EventHandler(this.btnOpenFontDialog_Click);
			// 
			// btnOpenFileDialog
			// 
			resources.ApplyResources(this.btnOpenFileDialog, "btnOpenFileDialog");
			this.btnOpenFileDialog.Name = "btnOpenFileDialog";
			this.btnOpenFileDialog.Click += new System.EventHandler(this.btnOpenFileDialog_Click);
			// 
			// tBoxEditorFont
			// 
			this.tBoxEditorFont.BorderStyle = System.Windows.Forms.BorderStyle.None;
			resources.ApplyResources(this.tBoxEditorFont, "tBoxEditorFont");
			this.tBoxEditorFont.Name = "tBoxEditorFont";
			this.tBoxEditorFont.ReadOnly = true;
			this.tBoxEditorFont.TabStop = false;
			// 
			// lblTextFont
			// 
			resources.ApplyResources(this.lblTextFont, "lblTextFont");
			this.lblTextFont.Name = "lblTextFont";
			// 
			// tBoxSHLDefFile
			// 
			resources.ApplyResources(this.tBoxSHLDefFile, "tBoxSHLDefFile");
			this.tBoxSHLDefFile.Name = "tBoxSHLDefFile";
			// 
			// lblDefinitionFile
			// 
			resources.ApplyResources(this.lblDefinitionFile, "lblDefinitionFile");
			this.lblDefinitionFile.Name = "lblDefinitionFile";
			// 
			// chckBoxSyntaxHighlighting
			// 
			resources.ApplyResources(this.chckBoxSyntaxHighlighting, "chckBoxSyntaxHighlighting");
			this.chckBoxSyntaxHighlighting.Name = "chckBoxSyntaxHighlighting";
			// 
			// btnHelp
			// 
			resources.ApplyResources(this.btnHelp, "btnHelp");
			this.btnHelp.Name = "btnHelp";
			this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
			// 
			// btnOK
			// 
			resources.ApplyResources(this.btnOK, "btnOK");
			this.btnOK.Name = "btnOK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.Name = "btnCancel";
			// 
			// errorHLFile
			// 
			this.errorHLFile.ContainerControl = this;
			// 
			// SettingsForm
			// 
			resources.ApplyResources(this, "$this");
			this.CancelButton = this.btnCancel;
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnHelp);
			this.Controls.Add(this.gBoxSEditor);
			this.Controls.Add(this.gBoxSEngine);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SettingsForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.gBoxSEngine.ResumeLayout(false);
			this.gBoxSEditor.ResumeLayout(false);
			this.gBoxSEditor.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.errorHLFile)).EndInit();
			this.ResumeLayout(false);

		}


		private void btnOK_Click(object sender, EventArgs e)
		{
			// The dialog stays open and saves nothing while highlighting is on and the path is not
			// an existing file.
			if (this.chckBoxSyntaxHighlighting.Checked && !File.Exists(this.tBoxSHLDefFile.Text))
			{
				this.errorHLFile.SetError(this.btnOpenFileDialog, Strings.ERROR_SYNTAXHL_NOSUCHFILE);
				return;
			}

			// Save settings.
			this.editor.Settings.AutorunAppScript = this.chckBoxAutoRunAppScript.Checked;
			this.editor.Settings.AutorunReportScript = this.chckBoxAutoRunReportScripts.Checked;
			this.editor.Settings.AutoSave = this.chckBoxAutoSaveScripts.Checked;
			this.editor.Settings.ScriptDebugging = this.chckBoxEnableScriptDebugging.Checked;
      
			// Syntax highlighting.
			this.editor.Settings.HighlightingInDlg = this.chckBoxSyntaxHighlighting.Checked;
			this.editor.Settings.SyntaxFile = tBoxSHLDefFile.Text;
			// Update font.
			this.editor.EditorFont = this.font;

			// Setting DialogResult tells the caller that the settings were applied.
			this.DialogResult = DialogResult.OK;
			this.Close();
		}


		private void btnHelp_Click(object sender, EventArgs e)
		{
			this.appContext.ApplicationHelp.Open(HelpIDs.HID_SCRIPTING_SETTINGSDLG);
		}


		private void btnOpenFileDialog_Click(object sender, EventArgs e)
		{
			OpenFileDialog ofd = new OpenFileDialog();
			ofd.Filter = "XML files (*.xml)|*.xml|All files (*.*)|*.*" ;
			ofd.FilterIndex = 1;
			ofd.RestoreDirectory = true;
			// If the text names a directory, the dialog opens there; otherwise the text is offered
			// as the preselected file name.
			if (Directory.Exists(this.tBoxSHLDefFile.Text))
			{
				ofd.InitialDirectory = this.tBoxSHLDefFile.Text;
			}
			else
			{
				ofd.FileName = this.tBoxSHLDefFile.Text;
			}
			if (ofd.ShowDialog() == DialogResult.OK)
			{
				this.tBoxSHLDefFile.Text = ofd.FileName;
				// clear any error message.
				this.errorHLFile.SetError(this.btnOpenFileDialog, String.Empty);
			}
		}


		private void btnOpenFontDialog_Click(object sender, EventArgs e)
		{
			FontDialog fd = new FontDialog();
			fd.ShowColor = false;
			fd.ShowApply = false;
			fd.ShowHelp = false;
			fd.ShowEffects = false;
			fd.AllowScriptChange = true;
			fd.AllowVectorFonts = false;
			fd.AllowVerticalFonts = false;
			fd.AllowSimulations = true;
			fd.Font = this.font;

			if (fd.ShowDialog() == DialogResult.OK)
			{
				// Sizes from 1 up to, but not including, 30 points are accepted. A 30 pt choice
				// shows an error and keeps the previous font.
				if (fd.Font.SizeInPoints >= 1.0f && fd.Font.SizeInPoints < 30.0f)
				{
					this.font = fd.Font;
					this.tBoxEditorFont.Text = GetFontText();
				}
				else
				{
					this.appContext.Messages.Error(Strings.ERROR_FONTSIZE);
				}
			}
		}


		private void chckBoxEnableHighlighting_CheckedChanged(object sender, EventArgs e)
		{
			this.tBoxSHLDefFile.Enabled = this.chckBoxSyntaxHighlighting.Checked;
			this.btnOpenFileDialog.Enabled = this.chckBoxSyntaxHighlighting.Checked;
			this.lblDefinitionFile.Enabled = this.chckBoxSyntaxHighlighting.Checked;
			// Reload syntax highlighting file.
			if (this.chckBoxSyntaxHighlighting.Checked)
			{
				// The reload runs as soon as the box is checked, before OK and whatever the text
				// box path is.
				this.editor.ReloadSyntaxHighlightingFile();
			}
		}


		private void chckBoxEnableScriptDebugging_CheckedChanged(object sender, EventArgs e)
		{
			// Setting Checked to false inside this handler runs it again with cbValue false. A
			// user's check therefore produces a single warning, and the box ends up unchecked.
			if (!this.editor.IsScriptDebugger())
			{
            bool cbValue = this.chckBoxEnableScriptDebugging.Checked;
				this.chckBoxEnableScriptDebugging.Checked = false;
				this.editor.Settings.ScriptDebugging = false;

				if (cbValue == true)
				{
					this.appContext.Messages.Warning(Strings.ERROR_NODEBUGGER);
				}
			}
			else
			{
				// With a debugger present, a notice is shown whenever the box differs from the
				// stored setting.
				if (this.editor.Settings.ScriptDebugging != this.chckBoxEnableScriptDebugging.Checked)
				{
					this.appContext.Messages.Information(Strings.INFO_DEBUGONOFF);
				}
			}
		}


		private string GetFontText()
		{
			if (this.font != null)
			{
				// For example, a bold 10 pt font named N gives "N, 10 pt, " followed by the bold
				// string.
				return String.Format("{0}, {1} pt{2}{3}", new Object[] { this.font.Name, this.font.SizeInPoints,
					(this.font.Bold) ? ", " + Strings.FONT_BOLD : "", (this.font.Italic) ? ", " + Strings.FONT_ITALIC : "" });
			}
			// The text box is left empty when no font is set.
			return "";
		}
	}
}
