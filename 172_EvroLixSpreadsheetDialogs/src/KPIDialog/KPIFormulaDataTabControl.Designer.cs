using Torvodex.Olap.ObjectModel;
using EltaNor.Common;
using EltaNor.DatabaseObjectModel;
using EvroLix.Forms.Colors;
using QuateTo.Controls;
using QuateTo.Tools;
namespace EvroLix.SpreadsheetDialogs.KPIDialog
{
  partial class KPIFormulaDataTabControl
  {
    #region Data
    private IApplicationConnection _appConnection;
    #endregion

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(KPIFormulaDataTabControl));
      this.cbIndicator = new System.Windows.Forms.ComboBox();
      this.lblIndicator = new System.Windows.Forms.Label();
      this.label5 = new System.Windows.Forms.Label();
      this.cbCube = new System.Windows.Forms.ComboBox();
      this.label3 = new System.Windows.Forms.Label();
      this.cbAlias = new System.Windows.Forms.ComboBox();
      this.label2 = new System.Windows.Forms.Label();
      this.lvKPI = new QuaneRaControls.ListViewCombo();
      this.lDBKPI = new QuaneRaControls.ListDocBase();
      this.SuspendLayout();
      // 
      // cbIndicator
      // 
      this.cbIndicator.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      resources.ApplyResources(this.cbIndicator, "cbIndicator");
      this.cbIndicator.Items.AddRange(new object[] {
            resources.GetString("cbIndicator.Items"),
            resources.GetString("cbIndicator.Items1"),
            resources.GetString("cbIndicator.Items2"),
            resources.GetString("cbIndicator.Items3")});
      this.cbIndicator.Name = "cbIndicator";
      this.cbIndicator.SelectedIndexChanged += new System.EventHandler(this.cbIndicator_SelectedIndexChanged);
      // 
      // lblIndicator
      // 
      resources.ApplyResources(this.lblIndicator, "lblIndicator");
      this.lblIndicator.Name = "lblIndicator";
      // 
      // label5
      // 
      resources.ApplyResources(this.label5, "label5");
      this.label5.Name = "label5";
      // 
      // cbCube
      // 
      this.cbCube.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      resources.ApplyResources(this.cbCube, "cbCube");
      this.cbCube.Name = "cbCube";
      this.cbCube.SelectedIndexChanged += new System.EventHandler(this.cbCube_SelectedIndexChanged);
      // 
      // label3
      // 
      resources.ApplyResources(this.label3, "label3");
      this.label3.Name = "label3";
      // 
      // cbAlias
      // 
      this.cbAlias.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      resources.ApplyResources(this.cbAlias, "cbAlias");
      this.cbAlias.Name = "cbAlias";
      this.cbAlias.SelectedIndexChanged += new System.EventHandler(this.cbAlias_SelectedIndexChanged);
      // 
      // label2
      // 
      resources.ApplyResources(this.label2, "label2");
      this.label2.Name = "label2";
      // 
      // lvKPI
      // 
      this.lvKPI.CaptionHeight = 21;
      resources.ApplyResources(this.lvKPI, "lvKPI");
      this.lvKPI.Name = "lvKPI";
      this.lvKPI.TreeLines = true;
      this.lvKPI.SelectionChanged += new System.EventHandler<QuaneRaControls.ListControlEventArgs>(this.lvKPI_SelectionChanged);
      // 
      // lDBKPI
      // 
      this.lDBKPI.DataBufferSize = -1;
      this.lDBKPI.ShowChildrensOfInvisibleNode = false;
      this.lDBKPI.SortingComparer = null;
      // 
      // KPIFormulaDataTabControl
      // 
      this.Controls.Add(this.label2);
      this.Controls.Add(this.cbAlias);
      this.Controls.Add(this.label3);
      this.Controls.Add(this.cbCube);
      this.Controls.Add(this.label5);
      this.Controls.Add(this.lvKPI);
      this.Controls.Add(this.lblIndicator);
      this.Controls.Add(this.cbIndicator);
      this.Name = "KPIFormulaDataTabControl";
      resources.ApplyResources(this, "$this");
      this.ResumeLayout(false);
    }

    #endregion

    private System.Windows.Forms.ComboBox cbIndicator;
    private System.Windows.Forms.Label label5;
    private System.Windows.Forms.ComboBox cbCube;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.ComboBox cbAlias;
    private System.Windows.Forms.Label label2;
    private QuaneRaControls.ListViewCombo lvKPI;
    private QuaneRaControls.ListDocBase lDBKPI;
    private System.Windows.Forms.Label lblIndicator;
  }

  /// <summary>Event args wrapper for CubeChanged event.</summary>
  public class CubeChangedEventArgs : System.EventArgs
  {
    /// <summary>Name of changed cube.</summary>
    public string CubeName;
    /// <summary>Default constructor.</summary>
    /// <param name="s">name of changed cube</param>
    public CubeChangedEventArgs(string s) { CubeName = s; }
  }

  /// <summary>Item for the cube combo in the data tab</summary>
  class KPIDataComboItem
  {
    public string UniqueName;
    public string Name;
    public KPIDataComboItem(string uniqueName, string name) { UniqueName = uniqueName; Name = name; }
    public override string ToString() { return Name; }
    public string ToFormula() { return UniqueName; }
  }
}
