/*
 * Shows a two-pane dialog for viewing and editing variable values for each user or role. The left
 * tree holds a default node plus user and role groups, and selecting an entry fills the right list
 * with variables and the values that apply there. Edits, pastes, sub-control dialogs and value
 * removals arrive through the tree callback methods, and each is recorded in a
 * ChangeValueVariableSupport change list rather than written to the variables. OK calls
 * RefreshOrUpdateValues(false) and then raises VariableChanged for each listed variable, while
 * Close calls RefreshOrUpdateValues(true). The selected entity, the selected variable node and the
 * default flag are shared state that steer every callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using QuateTo.Controls;
using QuateTo.ObjectModel;
using AlnoLix.Controls;
using AlnoLix.ObjectModel;
using QuaneRaControls;
using EltaNor.Common;
using EltaNor.Controls;
using EltaNor.DatabaseInterfaces;
using EltaNor.FormulaEditor;
using EltaNor.ObjectModel.bridaLor;
using EltaNor.SecurityObjectModel;
using Resources = EltaNor.Forms.Resources;
using SortOrder = QuaneRaControls.SortOrder;

namespace EltaNor.Forms
{
  /// <summary>
  /// The form serves as the event callback for both tree documents, supplies the right list's
  /// context menu, and sorts the left tree through Compare.
  /// </summary>
  public class ManageValuesForUsersForm : Form, IEventCallbackExt2, IListViewLocalMenu, IComparer
  {
    #region Constants
    /// <summary>
    /// Column 1 holds the value text; column 0 holds the variable's unique name, so any column
    /// other than Value is treated as a name edit.
    /// </summary>
    enum Columns
    {
      Value = 1,
    }
    #endregion

    #region Commands
    /// <summary>
    /// RemoveValue is the command id, zero, that the context menu passes back into OnCommand.
    /// </summary>
    enum CommandIndexes
    {
      RemoveValue
    }
    #endregion
    private readonly IApplicationConnection _appConnection;
    private readonly List<IVariableBase> _variableObjects;
    /// <summary>
    /// Stays null when the first constructor is used, and AddVariableNode skips the report
    /// comparison in that case.
    /// </summary>
    private readonly List<IVariableBase> _reportVariableObjects;
    /// <summary>
    /// Holds pending edits; AddVariableNode reads it back so a refilled list shows the pending
    /// values instead of the stored ones.
    /// </summary>
    private readonly ChangeValueVariableSupport _changeListSupport = new ChangeValueVariableSupport();
    private SsoImageManager _imageManager;
                
    public event EventHandler<EventArgs> VariableChanged;

    private IObjectPermissions _permissions;

    /// <summary>
    /// Built once, on the first menu request in GetEnumerator.
    /// </summary>
    ArrayList _menuItems;
    

    /// <summary>
    /// True while the default node is selected or no user or role is selected; while true, the
    /// remove-value menu item stays disabled.
    /// </summary>
    bool _theDefault = true;

    /// <summary>
    /// The user or role picked in the left tree; null means the default node, so values are shown
    /// and edited as defaults.
    /// </summary>
    private ISecurityEntity _selectedSecurity;
    /// <summary>
    /// The variable node last selected in the right list; the edit, paste and remove paths act on
    /// this node's variable, not on the node handed to the callback.
    /// </summary>
    private ITreeNode _selectedNodeVariable;
    private ToolStripMenuItem _menuItemValue;
    /// <summary>
    /// Filled by NodeCopying and read by DataPasting; it is a form-local buffer, not the clipboard.
    /// </summary>
    private string _valueToCopy;

    private IContainer components = null;
    private ListDocTree ldVariables;
    private ListDocTree listDocContext;
    private Button buttonClose;
    private SplitContainer split;
    private ListViewTree listViewContext;
    private ListViewTree lvVariables;
    private Button buttonHelp;
    private Panel panel1;
    private Label lbUsersRoles;
    private Label lbVAriables;
    private Button btnOK;

    public ManageValuesForUsersForm(IApplicationConnection applicationConnection)
    {
      _appConnection = applicationConnection;
      _variableObjects = _appConnection.CommonSubSystem.Variables.OfType<IVariableBase>().ToList();
      Initialize();
    }
    /// <summary>
    /// Values in reportVariables that differ from the matching variable are recorded as pending
    /// changes when their rows are built.
    /// </summary>
    public ManageValuesForUsersForm(IApplicationConnection applicationConnection, IEnumerable<IReportVariable> variables, IEnumerable<IReportVariable> reportVariables)
    {
      _appConnection = applicationConnection;
      _variableObjects = variables.OfType<IVariableBase>().ToList();
      _reportVariableObjects = reportVariables.OfType<IVariableBase>().ToList();
      Initialize();
    }
    /// <summary>
    /// Permissions are loaded before the controls because BranchOpening reads _permissions, and
    /// _permissions stays null when the security subsystem is not an ISecuritySubSystem. FillAuth
    /// runs last, after both documents have this form set as their event handler.
    /// </summary>
    private void Initialize()
		{
      ISecuritySubSystem securitySubSystem = _appConnection.Connection.SecuritySubSystem as ISecuritySubSystem;
      if (securitySubSystem != null)
      {
        IObjectPermissions permissions = securitySubSystem.GetPermissions(_appConnection.ReportCatalog);
        _permissions = permissions;
      }

      _imageManager = SsoImageManager.Create(_appConnection.Connection.Service<AlnoLix.Tree.Root>());

			InitializeComponent();

      Cursor.Current = Cursors.WaitCursor;

			try
			{
				split.Panel1MinSize = 200;
				split.Panel2MinSize = 200;

        listViewContext.Header = false;
        listViewContext.IconImageList = _imageManager.ImageList;
				listViewContext.UsedDocument = listDocContext;
				listViewContext.TreeLines = true;
				listDocContext.Events = this;
				// Overrides the null comparer set in InitializeComponent, so the left tree is
				// ordered by this form's Compare.
				listDocContext.SortingComparer = this;

        // Adds data column 1 so each variable row can carry its value text next to the name.
        ldVariables.AddDataColumn(1);
				ldVariables.Events = this;
        lvVariables.IconImageList = ImageManager.Singleton.ImageList;
        lvVariables.UsedDocument = ldVariables;


        lvVariables.EnableContextMenu = true;
        lvVariables.MenuToolbarImageList = ImageManager.Singleton.ImageList;
        // The menu items come from this form's ITreeItemLocalMenu.GetEnumerator.
        lvVariables.AttachContextMenu(this);
        lvVariables.Click += LvVariablesClick;

				lvVariables.Columns.GetColumn(0).HeaderText = Resources.Strings.Variable_Name;
				lvVariables.Columns.GetColumn(0).IsSortable = true;

				lvVariables.Columns.AddColumn(1, Resources.Strings.Variable_Value, 150).IsSortable = true;

        lvVariables.KeyDown += LvVariablesKeyDown;

        // The manager is keyed by the registry root plus the short version, and no reference to it
        // is kept here.
        new FormsManager(this, _appConnection.Parent.ApplicationInfo.RegistryRoot + _appConnection.Parent.ApplicationInfo.ShortVersion);

        PersistentControlsSettings.Lock(this, lvVariables);
			  FillAuth();
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// Rebuilds the left tree with drawing suspended: a default node, one user group per SSO
		/// provider, and one role group built from the first provider. A node whose entity ID
		/// matches _selectedSecurity is then selected instead of the default node.
		/// </summary>
		void FillAuth()
		{
      Cursor.Current = Cursors.WaitCursor;
      
			listDocContext.Update = false;
			listDocContext.RemoveAll();
			
      try
			{
				ITreeNode groupNode = listDocContext.RootNode.AddChild(Resources.Strings.DefaultVariableNode, false, (int)SsoImages.Folder);
				// All four icon slots are set to the same image, so the default node keeps its
				// icon when highlighted or opened.
				groupNode.StandardIcon = groupNode.HighlightIcon = groupNode.OpenedIcon = groupNode.OpenedHighlightIcon = (int)SsoImages.BasicGroup;
				// A null UserData is what marks this node as the default in SelectionChanged and
				// Compare.
				groupNode.UserData = null;
				((ITreeNodeExt2)groupNode).BackgroundStyle = new SolidBrush(SystemColors.Info);

        foreach (ISsoProvider provider in _appConnection.Connection.SsoProviders)
				{
					LVHelper.AddGroupNode(listDocContext, AuthorizationNodeType.User, provider);
				}

        {
          // FirstOrDefault yields null when there are no providers, and that null is passed on as
          // it is.
          ISsoProvider provider = _appConnection.Connection.SsoProviders.FirstOrDefault();
          LVHelper.AddGroupNode(listDocContext, AuthorizationNodeType.Role, provider);
				}

        foreach (ITreeNode child in listDocContext.RootNode.GetChilds(true))
        {
          child.ExpandChildren();
        }

        if (_selectedSecurity != null)
        {
          foreach (ITreeNode groupNode1 in listDocContext.RootNode.GetChilds(true))
          {
            ISecurityEntity entity = groupNode1.UserData as ISecurityEntity;

            if (entity != null && entity.ID == _selectedSecurity.ID)
            {
              groupNode = groupNode1;
            }
          }
        }
        
        listDocContext.SelectNode(groupNode.ID);
			}
			finally
			{
				listDocContext.Update = true;
				listViewContext.Refresh();
        Cursor.Current = Cursors.Default;
			}
		}

    /// <summary>
    /// The Delete key goes through the same removal path as the context menu command.
    /// </summary>
    private void LvVariablesKeyDown(object sender, KeyEventArgs e)
    {
      if (e.KeyCode == Keys.Delete)
      {
        RemoveNode();
      }
    }
    

		/// <summary>
		/// Re-evaluates the remove-value item each time the list is clicked, because its state
		/// depends on the current selection.
		/// </summary>
		private void LvVariablesClick(object sender, EventArgs e)
		{
			SetMenuVisibility();
		}

		/// <summary>
		/// Clears DialogResult before closing; pending changes are handled only through
		/// RefreshOrUpdateValues(true).
		/// </summary>
		private void ButtonCloseClick(object sender, EventArgs e)
		{
			_changeListSupport.RefreshOrUpdateValues(true);

			DialogResult = DialogResult.None;
			Close();
		}
    
    /// <summary>
    /// RefreshOrUpdateValues(false) runs before the change list is read. Each non-null variable in
    /// the list is then passed as the sender of VariableChanged, provided a handler is attached.
    /// </summary>
    private void BtnOkClick(object sender, EventArgs e)
    {
			_changeListSupport.RefreshOrUpdateValues(false);

      foreach (IVariableBase variable in _changeListSupport.GetListVariables())
			{
				if (this.VariableChanged != null)
					if (variable != null)
						this.VariableChanged(variable, new EventArgs());
			}

      DialogResult = DialogResult.OK;
      Close();
    }

		private void ButtonHelpClick(object sender, EventArgs e)
		{
			_appConnection.Parent.ApplicationHelp.Open(HelpIDs.SecurityManageValues);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

    private void OnFormShown(object sender, EventArgs e)
		{
      PersistentControlsSettings.Lock(this, split);
		}

		private void ManageAllVarValFormFormClosing(object sender, FormClosingEventArgs e)
		{
		}

		
    #region Methods
		/// <summary>
		/// Does nothing until the menu exists. The item is enabled only when a user or role is
		/// selected and the selected row's value is not the inherited placeholder. For example, a
		/// role row showing "x" enables it, while a row showing the placeholder disables it because
		/// there is no local value to remove.
		/// </summary>
		private void SetMenuVisibility()
		{
      if (_menuItemValue == null)
      {
        return;
      }

      bool inheritedText = true;

      if (_selectedNodeVariable != null)
      {
        string valueText = (_selectedNodeVariable as ITreeNodeExt2).GetColumnText(1);
        inheritedText =
          !(String.Compare(valueText, EltaNor.Forms.Resources.Strings.Inherited_Variable_Value) == 0);
      }

      _menuItemValue.Enabled = _theDefault ? false : inheritedText;
		}


    /// <summary>
    /// Rows store the variable ID as UserData. When parsing fails, uniqueId stays Guid.Empty and
    /// the lookup finds nothing unless a variable has that ID. Only _variableObjects is searched.
    /// </summary>
    private IVariableBase GetSelectedVariableByGuid(ITreeNode node)
    {
      if (node == null)
      {
        return null;
      }

      if (node.UserData == null)
      {
        return null;
      }

      Guid uniqueId;
      Guid.TryParse(node.UserData.ToString(), out uniqueId);

      return _variableObjects.Where(o => o.ID == uniqueId)
                  .FirstOrDefault();
    }
    
		/// <summary>
		/// With clear set, the list is only emptied. With a user or role selected, every non-system
		/// variable and every system-user variable is listed. With the default node selected, a
		/// variable is listed once for each of its values flagged IsDefault, so one with no default
		/// value does not appear.
		/// </summary>
		private void FillUsersRolesVariables(bool clear)
		{
      Cursor.Current = Cursors.WaitCursor;
            
			ldVariables.Update = false;
			ldVariables.RemoveAll();

			if (clear)
			{
				ldVariables.Update = true;
				Cursor.Current = Cursors.Default;

			  return;
			}

			try
			{				                        
			  if (_selectedSecurity != null)
			  {
			    IEnumerable<IVariableBase> reportVariables = _variableObjects.Where(o => !o.IsSystemVariable || o.IsSystemUserVariable).Select(p => p);
			    foreach (IVariableBase variable in reportVariables)
			    {
			      AddVariableNode(variable);
			    }
			  }
			  else
			  {
			    IEnumerable<IVariableBase> reportVariables2 = _variableObjects
			      .Where(o => !o.IsSystemVariable || o.IsSystemUserVariable)
			      .SelectMany(p => p.Values, (p, u) => new { p, u })
			      .Where(a => a.u.IsDefault)
			      .Select(a => a.p);
			    foreach (IVariableBase variable in reportVariables2)
			    {
			      AddVariableNode(variable);
			    }
			  }
			}
			finally
			{
				ldVariables.Update = true;
				lvVariables.Refresh();
        Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// Builds one row: values[0] becomes the column 1 text, and the variable ID becomes the
		/// row's UserData so GetSelectedVariableByGuid can find it later.
		/// </summary>
		private void AddVariableNode(IVariableBase variable)
		{
			string[] values = { string.Empty };
			bool notEditable = false;
			ColumnType[] colTypes = { ColumnType.Image };                
      bool modified = false;
      IVariableBase variableReport = null;

      // A report copy whose Value differs from the variable is recorded as a change for the
      // current user, and the modified flag makes the row show the report value.
      if (_reportVariableObjects != null && variable != null)
      {
        variableReport = _reportVariableObjects.Where(o => o.ID == variable.ID).FirstOrDefault();
        if (String.Compare(variableReport.Value, variable.Value) != 0)
        {
          ISecuritySubSystem securitySubSystem = _appConnection.Connection.SecuritySubSystem as EltaNor.SecurityObjectModel.ISecuritySubSystem;
          if (securitySubSystem != null)
          {
            _changeListSupport.Add(false, variableReport.Value, variable, securitySubSystem.CurrentUser);
            modified = true;
          }
        }
      }

      if (_selectedSecurity != null)
      {
        // A pending change for this variable and entity is used as it is. Otherwise, a missing
        // stored value or a null stored value marks the row as not editable. For example, a role
        // with no value of its own gets Values[role] == null, and the row shows the inherited
        // placeholder.
        if (!_changeListSupport.GetValue(variable, _selectedSecurity, out values[0], out notEditable))
        {
          if (!notEditable)
          {
            notEditable = true;
            IVariableValue variableValue = variable.Values[_selectedSecurity];
            if (variableValue != null)
            {
              if (variableValue.Value != null)
              {
                notEditable = false;

                if (modified)
                {
                  values[0] = variableReport.Value;
                }
                else
                {
                  values[0] = variableValue.Value;
                }
              }
            }
          }
        }
      }
      else
      {
        // A pending default change takes priority over DefaultValue. A null DefaultValue leaves
        // the cell empty and does not consult the change list.
        if (variable.DefaultValue != null)
        {
          if (!_changeListSupport.GetValue(variable, null, out values[0], out notEditable))
          {
            values[0] = variable.DefaultValue;
          }
        }
      }
            
      ITreeNodeExt2 rootNode = ldVariables.RootNode as ITreeNodeExt2;
			if (rootNode != null)
			{
        string uniqueName;
        // A pending rename from the change list is shown in place of the stored unique name.
        if (!_changeListSupport.GetUniqueName(variable, out uniqueName))
        {
          uniqueName = variable.UniqueName;
        }

        ITreeNode node = rootNode.AddChild(uniqueName, values, colTypes, false, 0, variable.ID);

				if (notEditable)
				{
          (node as ITreeNodeExt2).SetColumnText(1, EltaNor.Forms.Resources.Strings.Inherited_Variable_Value);
				}

				// Default rows share the Info background used for the default node in the left
				// tree.
				if (_selectedSecurity == null)
				{
          ((ITreeNodeExt2)node).BackgroundStyle = new SolidBrush(SystemColors.Info);
				}

        node.ToolTip = variable.Description ?? string.Empty;
        // The system-user check runs second, so its icon replaces the user-variable icon when both
        // conditions hold.
        if (!variable.IsSystemVariable)
        {
          node.StandardIcon = node.HighlightIcon = node.OpenedIcon = node.OpenedHighlightIcon = (int)Common.Images.VariableUser;
        }
        if (variable.IsSystemUserVariable)
        {
          node.StandardIcon = node.HighlightIcon = node.OpenedIcon = node.OpenedHighlightIcon = (int)Common.Images.AURV;
        }
			}
		}

		/// <summary>
		/// Acts only when a user or role is selected: it records a removal in the change list and
		/// shows the placeholder. The variable itself is not changed here, and on the default node
		/// nothing happens.
		/// </summary>
		private void RemoveNode()
		{
			if (_selectedNodeVariable != null)
			{
				IVariableBase variable = GetSelectedVariableByGuid(_selectedNodeVariable);
				if (variable == null)
				{
					return;
				}
        if (_selectedSecurity != null)
        {
          _changeListSupport.Add(true, variable, _selectedSecurity);
          
          ITreeNodeExt2 node = _selectedNodeVariable as ITreeNodeExt2;

          if (node != null)
          {
            node.SetColumnText(1, EltaNor.Forms.Resources.Strings.Inherited_Variable_Value);
          }
        }
			}
		}
    #endregion

    #region IEventCallbackExt2 Members
    /// <summary>
    /// Returns true only for a handled command, so unknown ids report false.
    /// </summary>
    public bool OnCommand(int itemCmd, int position)
    {
      switch (itemCmd)
      {
        case (int)CommandIndexes.RemoveValue:
          RemoveNode();
          break;
        default:
          return false;
      }
      return true;
    }

    /// <summary>
    /// _menuItemValue is kept so SetMenuVisibility can toggle it later, and its state is set as
    /// soon as it is created.
    /// </summary>
    IEnumerator ITreeItemLocalMenu.GetEnumerator()
    {
      if (_menuItems == null)
      {
        MenuBuilder builder = new MenuBuilder();

        _menuItems = builder.CreateContainer();
        _menuItemValue = builder.AddItem(EltaNor.Forms.Resources.Strings.DeleteLocalValue, CommandIndexes.RemoveValue);

        SetMenuVisibility();
      }
      return _menuItems.GetEnumerator();
    }

    public bool RouteCommand
    {
      //true for receiving ITreeItemLocal.OnCommand events which have unrecognized commands
      get { return false; }
    }

    public int ColumnID
    {
      set { }
    }

    public ControlPart ControlPart
    {
      set { }
    }

    public ITreeNodeCollection Nodes
    {
      set { }
    }

    /// <summary>
    /// Fills a group only on its first opening, so reopening does not add duplicates. Role groups
    /// get all available roles, and user groups get only users whose SsoType matches the group.
    /// Each child stores its role or user object as UserData, which SelectionChanged reads as an
    /// ISecurityEntity. The early return for a non-group node still restores Update through
    /// finally.
    /// </summary>
    public void BranchOpening(ITreeNode node)
    {
      if (node.ChildCount > 0)
      {
        return;
      }

      Cursor.Current = Cursors.WaitCursor;
      node.Document.Update = false;

      try
      {
        AuthorizationNode authNode = node.UserData as AuthorizationNode;
        if (authNode == null)
        {
          return;
        }

        ITreeNode childNode;

        if (authNode.Type == AuthorizationNodeType.Role)
        {
          foreach (IRole role in _permissions.AvailableRoles)
          {
            childNode = node.AddChild(role.Name, false, (int)SsoImages.BasicUser, role);
            childNode.ToolTip = role.Description;
            childNode.StandardIcon = childNode.HighlightIcon = childNode.OpenedIcon = childNode.OpenedHighlightIcon = (int)SsoImages.BasicUser;
          }
        }
        else
        {
          foreach (IUser user in _permissions.Parent.Users)
          {
            if (user.SsoType == authNode.SsoType)
            {
              childNode = node.AddChild(user.Name, false, (int)SsoImages.BasicUser, user);
              childNode.ToolTip = user.Description;
              ListViewExtender.SetNodeIcon(childNode, _imageManager.GetImageIndex(SsoImageKind.User, authNode.SsoType.ID));
            }
          }
        }
      }
      finally
      {
        node.Document.Update = true;
        Cursor.Current = Cursors.Default;
      }
    }

    public bool SelectionChanging(ITreeNode newNode)
    {
      return true;
    }

    /// <summary>
    /// Serves both trees. Null UserData means the default node, an ISecurityEntity means a user or
    /// role, and a known variable ID means a row in the right list. Any other node, such as a
    /// group, clears the variable list. _theDefault is set to false before these checks, and a row
    /// selected with no entity sets it back to true.
    /// </summary>
    public void SelectionChanged(ITreeNode newNode)
    {
      if (newNode.UserData == null)
      {
        _selectedSecurity = null;
        _theDefault = true;
        FillUsersRolesVariables(false);
        return;
      }
			
      _theDefault = false;

      {
        ISecurityEntity securityEntity = newNode.UserData as ISecurityEntity;
        if (securityEntity != null)
        {
          _selectedSecurity = securityEntity;
          FillUsersRolesVariables(false); 
          return;
        }
      }

      {
        IVariableBase variable = GetSelectedVariableByGuid(newNode);
        if (variable != null)
        {
          _selectedNodeVariable = newNode;
          if (_selectedSecurity == null)
          {
            _theDefault = true;
          }
          return;
        }
      }

	    FillUsersRolesVariables(true);
    }

    /// <summary>
    /// Works from _selectedNodeVariable, not from the node argument. With an entity selected, the
    /// first argument to Add is true when that entity had no stored value. Without one, the text
    /// becomes a default-value change. For a name-column edit, both the current value text and the
    /// new name are recorded.
    /// </summary>
    public void NodeEdited(ITreeNodeExt2 node, int columnId)
    {
      IVariableBase variable = GetSelectedVariableByGuid(_selectedNodeVariable);
      if (variable == null)
      {
        return;
      }

      if (_selectedSecurity != null)
      {
        IVariableValue varValue = variable.Values[_selectedSecurity];
        _changeListSupport.Add(varValue == null, node.GetColumnText(1), variable, _selectedSecurity);
      }
      else
      {
        _changeListSupport.SetDefaultValueChange(variable, node.GetColumnText(1));
      }
      
      if (columnId != (int)Columns.Value)
      {
        _changeListSupport.SetUniqueNameChange(variable, node.Text);
      }
    }
    
    /// <summary>
    /// Name edits on system-user variables are silently reverted to the current text. Other names
    /// must pass UniqueNameValidator with a limit of 50. For system-user variables, a value must
    /// match a language value ignoring case, or it is replaced by the current text. For example,
    /// with languages "en" and "de", typing "EN" is kept but "fr" reverts.
    /// </summary>
    public bool ValidateNodeChange(ITreeNodeExt2 node, int columnId, ref object newValue)
    {
      IVariableBase variable = GetSelectedVariableByGuid(_selectedNodeVariable);
      if (variable == null)
      {
        return false;
      }
      
      string langValue = newValue.ToString();

      if (columnId != (int)Columns.Value)
      {
        if (variable.IsSystemUserVariable)
        {
          newValue = node.Text;
          return true;
        }

        if (!UniqueNameValidator.IsValid(this._appConnection.Parent.Messages, langValue, 50, UniqueNameType.Variable))
        {
          return false;
        }
      }

      if (columnId == (int)Columns.Value && variable.IsSystemUserVariable)
      {
        ILanguages languages = _appConnection.CommonSubSystem.Languages;
        if (!languages.Any(language => string.Compare(language.Value, langValue, true) == 0))
        {
          newValue = node.GetColumnText(1);
        }
      }

      return true;
    }

    /// <summary>
    /// Opens a single-item static CustomDataDialog seeded with the row's text. On OK, the result
    /// goes through the same validate and NodeEdited path as an inline edit of column 1. Exceptions
    /// raised anywhere in this path are caught and ignored.
    /// </summary>
    public void ButtonSubControlClick(ITreeNodeExt2 node, int columnId)
    {
			try
			{
				using (CustomDataDialog valuesDialog = new CustomDataDialog(_appConnection))
				{
					valuesDialog.MdxEditorMaxLength = int.MaxValue;
					valuesDialog.SetStyleEditor(false);
					valuesDialog.MultipleSelection = false;

					valuesDialog.SetEditCaption(Name);
          CustomData customData = new CustomData();
          customData.ID = "";
          customData.Type = EltaNor.Controls.CustomDataType.Static;
          customData.Text = node.GetColumnText(1);

          CustomDataCollection customDatas = new CustomDataCollection();
          customDatas.Add(customData);

          valuesDialog.CustomDataCollection = customDatas;

          if (valuesDialog.ShowDialog(this._appConnection.Parent.MainWindow) == DialogResult.OK)
          {
            ICustomData localCustomData = valuesDialog.CustomDataCollection[0];
            if (localCustomData != null)
            {
              // The inherited placeholder coming back from the dialog is turned into an empty
              // string before validation.
              object newValue = (string.Compare(localCustomData.Text, EltaNor.Forms.Resources.Strings.Inherited_Variable_Value) == 0) ? string.Empty : localCustomData.Text;

              if (ValidateNodeChange(node, 1, ref newValue))
              {
                node.SetColumnText(1, newValue.ToString());

								NodeEdited(node, 1);
              }
            }
            
          }
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Pastes only onto variable rows, meaning UserData is set and is neither an entity nor a
		/// group node, and only after something has been copied. Returns true in every case.
		/// </summary>
		public bool DataPasting(ITreeNodeExt2 node, IDataObject data)
		{                    
      if (!string.IsNullOrEmpty(_valueToCopy))
      {
        if (!(node.UserData is ISecurityEntity) && node.UserData != null && !(node.UserData is AuthorizationNode))
        {
          node.SetColumnText(1, _valueToCopy);
          NodeEdited(node, 1);
        }
      }
			return true;
		}
    
    /// <summary>
    /// Copies only from variable rows, into _valueToCopy; returning null puts nothing on the
    /// clipboard.
    /// </summary>
    public IDataObject NodeCopying(ITreeNodeExt2 node)
    {
      if (!(node.UserData is ISecurityEntity) && node.UserData != null && !(node.UserData is AuthorizationNode))
      {
        _valueToCopy = node.GetColumnText(1);
      }     
      return null;
    }

    /// <summary>
    /// Runs before a value edit starts. A system-user variable whose text is not a known language
    /// is reset to DefaultValue, and the inherited placeholder is cleared so editing starts blank.
    /// Returns false only when the selected variable cannot be found.
    /// </summary>
    public bool NodeEditing(ITreeNodeExt2 node, int columnId)
    {
      if (columnId == (int)Columns.Value)
      {
        IVariableBase variable = GetSelectedVariableByGuid(_selectedNodeVariable);
        if (variable == null)
        {
          return false;
        }

        if (variable.IsSystemUserVariable)
        {
          ILanguages languages = _appConnection.CommonSubSystem.Languages;
          if (!languages.Any(language => string.Compare(language.Value, node.GetColumnText(1), true) == 0))
          {
            node.SetColumnText(1, variable.DefaultValue);
            return true;
          }
        }

        if (string.Compare(node.GetColumnText(1), EltaNor.Forms.Resources.Strings.Inherited_Variable_Value) == 0)
        {
          node.SetColumnText(1, string.Empty);
        }
      }
			return true;
		}

		/// <summary>
		/// Adding is refused, as are deleting, dropping and moving in the callbacks below, so the
		/// lists change only through this form's own methods.
		/// </summary>
		public bool NodeAdding(ITreeNodeExt2 sourceNode, out ITreeItemData itemData, out ITreeNodeExt2 parent)
		{
			itemData = null;
			parent = null;

      return false;
		}


    public void NodeDeleted(ITreeNodeExt2 node)
    {
    }

    public bool DataDropping(ITreeNodeExt2 parent, IDataObject data)
		{
			return false;
		}

    public bool NodeDeleting(ITreeNodeExt2 node, ref bool recursive)
    {
      return false;
    }

    public void NodeAdded(ITreeNodeExt2 node)
    {
    }

    public void NodeAdded(ITreeNode node)
    {
    }

    public void NodeDropped(ITreeNodeExt2 node)
		{
		}

    public bool NodeDropping(ITreeNodeExt2 parent, IDataObject nodeData)
		{
      return false;
		}

    public void NodeMoved(ITreeNodeExt2 node)
		{
		}

    public bool NodeMoving(ITreeNodeExt2 node, ITreeNodeExt2 target)
		{
      return false;
		}
		
    public void ColumnSized(int columnId)
		{
		}

    public void ColumnSizing(int columnId, out bool allowSize)
		{
		  allowSize = true;
		}

		public void ColumnSorted(int columnId, SortOrder sortOrder)
		{
		}

    /// <summary>
    /// Header clicks cannot sort; sorting is left to the documents' automatic mode.
    /// </summary>
    public void ColumnSorting(int columnId, out bool allowSort)
		{
		  allowSort = false;
		}

		public void BranchClosed(ITreeNode node)
		{
		}

		public void BranchClosing(ITreeNode node)
		{
		}

		public void BranchOpened(ITreeNode node)
		{
		}


		/// <summary>
		/// The trees are filled directly, so no dynamic rows are requested.
		/// </summary>
		public int NeedDynamicCount(ITreeNode node)
		{
			return 0;
		}

		public void NeedDynamicData(ITreeNode node, int startIndex, int count, SortOrder sortOrder)
		{
		}

		public string NeedTooltip(ITreeNode node)
    {
			return null;
		}

		public void NodeCheckStateChanged(ITreeNode node)
		{
		}

		public void NodeDragged(ITreeNodeCollection nodes)
		{
		}

		public IDataObject NodeDragging(ITreeNodeCollection nodes)
		{
			return null;
		}
    
		public IListBaseDocument Sender
    {
      set {}
    }

    public void TextChanged(string newText)
    {
    }

    /// <summary>
    /// Returning false rejects every change reported through this callback.
    /// </summary>
    public bool TextChanging(ref string newText)
    {
      return false;
    }
    #endregion

    #region IComparer Members

    /// <summary>
    /// Nodes with null UserData, which is only the default node, are handled before the shared
    /// comparer. For example, Compare(default, group) returns 1 and Compare(group, default) returns
    /// 0. Every other pair goes to LVHelper.AuthorizationComparer.
    /// </summary>
    public int Compare(object x, object y)
    {
      ITreeNode node = x as ITreeNode;
      if (node != null)
      {
        if (node.UserData == null)
        {
          return 1;
        }
      }

      ITreeNode otherNode = y as ITreeNode;
      if (otherNode != null)
      {
        if (otherNode.UserData == null)
        {
          return 0;
        }
      }
      return LVHelper.AuthorizationComparer.Compare(x, y);
    }

    #endregion

    #region Windows Form Designer generated code

    /// <summary>
    /// The designer gives btnOK a DialogResult of Cancel, but BtnOkClick sets OK before closing.
    /// </summary>
    private void InitializeComponent()
    {
      ComponentResourceManager resources = new ComponentResourceManager(typeof(ManageValuesForUsersForm));
      this.ldVariables = new ListDocTree();
      this.listDocContext = new ListDocTree();
      this.buttonClose = new Button();
      this.split = new SplitContainer();
      this.lbUsersRoles = new Label();
      this.listViewContext = new ListViewTree();
      this.lbVAriables = new Label();
      this.lvVariables = new ListViewTree();
      this.buttonHelp = new Button();
      this.panel1 = new Panel();
      this.btnOK = new Button();
      ((ISupportInitialize)(this.split)).BeginInit();
      this.split.Panel1.SuspendLayout();
      this.split.Panel2.SuspendLayout();
      this.split.SuspendLayout();
      this.panel1.SuspendLayout();
      this.SuspendLayout();
      // 
      // ldVariables
      // 
      this.ldVariables.AllowColumnEdit = true;
      this.ldVariables.AllowNodeDraggingOut = false;
      this.ldVariables.AllowSubControls = true;
      this.ldVariables.DataBufferSize = -1;
      this.ldVariables.NodeEditMode = EditMode.TextEditOnly | EditMode.SubControlEditOnly;
      this.ldVariables.ShowChildrensOfInvisibleNode = false;
      this.ldVariables.SortingComparer = null;
      this.ldVariables.SortingMode = SortMode.Automatic;
      this.ldVariables.SortingOrder = SortOrder.Ascending;
      // 
      // listDocContext
      // 
      this.listDocContext.AllowColumnEdit = true;
      this.listDocContext.AllowNodeDraggingOut = false;
      this.listDocContext.AllowSubControls = true;
      this.listDocContext.DataBufferSize = -1;
      this.listDocContext.NodeEditMode = EditMode.TextEditOnly | EditMode.SubControlEditOnly;
      this.listDocContext.ShowChildrensOfInvisibleNode = false;
      this.listDocContext.SortingComparer = null;
      this.listDocContext.SortingMode = SortMode.Automatic;
      this.listDocContext.SortingOrder = SortOrder.Ascending;
      // 
      // buttonClose
      // 
      resources.ApplyResources(this.buttonClose, "buttonClose");
      this.buttonClose.DialogResult = DialogResult.Cancel;
      this.buttonClose.Name = "buttonClose";
      this.buttonClose.UseVisualStyleBackColor = true;
      this.buttonClose.Click += new EventHandler(this.ButtonCloseClick);
      // 
      // split
      // 
      resources.ApplyResources(this.split, "split");
      this.split.Name = "split";
      // 
      // split.Panel1
      // 
      this.split.Panel1.Controls.Add(this.lbUsersRoles);
      this.split.Panel1.Controls.Add(this.listViewContext);
      // 
      // split.Panel2
      // 
      this.split.Panel2.Controls.Add(this.lbVAriables);
      this.split.Panel2.Controls.Add(this.lvVariables);
      // 
      // lbUsersRoles
      // 
      resources.ApplyResources(this.lbUsersRoles, "lbUsersRoles");
      this.lbUsersRoles.Name = "lbUsersRoles";
      // 
      // listViewContext
      // 
      resources.ApplyResources(this.listViewContext, "listViewContext");
      this.listViewContext.Caption = false;
      this.listViewContext.FitLastColumn = true;
      this.listViewContext.Header = true;
      this.listViewContext.HelpIcons = false;
      this.listViewContext.MinimumSize = new Size(146, 288);
      this.listViewContext.Name = "listViewContext";
      this.listViewContext.SelectParentOnCollapse = false;
      // 
      // lbVAriables
      // 
      resources.ApplyResources(this.lbVAriables, "lbVAriables");
      this.lbVAriables.Name = "lbVAriables";
      // 
      // lvVariables
      // 
      resources.ApplyResources(this.lvVariables, "lvVariables");
      this.lvVariables.Caption = false;
      this.lvVariables.FitLastColumn = true;
      this.lvVariables.Header = true;
      this.lvVariables.HelpIcons = false;
      this.lvVariables.Name = "lvVariables";
      this.lvVariables.SelectParentOnCollapse = false;
      // 
      // buttonHelp
      // 
      resources.ApplyResources(this.buttonHelp, "buttonHelp");
      this.buttonHelp.Name = "buttonHelp";
      this.buttonHelp.UseVisualStyleBackColor = true;
      this.buttonHelp.Click += new EventHandler(this.ButtonHelpClick);
      // 
      // panel1
      // 
      this.panel1.Controls.Add(this.btnOK);
      this.panel1.Controls.Add(this.buttonHelp);
      this.panel1.Controls.Add(this.buttonClose);
      resources.ApplyResources(this.panel1, "panel1");
      this.panel1.Name = "panel1";
      // 
      // btnOK
      // 
      resources.ApplyResources(this.btnOK, "btnOK");
      this.btnOK.DialogResult = DialogResult.Cancel;
      this.btnOK.Name = "btnOK";
      this.btnOK.UseVisualStyleBackColor = true;
      this.btnOK.Click += new EventHandler(this.BtnOkClick);
      // 
      // ManageValuesForUsersForm
      // 
      this.AcceptButton = this.btnOK;
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = AutoScaleMode.Font;
      this.CancelButton = this.buttonClose;
      this.Controls.Add(this.split);
      this.Controls.Add(this.panel1);
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "ManageValuesForUsersForm";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.FormClosing += new FormClosingEventHandler(this.ManageAllVarValFormFormClosing);
      this.Shown += new EventHandler(this.OnFormShown);
      this.split.Panel1.ResumeLayout(false);
      this.split.Panel1.PerformLayout();
      this.split.Panel2.ResumeLayout(false);
      this.split.Panel2.PerformLayout();
      ((ISupportInitialize)(this.split)).EndInit();
      this.split.ResumeLayout(false);
      this.panel1.ResumeLayout(false);
      this.ResumeLayout(false);
    }

    #endregion
  }
}
