/*
 * Hosts the connection and options pages on two tabs and turns their values into one SQL Server
 * connection string. GetConnectionString reads both pages, and IsValidConnection opens a
 * SqlConnection with that string and can probe for an sVersion table. Test reports success in a
 * message box. OK runs the check with the probe and raises ButtonOkClick only when the connection
 * opened and either the probe succeeded or the user answered No to the warning. Busy and Ready are
 * raised around each build and each check.
 */
using QuateTo.Controls;
using AlnoLix.Resource;
using AlnoLix.ServerAPI;
using AlnoLix.Tools;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;

namespace AlnoLix.ServerLibrary
{
	public class uscSQLConnectionStringBuilder : DWCoreConnectionStringBuilderUserControlBase
	{
		#region Private members
		private System.ComponentModel.IContainer components;
		private TabControl tabMain;
		private TabPage tabConnection;
		private TabPage tabOption;
		private Button btnOK;
		private Button btnCancel;
		private Button btnTest;
		private Button btnHelp;
		private uscSQLConnectionPage uscSQLConnectionPage;
		private uscSQLOptionsPage uscSQLOptionsPage;
		/// <summary>
		/// Dialog title, set from the string resources during initialization and used as the
		/// caption of every message box this control shows.
		/// </summary>
		private string m_Title;
		#endregion

		#region Events and Properties
		public override event EventHandler ButtonOkClick;
		public override event EventHandler ButtonCancelClick;
		public override event EventHandler ButtonHelpClick;
		public override event EventHandler Busy;
		public override event EventHandler Ready;
		#endregion

		#region Constructor, Catch Events, Dispose
		public uscSQLConnectionStringBuilder()
		{
			InitializeComponent();
			Localize();
			// Null makes InitiliazeControls create both pages without a connection string.
			InitiliazeControls(null);
		}

		public uscSQLConnectionStringBuilder(string sConnectionString)
		{
			InitializeComponent();
			Localize();
			InitiliazeControls(sConnectionString);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();

			base.Dispose(disposing);
		}
		#endregion

		#region properties
		public override string Title
		{
			get { return m_Title; }
			set { m_Title = value; }
		}

		public override Button AcceptButton
		{
			get { return btnOK; }
		}

		public override Button CancelButton
		{
			get { return btnCancel; }
		}

		#endregion

		#region private methods
		/// <summary>
		/// Captions for OK, Cancel and Help come from StringResource; Test keeps the caption
		/// applied by InitializeComponent.
		/// </summary>
		private void Localize()
		{
			btnOK.Text = StringResource.Singleton.GetString("Cap_OK");
			btnCancel.Text = StringResource.Singleton.GetString("Cap_Cancel");
			btnHelp.Text = StringResource.Singleton.GetString("Cap_Help");
		}

		/// <summary>
		/// The pages are created here rather than in InitializeComponent so the connection string
		/// can reach their constructors; an empty string is handled like null.
		/// </summary>
		private void InitiliazeControls(string connectionString)
		{
			this.Dock = DockStyle.Fill;
			this.Title = StringResource.Singleton.GetString("SqlConnectionStringBuilderTitle");

			if (string.IsNullOrEmpty(connectionString))
			{
				this.uscSQLConnectionPage = new uscSQLConnectionPage();
				this.uscSQLOptionsPage = new uscSQLOptionsPage();
			}
			else
			{
				this.uscSQLConnectionPage = new uscSQLConnectionPage(connectionString);
				this.uscSQLOptionsPage = new uscSQLOptionsPage(connectionString);
			}

			this.tabConnection.Controls.Add(this.uscSQLConnectionPage);
			this.tabOption.Controls.Add(this.uscSQLOptionsPage);
		}

		/// <summary>
		/// Passes false, so only the connection is opened. On failure IsValidConnection has already
		/// shown a warning, so nothing further is shown here.
		/// </summary>
		private void TestConnectionString()
		{
			DWCoreDataBaseConnectionStringCheck check = this.IsValidConnection(false);
			if (check.Connected)
				CommonBox.ShowInfo(this.Title, StringResource.Singleton.GetString("Msg_DatabaseConnectionString_ConnectionSuccessful"), null);
		}

		/// <summary>
		/// Each raiser checks for subscribers before invoking, so a missing handler is simply
		/// skipped.
		/// </summary>
		private void OnButtonOkClick()
		{
			if (ButtonOkClick != null)
				ButtonOkClick(this, new EventArgs());
		}

		private void OnButtonCancelClick()
		{
			if (ButtonCancelClick != null)
				ButtonCancelClick(this, new EventArgs());
		}

		private void OnButtonHelpClick()
		{
			if (ButtonHelpClick != null)
				ButtonHelpClick(this, new EventArgs());
		}

		private void onBusy()
		{
			if (Busy != null)
				Busy(this, new EventArgs());
		}

		private void onReady()
		{
			if (Ready != null)
				Ready(this, new EventArgs());
		}
		#endregion

		#region public methods
		public override string GetConnectionString()
		{
			return this.GetConnectionString(true);
		}

		/// <summary>
		/// User name and password are added only with custom security, and pool sizes only when
		/// pooling is on. bWithPassword is passed through to the builder's ToString. Busy is raised
		/// first and Ready in finally, so Ready follows even if reading a page property throws.
		/// </summary>
		public override string GetConnectionString(bool bWithPassword)
		{
			DWCoreSqlConnectionStringBuilder conBuilder = new DWCoreSqlConnectionStringBuilder();

			try
			{
				onBusy();

				conBuilder.DataSource = this.uscSQLConnectionPage.ServerName;
				conBuilder.IntegratedSecurity = this.uscSQLConnectionPage.IsIntegratedSecurity.ToString();

				if (this.uscSQLConnectionPage.IsCustomSecurity)
				{
					conBuilder.UserID = this.uscSQLConnectionPage.Username;
					conBuilder.Password = this.uscSQLConnectionPage.Password;
				}

				conBuilder.InitialCatalog = this.uscSQLConnectionPage.DatabaseName;
				conBuilder.PersistSecurityInfo = this.uscSQLOptionsPage.PersistSecInfo;
				conBuilder.ConnectTimeout = this.uscSQLOptionsPage.ConnTimeout.ToString();
				conBuilder.ConnectionLifetime = this.uscSQLOptionsPage.ConnLifeTime.ToString();
				conBuilder.ConnectionReset = this.uscSQLOptionsPage.ConnReset;
				conBuilder.Enlist = this.uscSQLOptionsPage.Enlist;
				conBuilder.Encrypt = this.uscSQLOptionsPage.Encrypt;
				conBuilder.Pooling = this.uscSQLOptionsPage.Pooling;

				if (this.uscSQLOptionsPage.Pooling)
				{
					conBuilder.MaxPoolSize = this.uscSQLOptionsPage.MaxPoolSize.ToString();
					conBuilder.MinPoolSize = this.uscSQLOptionsPage.MinPoolSize.ToString();
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
			finally
			{
				onReady();
			}

			return conBuilder.ToString(bWithPassword);
		}

		/// <summary>
		/// Connected turns true only after Open succeeds. COSDatabase is set only when
		/// bCheckCosDatabase is true and otherwise stays false.
		/// </summary>
		private DWCoreDataBaseConnectionStringCheck IsValidConnection(bool bCheckCosDatabase)
		{
			DWCoreDataBaseConnectionStringCheck result = new DWCoreDataBaseConnectionStringCheck(false, false);
			SqlConnection conn = null;

			try
			{
				this.onBusy();

				conn = new SqlConnection();
				// GetConnectionString raises its own Busy and Ready, so one check raises each
				// event twice, with one Ready before the connection is opened.
				conn.ConnectionString = GetConnectionString(true);
				conn.Open();
				result.Connected = true;

				if (bCheckCosDatabase)
				{
					// The probe runs the SELECT through ExecuteNonQuery. Any failure there, such
					// as a missing sVersion table, only clears COSDatabase and shows no message,
					// while Connected stays true.
					try
					{
						SqlCommand cmd = new SqlCommand();
						cmd.Connection = conn;
						cmd.CommandType = CommandType.Text;
						cmd.CommandText = "SELECT Top 1 IDVersion FROM sVersion";
						cmd.ExecuteNonQuery();
						result.COSDatabase = true;
					}
					catch
					{
						result.COSDatabase = false;
					}
				}
			}
			catch (Exception ex)
			{
				// A failure to build the string or to open the connection shows its message in a
				// warning box, and the result is returned with Connected false.
				CommonBox.ShowWarning(this.Title, ex.Message, null);
			}
			finally
			{
				// The connection is closed if it is open and then disposed in every case,
				// including when Open threw.
				if (conn != null)
				{
					if (conn.State == ConnectionState.Open)
						conn.Close();

					conn.Dispose();
				}
				this.onReady();
			}

			return result;
		}
		#endregion

		#region button click events
		/// <summary>
		/// Returns without raising anything when the connection failed, because the warning was
		/// already shown. If the sVersion probe failed, a Yes/No warning appears and ButtonOkClick
		/// is raised only for No; answering Yes raises nothing.
		/// </summary>
		private void btnOK_Click(object sender, EventArgs e)
		{
			DWCoreDataBaseConnectionStringCheck isValid = this.IsValidConnection(true);

			if (!isValid.Connected)
				return;

			if (!isValid.COSDatabase)
			{
				CommonBoxResult result = CommonBox.ShowWarning(this.Title, Strings_Controls.Question_RegistrationWizard_NoCosDatabase, CommonBoxButtons.YesNo, null);

				if (result == CommonBoxResult.No)
					this.OnButtonOkClick();
			}
			else
				this.OnButtonOkClick();
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			this.OnButtonCancelClick();
		}

		private void btnTest_Click(object sender, EventArgs e)
		{
			this.TestConnectionString();
		}

		private void btnHelp_Click(object sender, EventArgs e)
		{
			this.OnButtonHelpClick();
		}
		#endregion

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(uscSQLConnectionStringBuilder));
			this.tabMain = new System.Windows.Forms.TabControl();
			this.tabConnection = new System.Windows.Forms.TabPage();
			this.tabOption = new System.Windows.Forms.TabPage();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnTest = new System.Windows.Forms.Button();
			this.btnHelp = new System.Windows.Forms.Button();
			this.tabMain.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabMain
			// 
			resources.ApplyResources(this.tabMain, "tabMain");
			this.tabMain.Controls.Add(this.tabConnection);
			this.tabMain.Controls.Add(this.tabOption);
			this.tabMain.Name = "tabMain";
			this.tabMain.SelectedIndex = 0;
			// 
			// tabConnection
			// 
			resources.ApplyResources(this.tabConnection, "tabConnection");
			this.tabConnection.Name = "tabConnection";
			this.tabConnection.UseVisualStyleBackColor = true;
			// 
			// tabOption
			// 
			resources.ApplyResources(this.tabOption, "tabOption");
			this.tabOption.Name = "tabOption";
			this.tabOption.UseVisualStyleBackColor = true;
			// 
			// btnOK
			// 
			resources.ApplyResources(this.btnOK, "btnOK");
			this.btnOK.Name = "btnOK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnTest
			// 
			resources.ApplyResources(this.btnTest, "btnTest");
			this.btnTest.Name = "btnTest";
			this.btnTest.UseVisualStyleBackColor = true;
			this.btnTest.Click += new System.EventHandler(this.btnTest_Click);
			// 
			// btnHelp
			// 
			resources.ApplyResources(this.btnHelp, "btnHelp");
			this.btnHelp.Name = "btnHelp";
			this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
			// 
			// uscSQLConnectionStringBuilder
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.btnHelp);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnTest);
			this.Controls.Add(this.tabMain);
			this.MaximumSize = new System.Drawing.Size(768, 614);
			this.MinimumSize = new System.Drawing.Size(424, 322);
			this.Name = "uscSQLConnectionStringBuilder";
			this.tabMain.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
