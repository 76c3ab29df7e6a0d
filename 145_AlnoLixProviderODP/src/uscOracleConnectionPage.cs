/*
 * A WinForms user control for editing Oracle connection parameters. The server can be given either
 * as a net service name picked from a combo box, or as an advanced descriptor built from protocol,
 * host and port, pipe or key, and SID or service name; user, password and DBA privilege apply in
 * both modes. Each constructor builds the designer controls, overlays runtime pipe and key fields
 * on the host and port slots, fills the combos, then loads a connection string into the controls.
 * Changing the protocol switches which overlaid fields are visible, and picking a service name
 * copies its stored description into the advanced fields. Callers read the results back through
 * the public properties.
 */
namespace AlnoLix.ProviderODP
{
  using System;
  using System.Data;
  using System.Drawing;
  using System.Windows.Forms;
  using System.Collections.Generic;
  using System.ComponentModel;
  using AlnoLix.ServerAPI;
  using AlnoLix.Resource;

  /// <summary>
  /// Control to manage the connection parameters
  /// </summary>
  public class uscOracleConnectionPage : UserControl
  {

	#region Data Members
    /// <summary>
    /// Named-pipe server label and box; InitiliazeControls puts them on the host row's slot, and
    /// they are shown in place of host only when the NMP protocol is selected.
    /// </summary>
    private Label           m_ServerLable                     = new Label();
    private TextBox         m_ServerText                      = new TextBox();

    /// <summary>
    /// Pipe label and box take the port label and spinner's slot and are likewise visible only for
    /// NMP.
    /// </summary>
    private Label           m_PipeLable                       = new Label();
    private TextBox         m_PipeText                        = new TextBox();
    
    /// <summary>
    /// The IPC key row also takes the host slot, so server, key and host share one position;
    /// cbxProtocol_SelectedIndexChanged keeps only one of them visible.
    /// </summary>
    private Label           m_KeyLable                        = new Label();
    private TextBox         m_KeyText                         = new TextBox();
    /// <summary>
    /// Built here rather than by the designer; InitiliazeControls places it inside
    /// pnlOracleServieNames and gives it the panel's tab index.
    /// </summary>
    private OracleServiceNamesComboBox  cbxOracleServiceNames = new OracleServiceNamesComboBox();

    /// <summary>
    /// The constructors replace this with the combo's own OracleNetService dictionary, which
    /// cbxOracleServiceNames_SelectedIndexChanged searches by the combo text.
    /// </summary>
    private Dictionary<string,  OracleNetServiceDescription> m_OracleNetService = new Dictionary<string, OracleNetServiceDescription>();
    #endregion

    #region Designer Members
    private IContainer    components;
    private GroupBox      gbxServerName;
    private TextBox       txtSID;
    private RadioButton   rbtAdvanceDesc;
    private ComboBox      cbxConnectionTyp;
    private RadioButton   rbtNetServiceName;
    private Label         lblProtocol;
    private Panel         pnlOracleServieNames;
    private Label         lblConnectionType;
    private Label         lblHostName;
    private TextBox       txtHost;
    private Label         lblSid;
    private Label         lblServicename;
    private Label         lblPort;
    private ComboBox      cbxProtocol;
    private TextBox       txtServicename;
    private NumericUpDown numPort;
    private GroupBox      gbxConnectionInfo;
    private TextBox       txtPassword;
    private TextBox       txtUsername;
    private Label         lblPassword;
    private Label         lblUsername;
    private Label         lblDBAPriveleges;
    private ComboBox      cbxDBAPrivileges;
    #endregion

    #region public properties
    /// <summary>
    /// Both radio buttons sit in gbxServerName, so they exclude each other and at most one of
    /// AdvancedDesc and NetServiceName is true.
    /// </summary>
    public bool AdvancedDesc
    {
      get { return rbtAdvanceDesc.Checked; }
    }

    public bool NetServiceName
    {
      get { return rbtNetServiceName.Checked; }
    }

    /// <summary>
    /// Selected OracleServiceName Description from Combobox
    /// </summary>
    public string OracleServiceName
    {
      // Returns the combo text, which may be typed text or a raw descriptor written by
      // LoadOracleConnectionStringValues, not only a listed name.
      get { return  cbxOracleServiceNames.Text; }
    }

    /// <summary>
    /// Password for the Oracle User
    /// </summary>
    public string Password
    {
      get { return txtPassword.Text; }
      set { txtPassword.Text = value; }
    }

    /// <summary>
    /// Username for the Oracle connection
    /// </summary>
    public string UserName
    {
      get { return txtUsername.Text; }
      set { txtUsername.Text = value; }
    }

    /// <summary>
    /// Null when nothing is selected; FillComboBoxes selects index 0, so this starts as the Default
    /// entry.
    /// </summary>
    public OracleNetServiceDBAPrivileg DBAPrivileges
    {
      get { return (cbxDBAPrivileges.SelectedItem as OracleNetServiceDBAPrivileg); }
    }

    /// <summary>
    /// The Advanced Oracle Datasource string
    /// </summary>
    public string AdvancedOracleDataSourceString
    {
      // Not cached: each read rebuilds the string from the current state of the advanced controls.
      get	{ return  BuildAdvancedOracleDataSourceString(); }
    }
    #endregion

    #region Constructors
    #region uscOracleConnectionPage()
    /// <summary>
    /// The order matters: the helpers need the designer controls, the dictionary can only be taken
    /// once the combo exists, and loading comes last so SelectProtocol and the other lookups find
    /// filled combos.
    /// </summary>
    public uscOracleConnectionPage()
    {
      InitializeComponent();
      Localize();
      InitiliazeControls();
      m_OracleNetService  = cbxOracleServiceNames.OracleNetService;
      LoadOracleConnectionStringValues(null);
    }
    #endregion

    #region  uscOracleConnectionPage(string  sConnectionString)
    /// <summary>
    /// Same sequence as the parameterless constructor, except that the given string fills the
    /// controls.
    /// </summary>
    public uscOracleConnectionPage( string  sConnectionString)
    {
      InitializeComponent();
      Localize();
      InitiliazeControls();
      m_OracleNetService  = cbxOracleServiceNames.OracleNetService;
      LoadOracleConnectionStringValues(sConnectionString);
    }
    #endregion
    #endregion

    #region public void LoadOracleConnectionStringValues(string connectionString)

    /// <summary>
    /// Parses the string and pushes its parts into the controls. For example, with names listed,
    /// "ORCL" selects the matching entry. A DataSource containing "(DESCRIPTION=" appends and
    /// selects a blank entry and writes the descriptor as the combo text. With an empty list, only
    /// a plain name is written.
    /// </summary>
    public void LoadOracleConnectionStringValues(string connectionString)
    {
      int iIndex = -1;
      DWCoreOracleConnectionStringBuilder oDWCoreConStr = new DWCoreOracleConnectionStringBuilder(connectionString);
      if (oDWCoreConStr != null)
      {
        if (cbxOracleServiceNames.Items.Count > 0)
        {
          // it must be a advand datasource connection string
          if (oDWCoreConStr.DataSource.IndexOf("(DESCRIPTION=") > -1)
          {
            // Items.Add returns the new index, so this appends a blank item and selects it in one
            // step; the selection fires cbxOracleServiceNames_SelectedIndexChanged, which fills
            // fields only if the dictionary holds the combo text.
            cbxOracleServiceNames.SelectedIndex  = cbxOracleServiceNames.Items.Add(string.Empty);

            // Right after selecting the blank item the text is empty, so the descriptor itself
            // becomes the visible text.
            if (oDWCoreConStr.DataSource.Length > 0 && cbxOracleServiceNames.Text == string.Empty)
            {
              cbxOracleServiceNames.Text= oDWCoreConStr.DataSource;
            }
          }
          else
          {
            // FindStringExact is a case-insensitive whole-name match and returns the first hit. With
            // no hit it returns -1, and setting -1 clears the selection.
            iIndex  = cbxOracleServiceNames.FindStringExact(oDWCoreConStr.DataSource);
            cbxOracleServiceNames.SelectedIndex = iIndex;
          }
        }
        else
        {
          if (oDWCoreConStr.DataSource.IndexOf("(DESCRIPTION=") == -1)
          {
            cbxOracleServiceNames.Text      = oDWCoreConStr.DataSource;
          }
        }
        
        // SelectDBAPrivilege then picks the item by enum value; if none matches, the selection
        // stays as the Text assignment left it.
        cbxDBAPrivileges.Text           = oDWCoreConStr.DBAPrivilege.ToString();
        SelectDBAPrivilege(oDWCoreConStr.DBAPrivilege);

        // Changing Checked fires rbtAdvanceDesc_CheckedChanged, which enables or disables every
        // advanced field; that has to happen before the SID and service-name locks below are
        // applied.
        rbtAdvanceDesc.Checked = oDWCoreConStr.AdvanceDataSource;

        if (oDWCoreConStr.AdvanceDataSource)
        {
          OracleNetServiceDescription  oDesc              = oDWCoreConStr.GetOracleNetServiceDescription();
          txtServicename.Text                             = oDesc.ServiceName;
          txtSID.Text                                     = oDesc.Sid;
          // SID and service name exclude each other: whichever has text disables the other, just
          // as the TextChanged handlers do during typing.
          if (txtServicename.Text.Length > 0)
            txtSID.Enabled = false;
          
          if (txtSID.Text.Length > 0)
            txtServicename.Enabled = false;

          // Changing the selection fires cbxProtocol_SelectedIndexChanged, which shows the host,
          // pipe or key row for the loaded protocol.
          SelectProtocol(oDesc.Protocol);
          SelectConnectionTyp(oDesc.ConnectionType);
          txtHost.Text                                    = oDesc.Host;
          // numPort accepts 0 to 65535 (designer Maximum, default Minimum); a port outside that
          // range makes NumericUpDown throw ArgumentOutOfRangeException.
          numPort.Value                                   = oDesc.Port;
          m_ServerText.Text                               = oDesc.Server;
          m_PipeText.Text                                 = oDesc.Pipe;
          m_KeyText.Text                                  = oDesc.Key;
        }

        // Credentials are loaded in both modes, outside the advanced branch.
        txtUsername.Text                                = oDWCoreConStr.UserID;
        txtPassword.Text                                = oDWCoreConStr.Password;        
      }
    }
    #endregion
       
    #region  Control event handlers
    #region   Custom helpers
    void Localize()
    {
    }

    #region private void InitiliazeControls()
    /// <summary>
    /// Add various propertys to the Controls i.e. 
    /// Items for Comboboxes or Tabstops 
    /// Ect.
    /// </summary>
    void InitiliazeControls()
    {
      Dock                                    = DockStyle.Fill;
      cbxOracleServiceNames.Refresh();
      // Wired before the constructor swaps in the combo's dictionary; until then lookups run
      // against the empty initial one.
      cbxOracleServiceNames.SelectedIndexChanged   += new EventHandler(cbxOracleServiceNames_SelectedIndexChanged);
      // The combo takes the panel's tab index, so tabbing reaches it where the panel sits.
      cbxOracleServiceNames.TabIndex          = pnlOracleServieNames.TabIndex;
      pnlOracleServieNames.Controls.Add(cbxOracleServiceNames);

      #region Label and TextBox for ServerName for NamedPipe
      m_ServerLable.Name                      = "lblServerName";
      m_ServerLable.Text                      = StringResource.Singleton.GetString("OracleNamedPipe_ServerNameLabel");
      // Copying the host row's location, size and anchor makes the pipe controls occupy exactly
      // the host and port slots; they start hidden.
      m_ServerLable.Location                  = lblHostName.Location;
      m_ServerLable.Size                      = lblHostName.Size;
      m_ServerLable.Visible                   = false;

      m_ServerText.Name                       = "txtServerName";
      m_ServerText.Location                   = txtHost.Location;
      m_ServerText.Size                       = txtHost.Size;
      m_ServerText.Anchor                     = txtHost.Anchor;
      m_ServerText.Visible                    = false;

      m_PipeLable.Name                        = "lblPipe";
      m_PipeLable.Text                        = StringResource.Singleton.GetString("OracleNamedPipe_PipeLabel");
      m_PipeLable.Location                    = lblPort.Location;
      m_PipeLable.Size                        = lblPort.Size;
      m_PipeLable.Visible                     = false;

      m_PipeText.Name                         = "txtPipe";
      m_PipeText.Location                     = numPort.Location;
      m_PipeText.Size                         = numPort.Size;
      m_PipeText.Anchor                       = numPort.Anchor;
      m_PipeText.Visible                      = false;

      gbxServerName.Controls.Add(m_ServerLable);
      gbxServerName.Controls.Add(m_ServerText);
      gbxServerName.Controls.Add(m_PipeLable);
      gbxServerName.Controls.Add(m_PipeText);
      #endregion


      // The key row reuses the host slot in the same way and also starts hidden.
      m_KeyLable.Name                         = "lblKey";
      m_KeyLable.Text                         = StringResource.Singleton.GetString("OracleIPC_KeyLabel");
      m_KeyLable.Location                     = lblHostName.Location;
      m_KeyLable.Size                         = lblHostName.Size;
      m_KeyLable.Visible                      = false;

      m_KeyText.Name                          = "txtKey";
      m_KeyText.Location                      = txtHost.Location;
      m_KeyText.Size                          = txtHost.Size;
      m_KeyText.Anchor                        = txtHost.Anchor;
      m_KeyText.Visible                       = false;

			gbxServerName.Controls.Add(m_KeyLable);
      gbxServerName.Controls.Add(m_KeyText);
      // Attached before FillComboBoxes sets SelectedIndex to 0, so that first selection fires it
      // and sets up the TCP layout.
      cbxProtocol.SelectedIndexChanged += new EventHandler(cbxProtocol_SelectedIndexChanged);
      FillComboBoxes();
      // Starts disabled to match the designer default, in which rbtNetServiceName is checked.
      EnableAdvanceDataSourceCreation(false);
    }
    #endregion

    #region private void SelectDBAPrivilege(OracleDBAPrivileg  ePrivileg)
    /// <summary>
    /// Linear search by enum value that selects the first match; when nothing matches, the current
    /// selection is left as it is.
    /// </summary>
    private void SelectDBAPrivilege(OracleDBAPrivileg  ePrivileg)
    {
      for (int  i = 0; i < cbxDBAPrivileges.Items.Count; i++)
      {
        if ((cbxDBAPrivileges.Items[i] as OracleNetServiceDBAPrivileg).Value == ePrivileg)
        {
          cbxDBAPrivileges.SelectedIndex = i;
          return;
        }
      }
    }
    #endregion

    #region private void FillComboBoxes()
    /// <summary>
    /// Item order sets the initial picks through SelectedIndex 0: TCP, the Default connection type
    /// and the Default privilege. Each combo shows its items' Description property.
    /// </summary>
    private void FillComboBoxes()
    {
      #region Protocol
      cbxProtocol.Items.Add(new OracleNetServiceProtocol(OracleProtocol.TCP));
      cbxProtocol.Items.Add(new OracleNetServiceProtocol(OracleProtocol.TCPS));
      cbxProtocol.Items.Add(new OracleNetServiceProtocol(OracleProtocol.NMP));
      cbxProtocol.Items.Add(new OracleNetServiceProtocol(OracleProtocol.IPC));

      cbxProtocol.DisplayMember   = "Description";
      cbxProtocol.ValueMember     = "Value";
      cbxProtocol.SelectedIndex   = 0;
      #endregion

      #region Connection Type
      cbxConnectionTyp.Items.Add(new OracleNetServiceConnectionType(OracleConnectionType.Default, StringResource.Singleton.GetString("OracleConnectionType_Default")));
      cbxConnectionTyp.Items.Add(new OracleNetServiceConnectionType(OracleConnectionType.Dedicated, StringResource.Singleton.GetString("OracleConnectionType_Dedicated")));
      cbxConnectionTyp.Items.Add(new OracleNetServiceConnectionType(OracleConnectionType.Shared, StringResource.Singleton.GetString("OracleConnectionType_Shared")));

      cbxConnectionTyp.DisplayMember  = "Description";
      cbxConnectionTyp.ValueMember    = "Value";
      cbxConnectionTyp.SelectedIndex  = 0;
      #endregion

      #region DBA Priveleges
      cbxDBAPrivileges.Items.Add(new OracleNetServiceDBAPrivileg(OracleDBAPrivileg.Default, StringResource.Singleton.GetString("OracleDBAPrivileg_Default")));
      cbxDBAPrivileges.Items.Add(new OracleNetServiceDBAPrivileg(OracleDBAPrivileg.SYSOPER));
      cbxDBAPrivileges.Items.Add(new OracleNetServiceDBAPrivileg(OracleDBAPrivileg.SYSDBA));

      cbxDBAPrivileges.DisplayMember  = "Description";
      cbxDBAPrivileges.ValueMember    = "Value";
      cbxDBAPrivileges.SelectedIndex  = 0;
      #endregion
    }
    #endregion

    #region private void EnableAdvanceDataSourceCreation(bool bEnable)
    /// <summary>
    /// Enable or disable the controls for the 
    /// advance datasource type
    /// </summary>
    private void EnableAdvanceDataSourceCreation(bool bEnable)
    {
      txtServicename.Enabled    = bEnable;
      txtSID.Enabled            = bEnable;
      cbxConnectionTyp.Enabled  = bEnable;
      cbxProtocol.Enabled       = bEnable;
      txtHost.Enabled           = bEnable;
      numPort.Enabled           = bEnable;
      m_KeyText.Enabled         = bEnable;
      m_PipeText.Enabled        = bEnable;
      m_ServerText.Enabled      = bEnable;
    }
    #endregion

    #region   private void SelectProtocol(OracleNetServiceProtocol oProtocol)
    /// <summary>
    /// Matches on the protocol's Value rather than on object identity, because the loaded
    /// description carries its own protocol instance. The argument must not be null.
    /// </summary>
    private void SelectProtocol(OracleNetServiceProtocol oProtocol)
    {
      for (int i = 0; i < cbxProtocol.Items.Count; i++)
      {
        if ((cbxProtocol.Items[i] as OracleNetServiceProtocol).Value == oProtocol.Value)
        {
          cbxProtocol.SelectedIndex = i;
          return;
        }
      }
    }
    #endregion

    #region private void SelectConnectionTyp(OracleConnectionType eConnType)
    /// <summary>
    /// The same first-match search as SelectDBAPrivilege, here over connection types.
    /// </summary>
    private void SelectConnectionTyp(OracleConnectionType eConnType)
    {
      for (int i = 0; i < cbxConnectionTyp.Items.Count; i++)
      {
        if ((cbxConnectionTyp.Items[i] as OracleNetServiceConnectionType).Value == eConnType)
        {
          cbxConnectionTyp.SelectedIndex = i;
          return;
        }
      }
    }
    #endregion

    #region private void cbxProtocol_SelectedIndexChanged(object sender, EventArgs e)
    /// <summary>
    /// Example: IPC gives bPipe false, bIpc true and bTcp false, so host and port are hidden and
    /// the key row is shown. TCPS, and no selection at all, use the host and port layout.
    /// </summary>
    private void cbxProtocol_SelectedIndexChanged(object sender, EventArgs e)
    {
      OracleNetServiceProtocol oProtocol = cbxProtocol.SelectedItem as OracleNetServiceProtocol;
      bool bPipe = oProtocol != null && oProtocol.Value == OracleProtocol.NMP;
      bool bIpc  = oProtocol != null && oProtocol.Value == OracleProtocol.IPC;
      bool bTcp  = !bPipe && !bIpc;

      lblHostName.Visible     = bTcp;
      txtHost.Visible         = bTcp;
      lblPort.Visible         = bTcp;
      numPort.Visible         = bTcp;
      m_ServerLable.Visible   = bPipe;
      m_ServerText.Visible    = bPipe;
      m_PipeLable.Visible     = bPipe;
      m_PipeText.Visible      = bPipe;
      m_KeyLable.Visible      = bIpc;
      m_KeyText.Visible       = bIpc;
    }
    #endregion
    #endregion

    #region private string BuildAdvancedOracleDataSourceString()
    /// <summary>
    /// Build the Oracle datasource string from the
    /// advand controls
    /// </summary>
    private string BuildAdvancedOracleDataSourceString()
    {
      // A fresh description receives only the fields for the chosen protocol; all others keep
      // whatever defaults a new instance has.
      OracleNetServiceDescription oDesc             = new OracleNetServiceDescription();
      // Requires selected items in both combos; FillComboBoxes selects the first entry of each.
      oDesc.ConnectionType                          = (cbxConnectionTyp.SelectedItem as OracleNetServiceConnectionType).Value;
      oDesc.Protocol                                = cbxProtocol.SelectedItem as OracleNetServiceProtocol;

      switch (oDesc.Protocol.Value)
			{
				case OracleProtocol.TCP:
				{
          oDesc.Host                                = txtHost.Text;
          // Convert.ToInt32 on a decimal rounds, but the spinner holds whole numbers by default,
          // so the port passes through as shown.
          oDesc.Port                                = Convert.ToInt32(numPort.Value);
				} break;

        case OracleProtocol.TCPS:
        {
          oDesc.Host                                = txtHost.Text;
          oDesc.Port                                = Convert.ToInt32(numPort.Value);
        } break;
   
        case OracleProtocol.NMP:
        {
          oDesc.Server                              = m_ServerText.Text;
          oDesc.Pipe                                = m_PipeText.Text;
        } break;

        case OracleProtocol.IPC:
        {
          oDesc.Key                                 = m_KeyText.Text;
        } break;
      }

      // Whether a field is enabled, not whether it has text, decides inclusion. A field disabled
      // because the other one has text, or because advanced mode is off, is left out.
      if (txtSID.Enabled)
        oDesc.Sid                                   = txtSID.Text;

      if (txtServicename.Enabled)
        oDesc.ServiceName                           = txtServicename.Text;

      // The result is whatever OracleNetServiceDescription.ToString produces from the fields that
      // were set.
      return  oDesc.ToString();
    }
    #endregion

    #region private void cbxOracleServiceNames_SelectedIndexChanged(object sender, EventArgs e)
    /// <summary>
    /// Copies the stored description of the chosen name into the advanced fields even while
    /// advanced mode is disabled. ContainsKey guards the lookup, and any exception, such as a port
    /// outside numPort's range, is swallowed, which can leave the fields partly filled.
    /// </summary>
    private void cbxOracleServiceNames_SelectedIndexChanged(object sender, EventArgs e)
    {
      try
      {
        if (m_OracleNetService  != null && m_OracleNetService.Count > 0 && m_OracleNetService.ContainsKey(cbxOracleServiceNames.Text))
        {
          OracleNetServiceDescription oDesc   = m_OracleNetService[cbxOracleServiceNames.Text];
          txtHost.Text                        = oDesc.Host;
          numPort.Value                       = System.Convert.ToInt32(oDesc.Port);
          txtServicename.Text                 = oDesc.ServiceName;
          txtSID.Text                         = oDesc.Sid;
          m_ServerText.Text                   = oDesc.Server;
          m_PipeText.Text                     = oDesc.Pipe;
          m_KeyText.Text                      = oDesc.Key;

          // The selection changes fire their handlers, and SelectProtocol switches the visible row
          // to fit the copied values.
          SelectConnectionTyp(oDesc.ConnectionType);
          SelectProtocol(oDesc.Protocol);
        }
      }
      catch { }
    }
    #endregion

		#region private void rbtAdvanceDesc_CheckedChanged(object sender, EventArgs e)
    /// <summary>
    /// CheckedChanged fires on both checking and unchecking, so switching radios updates the
    /// advanced fields either way.
    /// </summary>
    private void rbtAdvanceDesc_CheckedChanged(object sender, EventArgs e)
    {
      EnableAdvanceDataSourceCreation(rbtAdvanceDesc.Checked);
    }
		#endregion

		#region private void txtServicename_TextChanged(object sender, EventArgs e)
		/// <summary>
		/// Typing "ORCL" disables the SID box, and deleting all text enables it again. Programmatic
		/// assignments fire this handler too.
		/// </summary>
		private void txtServicename_TextChanged(object sender, EventArgs e)
    {
      if (txtServicename.Text.Length > 0)
        txtSID.Enabled = false;
      else
        txtSID.Enabled = true;
    }
		#endregion

    #region private void txtSID_TextChanged(object sender, EventArgs e)
    /// <summary>
    /// Mirror of txtServicename_TextChanged: text in the SID box locks the service name.
    /// </summary>
    private void txtSID_TextChanged(object sender, EventArgs e)
    {
      if (txtSID.Text.Length > 0)
        txtServicename.Enabled = false;
      else
        txtServicename.Enabled = true;    
    }
		#endregion

		#region private void rbtNetServiceName_CheckedChanged(object sender, EventArgs e)
    /// <summary>
    /// The name combo can be used only in net-service mode; the advanced fields are toggled
    /// separately.
    /// </summary>
    private void rbtNetServiceName_CheckedChanged(object sender, EventArgs e)
    {
      cbxOracleServiceNames.Enabled = rbtNetServiceName.Checked;
    }
		#endregion
    #endregion

    #region Dispose
    /// <summary>
    /// Disposes the designer container when disposing, then always lets the base class release the
    /// control.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }
    #endregion

    #region Component Designer generated code
    /// <summary>
    /// Designer layout: numPort defaults to 1521 with a maximum of 65535, and the control is held
    /// between 419x250 and 768x614.
    /// </summary>
    private void InitializeComponent()
    {
      ComponentResourceManager resources = new ComponentResourceManager(typeof(uscOracleConnectionPage));
      this.gbxServerName = new GroupBox();
      this.txtSID = new TextBox();
      this.rbtAdvanceDesc = new RadioButton();
      this.cbxConnectionTyp = new ComboBox();
      this.rbtNetServiceName = new RadioButton();
      this.lblProtocol = new Label();
      this.pnlOracleServieNames = new Panel();
      this.lblConnectionType = new Label();
      this.lblHostName = new Label();
      this.txtHost = new TextBox();
      this.lblSid = new Label();
      this.lblServicename = new Label();
      this.lblPort = new Label();
      this.cbxProtocol = new ComboBox();
      this.txtServicename = new TextBox();
      this.numPort = new NumericUpDown();
      this.gbxConnectionInfo = new GroupBox();
      this.lblDBAPriveleges = new Label();
      this.cbxDBAPrivileges = new ComboBox();
      this.txtPassword = new TextBox();
      this.txtUsername = new TextBox();
      this.lblPassword = new Label();
      this.lblUsername = new Label();
      this.gbxServerName.SuspendLayout();
      ((ISupportInitialize)(this.numPort)).BeginInit();
      this.gbxConnectionInfo.SuspendLayout();
      this.SuspendLayout();
      // 
      // gbxServerName
      // 
      resources.ApplyResources(this.gbxServerName, "gbxServerName");
      this.gbxServerName.Controls.Add(this.txtSID);
      this.gbxServerName.Controls.Add(this.rbtAdvanceDesc);
      this.gbxServerName.Controls.Add(this.cbxConnectionTyp);
      this.gbxServerName.Controls.Add(this.rbtNetServiceName);
      this.gbxServerName.Controls.Add(this.lblProtocol);
      this.gbxServerName.Controls.Add(this.pnlOracleServieNames);
      this.gbxServerName.Controls.Add(this.lblConnectionType);
      this.gbxServerName.Controls.Add(this.lblHostName);
      this.gbxServerName.Controls.Add(this.txtHost);
      this.gbxServerName.Controls.Add(this.lblSid);
      this.gbxServerName.Controls.Add(this.lblServicename);
      this.gbxServerName.Controls.Add(this.lblPort);
      this.gbxServerName.Controls.Add(this.cbxProtocol);
      this.gbxServerName.Controls.Add(this.txtServicename);
      this.gbxServerName.Controls.Add(this.numPort);
      this.gbxServerName.Name = "gbxServerName";
      this.gbxServerName.TabStop = false;
      // 
      // txtSID
      // 
      resources.ApplyResources(this.txtSID, "txtSID");
      this.txtSID.Name = "txtSID";
      this.txtSID.TextChanged += new EventHandler(this.txtSID_TextChanged);
      // 
      // rbtAdvanceDesc
      // 
      resources.ApplyResources(this.rbtAdvanceDesc, "rbtAdvanceDesc");
      this.rbtAdvanceDesc.Name = "rbtAdvanceDesc";
      this.rbtAdvanceDesc.UseVisualStyleBackColor = true;
      this.rbtAdvanceDesc.CheckedChanged += new EventHandler(this.rbtAdvanceDesc_CheckedChanged);
      // 
      // cbxConnectionTyp
      // 
      resources.ApplyResources(this.cbxConnectionTyp, "cbxConnectionTyp");
      this.cbxConnectionTyp.DropDownStyle = ComboBoxStyle.DropDownList;
      this.cbxConnectionTyp.FormattingEnabled = true;
      this.cbxConnectionTyp.Name = "cbxConnectionTyp";
      // 
      // rbtNetServiceName
      // 
      resources.ApplyResources(this.rbtNetServiceName, "rbtNetServiceName");
      this.rbtNetServiceName.Checked = true;
      this.rbtNetServiceName.Name = "rbtNetServiceName";
      this.rbtNetServiceName.TabStop = true;
      this.rbtNetServiceName.UseVisualStyleBackColor = true;
      this.rbtNetServiceName.CheckedChanged += new EventHandler(this.rbtNetServiceName_CheckedChanged);
      // 
      // lblProtocol
      // 
      resources.ApplyResources(this.lblProtocol, "lblProtocol");
      this.lblProtocol.Name = "lblProtocol";
      // 
      // pnlOracleServieNames
      // 
      resources.ApplyResources(this.pnlOracleServieNames, "pnlOracleServieNames");
      this.pnlOracleServieNames.Name = "pnlOracleServieNames";
      // 
      // lblConnectionType
      // 
      resources.ApplyResources(this.lblConnectionType, "lblConnectionType");
      this.lblConnectionType.Name = "lblConnectionType";
      // 
      // lblHostName
      // 
      resources.ApplyResources(this.lblHostName, "lblHostName");
      this.lblHostName.Name = "lblHostName";
      // 
      // txtHost
      // 
      resources.ApplyResources(this.txtHost, "txtHost");
      this.txtHost.Name = "txtHost";
      // 
      // lblSid
      // 
      resources.ApplyResources(this.lblSid, "lblSid");
      this.lblSid.Name = "lblSid";
      // 
      // lblServicename
      // 
      resources.ApplyResources(this.lblServicename, "lblServicename");
      this.lblServicename.Name = "lblServicename";
      // 
      // lblPort
      // 
      resources.ApplyResources(this.lblPort, "lblPort");
      this.lblPort.Name = "lblPort";
      // 
      // cbxProtocol
      // 
      resources.ApplyResources(this.cbxProtocol, "cbxProtocol");
      this.cbxProtocol.DropDownStyle = ComboBoxStyle.DropDownList;
      this.cbxProtocol.FormattingEnabled = true;
      this.cbxProtocol.Name = "cbxProtocol";
      // 
      // txtServicename
      // 
      resources.ApplyResources(this.txtServicename, "txtServicename");
      this.txtServicename.Name = "txtServicename";
      this.txtServicename.TextChanged += new EventHandler(this.txtServicename_TextChanged);
      // 
      // numPort
      // 
      resources.ApplyResources(this.numPort, "numPort");
      this.numPort.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
      this.numPort.Name = "numPort";
      this.numPort.Value = new decimal(new int[] { 1521, 0, 0, 0 });
      // 
      // gbxConnectionInfo
      // 
      resources.ApplyResources(this.gbxConnectionInfo, "gbxConnectionInfo");
      this.gbxConnectionInfo.Controls.Add(this.lblDBAPriveleges);
      this.gbxConnectionInfo.Controls.Add(this.cbxDBAPrivileges);
      this.gbxConnectionInfo.Controls.Add(this.txtPassword);
      this.gbxConnectionInfo.Controls.Add(this.txtUsername);
      this.gbxConnectionInfo.Controls.Add(this.lblPassword);
      this.gbxConnectionInfo.Controls.Add(this.lblUsername);
      this.gbxConnectionInfo.Name = "gbxConnectionInfo";
      this.gbxConnectionInfo.TabStop = false;
      // 
      // lblDBAPriveleges
      // 
      resources.ApplyResources(this.lblDBAPriveleges, "lblDBAPriveleges");
      this.lblDBAPriveleges.Name = "lblDBAPriveleges";
      // 
      // cbxDBAPrivileges
      // 
      resources.ApplyResources(this.cbxDBAPrivileges, "cbxDBAPrivileges");
      this.cbxDBAPrivileges.DropDownStyle = ComboBoxStyle.DropDownList;
      this.cbxDBAPrivileges.FormattingEnabled = true;
      this.cbxDBAPrivileges.Name = "cbxDBAPrivileges";
      // 
      // txtPassword
      // 
      resources.ApplyResources(this.txtPassword, "txtPassword");
      this.txtPassword.Name = "txtPassword";
      // 
      // txtUsername
      // 
      resources.ApplyResources(this.txtUsername, "txtUsername");
      this.txtUsername.Name = "txtUsername";
      // 
      // lblPassword
      // 
      resources.ApplyResources(this.lblPassword, "lblPassword");
      this.lblPassword.Name = "lblPassword";
      // 
      // lblUsername
      // 
      resources.ApplyResources(this.lblUsername, "lblUsername");
      this.lblUsername.Name = "lblUsername";
      // 
      // uscOracleConnectionPage
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = AutoScaleMode.Font;
      this.Controls.Add(this.gbxServerName);
      this.Controls.Add(this.gbxConnectionInfo);
      this.MaximumSize = new Size(768, 614);
      this.MinimumSize = new Size(419, 250);
      this.Name = "uscOracleConnectionPage";
      this.gbxServerName.ResumeLayout(false);
      this.gbxServerName.PerformLayout();
      ((ISupportInitialize)(this.numPort)).EndInit();
      this.gbxConnectionInfo.ResumeLayout(false);
      this.gbxConnectionInfo.PerformLayout();
      this.ResumeLayout(false);
    }
    #endregion
  }
}
