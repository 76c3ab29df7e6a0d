using System;
using System.Collections;
using System.Linq;
using System.Windows.Forms;
using System.Collections.Generic;

using AlnoLix.Tree;
using QuateTo.Resources;

using AlnoLix.Resource;
using AlnoLix.Tools;

namespace AlnoLix.Controls
{
    /// <summary>
    /// Contains all provider objects
    /// </summary>
    public partial class ctlSsoObjectFilter2 : UserControl
    {
        #region Events
        /// <summary>
        /// Raised when the user clicks the Search button
        /// </summary>
        public event delegSearchSsoObjectFilter Search;

        /// <summary>
        /// Raised after the user has searched
        /// </summary>
        public event delegSaveSsoObjectFilter Save;

        /// <summary>
        /// Raised because we are sure that the Enter key will
        /// generate a dialog click on search
        /// </summary>
        public event delegEnterKeyReserved EnterKeyReserved;

        /// <summary>
        /// Raised because we are sure that the Enter key will
        /// not generate a dialog click on search
        /// </summary>
        public event delegEnterKeyReleased EnterKeyReleased;
        #endregion

        #region Constants

        /// <summary>
        /// Default width of the complete control
        /// </summary>
        public const int Const_DefaultWidth = 274;
        #endregion

        #region Constructors

        /// <summary>
        /// Initial constructor for when used without any permission initialization.
        /// </summary>
        /// <param name="ssoFilter"></param>
        /// <param name="allProviders"></param>
        public ctlSsoObjectFilter2(SsoFilter2 ssoFilter, IEnumerable<SsoProviderWrapper> allProviders)
        {
            InitializeComponent();

            // The filter object is shared with the caller. SaveData writes the UI state into it.
            m_refSsoFilter = ssoFilter;
            m_arySsoProviders = allProviders;
            m_aryPermissions = new ArrayList();
            m_ShowPermissions = false;
            m_withSelectPermission = true;
            // While this flag is set, HandleCheckBoxItemChanged and the TextChanged handler return
            // at once. Without it, every SetItemChecked in LoadControls would start a search and a
            // save before construction has finished.
            m_blnControlIsInitializing = true;
                        
            // Default type initialize
            InitializeControls();
            Localize();
            LoadControls();
            SetControlsState();

            // Only the first constructor sets m_ShowPermissions to false. The others keep the
            // field's default of true, so this block has no effect for them.
            if (!m_ShowPermissions)
            {
                lblPermissions.Visible = m_ShowPermissions;
                clstPermissions.Visible = m_ShowPermissions;
            }
            m_blnControlIsInitializing = false;
        }

        /// <summary>
        /// Constructor with permissions for when filter is used in SsoPanel
        /// </summary>
        /// <param name="ssoFilter"></param>
        /// <param name="allProviders"></param>
        /// <param name="allPermissions"></param>
        public ctlSsoObjectFilter2(SsoFilter2 ssoFilter, IEnumerable<SsoProviderWrapper> allProviders, ArrayList allPermissions)
        {
            InitializeComponent();

            m_refSsoFilter = ssoFilter;
            m_arySsoProviders = allProviders;
            m_aryPermissions = allPermissions;
            m_withSelectPermission = true;
            m_blnControlIsInitializing = true;

            // Default type initialize
            InitializeControls();
            Localize();
            LoadControls();
            SetControlsState();

            if (!m_ShowPermissions)
            {
                lblPermissions.Visible = m_ShowPermissions;
                clstPermissions.Visible = m_ShowPermissions;
            }
            m_blnControlIsInitializing = false;
        }

        /// <summary>
        /// Constructor with Culture parameter for when filter is used in SsoPanel or SSOManagment
        /// </summary>
        /// <param name="ssoFilter"></param>
        /// <param name="allProviders"></param>
        /// <param name="allPermissions"></param>
        public ctlSsoObjectFilter2(SsoFilter2 ssoFilter, IEnumerable<SsoProviderWrapper> allProviders, ArrayList allPermissions, string culture, bool bFromSSOManagment)
        {
            InitializeComponent();
            m_refSsoFilter = ssoFilter;
            m_arySsoProviders = allProviders;
            m_aryPermissions = allPermissions;
            // The culture has to be set before InitializeControls, because the permissions are
            // sorted and displayed by their name in this culture.
            m_Culture = culture;
            m_FromSSOManagment = bFromSSOManagment;
            // Permission selection is offered only outside SSO management. InitializeControls
            // reads this flag, so it must be set first.
            m_withSelectPermission = !m_FromSSOManagment;
            m_blnControlIsInitializing = true;

            // Default type initialize
            InitializeControls();
            Localize();
            LoadControls();
            SetControlsState();

            if (!m_ShowPermissions)
            {
                lblPermissions.Visible = m_ShowPermissions;
                clstPermissions.Visible = m_ShowPermissions;
            }
            m_blnControlIsInitializing = false;
        }
        #endregion

        /// <summary>
        /// This function initializes all the control's setup data before
        /// the tool window it is contained in is displayed.
        /// </summary>
        private void InitializeControls()
        {
            //Type of insertion options (Static)
            clstobjectTyp.Items.Clear();
            clstobjectTyp.Items.Add(StringResource.Singleton.GetStringWithReplace("SsoFilter_User").Replace("&", m_AccessKeyReplaceChar), true);
            clstobjectTyp.Items.Add(StringResource.Singleton.GetStringWithReplace("SsoFilter_Group").Replace("&", m_AccessKeyReplaceChar), true);

            //Default type options (Static)
            clstDefaultTyps.Items.Clear();
            clstDefaultTyps.Items.Add(StringResource.Singleton.GetStringWithReplace("SsoFilter_InitialObject").Replace("&", m_AccessKeyReplaceChar), true);
            clstDefaultTyps.Items.Add(StringResource.Singleton.GetStringWithReplace("SsoFilter_CustomObject").Replace("&", m_AccessKeyReplaceChar), true);
            // The System item exists at index 2 only when shown. LoadControls and DoClear guard
            // index 2 the same way, and GetDefaultTypeState reports System as false while it is
            // hidden.
            if (m_ShowSystemUserFilter)
                clstDefaultTyps.Items.Add(StringResource.Singleton.GetStringWithReplace("SsoFilter_SystemObject").Replace("&", m_AccessKeyReplaceChar), true);

            //Initialize sso providers (Dynamic)
            clstProviders.Items.Clear();
            foreach (SsoProviderWrapper oProvider in m_arySsoProviders)
            {
                clstProviders.Items.Add(new CheckedListItemObject(oProvider), false);
            }

            //Initialize permissions (Dynamic)
            clstPermissions.Items.Clear();
            //Add no permission
            clstPermissions.Items.Add(new CheckedListItemPermissionObject(null, null), true);

            //Sort the permissions
            SortedList<string, Permission> oSortedList = new SortedList<string, Permission>();
            foreach (Permission oPermission in m_aryPermissions)
            {
                // Keys are the culture-specific names, so the items come out alphabetical. Two
                // permissions with the same name in that culture make SortedList.Add throw
                // ArgumentException.
                oSortedList.Add(oPermission.NameByCulture(m_Culture), oPermission);
            }

            for (int i = 0; i < oSortedList.Values.Count; i++)
            {
                clstPermissions.Items.Add(new CheckedListItemPermissionObject(oSortedList.Values[i], m_Culture), true);
            }

            if (FromSSOManagment)
            {
                // Initialize UserStatus
                clstUserStatus.Items.Add(new CheckedListItemUserStatus("Msg_UserStatus_Active"), true);
                clstUserStatus.Items.Add(new CheckedListItemUserStatus("Msg_UserStatus_Disabled"), true);
            }
            else
            {
                lblUserStatus.Visible = false;
                clstUserStatus.Visible = false;

                // Moves everything below the hidden status block up by that block's height.
                // Example: with lblUserStatus.Top = 100 and lblProviderTypes.Top = 160, every
                // following control moves up by 60.
                int iOffset = lblProviderTypes.Top - lblUserStatus.Top;
                lblProviderTypes.Top = lblProviderTypes.Top - iOffset;
                clstProviders.Top = clstProviders.Top - iOffset;

                lblDefaultType.Top = lblDefaultType.Top - iOffset;
                clstDefaultTyps.Top = clstDefaultTyps.Top - iOffset;

                lblPermissions.Top = lblPermissions.Top - iOffset;
                clstPermissions.Top = clstPermissions.Top - iOffset;

                btnSearch.Top = btnSearch.Top - iOffset;
                btnShowAll.Top = btnShowAll.Top - iOffset;

            }

            if (!m_withSelectPermission)
            {
                lblPermissions.Visible = false;
                clstPermissions.Visible = false;

                // Both labels were already shifted by the same offset, so their difference is
                // unchanged. The buttons rise by the distance from the default-type label to the
                // permissions label.
                int iOffsetPermissions = lblPermissions.Top - lblDefaultType.Top;
                btnSearch.Top = btnSearch.Top - iOffsetPermissions;
                btnShowAll.Top = btnShowAll.Top - iOffsetPermissions;
            }

            scrollBar.SmallChange = 10;
            scrollBar.Minimum = 0;
            // This is only the starting value. The Resize handler later sets Maximum to the panel
            // height.
            scrollBar.Maximum = this.ClientSize.Height;

            // Reset stays disabled until SetControlsState finds a criterion that differs from its
            // default.
            btnShowAll.Enabled = false;            
        }

        /// <summary>
        /// Returns the index of the item from a check list box given its value
        /// Returns -1 if the item was not found in the list box
        /// </summary>
        /// <param name="oListBox"></param>
        /// <param name="oItem"></param>
        /// <returns></returns>
        private int ListItemIndex(CheckedListBox oListBox, object oItem)
        {
            int iIndex = -1;

            // Items are compared with Equals, which for the item classes here means the same
            // instance.
            if (oListBox.Items.Contains(oItem))
                iIndex = oListBox.Items.IndexOf(oItem);

            return iIndex;
        }

        /// <summary>
        /// This function loads the control with the data from the filter
        /// that was passed in the constructor call
        /// </summary>
        private void LoadControls()
        {
            //Filter by name
            txtNameFilter.Text = m_refSsoFilter.NameFormat;
            //Filter by type
            clstobjectTyp.SetItemChecked(0, m_refSsoFilter.MatchUser);
            // Index 0 is User and index 1 is Group, in the order InitializeControls adds them.
            // GetObjectTypeState indexes cbTypeState by the enum's integer value, so this order
            // has to keep matching it.
            clstobjectTyp.SetItemChecked(1, m_refSsoFilter.MatchGroup);
            //Filter by default
            clstDefaultTyps.SetItemChecked(0, m_refSsoFilter.MatchInitial);
            clstDefaultTyps.SetItemChecked(1, m_refSsoFilter.MatchCustom);
            if (m_ShowSystemUserFilter)
                clstDefaultTyps.SetItemChecked(2, m_refSsoFilter.MatchSystem);

            if (m_refSsoFilter.UserStatusInitialized)
            {
                string[] aryUserStatus = m_refSsoFilter.UserStatus;
                // clstUserStatus is Sorted, so item order follows the display text, not insertion
                // order. Matching is done by StringId for that reason. Outside SSO management the
                // list is empty and nothing here runs.
                for (int idx = 0; idx < clstUserStatus.Items.Count; idx++)
                {
                    // Check item
                    clstUserStatus.SetItemChecked(idx, false);
                    string sUserStatus = (clstUserStatus.Items[idx] as CheckedListItemUserStatus).StringId;
                    for (int i = 0; i < aryUserStatus.Length; i++)
                    {
                        if (aryUserStatus[i] == sUserStatus)
                        {
                            clstUserStatus.SetItemChecked(idx, true);
                            break;
                        }
                    }
                }

                // An id that matches no list item, or a duplicated id, makes the counts differ,
                // and then every status is checked. Example: {"Msg_UserStatus_Active", "X"} checks
                // one item against a length of 2, so both items end up checked.
                if (clstUserStatus.CheckedItems.Count != aryUserStatus.Length)
                {
                    for (int i = 0; i < clstUserStatus.Items.Count; i++)
                    {
                        clstUserStatus.SetItemChecked(i, true);
                    }
                }
            }

            int iItem;
            // Providers are only ever checked here. They start unchecked in InitializeControls, so
            // a provider missing from the filter stays unchecked. Matching is by ID because
            // clstProviders is Sorted and its indices do not follow m_arySsoProviders.
            foreach(SsoProviderWrapper oProvider in m_refSsoFilter.Providers)
            {
                for (iItem = 0; iItem < clstProviders.Items.Count; iItem++)
                {
                    if (oProvider.ID == (clstProviders.Items[iItem] as CheckedListItemObject).ProviderID)
                    {
                        clstProviders.SetItemChecked(iItem, true);
                        break;
                    }
                }
            }
            // The caches must be filled before SaveData, because every Get...State and
            // GetChecked... helper reads the caches, not the controls. The ItemCheck handler
            // skipped them during initialization.
            SaveTmpCheckStates();
            // Writes the normalized UI state back to the filter. For example, provider IDs with no
            // matching list item are dropped from it.
            SaveData();
        }

        /// <summary>
        /// This function sets the control state depending
        /// on the type of filter criteria selected
        /// </summary>
        private void SetControlsState()
        {
            try
            {
                // Each check returns early with Reset enabled, and the finally block still
                // restores the client state. Defaults are: name "*", both object types, every
                // status, provider and permission checked, Initial and Custom checked, System
                // unchecked.
                DWFormsUtilities.SetClientBusy();
                // Name filter is not the wildcard
                if (txtNameFilter.Text.Trim() != "*")
                {
                    btnShowAll.Enabled = true;
                    return;
                }

                // Object Type
                if (!GetObjectTypeState(FilterObjectType.User) || !GetObjectTypeState(FilterObjectType.Group))
                {
                    btnShowAll.Enabled = true;
                    return;
                }

                // UserStatus
                if (cbUserStatusState.Count(t => t == true) < clstUserStatus.Items.Count)
                {
                    btnShowAll.Enabled = true;
                    return;
                }

                // Authentication Providers
                if (cbProvidersState.Count(t => t == true) < clstProviders.Items.Count)
                {
                    btnShowAll.Enabled = true;
                    return;
                }

                // Permissions
                if (cbPermissionsState.Count(t => t == true) < clstPermissions.Items.Count)
                {
                    btnShowAll.Enabled = true;
                    return;
                }

                // Default Type Initial Object
                if (!GetDefaultTypeState(FilterDefaultType.Custom) || GetDefaultTypeState(FilterDefaultType.System) || !GetDefaultTypeState(FilterDefaultType.Initial))
                {
                    btnShowAll.Enabled = true;
                    return;
                }

                btnShowAll.Enabled = false;
            }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }
        }

        /// <summary>
        /// Localize static GUI components
        /// </summary>
        private void Localize()
        {
            lblDescription.Text = StringResource.Singleton.GetStringWithReplace("SsoFilter_Header").Replace("&", m_AccessKeyReplaceChar);
            lblWhereNameIsLike.Text = StringResource.Singleton.GetStringWithReplace("SsoFilter_NameCriteria").Replace("&", m_AccessKeyReplaceChar);
            lblObjectType.Text = StringResource.Singleton.GetStringWithReplace("SsoFilter_ObjectType").Replace("&", m_AccessKeyReplaceChar);
            lblUserStatus.Text = StringResource.Singleton.GetString("Sso_ColumnHeader_UserStatus").Replace("&", m_AccessKeyReplaceChar);
            lblProviderTypes.Text = StringResource.Singleton.GetStringWithReplace("SsoFilter_SsoProviders").Replace("&", m_AccessKeyReplaceChar);
            btnSearch.Text = StringResource.Singleton.GetStringWithReplace("SsoFilter_Search").Replace("&", m_AccessKeyReplaceChar);
            btnShowAll.Text = StringResource.Singleton.GetStringWithReplace("SsoFilter_Reset").Replace("&", m_AccessKeyReplaceChar);
            lblDefaultType.Text = StringResource.Singleton.GetString("SsoFilter_TypeOfInsertion").Replace("&", m_AccessKeyReplaceChar);
            lblPermissions.Text = StringResource.Singleton.GetString("SsoFilter_Permissions").Replace("&", m_AccessKeyReplaceChar);
            mnuSelectAll.Text = StringResource.Singleton.GetString("SsoFilter_SelectAll").Replace("&", m_AccessKeyReplaceChar);
            mnuDeselectAll.Text = StringResource.Singleton.GetString("SsoFilter_DeselectAll").Replace("&", m_AccessKeyReplaceChar);
        }

        /// <summary>
        /// This function validates the control check boxes 
        /// </summary>
        private Boolean ValidateForm()
        {
            return true;
        }

        /// <summary>
        /// Saving tem check state from a check list box in an array of bool list
        /// </summary>
        /// <param name="chlbControl"></param>
        /// <param name="chlbState"></param>
        private void SaveTmpCheckState(CheckedListBox chlbControl, List<bool> chlbState)
        {
            chlbState.Clear();
            for (int i = 0; i < chlbControl.Items.Count; i++)
            {
                chlbState.Add(chlbControl.GetItemChecked(i));
            }
        }

        /// <summary>
        /// Saves the temporary check state of the items
        /// </summary>
        private void SaveTmpCheckStates()
        {
            SaveTmpCheckState(clstobjectTyp, cbTypeState);
            SaveTmpCheckState(clstUserStatus, cbUserStatusState);
            SaveTmpCheckState(clstProviders, cbProvidersState);
            SaveTmpCheckState(clstDefaultTyps, cbDefaultState);
            SaveTmpCheckState(clstPermissions, cbPermissionsState);
        }

        /// <summary>
        /// This function handles a checked list box item state changed
        /// by saving the checked item data and setting control state accordingly
        /// Also the data is accessible by using the public data members
        /// </summary>
        /// <param name="chlbControl"></param>
        /// <param name="chlbState"></param>
        /// <param name="e"></param>
        private void HandleCheckBoxItemChanged(CheckedListBox chlbControl, List<bool> chlbState, ItemCheckEventArgs e)
        {
            if (m_blnControlIsInitializing) return;

            try
            {
                // ItemCheck fires before the CheckedListBox commits the new state, so
                // GetItemChecked would still return the old value here. The cache therefore takes
                // e.NewValue, and DoSearch reads the cache rather than the control.
                chlbState[e.Index] = (e.NewValue == CheckState.Checked);
            }
            catch
            {
                // Used if the current item temporary data is not initialized correctly
                SaveTmpCheckState(chlbControl, chlbState);
                chlbState[e.Index] = (e.NewValue == CheckState.Checked);
            }

            // DoSearch calls SaveData, so the shared filter already holds the change when Search
            // is raised. Save is raised only after the search, and the Reset button is updated
            // last.
            DoSearch();
            DoSave();
            SetControlsState();
        }

        /// <summary>
        /// Save all filter data to the SsoFilter class
        /// </summary>
        private void SaveData()
        {
            if (FromSSOManagment)
            {
                m_refSsoFilter.Initialize(txtNameFilter.Text.Trim(),
                                            GetObjectTypeState(FilterObjectType.User),
                                            GetObjectTypeState(FilterObjectType.Group),
                                            GetUserStatus(),
                                            GetCheckedProviders(),
                                            GetDefaultTypeState(FilterDefaultType.System),
                                            GetDefaultTypeState(FilterDefaultType.Initial),
                                            GetDefaultTypeState(FilterDefaultType.Custom));
            }
            else
            {
                m_refSsoFilter.Initialize(txtNameFilter.Text.Trim(),
                                            GetObjectTypeState(FilterObjectType.User),
                                            GetObjectTypeState(FilterObjectType.Group),
                                            GetCheckedProviders(),
                                            GetDefaultTypeState(FilterDefaultType.System),
                                            GetDefaultTypeState(FilterDefaultType.Initial),
                                            GetDefaultTypeState(FilterDefaultType.Custom));             
            }   
        }

        /// <summary>
        /// Request a filtered search to be done
        /// </summary>
        private void DoSearch()
        {
            try
            {
                DWFormsUtilities.SetClientBusy();
                SaveData();
                if (Search != null)
                {
                    Search(this, new EventArgs());
                }
            }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }
        }

        /// <summary>
        /// get all selected providers
        /// </summary>
        private SsoProviderWrapper[] GetCheckedProviders()
        {
            List<SsoProviderWrapper> cbProviderList = new List<SsoProviderWrapper>();
            // Bounded by the cache, not the list, and indices match because the cache is built in
            // item order.
            for (int i = 0; i < cbProvidersState.Count; i++)
            {
                CheckedListItemObject oProvider = clstProviders.Items[i] as CheckedListItemObject;
                if (oProvider != null && cbProvidersState[i])
                    cbProviderList.Add(oProvider.Provider);
            }

            return cbProviderList.ToArray();
        }

        /// <summary>
        /// get all selected permissions
        /// </summary>
        public List<Permission> GetCheckedPermissions()
        {
            List<Permission> cbPermissionList = new List<Permission>();
            for (int i = 0; i < cbPermissionsState.Count; i++)
            {
                // The "no permission" item contributes a null entry when it is checked.
                CheckedListItemPermissionObject oPermission = clstPermissions.Items[i] as CheckedListItemPermissionObject;
                if (oPermission != null && cbPermissionsState[i])
                    cbPermissionList.Add(oPermission.Permission);
            }

            return cbPermissionList;
        }

        /// <summary>
        /// get if there is any no permission checked.
        /// </summary>
        /// <returns></returns>
        public bool IsNoPermissionChecked()
        {
            bool isNoPermission = false;
            for (int i = 0; i < clstPermissions.Items.Count; i++)
            {
                CheckedListItemPermissionObject oPermission = clstPermissions.Items[i] as CheckedListItemPermissionObject;
                if (oPermission != null && cbPermissionsState[i])
                {
                    // True as soon as the checked item with a null Permission is found, which is
                    // the entry added first in InitializeControls.
                    isNoPermission = oPermission.Permission == null;
                    if (isNoPermission)
                        break;
                }
            }
            return isNoPermission;
        }

        /// <summary>
        /// Returns the current check state of the specified filter type
        /// </summary>
        /// <param name="eFilterObjectType"></param>
        /// <returns></returns>
        private bool GetObjectTypeState(FilterObjectType eFilterObjectType)
        {
            try
            {
                // An index outside the cache, for example before the cache is filled, reads as
                // unchecked instead of throwing.
                return cbTypeState[(int)eFilterObjectType];
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the current check state of the specified filter type
        /// </summary>
        /// <param name="eFilterDefaultType"></param>
        /// <returns></returns>
        private bool GetDefaultTypeState(FilterDefaultType eFilterDefaultType)
        {
            // A hidden System item is reported unchecked whatever the cache holds.
            if (eFilterDefaultType == FilterDefaultType.System && !m_ShowSystemUserFilter)
                return false;

            try
            {
                return cbDefaultState[(int)eFilterDefaultType];
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Returns true if all providers are checked and false otherwise
        /// </summary>
        /// <returns></returns>
        private bool GetAllProvidersSelected()
        {
            foreach (bool b in cbProvidersState)
                if (!b) return false;

            return true;
        }

        /// <summary>
        /// Returns true if all permissions are checked and false otherwise
        /// </summary>
        /// <returns></returns>
        private bool GetAllPermissionsSelected()
        {
            foreach (bool b in cbPermissionsState)
                if (!b) return false;

            return true;
        }

        private ArrayList GetUserStatus()
        {
            ArrayList arrUserStatus = new ArrayList();

            // Returns resource ids, not display text. The list is empty outside SSO management.
            for (int i = 0; i < cbUserStatusState.Count; i++)
            {
                CheckedListItemUserStatus oUserStatus = clstUserStatus.Items[i] as CheckedListItemUserStatus;
                if (oUserStatus != null && cbUserStatusState[i])
                    arrUserStatus.Add(oUserStatus.StringId);
            }
            return arrUserStatus;
        }

        private bool GetDefaultUserStatus()
        {
            // An empty status list counts as all checked (0 == 0), which is always the case
            // outside SSO management.
            int iCheckCount = cbUserStatusState.Count(t => t == true);
            if (iCheckCount == clstUserStatus.Items.Count)
                return true;
            return false;
        }

        /// <summary>
        /// Request the settings to be saved
        /// </summary>
        private void DoSave()
        {
            try
            {
                DWFormsUtilities.SetClientBusy();
                if (Save != null)
                {
                    Save(this, new EventArgs());
                }
            }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }
        }

        /// <summary>
        /// Clears the client UI settings
        /// </summary>
        private void DoClear()
        {
            // Restores the defaults that SetControlsState compares against. Each item whose state
            // actually changes raises ItemCheck and goes through HandleCheckBoxItemChanged.
            txtNameFilter.Text = "*";
            clstobjectTyp.SetItemChecked(0, true);
            clstobjectTyp.SetItemChecked(1, true);
            clstDefaultTyps.SetItemChecked(0, true);
            clstDefaultTyps.SetItemChecked(1, true);
            if (m_ShowSystemUserFilter)
                clstDefaultTyps.SetItemChecked(2, false);
            for (int i = 0; i < clstUserStatus.Items.Count; i++)
            {
                clstUserStatus.SetItemChecked(i, true);
            }

            for (int i = 0; i < clstProviders.Items.Count; i++)
            {
                clstProviders.SetItemChecked(i, true);
            }

            for (int i = 0; i < clstPermissions.Items.Count; i++)
            {
                clstPermissions.SetItemChecked(i, true);
            }

            // Re-reads every list so the caches match the reset state.
            SaveTmpCheckStates();
        }

        /// <summary>
        /// Run the search with the current filter values.
        /// </summary>
        public void RunSearch()
        {
            // DoSearch saves the filter again before raising Search.
            SaveData();
            DoSearch();
            DoSave();
        }

        /// <summary>
        /// Changes the state of the search button
        /// </summary>
        public void SearchStart()
        {
            // Reset stays disabled while a search runs. SearchEnd recomputes it through
            // SetControlsState.
            btnSearch.Text = StringResource.Singleton.GetStringWithReplace("Cap_Stop");
            btnShowAll.Enabled = false;
        }

        /// <summary>
        /// Changes the state of the search button
        /// </summary>
        public void SearchEnd()
        {
            btnSearch.Text = StringResource.Singleton.GetStringWithReplace("Cap_Search");
            SetControlsState();
        }

        /// <summary>
        /// Moves the contained controls to the bottom of the scrollable form
        /// </summary>
        /// <param name="scrollValue"></param>
        private void MoveDown(int scrollValue)
        {
            // The panel's Top is never above 0. Example: Top = -30 and step 50 would give 20, so
            // Top becomes 0.
            if ((pnlContainer.Top + scrollValue) > 0)
                pnlContainer.Top = 0;
            else
                pnlContainer.Top = pnlContainer.Top + scrollValue;

        }

        /// <summary>
        /// Moves the contained controls to the top of the scrollable form
        /// </summary>
        /// <param name="scrollValue"></param>
        private void MoveUp(int scrollValue)
        {
            // The lowest allowed Top is minus the height hidden below the view. Example: panel
            // height 600, view height 400, limit -200. With Top = -150 and step 100 the result is
            // clamped to -200.
            if (-(pnlContainer.Top - scrollValue) > (pnlContainer.ClientSize.Height - this.ClientSize.Height))
                pnlContainer.Top = -(pnlContainer.ClientSize.Height - this.ClientSize.Height);
            else
                pnlContainer.Top = pnlContainer.Top - scrollValue;
        }

        #region Properties

        /// <summary>
        /// Starts at the default width. The value is only stored here, nothing in this class reads
        /// it.
        /// </summary>
        private int m_intLastWidth = Const_DefaultWidth;
        public int LastWidth
        {
            get { return m_intLastWidth; }
            set { m_intLastWidth = value; }
        }

        /// <summary>
        /// Returns true if all the filtering conditions are set to select all records
        /// Useful to know when all data is retrieved and a new filter must be created
        /// </summary>
        /// <value>all select flag</value>
        public bool MatchAll
        {
            // True only when every criterion selects all records, and that includes System being
            // checked. Because GetDefaultTypeState reports System as false while it is hidden,
            // this is false whenever ShowSystemUserFilter is off.
            get
            {
                //Name must be *
                if (txtNameFilter.Text.Trim() != "*") return false;
                if (!GetObjectTypeState(FilterObjectType.User) || !GetObjectTypeState(FilterObjectType.Group)) return false;
                if (!GetDefaultUserStatus()) return false;
                if (!GetDefaultTypeState(FilterDefaultType.System) || !GetDefaultTypeState(FilterDefaultType.Initial) || !GetDefaultTypeState(FilterDefaultType.Custom)) return false;
                if (!GetDefaultUserStatus()) return false;
                if (!GetAllProvidersSelected())
                    return false;
                if (!GetAllPermissionsSelected())
                    return false;
                return true;
            }
        }

        public Button SearchButton
        {
            get { return this.btnSearch; }
        }

        public Button ResetButton
        {
            get { return this.btnShowAll; }
        }

        /// <summary>
        /// Is visible in side tool bar
        /// </summary>
        private bool m_blnIsVisible = false;
        public bool IsVisible
        {
            get { return m_blnIsVisible; }
            set { m_blnIsVisible = value; }
        }

        public bool FromSSOManagment
        {
            get { return m_FromSSOManagment; }
            set { m_FromSSOManagment = value; }
        }

        public bool ShowSystemUserFilter
        {
            get { return m_ShowSystemUserFilter; }
            set
            {
                if (!value)
                {
                    // Items here are plain strings, so Contains and Remove match by equal text. An
                    // item added here starts unchecked, and the cache is refreshed afterwards so
                    // index 2 exists in it.
                    if (clstDefaultTyps.Items.Contains(StringResource.Singleton.GetStringWithReplace("SsoFilter_SystemObject").Replace("&", m_AccessKeyReplaceChar)))
                        clstDefaultTyps.Items.Remove(StringResource.Singleton.GetStringWithReplace("SsoFilter_SystemObject").Replace("&", m_AccessKeyReplaceChar));
                }
                else
                {
                    if (!clstDefaultTyps.Items.Contains(StringResource.Singleton.GetStringWithReplace("SsoFilter_SystemObject").Replace("&", m_AccessKeyReplaceChar)))
                        clstDefaultTyps.Items.Add(StringResource.Singleton.GetStringWithReplace("SsoFilter_SystemObject").Replace("&", m_AccessKeyReplaceChar));
                }

                m_ShowSystemUserFilter = value;
                SaveTmpCheckState(clstDefaultTyps, cbDefaultState);
            }
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// Search button was clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            DoSearch();
            DoSave();
            SetControlsState();
        }

        /// <summary>
        /// Clear button was clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnShowAll_Click(object sender, EventArgs e)
        {
            DoClear();
            DoSearch();
            DoSave();
            SetControlsState();
        }

        /// <summary>
        /// Type filter value was modified
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtNameFilter_TextChanged(object sender, EventArgs e)
        {
            if (m_blnControlIsInitializing) return;
            SaveData();
            SetControlsState();
        }

        /// <summary>
        /// Object Type filter checkbox was modified
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void clstobjectTyp_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            HandleCheckBoxItemChanged(clstobjectTyp, cbTypeState, e);
        }

        /// <summary>
        /// User status filter checkbox was modified
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void clstUserStatus_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            HandleCheckBoxItemChanged(clstUserStatus, cbUserStatusState, e);
        }

        /// <summary>
        /// Provider filter checkbox was modified
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void clstProviders_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            HandleCheckBoxItemChanged(clstProviders, cbProvidersState, e);
        }

        /// <summary>
        /// Default Type filter checkbox was modified
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void clstDefaultTyps_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            HandleCheckBoxItemChanged(clstDefaultTyps, cbDefaultState, e);
        }

        /// <summary>
        /// Permission filter checkbox was modified
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void clstPermissions_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            HandleCheckBoxItemChanged(clstPermissions, cbPermissionsState, e);
        }

        /// <summary>
        /// Handles the scroll bar
        /// for the filter panel size (small when not in search mode)
        /// and big when in search mode
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void scrollBar_Scroll(object sender, ScrollEventArgs e)
        {
            switch (e.Type)
            {
                case ScrollEventType.SmallIncrement:
                    MoveUp(scrollBar.SmallChange);   // aller vers le bas
                    break;
                case ScrollEventType.SmallDecrement:
                    MoveDown(scrollBar.SmallChange);  // aller vers le haut
                    break;
                case ScrollEventType.LargeIncrement:
                    MoveUp(scrollBar.LargeChange);
                    break;
                case ScrollEventType.LargeDecrement:
                    MoveDown(scrollBar.LargeChange);
                    break;
                // During the Scroll event scrollBar.Value still holds the previous position, so
                // the panel moves by the difference from e.NewValue.
                case ScrollEventType.ThumbTrack:
                    {
                        if (e.NewValue != scrollBar.Value)
                        {
                            if (e.NewValue > scrollBar.Value)
                                MoveUp(e.NewValue - scrollBar.Value);
                            else
                                MoveDown(scrollBar.Value - e.NewValue);
                        }
                        break;
                    }
                // ThumbTrack has already moved the panel, so releasing the thumb needs no further
                // movement.
                case ScrollEventType.ThumbPosition:
                    {
                        break;
                    }
            }
        }

        private void ctlSsoObjectFilter_Resize(object sender, EventArgs e)
        {
            // When the control grows while scrolled, the panel is pulled down so that its bottom
            // meets the control's bottom. The scroll value drops by the same gap, clamped at
            // Minimum.
            if ((pnlContainer.Top < 0) && (pnlContainer.Bottom < this.Bottom))
            {
                if ((scrollBar.Value - (this.Bottom - pnlContainer.Bottom)) < scrollBar.Minimum)
                    scrollBar.Value = scrollBar.Minimum;
                else
                    scrollBar.Value = scrollBar.Value - (this.Bottom - pnlContainer.Bottom);

                pnlContainer.Top = this.Bottom - pnlContainer.ClientSize.Height;
            }

            // When everything fits, the bar is hidden and reset to the top.
            if (this.ClientSize.Height >= pnlContainer.ClientSize.Height)
            {
                scrollBar.Visible = false;
                scrollBar.Enabled = false;
                scrollBar.Value = scrollBar.Minimum;
            }
            else
            {
                scrollBar.Visible = true;
                scrollBar.Enabled = true;
                scrollBar.Maximum = pnlContainer.ClientSize.Height;
                // LargeChange rejects negative values. One page step equals the visible height.
                if (this.ClientSize.Height >= 0) scrollBar.LargeChange = this.ClientSize.Height;
            }
        }

        private void txtNameFilter_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                DoSearch();
            }
        }


        private void txtNameFilter_Enter(object sender, EventArgs e)
        {
            // Raised on focus so the host can stop the Enter key from clicking its own default
            // button while the name box is active.
            if (EnterKeyReserved != null)
            {
                EnterKeyReserved(this, new EventArgs());
            }
        }

        private void txtNameFilter_Leave(object sender, EventArgs e)
        {
            // Raised when focus leaves, so the host can restore its Enter key handling.
            if (EnterKeyReleased != null)
            {
                EnterKeyReleased(this, new EventArgs());
            }
        }

        #endregion

        /// <summary>
        /// The designer wires txtNameFilter.KeyUp to this handler, not to txtNameFilter_KeyUp.
        /// </summary>
        private void txtNameFilter_KeyUp_1(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                DoSearch();
                DoSave();
                SetControlsState();
            }
        }

        #region "Events"

        private void mnuSelectAll_Click(object sender, EventArgs e)
        {
            // Each item whose state changes raises ItemCheck, so the caches, the search and the
            // Reset state follow through the handler.
            for (int i = 0; i < clstPermissions.Items.Count; i++)
            {
                clstPermissions.SetItemChecked(i, true);
            }
        }
        private void mnuDeselectAll_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < clstPermissions.Items.Count; i++)
            {
                clstPermissions.SetItemChecked(i, false);
            }
        }

        private void ctxMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (clstPermissions != null)
            {
                int itemCount = clstPermissions.Items.Count;
                int checkedCount = clstPermissions.CheckedItems.Count;

                // Select All is offered only when something is unchecked, and Deselect All only
                // when something is checked.
                mnuSelectAll.Enabled = itemCount > checkedCount;
                mnuDeselectAll.Enabled = checkedCount > 0;
            }
        }
        #endregion
    }
}
