/*
 * Runs a Windows Forms dialog that edits an SSO object's name, description, ticket lifetime and
 * link, which is either a local (combined) store or a remote SQL Server or Oracle database. The
 * constructor builds the controls and creates the SSO from the repository node's connection
 * manager. Initialize then localizes the captions, adds the data link control, loads the values
 * and applies the user's rights, in that order. OK runs SaveForm, which validates and saves each
 * tab the user may administer. A changed link is confirmed, tested by logging in, and followed by
 * reconnecting the repository node and transferring authentication objects.
 * m_blnEnableControlEvents mutes the combo and radio handlers while values are set in code.
 */
#region Imports

using System;
using ZalneZa.Common.Extenders;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using QuateTo.Resources;
using AlnoLix.ServerLibrary;
using AlnoLix.Tools.Configuration;
using AlnoLix.Controls;
using AlnoLix.Tools;
using QuateTo.Controls;
using QuateTo.Tools;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Resource;
using HelpProvider = QuateTo.Controls.HelpProvider;

#endregion

namespace AlnoLix.Admin.SnapIn.Forms
{
	public class frmSSO : System.Windows.Forms.Form
	{
		#region Private variables

		private ComboBox cboDatabaseTypes;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.TextBox txtSsoDescription;
		private System.Windows.Forms.TextBox txtSsoName;
		private System.Windows.Forms.Label lblDescription;
		private System.Windows.Forms.Label lblName;
		private System.Windows.Forms.Button btnHelp;
		private System.Windows.Forms.ErrorProvider errorProvider;
		private System.Windows.Forms.TabControl tabMain;
		private System.Windows.Forms.TabPage tabpGeneral;
		private System.Windows.Forms.TabPage tabpConnection;
		private System.Windows.Forms.NumericUpDown numMinutes;
		private System.Windows.Forms.Label lblHours;
		private AlnoLix.OaSsoProvider.SplitLabel slblTicketExpiration;
		private System.Windows.Forms.NumericUpDown numHours;
		private System.Windows.Forms.NumericUpDown numDays;
		private System.Windows.Forms.Label lblTicketExpirationDescription;
		private System.Windows.Forms.Label lblMinutes;
		private System.Windows.Forms.Label lblDays;
		private System.Windows.Forms.Label lblDataLink;
		/// <summary>
		/// Created in InitializeDataLink rather than in InitializeComponent; it takes the position
		/// and size of pnlDataLink.
		/// </summary>
		private AlnoLix.Controls.ctlDataLink ctlDataLink;
		private System.Windows.Forms.Label lblDatabaseTypes;
		private System.Windows.Forms.RadioButton rdoRemoteSso;
		private System.Windows.Forms.RadioButton rdoLocalSso;
		private OpenFileDialog m_refOpenFileDialog;
		/// <summary>
		/// The SSO being edited; FillControls reads it, and SaveGeneralTab and SaveDataLinkTab
		/// write the edits back to it.
		/// </summary>
		private SSO m_refSSO;
		private IRepositoryRegistration m_refCommonObjectStoreConfig;
		private RepositoryNode m_refRepositoryNode;
		/// <summary>
		/// Supplies only the bounds for ctlDataLink and is hidden once the control is placed.
		/// </summary>
		private System.Windows.Forms.Panel pnlDataLink;
		/// <summary>
		/// While false, the combo and remote radio handlers skip reinitializing the data link, so
		/// FillControls can set stored values without them being reset to an empty connection
		/// string.
		/// </summary>
		private bool m_blnEnableControlEvents = true;

		#endregion

		/// <summary>
		/// Create instance of this class.
		/// </summary>
		/// <param name="repositoryNode">RepositoryNode.</param>
		/// <param name="commonObjectStoreConfig">IRepositoryRegistration</param>
		public frmSSO(
			RepositoryNode repositoryNode,
			IRepositoryRegistration commonObjectStoreConfig
		)
		{
			// Any failure while building or loading goes onto the message stack and shows a
			// generic error, and the form object is still returned to the caller.
			try
			{
				InitializeComponent();

				m_refRepositoryNode = repositoryNode;
				m_refCommonObjectStoreConfig = commonObjectStoreConfig;
				m_refSSO = new SSO(m_refRepositoryNode.RepositoryConnectionManager);

				Initialize();
			}
			catch (Exception ex)
			{
				SnapinEnvironment.Singleton.MessageStack.Add(ex);
				SnapinEnvironment.Singleton.Messages.Error(Strings_Snapin.Error_SSOProviders);
			}
		}

		private void Initialize(
				)
		{
			// Manage the form position
			FormsManager fm;
			fm = new FormsManager(this, SnapinEnvironment.Singleton.AdministrationFormsRegistryKey + "\\SSO");

			// InitializeDataLink must run before FillControls, because filling the combo raises
			// SelectedIndexChanged, which calls into ctlDataLink.
			Localize();
			InitializeDataLink();
			FillControls();
			ApplyPermissions();
		}

		private void Localize()
		{
			this.slblTicketExpiration.Text = StringResource.Singleton.GetString("Cap_TicketExpiration");
			this.btnOK.Text = StringResource.Singleton.GetString("Btn_OK");
			this.btnCancel.Text = StringResource.Singleton.GetString("Btn_Cancel");
			this.btnHelp.Text = StringResource.Singleton.GetString("Btn_Help");
		}

		#region Database type helper methods

		/// <summary>
		/// Any selection other than the SQL Server entry, including no selection, maps to Oracle9i.
		/// </summary>
		private DatabaseProviderType GetFromDatabaseTypeCombo()
		{
			if (string.Equals((string) this.cboDatabaseTypes.SelectedItem, Strings.SQLServer))
				return DatabaseProviderType.SqlServer2000;
			else return DatabaseProviderType.Oracle9i;
		}

		private void SetDatabaseTypeCombo(DatabaseProviderType databaseType)
		{
			switch (databaseType)
			{
				case DatabaseProviderType.SqlServer2000:
				// The combined (local) provider has no entry of its own, so the combo shows SQL
				// Server for it.
				case DatabaseProviderType.Combined:
					this.cboDatabaseTypes.SelectedItem = Strings.SQLServer;
					break;
				case DatabaseProviderType.Oracle9i:
					this.cboDatabaseTypes.SelectedItem = Strings.Oracle;
					break;
			}
		}

		#endregion

		#region Permission helper methods

		/// <summary>
		/// Runs last in Initialize so that the link controls depend both on the link right and on
		/// the radio choice loaded by FillControls.
		/// </summary>
		private void ApplyPermissions()
		{
			// Sso administrator
			this.txtSsoName.Enabled								= m_refRepositoryNode.RepositoryConnectionManager.IsSsoAdministrator;
			this.txtSsoDescription.Enabled						= m_refRepositoryNode.RepositoryConnectionManager.IsSsoAdministrator;
			this.numDays.Enabled								= m_refRepositoryNode.RepositoryConnectionManager.IsSsoAdministrator;
			this.numHours.Enabled								= m_refRepositoryNode.RepositoryConnectionManager.IsSsoAdministrator;
			this.numMinutes.Enabled								= m_refRepositoryNode.RepositoryConnectionManager.IsSsoAdministrator;

			// Sso Link administrator
			this.rdoLocalSso.Enabled							= m_refRepositoryNode.RepositoryConnectionManager.IsSsoLinkAdministrator;
			this.rdoRemoteSso.Enabled							= m_refRepositoryNode.RepositoryConnectionManager.IsSsoLinkAdministrator;
			this.lblDatabaseTypes.Enabled						= m_refRepositoryNode.RepositoryConnectionManager.IsSsoLinkAdministrator && this.rdoRemoteSso.Checked;
			this.cboDatabaseTypes.Enabled						= m_refRepositoryNode.RepositoryConnectionManager.IsSsoLinkAdministrator && this.rdoRemoteSso.Checked;
			this.lblDataLink.Enabled							= m_refRepositoryNode.RepositoryConnectionManager.IsSsoLinkAdministrator && this.rdoRemoteSso.Checked;
			this.ctlDataLink.Enabled							= m_refRepositoryNode.RepositoryConnectionManager.IsSsoLinkAdministrator && this.rdoRemoteSso.Checked;
		}

		#endregion

		#region FillControls

		private void FillControls()
		{
			// General tab
			this.txtSsoName.Text									= m_refSSO.Name;
			this.txtSsoDescription.Text							= m_refSSO.Description;

			// Splits the stored total into days, hours and minutes: for example, 1590 minutes
			// gives 1 day, (1590 - 1440) / 60 = 2 hours and 1590 - 1440 - 120 = 30 minutes.
			decimal days										= (decimal) (m_refSSO.ValidMinutes / 1440);
			decimal remainHours									= (decimal) ((m_refSSO.ValidMinutes - (long) days * 24 * 60) / 60);
			decimal remainMinutes								= (decimal) (m_refSSO.ValidMinutes - (long) days * 24 * 60 - (long) remainHours * 60);

			// Each part is clamped to its control's Maximum (89 days, 24 hours, 60 minutes), so a
			// stored lifetime of 100 days shows as 89.
			this.numDays.Value									= days <= this.numDays.Maximum ? days : this.numDays.Maximum;
			this.numHours.Value									= remainHours <= this.numHours.Maximum ? remainHours : this.numHours.Maximum;
			this.numMinutes.Value								= remainMinutes <= this.numMinutes.Maximum ? remainMinutes : this.numMinutes.Maximum;

			// Link tab
			cboDatabaseTypes.Items.Add(Strings.SQLServer);
			cboDatabaseTypes.Items.Add(Strings.Oracle);
			// Events are still enabled here, so this selection raises SelectedIndexChanged and
			// initializes the data link as an empty SQL Server link.
			cboDatabaseTypes.SelectedIndex = 0;

			if (m_refSSO.DatabaseProvider == DatabaseProviderType.Combined)
			{
				// local sso
				this.rdoLocalSso.Checked						= true;
			}
			else
			{
				// external sso
				m_blnEnableControlEvents = false;
				// Events are muted while the combo and radio are set, so the handlers do not wipe
				// the link; the stored provider and connection string are loaded just after.
				SetDatabaseTypeCombo(m_refSSO.DatabaseProvider);

				this.rdoRemoteSso.Checked						= true;
				m_blnEnableControlEvents = true;

				// Initialize Datalink
				ctlDataLink.InitializeDataLinks(m_refSSO.DatabaseProvider, m_refSSO.ConnectionString);
			}
		}

		#endregion

		private void InitializeDataLink()
		{
			ctlDataLink = new ctlDataLink();
			ctlDataLink.Name		= "ctlDataLink";
			ctlDataLink.Top			= pnlDataLink.Top;
			ctlDataLink.Left		= pnlDataLink.Left;
			ctlDataLink.Width		= pnlDataLink.Width;
			ctlDataLink.Height		= pnlDataLink.Height;
			ctlDataLink.Anchor		= AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			ctlDataLink.ConnectionStringChanged += new EventHandler(ctlDataLink_ConnectionStringChanged);
			ctlDataLink.OnHelpEvent += new AlnoLix.Controls.HelpNotificationHandler(ctlDataLink_OnHelpEvent);
			ctlDataLink.Top			= pnlDataLink.Top;
			// Anchored to the bottom, left and right so it widens with the tab page, and error
			// icons are shown at its top-right corner.
			errorProvider.SetIconAlignment(ctlDataLink, ErrorIconAlignment.TopRight);
			this.pnlDataLink.Visible = false;

			this.tabpConnection.Controls.Add(ctlDataLink);
		}

		/// <summary>
		/// Called on every radio change; it enables the link controls by the remote choice alone,
		/// while ApplyPermissions also requires the link administrator right.
		/// </summary>
		private void SetControlState()
		{
			lblDatabaseTypes.Enabled = rdoRemoteSso.Checked;
			cboDatabaseTypes.Enabled = rdoRemoteSso.Checked;
			lblDataLink.Enabled = rdoRemoteSso.Checked;
			ctlDataLink.Enabled = rdoRemoteSso.Checked;

			// Clear error provider
			errorProvider.SetError(this.ctlDataLink, string.Empty);
			ctlDataLink.ClearErrorProvider();
		}

		private void DatabaseTypeChangedHandler()
		{
			if (!m_blnEnableControlEvents)
				return;
			ctlDataLink.InitializeDataLinks(GetFromDatabaseTypeCombo(), string.Empty);
		}

		/// <summary>
		/// The local radio counts as the combined provider; a change is reported when either the
		/// provider or the connection string differs from the SSO's stored values.
		/// </summary>
		private bool DidDataLinkChange()
		{
			DatabaseProviderType databaseProviderType;
			
			if (rdoLocalSso.Checked)
				databaseProviderType = DatabaseProviderType.Combined;
			else
				databaseProviderType = this.GetFromDatabaseTypeCombo();

			if (m_refSSO.DatabaseProvider == databaseProviderType && m_refSSO.ConnectionString == ctlDataLink.ConnectionStringWithoutProvider)
				return false;
			return true;
		}

		/// <summary>
		/// Which tabs are validated and saved depends on the two rights: both saves both, one saves
		/// only its tab, and with neither nothing is saved but the form still closes when
		/// requested.
		/// </summary>
		private void SaveForm(bool closeForm)
		{
			try
			{
				DWFormsUtilities.SetClientBusy();

				// General tab
				if (m_refRepositoryNode.RepositoryConnectionManager.IsSsoAdministrator && m_refRepositoryNode.RepositoryConnectionManager.IsSsoLinkAdministrator)
				{
					// The && stops at a failed general check, so the General tab stays selected
					// with its error shown.
					if (ValidateGeneralTab() && ValidateDataLinkTab())
					{
						SaveGeneralTab();
						SaveDataLinkTab(closeForm);
					}
					else
					{
						return;
					}
				}
				else if (m_refRepositoryNode.RepositoryConnectionManager.IsSsoAdministrator && !m_refRepositoryNode.RepositoryConnectionManager.IsSsoLinkAdministrator)
				{
					if (ValidateGeneralTab())
					{
						SaveGeneralTab();
					}
					else
					{
						return;
					}
				}
				else if (!m_refRepositoryNode.RepositoryConnectionManager.IsSsoAdministrator && m_refRepositoryNode.RepositoryConnectionManager.IsSsoLinkAdministrator)
				{
					if (ValidateDataLinkTab())
					{
						SaveDataLinkTab(closeForm);
					}
					else
					{
						return;
					}
				}

				if (closeForm)
				{
					// Close form
					this.DialogResult = DialogResult.OK;
					Close();
				}
			}
			catch (Exception ex)
			{
				// An exception here skips the Close, so the dialog stays open after the message is
				// shown.
				UIExceptionHandler.ShowMessageBox(ex, null);
			}
			finally
			{
				// Runs on every path, including the early returns after a failed validation.
				DWFormsUtilities.SetClientReady();
			}
		}

		private void SaveGeneralTab()
		{
			m_refSSO.Name											= this.txtSsoName.Text;
			m_refSSO.Description									= this.txtSsoDescription.Text;

			// Recombines the parts into minutes: 1 day, 2 hours and 30 minutes gives 1440 + 120 +
			// 30 = 1590.
			m_refSSO.ValidMinutes	= (long) numDays.Value * 60 * 24
									+ (long) numHours.Value * 60
									+ (long) numMinutes.Value;
		}

		private void SaveDataLinkTab(bool withFormClose)
		{
			// An unchanged link skips both the confirmation and the reconnect.
			if (!DidDataLinkChange())
				return;

			// If the user does not answer Yes, the SSO keeps its old link and SaveForm still
			// closes the form.
			if (SnapinEnvironment.Singleton.Messages.Question(Strings_Snapin_Forms.Question_ChangeSsoDataLink.RTranslate()) == QuestionResult.Yes)
			{
				// Set local or remote sso.
				if (rdoLocalSso.Checked)
				{
					m_refSSO.SetCombined();
				}
				else
				{
					switch (this.GetFromDatabaseTypeCombo())
					{
						case DatabaseProviderType.SqlServer2000:
							m_refSSO.SetSqlServerConnectionString(ctlDataLink.ConnectionStringWithoutProvider, false);
							break;
						case DatabaseProviderType.Oracle9i:
							m_refSSO.SetOracle9iConnectionString(ctlDataLink.ConnectionStringWithoutProvider, false);
							break;
					}
				}

				// Login to back database for shift all authentication rows
				DWCoreDataObject dwCoreDataObject = new DWCoreDataObject();
				try
				{
					// For a remote link, a login with empty credentials is tried against the new
					// database first, so an outdated or missing repository is caught before the
					// repository node reconnects.
					if (rdoRemoteSso.Checked)
					{
						dwCoreDataObject = new DWCoreDataObject(m_refSSO.ConnectionString, m_refSSO.DatabaseProvider);
						((IDWCoreSSO) dwCoreDataObject).LoginSso(string.Empty, string.Empty, false);
						dwCoreDataObject.Close();
					}

					m_refRepositoryNode.ConnectDisconnect();
					m_refRepositoryNode.ConnectDisconnect();

					m_refRepositoryNode.RepositoryConnectionManager.TreeRoot.SsoManagement.TransferAuthenticationObjectsToAuthorization();

					m_refRepositoryNode.ConnectDisconnect();
				}
				catch (DWCoreNotSupportedDatabaseVersionException ex1)
				{
					SnapinEnvironment.Singleton.MessageStack.Add(ex1);
					SnapinEnvironment.Singleton.Messages.Error(Strings_Snapin_Forms.Error_SSOLink_DBOutOfDate);
					// Set back to local sso.
					m_refSSO.SetSqlServerConnectionString(string.Empty, false);
					this.rdoLocalSso.Checked = true;
					m_refSSO.SetCombined();
					if (rdoRemoteSso.Checked)
						dwCoreDataObject.Close();
				}
				catch (DWCoreMissingRepositoryException ex2)
				{
					SnapinEnvironment.Singleton.MessageStack.Add(ex2);
					SnapinEnvironment.Singleton.Messages.Error(Strings_Snapin_Forms.Error_SSOLink_MissingRepository);
					// Set back to local sso.
					m_refSSO.SetSqlServerConnectionString(string.Empty, false);
					this.rdoLocalSso.Checked = true;
					m_refSSO.SetCombined();
					if (rdoRemoteSso.Checked)
						dwCoreDataObject.Close();
				}
			}
		}

		#region Validate Controls

		/// <summary>
		/// Selects the General tab first so any error icon set here is visible; the name is trimmed
		/// in place, so spaces alone count as an empty name.
		/// </summary>
		private bool ValidateGeneralTab()
		{
			tabMain.SelectedIndex = 0;

			this.txtSsoName.Text										= this.txtSsoName.Text.Trim();

			errorProvider.SetError(this.txtSsoName, string.Empty);
			errorProvider.SetError(this.numDays, string.Empty);
			errorProvider.SetError(this.numHours, string.Empty);
			errorProvider.SetError(this.numMinutes, string.Empty);

			// SSO name?
			if (this.txtSsoName.Text == string.Empty)
			{
				errorProvider.SetError(this.txtSsoName, StringResource.Singleton.GetString("Msg_Error_Invalid_SSO_Name"));
				return false;
			}

			// Valid minutes days, hours, minuts enabled
			if (this.numDays.Value == 0 && numHours.Value == 0 && numMinutes.Value == 0)
			{
				errorProvider.SetError(this.numDays, StringResource.Singleton.GetString("Msg_Error_InvalidTime"));
				errorProvider.SetError(this.numHours, StringResource.Singleton.GetString("Msg_Error_InvalidTime"));
				errorProvider.SetError(this.numMinutes, StringResource.Singleton.GetString("Msg_Error_InvalidTime"));
				return false;
			}

			// Valid minutes days, hours, minuts max value enabled
			if (this.numDays.Value > this.numDays.Maximum)
			{
				errorProvider.SetError(this.numDays, StringResource.Singleton.GetString("Msg_Error_ValueToLarge"));
				return false;
			}
			if (this.numHours.Value > this.numHours.Maximum)
			{
				errorProvider.SetError(this.numHours, StringResource.Singleton.GetString("Msg_Error_ValueToLarge"));
				return false;
			}
			if (this.numMinutes.Value > this.numMinutes.Maximum)
			{
				errorProvider.SetError(this.numMinutes, StringResource.Singleton.GetString("Msg_Error_ValueToLarge"));
				return false;
			}
			return true;
		}

		/// <summary>
		/// Selects the Connection tab first so its error icon is visible; the local choice always
		/// passes, and the remote choice needs a non-empty connection string.
		/// </summary>
		private bool ValidateDataLinkTab()
		{
			tabMain.SelectedIndex = 1;

			// Clear error provider
			errorProvider.SetError(this.ctlDataLink, string.Empty);
			ctlDataLink.ClearErrorProvider();

			// No connection string name?
			if ((rdoRemoteSso.Checked) && ctlDataLink.ConnectionStringWithoutProvider == string.Empty)
			{
				errorProvider.SetError(this.ctlDataLink, StringResource.Singleton.GetString("Msg_Sso_Properties_Database_RemoteSsoDatabaseNotDefined"));
				return false;
			}
			return true;
		}

		/// <summary>
		/// Runs on each connection string change and tries a login against the entered database so
		/// that problems show as an error icon at once; it returns false only for an empty string.
		/// </summary>
		private bool ValidateDataLinkTabByConnectionStringChanged()
		{
			tabMain.SelectedIndex = 1;

			// Clear error provider
			errorProvider.SetError(this.ctlDataLink, string.Empty);
			ctlDataLink.ClearErrorProvider();

			// No connection string name?
			if (rdoRemoteSso.Checked)
			{
				if (ctlDataLink.ConnectionStringWithoutProvider == string.Empty)
				{
					errorProvider.SetError(
						this.ctlDataLink,
						StringResource.Singleton.GetString("Msg_Sso_Properties_Database_RemoteSsoDatabaseNotDefined")
					);
					return false;
				}

				DWCoreDataObject _DWCoreDataObject = new DWCoreDataObject();
				try
				{
					if (rdoRemoteSso.Checked)
					{
						_DWCoreDataObject = new DWCoreDataObject(ctlDataLink.ConnectionStringWithoutProvider, GetFromDatabaseTypeCombo());
						((IDWCoreSSO) _DWCoreDataObject).LoginSso(string.Empty, string.Empty, false);
						_DWCoreDataObject.Close();
					}
				}
				catch (DWCoreMissingRepositoryException ex)
				{
					// A missing repository shows the exception's message, while an unsupported
					// version shows a fixed text.
					errorProvider.SetError(ctlDataLink, ex.Message);
					if (rdoRemoteSso.Checked)
						_DWCoreDataObject.Close();
				}
				catch (DWCoreNotSupportedDatabaseVersionException)
				{
					errorProvider.SetError(ctlDataLink, Strings_Snapin_Forms.Error_SSOLink_DBOutOfDate);
					if (rdoRemoteSso.Checked)
						_DWCoreDataObject.Close();
				}
				catch {}
			}
			return true;
		}

		#endregion

		#region Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSSO));
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.numMinutes = new System.Windows.Forms.NumericUpDown();
			this.lblHours = new System.Windows.Forms.Label();
			this.txtSsoDescription = new System.Windows.Forms.TextBox();
			this.txtSsoName = new System.Windows.Forms.TextBox();
			this.lblDescription = new System.Windows.Forms.Label();
			this.lblName = new System.Windows.Forms.Label();
			this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
			this.btnHelp = new System.Windows.Forms.Button();
			this.tabMain = new System.Windows.Forms.TabControl();
			this.tabpGeneral = new System.Windows.Forms.TabPage();
			this.lblDays = new System.Windows.Forms.Label();
			this.lblMinutes = new System.Windows.Forms.Label();
			this.lblTicketExpirationDescription = new System.Windows.Forms.Label();
			this.numDays = new System.Windows.Forms.NumericUpDown();
			this.numHours = new System.Windows.Forms.NumericUpDown();
			this.tabpConnection = new System.Windows.Forms.TabPage();
			this.pnlDataLink = new System.Windows.Forms.Panel();
			this.cboDatabaseTypes = new System.Windows.Forms.ComboBox();
			this.rdoRemoteSso = new System.Windows.Forms.RadioButton();
			this.rdoLocalSso = new System.Windows.Forms.RadioButton();
			this.lblDatabaseTypes = new System.Windows.Forms.Label();
			this.lblDataLink = new System.Windows.Forms.Label();
			this.slblTicketExpiration = new AlnoLix.OaSsoProvider.SplitLabel();
			this.m_refOpenFileDialog = new System.Windows.Forms.OpenFileDialog();
			((System.ComponentModel.ISupportInitialize)(this.numMinutes)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
			this.tabMain.SuspendLayout();
			this.tabpGeneral.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numDays)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numHours)).BeginInit();
			this.tabpConnection.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnCancel
			// 
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOK
			// 
			resources.ApplyResources(this.btnOK, "btnOK");
			this.btnOK.Name = "btnOK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// numMinutes
			// 
			resources.ApplyResources(this.numMinutes, "numMinutes");
			this.numMinutes.Maximum = new decimal(new int[] {
            60,
            0,
            0,
            0});
			this.numMinutes.Name = "numMinutes";
			// 
			// lblHours
			// 
			resources.ApplyResources(this.lblHours, "lblHours");
			this.lblHours.Name = "lblHours";
			// 
			// txtSsoDescription
			// 
			resources.ApplyResources(this.txtSsoDescription, "txtSsoDescription");
			this.txtSsoDescription.Name = "txtSsoDescription";
			// 
			// txtSsoName
			// 
			resources.ApplyResources(this.txtSsoName, "txtSsoName");
			this.txtSsoName.Name = "txtSsoName";
			// 
			// lblDescription
			// 
			resources.ApplyResources(this.lblDescription, "lblDescription");
			this.lblDescription.Name = "lblDescription";
			// 
			// lblName
			// 
			resources.ApplyResources(this.lblName, "lblName");
			this.lblName.Name = "lblName";
			// 
			// errorProvider
			// 
			this.errorProvider.ContainerControl = this;
			resources.ApplyResources(this.errorProvider, "errorProvider");
			// 
			// btnHelp
			// 
			resources.ApplyResources(this.btnHelp, "btnHelp");
			this.btnHelp.Name = "btnHelp";
			this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
			// 
			// tabMain
			// 
			resources.ApplyResources(this.tabMain, "tabMain");
			this.tabMain.Controls.Add(this.tabpGeneral);
			this.tabMain.Controls.Add(this.tabpConnection);
			this.tabMain.Name = "tabMain";
			this.tabMain.SelectedIndex = 0;
			// 
			// tabpGeneral
			// 
			this.tabpGeneral.Controls.Add(this.lblDays);
			this.tabpGeneral.Controls.Add(this.lblMinutes);
			this.tabpGeneral.Controls.Add(this.lblTicketExpirationDescription);
			this.tabpGeneral.Controls.Add(this.numDays);
			this.tabpGeneral.Controls.Add(this.numHours);
			this.tabpGeneral.Controls.Add(this.lblName);
			this.tabpGeneral.Controls.Add(this.numMinutes);
			this.tabpGeneral.Controls.Add(this.lblHours);
			this.tabpGeneral.Controls.Add(this.txtSsoDescription);
			this.tabpGeneral.Controls.Add(this.txtSsoName);
			this.tabpGeneral.Controls.Add(this.lblDescription);
			resources.ApplyResources(this.tabpGeneral, "tabpGeneral");
			this.tabpGeneral.Name = "tabpGeneral";
			// 
			// lblDays
			// 
			resources.ApplyResources(this.lblDays, "lblDays");
			this.lblDays.Name = "lblDays";
			// 
			// lblMinutes
			// 
			resources.ApplyResources(this.lblMinutes, "lblMinutes");
			this.lblMinutes.Name = "lblMinutes";
			// 
			// lblTicketExpirationDescription
			// 
			resources.ApplyResources(this.lblTicketExpirationDescription, "lblTicketExpirationDescription");
			this.lblTicketExpirationDescription.Name = "lblTicketExpirationDescription";
			// 
			// numDays
			// 
			resources.ApplyResources(this.numDays, "numDays");
			this.numDays.Maximum = new decimal(new int[] {
            89,
            0,
            0,
            0});
			this.numDays.Name = "numDays";
			this.numDays.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			// 
			// numHours
			// 
			resources.ApplyResources(this.numHours, "numHours");
			this.numHours.Maximum = new decimal(new int[] {
            24,
            0,
            0,
            0});
			this.numHours.Name = "numHours";
			// 
			// tabpConnection
			// 
			this.tabpConnection.Controls.Add(this.pnlDataLink);
			this.tabpConnection.Controls.Add(this.cboDatabaseTypes);
			this.tabpConnection.Controls.Add(this.rdoRemoteSso);
			this.tabpConnection.Controls.Add(this.rdoLocalSso);
			this.tabpConnection.Controls.Add(this.lblDatabaseTypes);
			this.tabpConnection.Controls.Add(this.lblDataLink);
			resources.ApplyResources(this.tabpConnection, "tabpConnection");
			this.tabpConnection.Name = "tabpConnection";
			// 
			// pnlDataLink
			// 
			resources.ApplyResources(this.pnlDataLink, "pnlDataLink");
			this.pnlDataLink.Name = "pnlDataLink";
			// 
			// cboDatabaseTypes
			// 
			resources.ApplyResources(this.cboDatabaseTypes, "cboDatabaseTypes");
			this.cboDatabaseTypes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboDatabaseTypes.Name = "cboDatabaseTypes";
			this.cboDatabaseTypes.SelectedIndexChanged += new System.EventHandler(this.cboDatabaseTypes_SelectedIndexChanged);
			// 
			// rdoRemoteSso
			// 
			resources.ApplyResources(this.rdoRemoteSso, "rdoRemoteSso");
			this.rdoRemoteSso.Name = "rdoRemoteSso";
			this.rdoRemoteSso.CheckedChanged += new System.EventHandler(this.rdoRemoteSso_CheckedChanged);
			// 
			// rdoLocalSso
			// 
			resources.ApplyResources(this.rdoLocalSso, "rdoLocalSso");
			this.rdoLocalSso.Name = "rdoLocalSso";
			this.rdoLocalSso.CheckedChanged += new System.EventHandler(this.rdoLocalSso_CheckedChanged);
			// 
			// lblDatabaseTypes
			// 
			resources.ApplyResources(this.lblDatabaseTypes, "lblDatabaseTypes");
			this.lblDatabaseTypes.Name = "lblDatabaseTypes";
			// 
			// lblDataLink
			// 
			resources.ApplyResources(this.lblDataLink, "lblDataLink");
			this.lblDataLink.Name = "lblDataLink";
			// 
			// slblTicketExpiration
			// 
			this.slblTicketExpiration.BackColor = System.Drawing.SystemColors.Control;
			this.slblTicketExpiration.Caption = "lblLabel";
			resources.ApplyResources(this.slblTicketExpiration, "slblTicketExpiration");
			this.slblTicketExpiration.Name = "slblTicketExpiration";
			// 
			// frmSSO
			// 
			this.AcceptButton = this.btnOK;
			resources.ApplyResources(this, "$this");
			this.CancelButton = this.btnCancel;
			this.Controls.Add(this.tabMain);
			this.Controls.Add(this.btnHelp);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmSSO";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.frmSSO_HelpRequested);
			this.Resize += new System.EventHandler(this.frmSSO_Resize);
			((System.ComponentModel.ISupportInitialize)(this.numMinutes)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
			this.tabMain.ResumeLayout(false);
			this.tabpGeneral.ResumeLayout(false);
			this.tabpGeneral.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numDays)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numHours)).EndInit();
			this.tabpConnection.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		
		private void frmSSO_Resize(object sender, EventArgs e)
		{
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			SaveForm(true);
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		/// <summary>
		/// Clears the old link errors before the data link is reset for the newly chosen database
		/// type.
		/// </summary>
		private void cboDatabaseTypes_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (!m_blnEnableControlEvents)
				return;

			// Clear error provider
			errorProvider.SetError(this.ctlDataLink, string.Empty);
			ctlDataLink.ClearErrorProvider();

			this.DatabaseTypeChangedHandler();
		}

		private void rdoLocalSso_CheckedChanged(object sender, EventArgs e)
		{
			SetControlState();
		}

		private void rdoRemoteSso_CheckedChanged(object sender, EventArgs e)
		{
			// CheckedChanged fires both when the radio is checked and when it is cleared, so
			// switching either way resets the data link to the combo's type with an empty
			// connection string.
			SetControlState();
			if (!m_blnEnableControlEvents)
				return;

			// Call event handler
			DatabaseTypeChangedHandler();
		}

		private void btnHelp_Click(object sender, EventArgs e)
		{
			HelpProvider.Singleton.ShowHelp(HelpTopics.Admin_SnapInView_Properties_SSO);
		}
		
		private void frmSSO_HelpRequested(object sender, HelpEventArgs hlpevent)
		{
			HelpProvider.Singleton.ShowHelp(HelpTopics.Admin_SnapInView_Properties_SSO);
		}

		private void ctlDataLink_ConnectionStringChanged(object sender, EventArgs e)
		{
			ValidateDataLinkTabByConnectionStringChanged();
		}

		/// <summary>
		/// Chooses the help topic by the combo's database type; GetFromDatabaseTypeCombo returns
		/// only these two values, so one topic is always shown.
		/// </summary>
		private void ctlDataLink_OnHelpEvent(object sender, EventArgs e)
		{
			switch (this.GetFromDatabaseTypeCombo())
			{
				case DatabaseProviderType.SqlServer2000:
					HelpProvider.Singleton.ShowHelp(HelpTopics.Admin_Common_CreateSsoLinkSqlServer);
					break;
				case DatabaseProviderType.Oracle9i:
					HelpProvider.Singleton.ShowHelp(HelpTopics.Admin_Common_CreateSsoLinkOracle);
					break;
			}
		}
	}
}
