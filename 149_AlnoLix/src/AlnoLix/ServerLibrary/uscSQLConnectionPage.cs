/*
 * Edits the server, authentication and database parts of a SQL Server connection string in a
 * WinForms user control. A given string is parsed by DWCoreSqlConnectionStringBuilder and copied
 * into the controls, and the owner reads the edited values back through the read-only properties.
 * Just before the database combo opens its list, the control builds a server-and-credentials
 * string from the current fields. It hands that string to the combo together with the filter
 * checkbox state, so the list follows the latest edits.
 */
using System;
using System.Data.SqlClient;
using AlnoLix.Tools;
using AlnoLix.Resource;

namespace AlnoLix.ServerLibrary
{
	public class uscSQLConnectionPage : System.Windows.Forms.UserControl
	{
		#region private members
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox gbxServerName;
		private AlnoLix.ServerLibrary.ServerComboBox cbServers;
		private System.Windows.Forms.Label lblServerName;
		private System.Windows.Forms.GroupBox gbxDataBase;
		private AlnoLix.ServerLibrary.SqlDataBaseComboBox cbDatabases;
		private System.Windows.Forms.CheckBox cbxCosDatabases;
		private System.Windows.Forms.Label lblDatabase;
		private System.Windows.Forms.GroupBox gbxConnectionInfo;
		private System.Windows.Forms.TextBox txtPassword;
		private System.Windows.Forms.TextBox txtUsername;
		private System.Windows.Forms.Label lblPassword;
		private System.Windows.Forms.Label lblUsername;
		private System.Windows.Forms.RadioButton rbtCusomSecurity;
		private System.Windows.Forms.RadioButton rbtIntegratedSecurity;
		private System.Windows.Forms.TableLayoutPanel tblMainLayout;
		/// <summary>
		/// Height of table row 2, saved when the database group is hidden so that showing it again
		/// restores the same percentage.
		/// </summary>
		private float dbBoxHeight;
		private bool showDatabases = true;
		#endregion

		#region Constructor, Dispose
		public uscSQLConnectionPage()
		{
			// InitializeComponent must run before Localize, InitiliazeControls and the load step,
			// since each of them uses the controls it creates.
			this.InitializeComponent();
			this.Localize();
			this.InitiliazeControls();
			// Null is passed here, so the controls take whatever the builder yields when no string
			// is given.
			this.LoadSqlConnectionStringValues(null);
		}

		public uscSQLConnectionPage(string sConnectionString)
		{
			this.InitializeComponent();
			this.Localize();
			this.InitiliazeControls();
			this.LoadSqlConnectionStringValues(sConnectionString);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();

			base.Dispose(disposing);
		}
		#endregion

		#region properties
		/// <summary>
		/// Collapses or restores row 2 of tblMainLayout, the row that holds gbxDataBase; assigning
		/// the current value again changes nothing.
		/// </summary>
		public bool ShowDatabases
		{
			get
			{
				return this.showDatabases;
			}
			set
			{
				if (value != this.showDatabases)
				{
					if (value)
					{
						// Switching back to Percent before assigning the height makes the saved
						// value a percentage again.
						this.tblMainLayout.RowStyles[2].SizeType = System.Windows.Forms.SizeType.Percent;
						this.tblMainLayout.RowStyles[2].Height = this.dbBoxHeight;
						this.gbxDataBase.Show();
					}
					else
					{
						this.gbxDataBase.Hide();
						// The height is saved before the row is switched to Absolute 0; otherwise
						// the stored value would be 0 and a later show would give the row no
						// space.
						this.dbBoxHeight = this.tblMainLayout.RowStyles[2].Height;
						this.tblMainLayout.RowStyles[2].SizeType = System.Windows.Forms.SizeType.Absolute;
						this.tblMainLayout.RowStyles[2].Height = 0;
					}

					this.showDatabases = value;
				}
			}
		}

		public string ServerName
		{
			get { return this.cbServers.Text; }
		}

		public bool OnlyCosDatabases
		{
			get { return this.cbxCosDatabases.Checked; }
		}

		public string DatabaseName
		{
			get { return this.cbDatabases.Text; }
		}

		public string Username
		{
			get { return this.txtUsername.Text; }
			set { this.txtUsername.Text = value; }
		}

		public string Password
		{
			get { return this.txtPassword.Text; }
			set { this.txtPassword.Text = value; }
		}

		public bool IsCustomSecurity
		{
			get { return this.rbtCusomSecurity.Checked; }
		}

		public bool IsIntegratedSecurity
		{
			get { return this.rbtIntegratedSecurity.Checked; }
		}
		#endregion

		#region private methods
		private void Localize()
		{
		}

		private void InitiliazeControls()
		{
			this.Dock = System.Windows.Forms.DockStyle.Fill;
		}

		/// <summary>
		/// The server name is stored uppercased; if that leaves the combo text empty while the
		/// source had a server, the name is set again unchanged.
		/// </summary>
		public void LoadSqlConnectionStringValues(string connString)
		{
			DWCoreSqlConnectionStringBuilder csb = new DWCoreSqlConnectionStringBuilder(connString);

			if (csb != null)
			{
				this.cbServers.Text = csb.DataSource.ToUpperInvariant();

				if (csb.DataSource.Length > 0 && this.cbServers.Text == string.Empty)
					this.cbServers.Text = csb.DataSource;

				// Only an Integrated Security value equal to sspi, in any letter case, selects
				// integrated security; any other value selects custom security, and its radio
				// button then enables the credential boxes.
				if (csb.IntegratedSecurity.ToLowerInvariant() == "sspi")
					this.rbtIntegratedSecurity.Checked = true;
				else
					this.rbtCusomSecurity.Checked = true;

				this.txtUsername.Text = csb.UserID;
				this.txtPassword.Text = csb.Password;
				this.cbDatabases.Text = csb.InitialCatalog;
			}
		}

		/// <summary>
		/// Builds only the server and authentication settings, without a database, for cbDatabases
		/// to use. Integrated Security is written from the radio state as True or False, and
		/// credentials are added only for custom security.
		/// </summary>
		private string GetConnectionString()
		{
			DWCoreSqlConnectionStringBuilder conBuilder = new DWCoreSqlConnectionStringBuilder();

			try
			{
				conBuilder.DataSource = this.cbServers.Text;
				conBuilder.IntegratedSecurity = rbtIntegratedSecurity.Checked.ToString();

				if (this.rbtCusomSecurity.Checked)
				{
					conBuilder.UserID = this.txtUsername.Text;
					conBuilder.Password = this.txtPassword.Text;
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}

			return conBuilder.ToString(true);
		}
		#endregion

		#region events
		/// <summary>
		/// The two handlers mirror each other: the radio buttons share a group box, so checking one
		/// unchecks the other, and both leave the user name and password boxes enabled only for
		/// custom security.
		/// </summary>
		private void rbtIntegratedSecurity_CheckedChanged(object sender, System.EventArgs e)
		{
			this.txtUsername.Enabled = !this.rbtIntegratedSecurity.Checked;
			this.txtPassword.Enabled = !this.rbtIntegratedSecurity.Checked;
		}

		private void rbtCusomSecurity_CheckedChanged(object sender, System.EventArgs e)
		{
			this.txtUsername.Enabled = this.rbtCusomSecurity.Checked;
			this.txtPassword.Enabled = this.rbtCusomSecurity.Checked;
		}

		private void cbxCosDatabases_CheckedChanged(object sender, EventArgs e)
		{
			// Empties the entries held in cbDatabases.UsedDocument so that a list gathered under
			// the previous filter does not remain.
			this.cbDatabases.UsedDocument.RemoveAll();
		}

		/// <summary>
		/// Runs as the database list is about to open, so the filter and connection string reflect
		/// the fields at that moment rather than at construction.
		/// </summary>
		private void cbDatabases_DroppingDown(object sender, EventArgs e)
		{
			this.cbDatabases.ShowCosDatabasesOnly = this.cbxCosDatabases.Checked;
			this.cbDatabases.ConnectionString = this.GetConnectionString();
		}
		#endregion

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(uscSQLConnectionPage));
			this.gbxServerName = new System.Windows.Forms.GroupBox();
			this.cbServers = new AlnoLix.ServerLibrary.ServerComboBox();
			this.lblServerName = new System.Windows.Forms.Label();
			this.gbxDataBase = new System.Windows.Forms.GroupBox();
			this.cbDatabases = new AlnoLix.ServerLibrary.SqlDataBaseComboBox();
			this.cbxCosDatabases = new System.Windows.Forms.CheckBox();
			this.lblDatabase = new System.Windows.Forms.Label();
			this.gbxConnectionInfo = new System.Windows.Forms.GroupBox();
			this.txtPassword = new System.Windows.Forms.TextBox();
			this.txtUsername = new System.Windows.Forms.TextBox();
			this.lblPassword = new System.Windows.Forms.Label();
			this.lblUsername = new System.Windows.Forms.Label();
			this.rbtCusomSecurity = new System.Windows.Forms.RadioButton();
			this.rbtIntegratedSecurity = new System.Windows.Forms.RadioButton();
			this.tblMainLayout = new System.Windows.Forms.TableLayoutPanel();
			this.gbxServerName.SuspendLayout();
			this.gbxDataBase.SuspendLayout();
			this.gbxConnectionInfo.SuspendLayout();
			this.tblMainLayout.SuspendLayout();
			this.SuspendLayout();
			// 
			// gbxServerName
			// 
			resources.ApplyResources(this.gbxServerName, "gbxServerName");
			this.gbxServerName.Controls.Add(this.cbServers);
			this.gbxServerName.Controls.Add(this.lblServerName);
			this.gbxServerName.Name = "gbxServerName";
			this.gbxServerName.TabStop = false;
			// 
			// cbServers
			// 
			this.cbServers.AllowEdit = true;
			resources.ApplyResources(this.cbServers, "cbServers");
			this.cbServers.AppearanceFallback = QuaneRaControls.XPStyle.Standard;
			this.cbServers.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.cbServers.DropDownSize = new System.Drawing.Size(125, 0);
			this.cbServers.Name = "cbServers";
			this.cbServers.TreeLinesForRootItem = false;
			// 
			// lblServerName
			// 
			resources.ApplyResources(this.lblServerName, "lblServerName");
			this.lblServerName.Name = "lblServerName";
			// 
			// gbxDataBase
			// 
			resources.ApplyResources(this.gbxDataBase, "gbxDataBase");
			this.gbxDataBase.Controls.Add(this.cbDatabases);
			this.gbxDataBase.Controls.Add(this.cbxCosDatabases);
			this.gbxDataBase.Controls.Add(this.lblDatabase);
			this.gbxDataBase.Name = "gbxDataBase";
			this.gbxDataBase.TabStop = false;
			// 
			// cbDatabases
			// 
			this.cbDatabases.AllowDrop = false;
			this.cbDatabases.AllowEdit = true;
			resources.ApplyResources(this.cbDatabases, "cbDatabases");
			this.cbDatabases.AppearanceFallback = QuaneRaControls.XPStyle.Standard;
			this.cbDatabases.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.cbDatabases.ConnectionString = "";
			this.cbDatabases.DropDownSize = new System.Drawing.Size(125, 0);
			this.cbDatabases.Name = "cbDatabases";
			this.cbDatabases.ShowCosDatabasesOnly = true;
			this.cbDatabases.TreeLinesForRootItem = false;
			this.cbDatabases.DroppingDown += new System.EventHandler<System.EventArgs>(this.cbDatabases_DroppingDown);
			// 
			// cbxCosDatabases
			// 
			resources.ApplyResources(this.cbxCosDatabases, "cbxCosDatabases");
			this.cbxCosDatabases.Checked = true;
			this.cbxCosDatabases.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbxCosDatabases.Name = "cbxCosDatabases";
			this.cbxCosDatabases.UseVisualStyleBackColor = true;
			this.cbxCosDatabases.CheckedChanged += new System.EventHandler(this.cbxCosDatabases_CheckedChanged);
			// 
			// lblDatabase
			// 
			resources.ApplyResources(this.lblDatabase, "lblDatabase");
			this.lblDatabase.Name = "lblDatabase";
			// 
			// gbxConnectionInfo
			// 
			resources.ApplyResources(this.gbxConnectionInfo, "gbxConnectionInfo");
			this.gbxConnectionInfo.Controls.Add(this.txtPassword);
			this.gbxConnectionInfo.Controls.Add(this.txtUsername);
			this.gbxConnectionInfo.Controls.Add(this.lblPassword);
			this.gbxConnectionInfo.Controls.Add(this.lblUsername);
			this.gbxConnectionInfo.Controls.Add(this.rbtCusomSecurity);
			this.gbxConnectionInfo.Controls.Add(this.rbtIntegratedSecurity);
			this.gbxConnectionInfo.Name = "gbxConnectionInfo";
			this.gbxConnectionInfo.TabStop = false;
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
			// rbtCusomSecurity
			// 
			resources.ApplyResources(this.rbtCusomSecurity, "rbtCusomSecurity");
			this.rbtCusomSecurity.Checked = true;
			this.rbtCusomSecurity.Name = "rbtCusomSecurity";
			this.rbtCusomSecurity.TabStop = true;
			this.rbtCusomSecurity.UseVisualStyleBackColor = true;
			this.rbtCusomSecurity.CheckedChanged += new System.EventHandler(this.rbtCusomSecurity_CheckedChanged);
			// 
			// rbtIntegratedSecurity
			// 
			resources.ApplyResources(this.rbtIntegratedSecurity, "rbtIntegratedSecurity");
			this.rbtIntegratedSecurity.Name = "rbtIntegratedSecurity";
			this.rbtIntegratedSecurity.UseVisualStyleBackColor = true;
			this.rbtIntegratedSecurity.CheckedChanged += new System.EventHandler(this.rbtIntegratedSecurity_CheckedChanged);
			// 
			// tblMainLayout
			// 
			resources.ApplyResources(this.tblMainLayout, "tblMainLayout");
			this.tblMainLayout.Controls.Add(this.gbxServerName, 0, 0);
			this.tblMainLayout.Controls.Add(this.gbxDataBase, 0, 2);
			this.tblMainLayout.Controls.Add(this.gbxConnectionInfo, 0, 1);
			this.tblMainLayout.GrowStyle = System.Windows.Forms.TableLayoutPanelGrowStyle.FixedSize;
			this.tblMainLayout.Name = "tblMainLayout";
			// 
			// uscSQLConnectionPage
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.tblMainLayout);
			this.MaximumSize = new System.Drawing.Size(768, 614);
			this.MinimumSize = new System.Drawing.Size(300, 192);
			this.Name = "uscSQLConnectionPage";
			this.gbxServerName.ResumeLayout(false);
			this.gbxServerName.PerformLayout();
			this.gbxDataBase.ResumeLayout(false);
			this.gbxDataBase.PerformLayout();
			this.gbxConnectionInfo.ResumeLayout(false);
			this.gbxConnectionInfo.PerformLayout();
			this.tblMainLayout.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
