/*
 * A tab in which the user picks a KPI or a measure of an OLAP cube. Setup runs as a cascade:
 * filling the alias combo selects the first alias, which fills the cube combo. That selects the
 * first cube, which rebuilds the tree of KPI folders and measure members and then selects its
 * first leaf. Tree nodes carry an IKpi for a KPI or a string unique name for a measure. The
 * selection handlers copy these into SelectedKPI or SelectedMeasure and push default values to the
 * presentation tab. Callers can preselect through DatabaseAlias, Cube and SetKPI, and they read
 * the result through KPI, Indicator and MeasureDimension.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Torvodex.Olap.ObjectModel;
using EltaNor.Common;
using EltaNor.DatabaseObjectModel;

using EvroLix.Forms.Colors;
using QuateTo.Controls;
using QuateTo.Tools;

using AlnoLix.ObjectModel;
using QuaneRaControls;
using EltaNor.CommonObjectModel;

namespace EvroLix.SpreadsheetDialogs.KPIDialog
{
    #region KPIFormulaDataTabControl
    /// <summary>Summary description for KPIFormulaDataTabControl.</summary>
  public partial class KPIFormulaDataTabControl : System.Windows.Forms.UserControl
  {
    /// <summary>
    /// Set by the alias handler and cast to IOlapDatabaseAlias whenever its cubes are read.
    /// </summary>
    IDatabaseAlias SelectedAlias;
    ICube SelectedCube;
    IKpi SelectedKPI;
    /// <summary>
    /// Unique name of the selected measure member. After a selection, at most one of SelectedKPI
    /// and SelectedMeasure is non-null, and both are null for a folder node.
    /// </summary>
    string SelectedMeasure;
    /// <summary>
    /// Unique name of the cube's first measure, or "" when the cube has none.
    /// </summary>
    string measureDimension;
    /// <summary>
    /// Remembers the indicator so that it can be restored when the user moves from a measure, which
    /// clears the combo to -1, back to a KPI. Starts at 0.
    /// </summary>
    int lastSelectedIndicator;
    KPIFormulaPresentationTabControl presentationTabControl;

    #region Constructor, Destructor
    public KPIFormulaDataTabControl(IApplicationConnection connection, KPIFormulaPresentationTabControl tab)
		{
      _appConnection = connection;
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();
      presentationTabControl = tab;
      // The view shows the tree held by lDBKPI; all nodes are added to lDBKPI.
      lvKPI.UsedDocument = lDBKPI;
      ImageList il1 = new ImageList();
      // The icon bitmap comes from an embedded resource, is cut into icons by AddStrip and uses
      // magenta as its transparent color.
      System.Drawing.Bitmap tmpBMP = new System.Drawing.Bitmap(typeof(KPIFormulaDataTabControl).Assembly.GetManifestResourceStream("EvroLix.SpreadsheetDialogs.Resources.KPIFormulaDataIcons.bmp"));
      il1.TransparentColor = System.Drawing.Color.Magenta;
      il1.Images.Clear();
      il1.Images.AddStrip(tmpBMP);
      lvKPI.IconImageList = il1;
      // Must run after InitializeComponent: setting the alias index fires the alias handler, which
      // fills the cube combo and the tree.
      FillComboAlias();
    }
    #endregion
    #region Filling controls
    /// <summary>
    /// Selects the first KPI or measure found depth-first. A KPI gets indicator 0, and a measure
    /// takes the -1 path of SetKPI. A tree with no leaf disables the view.
    /// </summary>
    private void SelectFirstItem()
    {
      ITreeNode myNode = FindLeafNode(lDBKPI.RootNode);
      if (myNode != null)
      {
        lvKPI.Enabled = true;
        IKpi theKpi = myNode.UserData as IKpi;
        if (theKpi != null)
        {
          SetKPI(theKpi.UniqueName, 0);
        }
        else
        {
          SetKPI(myNode.UserData as String, -1);
        }
      }
      else
      {
        lvKPI.Enabled = false;
      }
    }

    /// <summary>
    /// Depth-first pre-order search that returns the first node whose UserData is a string or an
    /// IKpi. Folder nodes have null UserData and are searched into instead.
    /// </summary>
    private ITreeNode FindLeafNode(ITreeNode parent)
    {
      for (int i = 0; i < parent.ChildCount; i++)
      {
        //find member node
        ITreeNode member = parent[i];
        if (member.UserData != null)
        {
          if (member.UserData as String != null)
          {
            return member;
          }
          IKpi theKpi = member.UserData as IKpi;
          if (theKpi != null)
          {
            return member;
          }
        }
        ITreeNode resultItem = FindLeafNode(member);
        if (resultItem != null)
          return resultItem;
      }
      return null;
    }

    private void FillComboAlias()
    {
      cbAlias.Items.Clear();
      // Only connected aliases that report KPI capability are listed, by their unique names.
      foreach (IDatabaseAlias al in _appConnection.OlapSubSystem.DatabaseAliases)
        if (al.Connected && al.Capabilities.HasKPIs)
          cbAlias.Items.Add(al.UniqueName);

      // Selecting index 0 fires cbAlias_SelectedIndexChanged. With no alias, the cube combo and
      // tree are not refilled.
      if (cbAlias.Items.Count > 0)
        cbAlias.SelectedIndex = 0;
    }
    private void FillComboCube()
    {
      cbCube.Items.Clear();
      // The combo shows each cube's display name, and ToFormula returns its unique name.
      foreach (ICube cube in ((IOlapDatabaseAlias)SelectedAlias).Cubes)
        cbCube.Items.Add(new KPIDataComboItem(cube.UniqueName, cube.DisplayName));

      if (cbCube.Items.Count > 0)
        cbCube.SelectedIndex = 0;
    }

    private void FillComboKPI()
    {
      // Update is off while the tree is rebuilt and turned on again before the first item is
      // selected.
      lDBKPI.Update = false;
      lDBKPI.RemoveAll();
      // Both top-level nodes are always created, even when empty. KPIs is added first, so
      // SelectFirstItem prefers a KPI over a measure.
      ITreeNode KPIs = lDBKPI.RootNode.AddChild(Resources.Strings.KPIDIALOG_KPIS, new int[] { 2, 2, 3, 3 }, false);
      ITreeNode Measures = lDBKPI.RootNode.AddChild(Resources.Strings.KPIDIALOG_MEASURES, new int[] { 2, 2, 3, 3 }, false);
      IKpiFolder root = SelectedCube.RootKpiFolder;
      AddKPIs(root.Kpis, KPIs);
      AddKPIDisplayFolders(root.Folders, KPIs);
      // Measures come from the first hierarchy of the first measure; a cube without measures
      // leaves the Measures node empty.
      if (SelectedCube.Measures.Count > 0)
      {
        LoadMembers(SelectedCube.Measures[0].Hierarchies[0], Measures);
      }
      lDBKPI.RootNode.ExpandChildren();
      lDBKPI.Update = true;
      SelectFirstItem();
    }

    private void AddKPIs(IKpis kpis, ITreeNode parent)
    {
      foreach (IKpi kpi in kpis)
      {
        ITreeNode newKpi = parent.AddChild(kpi.DisplayName, new int[] { 1, 1, 1, 1 }, false);
        newKpi.ToolTip = kpi.DisplayName + "\n" + kpi.Description;
        newKpi.UserData = kpi;
      }
    }

    private void AddKPIDisplayFolders(IKpiFolders kpiDisplayFolders, ITreeNode parent)
    {
      foreach (IKpiFolder folder in kpiDisplayFolders)
      {
        ITreeNode newFolder = parent.AddChild(folder.DisplayName, new int[] { 2, 2, 3, 3 }, false);
        // Subfolders are added before the folder's own KPIs, so they come first within each
        // folder.
        AddKPIDisplayFolders(folder.Folders, newFolder);
        AddKPIs(folder.Kpis, newFolder);
      }
    }

    private void LoadMembers(IHierarchy hierarchy, ITreeNode parent)
    {			
			IMemberDataReader reader = null;
			reader = hierarchy.GetMembersFromParent(null, true, true);
			
			if (reader != null)
      {
        ITreeNode newItem;

        while (reader.Read())
        {
					// Each member is stored with its unique name as a string in UserData, which is
					// what makes it selectable as a measure. It gets a has-children flag when its
					// cardinality is positive and a level one higher than its level number.
					newItem = parent.AddChild(reader.MEMBER_CAPTION, (reader.CHILDREN_CARDINALITY > 0), reader.LEVEL_NUMBER + 1, reader.MEMBER_UNIQUE_NAME);
					newItem.StandardIcon = 0;
					newItem.OpenedIcon = 0;
					newItem.OpenedHighlightIcon = 0;
					newItem.HighlightIcon = 0;
        }
        //Need to close the reader in this special case.				
				reader.Close();
      }
    }

    private ITreeNode FindKPINode(string sName, ITreeNode parent)
      {      
        return FindKPINode(sName, parent, KPIType.Unknown);
      }

      /// <summary>
      /// Depth-first search that compares names case-insensitively through ToUpper, so
      /// "[Measures].[Sales]" matches "[MEASURES].[SALES]". KPI matches only IKpi nodes by unique
      /// name, and Measure matches only string nodes. Unknown accepts either, checking the KPI
      /// first.
      /// </summary>
      private ITreeNode FindKPINode(string sName, ITreeNode parent, KPIType type)
      {        
        for (int i = 0; i < parent.ChildCount; i++)
      {
        ITreeNode member = parent[i];
        IKpi kpi = member.UserData as IKpi;
            String measure = member.UserData as string;

            switch (type)
            {
                case KPIType.KPI:
                    if ((kpi != null) && (kpi.UniqueName.ToUpper() == sName.ToUpper()))
                        return member;
                    break;
                case KPIType.Measure:
                    if ((measure != null) && (measure.ToUpper() == sName.ToUpper()))
                        return member;
                    break;
                default:
                    if ((kpi != null) && (kpi.UniqueName.ToUpper() == sName.ToUpper()))
                        return member;
                    if ((measure != null) && (measure.ToUpper() == sName.ToUpper()))
                        return member;
                    break;
            }
        member = FindKPINode(sName, member, type);
        if (member != null)
          return member;
      }
      return null;
    }

    #endregion
    public void PreserveNumberFormat()
    {
      presentationTabControl.PreserveNumberFormat();
    }

    /// <summary>Selects combo item by name.</summary>
    /// <param name="name">Name of the cube to find.</param>
    private bool SelectCube(string name)
    {
      // Compares unique names exactly, unlike FindKPINode. A match changes the selection, which
      // fires the cube handler and rebuilds the tree; with no match it returns false and leaves
      // the selection as it was.
      foreach (object item in cbCube.Items)
      {
        if (item is KPIDataComboItem && ((KPIDataComboItem)item).ToFormula() == name)
        {
          cbCube.SelectedItem = item;
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// Verifies if the data is valid
    /// </summary>
    /// <returns></returns>
    public bool ValidateData()
    {			
			// KPI is null when nothing or only a folder node is selected.
			if (this.KPI == null)
			{
        _appConnection.Parent.Messages.Error(EvroLix.SpreadsheetDialogs.Resources.Strings.KPIDIALOG_SELECTKPI);
				return false;
			}
			return true;
		}

    #region Event Handlers

    #region CubeChanged event
    /// <summary>Event that is raised when the Cube combobox value is changed.</summary> 

    public event CubeChangedEventHandler CubeChanged;

    /// <summary>Method that is used for raising the CubeChanged event.</summary>
    /// <param name="e">Arguments to be passed to all the attached event handlers.</param>
    public void OnCubeChanged(CubeChangedEventArgs e)
    {
      if (CubeChanged != null)
        CubeChanged(this, e);
    }

    #endregion
    /// <summary>Event that is raised when the index of the Alias combobox changes.</summary> 
    private void cbAlias_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      try
      {
        // The alias is looked up by the selected unique name. Any exception is shown to the user
        // instead of propagating.
        SelectedAlias = _appConnection.OlapSubSystem.DatabaseAliases[cbAlias.SelectedItem.ToString()];
        FillComboCube();
      }
      catch (Exception ex)
      {
        _appConnection.Parent.Messages.Error(ex);
      }
    }

    /// <summary>Event that is raised when the index of the Cube combobox changes.</summary> 
    private void cbCube_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      KPIDataComboItem CubeName;
      try
      {
        CubeName = cbCube.SelectedItem as KPIDataComboItem;
        // The cube is looked up by the unique name held in the combo item.
        SelectedCube = ((IOlapDatabaseAlias)SelectedAlias).Cubes[CubeName.UniqueName];
				if (SelectedCube.Measures.Count > 0)
				{					
          measureDimension = SelectedCube.Measures[0].UniqueName; 
				}
				else
				{					
          measureDimension = "";
				}
        FillComboKPI();
      }
      catch (Exception ex)
      {
        _appConnection.Parent.Messages.Error(ex);
      }
      // Raised even when loading failed; Cube is then null if no cube was ever loaded.
      CubeChangedEventArgs arg = new CubeChangedEventArgs(this.Cube);
      OnCubeChanged(arg);
    }

    /// <summary>Event that is raised when the Selected object Changes in the lvKPI</summary>
    private void lvKPI_SelectionChanged(object sender, ListControlEventArgs e)
    {
      // UserData is an IKpi, a string, or null for folder nodes, and both fields are reassigned on
      // every selection.
      SelectedKPI = e.Node.UserData as IKpi;
      SelectedMeasure = e.Node.UserData as String;
			
			lblIndicator.Enabled = (SelectedKPI != null);
			cbIndicator.Enabled = (SelectedKPI != null);
			// A current indicator is remembered. If the combo is empty and a KPI is chosen, the
			// remembered one is restored. For example: KPI with indicator 2, then a measure (combo
			// set to -1, 2 kept), then a KPI restores 2.
			if (cbIndicator.SelectedIndex >= 0)
			{
			  lastSelectedIndicator = cbIndicator.SelectedIndex;				
			}
			else
			{
				if (SelectedKPI != null)
				{
					cbIndicator.SelectedIndex = lastSelectedIndicator;				
				}
			}
			if (SelectedKPI == null)
			{
        // For a measure or folder the combo is cleared and the presentation tab is not refreshed.
        cbIndicator.SelectedIndex = -1;
				return;
      }
      presentationTabControl.FillDefaultValues(SelectedKPI, Indicator);      
    }
    /// <summary>Event that is raised when the selected index of the cbIndicator combo changes</summary>
    private void cbIndicator_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      // The -1 set when the combo is cleared is ignored, so lastSelectedIndicator keeps its value.
      if (cbIndicator.SelectedIndex >= 0)
      {
        lastSelectedIndicator = cbIndicator.SelectedIndex;        
        presentationTabControl.FillDefaultValues(SelectedKPI, Indicator);
      }
    }
    #endregion

    #region Public Interface
    /// <summary>Gets or sets the Alias</summary>
    public string DatabaseAlias
    {
      get
      {
        if (SelectedAlias == null)
          return null;
        return SelectedAlias.UniqueName;
      }
      set
      {
        cbAlias.SelectedItem = value;
      }
    }
    /// <summary>Gets or sets the Cube</summary>
    public string Cube
    {
      get
      {
        if (SelectedCube == null)
          return null;
        // Returns the unique name held by the combo item, not one read from SelectedCube.
        return (cbCube.SelectedItem as KPIDataComboItem).ToFormula();

      }
      set
      {
			  SelectCube(value);        
      }
    }
    /// <summary>Gets the KPI</summary>
    public string KPI
    {
      get
      {
        if (SelectedKPI != null)
          return SelectedKPI.UniqueName;
        else
        if (SelectedMeasure != null)
          return SelectedMeasure;
        else 
          return null;
      }
    }
    /// <summary>Gets the indicator</summary>
    public int Indicator
        {
      get
      {
        // For a measure, the combo is ignored and MeasuresValue is returned instead.
        if (SelectedKPI != null) //when measure selected - ignore indicator
          return cbIndicator.SelectedIndex;
        else
          return (int)KpiValues.MeasuresValue;
      }
			
    }

    /// <summary>
    /// Sets Indicator and KPI
    /// </summary>
    /// <param name="sKPI">Name of KPI. Unique name.</param>
    /// <param name="iIndicator">Index of indicator. -1 if KPI is measure</param>
    public bool SetKPI(string sKPI, int iIndicator)
    {      
      ITreeNode kpiNode;    
      // -1 searches KPIs and measures, and a KPI found this way gets indicator 0. Values 0 to 3
      // search KPIs only. Any other value searches measures only and becomes -1; for example,
      // SetKPI("X", 7) looks for a measure "X".
      if (iIndicator == -1)
      {
        kpiNode = FindKPINode(sKPI, lDBKPI.RootNode, KPIType.Unknown);
        if ((kpiNode != null) && (kpiNode.UserData is IKpi))
          iIndicator = 0; 
      }
      else if ((iIndicator >= 0) && (iIndicator <= 3))
        kpiNode = FindKPINode(sKPI, lDBKPI.RootNode, KPIType.KPI);
      else
      {
        iIndicator = -1;
        kpiNode = FindKPINode(sKPI, lDBKPI.RootNode, KPIType.Measure);
      }
      if (kpiNode != null)
      {
        // The combo is set before the node is selected. When no node is found, nothing changes and
        // the method returns false.
        cbIndicator.SelectedIndex = iIndicator;
        lDBKPI.SelectNode(kpiNode.ID, true, 0);
        lvKPI.Text = kpiNode.Text;
        return true;
      }
      return false;
    }
    /// <summary>Gets dimension with measures or empty string, if no measure are in cube</summary>
    public string MeasureDimension
		{
			get
			{
        // "" when no cube is selected, even if a previous value is stored.
        if (SelectedCube == null)
          return "";
        else
				  return measureDimension;				
			}
		}
    #endregion
  }
  #endregion //KPIFormulaDataTabControl
}
