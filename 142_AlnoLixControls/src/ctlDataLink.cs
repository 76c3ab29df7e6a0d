/*
 * Shows a database connection string in a read-only text box, with a button that opens a builder
 * dialog to edit it. InitializeDataLinks must run first. It creates the string builder from the
 * provider type and string, records whether a string was given, and displays it. The builder user
 * control is created lazily from that builder on first use. That one instance is reused by every
 * dialog and by ConnectionStringWithoutProvider. When the dialog returns OK with a different
 * string, the text box is updated and ConnectionStringChanged is raised. Help requests from the
 * dialog are passed on through OnHelpEvent.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using AlnoLix.Global;
using AlnoLix.Tools;
using AlnoLix.Tools.Configuration;
using AlnoLix.Resource;
using AlnoLix.Controls;
using AlnoLix.ServerLibrary;
using AlnoLix.ServerAPI;
using QuateTo.Controls;

namespace AlnoLix.Controls
{
    public class ctlDataLink : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.TextBox txtConnectionString;
        private System.Windows.Forms.Button btnDataLink;
        private System.Windows.Forms.ErrorProvider errorProvider;

        public event HelpNotificationHandler OnHelpEvent;

        /// <summary>
        /// Set by InitializeDataLinks when a non-empty string is given, and by any confirmed
        /// dialog; while false, ConnectionStringWithoutProvider returns an empty string without
        /// creating the builder control.
        /// </summary>
        bool m_blnConnectionStringAvailable = false;
        DWCoreConnectionStringBuilderBase m_DBStringBuilder;

        private DatabaseProviderType m_DatabaseProviderType;
        private DWCoreConnectionStringBuilderUserControlBase m_ConnectionStringBuilderControlBase;

        public ctlDataLink()
        {
            InitializeComponent();
        }

        public void InitializeDataLinks( DatabaseProviderType databaseProviderType, string connectionStringWithoutProvider)
        {


            // Dropping the cached builder control makes ConnectionStringBuilderControlBase rebuild
            // it from the new builder and provider on next access, instead of reusing one made for
            // an earlier string.
            m_ConnectionStringBuilderControlBase = null;

            m_DBStringBuilder = DatabaseConnectionStringBuilder.GetDataBaseConnectionStringBuilder(connectionStringWithoutProvider, databaseProviderType);

            // Only an exactly empty string counts as no connection string; a string of spaces
            // still marks it available.
            if (connectionStringWithoutProvider == string.Empty)
            {
                    m_blnConnectionStringAvailable = false;
            }
            else
            {
                m_blnConnectionStringAvailable = true;
            }


            m_DatabaseProviderType = databaseProviderType;
            // Aktuellen Connectionstring anzeigen
            this.txtConnectionString.Text = m_DBStringBuilder.ToString();

        }
        public void ClearErrorProvider()
        {
            this.errorProvider.SetError(this.txtConnectionString, string.Empty);
        }
        /// <summary>
        /// The finally block restores the ready state on every exit, including the early return for
        /// an empty string and any exception from building the string.
        /// </summary>
        private void DataLinkHandler()
        {
            try
            {
                DWFormsUtilities.SetClientBusy();
                // Reads the cached field rather than the property, so the builder control must
                // already exist when this runs.
                this.errorProvider.SetError(this.txtConnectionString, string.Empty);

                // Build Connectionstring
                string connStr = this.m_ConnectionStringBuilderControlBase.GetConnectionString( false );

                // Noch keine Datenquelle ausgewählt ?
                if (connStr == string.Empty)
                {
                    return;
                }
                if (this.ValidateDataLinkConnectionString( connStr ))
                {
                    if (ConnectionStringChanged != null)
                    {
                        ConnectionStringChanged(this, null);
                    }
                }
                else
                {
                    this.ShowErrorProvider();
                }
                
            }
            finally
            {

                DWFormsUtilities.SetClientReady();

            }
        }
        private void ShowErrorProvider()
        {
        }
        private bool ValidateDataLinkConnectionString( string connectionString )
        {
            return true;
        }
        private string RemoveProvider(string connectionStringWithProvider)
        {
            return connectionStringWithProvider;
        }
        private string GetValidConnectionString(string connStr)
        {
            return connStr;
        }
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

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ctlDataLink));
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.txtConnectionString = new System.Windows.Forms.TextBox();
            this.btnDataLink = new System.Windows.Forms.Button();
            this.errorProvider = new System.Windows.Forms.ErrorProvider();
            this.SuspendLayout();
            // 
            // txtConnectionString
            // 
            this.txtConnectionString.AccessibleDescription = resources.GetString("txtConnectionString.AccessibleDescription");
            this.txtConnectionString.AccessibleName = resources.GetString("txtConnectionString.AccessibleName");
            this.txtConnectionString.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("txtConnectionString.Anchor")));
            this.txtConnectionString.AutoSize = ((bool)(resources.GetObject("txtConnectionString.AutoSize")));
            this.txtConnectionString.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("txtConnectionString.BackgroundImage")));
            this.txtConnectionString.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("txtConnectionString.Dock")));
            this.txtConnectionString.Enabled = ((bool)(resources.GetObject("txtConnectionString.Enabled")));
            this.errorProvider.SetError(this.txtConnectionString, resources.GetString("txtConnectionString.Error"));
            this.txtConnectionString.Font = ((System.Drawing.Font)(resources.GetObject("txtConnectionString.Font")));
            this.errorProvider.SetIconAlignment(this.txtConnectionString, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("txtConnectionString.IconAlignment"))));
            this.errorProvider.SetIconPadding(this.txtConnectionString, ((int)(resources.GetObject("txtConnectionString.IconPadding"))));
            this.txtConnectionString.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("txtConnectionString.ImeMode")));
            this.txtConnectionString.Location = ((System.Drawing.Point)(resources.GetObject("txtConnectionString.Location")));
            this.txtConnectionString.MaxLength = ((int)(resources.GetObject("txtConnectionString.MaxLength")));
            this.txtConnectionString.Multiline = ((bool)(resources.GetObject("txtConnectionString.Multiline")));
            this.txtConnectionString.Name = "txtConnectionString";
            this.txtConnectionString.PasswordChar = ((char)(resources.GetObject("txtConnectionString.PasswordChar")));
            this.txtConnectionString.ReadOnly = true;
            this.txtConnectionString.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("txtConnectionString.RightToLeft")));
            this.txtConnectionString.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("txtConnectionString.ScrollBars")));
            this.txtConnectionString.Size = ((System.Drawing.Size)(resources.GetObject("txtConnectionString.Size")));
            this.txtConnectionString.TabIndex = ((int)(resources.GetObject("txtConnectionString.TabIndex")));
            this.txtConnectionString.Text = resources.GetString("txtConnectionString.Text");
            this.txtConnectionString.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("txtConnectionString.TextAlign")));
            this.toolTip.SetToolTip(this.txtConnectionString, resources.GetString("txtConnectionString.ToolTip"));
            this.txtConnectionString.Visible = ((bool)(resources.GetObject("txtConnectionString.Visible")));
            this.txtConnectionString.WordWrap = ((bool)(resources.GetObject("txtConnectionString.WordWrap")));
            // 
            // btnDataLink
            // 
            this.btnDataLink.AccessibleDescription = resources.GetString("btnDataLink.AccessibleDescription");
            this.btnDataLink.AccessibleName = resources.GetString("btnDataLink.AccessibleName");
            this.btnDataLink.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnDataLink.Anchor")));
            this.btnDataLink.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnDataLink.BackgroundImage")));
            this.btnDataLink.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnDataLink.Dock")));
            this.btnDataLink.Enabled = ((bool)(resources.GetObject("btnDataLink.Enabled")));
            this.errorProvider.SetError(this.btnDataLink, resources.GetString("btnDataLink.Error"));
            this.btnDataLink.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnDataLink.FlatStyle")));
            this.btnDataLink.Font = ((System.Drawing.Font)(resources.GetObject("btnDataLink.Font")));
            this.errorProvider.SetIconAlignment(this.btnDataLink, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("btnDataLink.IconAlignment"))));
            this.errorProvider.SetIconPadding(this.btnDataLink, ((int)(resources.GetObject("btnDataLink.IconPadding"))));
            this.btnDataLink.Image = ((System.Drawing.Image)(resources.GetObject("btnDataLink.Image")));
            this.btnDataLink.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnDataLink.ImageAlign")));
            this.btnDataLink.ImageIndex = ((int)(resources.GetObject("btnDataLink.ImageIndex")));
            this.btnDataLink.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnDataLink.ImeMode")));
            this.btnDataLink.Location = ((System.Drawing.Point)(resources.GetObject("btnDataLink.Location")));
            this.btnDataLink.Name = "btnDataLink";
            this.btnDataLink.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnDataLink.RightToLeft")));
            this.btnDataLink.Size = ((System.Drawing.Size)(resources.GetObject("btnDataLink.Size")));
            this.btnDataLink.TabIndex = ((int)(resources.GetObject("btnDataLink.TabIndex")));
            this.btnDataLink.Text = resources.GetString("btnDataLink.Text");
            this.btnDataLink.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnDataLink.TextAlign")));
            this.toolTip.SetToolTip(this.btnDataLink, resources.GetString("btnDataLink.ToolTip"));
            this.btnDataLink.Visible = ((bool)(resources.GetObject("btnDataLink.Visible")));
            this.btnDataLink.Click += new System.EventHandler(this.btnDataLink_Click);
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            this.errorProvider.Icon = ((System.Drawing.Icon)(resources.GetObject("errorProvider.Icon")));
            // 
            // ctlDataLink
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.btnDataLink);
            this.Controls.Add(this.txtConnectionString);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.errorProvider.SetError(this, resources.GetString("$this.Error"));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.errorProvider.SetIconAlignment(this, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("$this.IconAlignment"))));
            this.errorProvider.SetIconPadding(this, ((int)(resources.GetObject("$this.IconPadding"))));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Name = "ctlDataLink";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            this.toolTip.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Asks the shared builder control for its string with the argument true, creating that
        /// control on first read if a string is available.
        /// </summary>
        public string ConnectionStringWithoutProvider
        {
            get
            {
                if (m_blnConnectionStringAvailable)
                {
                    return this.ConnectionStringBuilderControlBase.GetConnectionString(true);
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Built from m_DBStringBuilder.ToString(true) and the stored provider type, so
        /// InitializeDataLinks must have set both before the first access.
        /// </summary>
        private DWCoreConnectionStringBuilderUserControlBase ConnectionStringBuilderControlBase
        {
            get
            {
                if (m_ConnectionStringBuilderControlBase == null)
                {
                    m_ConnectionStringBuilderControlBase = DatabaseConnectionStringBuilder.GetDataBaseConnectionStringBuilderUserControl(this.m_DBStringBuilder.ToString(true), m_DatabaseProviderType);
                }
                return m_ConnectionStringBuilderControlBase;
            }
        }

        public event System.EventHandler ConnectionStringChanged;

        private void btnDataLink_Click(object sender, System.EventArgs e)
        {
            try
            {

                // The cached builder control is handed to the dialog, so edits from one opening
                // carry over to the next and into ConnectionStringWithoutProvider.
                frmConnectionStringBuilder control =
                    new frmConnectionStringBuilder(this.ConnectionStringBuilderControlBase);
                control.OnHelpEvent += new HelpNotificationHandler(f_OnHelpEvent);

                if (control.ShowDialog() == DialogResult.OK)
                {
                    // Set on every OK, even when the string turns out unchanged, so a control
                    // initialised with an empty string becomes available.
                    m_blnConnectionStringAvailable = true;
                    string strConnString = control.GetConnectionString(false);
                    // Comparison ignores case and surrounding spaces: "Data Source=X " against
                    // "data source=x" counts as equal, so neither the text nor the event changes.
                    if (strConnString.ToLower().Trim() != this.txtConnectionString.Text.ToLower().Trim())
                    {
                        this.txtConnectionString.Text = strConnString;
                        if (this.ConnectionStringChanged != null)
                        {
                            this.ConnectionStringChanged(this, new System.EventArgs());
                        }
                    }

                }
                
            }
            catch(Exception ex)
            {
                // A failure whose inner exception comes from the AlnoLix.ProviderODP
                // assembly gets the driver-load message. Any other failure shows its own message.
                if (ex.InnerException != null && ex.InnerException.Source == "AlnoLix.ProviderODP")
                {
                    QuateTo.Controls.CommonBox.ShowCritical(AlnoLix.Resource.StringResource.Singleton.GetString("Err_ErrorTitle"), AlnoLix.Resource.StringResource.Singleton.GetString("Msg_Error_CannotLoadOracleDriver"), ex, QuateTo.Controls.CommonBoxButtons.OK, CommonBoxDefaultButton.Button1, null);
                }
                else
                {
                    QuateTo.Controls.CommonBox.ShowCritical(AlnoLix.Resource.StringResource.Singleton.GetString("Err_ErrorTitle"), ex.Message, ex, CommonBoxButtons.OK, CommonBoxDefaultButton.Button1, null);
                }
            }
        }

        /// <summary>
        /// Re-raises with this control as sender, so handlers see the data link control rather than
        /// the dialog.
        /// </summary>
        private void f_OnHelpEvent(object sender, EventArgs e)
        {
            if (this.OnHelpEvent != null)
            {
                this.OnHelpEvent(this, new EventArgs());
            }
        }
    }
}
