/*
 * Modal dialog that checks a chosen update script against the current and previously recorded
 * database versions, then runs it on a worker thread against SQL Server or Oracle and refreshes
 * the SSO provider assemblies from a provider folder. Both constructors go through Init, which
 * fills the fields, builds and localizes the controls, and derives default script and provider
 * paths. Pressing OK validates the script, confirms the provider folder and hands off to UpdateDB.
 * The worker thread reports back through Invoke to UpdateSsoProviders and DataBaseUpdated. Two
 * flags tie it together: m_UpdateInProgress blocks closing, and m_DBUpdateFinished makes the next
 * OK close the dialog.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using System.Reflection;
using System.IO;
using System.Drawing;
using System.Text.RegularExpressions;
using System.ComponentModel;
using QuateTo.Resources;
using QuateTo.Controls;
using QuateTo.Tools;
using AlnoLix.Controls;
using AlnoLix.Global;
using AlnoLix.Resource;
using AlnoLix.Tools;
using AlnoLix.Tools.Configuration;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Administration;
using AlnoLix.Tree;
using System.Linq;
using AlnoLix.ServerAPI.Database;

using ZalneZa.Repository;
using ZalneZa.Repository.Sso;
using HelpProvider = QuateTo.Controls.HelpProvider;
using DatabaseProviderType = AlnoLix.Tools.Configuration.DatabaseProviderType;

namespace AlnoLix.Controls
{
	public class frmUpdateDatabase : System.Windows.Forms.Form
	{
		#region Controls
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		/// <summary>
		/// Created with the form but stays unconfigured and hidden until InitializeBusyBar runs; it
		/// covers the path inputs while the script executes.
		/// </summary>
		private BusyBar2 m_BusyBar = new BusyBar2();
		private System.Windows.Forms.TextBox txtScriptPath;
		private System.Windows.Forms.Label lblScriptPath;
		private System.Windows.Forms.Button btnFileDialog;
		private System.Windows.Forms.OpenFileDialog openFileDialog;
		private System.Windows.Forms.ErrorProvider errorProviderPath;
		private Icon m_Icon = null;
		/// <summary>
		/// Supplies the database type, the connection string and the stored old version strings
		/// that drive validation and script execution.
		/// </summary>
		private IRepositoryRegistration m_refCommonObjectStore;

		private string m_ProductName = String.Empty;
		private string m_binFolder = String.Empty;
		private System.Windows.Forms.GroupBox splitter;
		private System.Windows.Forms.Button btnHelp;
		private System.Windows.Forms.Button btnProviderFolder;
		private System.Windows.Forms.Label lblProviderPath;
		private System.Windows.Forms.TextBox txtProviderPath;
		private FolderBrowserDialog folderBrowserDialog;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Set once a result message is shown; after that OK closes the dialog instead of starting
		/// another update.
		/// </summary>
		private bool m_DBUpdateFinished = false;
		/// <summary>
		/// True while the worker thread runs; frmUpdateDatabase_Closing refuses to close the form
		/// while it is set.
		/// </summary>
		private bool m_UpdateInProgress = false;
		#endregion

		#region Properties
		#endregion

		#region Constructor
		/// <summary>
		/// Constructor.
		/// </summary>
		public frmUpdateDatabase(IRepositoryRegistration comObjStore , String productName , String binFolder, Icon dialogIcon, Root root)
		{
            // The calling assembly is captured here, so its folder becomes the default bin folder
            // when none is passed.
            Init(comObjStore, dialogIcon, productName, binFolder, root, Assembly.GetCallingAssembly());
            // Appends the full relative script path for the database type to the bin folder, e.g.
            // "C:\App" gives "C:\App\sql\sqlserver\BSA Update SQL Server.sql".
            SetScriptPath(m_binFolder, false);
		}

        public frmUpdateDatabase(IRepositoryRegistration comObjStore , String productName , String binFolder, String scriptFolder, Icon dialogIcon, Root root)
		{
            Init(comObjStore, dialogIcon, productName, binFolder, root, Assembly.GetCallingAssembly());
		
            // remove a trailing directory separator from the script folder
            string tempStr = scriptFolder;
            // A null or empty script folder falls back to the bin folder, which Init has already
            // made non-empty.
            if (tempStr == null)
				tempStr = m_binFolder;
			else if (tempStr.Length<=0)
				tempStr = m_binFolder;			

			// Trims one trailing separator so the appended file name, which starts with a
			// separator, does not double it: "C:\scripts\" becomes "C:\scripts".
			if (tempStr[tempStr.Length-1]==Path.DirectorySeparatorChar)
				tempStr = tempStr.Substring(0 , tempStr.Length-1);						
			// Only the file name is appended here, giving e.g. "C:\scripts\BSA Update SQL
			// Server.sql".
			SetScriptPath(tempStr , true);
		}
		#endregion

		#region Dispose
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion        

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmUpdateDatabase));
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.txtScriptPath = new System.Windows.Forms.TextBox();
            this.lblScriptPath = new System.Windows.Forms.Label();
            this.btnFileDialog = new System.Windows.Forms.Button();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.errorProviderPath = new System.Windows.Forms.ErrorProvider(this.components);
            this.btnHelp = new System.Windows.Forms.Button();
            this.splitter = new System.Windows.Forms.GroupBox();
            this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.btnProviderFolder = new System.Windows.Forms.Button();
            this.lblProviderPath = new System.Windows.Forms.Label();
            this.txtProviderPath = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.errorProviderPath)).BeginInit();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // txtScriptPath
            // 
            resources.ApplyResources(this.txtScriptPath, "txtScriptPath");
            this.txtScriptPath.Name = "txtScriptPath";
            // 
            // lblScriptPath
            // 
            resources.ApplyResources(this.lblScriptPath, "lblScriptPath");
            this.lblScriptPath.Name = "lblScriptPath";
            // 
            // btnFileDialog
            // 
            resources.ApplyResources(this.btnFileDialog, "btnFileDialog");
            this.btnFileDialog.Name = "btnFileDialog";
            this.btnFileDialog.Click += new System.EventHandler(this.btnFileDialog_Click);
            // 
            // errorProviderPath
            // 
            this.errorProviderPath.ContainerControl = this;
            resources.ApplyResources(this.errorProviderPath, "errorProviderPath");
            // 
            // btnHelp
            // 
            resources.ApplyResources(this.btnHelp, "btnHelp");
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Click += new System.EventHandler(this.btn_Help_Click);
            // 
            // splitter
            // 
            resources.ApplyResources(this.splitter, "splitter");
            this.splitter.Name = "splitter";
            this.splitter.TabStop = false;
            // 
            // folderBrowserDialog
            // 
            this.folderBrowserDialog.ShowNewFolderButton = false;
            // 
            // btnProviderFolder
            // 
            resources.ApplyResources(this.btnProviderFolder, "btnProviderFolder");
            this.btnProviderFolder.Name = "btnProviderFolder";
            this.btnProviderFolder.Click += new System.EventHandler(this.BtnProviderFolderClick);
            // 
            // lblProviderPath
            // 
            resources.ApplyResources(this.lblProviderPath, "lblProviderPath");
            this.lblProviderPath.Name = "lblProviderPath";
            // 
            // txtProviderPath
            // 
            resources.ApplyResources(this.txtProviderPath, "txtProviderPath");
            this.txtProviderPath.Name = "txtProviderPath";
            // 
            // frmUpdateDatabase
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.btnProviderFolder);
            this.Controls.Add(this.lblProviderPath);
            this.Controls.Add(this.txtProviderPath);
            this.Controls.Add(this.splitter);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.btnFileDialog);
            this.Controls.Add(this.lblScriptPath);
            this.Controls.Add(this.txtScriptPath);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmUpdateDatabase";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmUpdateDatabase_Closing);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.frmUpdateDatabase_HelpRequested);
            ((System.ComponentModel.ISupportInitialize)(this.errorProviderPath)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion

		#region Helper

        private Root _root;

        /// <summary>
        /// Returns the folder holding the assembly file, without a trailing separator; a drive root
        /// such as "C:\" comes back as "C:".
        /// </summary>
        private static string GetBinFolder(Assembly asm )
		{              
			String binFolder = Directory.GetParent(asm.Location).FullName;			
			if (binFolder[binFolder.Length-1]==Path.DirectorySeparatorChar)
				binFolder = binFolder.Substring(0 , binFolder.Length-1);
						
			return binFolder;
		}

        /// <summary>
        /// Null when the dialog was created without a root, which makes UpdateSsoProviders skip its
        /// work.
        /// </summary>
        private SsoManagement SsoManagement
        {
            get
            {
                if (_root == null)
                {
                    return null;
                }

                return _root.SsoManagement;
            }
        }

        /// <summary>
        /// False without a root; otherwise reflects the root's connection state.
        /// </summary>
        private bool IsLoggedIn
        {
            get
            {
                if (_root == null)
                {
                    return false;
                }

                return _root.Connected;
            }
        }

		/// <summary>
		/// Replaces designer texts with resource strings. It reads m_Icon, so Init must assign the
		/// icon before calling it.
		/// </summary>
		private void LocalizeForm()
		{
			this.Text = StringResource.Singleton.GetStringWithReplace("Dialog_UpdateDatabase_Title" );
			lblScriptPath.Text = StringResource.Singleton.GetString("Dialog_UpdateDatabase_ScriptPath_Label");
			lblProviderPath.Text = StringResource.Singleton.GetString("Dialog_UpdateDatabase_ProviderPath_Label");

			this.Icon = m_Icon;			
			btnOK.Text		= StringResource.Singleton.GetString("Btn_OK");
			btnCancel.Text	= StringResource.Singleton.GetString("Btn_Cancel");
			btnHelp.Text	= StringResource.Singleton.GetString("Btn_Help");
			
			btnFileDialog.Image	= AlnoLix.Resource.ImageManager.Singleton.GetImage(AlnoLix.Resource.Images.Btn_SelectObject);
			btnProviderFolder.Image	= AlnoLix.Resource.ImageManager.Singleton.GetImage(AlnoLix.Resource.Images.Btn_SelectObject);
		}

		/// <summary>
		/// Initializes the shared help provider on first use from the bin folder and current UI
		/// culture; if it is still unavailable, the request is ignored.
		/// </summary>
		private void ShowHelp(){			
			HelpProvider helpProvider;
			helpProvider = HelpProvider.Singleton;
			if (helpProvider == null && m_binFolder.Length > 0){
				HelpProvider.Initialize(this , m_binFolder , System.Threading.Thread.CurrentThread.CurrentUICulture.Name);
				helpProvider = HelpProvider.Singleton;
			}
			if (helpProvider != null){
				helpProvider.ShowHelp(HelpTopics.UpdateDatabaseDlg);
			}
		}

		/// <summary>
		/// Lays the busy bar over the script path row, 10 pixels above the text box and as wide as
		/// the span from the text box to its browse button. It relies on InitializeComponent having
		/// positioned those controls first.
		/// </summary>
		private void InitializeBusyBar()
		{    
			m_BusyBar.BusyBar.AutoProgressSpeed = 254;
			m_BusyBar.BusyBar.Name = "m_BusyBar";
			m_BusyBar.BusyBar.NormalImage		= AlnoLix.Resource.ImageManager.Singleton.GetImage(AlnoLix.Resource.Images.Progress_Background);
			m_BusyBar.BusyBar.PointImage		= AlnoLix.Resource.ImageManager.Singleton.GetImage(AlnoLix.Resource.Images.Progress_PointList);
			m_BusyBar.BusyBar.ProgressType		= BusyBarExt.BusyBarExtTypeConstants.typeAutoProgress;
			m_BusyBar.BusyBar.ProgressStyle		= BusyBarExt.BusyBarExtStyleConstants.styleFlowing;
			m_BusyBar.BusyBar.ShowBorder		= false;

			m_BusyBar.Show3DBackground			= true;
			m_BusyBar.LeftBusyBarImage.Image	= AlnoLix.Resource.ImageManager.Singleton.GetImage(AlnoLix.Resource.Images.Left , 2);
			m_BusyBar.RightBusyBarImage.Image	= AlnoLix.Resource.ImageManager.Singleton.GetImage(AlnoLix.Resource.Images.Right , 2);
            
			m_BusyBar.Left						= txtScriptPath.Left;
			m_BusyBar.Top						= txtScriptPath.Top - 10;
			m_BusyBar.Size						= new Size(btnFileDialog.Right-txtScriptPath.Left , m_BusyBar.Height);
			m_BusyBar.Visible					= false;
			m_BusyBar.Anchor					= AnchorStyles.Top|AnchorStyles.Bottom|AnchorStyles.Left|AnchorStyles.Right;
        
			this.Controls.Add(m_BusyBar);
		}

		/// <summary>
		/// Hides every input and disables OK and Cancel so that no second update can start and no
		/// parameter can change mid-run; nothing re-enables Cancel afterwards.
		/// </summary>
		private void ShowBusyBar()
		{
			lblScriptPath.Visible = false;
			txtScriptPath.Visible = false;
			btnFileDialog.Visible = false;
			lblProviderPath.Visible = false;
			txtProviderPath.Visible = false;
			btnProviderFolder.Visible = false;
			btnOK.Enabled = false;
			btnCancel.Enabled = false;
			btnHelp.Visible = false;
			btnHelp.Enabled = false;
			m_BusyBar.BusyBar.Start();
			m_BusyBar.Visible = true;
		}

		private void HideBusyBar()
		{
			m_BusyBar.BusyBar.Stop();
			m_BusyBar.Visible = false;            
		}

		/// <summary>
		/// Starts the script run on a separate thread so the UI keeps animating. Only a failure to
		/// create or start the thread is caught here; failures inside the thread are handled by
		/// UpdateDBThread.
		/// </summary>
		private void UpdateDB()
		{
			try
			{
				this.ShowBusyBar();				
				Thread t = new Thread(new ThreadStart(this.UpdateDBThread));
				t.Start();
			}
			catch 
			{
				DataBaseUpdated(false);
			}
		}

		/// <summary>
		/// Runs on the worker thread, so every control access and UI call is marshalled back with
		/// Invoke.
		/// </summary>
		private void UpdateDBThread()
		{
			try
			{
				m_UpdateInProgress = true;
				// The script path is read through Invoke because the text box belongs to the UI
				// thread.
				string scriptPath = (string)this.Invoke(new Func<string>(() => txtScriptPath.Text));
				// A database type other than the three listed executes nothing and leaves
				// _updateSuccessful false, so SSO providers are skipped but DataBaseUpdated(true)
				// still runs.
				switch(m_refCommonObjectStore.Database.Type)
				{
					case DatabaseProviderType.SQLServer:
                    {
						ISqlServerAdministration administrationAPI;
                        administrationAPI = (ISqlServerAdministration)AlnoLix.ServerLibrary.Administration.DatabaseAdministration(m_refCommonObjectStore.Database.ConnectionString, DatabaseProviderType.SQLServer, String.Empty);
						administrationAPI.ExecuteNonQueries(scriptPath , true);
						_updateSuccessful = true;
						break;
                    }
					case DatabaseProviderType.Oracle:
					case DatabaseProviderType.OracleODP:
                    {
						IOracleServerAdministration administrationAPI;
                        // Both Oracle variants request the administration API with the OracleODP
                        // provider type.
                        administrationAPI = (IOracleServerAdministration)AlnoLix.ServerLibrary.Administration.DatabaseAdministration(m_refCommonObjectStore.Database.ConnectionString, DatabaseProviderType.OracleODP, String.Empty);
						administrationAPI.ExecuteNonQueries(scriptPath , true);
						_updateSuccessful = true;
						break;
                    }
				}

                // Runs synchronously on the UI thread after the script, before the success
                // message. It needs that thread because it reads txtProviderPath.
                this.Invoke(new MethodInvoker(UpdateSsoProviders));

				this.Invoke(new MethodInvoker(() => DataBaseUpdated(true)));
			}
			catch (Exception e)
			{
				// On any failure the bar is hidden, the exception is shown, and the flag is
				// cleared before Close so the Closing handler does not cancel it.
				this.Invoke(new MethodInvoker(() =>
				{
					this.HideBusyBar();
					CommonBox.ShowWarning(m_ProductName, StringResource.Singleton.GetString("Msg_Update_COS_DB_Failed"), e, m_Icon, this);
					m_UpdateInProgress = false;
					this.Close();
				}));
			}
			finally
			{
				// Clears the flag on every path, including success.
				m_UpdateInProgress = false;
			}
		}
        
        /// <summary>
        /// Acts only when connected, when the script ran, and when SSO management exists. It
        /// refreshes the object list, then, for each provider except the SAPApi type, looks up the
        /// assembly in the provider folder that matches the current database version and updates
        /// the provider with it. Providers without a matching file are left as they are.
        /// </summary>
        public void UpdateSsoProviders() 
        {
            if (IsLoggedIn && _updateSuccessful && SsoManagement != null) 
            {
                Cursor.Current = Cursors.WaitCursor;
                try 
                {                              
                    ((IDWCoreAdministration)_root).CheckAndRefreshObjectList();

                    foreach (ISsoProviderInformation spi in SsoManagement.Providers.Where(item => (item.Type != SsoDefinition.Provider.SAPApi)))
                    {                        
                        String updateFile = ProviderVersions.Singleton.GetVersionAssembly(DWCoreDefinition.DatabaseVersion, txtProviderPath.Text, SsoDefinition.GetProviderName(spi.Type));
                        if (!String.IsNullOrEmpty(updateFile)) 
                        {
                            SsoManagement.UpdateSsoProvider(spi, updateFile);                        
                        }
                    }
                } 
                catch (DWCoreOutdatedSsoProviderException dwex) 
                {
                    // Errors are shown as warnings and not rethrown, so the database update is
                    // still reported as succeeded afterwards.
                    CommonBox.ShowWarning(m_ProductName, String.Format("{0}", Strings_Snapin_Forms.Error_SsoProviderOutOfDate), dwex, m_Icon, this);
                }                
                catch(Exception ex) 
                {
                    CommonBox.ShowWarning(m_ProductName, String.Format("{0}", Strings_Snapin_Forms.Error_SsoProviderUpdate), ex, m_Icon, this);
                }
                finally 
                {                    
                    Cursor.Current = Cursors.Default; 
                }
            }        
        }

		/// <summary>
		/// Called on the UI thread; after the result is shown, OK is the only way out, since Cancel
		/// stays disabled and Help hidden.
		/// </summary>
		private void DataBaseUpdated(bool bSucceeded)
		{
			this.HideBusyBar();

			if (bSucceeded)
			{
				this.ShowMessage(StringResource.Singleton.GetString("Msg_Update_COS_DB_Succeeded"));
			}
			else
			{
				this.ShowMessage(StringResource.Singleton.GetString("Msg_Update_COS_DB_Failed"));
			}

			m_DBUpdateFinished = true;
		}

		/// <summary>
		/// Reuses the script label as the result text, widened to the busy bar's area and made 50
		/// pixels tall.
		/// </summary>
		private void ShowMessage(String sText)
		{
			lblScriptPath.Left = m_BusyBar.Left;
			lblScriptPath.Width = m_BusyBar.Width;
			lblScriptPath.Height = 50;
			lblScriptPath.Visible = true;
			lblScriptPath.Text = sText;
			btnOK.Enabled = true;
			btnOK.Select();
		}

		#endregion

		#region Events
		/// <summary>
		/// Cancelling here also blocks the title-bar close button and Alt+F4 during the update.
		/// </summary>
		private void frmUpdateDatabase_Closing(object sender, CancelEventArgs e)
		{
			if (m_UpdateInProgress)
			{
				e.Cancel = true;
			}
		}		

		private void btnFileDialog_Click(object sender, System.EventArgs e)
		{

			// Clears any earlier "file does not exist" marker before a new choice is made.
			errorProviderPath.SetError(this.txtScriptPath, String.Empty);

			this.openFileDialog.Title = AlnoLix.Resource.StringResource.Singleton.GetString("Cap_Selectfile");
			this.openFileDialog.Filter = "SQL Server script (*.sql)|*.sql";			
			
			if (this.openFileDialog.ShowDialog() == DialogResult.OK)
			{
				this.txtScriptPath.Text = this.openFileDialog.FileName;
			}
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		private void btn_Help_Click(object sender, EventArgs e)
		{
			this.ShowHelp();
		}

		private void frmUpdateDatabase_HelpRequested(object sender, HelpEventArgs hlpevent)
		{
			this.ShowHelp();
		}

		/// <summary>
		/// Works in two modes. Before an update it validates the script and may start one; after
		/// the update it only closes with OK.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			if (!m_DBUpdateFinished)
			{
				errorProviderPath.SetError(this.txtScriptPath, String.Empty);
				
				// A null version means the script could not be read, which is flagged on the path
				// text box at the end of the method.
				String updateScriptVersion = DWConvertion.ReadUpdateScriptVersion(this.txtScriptPath.Text);
				if (updateScriptVersion != null) 
				{
					Regex schemaExp = new Regex( "\\d{1,}\\.\\d{1,}\\.\\d{1,}\\.\\d{1,}" );
					if (schemaExp.IsMatch(updateScriptVersion))
					{                        
						// Checks the script version against the schema version built into the
						// program before any stored version is considered.
						if (DWConvertion.CheckDBVersion(DWCoreDefinition.DatabaseVersion.SchemaVersion , updateScriptVersion)) 
						{							
						// The baseline for the check is OldDBVersion when present, else
						// OldDBShemaVersion, else the program's own schema version. A script equal
						// to its baseline is refused with a message.
						if (!String.IsNullOrEmpty(m_refCommonObjectStore.Database.OldDBVersion))
						{
							if (DWConvertion.CheckDBVersion(m_refCommonObjectStore.Database.OldDBVersion, updateScriptVersion))
							{
								if (m_refCommonObjectStore.Database.OldDBVersion != updateScriptVersion)
								{
									if (IsProviderFolderOk())
									{
										UpdateDB();
									}
								}
							    else
							    {
								    CommonBox.ShowWarning(StringResource.Singleton.GetString("Cap_OldScript"), StringResource.Singleton.GetString("Msg_SameVersionInScript"), CommonBoxButtons.YesNo, null, this);
							    }
						    }
						    else
						    {
							    CommonBox.ShowWarning(StringResource.Singleton.GetString("Cap_OldScript"), String.Format(StringResource.Singleton.GetString("Msg_OldScript"), m_refCommonObjectStore.Database.OldDBVersion, updateScriptVersion), CommonBoxButtons.OK, null, this);
						    }
						}
						else if (!String.IsNullOrEmpty(m_refCommonObjectStore.Database.OldDBShemaVersion))
						{
							if (DWConvertion.CheckDBVersion(m_refCommonObjectStore.Database.OldDBShemaVersion, updateScriptVersion))
							{
								if (m_refCommonObjectStore.Database.OldDBShemaVersion != updateScriptVersion)
								{ 
									if (IsProviderFolderOk())
									{
										UpdateDB();
									}
								}
							    else
							    {
								    CommonBox.ShowWarning(StringResource.Singleton.GetString("Cap_OldScript"), StringResource.Singleton.GetString("Msg_SameVersionInScript"), CommonBoxButtons.OK, null);
							    }
						    }
						    else
						    {
							    CommonBox.ShowWarning(StringResource.Singleton.GetString("Cap_OldScript"), String.Format(StringResource.Singleton.GetString("Msg_OldScript"), m_refCommonObjectStore.Database.OldDBShemaVersion, updateScriptVersion), CommonBoxButtons.OK, null, this);
						    }
							}
						else
						{
							// With no stored version, only an exact match with the program's
							// schema version blocks the update.
							if (DWCoreDefinition.DatabaseVersion.SchemaVersion == updateScriptVersion)
							{
								CommonBox.ShowInfo(StringResource.Singleton.GetString("Cap_OldScript"), StringResource.Singleton.GetString("Msg_SameVersionInScript"), CommonBoxButtons.OK, null);
							}
							else
							{
								if (IsProviderFolderOk())
								{
									UpdateDB();
								}
							}
						}

						}
						else
						{
							CommonBox.ShowWarning(StringResource.Singleton.GetString("Cap_OldScript"), String.Format(StringResource.Singleton.GetString("Msg_OldScript"), DWCoreDefinition.DatabaseVersion.SchemaVersion, updateScriptVersion), CommonBoxButtons.OK, null, this);            
						}
						
					}
					else 
					{
						// Stands in for the unreadable version in the warning text.
						updateScriptVersion = "???";

						CommonBox.ShowWarning(StringResource.Singleton.GetString("Cap_OldScript"), String.Format(StringResource.Singleton.GetString("Msg_OldScript"), DWCoreDefinition.DatabaseVersion.SchemaVersion, updateScriptVersion), CommonBoxButtons.OK, null, this);          
					}
				}
				else
				{
					errorProviderPath.SetError(this.txtScriptPath, StringResource.Singleton.GetString("Msg_FileDoesNotExist"));
				}
			}
			else
			{				
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
		}

		/// <summary>
		/// Opens the browser at the current path when it exists, and always stores the choice with
		/// a trailing separator, e.g. "C:\App\Provider" becomes "C:\App\Provider\".
		/// </summary>
		private void BtnProviderFolderClick(object sender, EventArgs e)
		{
			if (Directory.Exists(txtProviderPath.Text))
			{
				folderBrowserDialog.SelectedPath = txtProviderPath.Text;
			}

			if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
			{
				txtProviderPath.Text = folderBrowserDialog.SelectedPath +
				                       ((folderBrowserDialog.SelectedPath[folderBrowserDialog.SelectedPath.Length - 1] != Path.DirectorySeparatorChar) ? Path.DirectorySeparatorChar.ToString() : String.Empty);
			}
		}

		/// <summary>
		/// The folder counts as valid when it holds a WindowsDomain provider assembly matching the
		/// current database version. Otherwise the user decides: Yes lets the update go ahead
		/// anyway, No stops it.
		/// </summary>
		private bool IsProviderFolderOk()
		{		
			if (!String.IsNullOrEmpty(txtProviderPath.Text))
			{
				String updateFile = ProviderVersions.Singleton.GetVersionAssembly(DWCoreDefinition.DatabaseVersion, txtProviderPath.Text, SsoDefinition.GetProviderName(SsoDefinition.Provider.WindowsDomain));
				if (!String.IsNullOrEmpty(updateFile))
				{
					return true;
				}
			}
			return CommonBox.ShowWarning(StringResource.Singleton.GetString("Cap_InvalidProviderFolder"), StringResource.Singleton.GetString("Msg_InvalidProviderFolder"), CommonBoxButtons.YesNo, null, this) == CommonBoxResult.Yes;
		}
		#endregion

        /// <summary>
        /// Fields are set before InitializeComponent and LocalizeForm because the localization
        /// reads m_Icon. The busy bar needs the designer layout, so it comes after
        /// InitializeComponent.
        /// </summary>
        private void Init(IRepositoryRegistration comObjStore, Icon dialogIcon, string productName, string binFolder, Root root, Assembly callingAssembly) {
            m_refCommonObjectStore = comObjStore;

			if (dialogIcon != null)
			{
				this.ShowIcon = true;
				m_Icon = dialogIcon;
			}

			if (productName != null)
			{
	            m_ProductName = productName;
			}
            
			if (binFolder != null)
			{
                m_binFolder = binFolder;
			}
                            
			InitializeComponent();
			InitializeBusyBar();
			LocalizeForm();

			// An empty bin folder is replaced by the calling assembly's folder, so later indexing
			// of its last character has at least one character to read.
			if(m_binFolder.Length <= 0)
			{
                m_binFolder = GetBinFolder(callingAssembly);
			}

            _root = root;

			// Builds the default provider folder, e.g. "C:\App" gives "C:\App\Provider\", adding a
			// separator only when the bin folder lacks one.
			txtProviderPath.Text = m_binFolder + ((m_binFolder[m_binFolder.Length - 1] != Path.DirectorySeparatorChar) ? Path.DirectorySeparatorChar.ToString() : String.Empty) + @"Provider" + Path.DirectorySeparatorChar;
        }

	    /// <summary>
	    /// With fileNameOnly the substring from the last separator is used, e.g. "\BSA Update
	    /// Oracle.sql"; otherwise the whole "\sql\oracle\..." subpath is appended. Any other
	    /// database type leaves the box empty.
	    /// </summary>
	    private void SetScriptPath(String prefix, bool fileNameOnly) {
	        switch (m_refCommonObjectStore.Database.Type)
	        {
	            case DatabaseProviderType.SQLServer:
	                txtScriptPath.Text = prefix + (fileNameOnly ? @"\sql\sqlserver\BSA Update SQL Server.sql".Substring(@"\sql\sqlserver\BSA Update SQL Server.sql".LastIndexOf(Path.DirectorySeparatorChar)) : @"\sql\sqlserver\BSA Update SQL Server.sql");
	                break;

	            case DatabaseProviderType.Oracle:
	            case DatabaseProviderType.OracleODP:
	                txtScriptPath.Text = prefix + (fileNameOnly ? @"\sql\oracle\BSA Update Oracle.sql".Substring(@"\sql\oracle\BSA Update Oracle.sql".LastIndexOf(Path.DirectorySeparatorChar)) : @"\sql\oracle\BSA Update Oracle.sql");
	                break;

	            default:
	                txtScriptPath.Text = String.Empty;
	                break;
	        }
	    }

	    /// <summary>
	    /// Written by the worker thread only after a script runs and read by UpdateSsoProviders on
	    /// the UI thread; it is never reset.
	    /// </summary>
	    private bool _updateSuccessful;
    }
}
