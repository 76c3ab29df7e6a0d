namespace ZalneZa.Common.UserInterface.Controls
{
  partial class SqlConnectionStringBuilderControl
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SqlConnectionStringBuilderControl));
      this._tabMain = new System.Windows.Forms.TabControl();
      this._tabConnection = new System.Windows.Forms.TabPage();
      this._tabOption = new System.Windows.Forms.TabPage();
      this._tabMain.SuspendLayout();
      this.SuspendLayout();
      // 
      // _tabMain
      // 
      this._tabMain.Controls.Add(this._tabConnection);
      this._tabMain.Controls.Add(this._tabOption);
      resources.ApplyResources(this._tabMain, "_tabMain");
      this._tabMain.Name = "_tabMain";
      this._tabMain.SelectedIndex = 0;
      // 
      // _tabConnection
      // 
      resources.ApplyResources(this._tabConnection, "_tabConnection");
      this._tabConnection.Name = "_tabConnection";
      this._tabConnection.UseVisualStyleBackColor = true;
      // 
      // _tabOption
      // 
      resources.ApplyResources(this._tabOption, "_tabOption");
      this._tabOption.Name = "_tabOption";
      this._tabOption.UseVisualStyleBackColor = true;
      // 
      // SqlConnectionStringBuilderControl
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this._tabMain);
      this.Name = "SqlConnectionStringBuilderControl";
      this._tabMain.ResumeLayout(false);
      this.ResumeLayout(false);

    }

    #endregion
    private System.Windows.Forms.TabControl _tabMain;
    private System.Windows.Forms.TabPage _tabConnection;
    private System.Windows.Forms.TabPage _tabOption;
  }
}
