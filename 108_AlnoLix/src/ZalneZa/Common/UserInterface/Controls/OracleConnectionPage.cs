/*
 * Edits an Oracle connection as either a net service name chosen from a list of local data
 * sources, or an advanced description built from protocol, host, port, service name or SID and
 * connection type, plus user name, password and DBA privilege. Each constructor builds the
 * controls, fills the fixed combo boxes and then calls LoadData, while Save writes the entries
 * back into an IOracleConnectionStringBuilder. Text-changed handlers keep service name and SID
 * mutually exclusive and copy the selected data source's details into the advanced fields. The
 * data source list is read lazily, on the first drop-down or when LoadData finds no data source.
 */
namespace ZalneZa.Common.UserInterface.Controls
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    using ZalneZa.Common.Database;
    using ZalneZa.Common.UserInterface.Resources;
    using ZalneZa.Common.Validation;

    /// <summary>
    /// Represents a view to configure an Oracle connection.
    /// </summary>
    public class OracleConnectionPage : UserControl
    {
        private IContainer components;
        private GroupBox _groupBoxServerName;
        private TextBox _textBoxSid;
        private RadioButton _radioAdvanceDesc;
        private ComboBox _comboBoxConnectionTyp;
        private RadioButton _radioNetServiceName;
        private Label _labelProtocol;
        private Label _labelConnectionType;
        private Label _labelHostName;
        private TextBox _textBoxHost;
        private Label _labelSid;
        private Label _labelServicename;
        private Label _labelPort;
        private ComboBox _comboBoxProtocol;
        private TextBox _textBoxServicename;
        private NumericUpDown _numericPort;
        private GroupBox _groupBoxConnectionInfo;
        private TextBox _textBoxPassword;
        private TextBox _textBoxUsername;
        private Label _labelPassword;
        private Label _labelUsername;
        private Label _labelDBAPriveleges;
        private ComboBox _comboBoxDbaPrivileges;
        private ComboBox _comboBoxTnsNames;

        /// <summary>
        /// These three boxes are never placed on the form; they carry server, pipe and key values
        /// from LoadData into BuildAdvancedOracleDataSourceString for the named pipes and IPC
        /// protocols.
        /// </summary>
        private readonly TextBox _serverText = new TextBox();
        private readonly TextBox _pipeText = new TextBox();
        private readonly TextBox _keyText = new TextBox();

        /// <summary>
        /// Initializes a new instance of the <see cref="OracleConnectionPage"/> class.
        /// </summary>
        public OracleConnectionPage()
            : this(CommonDatabase.GetOracleConnectionStringBuilder((string)null))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OracleConnectionPage"/> class.
        /// </summary>
        /// <param name="connectionString">
        /// A connection string.
        /// </param>
        public OracleConnectionPage(string connectionString)
            : this(CommonDatabase.GetOracleConnectionStringBuilder(connectionString))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OracleConnectionPage"/> class.
        /// </summary>
        /// <param name="connectionStringBuilder">
        /// An <see cref="IOracleConnectionStringBuilder"/>.
        /// </param>
        public OracleConnectionPage(IOracleConnectionStringBuilder connectionStringBuilder)
        {
            // Checked before any control is created, so a null builder fails without building the
            // user interface.
            ArgumentValidator.IsNotNull("connectionStringBuilder", connectionStringBuilder);

            this.InitializeComponent();
            // Must follow InitializeComponent, because it fills the combo boxes and writes into
            // the controls created there.
            this.InitiliazeControls(connectionStringBuilder);
        }

        /// <summary>
        /// Gets or sets a value indicating whether an advanced 
        /// data source, i.e. server, protocol, port... 
        /// or a simple data source, i.e. tns names has been created. 
        /// </summary>
        public bool IsAdvancedDescription
        {
            get { return this._radioAdvanceDesc.Checked; }
            // Setting false checks the other radio button instead, since the two share a group box
            // and checking one unchecks the other; either way CheckedChanged on the advanced
            // button fires only if its state actually changes.
            set
            {
                if (value)
                {
                    this._radioAdvanceDesc.Checked = true;
                }
                else
                {
                    this._radioNetServiceName.Checked = true;
                }
            }
        }

        /// <summary>
        /// Gets the Oracle tns name.
        /// </summary>
        public string OracleTnsName
        {
            // Returns the combo box text, which may be typed by hand and need not match a listed
            // item.
            get { return this._comboBoxTnsNames.Text; }
        }

        /// <summary>
        /// Gets or sets the password.
        /// </summary>
        public string Password
        {
            get { return this._textBoxPassword.Text; }
            set { this._textBoxPassword.Text = value; }
        }

        /// <summary>
        /// Gets or sets the user id.
        /// </summary>
        public string UserName
        {
            get { return this._textBoxUsername.Text; }
            set { this._textBoxUsername.Text = value; }
        }

        /// <summary>
        /// Gets the DBA privileges selected in the combobox.
        /// </summary>
        public OracleNetServiceDbaPrivileg DbaPrivileges
        {
            // Null when no item is selected or the selected item is not of this type.
            get { return this._comboBoxDbaPrivileges.SelectedItem as OracleNetServiceDbaPrivileg; }
        }

        /// <summary>
        /// Gets the built <see cref="AdvancedOracleDataSourceString"/> based on the made entry. 
        /// </summary>
        public string AdvancedOracleDataSourceString
        {
            // Rebuilt from the current control values on every read.
            get { return this.BuildAdvancedOracleDataSourceString(); }
        }

        /// <summary>
        /// Saves the current settings to the target <see cref="IOracleConnectionStringBuilder"/>.
        /// </summary>
        /// <param name="target">
        /// An <see cref="IOracleConnectionStringBuilder"/> as target.
        /// </param>
        public void Save(IOracleConnectionStringBuilder target)
        {
            ArgumentValidator.IsNotNull("target", target);

            // The radio state alone decides which source is written; advanced field values are
            // ignored in simple mode and the TNS text in advanced mode.
            target.DataSource = this.IsAdvancedDescription ? this.BuildAdvancedOracleDataSourceString() : this.OracleTnsName;

            target.DbaPrivilege = this.DbaPrivileges.Value;
            target.UserId = this.UserName;
            target.Password = this.Password;
        }

        /// <summary>
        /// Loads the connection data.
        /// </summary>
        /// <param name="source">
        /// An <see cref="IOracleConnectionStringBuilder"/> as source.
        /// </param>
        public void LoadData(IOracleConnectionStringBuilder source)
        {
            ArgumentValidator.IsNotNull("source", source);

            // The privilege is set once by display text and then again by value below, which keeps
            // the matching item selected when the description differs from the enum text.
            this._comboBoxDbaPrivileges.Text = source.DbaPrivilege.ToString();
            this.IsAdvancedDescription = source.AdvanceDataSource;
            this._textBoxUsername.Text = source.UserId;
            this._textBoxPassword.Text = source.Password;

            this.SelectDbaPrivilege(source.DbaPrivilege);
            // Needed even when the radio state did not change, since CheckedChanged, and with it
            // the enabling, only runs on a change.
            this.EnableAdvanceDataSourceCreation(source.AdvanceDataSource);

            if (!source.AdvanceDataSource)
            {
                if (!String.IsNullOrEmpty(source.DataSource))
                {
                    // Setting the text raises TnsNamesTextChanged, which refills the advanced
                    // fields from the selected item or resets them to defaults when none is;
                    // returning here leaves the list unread until the first drop-down.
                    this._comboBoxTnsNames.Text = source.DataSource;
                    return;
                }

                // With no stored data source the list is read, and selecting its first entry
                // copies that entry's host, port and service name into the advanced fields.
                this.FillTnsNamesList();
            }
            else
            {
                OracleNetServiceDescription description = source.GetOracleNetServiceDescription();

                // Any TnsNamesTextChanged raised here overwrites the advanced fields, so it must
                // happen before the description's values are written below.
                this._comboBoxTnsNames.Text = String.Empty;

                this._textBoxServicename.Text = description.ServiceName;
                this._textBoxSid.Text = description.Sid;

                // The text-changed handlers have already run: if both values are present, each one
                // disabled the other. This block restores a single editable field. For example,
                // service name ORCL with SID XE leaves the service name enabled and the SID
                // disabled.
                if (this._textBoxServicename.Text.Length > 0)
                {
                    this._textBoxSid.Enabled = false;
                    this._textBoxServicename.Enabled = true;
                }
                else if (this._textBoxSid.Text.Length > 0)
                {
                    this._textBoxServicename.Enabled = false;
                }

                this.SelectProtocol(description.Protocol);
                this.SelectConnectionTyp(description.ConnectionType);

                this._textBoxHost.Text = description.Host;
                // Throws if the stored port lies outside the control's Minimum and Maximum, which
                // is set to 65535.
                this._numericPort.Value = description.Port;

                this._serverText.Text = description.Server;
                this._pipeText.Text = description.Pipe;
                this._keyText.Text = description.Key;
            }
        }

        /// <summary>
        /// Releases the resources used by the control.
        /// </summary>
        /// <param name="disposing">
        /// <c>true</c> to release managed resources as well.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the controls, applies their localized text and layout from the resource file and
        /// wires the five event handlers; layout is suspended while children are added.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(OracleConnectionPage));
            this._groupBoxServerName = new GroupBox();
            this._comboBoxTnsNames = new ComboBox();
            this._textBoxSid = new TextBox();
            this._radioAdvanceDesc = new RadioButton();
            this._comboBoxConnectionTyp = new ComboBox();
            this._radioNetServiceName = new RadioButton();
            this._labelProtocol = new Label();
            this._labelConnectionType = new Label();
            this._labelHostName = new Label();
            this._textBoxHost = new TextBox();
            this._labelSid = new Label();
            this._labelServicename = new Label();
            this._labelPort = new Label();
            this._comboBoxProtocol = new ComboBox();
            this._textBoxServicename = new TextBox();
            this._numericPort = new NumericUpDown();
            this._groupBoxConnectionInfo = new GroupBox();
            this._labelDBAPriveleges = new Label();
            this._comboBoxDbaPrivileges = new ComboBox();
            this._textBoxPassword = new TextBox();
            this._textBoxUsername = new TextBox();
            this._labelPassword = new Label();
            this._labelUsername = new Label();
            this._groupBoxServerName.SuspendLayout();
            ((ISupportInitialize)this._numericPort).BeginInit();
            this._groupBoxConnectionInfo.SuspendLayout();
            this.SuspendLayout();

            // _groupBoxServerName
            resources.ApplyResources(this._groupBoxServerName, "_groupBoxServerName");
            this._groupBoxServerName.Controls.Add(this._comboBoxTnsNames);
            this._groupBoxServerName.Controls.Add(this._textBoxSid);
            this._groupBoxServerName.Controls.Add(this._radioAdvanceDesc);
            this._groupBoxServerName.Controls.Add(this._comboBoxConnectionTyp);
            this._groupBoxServerName.Controls.Add(this._radioNetServiceName);
            this._groupBoxServerName.Controls.Add(this._labelProtocol);
            this._groupBoxServerName.Controls.Add(this._labelConnectionType);
            this._groupBoxServerName.Controls.Add(this._labelHostName);
            this._groupBoxServerName.Controls.Add(this._textBoxHost);
            this._groupBoxServerName.Controls.Add(this._labelSid);
            this._groupBoxServerName.Controls.Add(this._labelServicename);
            this._groupBoxServerName.Controls.Add(this._labelPort);
            this._groupBoxServerName.Controls.Add(this._comboBoxProtocol);
            this._groupBoxServerName.Controls.Add(this._textBoxServicename);
            this._groupBoxServerName.Controls.Add(this._numericPort);
            this._groupBoxServerName.Name = "_groupBoxServerName";
            this._groupBoxServerName.TabStop = false;

            // _comboBoxTnsNames
            resources.ApplyResources(this._comboBoxTnsNames, "_comboBoxTnsNames");
            this._comboBoxTnsNames.FormattingEnabled = true;
            this._comboBoxTnsNames.Name = "_comboBoxTnsNames";
            this._comboBoxTnsNames.DropDown += this.TnsNamesDropDown;
            this._comboBoxTnsNames.TextChanged += this.TnsNamesTextChanged;

            // _textBoxSid
            resources.ApplyResources(this._textBoxSid, "_textBoxSid");
            this._textBoxSid.Name = "_textBoxSid";
            this._textBoxSid.TextChanged += this.SidTextChanged;

            // _radioAdvanceDesc
            resources.ApplyResources(this._radioAdvanceDesc, "_radioAdvanceDesc");
            this._radioAdvanceDesc.Name = "_radioAdvanceDesc";
            this._radioAdvanceDesc.UseVisualStyleBackColor = true;
            this._radioAdvanceDesc.CheckedChanged += this.AdvanceDescriptionCheckedChanged;

            // _comboBoxConnectionTyp
            resources.ApplyResources(this._comboBoxConnectionTyp, "_comboBoxConnectionTyp");
            this._comboBoxConnectionTyp.DropDownStyle = ComboBoxStyle.DropDownList;
            this._comboBoxConnectionTyp.FormattingEnabled = true;
            this._comboBoxConnectionTyp.Name = "_comboBoxConnectionTyp";

            // _radioNetServiceName
            resources.ApplyResources(this._radioNetServiceName, "_radioNetServiceName");
            this._radioNetServiceName.Checked = true;
            this._radioNetServiceName.Name = "_radioNetServiceName";
            this._radioNetServiceName.TabStop = true;
            this._radioNetServiceName.UseVisualStyleBackColor = true;

            // _labelProtocol
            resources.ApplyResources(this._labelProtocol, "_labelProtocol");
            this._labelProtocol.Name = "_labelProtocol";

            // _labelConnectionType
            resources.ApplyResources(this._labelConnectionType, "_labelConnectionType");
            this._labelConnectionType.Name = "_labelConnectionType";

            // _labelHostName
            resources.ApplyResources(this._labelHostName, "_labelHostName");
            this._labelHostName.Name = "_labelHostName";

            // _textBoxHost
            resources.ApplyResources(this._textBoxHost, "_textBoxHost");
            this._textBoxHost.Name = "_textBoxHost";

            // _labelSid
            resources.ApplyResources(this._labelSid, "_labelSid");
            this._labelSid.Name = "_labelSid";

            // _labelServicename
            resources.ApplyResources(this._labelServicename, "_labelServicename");
            this._labelServicename.Name = "_labelServicename";

            // _labelPort
            resources.ApplyResources(this._labelPort, "_labelPort");
            this._labelPort.Name = "_labelPort";

            // _comboBoxProtocol
            resources.ApplyResources(this._comboBoxProtocol, "_comboBoxProtocol");
            this._comboBoxProtocol.DropDownStyle = ComboBoxStyle.DropDownList;
            this._comboBoxProtocol.FormattingEnabled = true;
            this._comboBoxProtocol.Name = "_comboBoxProtocol";

            // _textBoxServicename
            resources.ApplyResources(this._textBoxServicename, "_textBoxServicename");
            this._textBoxServicename.Name = "_textBoxServicename";
            this._textBoxServicename.TextChanged += this.ServicenameTextChanged;

            // _numericPort
            resources.ApplyResources(this._numericPort, "_numericPort");
            this._numericPort.Maximum = new decimal(new[] { 65535, 0, 0, 0 });
            this._numericPort.Name = "_numericPort";
            this._numericPort.Value = new decimal(new[] { 1521, 0, 0, 0 });

            // _groupBoxConnectionInfo
            resources.ApplyResources(this._groupBoxConnectionInfo, "_groupBoxConnectionInfo");
            this._groupBoxConnectionInfo.Controls.Add(this._labelDBAPriveleges);
            this._groupBoxConnectionInfo.Controls.Add(this._comboBoxDbaPrivileges);
            this._groupBoxConnectionInfo.Controls.Add(this._textBoxPassword);
            this._groupBoxConnectionInfo.Controls.Add(this._textBoxUsername);
            this._groupBoxConnectionInfo.Controls.Add(this._labelPassword);
            this._groupBoxConnectionInfo.Controls.Add(this._labelUsername);
            this._groupBoxConnectionInfo.Name = "_groupBoxConnectionInfo";
            this._groupBoxConnectionInfo.TabStop = false;

            // _labelDBAPriveleges
            resources.ApplyResources(this._labelDBAPriveleges, "_labelDBAPriveleges");
            this._labelDBAPriveleges.Name = "_labelDBAPriveleges";

            // _comboBoxDbaPrivileges
            resources.ApplyResources(this._comboBoxDbaPrivileges, "_comboBoxDbaPrivileges");
            this._comboBoxDbaPrivileges.DropDownStyle = ComboBoxStyle.DropDownList;
            this._comboBoxDbaPrivileges.FormattingEnabled = true;
            this._comboBoxDbaPrivileges.Name = "_comboBoxDbaPrivileges";

            // _textBoxPassword
            resources.ApplyResources(this._textBoxPassword, "_textBoxPassword");
            this._textBoxPassword.Name = "_textBoxPassword";

            // _textBoxUsername
            resources.ApplyResources(this._textBoxUsername, "_textBoxUsername");
            this._textBoxUsername.Name = "_textBoxUsername";

            // _labelPassword
            resources.ApplyResources(this._labelPassword, "_labelPassword");
            this._labelPassword.Name = "_labelPassword";

            // _labelUsername
            resources.ApplyResources(this._labelUsername, "_labelUsername");
            this._labelUsername.Name = "_labelUsername";

            // OracleConnectionPage
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this._groupBoxServerName);
            this.Controls.Add(this._groupBoxConnectionInfo);
            this.MinimumSize = new Size(323, 308);
            this.Name = "OracleConnectionPage";
            this._groupBoxServerName.ResumeLayout(false);
            this._groupBoxServerName.PerformLayout();
            ((ISupportInitialize)this._numericPort).EndInit();
            this._groupBoxConnectionInfo.ResumeLayout(false);
            this._groupBoxConnectionInfo.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Copies host, port and service name from a selected IOracleDataSource and clears SID,
        /// server, pipe and key. With no such item it resets every field to the defaults of port
        /// 1521, TCP and the default connection type.
        /// </summary>
        private void FillAdvancedDescriptions()
        {
            var oracleDataSource = this._comboBoxTnsNames.SelectedItem as IOracleDataSource;

            if (oracleDataSource != null)
            {
                this._textBoxHost.Text = oracleDataSource.ServerName;
                this._numericPort.Value = oracleDataSource.Port;
                this._textBoxServicename.Text = oracleDataSource.ServiceName;
                // Clearing the SID after setting the service name raises SidTextChanged, which
                // re-enables the service name box if the SID held text before.
                this._textBoxSid.Text = String.Empty;

                this._serverText.Text = String.Empty;
                this._pipeText.Text = String.Empty;
                this._keyText.Text = String.Empty;

                this.SelectConnectionTyp(OracleConnectionType.Default);
                this.SelectProtocol(oracleDataSource.Protocol);
            }
            else
            {
                this._textBoxHost.Text = String.Empty;
                this._numericPort.Value = 1521;
                this._textBoxServicename.Text = String.Empty;
                this._textBoxSid.Text = String.Empty;

                this._serverText.Text = String.Empty;
                this._pipeText.Text = String.Empty;
                this._keyText.Text = String.Empty;

                this.SelectConnectionTyp(OracleConnectionType.Default);
                // A new instance is enough because SelectProtocol matches by Value, not by
                // reference.
                this.SelectProtocol(new OracleNetServiceProtocol(OracleProtocol.Tcp));
            }
        }

        /// <summary>
        /// Set after the first successful read and never reset in this class, so the local data
        /// source list is read at most once per control.
        /// </summary>
        private bool _tnsNamesValid;

        private void FillTnsNamesList()
        {
            if (!this._tnsNamesValid)
            {
                try
                {
                    // The finally block restores the cursor even if enumeration throws; in that
                    // case the flag stays false, so the next drop-down tries again.
                    Cursor.Current = Cursors.WaitCursor;
                    this._comboBoxTnsNames.Items.Clear();

                    var dataSources = CommonDatabase.LocalOracleServers;

                    foreach (var dataSource in dataSources)
                    {
                        this._comboBoxTnsNames.Items.Add(dataSource);
                    }

                    if (this._comboBoxTnsNames.Items.Count > 0)
                    {
                        // Selecting the first entry replaces any text already in the combo box
                        // and, through TnsNamesTextChanged, overwrites the advanced fields with
                        // that entry's details.
                        this._comboBoxTnsNames.SelectedIndex = 0;
                    }

                    this._tnsNamesValid = true;
                }
                finally
                {
                    Cursor.Current = Cursors.Default;
                }
            }
        }

        private void InitiliazeControls(IOracleConnectionStringBuilder connectionStringBuilder)
        {
            this.FillStaticComboBoxes();
            // The combo boxes must be filled first, because the Select methods called by LoadData
            // search the existing items.
            this.LoadData(connectionStringBuilder);
        }

        /// <summary>
        /// A linear search by Value; if no item matches, the current selection is kept.
        /// </summary>
        private void SelectDbaPrivilege(OracleDbaPrivilege privilege)
        {
            for (var i = 0; i < this._comboBoxDbaPrivileges.Items.Count; i++)
            {
                var value = this._comboBoxDbaPrivileges.Items[i] as OracleNetServiceDbaPrivileg;

                if (value != null && value.Value == privilege)
                {
                    this._comboBoxDbaPrivileges.SelectedIndex = i;
                    break;
                }
            }
        }

        /// <summary>
        /// Selecting index 0 in each box gives TCP, the default connection type and the default
        /// privilege as starting values, so SelectedItem is set before Save or
        /// BuildAdvancedOracleDataSourceString reads it. Calling this a second time would add
        /// duplicate items.
        /// </summary>
        private void FillStaticComboBoxes()
        {
            // Protocol
            this._comboBoxProtocol.Items.Add(new OracleNetServiceProtocol(OracleProtocol.Tcp));
            this._comboBoxProtocol.Items.Add(new OracleNetServiceProtocol(OracleProtocol.TcpSecured));
            this._comboBoxProtocol.Items.Add(new OracleNetServiceProtocol(OracleProtocol.NamedPipes));
            this._comboBoxProtocol.Items.Add(new OracleNetServiceProtocol(OracleProtocol.Ipc));

            this._comboBoxProtocol.DisplayMember = "Description";
            this._comboBoxProtocol.ValueMember = "Value";
            this._comboBoxProtocol.SelectedIndex = 0;

            // Connection Type
            this._comboBoxConnectionTyp.Items.Add(
                new OracleNetServiceConnectionType(
                    OracleConnectionType.Default, 
                    Strings.OracleConnectionType_Default));
            this._comboBoxConnectionTyp.Items.Add(
                new OracleNetServiceConnectionType(
                    OracleConnectionType.Dedicated, 
                    Strings.OracleConnectionType_Dedicated));
            this._comboBoxConnectionTyp.Items.Add(
                new OracleNetServiceConnectionType(
                    OracleConnectionType.Shared, 
                    Strings.OracleConnectionType_Shared));

            this._comboBoxConnectionTyp.DisplayMember = "Description";
            this._comboBoxConnectionTyp.ValueMember = "Value";
            this._comboBoxConnectionTyp.SelectedIndex = 0;

            // DBA Privileges
            this._comboBoxDbaPrivileges.Items.Add(
                new OracleNetServiceDbaPrivileg(OracleDbaPrivilege.Default, Strings.OracleDBAPrivileg_Default));
            this._comboBoxDbaPrivileges.Items.Add(
                new OracleNetServiceDbaPrivileg(OracleDbaPrivilege.SysDba));
            this._comboBoxDbaPrivileges.Items.Add(
                new OracleNetServiceDbaPrivileg(OracleDbaPrivilege.SysOper));

            this._comboBoxDbaPrivileges.DisplayMember = "Description";
            this._comboBoxDbaPrivileges.ValueMember = "Value";
            this._comboBoxDbaPrivileges.SelectedIndex = 0;
        }

        /// <summary>
        /// Leaves the TNS combo box and the radio buttons alone; AdvanceDescriptionCheckedChanged
        /// handles the TNS combo box.
        /// </summary>
        private void EnableAdvanceDataSourceCreation(bool enable)
        {
            this._textBoxServicename.Enabled = enable;
            this._textBoxSid.Enabled = enable;
            this._comboBoxConnectionTyp.Enabled = enable;

            this._comboBoxProtocol.Enabled = enable;
            this._textBoxHost.Enabled = enable;
            this._numericPort.Enabled = enable;
        }

        /// <summary>
        /// The protocol argument must not be null, since its Value is read for each item compared;
        /// if no item matches, the selection stays unchanged.
        /// </summary>
        private void SelectProtocol(OracleNetServiceProtocol protocol)
        {
            for (var i = 0; i < this._comboBoxProtocol.Items.Count; i++)
            {
                var value = this._comboBoxProtocol.Items[i] as OracleNetServiceProtocol;

                if (value != null && value.Value == protocol.Value)
                {
                    this._comboBoxProtocol.SelectedIndex = i;
                    break;
                }
            }
        }

        private void SelectConnectionTyp(OracleConnectionType connectionType)
        {
            for (var i = 0; i < this._comboBoxConnectionTyp.Items.Count; i++)
            {
                var value = this._comboBoxConnectionTyp.Items[i] as OracleNetServiceConnectionType;

                if (value != null && value.Value == connectionType)
                {
                    this._comboBoxConnectionTyp.SelectedIndex = i;
                    break;
                }
            }
        }

        /// <summary>
        /// Builds a fresh description from the selected connection type and protocol. TCP and
        /// secured TCP take host and port, named pipes take server and pipe, and IPC takes key. Any
        /// other protocol value adds no address fields. The returned text is whatever the
        /// description's ToString produces.
        /// </summary>
        private string BuildAdvancedOracleDataSourceString()
        {
            var description = new OracleNetServiceDescription();

            description.ConnectionType =
                (this._comboBoxConnectionTyp.SelectedItem as OracleNetServiceConnectionType).Value;

            description.Protocol = this._comboBoxProtocol.SelectedItem as OracleNetServiceProtocol;

            switch (description.Protocol.Value)
            {
                case OracleProtocol.Tcp:

                    description.Host = this._textBoxHost.Text;
                    description.Port = Convert.ToInt32(this._numericPort.Value);
                    break;
                case OracleProtocol.TcpSecured:

                    description.Host = this._textBoxHost.Text;
                    description.Port = Convert.ToInt32(this._numericPort.Value);
                    break;
                case OracleProtocol.NamedPipes:

                    description.Server = this._serverText.Text;
                    description.Pipe = this._pipeText.Text;
                    break;
                case OracleProtocol.Ipc:

                    description.Key = this._keyText.Text;
                    break;
            }

            // Only enabled boxes are written. Text in either the service name or the SID disables
            // the other, so at most one reaches the description. If both arrive filled from
            // LoadData, the service name stays enabled and is written.
            if (this._textBoxSid.Enabled)
            {
                description.Sid = this._textBoxSid.Text;
            }

            if (this._textBoxServicename.Enabled)
            {
                description.ServiceName = this._textBoxServicename.Text;
            }

            return description.ToString();
        }

        private void AdvanceDescriptionCheckedChanged(object sender, EventArgs e)
        {
            // Fires on both checking and unchecking, so the TNS combo box is enabled only in net
            // service name mode and the advanced fields only in advanced mode.
            this._comboBoxTnsNames.Enabled = this._radioNetServiceName.Checked;

            this.EnableAdvanceDataSourceCreation(this._radioAdvanceDesc.Checked);
        }

        private void ServicenameTextChanged(object sender, EventArgs e)
        {
            // Typing any character into the service name disables the SID box, and deleting the
            // last character enables it again.
            this._textBoxSid.Enabled = this._textBoxServicename.Text.Length <= 0;
        }

        private void SidTextChanged(object sender, EventArgs e)
        {
            // Mirrors ServicenameTextChanged, so at most one of the two boxes holds text.
            this._textBoxServicename.Enabled = this._textBoxSid.Text.Length <= 0;
        }

        private void TnsNamesDropDown(object sender, EventArgs e)
        {
            // Reads the local data source list only on the first drop-down; later drop-downs reuse
            // it.
            this.FillTnsNamesList();
        }

        private void TnsNamesTextChanged(object sender, EventArgs e)
        {
            // Runs on every text change, whether typed or from a list selection, so the advanced
            // fields follow the current TNS entry.
            this.FillAdvancedDescriptions();
        }
    }
}
