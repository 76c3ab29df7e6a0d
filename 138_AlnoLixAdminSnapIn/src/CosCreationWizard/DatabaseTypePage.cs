/*
 * Lets the user choose SQL Server or Oracle for the new store and steers the wizard to the
 * matching connection page. The wizard first hands the shared WizardResult to Initialize, which
 * checks one of the two radio buttons from its DatabaseType. NextPage reads the checked button to
 * pick the next page. Result writes the choice back into that same WizardResult, so Initialize
 * must have run before Result is read.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Resources;

using AlnoLix.Tools.Configuration;
using AlnoLix.ServerLibrary;

namespace AlnoLix.Admin.SnapIn.CosCreationWizard
{
	/// <summary>
	/// Auswahl des Datenbanktyps (SQL Server oder Oracle)
	/// für den neuen Store.
	/// </summary>
	public class DatabaseTypePage : System.Windows.Forms.UserControl, IWizardPage
	{		
		private System.Windows.Forms.Panel pnlAction;
		/// <summary>
		/// Shared wizard result received in Initialize; it stays null until then.
		/// </summary>
		private WizardResult m_Result = null;
		private System.Windows.Forms.Label lblAction;
		private System.Windows.Forms.Label lblActionDescription;
		private System.Windows.Forms.RadioButton rdoSqlServer;
		private System.Windows.Forms.RadioButton rdoOracle;
		private System.ComponentModel.Container components = null;


		public DatabaseTypePage()
		{
			// Dieser Aufruf ist für den Windows Form Designer erforderlich.
			InitializeComponent();
		}


		/// <summary> 
		/// Bereinigen, alle verwendeten Ressourcen freigeben.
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


		#region Vom Komponenten-Designer generierter Code
		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf <b>nicht</b> mit dem Code-Editor 
		/// geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			ResourceManager resources = new System.Resources.ResourceManager(typeof(DatabaseTypePage));
			this.pnlAction = new System.Windows.Forms.Panel();
			this.lblAction = new System.Windows.Forms.Label();
			this.lblActionDescription = new System.Windows.Forms.Label();
			this.rdoSqlServer = new System.Windows.Forms.RadioButton();
			this.rdoOracle = new System.Windows.Forms.RadioButton();
			this.SuspendLayout();
			// 
			// pnlAction
			// 
			this.pnlAction.AccessibleDescription = resources.GetString("pnlAction.AccessibleDescription");
			this.pnlAction.AccessibleName = resources.GetString("pnlAction.AccessibleName");
			this.pnlAction.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("pnlAction.Anchor")));
			this.pnlAction.AutoScroll = ((bool)(resources.GetObject("pnlAction.AutoScroll")));
			this.pnlAction.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("pnlAction.AutoScrollMargin")));
			this.pnlAction.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("pnlAction.AutoScrollMinSize")));
			this.pnlAction.BackColor = System.Drawing.Color.White;
			this.pnlAction.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlAction.BackgroundImage")));
			this.pnlAction.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("pnlAction.Dock")));
			this.pnlAction.Enabled = ((bool)(resources.GetObject("pnlAction.Enabled")));
			this.pnlAction.Font = ((System.Drawing.Font)(resources.GetObject("pnlAction.Font")));
			this.pnlAction.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("pnlAction.ImeMode")));
			this.pnlAction.Location = ((System.Drawing.Point)(resources.GetObject("pnlAction.Location")));
			this.pnlAction.Name = "pnlAction";
			this.pnlAction.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("pnlAction.RightToLeft")));
			this.pnlAction.Size = ((System.Drawing.Size)(resources.GetObject("pnlAction.Size")));
			this.pnlAction.TabIndex = ((int)(resources.GetObject("pnlAction.TabIndex")));
			this.pnlAction.Text = resources.GetString("pnlAction.Text");
			this.pnlAction.Visible = ((bool)(resources.GetObject("pnlAction.Visible")));
			// 
			// lblAction
			// 
			this.lblAction.AccessibleDescription = resources.GetString("lblAction.AccessibleDescription");
			this.lblAction.AccessibleName = resources.GetString("lblAction.AccessibleName");
			this.lblAction.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblAction.Anchor")));
			this.lblAction.AutoSize = ((bool)(resources.GetObject("lblAction.AutoSize")));
			this.lblAction.BackColor = System.Drawing.Color.White;
			this.lblAction.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblAction.Dock")));
			this.lblAction.Enabled = ((bool)(resources.GetObject("lblAction.Enabled")));
			this.lblAction.Font = ((System.Drawing.Font)(resources.GetObject("lblAction.Font")));
			this.lblAction.Image = ((System.Drawing.Image)(resources.GetObject("lblAction.Image")));
			this.lblAction.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblAction.ImageAlign")));
			this.lblAction.ImageIndex = ((int)(resources.GetObject("lblAction.ImageIndex")));
			this.lblAction.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblAction.ImeMode")));
			this.lblAction.Location = ((System.Drawing.Point)(resources.GetObject("lblAction.Location")));
			this.lblAction.Name = "lblAction";
			this.lblAction.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblAction.RightToLeft")));
			this.lblAction.Size = ((System.Drawing.Size)(resources.GetObject("lblAction.Size")));
			this.lblAction.TabIndex = ((int)(resources.GetObject("lblAction.TabIndex")));
			this.lblAction.Text = resources.GetString("lblAction.Text");
			this.lblAction.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblAction.TextAlign")));
			this.lblAction.Visible = ((bool)(resources.GetObject("lblAction.Visible")));
			// 
			// lblActionDescription
			// 
			this.lblActionDescription.AccessibleDescription = resources.GetString("lblActionDescription.AccessibleDescription");
			this.lblActionDescription.AccessibleName = resources.GetString("lblActionDescription.AccessibleName");
			this.lblActionDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblActionDescription.Anchor")));
			this.lblActionDescription.AutoSize = ((bool)(resources.GetObject("lblActionDescription.AutoSize")));
			this.lblActionDescription.BackColor = System.Drawing.Color.White;
			this.lblActionDescription.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblActionDescription.Dock")));
			this.lblActionDescription.Enabled = ((bool)(resources.GetObject("lblActionDescription.Enabled")));
			this.lblActionDescription.Font = ((System.Drawing.Font)(resources.GetObject("lblActionDescription.Font")));
			this.lblActionDescription.Image = ((System.Drawing.Image)(resources.GetObject("lblActionDescription.Image")));
			this.lblActionDescription.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblActionDescription.ImageAlign")));
			this.lblActionDescription.ImageIndex = ((int)(resources.GetObject("lblActionDescription.ImageIndex")));
			this.lblActionDescription.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblActionDescription.ImeMode")));
			this.lblActionDescription.Location = ((System.Drawing.Point)(resources.GetObject("lblActionDescription.Location")));
			this.lblActionDescription.Name = "lblActionDescription";
			this.lblActionDescription.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblActionDescription.RightToLeft")));
			this.lblActionDescription.Size = ((System.Drawing.Size)(resources.GetObject("lblActionDescription.Size")));
			this.lblActionDescription.TabIndex = ((int)(resources.GetObject("lblActionDescription.TabIndex")));
			this.lblActionDescription.Text = resources.GetString("lblActionDescription.Text");
			this.lblActionDescription.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblActionDescription.TextAlign")));
			this.lblActionDescription.Visible = ((bool)(resources.GetObject("lblActionDescription.Visible")));
			// 
			// rdoSqlServer
			// 
			this.rdoSqlServer.AccessibleDescription = resources.GetString("rdoSqlServer.AccessibleDescription");
			this.rdoSqlServer.AccessibleName = resources.GetString("rdoSqlServer.AccessibleName");
			this.rdoSqlServer.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("rdoSqlServer.Anchor")));
			this.rdoSqlServer.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("rdoSqlServer.Appearance")));
			this.rdoSqlServer.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("rdoSqlServer.BackgroundImage")));
			this.rdoSqlServer.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rdoSqlServer.CheckAlign")));
			this.rdoSqlServer.Checked = true;
			this.rdoSqlServer.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("rdoSqlServer.Dock")));
			this.rdoSqlServer.Enabled = ((bool)(resources.GetObject("rdoSqlServer.Enabled")));
			this.rdoSqlServer.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("rdoSqlServer.FlatStyle")));
			this.rdoSqlServer.Font = ((System.Drawing.Font)(resources.GetObject("rdoSqlServer.Font")));
			this.rdoSqlServer.Image = ((System.Drawing.Image)(resources.GetObject("rdoSqlServer.Image")));
			this.rdoSqlServer.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rdoSqlServer.ImageAlign")));
			this.rdoSqlServer.ImageIndex = ((int)(resources.GetObject("rdoSqlServer.ImageIndex")));
			this.rdoSqlServer.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("rdoSqlServer.ImeMode")));
			this.rdoSqlServer.Location = ((System.Drawing.Point)(resources.GetObject("rdoSqlServer.Location")));
			this.rdoSqlServer.Name = "rdoSqlServer";
			this.rdoSqlServer.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("rdoSqlServer.RightToLeft")));
			this.rdoSqlServer.Size = ((System.Drawing.Size)(resources.GetObject("rdoSqlServer.Size")));
			this.rdoSqlServer.TabIndex = ((int)(resources.GetObject("rdoSqlServer.TabIndex")));
			this.rdoSqlServer.TabStop = true;
			this.rdoSqlServer.Text = resources.GetString("rdoSqlServer.Text");
			this.rdoSqlServer.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rdoSqlServer.TextAlign")));
			this.rdoSqlServer.Visible = ((bool)(resources.GetObject("rdoSqlServer.Visible")));
			// 
			// rdoOracle
			// 
			this.rdoOracle.AccessibleDescription = resources.GetString("rdoOracle.AccessibleDescription");
			this.rdoOracle.AccessibleName = resources.GetString("rdoOracle.AccessibleName");
			this.rdoOracle.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("rdoOracle.Anchor")));
			this.rdoOracle.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("rdoOracle.Appearance")));
			this.rdoOracle.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("rdoOracle.BackgroundImage")));
			this.rdoOracle.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rdoOracle.CheckAlign")));
			this.rdoOracle.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("rdoOracle.Dock")));
			this.rdoOracle.Enabled = ((bool)(resources.GetObject("rdoOracle.Enabled")));
			this.rdoOracle.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("rdoOracle.FlatStyle")));
			this.rdoOracle.Font = ((System.Drawing.Font)(resources.GetObject("rdoOracle.Font")));
			this.rdoOracle.Image = ((System.Drawing.Image)(resources.GetObject("rdoOracle.Image")));
			this.rdoOracle.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rdoOracle.ImageAlign")));
			this.rdoOracle.ImageIndex = ((int)(resources.GetObject("rdoOracle.ImageIndex")));
			this.rdoOracle.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("rdoOracle.ImeMode")));
			this.rdoOracle.Location = ((System.Drawing.Point)(resources.GetObject("rdoOracle.Location")));
			this.rdoOracle.Name = "rdoOracle";
			this.rdoOracle.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("rdoOracle.RightToLeft")));
			this.rdoOracle.Size = ((System.Drawing.Size)(resources.GetObject("rdoOracle.Size")));
			this.rdoOracle.TabIndex = ((int)(resources.GetObject("rdoOracle.TabIndex")));
			this.rdoOracle.Text = resources.GetString("rdoOracle.Text");
			this.rdoOracle.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rdoOracle.TextAlign")));
			this.rdoOracle.Visible = ((bool)(resources.GetObject("rdoOracle.Visible")));
			// 
			// DatabaseTypePage
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.lblActionDescription);
			this.Controls.Add(this.lblAction);
			this.Controls.Add(this.rdoOracle);
			this.Controls.Add(this.rdoSqlServer);
			this.Controls.Add(this.pnlAction);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "DatabaseTypePage";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.ResumeLayout(false);

		}
		#endregion

	#region IWizardPage Members

	/// <summary>
	/// Always valid, because the designer checks the SQL Server button and Initialize checks one of
	/// the two buttons, so a choice always exists.
	/// </summary>
	bool IWizardPage.IsValid
	{
		get
		{
			// Die Eingabe gültig
			return true;
		}
	}

	AlnoLix.Admin.SnapIn.CosCreationWizard.WizardPage AlnoLix.Admin.SnapIn.CosCreationWizard.IWizardPage.PreviousPage
	{
		get
		{
			// Going back always leads to the registration name page.
			return AlnoLix.Admin.SnapIn.CosCreationWizard.WizardPage.Registrationname;
		}
	}

	AlnoLix.Admin.SnapIn.CosCreationWizard.WizardPage AlnoLix.Admin.SnapIn.CosCreationWizard.IWizardPage.NextPage
	{
		get
		{
			// There are only two choices, so anything other than SQL Server leads to the Oracle
			// connection page.
			if (this.rdoSqlServer.Checked)
			{
				// SqlServer
				return AlnoLix.Admin.SnapIn.CosCreationWizard.WizardPage.SqlConnection;
			}
			else
			{
				// Oracle
				return AlnoLix.Admin.SnapIn.CosCreationWizard.WizardPage.OracleConnection;
			}
		}
	}

	/// <summary>
	/// This page is never the last one, since a connection page always follows it.
	/// </summary>
	bool AlnoLix.Admin.SnapIn.CosCreationWizard.IWizardPage.IsLastPage
	{
		get
		{
			// ergibt True falls auf diese Seite keine weiteren Seiten folgen
			return false;
		}
	}

	void AlnoLix.Admin.SnapIn.CosCreationWizard.IWizardPage.Initialize(AlnoLix.Admin.SnapIn.CosCreationWizard.WizardResult wizardResult)
	{
		// der Seite müssen die Ergebnisse übergeben werden damit der Wizard die Seite mit evtl. bereits vorhandenen
		// daten initialisieren kann.
		
		// übernehmen
		m_Result = wizardResult;
		
		// Any stored type other than SqlServer2000 checks the Oracle button.
		if (m_Result.DatabaseType == DatabaseProviderType.SqlServer2000)
		{
			//SqlServer
			rdoSqlServer.Checked = true;
		}
		else
		{
			// Oracle
			rdoOracle.Checked = true;
		}
	}

	AlnoLix.Admin.SnapIn.CosCreationWizard.WizardResult AlnoLix.Admin.SnapIn.CosCreationWizard.IWizardPage.Result
	{
		get
		{
			// die bis zu dieser Seite eingegebenen Parameter werden gesichert und zurückgegeben
			if (this.rdoSqlServer.Checked)
			{
				// SqlServer
				if (m_Result.DatabaseType != DatabaseProviderType.SqlServer2000 || m_Result.ConnectionString == null)
				{
					// A new connection string builder is created only when the type changes or
					// none exists yet, so returning to this page without changing the type keeps
					// the existing builder.
					m_Result.DatabaseType = DatabaseProviderType.SqlServer2000;
					m_Result.ConnectionString = DatabaseConnectionStringBuilder.GetDataBaseConnectionStringBuilder(DatabaseProviderType.SqlServer2000);
				}
			}
			else
			{
				// Oracle
				if (m_Result.DatabaseType != DatabaseProviderType.Oracle9i || m_Result.ConnectionString == null)
				{
					m_Result.DatabaseType = DatabaseProviderType.Oracle9i;
					m_Result.ConnectionString = DatabaseConnectionStringBuilder.GetDataBaseConnectionStringBuilder(DatabaseProviderType.Oracle9i);
				}
			}
			
			// This is the same instance passed to Initialize, changed in place.
			return m_Result;
		}
	}

	#endregion
	}
}
