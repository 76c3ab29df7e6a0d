/*
 * A fixed-size modal dialog that offers to save a crash dump of the running process. Clicking Save
 * creates the dump through the settings object, zips it with DumpHelper and lets the user retry a
 * failed zip. It then asks where to copy the zip and deletes the temporary files. Close or Escape
 * dismisses the dialog with no dump.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using ZalneZa.Common.UserInterface.Forms;
using ZalneZa.Common.UserInterface.Resources;
using System.IO;

namespace ZalneZa.Common.UserInterface.CrashDump {
  public sealed class CrashDumpForm : Form {
    private System.ComponentModel.IContainer components;
    private Label lblThree;
    private Label lblOne;
    private Label lblActionDescription;
    private Label lblAction;
    private Panel pnlAction;
    private Button btnClose;
    private Button btnSave;
    private CrashDumpSetting _settings;
    private CrashDumpType _type;

    protected override void Dispose(bool disposing) {
      if (disposing && (components != null))
        components.Dispose();
      base.Dispose(disposing);
    }

    private void InitializeComponent() {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CrashDumpForm));
      this.lblThree = new System.Windows.Forms.Label();
      this.lblOne = new System.Windows.Forms.Label();
      this.lblActionDescription = new System.Windows.Forms.Label();
      this.lblAction = new System.Windows.Forms.Label();
      this.pnlAction = new System.Windows.Forms.Panel();
      this.btnClose = new System.Windows.Forms.Button();
      this.btnSave = new System.Windows.Forms.Button();
      this.SuspendLayout();
      // 
      // lblThree
      // 
      resources.ApplyResources(this.lblThree, "lblThree");
      this.lblThree.Name = "lblThree";
      // 
      // lblOne
      // 
      resources.ApplyResources(this.lblOne, "lblOne");
      this.lblOne.Name = "lblOne";
      // 
      // lblActionDescription
      // 
      resources.ApplyResources(this.lblActionDescription, "lblActionDescription");
      this.lblActionDescription.BackColor = System.Drawing.Color.White;
      this.lblActionDescription.Name = "lblActionDescription";
      // 
      // lblAction
      // 
      resources.ApplyResources(this.lblAction, "lblAction");
      this.lblAction.BackColor = System.Drawing.Color.White;
      this.lblAction.Name = "lblAction";
      // 
      // pnlAction
      // 
      resources.ApplyResources(this.pnlAction, "pnlAction");
      this.pnlAction.BackColor = System.Drawing.Color.White;
      this.pnlAction.Name = "pnlAction";
      // 
      // btnClose
      // 
      this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      resources.ApplyResources(this.btnClose, "btnClose");
      this.btnClose.Name = "btnClose";
      this.btnClose.UseVisualStyleBackColor = true;      
      // 
      // btnSave
      // 
      this.btnSave.DialogResult = System.Windows.Forms.DialogResult.OK;
      resources.ApplyResources(this.btnSave, "btnSave");
      this.btnSave.Name = "btnSave";
      this.btnSave.UseVisualStyleBackColor = true;
      this.btnSave.Click += new System.EventHandler(this.OnButtonSaveClick);
      // 
      // CrashDumpForm
      // 
      this.AcceptButton = this.btnSave;
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.btnClose;
      this.Controls.Add(this.btnSave);
      this.Controls.Add(this.btnClose);
      this.Controls.Add(this.lblThree);
      this.Controls.Add(this.lblOne);
      this.Controls.Add(this.lblActionDescription);
      this.Controls.Add(this.lblAction);
      this.Controls.Add(this.pnlAction);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "SimpleCrashForm";
      this.ShowInTaskbar = false;
      this.ResumeLayout(false);
    }

    /// <summary>
    /// The settings are stored before the controls exist. The label's resource text is used as a
    /// format string that receives the application name.
    /// </summary>
    public CrashDumpForm(CrashDumpSetting settings, CrashDumpType crashDumpType) {
      _settings = settings;
      _type = crashDumpType;
      InitializeComponent();

      MessageDialog.Initialize(settings.ApplicationName, this);
      lblActionDescription.Text = String.Format(lblActionDescription.Text, _settings.ApplicationName);
    }

    void OnButtonSaveClick(object sender, EventArgs e) {
      try {
        Cursor.Current = Cursors.WaitCursor;
        _settings.CreateCrashDump(Process.GetCurrentProcess(), _type);
        var zipFilename = DumpHelper.CreateDumpZipfile(_settings, _settings.Path, _settings.FileName);
        // A null file name means zipping failed. The loop retries until it succeeds or the user
        // declines.
        while (zipFilename == null) {
          if (MessageDialog.Question(QuestionButtons.OkCancel, Strings.Error_CreateCrashDump) != DialogResult.OK) {
            break;
          }
          zipFilename = DumpHelper.CreateDumpZipfile(_settings, _settings.Path, _settings.FileName);
        }
        // The raw dump is deleted whether or not zipping succeeded.
        _settings.DeleteCrashDumpFile();
        if (zipFilename != null) {
          var dialog = new SaveFileDialog();
          dialog.InitialDirectory = Directory.GetCurrentDirectory();
          dialog.FileName = _settings.ApplicationName + " Crash Dump " + Path.GetFileName(zipFilename);
          if (dialog.ShowDialog(this) == DialogResult.OK) {
            try {
              // Overwrites any existing file the user picked; a copy error becomes a warning.
              File.Copy(zipFilename, dialog.FileName, true);
            } catch (Exception ex) {
              MessageDialog.Warning(ex.Message);
            }
          }
          try {
            // The temporary zip is removed after a copy or a cancel, and deletion errors are
            // ignored.
            File.Delete(zipFilename);
          } catch(Exception) { }
        }
      } finally {
        Cursor.Current = Cursors.Default;
      }
    }
  }
}
