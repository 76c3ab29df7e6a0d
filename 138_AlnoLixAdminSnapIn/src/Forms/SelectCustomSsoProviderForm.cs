/*
 * A dialog that lists every SSO provider version from the given management object, one row each,
 * and lets the user attach an implementation assembly to a row. Each row shows the version name,
 * its runtime version and an editable assembly path. Choosing a file through a row's button checks
 * it at once and clears the path again if it fails. Pressing OK checks every row once more, and
 * also requires the current version's row to have an assembly; if any check fails, the dialog
 * stays open. SelectedProviders pairs each version that has a path with that path, and the result
 * is rebuilt after a row is edited.
 */
#region Namespace AlnoLix.Admin.SnapIn.Forms

namespace AlnoLix.Admin.SnapIn.Forms
{
  #region Using directives

  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Drawing;
  using System.Linq;
  using System.Reflection;
  using System.Windows.Forms;

  using QuateTo.Controls;
  using AlnoLix.ServerAPI.Database;
  using AlnoLix.Tools;
  using AlnoLix.Resource;
  using AlnoLix.Tree;
  using QuaneRaControls;
  using ZalneZa.Repository.Sso;

  #endregion

  public class SelectCustomSsoProviderForm : Form
  {
    #region Private constants

    private const int ColumnsCount = 2;
    /// <summary>
    /// Column 0 holds the repository version name; these indices address the runtime version and
    /// assembly path columns added in InitializeListView and filled in FillAvailableVersions.
    /// </summary>
    private const int RuntimeColumnIndex = 1;
    private const int AssemblyColumnIndex = 2;

    #endregion Private constants

    #region Variables

    private IContainer components = null;

    private Label _labelDescription;
    private Panel _panelListView;

    private Button _buttonCancel;
    private Button _buttonOk;

    private Label label1;
    private Label _labelNote;

    private OpenFileDialog _openFileDialog;

    private ListViewTree _versionListViewTree;
    private ListDocTree _versionListViewDocument;

    /// <summary>
    /// Lazily built cache behind SelectedProviders; null means it is rebuilt from the rows on the
    /// next read.
    /// </summary>
    private List<Tuple<ISsoProviderVersion, string>> _selectedProviders;

    #endregion Variables

    #region Dispose

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #endregion Dispose

    #region Windows Form Designer generated code

    /// <summary>
    /// The OK and Cancel buttons carry DialogResult values, so by the time FormClosingEvent runs,
    /// DialogResult already tells it which button closed the form.
    /// </summary>
    private void InitializeComponent()
    {
      ComponentResourceManager resources = new ComponentResourceManager(typeof(SelectCustomSsoProviderForm));
      this._labelDescription = new Label();
      this._panelListView = new Panel();
      this._buttonCancel = new Button();
      this._buttonOk = new Button();
      this.label1 = new Label();
      this._labelNote = new Label();
      this._openFileDialog = new OpenFileDialog();
      this.SuspendLayout();
      resources.ApplyResources(this._labelDescription, "_labelDescription");
      this._labelDescription.Name = "_labelDescription";
      resources.ApplyResources(this._panelListView, "_panelListView");
      this._panelListView.Name = "_panelListView";
      resources.ApplyResources(this._buttonCancel, "_buttonCancel");
      this._buttonCancel.DialogResult = DialogResult.Cancel;
      this._buttonCancel.Name = "_buttonCancel";
      this._buttonCancel.UseVisualStyleBackColor = true;
      resources.ApplyResources(this._buttonOk, "_buttonOk");
      this._buttonOk.DialogResult = DialogResult.OK;
      this._buttonOk.Name = "_buttonOk";
      this._buttonOk.UseVisualStyleBackColor = true;
      resources.ApplyResources(this.label1, "label1");
      this.label1.Name = "label1";
      resources.ApplyResources(this._labelNote, "_labelNote");
      this._labelNote.Name = "_labelNote";
      this.AcceptButton = this._buttonOk;
      this.AutoScaleMode = AutoScaleMode.Inherit;
      this.CancelButton = this._buttonCancel;
      resources.ApplyResources(this, "$this");
      this.Controls.Add(this._buttonCancel);
      this.Controls.Add(this._buttonOk);
      this.Controls.Add(this._labelNote);
      this.Controls.Add(this._panelListView);
      this.Controls.Add(this.label1);
      this.Controls.Add(this._labelDescription);
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "SelectCustomSsoProviderForm";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.FormClosing += new FormClosingEventHandler(this.FormClosingEvent);
      this.ResumeLayout(false);
      this.PerformLayout();
    }
    
    #endregion Windows Form Designer generated code

    #region Constructors

    public SelectCustomSsoProviderForm(SsoManagement ssoManagement)
    {
      // InitializeComponent must run first because InitializeListView adds the tree to
      // _panelListView, and the tree must exist before FillAvailableVersions adds rows to its
      // document.
      InitializeComponent();
      InitializeListView();

      FillAvailableVersions(ssoManagement);

      _openFileDialog.Title = StringResource.Singleton.GetString("Dialog_SsoProperties_Register_OpenFileTitle");
      _openFileDialog.Filter = "Assembly (*.dll)|*.dll";
    }

    #endregion Constructors

    #region Properties

    public List<Tuple<ISsoProviderVersion, string>> SelectedProviders
    {
      get
      {
        // Built on the first read and reused until ListViewItemEdited resets the field to null.
        if (_selectedProviders == null)
        {
          _selectedProviders = new List<Tuple<ISsoProviderVersion, string>>();
          foreach (ITreeNodeExt2 item in _versionListViewDocument.GetNodes(0, _versionListViewDocument.Count))
          {
            // Rows whose assembly column is empty are left out, so an untouched dialog yields an
            // empty list.
            var assemblyPath = item.GetColumnText(AssemblyColumnIndex);
            if (!string.IsNullOrEmpty(assemblyPath))
            {
              // UserData is the ISsoProviderVersion stored on the row by FillAvailableVersions.
              _selectedProviders.Add(new Tuple<ISsoProviderVersion, string>((ISsoProviderVersion)item.UserData, assemblyPath));
            }
          }
        }
        return _selectedProviders;
      }
    }

    #endregion Properties

    #region Private methods

    private void InitializeListView()
    {
      try
      {
        // Busy and ready are paired through try/finally so the client is set ready again even if
        // building the tree throws.
        DWFormsUtilities.SetClientBusy();

        _versionListViewDocument = new ListDocTree(DocDataMode.Data, ColumnsCount);
        _versionListViewTree = new ListViewTree(_versionListViewDocument);

        _versionListViewTree.Dock = DockStyle.Fill;
        _panelListView.Controls.Add(_versionListViewTree);

        _versionListViewTree.Caption = false;
        _versionListViewTree.HelpIcons = false;
        _versionListViewTree.UseStandardHelpIcons = true;
        _versionListViewTree.Appearance = XPStyle.Standard;
        _versionListViewTree.BorderColor = SystemColors.MenuText;
        _versionListViewTree.BorderStyle = BorderStyle.Fixed3D;
        _versionListViewTree.BackColor = SystemColors.Window;
        _versionListViewTree.Header = true;
        _versionListViewTree.SelectionMode = SelectionMode.One;
        _versionListViewTree.FitLastColumn = true;
        _versionListViewTree.FullRowSelect = false;
        _versionListViewTree.AllowSubColumns = true;
        _versionListViewTree.InitialIndent = 0;
        _versionListViewTree.TreeLinesForRootItem = false;

        _versionListViewDocument.AllowSubControls = true;
        _versionListViewDocument.SortingOrder = QuaneRaControls.SortOrder.Ascending;
        _versionListViewDocument.AllowColumnEdit = true;

        IColumnNode column = _versionListViewTree.RootColumn[0];
        column.HeaderText = Strings_Snapin_Forms.Label_RepositoryVersion;
        column.ReadOnly = true;
        column.Width = 200;
        column.IsSortable = false;
        column.IsSizable = true;

        column = _versionListViewTree.RootColumn.AddColumn(RuntimeColumnIndex, Strings_Snapin_Forms.Label_RuntimeVersion, 100);
        column.ReadOnly = true;
        column.IsSortable = false;
        column.IsSizable = true;

        column = _versionListViewTree.RootColumn.AddColumn(AssemblyColumnIndex, Strings_Snapin_Forms.Label_ImplementationAssembly, 100);
        column.IsSortable = false;
        column.IsSizable = true;
        // Only the assembly column is editable; the other two columns are display only.
        column.ReadOnly = false;

        // The sub-control button opens the file picker; any edit invalidates the cached selection.
        _versionListViewTree.ButtonSubControlClick += new EventHandler<ListControlTreeEventArgs>(this.ListViewButtonClick);
        _versionListViewTree.NodeEdited += new EventHandler<ListControlTreeEventArgs>(this.ListViewItemEdited);
      }
      finally
      {
        DWFormsUtilities.SetClientReady();
      }
    }

    private void FillAvailableVersions(SsoManagement ssoManagement)
    {
      // Clears existing rows so repeated calls do not duplicate versions.
      _versionListViewDocument.RemoveAll();

      // The types apply to the runtime column (plain text) and the assembly column (edit box); the
      // name column comes from the AddChild text argument.
      var types = new ColumnType[] { ColumnType.Text, ColumnType.EditBox };
      foreach (var version in ssoManagement.Versions)
      {
        var texts = new string[] { version.RuntimeVersion.ToString(), string.Empty };

        ((ITreeNodeExt2)_versionListViewDocument.RootNode).AddChild(GetRepositoryVersionName(version), texts, types, false, 0, version);
      }
    }

    private string GetRepositoryVersionName(ISsoProviderVersion providerVersion)
    {
      // Keeps the text before the first '(' and trims it, e.g. "Repo 5.1 (x86)" becomes "Repo
      // 5.1"; a name without '(' is only trimmed.
      return providerVersion.Name.Split('(')[0].Trim();
    }

    private bool CheckRowValid(ITreeNodeExt2 node)
    {
      var assemblyPath = node.GetColumnText(AssemblyColumnIndex);
      if (string.IsNullOrEmpty(assemblyPath))
      {
        // A row without an assembly is not an error; it is simply not selected.
        return true;
      }

      if (System.IO.File.Exists(assemblyPath))
      {
        // Loading can throw, for instance for a file that is not a valid assembly; both callers
        // catch this and show it as a critical message.
        var implementationAssembly = Assembly.LoadFile(assemblyPath);
        var selectedIdVersion = ((ISsoProviderVersion)node.UserData).RuntimeVersion;
        // ImageRuntimeVersion looks like "v4.0.30319"; after trimming 'v' it parses to 4.0.30319,
        // and only major and minor are compared, so a row with runtime 4.0 accepts it whatever the
        // build number.
        var assemblyRuntimeVersion = new Version(implementationAssembly.ImageRuntimeVersion.TrimStart('v'));

        if (assemblyRuntimeVersion.Major == selectedIdVersion.Major && assemblyRuntimeVersion.Minor == selectedIdVersion.Minor)
        {
          return true;
        }

        var message = string.Format(Strings_Snapin_Forms.Error_WrongRuntimeVersion, assemblyPath);
        CommonBox.ShowWarning(this.Text, message, null);
      }
      else
      {
        var message = string.Format(Strings_Snapin_Forms.Error_FileNotExist, assemblyPath);
        CommonBox.ShowWarning(this.Text, message, null);
      }
      return false;
    }

    /// <summary>
    /// The row of the current version, whose assembly the registration requires, must have an
    /// assembly. It is found by name, as the rows sort by text and not by version.
    /// </summary>
    private bool CheckCurrentRepositoryDefined()
    {
      // Yields null when no row's version name equals the current version's name.
      var current = _versionListViewDocument.GetNodes(0, _versionListViewDocument.Count).Cast<ITreeNodeExt2>().FirstOrDefault(n => ((ISsoProviderVersion)n.UserData).Name == ProviderVersions.Singleton.Current.Name);
      return (current != null && !string.IsNullOrEmpty(current.GetColumnText(AssemblyColumnIndex)));
    }

    #endregion Private methods

    #region Windows events

    private void ListViewItemEdited(object sender, ListControlTreeEventArgs e)
    {
      _selectedProviders = null;
    }
    
    private void ListViewButtonClick(object sender, ListControlTreeEventArgs e)
    {
      if (_openFileDialog.ShowDialog() == DialogResult.OK)
      {
        try
        {
          ((ITreeNodeExt2)e.Node).SetColumnText(2, _openFileDialog.FileName);
          if (!CheckRowValid((ITreeNodeExt2)e.Node))
          {
            ((ITreeNodeExt2)e.Node).SetColumnText(2, string.Empty);
          }
        }
        catch (Exception ex)
        {
          CommonBox.ShowCritical(this.Text, ex.Message, ex, null);
        }
      }
    }

    private void FormClosingEvent(object sender, FormClosingEventArgs e)
    {
      // Closing by Cancel or by the window frame skips all checks.
      if (this.DialogResult == DialogResult.OK)
      {
        var verify = true;
        foreach (ITreeNodeExt2 treeNode in _versionListViewDocument.GetNodes(0, _versionListViewDocument.Count))
        {
          try
          {
            // Because of the short-circuit &&, once a row fails, the later rows are not checked,
            // so only the first invalid row produces a warning.
            verify = (verify && CheckRowValid(treeNode));
          }
          catch (Exception ex)
          {
            verify = false;
            CommonBox.ShowCritical(this.Text, ex.Message, ex, null);
          }
        }

        // The current version check runs only when every row passed, so at most one warning is
        // shown.
        if (verify && !CheckCurrentRepositoryDefined())
        {
          verify = false;
          CommonBox.ShowWarning(this.Text, Strings_Snapin_Forms.Error_CurrentProviderNotExist, null);
        }

        // Cancelling the close keeps the dialog open, so the user can correct the rows.
        e.Cancel = !verify;
      }
    }

    #endregion Windows events
  }
}

#endregion
