/*
 * Lets the user edit the server name of a database alias and, only for Bis aliases, its port, with
 * an ErrorProvider next to each text box. The constructor loads both values from the alias.
 * UpdateData validates the boxes and writes them back only when every check passes. A shared
 * _dirty flag sits at -1 while the constructor loads the values, so the text-change handlers
 * ignore that work. It then becomes 0 when editing an existing alias or 1 for a new one, and each
 * later edit sets it back to 1. When a new alias is being created, server-name edits are passed to
 * the callback.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Forms;

using EltaNor.Common;
using Torvodex.Olap.ObjectModel;
using EltaNor.Controls;
using QuaneRaControls;

namespace EltaNor.Forms.EditDatabaseAlias
{
    /// <summary>
    /// User control used to configure a service
    /// </summary>
    internal class DatabaseService : UserControl, IDatabaseSubControl
    {
        private IContainer components;
        private TextBox tbServerName;
        private Label labelServer;
        private Label labelPort;
        private TextBox tbPort;

        private IApplicationConnection _appConnection;
        private IDatabaseAlias _innerDatabaseAlias;
        private bool _editAlias;
        private IDatabaseSubControlCallback _callback;
        private bool _usePort;
        private ErrorProvider _epServerName;
        private ErrorProvider _epPort;
        /// <summary>
        /// Three states: -1 while the constructor loads values, 0 when nothing is unsaved, 1 when
        /// changed. A new alias starts at 1, so it counts as dirty from the outset.
        /// </summary>
        private int _dirty = -1;

        public DatabaseService(IApplicationConnection appConnection, IDatabaseAlias alias, 
            bool editAlias, IDatabaseSubControlCallback callback)
        {            
            _appConnection = appConnection;
            _innerDatabaseAlias = alias;
            _editAlias = editAlias;
            _callback = callback;

            InitializeComponent();

            _epServerName = new ErrorProvider(this);
            InitializeErrorProvider(_epServerName, tbServerName);

            _epPort = new ErrorProvider(this);
            InitializeErrorProvider(_epPort, tbPort);

            tbServerName.Text = _innerDatabaseAlias.ServerName;

            // The port applies only to Bis aliases; for any other type the label and box are
            // hidden, and with _usePort false the port is neither validated nor stored.
            _usePort = true;
            if (_innerDatabaseAlias.Type == DatabaseAliasType.Bis)
            {
                var databaseAlias = _innerDatabaseAlias as IBISDatabaseAlias;
                var bisSettings = databaseAlias.Settings as IBISSettings;
                tbPort.Text = bisSettings.Port.ToString();
            }
            else
            {
                _usePort = false;
                labelPort.Visible = false;
                tbPort.Visible = false;
            }
            if (_usePort)
            {
                // Subscribed after tbPort.Text is filled, so loading the stored port raises no
                // change event here.
                tbPort.TextChanged +=OnEventPortChanged;
            }

            // Add a flag to enable/disable operations in event handlers            
            _dirty = _editAlias ? 0 : 1;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DatabaseService));
            this.tbServerName = new TextBox();
            this.labelServer = new Label();
            this.labelPort = new Label();
            this.tbPort = new TextBox();
            this.SuspendLayout();
            // 
            // tbServerName
            // 
            resources.ApplyResources(this.tbServerName, "tbServerName");
            this.tbServerName.Name = "tbServerName";
            this.tbServerName.TextChanged += new EventHandler(this.tbServer_TextChanged);
            // 
            // labelServer
            // 
            resources.ApplyResources(this.labelServer, "labelServer");
            this.labelServer.Name = "labelServer";
            // 
            // labelPort
            // 
            resources.ApplyResources(this.labelPort, "labelPort");
            this.labelPort.Name = "labelPort";
            // 
            // tbPort
            // 
            resources.ApplyResources(this.tbPort, "tbPort");
            this.tbPort.Name = "tbPort";
            // 
            // DatabaseService
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.tbPort);
            this.Controls.Add(this.labelPort);
            this.Controls.Add(this.tbServerName);
            this.Controls.Add(this.labelServer);
            this.Name = "DatabaseService";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Puts the error icon 2 pixels to the right of the control and makes it blink continuously
        /// every 500 ms.
        /// </summary>
        private static void InitializeErrorProvider (ErrorProvider errorProvider, Control control)
        {
            errorProvider.SetIconAlignment(control, ErrorIconAlignment.MiddleRight);
            errorProvider.SetIconPadding(control, 2);
            errorProvider.BlinkRate = 500;
            errorProvider.BlinkStyle = ErrorBlinkStyle.AlwaysBlink;
        }

        /// <summary>
        /// "8080" gives true and 8080; "0" and "-3" parse but are rejected; "abc" fails TryParse
        /// and gives false.
        /// </summary>
        private static bool VerifyPort(string portAsString, out int port)
        {
            bool success = int.TryParse(portAsString, out port);
            if (success && (port <= 0))
            {
                success = false;
            }
            return success;
        }

        public string ServerName
        {
            get { return tbServerName.Text; }
        }
        /// <summary>
        /// True only for state 1; both -1 and 0 read as clean.
        /// </summary>
        public bool IsDirty
        {
            get { return _dirty > 0; }
        }

        /// <summary>
        /// IDatabaseSubControl implementation
        /// </summary>
        /// <returns>True if update was successful</returns>
        public bool UpdateData()
        {
            // Dismiss any pending errors
            _epServerName.Clear();            

            // Both checks run before returning, so an empty server name and a bad port are flagged
            // together in one pass.
            bool success = true;

            string serverName = tbServerName.Text;
            if (string.IsNullOrEmpty(serverName))
            {
                success = false;
                _epServerName.SetError(tbServerName, Resources.Strings.Msg_EmptyServerName);
            }

            // Stays -1 when the port is unused; it is written back only in the Bis branch, after
            // validation has passed.
            int port = -1;
            if (_usePort && !VerifyPort(tbPort.Text, out port))
            {
                success = false;
                _epPort.SetError(tbPort, Resources.Strings.DBAliasForm_Error_PortNotValid);
            }

            if (!success)
            {
                return false;
            }

            // Replace . with localhost
            if (serverName.Equals("."))
            {
                // A lone "." is stored as "localhost"; any other name is stored exactly as typed.
                serverName = "localhost";
            }
            _innerDatabaseAlias.ServerName = serverName;

            if (_usePort && _innerDatabaseAlias.Type == DatabaseAliasType.Bis)
            {
                var databaseAlias = _innerDatabaseAlias.Settings as IBISSettings;
                databaseAlias.Port = port;
            }

            // A successful save marks the control clean until the next edit.
            _dirty = 0;

            return true;
        }

        #region Event Handling

        private void tbServer_TextChanged(object sender, EventArgs e)
        {
            // Skips the TextChanged raised when the constructor fills tbServerName, so loading
            // neither dirties the control nor calls the callback.
            if (_dirty < 0)
                return;

            _dirty = 1;

            _epServerName.Clear();
            
            // Notify the callback about the changed server name
            string serverName = tbServerName.Text;
            // The callback fires only while creating a new alias and only for a non-empty name, so
            // clearing the box sends nothing.
            if (!_editAlias && !serverName.Equals(string.Empty))
                _callback.OnDatabaseChanged(serverName);
        }

        private void OnEventPortChanged(object sender, EventArgs e)
        {
            if (_dirty < 0)
                return;

            _dirty = 1;

            _epPort.Clear();
        }

        #endregion Event Handling
    }
}
