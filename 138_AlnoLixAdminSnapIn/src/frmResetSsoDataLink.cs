#region Using Directives
using System;
using System.ComponentModel;
using System.Windows.Forms;
using QuateTo.Tools.Authentication;
using AlnoLix.Controls;
using AlnoLix.LogAPI;
using AlnoLix.Resource;
using AlnoLix.ServerLibrary;
using AlnoLix.Tools;
using AlnoLix.Tools.Configuration;
using AlnoLix.Tree;
using QuateTo.Controls;
#endregion
 
namespace AlnoLix.Admin.SnapIn
{
	/// <summary>
	/// Dialog that collects login credentials for the repository registration and writes them onto
	/// the RepositoryConnection passed in. The caller reads the result through the
	/// RepositoryConnection property after DialogResult.OK.
	/// </summary>
	public class frmResetSsoDataLink : System.Windows.Forms.Form
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;



		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.HelpProvider helpProvider1;
		#region Constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="frmResetSsoDataLink"/> class.
		/// </summary>
		/// <param name="repositoryConnection">The repository connection.</param>
		/// <param name="cos">The repository registration.</param>
		public frmResetSsoDataLink( RepositoryConnection repositoryConnection, AlnoLix.Tools.Configuration.IRepositoryRegistration cos )
		{
			//
			// Required for Windows Form Designer support
			//
			m_repoConnection = repositoryConnection;
			// Both fields must be set before Initialize runs, because Localize reads the
			// registration's Name for the caption and RefreshLoginControl reads its Database.
			m_refCommonObjectStore = cos;
			InitializeComponent();
			m_windowState = new FormsManager(this, SnapinEnvironment.Singleton.AdministrationFormsRegistryKey + @"\ResetSsoDataLink");

			Initialize();
		}


		#endregion

		#region Initialize Form
		/// <summary>
		/// Initializes this instance.
		/// </summary>
		private void Initialize()
		{
			Localize();
			try
			{
				DWFormsUtilities.SetClientBusy();
				InitializeControls();
				// InitializeControls must come first: it creates m_ctlLogin, and FillControls
				// calls InitializeProviders on it, so swapping them would dereference a null
				// control.
				FillControls();
				ResizeHandler();
			}
			finally
			{
				// Runs even when creating or filling the controls throws, so the busy state is
				// always cleared.
				DWFormsUtilities.SetClientReady();
			}
		}

		/// <summary>
		/// Initializes the controls.
		/// </summary>
		private void InitializeControls()
		{
			SetAuthenticationState();
			InitializeLoginControl();
		}


		/// <summary>
		/// Localizes this instance.
		/// </summary>
		private void Localize()
		{
			this.Text = StringResource.Singleton.GetString("Cap_ResetSsoDataLink") + " - " + m_refCommonObjectStore.Name;
			btnOK.Text = StringResource.Singleton.GetString("Btn_OK");
            btnCancel.Text = StringResource.Singleton.GetString("Btn_Cancel");
			btnHelp.Text = StringResource.Singleton.GetString("Btn_Help");
		}
        #endregion
        #region Authentication
        /// <summary>
        /// Sets the authentication state.
        /// </summary>
        private void SetAuthenticationState()
        {
            	
        }
		/// <summary>
		/// Gets the primary connection.
		/// </summary>
		private IRepositoryDatabase GetPrimaryConnection()
		{
			return null;
		}

		#region Fill Controls
		/// <summary>
		/// Fills the controls.
		/// </summary>
		private void FillControls()
		{

			richTextBoxResetExplanation.Text = StringResource.Singleton.GetStringWithReplace("Msg_ResetSsoDataLinkExplanation").ToString();
			RefreshLoginControl();
			SetAuthenticationState();
		}
		#endregion
		private bool ValidateForm()
		{
			bool retVal = true;
			bool namevalid = true;
			bool serverValid = true;
			bool portvalid = true;
			
			
			// The result is false only when the login control rejects its authentication info.
			if(!m_ctlLogin.ValidateAuthInfo())
			{
                portvalid = false;
			}

            // Trimming happens after validation, so Connect copies the trimmed user name and
            // password onto the repository connection.
            m_ctlLogin.UserName = m_ctlLogin.UserName.Trim();
            m_ctlLogin.Password = m_ctlLogin.Password.Trim();

			return retVal & namevalid & serverValid & portvalid;
		}


		private bool SaveForm()
		{
			bool saved = true;
			try
			{
				DWFormsUtilities.SetClientBusy();
				// SaveForm2 runs only when Connect returns true; a false result keeps the dialog
				// open.
				if ( Connect() )
				{
					SaveForm2();
					saved = true;
				}
				else
				{
					saved = false;
				}
			}
			catch (System.Exception ex)
			{
				// Any exception while connecting or saving is shown to the user and reported as
				// false, so btnSave_Click leaves the dialog open.
				CommonBox.ShowWarning(SnapinEnvironment.Singleton.ProductName, ex.Message, CommonBoxButtons.OK, null);
				saved = false;
			}
			finally
			{
				DWFormsUtilities.SetClientReady();
			}
			return saved;
		}

		private void SaveForm2()
		{	
			SaveAuthenticationInfo();
		}
      	#region connection

		/// <summary>
		/// Saves the authentication info.
		/// </summary>
		private void SaveAuthenticationInfo()
		{
			try
			{
				DWFormsUtilities.SetClientBusy();
				AuthenticationCredentials credentials = m_ctlLogin.CurrentCredentials;
				// Null credentials mean nothing is saved, and the method returns without error.
				if ( credentials != null )
				{	
					credentials.Save();
				}
			}
			catch (System.Exception)
			{
				throw;
			}
			finally
			{
				DWFormsUtilities.SetClientReady();
			}
		}
	


		/// <summary>
		/// Connects this instance.
		/// </summary>
		private bool Connect()
		{
			// These values go onto m_repoConnection, which the RepositoryConnection property
			// returns to the caller.
			m_repoConnection.UserName = m_ctlLogin.UserName;
			m_repoConnection.Password = m_ctlLogin.Password;
			return true;			
		}
		#endregion
	
		/// <summary>
		/// Adjusts the layout of the form.
		/// </summary>
		private void ResizeHandler()
		{
		}
		#endregion
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if ( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmResetSsoDataLink));
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnHelp = new System.Windows.Forms.Button();
            this.richTextBoxResetExplanation = new System.Windows.Forms.Label();
            this.pnlLoginControl = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.pnl_top = new System.Windows.Forms.Panel();
            this.pnl_bottom = new System.Windows.Forms.Panel();
            this.pnl_middle = new System.Windows.Forms.Panel();
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.errProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.pnl_top.SuspendLayout();
            this.pnl_bottom.SuspendLayout();
            this.pnl_middle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.helpProvider1.SetShowHelp(this.btnCancel, ((bool)(resources.GetObject("btnCancel.ShowHelp"))));
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.helpProvider1.SetShowHelp(this.btnOK, ((bool)(resources.GetObject("btnOK.ShowHelp"))));
            this.btnOK.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnHelp
            // 
            resources.ApplyResources(this.btnHelp, "btnHelp");
            this.btnHelp.Name = "btnHelp";
            this.helpProvider1.SetShowHelp(this.btnHelp, ((bool)(resources.GetObject("btnHelp.ShowHelp"))));
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // richTextBoxResetExplanation
            // 
            resources.ApplyResources(this.richTextBoxResetExplanation, "richTextBoxResetExplanation");
            this.richTextBoxResetExplanation.Name = "richTextBoxResetExplanation";
            this.helpProvider1.SetShowHelp(this.richTextBoxResetExplanation, ((bool)(resources.GetObject("richTextBoxResetExplanation.ShowHelp"))));
            // 
            // pnlLoginControl
            // 
            resources.ApplyResources(this.pnlLoginControl, "pnlLoginControl");
            this.pnlLoginControl.Name = "pnlLoginControl";
            this.helpProvider1.SetShowHelp(this.pnlLoginControl, ((bool)(resources.GetObject("pnlLoginControl.ShowHelp"))));
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.helpProvider1.SetShowHelp(this.groupBox1, ((bool)(resources.GetObject("groupBox1.ShowHelp"))));
            this.groupBox1.TabStop = false;
            // 
            // pnl_top
            // 
            this.pnl_top.Controls.Add(this.richTextBoxResetExplanation);
            resources.ApplyResources(this.pnl_top, "pnl_top");
            this.pnl_top.Name = "pnl_top";
            this.helpProvider1.SetShowHelp(this.pnl_top, ((bool)(resources.GetObject("pnl_top.ShowHelp"))));
            // 
            // pnl_bottom
            // 
            this.pnl_bottom.Controls.Add(this.groupBox1);
            this.pnl_bottom.Controls.Add(this.btnOK);
            this.pnl_bottom.Controls.Add(this.btnHelp);
            this.pnl_bottom.Controls.Add(this.btnCancel);
            resources.ApplyResources(this.pnl_bottom, "pnl_bottom");
            this.pnl_bottom.Name = "pnl_bottom";
            this.helpProvider1.SetShowHelp(this.pnl_bottom, ((bool)(resources.GetObject("pnl_bottom.ShowHelp"))));
            // 
            // pnl_middle
            // 
            this.pnl_middle.Controls.Add(this.pnlLoginControl);
            resources.ApplyResources(this.pnl_middle, "pnl_middle");
            this.pnl_middle.Name = "pnl_middle";
            this.helpProvider1.SetShowHelp(this.pnl_middle, ((bool)(resources.GetObject("pnl_middle.ShowHelp"))));
            // 
            // errProvider
            // 
            this.errProvider.ContainerControl = this;
            resources.ApplyResources(this.errProvider, "errProvider");
            // 
            // frmResetSsoDataLink
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.pnl_middle);
            this.Controls.Add(this.pnl_bottom);
            this.Controls.Add(this.pnl_top);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmResetSsoDataLink";
            this.helpProvider1.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.frmResetSsoDataLink_HelpRequested);
            this.pnl_top.ResumeLayout(false);
            this.pnl_bottom.ResumeLayout(false);
            this.pnl_middle.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.errProvider)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion
		#region Properties

		/// <summary>
		/// Gets the repository connection.
		/// </summary>
		public RepositoryConnection RepositoryConnection
		{
			get
			{
				// Returns the connection passed to the constructor; after OK it holds the user
				// name and password copied by Connect.
				return m_repoConnection;
			}
		}
		#endregion
	
		#region Event Handlers
		/// <summary>
		/// Handles the Resize event of the tabpRepository control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void tabpRepository_Resize( object sender, System.EventArgs e )
		{
			ResizeHandler();
		}


		/// <summary>
		/// Handles the Resize event of the frmDWServer control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void frmDWServer_Resize( object sender, System.EventArgs e )
		{
			ResizeHandler();
		}

        /// <summary>
        /// Handles the CheckedChanged event of the rdoWindowsAuthentication control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void rdoWindowsAuthentication_CheckedChanged(object sender, System.EventArgs e)
        {
            SetAuthenticationState();
        }

		/// <summary>
		/// Handles the Click event of the btnSave control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void btnSave_Click( object sender, System.EventArgs e )
		{
			// The && short-circuits: SaveForm is reached only for valid input, and the dialog
			// closes with OK only when both succeed.
			if ( ValidateForm() && SaveForm())
			{
                DialogResult = DialogResult.OK;
				Close();
			}
		}

		/// <summary>
		/// Handles the Click event of the btnCancel control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void btnCancel_Click( object sender, System.EventArgs e )
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		/// <summary>
		/// Handles the Click event of the btnHelp control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void btnHelp_Click( object sender, System.EventArgs e )
		{
			QuateTo.Controls.HelpProvider.Singleton.ShowHelp(QuateTo.Controls.HelpTopics.Admin_ResetSsoDataLink);
		}

		/// <summary>
		/// Handles the HelpRequested event of the frmResetSsoDataLink control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="hlpevent">The <see cref="System.Windows.Forms.HelpEventArgs"/> instance containing the event data.</param>
		private void frmResetSsoDataLink_HelpRequested( object sender, System.Windows.Forms.HelpEventArgs hlpevent )
		{
			QuateTo.Controls.HelpProvider.Singleton.ShowHelp(HelpTopics.Admin_ResetSsoDataLink);
		}
		#endregion
		#region Initialization
		#region LogonLogoff control
		/// <summary>
		/// Initializes the logon control.
		/// </summary>
		private void InitializeLoginControl()
		{
			// The login control is built in code rather than by the designer, and fills
			// pnlLoginControl.
			m_ctlLogin = new COSLoginControl();
            this.pnlLoginControl.Controls.Add(m_ctlLogin);
            #region Set necessary properties

            m_ctlLogin.ShowSavePassword = false;
            m_ctlLogin.Dock = DockStyle.Fill;
            m_ctlLogin.TabIndex = 0;
            #endregion
            // Gives the middle panel the login control's minimum height, since the control is
            // docked to fill it.
            pnl_middle.Height = m_ctlLogin.MinimumSize.Height;
        }
		/// <summary>
		/// Refreshes the logon control.
		/// </summary>
		private void RefreshLoginControl()
		{
			// A null Database fails inside the try below and takes the fallback path.
			AlnoLix.Tools.Configuration.IRepositoryDatabase db = m_refCommonObjectStore.Database;
			#region Set Provider Information

			try
			{
				DWFormsUtilities.SetClientBusy();
				
				COSLoginControlProviders coslcp = Root.GetCOSLoginControlProviders(db.ConnectionString, db.Type, true);
				m_ctlLogin.InitializeProviders(new AuthenticationCredentials("empty", "empty"), coslcp);
			}
			catch (Exception)
			{
				// If fetching or applying the providers fails, the control is initialized with an
				// empty string and no providers, so the dialog still opens.
				m_ctlLogin.InitializeProviders(string.Empty, null);
			}
			finally
			{
				DWFormsUtilities.SetClientReady();
			}
			#endregion
		}
		#endregion
		#region Fields
        private AlnoLix.Tools.Configuration.IRepositoryRegistration				m_refCommonObjectStore;
		private RepositoryConnection m_repoConnection = null;
		private System.Windows.Forms.Label richTextBoxResetExplanation;
		private System.Windows.Forms.Panel pnlLoginControl;
		private QuateTo.Controls.FormsManager	m_windowState;
		private System.Windows.Forms.ErrorProvider	errProvider;
		private System.Windows.Forms.GroupBox groupBox1;
        private Panel pnl_top;
        private Panel pnl_bottom;
        private Panel pnl_middle;
        private Button btnCancel;
        private Button btnOK;
        private Button btnHelp;
		#endregion
		#endregion

        private COSLoginControl m_ctlLogin;
    }
	
}
