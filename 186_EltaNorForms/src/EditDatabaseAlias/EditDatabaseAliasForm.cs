/*
 * Dialog that creates a new database alias or edits an existing one through the application
 * connection's OLAP subsystem. In add mode each provider choice deletes the alias built so far and
 * creates a fresh one of the chosen type. It then rebuilds the database and authentication
 * sub-controls, the advanced-settings tree, the authentication list and the driver list for that
 * alias. Most edits are written straight into the alias on Leave or Click, into the current-user
 * or default settings picked by the profile combo. OK validates, tests the connection and calls
 * Update; any other close deletes a newly created alias or undoes the checkout of an edited one.
 */
using AlnoLix.Controls;
using AlnoLix.ObjectModel;
using AlnoLix.Tools;
using QuateTo.Controls;
using QuaneRaControls;
using Torvodex.Olap.ObjectModel;
using EltaNor.Common;
using EltaNor.DatabaseInterfaces;
using EltaNor.Forms.Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using QuateTo.Tools;

namespace EltaNor.Forms.EditDatabaseAlias
{
    public partial class EditDatabaseAliasForm : Form, IDatabaseSubControlCallback, IAuthenticationInfo
    {

        //Inner attributes
        private IApplicationConnection _appConnection = null;
        /// <summary>
        /// The alias that all handlers read and write. In add mode this form creates it and
        /// replaces it on every provider change. It can be null after a failed creation, which the
        /// handlers check before using it.
        /// </summary>
        private IDatabaseAlias _innerDatabaseAlias = null;
        //Free parameters
        bool _editAlias = false;
        /// <summary>
        /// Set once the user types in the alias-name box, and set on entering edit mode. While it
        /// is false in add mode, OnDatabaseChanged may overwrite the name with the database name a
        /// sub-control reports.
        /// </summary>
        bool _userChangedAliasName = false;
        /// <summary>
        /// Document shown by lvAdvanced. Each advanced-settings object built in SetAdvancedSettings
        /// receives it, and it is emptied for Datalink aliases.
        /// </summary>
        private ListDocTree _ldAdvanced = null;
        /// <summary>
        /// Provider-specific advanced settings. CheckErrors validates them and the driver handler
        /// tells them of driver changes. Null for Datalink aliases.
        /// </summary>
        private AdvancedSettings _advancedSettings = null;

        /// <summary>
        /// Control currently hosted in panelDatabase. When it implements IDatabaseSubControl,
        /// CheckErrors commits its pending edits and the provider handler reads its server name.
        /// </summary>
        Control _databaseSubControl = null;
        /// <summary>
        /// Control currently hosted in panelAuthentication; it is replaced whenever the alias type
        /// is rebuilt.
        /// </summary>
        Control _authenticationSubControl = null;
        /// <summary>
        /// Error icons beside the alias-name and user-name boxes; CheckErrors clears them and sets
        /// them again on each check.
        /// </summary>
        private ErrorProvider _epAliasName;
        private ErrorProvider _epUserName;

        /// <summary>
        /// Construtor para a execução do formulário em modo de inclusão
        /// </summary>
        /// <param name="connection">Interface de comunicação com o serviço.</param>
        public EditDatabaseAliasForm(IApplicationConnection connection)
        {
            // Add mode: no alias exists yet. Reset(true) selects the default provider, and that
            // provider's change handler creates the alias.
            _appConnection = connection;
            _innerDatabaseAlias = null;
            // InitializeComponent must run before Initialize and Reset, because both configure and
            // fill the designer's controls. Initialize also hooks the authentication handler that
            // Reset's selections rely on.
            InitializeComponent();
            this.Text = Strings.FormTitle_Add;
            Initialize();
            Reset(true);
        }

        /// <summary>
        /// Construtor para a execução do formulário em modo de edição
        /// </summary>
        /// <param name="connection">Interface de comunicação com o serviço.</param>
        /// <param name="alias">Apelido a ser editado.</param>
        /// <param name="edit">Modo de edição/edição+update.</param>
        public EditDatabaseAliasForm(IApplicationConnection connection, IDatabaseAlias alias, bool edit)
        {
            // With edit false, the given alias is still treated as new. Reset then selects the
            // default provider, and that handler deletes this alias and creates another.
            _appConnection = connection;
            _innerDatabaseAlias = alias;
            _editAlias = edit;
            // Subscribes only for the types SupportsCertificate accepts, so the certificate
            // question can be asked when the alias reports a changed fingerprint. The same test
            // guards every unsubscription.
            if (SupportsCertificate)
            {
                (_innerDatabaseAlias as IOlapDatabaseAlias).FingerPrintChanged += new EventHandler<CancelEventArgs>(OnFingerprintChanged);
            }
            InitializeComponent();
            this.Text = _editAlias ? Strings.FormTitle_Edit : Strings.FormTitle_Add;
            Initialize();
            // Remembers that an edited Alea alias was opened with a non-Native driver. If Native
            // is chosen later, Test and OK ask for confirmation first.
            if (_editAlias && _innerDatabaseAlias != null && _innerDatabaseAlias.Type == DatabaseAliasType.Alea && _innerDatabaseAlias.Driver != ProviderDriver.Native)
            {
                _allowAleaNative = false;
            }
            // Reset(false) loads the fields from the alias. In edit mode it sets the provider
            // combo to the alias's provider and locks it.
            Reset(false);
        }

        private void Initialize()
        {
            // Both error providers blink continuously to the right of their text box, with a
            // 2-pixel gap and a 500 ms blink rate.
            _epAliasName = new ErrorProvider(this);
            _epAliasName.SetIconAlignment(tbAliasName, ErrorIconAlignment.MiddleRight);
            _epAliasName.SetIconPadding(tbAliasName, 2);
            _epAliasName.BlinkRate = 500;
            _epAliasName.BlinkStyle = ErrorBlinkStyle.AlwaysBlink;
            _epUserName = new ErrorProvider(this);
            _epUserName.SetIconAlignment(tbUserName, ErrorIconAlignment.MiddleRight);
            _epUserName.SetIconPadding(tbUserName, 2);
            _epUserName.BlinkRate = 500;
            _epUserName.BlinkStyle = ErrorBlinkStyle.AlwaysBlink;
            _ldAdvanced = new ListDocTree(DocDataMode.Local, 0);
            _ldAdvanced.AllowSubControls = true;
            _ldAdvanced.NodeEditMode = EditMode.Edit | EditMode.ClipboardCopy;
            lvAdvanced.UsedDocument = _ldAdvanced;
            lvAdvanced.ClientAreaColumnSizing = true;
            // The two columns split the client width in half, the second one pixel narrower, and
            // FitLastColumn then stretches the last one. For a 400-pixel client area the widths
            // start at 200 and 199.
            lvAdvanced.Columns[0].Width = lvAdvanced.ClientSize.Width / 2;
            lvAdvanced.Columns.AddColumn(1, "Default value", lvAdvanced.ClientSize.Width / 2 - 1);
            lvAdvanced.FitLastColumn = true;
            lvAdvanced.RowLinesMode = RowLinesMode.All;
            lvAdvanced.BackColor = SystemColors.Window;
            // Hooked here instead of in the designer. It must be attached before Reset, because
            // Reset's authentication selection relies on it to store the choice in the user
            // settings.
            comboAuthentication.SelectedIndexChanged += new EventHandler(OnEventAuthenticationChanged);
        }

        /// <summary>
        /// Fills the combos and loads the initial values. The provider selection, which in add mode
        /// creates the alias through cbDatabaseProvider_SelectedIndexChanged, comes before the
        /// profile selection. That profile handler reports an error when no alias exists.
        /// </summary>
        private void Reset(bool newAlias)
        {
            // The default name is put in place only when the user has not typed one and the alias
            // is not being edited.
            if (!_userChangedAliasName && !_editAlias)
            {
                tbAliasName.Text = Strings.Text_DatabaseAlias_NewName;
            }

            FillDatabaseProviders();
            FillUserProfiles();

            //Look for a default provider
            if (cbDatabaseProvider.Items.Count > 0 && !_editAlias)
            {
                // Picks the Alea provider as the default; changing the selection fires the
                // provider handler.
                cbDatabaseProvider.SelectedItem = _appConnection.OlapSubSystem.Providers[DatabaseAliasType.Alea];
            }
            // FillUserProfiles adds the user profile first, so index 0 selects the current-user
            // settings. The change fires cbProfile_SelectionChanged, which loads the logon,
            // authentication and credential fields from those settings.
            comboProfile.SelectedIndex = 0; //First item is "User Profile"

            if (newAlias)
            {
                // A new alias starts with connect-at-logon checked, and the CheckedChanged handler
                // writes that into the selected profile's settings.
                cbConnectAtLogon.Checked = true;
            }
            else
            {
                // In edit mode the existing name counts as user-chosen, so sub-control callbacks
                // do not rename the alias.
                _userChangedAliasName = _editAlias;
                cbConnectAtLogon.Checked = UserSettings.Connect;
                tbAliasName.Text = _innerDatabaseAlias.UniqueName;
                tbAliasDescription.Text = _innerDatabaseAlias.Description;
                cbDatabaseProvider.SelectedItem = _innerDatabaseAlias.Provider;
                // The provider of an existing alias cannot be changed while editing.
                cbDatabaseProvider.Enabled = !_editAlias;
            }
            tbAliasName.Select();
        }

        /// <summary>
        /// The alias this dialog created or edited; it can be null if creation failed.
        /// </summary>
        public IDatabaseAlias DatabaseAlias
        {
            get { return _innerDatabaseAlias; }
        }

        /// <summary>
        /// Type of the provider selected in the combo, with (DatabaseAliasType)(-1) meaning no
        /// selection. CreateDatabaseAlias switches on this value, so -1 creates no alias.
        /// </summary>
        private DatabaseAliasType SelectedServerType
        {
            get
            {
                if (cbDatabaseProvider.SelectedItem != null)
                {
                    return (cbDatabaseProvider.SelectedItem as IDatabaseProvider).Type;
                }
                return (DatabaseAliasType)(-1);
            }
            // Setting -1 clears the selection, and any other type selects that provider from the
            // OLAP subsystem. Either change fires the provider handler.
            set
            {
                if (value != (DatabaseAliasType)(-1))
                {
                    cbDatabaseProvider.SelectedItem = _appConnection.OlapSubSystem.Providers[value];
                }
                else
                {
                    cbDatabaseProvider.SelectedIndex = -1;
                }
            }
        }

        /// <summary>
        /// Settings that every profile-dependent field reads and writes. It returns the alias's
        /// current-user settings when the profile combo shows the user profile, and its default
        /// settings otherwise, including when nothing is selected. Callers reach it even with no
        /// alias, and several of them catch the resulting NullReferenceException.
        /// </summary>
        private IDatabaseAliasUserSettings UserSettings
        {
            get
            {
                ItemInfo<Profile> item = comboProfile.SelectedItem as ItemInfo<Profile>;
                if (item != null && item.Type == Profile.User)
                {
                    return _innerDatabaseAlias.CurrentUserSettings;
                }
                else
                {
                    return _innerDatabaseAlias.DefaultUserSettings;
                }
            }
        }

        /// <summary>
        /// Lists only the OLAP subsystem's providers that the parent application supports. The
        /// previous cursor is restored even if the enumeration throws.
        /// </summary>
        private void FillDatabaseProviders()
        {
            Cursor cursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                cbDatabaseProvider.Items.Clear();
                foreach (IDatabaseProvider info in _appConnection.OlapSubSystem.Providers)
                {
                    if (_appConnection.Parent.IsProviderSupported(info.Type))
                    {
                        cbDatabaseProvider.Items.Add(info);
                    }
                }
            }
            finally
            {
                Cursor.Current = cursor;
            }
        }

        /// <summary>
        /// Selects the cbDriver item that matches the alias, using the list FillDrivers built: its
        /// BIS version for BIS aliases, its driver otherwise. Datalink aliases get the combo
        /// disabled and nothing selected. If no item matches, the selection stays empty. Selecting
        /// an item fires cbDriver_SelectedValueChanged.
        /// </summary>
        private void SetDriver()
        {
            if (_innerDatabaseAlias == null)
            {
                return;
            }

            if (_innerDatabaseAlias.Type == DatabaseAliasType.Datalink)
            {
                cbDriver.Enabled = false;
                return;
            }
            else
            {
                cbDriver.Enabled = true;
            }

            if (_innerDatabaseAlias.Type == DatabaseAliasType.BIS)
            {
                IBISSettings settings = _innerDatabaseAlias.Settings as IBISSettings;

                // For BIS, FillDrivers adds only BISVersion items, so the cast in this loop
                // matches the list's contents.
                foreach (ItemInfo<BISVersion> item in cbDriver.Items)
                {
                    if (item.Type == settings.BISVersion)
                    {
                        cbDriver.SelectedItem = item;
                        break;
                    }
                }
            }
            else
            {
                foreach (ItemInfo<ProviderDriver> item in cbDriver.Items)
                {
                    if (item.Type == _innerDatabaseAlias.Driver)
                    {
                        cbDriver.SelectedItem = item;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the driver list for the alias's provider type. Clearing first drops any
        /// selection, and the label switches to the version caption for BIS and the driver caption
        /// otherwise. Alea offers Native only when the application is a forms server. TM1 and
        /// Datalink providers get an empty list.
        /// </summary>
        private void FillDrivers()
        {
            cbDriver.Text = "";
            cbDriver.Items.Clear();
            if (_innerDatabaseAlias == null)
            {
                return;
            }

            if (_innerDatabaseAlias.Provider.Type == DatabaseAliasType.BIS)
            {
                lblDriver.Text = Strings.EDA_Label_Version;
            }
            else
            {
                lblDriver.Text = Strings.EDA_Label_Driver;
            }

            Cursor cursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                if (_innerDatabaseAlias.Provider.Type == DatabaseAliasType.Relational)
                {
                    cbDriver.Items.Add(new ItemInfo<ProviderDriver>(ProviderDriver.Relational_ODBC, ProviderDriver.Relational_ODBC.Caption()));
                    cbDriver.Items.Add(new ItemInfo<ProviderDriver>(ProviderDriver.Relational_OLEDB, ProviderDriver.Relational_OLEDB.Caption()));
                    cbDriver.Items.Add(new ItemInfo<ProviderDriver>(ProviderDriver.Relational_Custom, ProviderDriver.Relational_Custom.Caption()));
                }
                else if (_innerDatabaseAlias.Provider.Type == DatabaseAliasType.Alea)
                {
                    cbDriver.Items.Add(new ItemInfo<ProviderDriver>(ProviderDriver.MultiSourcing, ProviderDriver.MultiSourcing.Caption()));
                    cbDriver.Items.Add(new ItemInfo<ProviderDriver>(ProviderDriver.NetProvider, ProviderDriver.NetProvider.Caption()));

                    if (_appConnection.Parent.ApplicationInfo.Type == ApplicationType.FormsServer)
                    {
                        cbDriver.Items.Add(new ItemInfo<ProviderDriver>(ProviderDriver.Native, ProviderDriver.Native.Caption()));
                    }
                }
                else if (_innerDatabaseAlias.Provider.Type == DatabaseAliasType.MPC)
                {
                    // For MPC the multi-sourcing caption is requested with the MPC type, so it can
                    // differ from the one shown for Alea and AS.
                    cbDriver.Items.Add(new ItemInfo<ProviderDriver>(ProviderDriver.MultiSourcing, ProviderDriver.MultiSourcing.Caption(DatabaseAliasType.MPC)));
                    cbDriver.Items.Add(new ItemInfo<ProviderDriver>(ProviderDriver.NetProvider, ProviderDriver.NetProvider.Caption()));
                }
                else if (_innerDatabaseAlias.Provider.Type == DatabaseAliasType.AS)
                {
                    cbDriver.Items.Add(new ItemInfo<ProviderDriver>(ProviderDriver.MultiSourcing, ProviderDriver.MultiSourcing.Caption()));
                    cbDriver.Items.Add(new ItemInfo<ProviderDriver>(ProviderDriver.NetProvider, ProviderDriver.NetProvider.Caption()));
                }
                else if (_innerDatabaseAlias.Provider.Type == DatabaseAliasType.SAP)
                {
                    cbDriver.Items.Add(new ItemInfo<ProviderDriver>(ProviderDriver.NetProvider, ProviderDriver.NetProvider.Caption()));
                }
                else if (_innerDatabaseAlias.Provider.Type == DatabaseAliasType.BIS)
                {
                    // BIS items carry a version rather than a driver, which is why SetDriver and
                    // the driver handler branch on BIS.
                    cbDriver.Items.Add(new ItemInfo<BISVersion>(BISVersion.MyDay11, "MyDay 1.1"));
                    cbDriver.Items.Add(new ItemInfo<BISVersion>(BISVersion.MyDay12, "MyDay 1.2"));
                }
            }
            finally
            {
                Cursor.Current = cursor;
            }
            return;
        }

        /// <summary>
        /// User is listed first, so index 0 is the user profile. List positions do not follow the
        /// Profile enum, where Default is 0.
        /// </summary>
        private void FillUserProfiles()
        {
            comboProfile.Items.Clear();
            comboProfile.Items.Add(new ItemInfo<Profile>(Profile.User, Strings.EDA_UserProfile));
            comboProfile.Items.Add(new ItemInfo<Profile>(Profile.Default, Strings.EDA_DefaultProfile));
        }

        /// <summary>
        /// Turns the user name, password and both remember boxes on or off together.
        /// </summary>
        private void EnableAuthenticationBoxes(bool enableBoxes)
        {
            tbUserName.Enabled = enableBoxes;
            cbRememberUserName.Enabled = enableBoxes;
            tbPassword.Enabled = enableBoxes;
            cbRememberPassword.Enabled = enableBoxes;
        }

        /// <summary>
        /// Rebuilds comboAuthentication from the provider's supported types. When adding, the type
        /// stored in the selected profile is put first and skipped in the loop, so it sits at index
        /// 0; editing keeps the provider's order. Example: supported Basic and Windows with Windows
        /// stored gives Windows, Basic when adding and Basic, Windows when editing. Nothing is
        /// added when the provider supports no types.
        /// </summary>
        private void FillAuthentications()
        {
            if (_innerDatabaseAlias == null)
            {
                return;
            }

            comboAuthentication.Items.Clear();
            comboAuthentication.Text = "";

            //Fill Authentication ComboBox
            IDatabaseProvider provider = _innerDatabaseAlias.Provider;
            List<AuthenticationType> authentications = provider.SupportedAuthentications;
            if (authentications.Count > 0)
            {
                AuthenticationType userAuthentication = UserSettings.Authentication;

                if (!_editAlias)
                {
                    // In add mode the stored type is listed even when the provider does not report
                    // it as supported.
                    comboAuthentication.Items.Add(new ItemInfo<AuthenticationType>(userAuthentication, userAuthentication.Caption()));
                }

                foreach (AuthenticationType authentication in authentications)
                {
                    if (_editAlias || authentication != userAuthentication)
                    {
                        comboAuthentication.Items.Add(new ItemInfo<AuthenticationType>(authentication, authentication.Caption()));
                    }
                }
            }
        }

        /// <summary>
        /// Selects the entry matching the selected profile's stored authentication. If none matches
        /// it falls back to the first entry, or to no selection when the list is empty. A changed
        /// selection fires OnEventAuthenticationChanged, which writes the selected type back, so
        /// the fallback replaces the stored type with entry 0.
        /// </summary>
        private void SetAuthentication()
        {
            if (_innerDatabaseAlias == null)
            {
                return;
            }

            AuthenticationType userAuthentication = UserSettings.Authentication;
            int selectedIndex = -1;
            for (int i = 0; i < comboAuthentication.Items.Count; i++)
            {
                ItemInfo<AuthenticationType> item = comboAuthentication.Items[i] as ItemInfo<AuthenticationType>;
                if (item.Type == userAuthentication)
                {
                    selectedIndex = i;
                    break;
                }
            }
            if (selectedIndex == -1 && comboAuthentication.Items.Count > 0)
            {
                selectedIndex = 0; //default value
            }
            comboAuthentication.SelectedIndex = selectedIndex;
        }

        /// <summary>
        /// True when the selected authentication type needs a typed user name and password. It is
        /// false when there is no alias or no selection, and for the anonymous, Windows, Intranet,
        /// Internet and default-integrated types. Basic, for example, returns true.
        /// </summary>
        private bool CanEnterAuthenticationUserInfo()
        {
            if (_innerDatabaseAlias == null)
            {
                return false;
            }

            ItemInfo<AuthenticationType> item = comboAuthentication.SelectedItem as ItemInfo<AuthenticationType>;
            if (item == null)
            {
                return false;
            }
            AuthenticationType authType = item.Type;

            return !(authType == AuthenticationType.AnonymousUser ||
                authType == AuthenticationType.Windows ||
                authType == AuthenticationType.Intranet ||
                authType == AuthenticationType.Internet ||
                authType == AuthenticationType.DefaultIntegrated);
        }

        /// <summary>
        /// Loads the credential boxes from the selected profile when the authentication type takes
        /// typed credentials; otherwise it empties them and clears both remember boxes. Clearing
        /// only changes the controls, because the settings are written by the Leave and Click
        /// handlers. A missing alias surfaces as a NullReferenceException and is shown as an
        /// alias-not-created error.
        /// </summary>
        private void SetAuthenticationInfo()
        {
            try
            {
                if (CanEnterAuthenticationUserInfo())
                {
                    IDatabaseAliasUserSettings userSettings = UserSettings;
                    tbUserName.Text = userSettings.UserName;
                    cbRememberUserName.Checked = userSettings.RememberUserName;
                    tbPassword.Text = userSettings.Password;
                    cbRememberPassword.Checked = userSettings.RememberPassword;
                }
                else
                {
                    tbUserName.Text = "";
                    cbRememberUserName.Checked = false;
                    tbPassword.Text = "";
                    cbRememberPassword.Checked = false;
                }
            }
            catch (NullReferenceException e)
            {
                _appConnection.Parent.Messages.Error(Strings.EDA_AliasNotCreatedError, e);
            }
        }


        /// <summary>
        /// Replaces the control in panelDatabase with one suited to the alias type and gives it the
        /// tab page's background colour. The new control gets this form as its callback, so it can
        /// report database changes. Relational aliases get none here, because
        /// cbDriver_SelectedValueChanged builds the control for the chosen ODBC, OLEDB or custom
        /// driver.
        /// </summary>
        private void SetDatabaseSubControl()
        {
            // The old control is detached before the alias check, so a null alias leaves the panel
            // empty.
            panelDatabase.Controls.Remove(_databaseSubControl);
            _databaseSubControl = null;

            if (_innerDatabaseAlias == null)
            {
                return;
            }

            switch (_innerDatabaseAlias.Type)
            {
                case DatabaseAliasType.MPC:
                case DatabaseAliasType.TM1:
                case DatabaseAliasType.AS:
                case DatabaseAliasType.SAP:
                    _databaseSubControl = new EltaNor.Forms.EditDatabaseAlias.DatabaseODBO(_appConnection, _innerDatabaseAlias, _editAlias, this);
                    break;

                case DatabaseAliasType.Alea:
                    _databaseSubControl = new EltaNor.Forms.EditDatabaseAlias.DatabaseAlea(_appConnection, _innerDatabaseAlias as IAleaDatabaseAlias, _editAlias, this);
                    break;

                case DatabaseAliasType.Datalink:
                case DatabaseAliasType.BIS:
                    _databaseSubControl = new EltaNor.Forms.EditDatabaseAlias.DatabaseService(_appConnection, _innerDatabaseAlias, _editAlias, this);
                    break;

                case DatabaseAliasType.Relational:
                    //"Escolha o driver" no estado de inclusão.
                    _databaseSubControl = null;
                    break;
            }
            if (_databaseSubControl != null)
            {
                _databaseSubControl.BackColor = tpDatabase.BackColor;
                panelDatabase.Controls.Add(_databaseSubControl);
            }
        }


        /// <summary>
        /// Follows the same pattern for panelAuthentication. The advanced group is shown again
        /// first, because Datalink is the only type that hides it and a previous Datalink alias may
        /// have done so.
        /// </summary>
        private void SetAuthenticationSubControl()
        {
            panelAuthentication.Controls.Remove(_authenticationSubControl);
            _authenticationSubControl = null;

            if (_innerDatabaseAlias == null)
            {
                return;
            }

            //Reinicia o estado da guia de autenticação avançada
            gbAdvanced.Visible = true;

            switch (_innerDatabaseAlias.Type)
            {
                case DatabaseAliasType.Alea:
                    _authenticationSubControl = new EltaNor.Forms.EditDatabaseAlias.AuthenticationAlea(_appConnection, this);
                    break;

                case DatabaseAliasType.AS:
                    _authenticationSubControl = new EltaNor.Forms.EditDatabaseAlias.AuthenticationAS(_appConnection, this);
                    break;

                case DatabaseAliasType.BIS:
                case DatabaseAliasType.MPC:
                case DatabaseAliasType.Relational:
                case DatabaseAliasType.SAP:
                case DatabaseAliasType.TM1:
                    _authenticationSubControl = new EltaNor.Forms.EditDatabaseAlias.AuthenticationDatabase(_appConnection, this);
                    break;

                case DatabaseAliasType.Datalink:
                    _authenticationSubControl = null;

                    gbAdvanced.Visible = false;
                    break;
            }

            if (_authenticationSubControl != null)
            {
                _authenticationSubControl.BackColor = tpAuthentication.BackColor;
                panelAuthentication.Controls.Add(_authenticationSubControl);
            }
        }

        /// <summary>
        /// Copies the alias-name box into the alias. It is called when the box loses focus and from
        /// OnDatabaseChanged.
        /// </summary>
        private void SetAliasName()
        {
            _innerDatabaseAlias.UniqueName = tbAliasName.Text;
        }

        /// <summary>
        /// Creates the advanced-settings object for the provider type, each one receiving the
        /// shared _ldAdvanced document; with no alias, a base object is still created. The advanced
        /// tab is added back first because a Datalink alias removes it. Datalink then empties the
        /// tree, removes the tab again and leaves _advancedSettings null.
        /// </summary>
        private void SetAdvancedSettings()
        {
            if (_innerDatabaseAlias == null)
            {
                _advancedSettings = new AdvancedSettings(_appConnection, _innerDatabaseAlias, _ldAdvanced);
                return;
            }

            if (!tcDatabaseAlias.TabPages.Contains(tpAdvanced))
            {
                tcDatabaseAlias.TabPages.Add(tpAdvanced);
            }

            switch (_innerDatabaseAlias.Provider.Type)
            {
                case DatabaseAliasType.Alea:
                    _advancedSettings = new AdvancedSettingsAlea(_appConnection, _innerDatabaseAlias, _ldAdvanced);
                    break;

                case DatabaseAliasType.AS:
                    _advancedSettings = new AdvancedSettingsAS(_appConnection, _innerDatabaseAlias, _ldAdvanced);
                    break;

                case DatabaseAliasType.TM1:
                    _advancedSettings = new AdvancedSettingsTM1(_appConnection, _innerDatabaseAlias, _ldAdvanced);
                    break;

                case DatabaseAliasType.MPC:
                    _advancedSettings = new AdvancedSettingsMPC(_appConnection, _innerDatabaseAlias, _ldAdvanced);
                    break;

                case DatabaseAliasType.BIS:
                    _advancedSettings = new AdvancedSettingsBIS(_appConnection, _innerDatabaseAlias, _ldAdvanced);
                    break;

                case DatabaseAliasType.Relational:
                    _advancedSettings = new AdvancedSettingsRelational(_appConnection, _innerDatabaseAlias, _ldAdvanced);
                    break;

                case DatabaseAliasType.SAP:
                    _advancedSettings = new AdvancedSettingsSap(_appConnection, _innerDatabaseAlias, _ldAdvanced);
                    break;

                case DatabaseAliasType.Datalink:
                    _advancedSettings = null;
                    _ldAdvanced.RemoveAll();
                    tcDatabaseAlias.TabPages.Remove(tpAdvanced);
                    break;

                default:
                    _advancedSettings = new AdvancedSettings(_appConnection, _innerDatabaseAlias, _ldAdvanced);
                    break;
            }
        }

        /// <summary>
        /// Runs every check so that all errors are marked at once, and returns false if any check
        /// fails. It commits a dirty database sub-control's edits, validates the alias name,
        /// requires a user name and checks the advanced settings. The first two show the database
        /// tab, the user-name check shows the authentication tab only if nothing earlier failed,
        /// and an advanced-settings failure always ends on the advanced tab.
        /// </summary>
        private bool CheckErrors(bool testConnectionMode)
        {
            _epUserName.Clear();
            _epAliasName.Clear();

            bool result = true;
            //Check if there is an error in the control being edited.
            IDatabaseSubControl databaseSubControl = _databaseSubControl as IDatabaseSubControl;
            // UpdateData is called only for a sub-control with uncommitted edits; a false result
            // means its own validation failed.
            if ((databaseSubControl != null) && databaseSubControl.IsDirty)
            {
                if (!databaseSubControl.UpdateData())
                {
                    result = false;
                    tcDatabaseAlias.SelectedTab = tpDatabase;
                }
            }

            //AliasName is valid ?
            if (!UniqueNameValidator.IsValid(tbAliasName.Text, UniqueNameType.DatabaseAlias))
            {
                _epAliasName.SetError(tbAliasName, UniqueNameValidator.GetErrorString(UniqueNameType.DatabaseAlias));
                tcDatabaseAlias.SelectedTab = tpDatabase;
                result = false;
            }

            // A user name is required for Default and Basic authentication, except for relational
            // aliases on the ODBC or custom driver. Example: relational with ODBC and Basic passes
            // with an empty box, while Alea with Basic and an empty box fails.
            bool obrigatoryUser = UserSettings.Authentication == AuthenticationType.Default || UserSettings.Authentication == AuthenticationType.Basic;
            if (_innerDatabaseAlias.Type == DatabaseAliasType.Relational)
            {
                if (_innerDatabaseAlias.Driver == ProviderDriver.Relational_ODBC || _innerDatabaseAlias.Driver == ProviderDriver.Relational_Custom)
                {
                    obrigatoryUser = false;
                }
            }
            if (obrigatoryUser && string.IsNullOrEmpty(tbUserName.Text))
            {
                _epUserName.SetError(tbUserName, Strings.Msg_EmptyUserName);
                if (result)
                {
                    tcDatabaseAlias.SelectedTab = tpAuthentication;
                }
                result = false;
            }

            //Check advanced settings
            if (_advancedSettings != null && !_advancedSettings.CheckErrors())
            {
                result = false;
                tcDatabaseAlias.SelectedTab = tpAdvanced;
            }

            return result;
        }

        /// <summary>
        /// Replaces the current alias with a new one of the selected provider type, using the
        /// default new-alias name and serverName, where null becomes empty. The fingerprint handler
        /// is detached first, while the field still holds the old alias, because
        /// SupportsCertificate reads that field. If creation throws, the error is shown and the
        /// field can remain null.
        /// </summary>
        private void CreateDatabaseAlias(string serverName)
        {
            if (serverName == null)
            {
                serverName = "";
            }

            Cursor cursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                try
                {
                    //Hipótese: Um apelido interno (banco de dados) é substituído por outro.
                    if (_innerDatabaseAlias != null)
                    {
                        if (SupportsCertificate)
                        {
                            (_innerDatabaseAlias as IOlapDatabaseAlias).FingerPrintChanged -= new EventHandler<CancelEventArgs>(OnFingerprintChanged);
                        }
                        // Nulling the field right after Delete keeps it from pointing at a deleted
                        // alias if the creation below fails.
                        _innerDatabaseAlias.Delete();
                        _innerDatabaseAlias = null;
                    }
                    IOlapSubSystem oss = _appConnection.OlapSubSystem;
                    // ExecuteLocalOperation wraps the add call. A selected type outside these
                    // cases, such as -1 for no selection, leaves the field null.
                    ObjectModelHelper.ExecuteLocalOperation(() =>
                    {
                        // AS, Alea and MPC start on NetProvider and relational aliases on ODBC;
                        // SAP, TM1, Datalink and BIS take no driver argument.
                        switch (SelectedServerType)
                        {
                            //Se está criando um apelido externo (servidor), considerar a possível existência de um apelido externo
                            case DatabaseAliasType.AS:
                                _innerDatabaseAlias = oss.DatabaseAliases.AddAS(Strings.Text_DatabaseAlias_NewName, serverName, "", ProviderDriver.NetProvider);
                                break;

                            case DatabaseAliasType.Alea:
                                _innerDatabaseAlias = oss.DatabaseAliases.AddAlea(Strings.Text_DatabaseAlias_NewName, serverName, "", ProviderDriver.NetProvider);
                                break;

                            case DatabaseAliasType.SAP:
                                _innerDatabaseAlias = oss.DatabaseAliases.AddSAP(Strings.Text_DatabaseAlias_NewName, serverName, "");
                                break;

                            case DatabaseAliasType.TM1:
                                _innerDatabaseAlias = oss.DatabaseAliases.AddTM1(Strings.Text_DatabaseAlias_NewName, serverName, "");
                                break;

                            case DatabaseAliasType.Relational:
                                _innerDatabaseAlias = oss.DatabaseAliases.AddRelational(Strings.Text_DatabaseAlias_NewName, serverName, "", ProviderDriver.Relational_ODBC);
                                break;

                            case DatabaseAliasType.MPC:
                                _innerDatabaseAlias = oss.DatabaseAliases.AddMPC(Strings.Text_DatabaseAlias_NewName, serverName, "", ProviderDriver.NetProvider);
                                break;

                            case DatabaseAliasType.Datalink:
                                _innerDatabaseAlias = oss.DatabaseAliases.AddDatalink(Strings.Text_DatabaseAlias_NewName, serverName, "");
                                break;

                            case DatabaseAliasType.BIS:
                                _innerDatabaseAlias = oss.DatabaseAliases.AddBIS(Strings.Text_DatabaseAlias_NewName, serverName);
                                break;
                        }
                    });
                    // The description box takes the new alias's description, and the fingerprint
                    // handler is attached to the new alias.
                    if (_innerDatabaseAlias != null)
                    {
                        tbAliasDescription.Text = _innerDatabaseAlias.Description;
                        if (SupportsCertificate)
                        {
                            (_innerDatabaseAlias as IOlapDatabaseAlias).FingerPrintChanged += new EventHandler<CancelEventArgs>(OnFingerprintChanged);
                        }
                    }
                }
                catch (Exception e)
                {
                    _appConnection.Parent.Messages.Error(Strings.Msg_RegisterDatabaseFailed, e);
                }
            }
            finally
            {
                Cursor.Current = cursor;
            }
        }

        /// <summary>
        /// Runs the alias's connection test under a wait cursor and returns its result, after
        /// clearing the message stack. An exception is added to the stack instead of propagating
        /// and leaves the result false. The failure message appears only when showError is true, so
        /// OK can ask its own question instead.
        /// </summary>
        private bool TestConnection(bool showError)
        {
            bool res = false;
            _appConnection.Parent.Messages.Stack.Clear();
            try
            {
                UIHelper.WithWaitCursor(() =>
                    {
                        res = _innerDatabaseAlias.TestConnection();
                    });
            }
            catch (Exception e)
            {
                _appConnection.Parent.Messages.Stack.Add(e);
            }
            if (!res)
            {
                if (showError)
                {
                    _appConnection.Parent.Messages.Error(Strings.EDA_TestFailed);
                }
            }
            return res;
        }

        /// <summary>
        /// Calls Update on the alias and returns whether it succeeded, showing the registration
        /// error, with the exception when one was thrown, on failure. Any current-user user name or
        /// password not marked to be remembered is read before Update and written back after Update
        /// returns without throwing. Example: with RememberPassword false, the typed password is
        /// assigned again after Update.
        /// </summary>
        private bool RegisterDatabaseAlias()
        {
            bool result = false;
            Exception exc = null;
            Cursor cursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                try
                {
                    string savedUserName = null;
                    string savedPassword = null;
                    // Only credentials the user chose not to remember are captured; a null value
                    // means there is nothing to restore.
                    if (!_innerDatabaseAlias.CurrentUserSettings.RememberUserName)
                    {
                        savedUserName = _innerDatabaseAlias.CurrentUserSettings.UserName;
                    }
                    if (!_innerDatabaseAlias.CurrentUserSettings.RememberPassword)
                    {
                        savedPassword = _innerDatabaseAlias.CurrentUserSettings.Password;
                    }
                    result = _innerDatabaseAlias.Update(); //Registers the database alias in the client
                    if (savedUserName != null)
                    {
                        _innerDatabaseAlias.CurrentUserSettings.UserName = savedUserName;
                    }
                    if (savedPassword != null)
                    {
                        _innerDatabaseAlias.CurrentUserSettings.Password = savedPassword;
                    }
                }
                catch (Exception e)
                {
                    result = false;
                    exc = e;
                }
            }
            finally
            {
                Cursor.Current = cursor;
            }
            if (!result)
            {
                if (exc != null)
                {
                    _appConnection.Parent.Messages.Error(Strings.Msg_RegisterDatabaseFailed, exc);
                }
                else
                {
                    _appConnection.Parent.Messages.Error(Strings.Msg_RegisterDatabaseFailed);
                }
            }
            return result;
        }

        /// <summary>
        /// Handles a provider change. In add mode it creates a new alias for the provider, carrying
        /// over the server name from the current database sub-control. It then rebuilds the
        /// advanced settings, sub-controls and authentications. The finally block always refills
        /// the driver list and selects the alias's driver, which fires the driver handler; for
        /// relational aliases, that is what creates the database sub-control.
        /// </summary>
        private void cbDatabaseProvider_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (!_editAlias)
                {
                    string name = null;
                    if (_databaseSubControl != null)
                    {
                        name = (_databaseSubControl as IDatabaseSubControl).ServerName;
                        // Example: a server of "." in the old sub-control becomes "localhost" on
                        // the new alias.
                        if (name != null && name.Equals("."))
                        {
                            name = "localhost";
                        }
                    }
                    CreateDatabaseAlias(name);
                }
                // This also runs in edit mode, so Reset's selection of the alias's provider builds
                // the advanced tree and sub-controls for an edited alias.
                SetAdvancedSettings();
                this.SuspendLayout();
                //Displays database sub control
                SetDatabaseSubControl();
                SetAuthenticationSubControl();
                FillAuthentications();
                SetAuthentication();
                // The rebuild steps return early on a null alias, so only this message tells the
                // user that creation failed.
                if (_innerDatabaseAlias == null)
                {
                    _appConnection.Parent.Messages.Error(Strings.EDA_AliasNotCreatedError);
                }
            }
            catch (Exception exc)
            {
                _appConnection.Parent.Messages.Error(Strings.EDA_AliasNotCreatedError, exc);
            }
            finally
            {
                FillDrivers();
                SetDriver();
                this.Refresh();
                this.ResumeLayout();
            }
        }

        /// <summary>
        /// Handles a change of driver or BIS version. Credentials and the advanced list are
        /// re-enabled first, so leaving the custom relational driver, which disables them, restores
        /// them. BIS stores the version; other types set the alias driver, relational aliases swap
        /// the database sub-control and Alea resets its sub-controls. The authentication list is
        /// rebuilt after any change.
        /// </summary>
        private void cbDriver_SelectedValueChanged(object sender, EventArgs e)
        {
            gbCredentials.Enabled = true;
            lvAdvanced.Enabled = true;

            if (_innerDatabaseAlias.Provider.Type == DatabaseAliasType.BIS)
            {
                ItemInfo<BISVersion> item = (ItemInfo<BISVersion>)cbDriver.SelectedItem;
                (_innerDatabaseAlias.Settings as IBISSettings).BISVersion = item.Type;

                AdvancedSettingsBIS settings = _advancedSettings as AdvancedSettingsBIS;
                if (settings != null)
                {
                    settings.BISVersion = item.Type;
                }
            }
            else
            {
                ItemInfo<ProviderDriver> item = (ItemInfo<ProviderDriver>)cbDriver.SelectedItem;
                // The previous driver is kept so that OnDriverChanged receives both the old and
                // the new value.
                ProviderDriver oldDriver = _innerDatabaseAlias.Driver;
                _innerDatabaseAlias.Driver = item.Type;

                if (_innerDatabaseAlias.Provider.Type == DatabaseAliasType.Relational)
                {
                    panelDatabase.Controls.Remove(_databaseSubControl);

                    switch (item.Type)
                    {
                        case ProviderDriver.Relational_ODBC:
                            _databaseSubControl = new EltaNor.Forms.EditDatabaseAlias.DatabaseRelationalODBC(_appConnection, _innerDatabaseAlias as IRelationalDatabaseAlias, _editAlias, this);
                            break;
                        case ProviderDriver.Relational_OLEDB:
                            _databaseSubControl = new EltaNor.Forms.EditDatabaseAlias.DatabaseRelationalOLEDB(_appConnection, _innerDatabaseAlias as IRelationalDatabaseAlias, _editAlias, this);
                            break;
                        case ProviderDriver.Relational_Custom:
                            _databaseSubControl = new EltaNor.Forms.EditDatabaseAlias.DatabaseRelationalCustom(_appConnection, _innerDatabaseAlias as IRelationalDatabaseAlias, _editAlias, this);
                            gbCredentials.Enabled = false; //No user, password
                            lvAdvanced.Enabled = false;
                            break;
                        default:
                            _databaseSubControl = null;
                            break;
                    }
                    if (_databaseSubControl != null)
                    {
                        _databaseSubControl.BackColor = tpDatabase.BackColor;
                        panelDatabase.Controls.Add(_databaseSubControl);
                    }
                }
                else if (_innerDatabaseAlias.Provider.Type == DatabaseAliasType.Alea)
                {
                    //Update database subcontrol
                    EltaNor.Forms.EditDatabaseAlias.DatabaseAlea databaseAlea = _databaseSubControl as EltaNor.Forms.EditDatabaseAlias.DatabaseAlea;
                    if (databaseAlea != null)
                    {
                        databaseAlea.Reset();
                    }
                    EltaNor.Forms.EditDatabaseAlias.AuthenticationAlea authenticationAlea = _authenticationSubControl as EltaNor.Forms.EditDatabaseAlias.AuthenticationAlea;
                    if (authenticationAlea != null)
                    {
                        // The EVA state is shown for every driver other than NetProvider.
                        authenticationAlea.ShowEVAState(item.Type != ProviderDriver.NetProvider);
                    }
                }

                if (_advancedSettings != null)
                {
                    _advancedSettings.OnDriverChanged(oldDriver, item.Type);
                }
            }

            FillAuthentications();
            SetAuthentication();
        }

        /// <summary>
        /// Removes the fingerprint handler on every close. Unless DialogResult is OK, it deletes an
        /// alias this form created, or undoes the checkout of an edited alias and refreshes it.
        /// Exceptions from that cleanup are swallowed, so the dialog still closes.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (SupportsCertificate)
            {
                (_innerDatabaseAlias as IOlapDatabaseAlias).FingerPrintChanged -= new EventHandler<CancelEventArgs>(OnFingerprintChanged);
            }
            ///Apaga apelido caso criado e não registrado.
            if (DialogResult != DialogResult.OK)
            {
                try
                {
                    if (_innerDatabaseAlias != null)
                    {
                        if (!_editAlias)
                        {
                            _innerDatabaseAlias.Delete();
                        }
                        else
                        {
                            // Reverts the checkout of the edited alias and reloads it.
                            _innerDatabaseAlias.UndoCheckOut();
                            _innerDatabaseAlias.Refresh();
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// The Test button validates like OK does, asks before testing an edited Alea alias that
        /// was switched to Native, runs the test with its error message and reports success.
        /// Nothing happens when no alias exists.
        /// </summary>
        private void OnEventTestConnection(object sender, EventArgs e)
        {
            _appConnection.Parent.MessageStack.Clear();

            if (_innerDatabaseAlias == null)
            {
                return;
            }

            if (!CheckErrors(true))
            {
                return;
            }

            // This is the same confirmation OK asks for; any answer other than Retry stops the
            // test.
            if (_editAlias && _innerDatabaseAlias.Type == DatabaseAliasType.Alea && _innerDatabaseAlias.Driver == ProviderDriver.Native && !_allowAleaNative)
            {
                QuestionResult result = _appConnection.Parent.Messages.Question(QuestionButtons.RetryCancel, Strings.EDA_Msg_UseNativeDriver);
                if (result != QuestionResult.Retry)
                {
                    return;
                }
            }

            if (TestConnection(true))
            {
                _appConnection.Parent.Messages.Information(Strings.EDA_TestSuccessful);
            }
        }

        /// <summary>
        /// btnOK carries DialogResult.OK, so the dialog closes after this handler unless it sets
        /// DialogResult to None, which every failure path does. The handler requires an alias,
        /// validates, confirms a switch to the Native Alea driver, tests the connection and then
        /// registers.
        /// </summary>
        private void OnEventOK(object sender, EventArgs e)
        {
            if (_innerDatabaseAlias == null)
            {
                this.DialogResult = DialogResult.None;
                _appConnection.Parent.Messages.Error(Strings.EDA_AliasNotCreatedError);
                return;
            }

            if (!CheckErrors(false))
            {
                this.DialogResult = DialogResult.None;
                return;
            }

            if (_editAlias && _innerDatabaseAlias.Type == DatabaseAliasType.Alea && _innerDatabaseAlias.Driver == ProviderDriver.Native && !_allowAleaNative)
            {
                QuestionResult result = _appConnection.Parent.Messages.Question(QuestionButtons.RetryCancel, Strings.EDA_Msg_UseNativeDriver);
                if (result != QuestionResult.Retry)
                {
                    this.DialogResult = DialogResult.None;
                    return;
                }
            }

            // When OK is triggered by Enter through AcceptButton, focus is still in a text box.
            // Moving it to the button raises that box's Leave handler, which writes the typed
            // value into the alias before the test.
            btnOK.Focus();

            // On a failed test the user may save anyway by answering Retry. Connect-at-logon is
            // then turned off in both the default and current-user settings.
            if (!TestConnection(false))
            {
                // Check if user wants to save db alias
                if (_appConnection.Parent.Messages.Question(QuestionButtons.RetryCancel, Strings.EDA_TestFailed_SaveQuestion) != QuestionResult.Retry)
                {
                    DialogResult = DialogResult.None;
                    return;
                }

                _innerDatabaseAlias.DefaultUserSettings.Connect = false;
                _innerDatabaseAlias.CurrentUserSettings.Connect = false;
            }

            // A failed registration has already shown its message, and the dialog stays open.
            if (!RegisterDatabaseAlias())
            {
                this.DialogResult = DialogResult.None;
            }
        }

        private void OnEventHelp(object sender, EventArgs e)
        {
            _appConnection.Parent.ApplicationHelp.Open(HelpIDs.EditDatabaseAliasForm);
        }

        /// <summary>
        /// Writes the checkbox into the selected profile's settings. A missing alias shows up as a
        /// NullReferenceException and is reported.
        /// </summary>
        private void cbConnectAtLogon_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                UserSettings.Connect = cbConnectAtLogon.Checked;
            }
            catch (NullReferenceException exc)
            {
                _appConnection.Parent.Messages.Error(Strings.EDA_AliasNotCreatedError, exc);
            }
        }

        /// <summary>
        /// Switching profile reloads the logon checkbox, the authentication selection and the
        /// credentials from that profile's settings. Setting the checkbox fires
        /// cbConnectAtLogon_CheckedChanged, which writes the same value back.
        /// </summary>
        private void cbProfile_SelectionChanged(object sender, EventArgs e)
        {
            if (_innerDatabaseAlias == null)
            {
                _appConnection.Parent.Messages.Error(Strings.EDA_AliasNotCreatedError);
                return;
            }

            cbConnectAtLogon.Checked = UserSettings.Connect;
            SetAuthentication();
            SetAuthenticationInfo();
        }

        /// <summary>
        /// The enable state is computed from the newly selected item, the type is stored, and the
        /// credential boxes are reloaded from the profile. Example: choosing Windows empties and
        /// disables the four credential controls, while choosing Basic loads the stored user name
        /// and password and enables them.
        /// </summary>
        private void OnEventAuthenticationChanged(object sender, EventArgs e)
        {
            _epUserName.Clear();

            if (_innerDatabaseAlias == null)
            {
                _appConnection.Parent.Messages.Error(Strings.EDA_AliasNotCreatedError);
                return;
            }

            bool enableAuthenticationBoxes = CanEnterAuthenticationUserInfo();
            UserSettings.Authentication = ((ItemInfo<AuthenticationType>)comboAuthentication.SelectedItem).Type;
            SetAuthenticationInfo();
            EnableAuthenticationBoxes(enableAuthenticationBoxes);
        }

        /// <summary>
        /// Credential edits go into the selected profile's settings when focus leaves the box, not
        /// while typing.
        /// </summary>
        private void tbUserName_Leave(object sender, EventArgs e)
        {
            UserSettings.UserName = tbUserName.Text;
        }

        private void tbPassword_Leave(object sender, EventArgs e)
        {
            UserSettings.Password = tbPassword.Text;
        }

        /// <summary>
        /// Uses Click rather than CheckedChanged, so the programmatic changes in
        /// SetAuthenticationInfo and FillFormFields are not written back.
        /// </summary>
        private void cbRememberUserName_Click(object sender, EventArgs e)
        {
            UserSettings.RememberUserName = cbRememberUserName.Checked;
        }

        private void cbRememberPassword_Click(object sender, EventArgs e)
        {
            UserSettings.RememberPassword = cbRememberPassword.Checked;
        }

        /// <summary>
        /// Any key except Tab marks the name as user-chosen and stops the automatic naming in
        /// OnDatabaseChanged; Tab only moves through the box.
        /// </summary>
        private void tbAliasName_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Tab)
            {
                _userChangedAliasName = true;
            }
        }

        /// <summary>
        /// Typing clears the user-name error icon.
        /// </summary>
        private void tbUserName_TextChanged(object sender, EventArgs e)
        {
            _epUserName.Clear();
        }

        private void tbAliasName_Leave(object sender, EventArgs e)
        {
            SetAliasName();
        }

        /// <summary>
        /// The description is written into the alias when the box loses focus.
        /// </summary>
        private void tbAliasDescription_Leave(object sender, EventArgs e)
        {
            _innerDatabaseAlias.Description = tbAliasDescription.Text;
        }

        /// <summary>
        /// Refuses to switch to a disabled tab page.
        /// </summary>
        private void OnPageSelecting(object sender, TabControlCancelEventArgs e)
        {
            e.Cancel = !e.TabPage.Enabled;
        }

        private void OnPageSelected(object sender, TabControlEventArgs e)
        {
        }

        /// <summary>
        /// Asked when an alias's certificate fingerprint changes. A Cancel answer cancels the
        /// change through args.Cancel, while Retry lets it go ahead.
        /// </summary>
        private void OnFingerprintChanged(object sender, CancelEventArgs args)
        {
            args.Cancel = _appConnection.Parent.Messages.Question(QuestionButtons.RetryCancel, Strings.Question_CertificateChanged) == QuestionResult.Cancel;
        }

        /// <summary>
        /// Called by database sub-controls, which receive this form as their callback. In add mode,
        /// until the user types a name, the alias is renamed after the reported database with
        /// hyphens removed and the default new-alias text used for null or empty. Example:
        /// "sales-db-eu" becomes "salesdbeu". Once the name counts as user-chosen, which edit mode
        /// always sets, the box's text is copied to the alias unchanged.
        /// </summary>
        void IDatabaseSubControlCallback.OnDatabaseChanged(string name)
        {
            //Muda o nome do apelido somente se a alteração parte do modo de criação
            if (!_userChangedAliasName && !_editAlias)
            {
                if (string.IsNullOrEmpty(name))
                {
                    name = Strings.Text_DatabaseAlias_NewName;
                }
                else if (name.Contains("-"))
                {
                    System.Text.StringBuilder build = new System.Text.StringBuilder(name.Length);
                    foreach (char ch in name)
                    {
                        if (ch != '-')
                        {
                            build.Append(ch);
                        }
                    }
                    name = build.ToString();
                }
                // Truncation keeps the first 50 characters, so a 60-character name loses its last
                // 10.
                tbAliasName.Text = (name.Length > 50) ? name.Substring(0, 50) : name;
                SetAliasName();
            }
            else if (_userChangedAliasName)
            {
                SetAliasName();
            }
        }

        /// <summary>
        /// Gives authentication sub-controls the same profile-dependent settings that UserSettings
        /// returns.
        /// </summary>
        IDatabaseAliasUserSettings IAuthenticationInfo.GetUserSettings()
        {
            return UserSettings;
        }

        /// <summary>
        /// Values stored in the profile combo's items; the combo lists User before Default.
        /// </summary>
        private enum Profile
        {
            Default,
            User,
        }

        /// <summary>
        /// Loads the form from a given alias and makes it the current one. Name, description and
        /// user name overwrite the boxes only when non-empty, the password only when non-null, and
        /// both remember flags are always copied. The provider handler is detached while the
        /// matching provider is selected, so no new alias is created, and its rebuild steps are run
        /// here. It stops early if the provider type or the driver is not found.
        /// </summary>
        public void FillFormFields(IDatabaseAlias alias)
        {
            if (alias == null)
            {
                return;
            }

            _innerDatabaseAlias = alias;

            if (!string.IsNullOrEmpty(alias.UniqueName))
            {
                tbAliasName.Text = alias.UniqueName;
            }
            if (!string.IsNullOrEmpty(alias.Description))
            {
                tbAliasDescription.Text = alias.Description;
            }
            if (!string.IsNullOrEmpty(alias.CurrentUserSettings.UserName))
            {
                tbUserName.Text = alias.CurrentUserSettings.UserName;
            }
            cbRememberUserName.Checked = alias.CurrentUserSettings.RememberUserName;
            if (alias.CurrentUserSettings.Password != null)
            {
                tbPassword.Text = alias.CurrentUserSettings.Password;
            }
            cbRememberPassword.Checked = alias.CurrentUserSettings.RememberPassword;

            bool done = false;
            //Reseta os eventos de alteração do provider.
            cbDatabaseProvider.SelectedIndexChanged -= new EventHandler(cbDatabaseProvider_SelectedIndexChanged);
            // -1 is the same no-type value SelectedServerType uses; the loop looks for a listed
            // provider of the alias's type.
            if ((int)alias.Type != -1)
            {
                for (int i = 0; i < cbDatabaseProvider.Items.Count; i++)
                {
                    if ((cbDatabaseProvider.Items[i] as IDatabaseProvider).Type == alias.Type)
                    {
                        cbDatabaseProvider.SelectedIndex = i;
                        done = true;
                        break;
                    }
                }
            }
            SetAdvancedSettings();
            this.SuspendLayout();
            //Displays database sub control
            SetDatabaseSubControl();
            SetAuthenticationSubControl();
            FillAuthentications();
            SetAuthentication();
            cbDatabaseProvider.SelectedIndexChanged += new EventHandler(cbDatabaseProvider_SelectedIndexChanged);

            //Termina se o tipo de provedor nao for encontrado
            if (!done)
            {
                return;
            }

            done = false;
            // The driver handler is detached too, so selecting the alias's own driver does not
            // swap sub-controls or notify the advanced settings.
            cbDriver.SelectedValueChanged -= new EventHandler(cbDriver_SelectedValueChanged);
            FillDrivers();
            // SetDriver also matches the version items a BIS alias lists.
            SetDriver();
            // An empty selection after SetDriver means the alias's driver or version was not in
            // the list.
            done = cbDriver.SelectedItem != null;
            cbDriver.SelectedValueChanged += new EventHandler(cbDriver_SelectedValueChanged);
            //Termina se o driver não for encontrado
            if (!done)
            {
                return;
            }

            SetAuthenticationInfo();
        }

        /// <summary>
        /// True only for Alea, AS, MPC and SAP aliases, and false when there is no alias. It guards
        /// every fingerprint subscription, so unsubscribing must happen while the field still holds
        /// the alias that was subscribed.
        /// </summary>
        private bool SupportsCertificate
        {
            get
            {
                return _innerDatabaseAlias != null &&
                    (_innerDatabaseAlias.Type == DatabaseAliasType.Alea ||
                    _innerDatabaseAlias.Type == DatabaseAliasType.AS ||
                    _innerDatabaseAlias.Type == DatabaseAliasType.MPC ||
                    _innerDatabaseAlias.Type == DatabaseAliasType.SAP);
            }
        }

        /// <summary>
        /// True by default; the edit constructor clears it for an Alea alias opened with a
        /// non-Native driver. After that, Test and OK ask with EDA_Msg_UseNativeDriver before using
        /// Native, and only Retry continues.
        /// </summary>
        private bool _allowAleaNative = true;
    }
}
