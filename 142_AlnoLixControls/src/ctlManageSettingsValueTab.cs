/*
 * Edits setting values for either a reporting or a project at one of three levels (global, role or
 * user), shown in a tree with three columns: the setting name, a checkbox marking a value as not
 * set at this level, and the value. A constructor fixes the level and the source object, and
 * InitCompleteControl then builds the tree view and sets up the selectors. From then on, selection
 * events drive the loading: choosing a role or user reloads the tree. On the user level, choosing
 * a user first rebuilds the preferred-role list, and that list's own selection is stored before
 * the tree is reloaded. LoadSettings gathers the filtered settings, nests them under their parent
 * categories and resolves each shown value through a level-specific lookup of role, global and
 * default values. Editing a node writes or deletes a stored record through checkout and checkin,
 * applies one linked-setting rule and counts the edit in ValuesGeneration.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;

using QuateTo.Controls;

using QuaneRaControls;

using AlnoLix.Controls;
using AlnoLix.Resource;
using AlnoLix.Tree;


namespace AlnoLix.Controls
{
    using Setting = AlnoLix.Tree.Setting; // AlnoLix.Setting (016) is a namespace
  using AlnoLix.Tools;

  public partial class ctlManageSettingsValueTab : UserControl
  {
    /// <summary>
    /// Error sink: each catch block pushes the exception onto its Stack and then shows a message
    /// text.
    /// </summary>
    private IMessages messages;

    /// <summary>
    /// Level being edited, fixed by the constructor; methods branch on it to pick the selector, the
    /// filter, the value lookup and the record to write.
    /// </summary>
    private SettingsValueTab m_refTab;
    /// <summary>
    /// Tells which of m_refReporting and m_refProject the constructor set. Only that one is
    /// non-null, so code reaches a source only under a matching check of this value, either
    /// directly or through its caller.
    /// </summary>
    private CallingObject m_refCallObj;

    /// <summary>
    /// Set only by the reporting constructor; it is null on the project path.
    /// </summary>
    private Reporting m_refReporting;
    /// <summary>
    /// Set only by the project constructor; it is null on the reporting path.
    /// </summary>
    private Project m_refProject;

    /// <summary>
    /// The listview tree
    /// </summary>
    private ListViewTree m_refSettingsListViewTree = null;
    /// <summary>
    /// The listdoctree
    /// </summary>
    private ListDocTree m_refSettingsListDocTree = new ListDocTree(DocDataMode.Free, 2);

    /// <summary>
    /// Text forms of a Bool value that isValidValue accepts in any letter case, alongside the digit
    /// forms below.
    /// </summary>
    private const string Const_True = "True";
    private const string Const_False = "False";

    /// <summary>
    /// Stored forms of a Bool value. The Bool combo shows True and False but carries these strings,
    /// so a stored "1" selects the True item. SetSpecialDependencySettings compares against these
    /// and writes them too.
    /// </summary>
    private const string Const_True_Number = "1";
    private const string Const_False_Number = "0";

    /// <summary>
    /// Raised once for each edit that NodeEdited finishes without an exception; a failing create or
    /// remove skips the increment.
    /// </summary>
    private int valuesGeneration = 0;

    /// <summary>
    /// Localized caption of the preferred-role entry that carries no role. That entry is also
    /// recognized by this text: code compares the selected entry's Name with it, so any role
    /// carrying the same name would take the same branches.
    /// </summary>
    private readonly string ValueNone = StringResource.Singleton.GetString("ManageSettingsValue_InheritDefaultSettings");

    /// <summary>
    /// GUID settings whose non-empty value must parse as a Guid in isValidValue. Values of other
    /// GUID settings are accepted as typed.
    /// </summary>
    private readonly Guid[] SettingsWithGuidValue = new Guid[]
      {
        new Guid("A68ED567-5B59-4B32-95CE-39ECE42DD0E9"),
        new Guid("141225A3-538F-4F50-89CE-7A0BD2EA6C03"),
        new Guid("18F2CC96-D3F9-4853-BC6B-7F84B6F16209"),
        new Guid("02B59268-94EB-4815-BC82-C63D98A0E93E"),
        new Guid("D70F0A82-A443-499A-B9C9-C673FD7ED249"),
        new Guid("F6F2CE5C-8C42-4ECB-A5D1-C91496C96FA3")
      };

    /// <summary>
    /// Holds the same six IDs as SettingsWithGuidValue. Only AddSettingToDataList reads it, and
    /// only for EReportingType.Excel reportings whose setting meets the level filter.
    /// </summary>
    private readonly Guid[] SettingsWithGuidValueNotShown = new Guid[]
      {
        new Guid("A68ED567-5B59-4B32-95CE-39ECE42DD0E9"),
        new Guid("141225A3-538F-4F50-89CE-7A0BD2EA6C03"),
        new Guid("18F2CC96-D3F9-4853-BC6B-7F84B6F16209"),
        new Guid("02B59268-94EB-4815-BC82-C63D98A0E93E"),
        new Guid("D70F0A82-A443-499A-B9C9-C673FD7ED249"),
        new Guid("F6F2CE5C-8C42-4ECB-A5D1-C91496C96FA3")
      };

    /// <summary>
    /// Settings left out of the tree on the project path and for EReportingType.Excel reportings.
    /// </summary>
    private readonly Guid[] SettingsDisabled = new Guid[] 
      {
        AlnoLix.Tree.SettingID.Reporting.Reporting_EssBase,
        AlnoLix.Tree.SettingID.Reporting.Reporting_EssBase_EmptySliceData,
        AlnoLix.Tree.SettingID.Reporting.ReportingUseStartReport,
        AlnoLix.Tree.SettingID.Reporting.Reporting_General_VersionHistory,
        AlnoLix.Tree.SettingID.Reporting.Reporting_OlapPane_ShowBisColumns,
        AlnoLix.Tree.SettingID.Reporting.Reporting_OlapPane_ShowBisParameters,
        AlnoLix.Tree.SettingID.Reporting.Reporting_SAP,
        AlnoLix.Tree.SettingID.Reporting.Reporting_SAP_EmptySliceData,
        AlnoLix.Tree.SettingID.Reporting.Reporting_SAP_RestrictListSize,
        AlnoLix.Tree.SettingID.Reporting.Reporting_SAP_RestrictListSizeNumber,
        AlnoLix.Tree.SettingID.Reporting.Reporting_SAP_UseHashElement,
        AlnoLix.Tree.SettingID.Reporting.Reporting_AS_ClientCacheSize,
        AlnoLix.Tree.SettingID.Reporting.Reporting_AS_DefaultIsolationMode
      };

    /// <summary>
    /// Settings that IsSettingDisabled drops for EReportingType.Excel but keeps for
    /// EReportingType.Word, where AddSettingToDataList then adds them.
    /// </summary>
    private readonly Guid[] SettingsOfficePlus = new Guid[]
      {
        AlnoLix.Tree.SettingID.Reporting.Reporting_General_Writeback
      };

    /// <summary>
    /// Reporting variant. The reporting is refreshed before the designer controls exist, and
    /// nothing is loaded yet, so InitCompleteControl must be called before the control is usable.
    /// </summary>
    public ctlManageSettingsValueTab(IMessages messages, SettingsValueTab tab, Tree.Reporting reporting)
      : base()
    {
      this.messages = messages;
      m_refTab = tab;
      m_refReporting = reporting;

      // The constructor's refresh is followed by further refreshes in GetAllSettingsReporting each
      // time the tree is loaded.
      m_refReporting.Refresh();
      m_refCallObj = CallingObject.Reporting;

      InitializeComponent();
    }

    /// <summary>
    /// Project variant, otherwise the same as the reporting one. It sets the preferred-role caption
    /// on every level, although InitializeControl shows that label only on the user level.
    /// </summary>
    public ctlManageSettingsValueTab(IMessages messages, SettingsValueTab tab, Tree.Project project)
      : base()
    {
      this.messages = messages;
      m_refTab = tab;
      m_refProject = project;

      m_refProject.Refresh();
      m_refCallObj = CallingObject.Project;

      InitializeComponent();

      lblPreferedRole.Text = StringResource.Singleton.GetString("Cap_PreferredRole");
    }

    /// <summary>
    /// Read-only view of valuesGeneration: a different reading from an earlier one means at least
    /// one edit finished in between.
    /// </summary>
    internal int ValuesGeneration
    {
      get { return valuesGeneration; }
    }

    #region Events for the OnlineHelp

    /// <summary>
    /// Raised by the HelpRequested handler on the global level, and only when a handler is
    /// attached.
    /// </summary>
    public event HelpNotificationHandler OnGlobalSettingHelpHandler;

    /// <summary>
    /// Raised on the role level under the same condition.
    /// </summary>
    public event HelpNotificationHandler OnRoleSettingHelpHandler;

    /// <summary>
    /// Raised on the user level under the same condition.
    /// </summary>
    public event HelpNotificationHandler OnUserSettingHelpHandler;
    #endregion EventHandler OnlineHelp

    /// <summary>
    /// Initializes the complete control.
    /// </summary>
    public void InitCompleteControl()
    {
      // The tree view must exist before InitializeControl runs, because loading fills it and
      // ChoosePreferredRoleOfUser sets its Enabled flag.
      InitSettingsTree();
      InitializeControl();
    }

    /// <summary>
    /// Initializes the control.
    /// </summary>
    private void InitializeControl()
    {
      // Shows only the selectors each level needs: the global level shows neither list and loads
      // at once, the role level shows the role/user list, and the user level shows both lists.
      switch (m_refTab)
      {
        case SettingsValueTab.Global:
        {
          lblPreferedRole.Enabled = false;
          lblPreferedRole.Visible = false;
          cbPreferedRole.Enabled = false;
          cbPreferedRole.Visible = false;
          cbRoleOrUser.Enabled = false;
          cbRoleOrUser.Visible = false;
          // No selector drives the global level, so the tree is filled here directly.
          this.LoadSettings();
          break;
        }
        case SettingsValueTab.Role:
        {
          lblPreferedRole.Enabled = false;
          lblPreferedRole.Visible = false;
          cbPreferedRole.Enabled = false;
          cbPreferedRole.Visible = false;
          cbRoleOrUser.Enabled = true;
          cbRoleOrUser.Visible = true;
          // Filling the list selects its first entry, and that selection change is what loads the
          // tree.
          this.InitRoleOrUser();
          break;
        }
        case SettingsValueTab.User:
        {
          lblPreferedRole.Enabled = true;
          lblPreferedRole.Visible = true;
          cbPreferedRole.Enabled = true;
          cbPreferedRole.Visible = true;
          cbRoleOrUser.Enabled = true;
          cbRoleOrUser.Visible = true;

          lblPreferedRole.Text = StringResource.Singleton.GetString("Cap_PreferredRole");
          // Here the selection event first rebuilds the preferred-role list, and the selection in
          // that list is what loads the tree.
          this.InitRoleOrUser();
          break;
        }
      }
    }

    /// <summary>
    /// Fills the role/user list for the current level; the global level adds nothing. The designer
    /// sorts this list by display name. Selecting index 0 raises cbRoleOrUser_SelectedIndexChanged,
    /// which is what first loads the tree on these levels. An empty list selects nothing, so the
    /// tree stays empty.
    /// </summary>
    private void InitRoleOrUser()
    {
      cbRoleOrUser.Controls.Clear();

      switch (m_refTab)
      {
        case SettingsValueTab.User:
          // Authorization objects come from the root of whichever source was set.
          foreach (AlnoLix.Tree.AuthorizationObject authObj in (m_refCallObj == CallingObject.Reporting ? m_refReporting.Root() : m_refProject.Root()).AuthorizationObjects)
          {
            // Only active objects of type 1 are offered as users, and the object with the identity
            // tested below is left out.
            if ((authObj.AuthorizationObjectType.Type == 1) && (authObj.Active))
            {
              if (authObj.Identity != "MU:ALEAINTERNAL")
              {
                // Each item shows the object's name and carries the object itself, which later
                // lookups compare by reference.
                cbRoleOrUser.Items.Add(new Carrier<AuthorizationObject>(authObj.Name, authObj));
              }
            }
          }
          if (cbRoleOrUser.Items.Count > 0)
          {
            cbRoleOrUser.SelectedIndex = 0;
          }
          break;

        case SettingsValueTab.Role:
        {
          // Roles come from the source's own role collection, each wrapped with its name for
          // display.
          switch (m_refCallObj)
          {
            case CallingObject.Reporting:
            {
              foreach (ReportingRole role in m_refReporting.ReportingRoles)
              {
                cbRoleOrUser.Items.Add(new Carrier<ReportingRole>(role.Name, role));
              }
              break;
            }
            case CallingObject.Project:
            {
              foreach (ProjectRole role in m_refProject.ProjectRoles)
              {
                cbRoleOrUser.Items.Add(new Carrier<ProjectRole>(role.Name, role));
              }
              break;
            }
          }

          if (cbRoleOrUser.Items.Count > 0)
          {
            cbRoleOrUser.SelectedIndex = 0;
          }
          break;
        }
      }
    }

    /// <summary>
    /// Initializes the settings tree.
    /// </summary>
    private void InitSettingsTree()
    {
      // The busy state is cleared in finally, so a failure while building the tree still leaves
      // the client ready.
      try
      {
        DWFormsUtilities.SetClientBusy();

        // The view displays m_refSettingsListDocTree, which holds the nodes that LoadSettings
        // fills, and it is docked to fill the designer's tree panel.
        m_refSettingsListViewTree = new ListViewTree(m_refSettingsListDocTree);
        m_refSettingsListViewTree.Dock = DockStyle.Fill;
        pnlSettingsTree.Controls.Add(m_refSettingsListViewTree);

        m_refSettingsListViewTree.Caption = false;
        m_refSettingsListViewTree.HelpIcons = false;
        m_refSettingsListViewTree.UseStandardHelpIcons = true;
        m_refSettingsListViewTree.Appearance = XPStyle.Default;
        m_refSettingsListViewTree.BorderColor = System.Drawing.SystemColors.MenuText;
        m_refSettingsListViewTree.BorderStyle = BorderStyle.Fixed3D;
        m_refSettingsListViewTree.BackColor = System.Drawing.SystemColors.Window;
        m_refSettingsListViewTree.Header = true;
        m_refSettingsListViewTree.SelectionMode = SelectionMode.One;
        m_refSettingsListViewTree.FitLastColumn = false;
        m_refSettingsListViewTree.AllowSubColumns = true;

        // Sorting is ascending; LoadSettings later picks column 0 as the sort column.
        m_refSettingsListDocTree.AllowSubControls = true;
        m_refSettingsListDocTree.SortingOrder = QuaneRaControls.SortOrder.Ascending;
        m_refSettingsListDocTree.AllowColumnEdit = true;

        // Column 0 holds the read-only setting name. The columns with IDs 1 and 2 added below are
        // the IDs that NodeEdited and the node helpers address.
        IColumnNode col = m_refSettingsListViewTree.RootColumn[0];
        col.HeaderText = StringResource.Singleton.GetString("Cap_NameOfSetting");
        col.ReadOnly = true;
        col.Width = 400;
        col.IsSortable = true;

        // Column 1 is the checkbox that marks a value as not set at this level. It is captioned
        // Standard on the global and role levels and Inherit on the user level.
        if (m_refTab != SettingsValueTab.User)
        {
          col = m_refSettingsListViewTree.RootColumn.AddColumn(1, StringResource.Singleton.GetString("Cap_Standard"), 50);
        }
        else
        {
          col = m_refSettingsListViewTree.RootColumn.AddColumn(1, StringResource.Singleton.GetString("Cap_Inherit"), 50);
        }
        col.ItemAlignment = HorizontalAlignment.Center;
        col.IsSizable = false;

        // Column 2 holds the value as a combo list, as EditText or as plain Text, depending on the
        // setting.
        col = m_refSettingsListViewTree.RootColumn.AddColumn(2, StringResource.Singleton.GetString("Cap_Value"), 200);

        // Selecting a node shows its description, starting an edit moves focus to this control,
        // and a finished edit is stored through NodeEdited.
        m_refSettingsListViewTree.SelectionChanged += new EventHandler<ListControlEventArgs>(m_refSettingsListViewTree_SelectionChanged);
        m_refSettingsListViewTree.NodeEdited += new EventHandler<ListControlTreeEventArgs>(m_refSettingsListViewTree_NodeEdited);
        m_refSettingsListViewTree.NodeEditing += new EventHandler<ListControlTreeCancelEventArgs>(m_refSettingsListViewTree_NodeEditing);
      }
      finally
      {
        DWFormsUtilities.SetClientReady();
      }
    }

    /// <summary>
    /// Replays the role/user selection. The user level rebuilds the preferred-role list, whose
    /// selection change reloads the tree. Other levels reload directly, including the global level,
    /// where the list is hidden.
    /// </summary>
    internal void RefreshControl()
    {
      this.cbRoleOrUser_SelectedIndexChanged(null, new EventArgs());
    }


    /// <summary>
    /// Chooses the preferred role of user.
    /// </summary>
    private void ChoosePreferredRoleOfUser()
    {
      // Rebuilds the preferred-role list for the selected user: first the entry without a role,
      // then the user's effective roles sorted by name. It then selects the stored preferred role,
      // or else that first entry. Setting the selection raises
      // cbPreferedRole_SelectedIndexChanged, which writes the choice back and reloads the tree.
      // Any failure disables the list and the tree and reports the error. One such failure is two
      // effective roles sharing a name, which makes SortedList.Add throw.
      try
      {
        cbPreferedRole.Items.Clear();
        // A user must be selected; with no selection, the access to Object below throws and lands
        // in the catch.
        Carrier<AuthorizationObject> CarrierUser = (Carrier<AuthorizationObject>)cbRoleOrUser.SelectedItem;
        AuthorizationObject user = CarrierUser.Object;

        // Preferred roles are refreshed from the store only on the reporting path, while the user
        // is refreshed on both paths.
        if (m_refCallObj == CallingObject.Reporting)
          m_refReporting.ReportingPreferredRoles.Refresh(false);
        user.Refresh(false);

        switch (m_refCallObj)
        {
          case CallingObject.Reporting:
          {
            // Finds the user's stored preferred role, if any; the first match ends the search.
            Carrier<ReportingRole> prefRoleObj = null;
            foreach (ReportingPreferredRole prefRole in m_refReporting.ReportingPreferredRoles)
            {
              if (prefRole.AuthorizationObjectID == user.ID)
              {
                prefRoleObj = new Carrier<ReportingRole>(prefRole.ReportingRole.Name, prefRole.ReportingRole);
                break;
              }
            }

            // The entry without a role carries null as its object and ValueNone as its name.
            Carrier<ReportingRole> noPrefRoleObj = new Carrier<ReportingRole>(ValueNone, null);
            cbPreferedRole.Items.Add(noPrefRoleObj);

            SortedList<string, ReportingRole> roleList = new SortedList<string, ReportingRole>();
            // SortedList orders the effective roles by name, so the list is alphabetical after the
            // entry without a role.
            foreach (ReportingRole prefRole in m_refReporting.GetEffectiveRoles(user))
            {
              roleList.Add(prefRole.Name, prefRole);
            }

            foreach (string prefRoleName in roleList.Keys)
            {
              ReportingRole prefRole = roleList[prefRoleName];
              cbPreferedRole.Items.Add(new Carrier<ReportingRole>(prefRole.Name, prefRole));
            }

            // The stored role is matched by reference against the listed roles. If it is not among
            // the effective roles, no index is set here.
            if (prefRoleObj != null)
            {
              for (int i = 0; i < cbPreferedRole.Items.Count; i++)
              {
                if (((Carrier<ReportingRole>)cbPreferedRole.Items[i]).Object == prefRoleObj.Object)
                {
                  cbPreferedRole.SelectedIndex = i;
                }
              }
            }
            else
            {
              // No stored preferred role: the entry without a role is selected, which lets values
              // resolve through the global value or the default.
              cbPreferedRole.SelectedItem = noPrefRoleObj;
            }
            break;
          }
          case CallingObject.Project:
          {
            // Project path: the same steps against the project's preferred roles and effective
            // roles.
            Carrier<ProjectRole> prefRoleObj = null;
            foreach (ProjectPreferredRole prefRole in m_refProject.ProjectPreferredRoles)
            {
              if (prefRole.AuthorizationObjectID == user.ID)
              {
                prefRoleObj = new Carrier<ProjectRole>(prefRole.ProjectRole.Name, prefRole.ProjectRole);
                break;
              }
            }

            Carrier<ProjectRole> noPrefRoleObj = new Carrier<ProjectRole>(ValueNone, null);
            cbPreferedRole.Items.Add(noPrefRoleObj);

            SortedList<string, ProjectRole> roleList = new SortedList<string, ProjectRole>();
            foreach (ProjectRole prefRole in m_refProject.GetEffectiveRoles(user))
            {
              roleList.Add(prefRole.Name, prefRole);
            }

            foreach (string prefRoleName in roleList.Keys)
            {
              ProjectRole prefRole = roleList[prefRoleName];
              cbPreferedRole.Items.Add(new Carrier<ProjectRole>(prefRole.Name, prefRole));
            }

            if (prefRoleObj != null)
            {
              for (int i = 0; i < cbPreferedRole.Items.Count; i++)
              {
                if (((Carrier<ProjectRole>)cbPreferedRole.Items[i]).Object == prefRoleObj.Object)
                {
                  cbPreferedRole.SelectedIndex = i;
                }
              }
            }
            else
            {
              cbPreferedRole.SelectedItem = noPrefRoleObj;
            }
            break;
          }
        }

        // Success re-enables controls that an earlier failure may have disabled.
        cbPreferedRole.Enabled = true;
        m_refSettingsListViewTree.Enabled = true;
      }
      catch (Exception ex)
      {
        // After a failure, editing is blocked, because value lookups on the user level read this
        // list's selection.
        cbPreferedRole.Enabled = false;
        m_refSettingsListViewTree.Enabled = false;

        messages.Stack.Add(ex);
        messages.Error(Strings_Controls.Error_SetPrefferedRole);
      }
    }

    /// <summary>
    /// Loads the settings.
    /// </summary>
    private void LoadSettings()
    {
      // Rebuilds the whole tree from GetAllSettings. Entries whose parent ID is Guid.Empty become
      // category nodes, and every other entry is placed under the node whose setting ID equals its
      // parent ID. Since the list is sorted by name rather than by depth, an entry whose parent
      // node does not yet exist is tried again later. Failures are reported and leave whatever was
      // built so far.
      try
      {
        // Clearing first means every reload starts from an empty tree.
        m_refSettingsListDocTree.RemoveAll();
        Queue<KeyValuePair<Carrier<Setting>, Guid>> Queue = new Queue<KeyValuePair<Carrier<Setting>, Guid>>();
        List<Carrier<string>> NumberList = new List<Carrier<string>>();

        // GetAllSettings returns entries sorted by name, so categories and their settings arrive
        // mixed.
        foreach (KeyValuePair<Carrier<Setting>, Guid> de in GetAllSettings())
        {
          Queue.Enqueue(de);
        }

        // Example: entries Alpha (parent Zeta) and Zeta (category) arrive in that order. Alpha
        // finds no Zeta node and is requeued, Zeta becomes a category, and then Alpha is placed
        // under it.
        while (Queue.Count > 0)
        {
          KeyValuePair<Carrier<Setting>, Guid> SettingRow = Queue.Dequeue();

          // Guid.Empty as value marks a top-level entry. It is shown as a category with two empty
          // label cells and keeps its setting in UserData for the parent lookups below.
          if (SettingRow.Value == Guid.Empty)
          {
            ITreeNodeExt2 CategoryNode = ((ITreeNodeExt2)m_refSettingsListDocTree.RootNode).AddChild(
              SettingXML.Name(SettingRow.Key.Object, new Tree.Root().Culture), new string[] { "", "" }, new QuaneRaControls.ColumnType[] { QuaneRaControls.ColumnType.Label, QuaneRaControls.ColumnType.Label });
            CategoryNode.UserData = new Carrier<Setting>(SettingRow.Key.Name, SettingRow.Key.Object);
          }
          else
          {
            bool HaveFound = false;
            // Searches the nodes from GetChilds(true) for the parent. Category nodes and setting
            // nodes both carry a Carrier<Setting>, so the cast holds for each.
            foreach (ITreeNodeExt2 CategoryNode in m_refSettingsListDocTree.RootNode.GetChilds(true))
            {
              if (((Carrier<Setting>)CategoryNode.UserData).Object.ID == SettingRow.Value)
              {
                ESettingDataType setType = SettingRow.Key.Object.SettingDataTypeEnum;
                HaveFound = true;
                // Separators count as placed but get no node.
                if (setType != ESettingDataType.Separator)
                {
                  // Key is the value to show. Value true means nothing is set at this level, which
                  // checks the column 1 box.
                  KeyValuePair<string, bool> SettingValue = new KeyValuePair<string, bool>(SettingRow.Key.Object.DefaultValue, true);

                  if (m_refTab == SettingsValueTab.Global)
                    SettingValue = GetGlobalSettingValue(SettingRow.Key.Object);

                  if (m_refTab == SettingsValueTab.Role)
                    SettingValue = GetRoleSettingValue(SettingRow.Key.Object);

                  if (m_refTab == SettingsValueTab.User)
                    SettingValue = GetUserSettingValue(SettingRow.Key.Object);

                  // A null value becomes the empty string, so combo matching and text cells always
                  // receive a string.
                  if (SettingValue.Key == null)
                    SettingValue = new KeyValuePair<string, bool>(string.Empty, SettingValue.Value);

                  switch (setType)
                  {
                    // Bool settings get a True/False combo that stores "1" or "0". The resolved
                    // value picks an item only on an exact string match; otherwise no item is
                    // selected.
                    case ESettingDataType.Bool:
                    {
                      NumberList.Clear();
                      NumberList.Add(new Carrier<string>("True", Const_True_Number));
                      NumberList.Add(new Carrier<string>("False", Const_False_Number));

                      // Falls back to the setting's own Name when SettingXML returns no localized
                      // name.
                      string settingName = SettingXML.Name(SettingRow.Key.Object, new Tree.Root().Culture);
                      //If settingname is null such settings are not used by the program
                      if (settingName == null)
                      {
                        settingName = SettingRow.Key.Object.Name;
                      }

                      ITreeNodeExt2 SettingNode = CategoryNode.AddChild(settingName, new string[] { "", "" }, new QuaneRaControls.ColumnType[] { QuaneRaControls.ColumnType.CheckBox, QuaneRaControls.ColumnType.ComboBoxList });
                      // The column 1 checkbox shows whether the value is inherited rather than set
                      // at this level.
                      SettingNode.SetCheckBoxCheck(1, SettingValue.Value);
                      SettingNode.UserData = new Carrier<Setting>(SettingRow.Key.Name, SettingRow.Key.Object);
                      SettingNode.SetComboItems(2, NumberList);
                      // A null sender keeps loading from writing anything back.
                      SelectComboBoxItem(SettingNode, SettingValue.Key, null);

                      break;
                    }
                    // Number and GUID settings get a combo when the setting's XML defines a value
                    // list, and a text cell otherwise.
                    case ESettingDataType.Number:
                    case ESettingDataType.GUID:
                    {
                      string settingName = null;
                      ITreeNodeExt2 SettingNode;

                      NumberList.Clear();
                      // Each pair in the list becomes an item that shows the pair's value and
                      // stores its key.
                      SortedList<string, string> values = SettingXML.Values(SettingRow.Key.Object.XMLDefinition, new Tree.Root().Culture);
                      if (values != null)
                      {
                        foreach (KeyValuePair<string, string> de in values)
                        {
                          NumberList.Add(new Carrier<string>(de.Value, de.Key));
                        }
                      }

                      if (values != null)
                      {
                        settingName = SettingXML.Name(SettingRow.Key.Object, new Tree.Root().Culture);
                        //If settingname is null such settings are not used by the program
                        if (settingName == null)
                        {
                          settingName = SettingRow.Key.Object.Name;
                        }

                        SettingNode = CategoryNode.AddChild(settingName, new string[] { "", "" }, new QuaneRaControls.ColumnType[] { QuaneRaControls.ColumnType.CheckBox, QuaneRaControls.ColumnType.ComboBoxList });
                        SettingNode.SetComboItems(2, NumberList);
                        SelectComboBoxItem(SettingNode, SettingValue.Key, null);
                      }
                      else
                      {
                        settingName = SettingXML.Name(SettingRow.Key.Object, new Tree.Root().Culture);
                        //If settingname is null such settings are not used by the program
                        if (settingName == null)
                        {
                          settingName = SettingRow.Key.Object.Name;
                        }

                        //This setting is edited as free text
                        if (SettingRow.Key.Object.ID == new Guid("eb2b1c33-5155-431c-b8c6-e0c18afe9084"))
                        {
                          // One setting, matched by its fixed ID, uses the EditText column type;
                          // every other setting without a value list uses Text. Both are preset
                          // with the resolved value.
                          SettingNode = CategoryNode.AddChild(settingName, new string[] { "", SettingValue.Key }, new QuaneRaControls.ColumnType[] { QuaneRaControls.ColumnType.CheckBox, QuaneRaControls.ColumnType.EditText });
                        }
                        else
                        {
                          SettingNode = CategoryNode.AddChild(settingName, new string[] { "", SettingValue.Key }, new QuaneRaControls.ColumnType[] { QuaneRaControls.ColumnType.CheckBox, QuaneRaControls.ColumnType.Text });
                        }
                      }

                      // The checkbox and UserData are set after the branch because the node is
                      // created in either arm.
                      SettingNode.SetCheckBoxCheck(1, SettingValue.Value);
                      SettingNode.UserData = new Carrier<Setting>(SettingRow.Key.Name, SettingRow.Key.Object);
                      break;
                    }
                    // Other data types get no node, which can leave a category empty.
                    default:
                    {
                      break;
                    }
                  }
                }
              }
            }
            // No parent node yet: the entry goes to the back of the queue and is tried after the
            // others.
            if (HaveFound == false)
              Queue.Enqueue(SettingRow);
          }
        }

        // Categories with no children are removed, so a category whose settings were all filtered
        // out or skipped is not shown.
        foreach (ITreeNodeExt2 CategoryNode in m_refSettingsListDocTree.RootNode.GetChilds(true))
        {
          if (CategoryNode.GetChilds(1).Count == 0)
            m_refSettingsListDocTree.RootNode.RemoveChild(CategoryNode.ID, false, true);
        }

        // Sorts by the name column and expands the categories.
        m_refSettingsListDocTree.SortColumnID = 0;
        m_refSettingsListDocTree.RootNode.ExpandChildren();
      }
      catch (Exception e)
      {
        // The error is recorded on the stack before the message is shown.
        messages.Stack.Add(e);
        messages.Error(Strings_Controls.Error_LoadSettings);
      }
    }

    /// <summary>
    /// Selects the column 2 combo item whose stored string equals settingValue; no match leaves the
    /// selection as it was. With a sender, it then calls NodeEdited as if the user had edited
    /// column 2, which stores the value. LoadSettings passes null, so loading writes nothing.
    /// </summary>
    private void SelectComboBoxItem(ITreeNodeExt2 propertyNode, string settingValue, object sender)
    {
      Array cbItems = propertyNode.GetComboItems(2);

      // Treats every combo item as a Carrier<string>, which holds for the lists that LoadSettings
      // builds.
      foreach (Carrier<string> carrier in cbItems)
      {
        if (carrier.Object == settingValue)
        {
          propertyNode.SetComboSelectedItem(2, carrier);

          // Column 2 is passed so that NodeEdited takes the storing branch.
          if (sender != null)
            this.m_refSettingsListViewTree_NodeEdited(sender, new ListControlTreeEventArgs(propertyNode, 2));

          return;
        }
      }
    }

    /// <summary>
    /// Gets all settings.
    /// </summary>
    private SortedList<Carrier<Setting>, Guid> GetAllSettings()
    {
      // Builds the settings list as a SortedList ordered by setting name through
      // Carrier.CompareTo, with the parent setting ID as the value. Two settings sharing a name
      // make Add throw ArgumentException, which surfaces through the catch in LoadSettings.
      SortedList<Carrier<Setting>, Guid> data = new SortedList<Carrier<Setting>, Guid>();

      // These three IDs serve only the project branch; the reporting branch computes its own.
      Guid userID = Tree.SettingAuthenticationLevel.GetEnumID(ESettingAuthenticationLevel.User);
      Guid anyID = Tree.SettingAuthenticationLevel.GetEnumID(ESettingAuthenticationLevel.Any);
      Guid enterpriseOnlyID = Tree.SettingAuthenticationLevel.GetEnumID(ESettingAuthenticationLevel.EnterpriseOnly);

      switch (m_refCallObj)
      {
        case CallingObject.Reporting:
          GetAllSettingsReporting(data);
          break;
        case CallingObject.Project:
        {
          // Project path: only settings of the project type qualify, and any setting listed in
          // SettingsDisabled is skipped.
          Guid configurationTypeID = Tree.SettingType.GetEnumID(ESettingType.Project);

          // Refreshes the project so that the settings list is read fresh on every load.
          m_refProject.Refresh();
          foreach (Tree.Setting sett in m_refProject.Root().Settings)
          {
            bool isDisabled = false;
            foreach (Guid gu in SettingsDisabled)
            {
              if (gu == sett.ID)
              {
                isDisabled = true;
                break;
              }
            }

            if (!isDisabled)
            {
              switch (m_refTab)
              {
                case SettingsValueTab.Global:
                {
                  // The global level takes settings of authentication level User or
                  // EnterpriseOnly, while the role and user levels below take Any or
                  // EnterpriseOnly.
                  if (sett.SettingTypeID == configurationTypeID &&
                      (sett.SettingAuthenticationLevelID == userID || sett.SettingAuthenticationLevelID == enterpriseOnlyID))
                  {
                    // Of the four combinations of default and parent, this drops only one: a child
                    // setting (non-empty parent) without a default value. Top-level entries pass
                    // whether or not they have a default.
                    if ((sett.DefaultValue != null && sett.IDParentSetting != Guid.Empty) ||
                        (sett.DefaultValue == null && sett.IDParentSetting == Guid.Empty) ||
                        (sett.DefaultValue != null && sett.IDParentSetting == Guid.Empty))
                    {
                      data.Add(new Carrier<Setting>(sett.Name, sett), sett.IDParentSetting);
                    }
                  }
                  break;
                }
                case SettingsValueTab.Role:
                {
                  // Same filter as the user level below, written as a single condition.
                  if (sett.SettingTypeID == configurationTypeID &&
                      (sett.SettingAuthenticationLevelID == anyID || sett.SettingAuthenticationLevelID == enterpriseOnlyID))
                  {
                    if ((sett.DefaultValue != null && sett.IDParentSetting != Guid.Empty) ||
                        (sett.DefaultValue == null && sett.IDParentSetting == Guid.Empty) ||
                        (sett.DefaultValue != null && sett.IDParentSetting == Guid.Empty))
                    {
                      data.Add(new Carrier<Setting>(sett.Name, sett), sett.IDParentSetting);
                    }
                  }
                  break;
                }
                case SettingsValueTab.User:
                {
                  if (sett.SettingTypeID == configurationTypeID)
                  {
                    if (
                      sett.SettingAuthenticationLevelID == anyID ||
                      sett.SettingAuthenticationLevelID == enterpriseOnlyID)
                    {
                      if ((sett.DefaultValue != null && sett.IDParentSetting != Guid.Empty) ||
                          (sett.DefaultValue == null && sett.IDParentSetting == Guid.Empty) ||
                          (sett.DefaultValue != null && sett.IDParentSetting == Guid.Empty))
                      {
                        data.Add(new Carrier<Setting>(sett.Name, sett), sett.IDParentSetting);
                      }
                    }
                  }
                  break;
                }
              }
            }
          }

          break;
        }
      }

      return data;
    }

    /// <summary>
    /// Reporting counterpart of the project branch. It refreshes the reporting, skips whatever
    /// IsSettingDisabled rejects, computes the same level filter as condition, and leaves the final
    /// decision to AddSettingToDataList.
    /// </summary>
    private void GetAllSettingsReporting(SortedList<Carrier<Setting>, Guid> data)
    {
      Guid userID = Tree.SettingAuthenticationLevel.GetEnumID(ESettingAuthenticationLevel.User);
      Guid anyID = Tree.SettingAuthenticationLevel.GetEnumID(ESettingAuthenticationLevel.Any);
      Guid enterpriseOnlyID = Tree.SettingAuthenticationLevel.GetEnumID(ESettingAuthenticationLevel.EnterpriseOnly);
      // Reporting settings are matched against the reporting setting type.
      Guid configurationTypeID = Tree.SettingType.GetEnumID(ESettingType.Reporting);

      m_refReporting.Refresh();
      foreach (Tree.Setting sett in m_refReporting.Root().Settings)
      {
        // IsSettingDisabled runs before the level filter, so a disabled setting is dropped on
        // every level.
        if (IsSettingDisabled(sett))
          continue;

        switch (m_refTab)
        {
          case SettingsValueTab.Global:
          {
            bool condition = (sett.SettingTypeID == configurationTypeID &&
                              (sett.SettingAuthenticationLevelID == userID || sett.SettingAuthenticationLevelID == enterpriseOnlyID));
            AddSettingToDataList(condition, sett, data);
            break;
          }
          case SettingsValueTab.Role:
          {
            bool condition = (sett.SettingTypeID == configurationTypeID &&
                              (sett.SettingAuthenticationLevelID == anyID || sett.SettingAuthenticationLevelID == enterpriseOnlyID));
            AddSettingToDataList(condition, sett, data);
            break;
          }
          case SettingsValueTab.User:
          {
            bool condition = (sett.SettingTypeID == configurationTypeID &&
                              (sett.SettingAuthenticationLevelID == anyID || sett.SettingAuthenticationLevelID == enterpriseOnlyID));
            AddSettingToDataList(condition, sett, data);
            break;
          }
        }
      }
    }


    /// <summary>
    /// Rules by reporting type. For EReportingType.Excel, a setting is disabled when listed in
    /// SettingsDisabled or SettingsOfficePlus. For EReportingType.Word, a setting of the reporting
    /// type is disabled unless it is in SettingsOfficePlus or is a top-level entry; settings of
    /// other types pass. Any other reporting type disables nothing.
    /// </summary>
    private bool IsSettingDisabled(Tree.Setting sett)
    {
      bool result = false;

      if (m_refReporting.TypeEnum == EReportingType.Excel)
      {
        foreach (Guid gu in SettingsDisabled)
        {
          if (gu == sett.ID)
          {
            result = true;
            break;
          }
        }

        if (!result)
        {
          foreach (Guid gu in SettingsOfficePlus)
          {
            if (gu == sett.ID)
            {
              result = true;
              break;
            }
          }
        }
      }
      else if (m_refReporting.TypeEnum == EReportingType.Word &&
        sett.SettingTypeID == Tree.SettingType.GetEnumID(ESettingType.Reporting))
      {
        // Starts from disabled and lets only SettingsOfficePlus members through.
        result = true;
        foreach (Guid gu in SettingsOfficePlus)
        {
          if (gu == sett.ID)
          {
            result = false;
            break;
          }
        }

        // Top-level entries are kept, since LoadSettings can place a child only under an existing
        // parent node.
        if (result && sett.IDParentSetting == Guid.Empty)
          result = false;
      }

      return result;
    }

    /// <summary>
    /// Adds the setting only when the flag named visible ends up false. For EReportingType.Excel,
    /// the setting is added when condition holds and its ID is not in
    /// SettingsWithGuidValueNotShown, or when it is top-level. For EReportingType.Word, it is added
    /// when listed in SettingsOfficePlus or top-level, whatever condition says. Any other type adds
    /// nothing. Example: an Excel child setting that meets the filter and is not in the list leaves
    /// the flag false and is added.
    /// </summary>
    private void AddSettingToDataList(bool condition, Tree.Setting sett, SortedList<Carrier<Setting>, Guid> data)
    {
      bool visible = false;

      if (m_refReporting.TypeEnum == EReportingType.Excel)
      {
        if (condition)
        {
          //Those settings are not shown
          foreach (Guid gu in SettingsWithGuidValueNotShown)
          {
            if (gu == sett.ID)
            {
              visible = true;
              break;
            }
          }
        }
        else
        {
          visible = true;
        }

        // Clearing the flag for top-level entries means that every category is added on this path.
        if (visible && sett.IDParentSetting == Guid.Empty)
        {
          visible = false;
        }
      }
      else if (m_refReporting.TypeEnum == EReportingType.Word)
      {
        // The condition argument plays no part on this path.
        visible = true;

        foreach (Guid gu in SettingsOfficePlus)
        {
          if (gu == sett.ID)
          {
            visible = false;
            break;
          }
        }

        if (visible && sett.IDParentSetting == Guid.Empty)
          visible = false;
      }
      else
      {
        // For any other reporting type the flag stays true, so nothing is added.
        visible = true;
      }

      // The flag has the opposite sense: false means add.
      if (!visible)
      {
        data.Add(new Carrier<Setting>(sett.Name, sett), sett.IDParentSetting);
      }
    }

    /// <summary>
    /// The global value is the stored user setting with no authorization object. It counts as set
    /// (flag false) only when it differs from the default; a stored value equal to the default
    /// still shows as standard. Example: with default "0", a stored "1" gives ("1", false) and a
    /// stored "0" gives ("0", true).
    /// </summary>
    private KeyValuePair<string, bool> GetGlobalSettingValue(Setting sett)
    {
      KeyValuePair<string, bool> Result = new KeyValuePair<string, bool>(sett.DefaultValue, true);

      switch (m_refCallObj)
      {
        case CallingObject.Reporting:
        {
          foreach (ReportingUserSetting userSett in m_refReporting.ReportingUserSettings)
          {
            if (userSett.SettingID == sett.ID && userSett.AuthorizationObject == null)
            {
              // A match equal to the default does not end the loop, so a later differing record
              // for the same setting would still be returned.
              if (userSett.Value != sett.DefaultValue)
              {
                return new KeyValuePair<string, bool>(userSett.Value, false);
              }
            }
          }

          break;
        }
        case CallingObject.Project:
        {
          foreach (ProjectUserSetting userSett in m_refProject.ProjectUserSettings)
          {
            if (userSett.SettingID == sett.ID && userSett.AuthorizationObject == null)
            {
              if (userSett.Value != sett.DefaultValue)
              {
                return new KeyValuePair<string, bool>(userSett.Value, false);
              }
            }
          }

          break;
        }
      }

      return Result;
    }


    /// <summary>
    /// Resolution order for a role: the role's own value (flag false), then the global value (flag
    /// true), then the default (flag true). On the user level the role is the selected preferred
    /// role; elsewhere it is the role/user selection. The selected entry must carry a role, which
    /// GetUserSettingValue ensures by handling the entry without a role before it calls here.
    /// </summary>
    private KeyValuePair<string, bool> GetRoleSettingValue(Setting sett)
    {
      switch (m_refCallObj)
      {
        case CallingObject.Reporting:
        {
          ReportingRole roleObj;
          // The carried role's ID indexes the source's role collection, and the settings of that
          // entry are searched.
          if (m_refTab == SettingsValueTab.User)
            roleObj = m_refReporting.ReportingRoles[((Carrier<ReportingRole>)cbPreferedRole.SelectedItem).Object.ID];
          else
            roleObj = m_refReporting.ReportingRoles[((Carrier<ReportingRole>)cbRoleOrUser.SelectedItem).Object.ID];

          foreach (ReportingRoleSetting roleSett in roleObj.ReportingRoleSettings)
          {
            if (sett.ID == roleSett.SettingID)
            {
              return new KeyValuePair<string, bool>(roleSett.Value, false);
            }
          }

          // The global fallback takes the first record without an authorization object, even if it
          // equals the default.
          foreach (ReportingUserSetting userSett in m_refReporting.ReportingUserSettings)
          {
            if (sett.ID == userSett.SettingID && userSett.AuthorizationObject == null)
            {
              return new KeyValuePair<string, bool>(userSett.Value, true);
            }
          }

          break;
        }
        case CallingObject.Project:
        {
          ProjectRole roleObj;
          if (m_refTab == SettingsValueTab.User)
            roleObj = m_refProject.ProjectRoles[((Carrier<ProjectRole>)cbPreferedRole.SelectedItem).Object.ID];
          else
            roleObj = m_refProject.ProjectRoles[((Carrier<ProjectRole>)cbRoleOrUser.SelectedItem).Object.ID];

          foreach (ProjectRoleSetting roleSett in roleObj.ProjectRoleSettings)
          {
            if (sett.ID == roleSett.SettingID)
            {
              return new KeyValuePair<string, bool>(roleSett.Value, false);
            }
          }

          foreach (ProjectUserSetting userSett in m_refProject.ProjectUserSettings)
          {
            if (sett.ID == userSett.SettingID && userSett.AuthorizationObject == null)
            {
              return new KeyValuePair<string, bool>(userSett.Value, true);
            }
          }

          break;
        }
      }

      // Also reached when neither the role nor the global records hold a value.
      return new KeyValuePair<string, bool>(sett.DefaultValue, true);
    }

    /// <summary>
    /// Lookup order: first the user's own value (not inherited). With the inherit entry chosen as
    /// preferred role, it is the global value with this ID or else the default. Otherwise it
    /// follows the preferred role's chain through GetRoleSettingValue.
    /// </summary>
    private KeyValuePair<string, bool> GetUserSettingValue(Setting sett)
    {
      // A user must be selected; an empty selection throws here, and LoadSettings catches it.
      Carrier<AuthorizationObject> CarrierUser = (Carrier<AuthorizationObject>)cbRoleOrUser.SelectedItem;
      AuthorizationObject user = CarrierUser.Object;

      switch (m_refCallObj)
      {
        case CallingObject.Reporting:
        {
          Carrier<ReportingRole> roleObj = (Carrier<ReportingRole>)cbPreferedRole.SelectedItem;

          foreach (ReportingUserSetting userSett in m_refReporting.ReportingUserSettings)
          {
            // The comparison is by reference with the selected user's object.
            if (userSett.SettingID == sett.ID && userSett.AuthorizationObject == user)
            {
              return new KeyValuePair<string, bool>(userSett.Value, false);
            }
          }

          // The entry without a role is recognized by its display text.
          if (roleObj.Name == ValueNone)
          {
            foreach (ReportingUserSetting userSett in m_refReporting.ReportingUserSettings)
            {
              if (sett.ID == userSett.SettingID && userSett.AuthorizationObject == null)
              {
                return new KeyValuePair<string, bool>(userSett.Value, true);
              }
            }
            return new KeyValuePair<string, bool>(sett.DefaultValue, true);
          }

          break;
        }
        case CallingObject.Project:
        {
          Carrier<ProjectRole> roleObj = (Carrier<ProjectRole>)cbPreferedRole.SelectedItem;

          foreach (ProjectUserSetting userSett in m_refProject.ProjectUserSettings)
          {
            if (userSett.SettingID == sett.ID && userSett.AuthorizationObject == user)
            {
              return new KeyValuePair<string, bool>(userSett.Value, false);
            }
          }

          if (roleObj.Name == ValueNone)
          {
            foreach (ProjectUserSetting userSett in m_refProject.ProjectUserSettings)
            {
              if (sett.ID == userSett.SettingID && userSett.AuthorizationObject == null)
              {
                return new KeyValuePair<string, bool>(userSett.Value, true);
              }
            }
            return new KeyValuePair<string, bool>(sett.DefaultValue, true);
          }

          break;
        }
      }

      // A value found through the preferred role always reports flag true, so on the user level
      // anything the user has not set shows as inherited.
      return new KeyValuePair<string, bool>(GetRoleSettingValue(sett).Key, true);
    }

    /// <summary>
    /// Keeps one pair of reporting settings opposite. When the edited node holds
    /// Reporting_WSGS_AutomaticUpdateSelections, the Reporting_WSVS_ShowUpdateSelectionButton node
    /// is set to the other Bool value: "1" gives "0", and anything else gives "1". With a sender,
    /// SelectComboBoxItem stores that value through NodeEdited. That nested call runs this method
    /// again for the button node, which matches nothing, so the chain stops.
    /// </summary>
    private void SetSpecialDependencySettings(int selectedNodeID, string settingValue, object sender)
    {
      ITreeNodeExt2 SelectedNode = (ITreeNodeExt2)m_refSettingsListDocTree.SelectNode(selectedNodeID);

      if (((Carrier<Setting>)SelectedNode.UserData).Object.ID == SettingID.Reporting.Reporting_WSGS_AutomaticUpdateSelections)
      {
        foreach (ITreeNodeExt2 ctlNode in m_refSettingsListDocTree.RootNode.GetChilds(true))
        {
          if (((Carrier<Setting>)ctlNode.UserData).Object.ID == SettingID.Reporting.Reporting_WSVS_ShowUpdateSelectionButton)
          {
            // Only "1" counts as on; a stored "True" text would switch the button setting to "1".
            if (settingValue == Const_True_Number)
            {
              this.SelectComboBoxItem((ITreeNodeExt2)m_refSettingsListDocTree.SelectNode(ctlNode.ID), Const_False_Number, sender);
            }
            else
            {
              this.SelectComboBoxItem((ITreeNodeExt2)m_refSettingsListDocTree.SelectNode(ctlNode.ID), Const_True_Number, sender);
            }
            break;
          }
        }
      }
    }

    /// <summary>
    /// Checks a typed value against its data type. Bool accepts "1", "0", or True and False in any
    /// letter case. Number needs at least one character and digits only, so "42" passes while "-1",
    /// "1.5" and " 7" fail. GUID accepts the empty string and, for IDs in SettingsWithGuidValue,
    /// requires a parsable Guid. Other types always pass.
    /// </summary>
    private bool isValidValue(ESettingDataType type, String settValue, Guid SettID)
    {
      switch (type)
      {
        case ESettingDataType.Bool:
        {
          if (settValue == Const_True_Number || settValue == Const_False_Number || settValue.ToUpper() == Const_True.ToUpper() || settValue.ToUpper() == Const_False.ToUpper())
          {
            return true;
          }

          return false;
        }
        case ESettingDataType.Number:
        {
          // The empty string is rejected for Number but accepted for GUID below.
          if (settValue == string.Empty)
          {
            return false;
          }

          char[] charArray = settValue.ToCharArray();
          foreach (char a in charArray)
          {
            // char.IsDigit also accepts decimal digits of other scripts.
            if (!char.IsDigit(a))
            {
              return false;
            }
          }
          return true;
        }
        case ESettingDataType.GUID:
        {
          if (settValue == string.Empty)
          {
            return true;
          }

          foreach (Guid gu in SettingsWithGuidValue)
          {
            if (gu == SettID)
            {
              // The Guid constructor throws on a malformed string, and the catch turns that into
              // false.
              try
              {
                Guid testguid = new Guid(settValue);
                return true;
              }
              catch
              {
                return false;
              }
            }
          }

          // GUID settings outside the list accept any text.
          return true;
        }
        default:
        {
          return true;
        }
      }

    }

    /// <summary>
    /// Rebuilds the whole tree with values resolved again from the source's current records.
    /// </summary>
    internal void LoadInheritedValues()
    {
      LoadSettings();
    }

    /// <summary>
    /// Shows the localized description of the newly selected node. Category nodes carry a
    /// Carrier&lt;Setting&gt; too, so they show theirs.
    /// </summary>
    private void m_refSettingsListViewTree_SelectionChanged(object sender, ListControlEventArgs e)
    {
      try
      {
        Carrier<Tree.Setting> carrier = (Carrier<Setting>)e.Node.UserData;
        this.sbarDescription.Text = AlnoLix.Tree.SettingXML.Description(carrier.Object, new Tree.Root().Culture);
      }
      catch (Exception ex)
      {
        messages.Stack.Add(ex);
        messages.Error(Strings_Controls.Error_SettingDescription);
      }
    }

    /// <summary>
    /// Moves focus to this control when a cell edit starts; the edit itself is not cancelled.
    /// </summary>
    private void m_refSettingsListViewTree_NodeEditing(object sender, ListControlTreeCancelEventArgs e)
    {
      this.Focus();
    }

    /// <summary>
    /// Turns a finished cell edit into a store change. Checking column 1 removes the value set at
    /// this level, unchecking it stores the current column 2 value, and editing column 2 stores the
    /// new value. Errors are reported here.
    /// </summary>
    private void m_refSettingsListViewTree_NodeEdited(object sender, ListControlTreeEventArgs e)
    {
      try
      {
        ITreeNodeExt2 SelectedNode = (ITreeNodeExt2)e.Node;
        Carrier<Tree.Setting> carrier = (Carrier<Setting>)SelectedNode.UserData;
        Tree.Setting Sett = carrier.Object;

        if (e.CurrentColumnID == 1)
        {
          if (SelectedNode.IsCheckBoxChecked(1))
          {
            RemoveSettingValue(SelectedNode, sender);
          }
          else
          {
            CreateSettingValue(SelectedNode, sender);
          }
        }

        if (e.CurrentColumnID == 2)
        {
          // Storing unchecks column 1, so the node then shows a value set at this level.
          CreateSettingValue(SelectedNode, sender);
        }

        // Reached only when the create or remove above did not throw.
        valuesGeneration++;
      }
      catch (Exception ex)
      {
        messages.Stack.Add(ex);
        messages.Error(Strings_Controls.Error_EditReportingSetting);
      }
    }

    #region Rule to create settings
    /// <summary>
    /// Creates the setting value.
    /// </summary>
    /// <param name="selectedNode">The selected node.</param>
    /// <param name="sender">The sender.</param>
    private void CreateSettingValue(ITreeNodeExt2 selectedNode, object sender)
    {

      // Reads column 2 according to its cell type: the selected combo item's stored string, or the
      // cell text. Any other type leaves the empty string.
      Carrier<Setting> carrier = (Carrier<Setting>)selectedNode.UserData;
      int nodeId = selectedNode.ID;
      string settingValue = string.Empty;

      Setting selectedSetting = carrier.Object;
      Guid settID = selectedSetting.ID;

      switch (selectedNode.GetColumnType(2))
      {
        case ColumnType.ComboBoxList:
        {
          settingValue = ((Carrier<string>)selectedNode.GetComboSelectedItem(2)).Object;
          break;
        }
        case ColumnType.EditText:
        case ColumnType.Text:
        {
          settingValue = selectedNode.GetColumnText(2);
          break;
        }
      }

      // A valid value updates the record for this level or adds one, then unchecks column 1 and
      // applies the linked-setting rule. An invalid value shows a format error for Number and
      // GUID, and then reloads the tree.
      if (isValidValue(selectedSetting.SettingDataTypeEnum, settingValue, selectedSetting.ID))
      {
        switch (m_refCallObj)
        {
          case CallingObject.Reporting:
          {
            switch (m_refTab)
            {
              // Global records are user settings without an authorization object; the first one
              // found is updated.
              case SettingsValueTab.Global: // Create new or change global setting
                bool found = false;
                foreach (ReportingUserSetting us in m_refReporting.ReportingUserSettings)
                {
                  if ((settID == us.SettingID) && (us.AuthorizationObject == null))
                  {
                    found = true;
                    // Changes to an existing record are made between Checkout and Checkin.
                    us.Checkout(true);
                    us.Value = settingValue;
                    us.AuthorizationObject = null;
                    us.Checkin(true);
                    break;
                  }
                }
                if (!found)
                {
                  // Add returns a new record, which is filled in and checked in without a prior
                  // checkout.
                  ReportingUserSetting newGlobalSetting = m_refReporting.ReportingUserSettings.Add();
                  newGlobalSetting.Value = settingValue;
                  newGlobalSetting.Setting = carrier.Object;
                  newGlobalSetting.AuthorizationObject = null;
                  newGlobalSetting.Checkin(true);
                }
                if (selectedNode.GetColumnType(2) == ColumnType.ComboBoxList)
                {
                  selectedNode.SetComboSelectedItem(2, selectedNode.GetComboSelectedItem(2));
                }
                selectedNode.SetCheckBoxCheck(1, false);
                break;

              case SettingsValueTab.Role: // Create new or change role setting
                bool found1 = false;
                // The role is the current role/user selection, and its ID indexes the role
                // collection.
                foreach (ReportingRoleSetting rs in m_refReporting.ReportingRoles[((Carrier<ReportingRole>)cbRoleOrUser.SelectedItem).Object.ID].ReportingRoleSettings)
                {
                  if (settID == rs.SettingID)
                  {
                    found1 = true;
                    rs.Checkout(true);
                    rs.Value = settingValue;
                    rs.Checkin(true);
                    break;
                  }
                }
                if (!found1)
                {
                  ReportingRoleSetting newRoleSetting = m_refReporting.ReportingRoles[((Carrier<ReportingRole>)cbRoleOrUser.SelectedItem).Object.ID].ReportingRoleSettings.Add();
                  newRoleSetting.Value = settingValue;
                  newRoleSetting.Setting = carrier.Object;
                  newRoleSetting.Checkin(true);
                }
                selectedNode.SetCheckBoxCheck(1, false);
                break;

              case SettingsValueTab.User: // Create new or change user setting
                Carrier<AuthorizationObject> CarrierUser = (Carrier<AuthorizationObject>)cbRoleOrUser.SelectedItem;
                AuthorizationObject user = CarrierUser.Object;

                bool found2 = false;
                foreach (ReportingUserSetting us in m_refReporting.ReportingUserSettings)
                {
                  // User records are matched by reference to the selected user's object.
                  if (settID == us.SettingID && us.AuthorizationObject == user)
                  {
                    found2 = true;
                    us.Checkout(true);
                    us.Value = settingValue;
                    us.Checkin(true);
                    break;
                  }
                }
                if (!found2)
                {
                  ReportingUserSetting newUserSetting = m_refReporting.ReportingUserSettings.Add();
                  newUserSetting.Value = settingValue;
                  newUserSetting.AuthorizationObject = user;
                  newUserSetting.Setting = carrier.Object;
                  newUserSetting.Checkin(true);
                }
                selectedNode.SetCheckBoxCheck(1, false);
                break;
            }
            break;
          }
          case CallingObject.Project:
          {
            switch (m_refTab)
            {
              // Project path: the same create-or-update rules against the project's records.
              case SettingsValueTab.Global: // Create new or change global setting
                bool found = false;
                foreach (ProjectUserSetting us in m_refProject.ProjectUserSettings)
                {
                  if ((settID == us.SettingID) && (us.AuthorizationObject == null))
                  {
                    found = true;
                    us.Checkout(true);
                    us.Value = settingValue;
                    us.Checkin(true);
                    break;
                  }
                }
                if (!found)
                {
                  ProjectUserSetting newGlobalSetting = m_refProject.ProjectUserSettings.Add();
                  newGlobalSetting.Value = settingValue;
                  newGlobalSetting.Setting = carrier.Object;
                  newGlobalSetting.Checkin(true);
                }
                selectedNode.SetCheckBoxCheck(1, false);
                break;

              case SettingsValueTab.Role: // Create new or change role setting
                bool found1 = false;
                foreach (ProjectRoleSetting rs in m_refProject.ProjectRoles[((Carrier<ProjectRole>)cbRoleOrUser.SelectedItem).Object.ID].ProjectRoleSettings)
                {
                  if (settID == rs.SettingID)
                  {
                    found1 = true;
                    rs.Checkout(true);
                    rs.Value = settingValue;
                    rs.Checkin(true);
                    break;
                  }
                }
                if (!found1)
                {
                  ProjectRoleSetting newRoleSetting = m_refProject.ProjectRoles[((Carrier<ProjectRole>)cbRoleOrUser.SelectedItem).Object.ID].ProjectRoleSettings.Add();
                  newRoleSetting.Value = settingValue;
                  newRoleSetting.Setting = carrier.Object;
                  newRoleSetting.Checkin(true);
                }
                selectedNode.SetCheckBoxCheck(1, false);
                break;

              case SettingsValueTab.User: // Create new or change user setting
                Carrier<AuthorizationObject> CarrierUser = (Carrier<AuthorizationObject>)cbRoleOrUser.SelectedItem;
                AuthorizationObject user = CarrierUser.Object;

                bool found2 = false;
                foreach (ProjectUserSetting us in m_refProject.ProjectUserSettings)
                {
                  if (settID == us.SettingID && us.AuthorizationObject == user)
                  {
                    found2 = true;
                    us.Checkout(true);
                    us.Value = settingValue;
                    us.Checkin(true);
                    break;
                  }
                }
                if (!found2)
                {
                  ProjectUserSetting newUserSetting = m_refProject.ProjectUserSettings.Add();
                  newUserSetting.Value = settingValue;
                  newUserSetting.AuthorizationObject = user;
                  newUserSetting.Setting = carrier.Object;
                  newUserSetting.Checkin(true);
                }
                selectedNode.SetCheckBoxCheck(1, false);
                break;
            }
            break;
          }
        }

        // Runs after storing, with the value just written.
        this.SetSpecialDependencySettings(nodeId, settingValue, sender);
      }
      else
      {
        // An invalid Bool value shows no message but still reloads.
        switch (selectedSetting.SettingDataTypeEnum)
        {
          case ESettingDataType.Number:
          {
            messages.Error(Strings_Controls.Error_InvalidNumberFormat, settingValue);
            break;
          }
          case ESettingDataType.GUID:
          {
            messages.Error(Strings_Controls.Error_InvalidGuidFormat, settingValue);
            break;
          }
        }
        // Reloading rebuilds every node from the store, which replaces the rejected value in the
        // cell with the stored one.
        this.LoadSettings();
      }
    }
    #endregion

    #region Rule to delete settings

    /// <summary>
    /// Removes the value stored at this level and shows what applies instead. Global: the cell is
    /// reset to the default, the global record is deleted, and the linked-setting rule runs with
    /// the default. Role: the role's record is deleted and the cell shows the global value or
    /// default from GetRoleSettingValue. User: the user's record is deleted and the cell shows the
    /// result of GetUserSettingValue.
    /// </summary>
    private void RemoveSettingValue(ITreeNodeExt2 selectedNode, object sender)
    {
      Carrier<Setting> carrier = (Carrier<Setting>)selectedNode.UserData;
      int nodeId = selectedNode.ID;

      Setting selectedSetting = carrier.Object;
      string defaultValue = selectedSetting.DefaultValue;
      Guid settID = selectedSetting.ID;

      switch (m_refTab)
      {
        case SettingsValueTab.Global:
        {
          switch (selectedNode.GetColumnType(2))
          {
            case ColumnType.ComboBoxList:
            {
              // If no combo item matches the default, the selection is left as it was.
              foreach (Carrier<string> gcarrier in selectedNode.GetComboItems(2))
              {
                if (defaultValue == gcarrier.Object)
                {
                  selectedNode.SetComboSelectedItem(2, gcarrier);
                  break;
                }
              }
              break;
            }
            case ColumnType.EditText:
            case ColumnType.Text:
            {
              selectedNode.SetColumnText(2, defaultValue);
              break;
            }
          }

          // Only the first global record for the setting is deleted.
          switch (m_refCallObj)
          {
            case CallingObject.Reporting:
            {
              foreach (ReportingUserSetting us in m_refReporting.ReportingUserSettings)
              {
                if (us.AuthorizationObject == null)
                {
                  if (((Carrier<Setting>)selectedNode.UserData).Object.ID == us.SettingID)
                  {
                    // The record is fetched again by its ID from the collection before checkout.
                    ReportingUserSetting userSetting = m_refReporting.ReportingUserSettings[us.ID];
                    userSetting.Checkout(true);
                    userSetting.Delete(false);
                    userSetting.Checkin(true);
                    break;
                  }
                }
              }
              break;
            }

            case CallingObject.Project:
            {
              foreach (ProjectUserSetting us in m_refProject.ProjectUserSettings)
              {
                if (us.AuthorizationObject == null)
                {
                  if (((Carrier<Setting>)selectedNode.UserData).Object.ID == us.SettingID)
                  {
                    ProjectUserSetting userSetting = m_refProject.ProjectUserSettings[us.ID];
                    userSetting.Checkout(true);
                    userSetting.Delete(false);
                    userSetting.Checkin(true);
                    break;
                  }
                }
              }
              break;
            }
          }

          // The linked setting is switched as if the default had been stored.
          this.SetSpecialDependencySettings(nodeId, defaultValue, sender);

          break;
        }
        case SettingsValueTab.Role:
        {
          switch (m_refCallObj)
          {
            case CallingObject.Reporting:
            {
              // The role is the current role/user selection, and only its first record for the
              // setting is deleted.
              foreach (ReportingRoleSetting rs in m_refReporting.ReportingRoles[((Carrier<ReportingRole>)cbRoleOrUser.SelectedItem).Object.ID].ReportingRoleSettings)
              {
                if (((Carrier<Setting>)selectedNode.UserData).Object.ID == rs.SettingID)
                {
                  ReportingRoleSetting roleSetting = m_refReporting.ReportingRoles[((Carrier<ReportingRole>)cbRoleOrUser.SelectedItem).Object.ID].ReportingRoleSettings[rs.ID];
                  roleSetting.Checkout(true);
                  roleSetting.Delete(false);
                  roleSetting.Checkin(true);
                  break;
                }
              }
              break;
            }
            case CallingObject.Project:
            {
              foreach (ProjectRoleSetting rs in m_refProject.ProjectRoles[((Carrier<ProjectRole>)cbRoleOrUser.SelectedItem).Object.ID].ProjectRoleSettings)
              {
                if (((Carrier<Setting>)selectedNode.UserData).Object.ID == rs.SettingID)
                {
                  ProjectRoleSetting roleSetting = m_refProject.ProjectRoles[((Carrier<ProjectRole>)cbRoleOrUser.SelectedItem).Object.ID].ProjectRoleSettings[rs.ID];
                  roleSetting.Checkout(true);
                  roleSetting.Delete(false);
                  roleSetting.Checkin(true);
                  break;
                }
              }
              break;
            }
          }

          // Resolved after deletion, so the role's own value is gone and the global value or
          // default applies.
          KeyValuePair<string, bool> GetValue = GetRoleSettingValue(selectedSetting);
          string value = GetValue.Key;

          if (selectedNode.GetColumnType(2) == ColumnType.ComboBoxList)
          {
            foreach (Carrier<string> GetItem in selectedNode.GetComboItems(2))
            {
              if (value == GetItem.Object)
              {
                selectedNode.SetComboSelectedItem(2, GetItem);
                break;
              }
            }
          }

          // Only combo and plain Text cells are refreshed here; an EditText cell keeps its text.
          if (selectedNode.GetColumnType(2) == ColumnType.Text)
          {
            selectedNode.SetColumnText(2, value);
          }

          break;
        }
        case SettingsValueTab.User:
        {
          // The user must be selected for the record match below.
          Carrier<AuthorizationObject> CarrierUser = (Carrier<AuthorizationObject>)cbRoleOrUser.SelectedItem;
          AuthorizationObject user = CarrierUser.Object;

          // The user's own setting is only deleted when an entry in the preferred role list is selected.

          if (this.cbPreferedRole.SelectedItem != null)
          {
            switch (m_refCallObj)
            {
              case CallingObject.Reporting:
              {
                foreach (ReportingUserSetting us in m_refReporting.ReportingUserSettings)
                {
                  if (us.SettingID == settID && us.AuthorizationObject == user)
                  {
                    us.Checkout(true);
                    us.Delete(true);
                    us.Checkin(true);
                    break;
                  }
                }
                break;
              }
              case CallingObject.Project:
              {
                foreach (ProjectUserSetting us in m_refProject.ProjectUserSettings)
                {
                  if (us.SettingID == settID && us.AuthorizationObject == user)
                  {
                    us.Checkout(true);
                    us.Delete(true);
                    us.Checkin(true);
                    break;
                  }
                }
                break;
              }
            }

            // Resolved after deletion, so the value shown comes from the preferred role, the
            // global value or the default.
            KeyValuePair<string, bool> GetValue = GetUserSettingValue(selectedSetting);
            string value = GetValue.Key;

            if (selectedNode.GetColumnType(2) == ColumnType.ComboBoxList)
            {
              foreach (Carrier<string> GetItem in selectedNode.GetComboItems(2))
              {
                if (value == GetItem.Object)
                {
                  selectedNode.SetComboSelectedItem(2, GetItem);
                  break;
                }
              }
            }

            if (selectedNode.GetColumnType(2) == ColumnType.Text)
            {
              selectedNode.SetColumnText(2, value);
            }
          }

          break;
        }
      }
    }
    #endregion

    /// <summary>
    /// The user level rebuilds the preferred-role list before any value is resolved, because
    /// GetUserSettingValue reads its selection. That rebuild then loads the tree through the
    /// preferred-role event.
    /// </summary>
    private void cbRoleOrUser_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (m_refTab == SettingsValueTab.User)
      {
        this.ChoosePreferredRoleOfUser();
      }
      else
      {
        this.LoadSettings();
      }
    }

    /// <summary>
    /// Stores the chosen preferred role for the selected user and reloads the tree. If the user
    /// already has a record, a real role replaces its role, user and source, while the entry
    /// without a role deletes the record. Otherwise a new record is added only for a real role. The
    /// tree is reloaded on every path, including after a caught error.
    /// </summary>
    private void cbPreferedRole_SelectedIndexChanged(object sender, EventArgs e)
    {
      try
      {
        Carrier<AuthorizationObject> CarrierUser = (Carrier<AuthorizationObject>)cbRoleOrUser.SelectedItem;
        AuthorizationObject user = CarrierUser.Object;

        // Refreshes the records before searching, so an existing record is found rather than
        // duplicated.
        if (m_refCallObj == CallingObject.Reporting)
          m_refReporting.ReportingPreferredRoles.Refresh(false);
        user.Refresh(false);

        switch (m_refCallObj)
        {
          case CallingObject.Reporting:
          {
            foreach (ReportingPreferredRole pr in m_refReporting.ReportingPreferredRoles)
            {
              if (pr.AuthorizationObjectID == user.ID)
              {
                // The entry without a role is recognized by its name.
                if (((Carrier<ReportingRole>)cbPreferedRole.SelectedItem).Name != ValueNone)
                {
                  ReportingPreferredRole existingRole = m_refReporting.ReportingPreferredRoles[pr.ID];
                  existingRole.Checkout(true);
                  existingRole.ReportingRole = ((Carrier<ReportingRole>)cbPreferedRole.SelectedItem).Object;
                  existingRole.AuthorizationObject = user;
                  existingRole.Reporting = ((Carrier<ReportingRole>)cbPreferedRole.SelectedItem).Object.Reporting;
                  existingRole.Checkin(true);
                }
                else
                {
                  ReportingPreferredRole existingRole = m_refReporting.ReportingPreferredRoles[pr.ID];
                  existingRole.Checkout(true);
                  existingRole.Delete(false);
                  existingRole.Checkin(true);
                }

                // The return skips the reload at the end, so the tree is reloaded here.
                this.LoadSettings();
                return;
              }
            }

            // With no stored record, choosing the entry without a role writes nothing.
            if (((Carrier<ReportingRole>)cbPreferedRole.SelectedItem).Name != ValueNone)
            {
              ReportingPreferredRole prefRole = m_refReporting.ReportingPreferredRoles.Add();
              prefRole.ReportingRole = ((Carrier<ReportingRole>)cbPreferedRole.SelectedItem).Object;
              prefRole.AuthorizationObject = user;
              prefRole.Reporting = ((Carrier<ReportingRole>)cbPreferedRole.SelectedItem).Object.Reporting;
              prefRole.Checkin(true);
            }

            break;
          }
          case CallingObject.Project:
          {
            foreach (ProjectPreferredRole pr in m_refProject.ProjectPreferredRoles)
            {
              if (pr.AuthorizationObjectID == user.ID)
              {
                if (((Carrier<ProjectRole>)cbPreferedRole.SelectedItem).Name != ValueNone)
                {
                  ProjectPreferredRole existingRole = m_refProject.ProjectPreferredRoles[pr.ID];
                  existingRole.Checkout(true);
                  existingRole.ProjectRole = ((Carrier<ProjectRole>)cbPreferedRole.SelectedItem).Object;
                  existingRole.AuthorizationObject = user;
                  existingRole.Project = ((Carrier<ProjectRole>)cbPreferedRole.SelectedItem).Object.Project;
                  existingRole.Checkin(true);
                }
                else
                {
                  ProjectPreferredRole existingRole = m_refProject.ProjectPreferredRoles[pr.ID];
                  existingRole.Checkout(true);
                  existingRole.Delete(false);
                  existingRole.Checkin(true);
                }

                this.LoadSettings();
                return;
              }
            }

            if (((Carrier<ProjectRole>)cbPreferedRole.SelectedItem).Name != ValueNone)
            {
              ProjectPreferredRole prefRole = m_refProject.ProjectPreferredRoles.Add();
              prefRole.ProjectRole = ((Carrier<ProjectRole>)cbPreferedRole.SelectedItem).Object;
              prefRole.AuthorizationObject = user;
              prefRole.Project = ((Carrier<ProjectRole>)cbPreferedRole.SelectedItem).Object.Project;
              prefRole.Checkin(true);
            }

            break;
          }
        }
      }
      catch (Exception ex)
      {
        messages.Stack.Add(ex);
        messages.Error(Strings_Controls.Error_SetPrefferedRole);
      }
      // Also runs after the catch, so the tree is reloaded even when writing failed.
      this.LoadSettings();
    }
    #region OnlineHelp

    /// <summary>
    /// Raises the help event for the current level; with no subscriber, nothing happens.
    /// </summary>
    private void ctlManageSettingsValueTab_HelpRequested(object sender, HelpEventArgs hlpevent)
    {
      switch (m_refTab)
      {
        case SettingsValueTab.Global:
        {
          if (OnGlobalSettingHelpHandler != null)
          {
            OnGlobalSettingHelpHandler(this, new EventArgs());
          }
          break;
        }
        case SettingsValueTab.Role:
        {
          if (OnRoleSettingHelpHandler != null)
          {
            OnRoleSettingHelpHandler(this, new EventArgs());
          }
          break;
        }
        case SettingsValueTab.User:
        {
          if (OnUserSettingHelpHandler != null)
          {
            OnUserSettingHelpHandler(this, new EventArgs());
          }
          break;
        }
      }
    }
    #endregion

    #region Helpclass

    /// <summary>
    /// Pairs a display name with an object for combo items, tree UserData and SortedList keys.
    /// ToString returns the name, so combos show it. CompareTo orders carriers by name with
    /// Comparer.Default; comparing with anything other than a Carrier&lt;T&gt; of the same T throws
    /// InvalidCastException.
    /// </summary>
    internal class Carrier<T> : IComparable
    {
      private T m_Obj;
      private string m_Name;

      public Carrier(string Name, T obj)
      {
        m_Name = Name;
        m_Obj = obj;
      }
      public T Object
      {
        get
        {
          return m_Obj;
        }
      }

      public string Name
      {
        get
        {
          return m_Name;
        }
      }

      public override string ToString()
      {
        return m_Name;
      }

      #region IComparable Member
      public int CompareTo(object o)
      {
        Carrier<T> comparableObj = (Carrier<T>)o;
        // Equal names compare as 0, which SortedList treats as a duplicate key.
        return (Comparer.Default.Compare(this.Name, comparableObj.Name));
      }
      #endregion
    }

    /// <summary>
    /// Which kind of source the constructor received.
    /// </summary>
    private enum CallingObject
    {
      Reporting,
      Project
    }

    #endregion
  }
}
