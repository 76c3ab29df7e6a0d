/*
 * Shows the connection's OLAP database aliases as a name-sorted list with a check box per row
 * inside a wizard page, and writes the checked ones into the shared wizard data when the page is
 * left. The constructor builds the data columns, the view columns and a two-button toolbar, then
 * fills the list once from the connection. Toolbar clicks pass through ToolbarClick and
 * OnToolbarCommand to SelectAll or DeSelectAll, which set the Name check box on the root's child
 * nodes. Deactivate then compares each node's check state with the shared alias list, matching
 * aliases by ID, and adds checked aliases or removes unchecked ones.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using QuateTo.Controls;
using QuateTo.Tools;
using AlnoLix.ObjectModel;
using QuaneRaControls;
using Torvodex.Olap.ObjectModel;
using EvroLix.Forms.Resources;
using EltaNor.Common;
using EltaNor.Controls;
using EltaNor.Forms;
using ToolbarBuilder = ZalneZa.Common.UserInterface.Controls.ToolbarBuilder;

namespace EvroLix.Forms.ContentPackageWizard
{
  internal class DatabaseAliasesPage : UserControl, IWizardPage
  {
    #region Private fields /////////////////////////////////////////////////////

    private IContainer components;
    private Label labelDescription;
    /// <summary>
    /// View control; the constructor sets ldRepG as its document, so rows added to ldRepG appear
    /// here.
    /// </summary>
    private ListViewTree lvRepG;
    private ListDocTree ldRepG;
    private Panel panelToolbar;

    private readonly ToolStrip _toolbar;
    /// <summary>
    /// Shared wizard state; Deactivate reads and updates its DatabaseAliases list.
    /// </summary>
    private readonly WizardPagesData _pageData;
    /// <summary>
    /// Source of the alias list in FillGraphics and of the help system in OnHelp.
    /// </summary>
    private readonly IApplicationConnection _connection;

    #endregion // ==========================================================
    /////////////////////////////////////////////////////////////////////////
    #region Private properties and methods /////////////////////////////////

    private enum CommandIds
    {
      /// <summary>
      /// ToolbarClick casts each button's Tag straight back to this enum, so every tagged toolbar
      /// item must carry one of these values.
      /// </summary>
      SelectAll,
      DeSelectAll
    }

    private enum Columns
    {
      /// <summary>
      /// Column IDs shared by the data columns of ldRepG and the view columns of lvRepG; Name holds
      /// the check box, because InsertGraphics gives the first cell the CheckBox type.
      /// </summary>
      Name = 1,
      Description = 2
    }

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
      ComponentResourceManager resources = new ComponentResourceManager(typeof(DatabaseAliasesPage));
      this.labelDescription = new Label();
      this.lvRepG = new ListViewTree();
      this.ldRepG = new ListDocTree();
      this.panelToolbar = new Panel();
      this.SuspendLayout();
      // 
      // labelDescription
      // 
      resources.ApplyResources(this.labelDescription, "labelDescription");
      this.labelDescription.Name = "labelDescription";
      // 
      // lvRepG
      // 
      resources.ApplyResources(this.lvRepG, "lvRepG");
      this.lvRepG.Caption = false;
      this.lvRepG.FitLastColumn = true;
      this.lvRepG.Header = true;
      this.lvRepG.HelpIcons = false;
      this.lvRepG.Name = "lvRepG";
      this.lvRepG.SelectParentOnCollapse = false;
      // 
      // ldRepG
      // 
      this.ldRepG.AllowColumnEdit = true;
      this.ldRepG.AllowNodeDraggingOut = false;
      this.ldRepG.AllowSubControls = true;
      this.ldRepG.DataBufferSize = -1;
      this.ldRepG.NodeEditMode = EditMode.NodeEdit | EditMode.ColumnEdit;
      this.ldRepG.ShowChildrensOfInvisibleNode = false;
      this.ldRepG.SortingComparer = null;
      this.ldRepG.SortingMode = QuaneRaControls.SortMode.Automatic;
      this.ldRepG.SortingOrder = QuaneRaControls.SortOrder.Ascending;
      // 
      // panelToolbar
      // 
      resources.ApplyResources(this.panelToolbar, "panelToolbar");
      this.panelToolbar.Name = "panelToolbar";
      // 
      // DatabaseAliasesPage
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = AutoScaleMode.Font;
      this.Controls.Add(this.panelToolbar);
      this.Controls.Add(this.lvRepG);
      this.Controls.Add(this.labelDescription);
      this.Name = "DatabaseAliasesPage";
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    /// <summary>
    /// Separators and items with no Tag are ignored; any other Tag must be a CommandIds value, or
    /// the cast throws.
    /// </summary>
    private void ToolbarClick(object sender, ToolStripItemClickedEventArgs e)
    {
      if (e.ClickedItem is ToolStripSeparator)
        return;
      if (e.ClickedItem.Tag == null)
        return;
      this.OnToolbarCommand((CommandIds)e.ClickedItem.Tag);
    }

    /// <summary>
    /// Executes commands from ToolBar.
    /// </summary>
    private void OnToolbarCommand(CommandIds id)
    {
      switch (id)
      {
        case CommandIds.SelectAll:
          this.SelectAll();
          break;
        case CommandIds.DeSelectAll:
          this.DeSelectAll();
          break;
      }
    }

    /// <summary>
    /// Does nothing while the document has no root; otherwise checks the Name column of each child
    /// returned by GetChilds(false) that has at least one column.
    /// </summary>
    private void SelectAll()
    {
      if (ldRepG.RootNode != null)
      {
        foreach (ITreeNodeExt2 n in ldRepG.RootNode.GetChilds(false))
        {
          if (n.ColumnCount > 0)
          {
            n.SetCheckBoxCheck((int)Columns.Name, true);
          }
        }
      }
    }

    /// <summary>
    /// Mirror of SelectAll, with the same guards, that clears the Name check boxes.
    /// </summary>
    private void DeSelectAll()
    {
      if (ldRepG.RootNode != null)
      {
        foreach (ITreeNodeExt2 n in ldRepG.RootNode.GetChilds(false))
        {
          if (n.ColumnCount > 0)
          {
            n.SetCheckBoxCheck((int)Columns.Name, false);
          }
        }
      }
    }

    /// <summary>
    /// Builds one row per alias: the check box cell shows UniqueName and the text cell shows
    /// Description, with a null Description replaced by an empty string. The alias itself is stored
    /// as the node's user data, which Deactivate reads back to find out which alias a row stands
    /// for.
    /// </summary>
    private void InsertGraphics(IDatabaseAlias provider)
    {
      if (provider == null)
      {
        return;
      }
      ColumnType[] stypes = new ColumnType[2] 
        {
          ColumnType.CheckBox, 
          ColumnType.Text
        };
      string[] s = new string[2]
        {
          string.Empty,
          string.Empty
        };

      s[0] = provider.UniqueName;
      s[1] = provider.Description;

      if (provider.Description == null)
      {
        s[1] = string.Empty;
      }

      ((ITreeNodeExt2)ldRepG.RootNode).AddChild(string.Empty, s, stypes, false, 0, provider);
    }

    /// <summary>
    /// Clears existing rows before refilling, so calling it again does not duplicate aliases;
    /// Update is switched off while rows are added and switched back on at the end.
    /// </summary>
    private void FillGraphics()
    {
      ldRepG.RemoveAll();
      ldRepG.Update = false;
      
      foreach (var provider in _connection.OlapSubSystem.DatabaseAliases
        .OrderBy(o => o.UniqueName))
      {
        InsertGraphics(provider);
      }

      ldRepG.Update = true;
    }

    #endregion // ==========================================================
    /////////////////////////////////////////////////////////////////////////
    #region Public fields, properties and methods //////////////////////////

    internal DatabaseAliasesPage(ref WizardPagesData pageData, IApplicationConnection sourceConnection)
    {
      // Must run first, because every following line uses controls that InitializeComponent
      // creates.
      this.InitializeComponent();

      // The ref argument is copied into a readonly field here, so a later reassignment of the
      // caller's variable does not reach this page.
      _pageData = pageData;
      _connection = sourceConnection;

      // Makes Name the sort column, so rows stay in ascending name order.
      ldRepG.SortColumnID = ldRepG.AddDataColumn((int)Columns.Name);
      ldRepG.AddDataColumn((int)Columns.Description);
      lvRepG.UsedDocument = ldRepG;

      lvRepG.Columns[0].Visible = false;


      // Editable and selectable so the user can toggle the check box in this column; Description
      // stays read-only.
      var dataBox = lvRepG.Columns.AddColumn((int)Columns.Name, Strings.ContentPackageWizard_DatabaseAliases_Name, 240);
      dataBox.IsSortable = true;
      dataBox.ReadOnly = false;
      dataBox.IsSelectable = true;

      var column = lvRepG.Columns.AddColumn((int)Columns.Description, Strings.ContentPackageWizard_DatabaseAliases_Description, 80);
      column.ReadOnly = true;

      // The builder attaches the toolbar to ToolbarClick; the button icons are taken from the
      // shared image list.
      var builder = new ToolbarBuilder();
      _toolbar = builder.CreateToolbar(this, ImageManager.Singleton.ImageList, ToolbarClick);
      builder.AddButton(Strings.ContentPackageWizard_SelectAll, CommandIds.SelectAll, (int)Images.Copy, Strings.ContentPackageWizard_SelectAll);
      builder.AddButton(Strings.ContentPackageWizard_DeSelectAll, CommandIds.DeSelectAll, (int)Images.RemoveFallThrough, Strings.ContentPackageWizard_DeSelectAll);
      panelToolbar.Controls.Add(_toolbar);

      // The list is filled only here; Activate is empty, so returning to this page does not reload
      // aliases.
      FillGraphics();
    }

    #region IWizardPage Members

    public void Activate(bool firstTime, object previousPageData)
    {
    }

    public string Caption
    {
      get
      {
        return (Strings.ContentPackageWizard_Caption);
      }
    }

    public bool Deactivate(bool advancing, out object nextPageData)
    {
      nextPageData = null;

      if (ErrorText != string.Empty)
      {
        return (false);
      }

      // Created on first use so the loop below can add to it.
      if (_pageData.DatabaseAliases == null)
      {
        _pageData.DatabaseAliases = new List<IDatabaseAlias>();
      }

      // For example, if alias A (ID 1) is checked, alias B (ID 2) is unchecked and the list
      // already holds B, then A is added and B is removed, leaving the list with only A.
      foreach (ITreeNodeExt2 node in ldRepG.RootNode.GetChilds(false))
      {
        bool bSelected = false;
        if (node.ColumnCount > 0)
        {
          bSelected = node.IsCheckBoxChecked((int)Columns.Name);
        }

        var database = node.UserData as IDatabaseAlias;
        if (bSelected == true)
        {
          if (database != null)
          {
            // The lookup by ID keeps an alias from being added twice when the page is left more
            // than once.
            if (_pageData.DatabaseAliases.Where(o => o.ID == database.ID).FirstOrDefault() == null)
            {
              _pageData.DatabaseAliases.Add(database);
            }
          }
        }
        else
        {
          if (database != null)
          {
            if (_pageData.DatabaseAliases.Where(o => o.ID == database.ID).FirstOrDefault() != null)
            {
              _pageData.DatabaseAliases.Remove(database);
            }
          }
        }
      }

      return (true);
    }

    public string Description
    {
      get
      {
        return (Resources.Strings.ContentPackageWizard_DatabaseAliases_Desc);
      }
    }

    public bool ErrorInBox
    {
      get
      {
        return (false);
      }
    }

    public string ErrorText
    {
      get
      {
        return (string.Empty);
      }
    }

    public void ForEachAction(object parameter, bool isActive)
    {
      // not used
    }

    public int NextPage
    {
      get
      {
        return (-1);
      }
    }

    public void OnHelp()
    {
      _connection.Parent.ApplicationHelp.Open(HelpIDs.WizardExportStructureDBSource);
    }

    public int PreviousPage
    {
      get
      {
        return (-1);
      }
    }

    public bool ShowFinishButton
    {
      get
      {
        return (false);
      }
    }

    public bool ShowHelpButton
    {
      get
      {
        return (true);
      }
    }

    #endregion // ==========================================================
    #endregion
  }
}
