/*
 * Lets the user edit the server and database of an IAleaDatabaseAlias, with a text box or a combo
 * box for the server depending on whether the alias driver is relational. The constructor fills
 * the fields from the alias and shows a stored catalog by its caption. Entering an empty combo
 * fills it from the alias's Servers or CatalogNames. TextChanged handlers mark the control dirty
 * and clear the catalog list whenever the server changes. UpdateData validates the fields, writes
 * ServerName and DatabaseName back into the alias and marks the control clean.
 */
namespace EltaNor.Forms.EditDatabaseAlias
{
    using System;
    using System.Linq;
    using EltaNor.Forms.Resources;
    using System.Windows.Forms;
    using System.ComponentModel;
    using System.Data.OleDb;
    using System.Collections.Generic;
    using EltaNor.Common;
    using EltaNor.DatabaseInterfaces;
    using System.Data.Odbc;
    using QuateTo.Controls;
    using Torvodex.Olap.ObjectModel;

    internal class DatabaseAlea : UserControl, IDatabaseSubControl
    {
        #region Variables

        private IContainer components = null;

        private ComboBox comboDatabaseName;
        private Label lblDatabaseName;
        private ComboBox comboServerName;
        private Label labelServer;
        private TextBox txtServerName;

        private IApplicationConnection _appConnection;

        /// <summary>
        /// Three states: -1 while fields are filled in code, so TextChanged handlers ignore those
        /// changes; 0 when the fields match the alias; 1 after any change, which is what IsDirty
        /// reports.
        /// </summary>
        private int _dirty = -1;//not initialized

        private IAleaDatabaseAlias _databaseAlias;

        private bool _editAlias;

        private IDatabaseSubControlCallback _callback;

        /// <summary>
        /// True for every driver except ProviderDriver.Relational; it chooses between
        /// comboServerName and txtServerName for reading and writing the server name.
        /// </summary>
        bool _allowServerEnumeration = false;

        /// <summary>
        /// Set by the server TextChanged handler and cleared once ReloadDatabaseNames or UpdateData
        /// has written the new server into the alias.
        /// </summary>
        private bool _serverNameChanged = false;

        private ErrorProvider _epServerName;

        private ErrorProvider _epDatabaseName;

        // Caption shown for the stored catalog and the unique name it stands for.
        private string _shownCaption;

        /// <summary>
        /// Stays null when the stored database name matched no catalog caption, which makes the
        /// caption test in UpdateData fail.
        /// </summary>
        private string _shownUniqueName;

        #endregion Variables

        #region Constructors

        /// <summary>
        /// _dirty stays -1 until the last step, so filling the fields here does not mark the
        /// control dirty or call the callback.
        /// </summary>
        public DatabaseAlea(IApplicationConnection appConnection, IAleaDatabaseAlias alias, bool editAlias, IDatabaseSubControlCallback callback)
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            // Runs before the alias is known and lays out the text-box mode; UpdateControlLayout
            // then moves things if the combo box is needed.
            InitializeControlLayout();

            _appConnection = appConnection;

            _databaseAlias = alias;
            _editAlias = editAlias;
            _callback = callback;
            _allowServerEnumeration = (_databaseAlias.Driver != ProviderDriver.Relational);
            UpdateControlLayout();
            InitializeErrorProviders();

            string txt = _databaseAlias.ServerName;
            if (string.IsNullOrEmpty(txt))
            {
                // With no stored server the database combo starts disabled; the server TextChanged
                // handler enables it once a name is typed.
                comboDatabaseName.Enabled = false;
            }
            else
            {
                Control c;
                if (_allowServerEnumeration)
                {
                    c = comboServerName;
                }
                else
                {
                    c = txtServerName;
                }
                c.Text = txt;

                string databaseName = _databaseAlias.DatabaseName;

                if (!(string.IsNullOrEmpty(databaseName)))
                {
                    List<CatalogDescriptor> catalogDescriptors = _databaseAlias.CatalogNames;
                    // Finds the caption of the catalog whose UniqueName equals the stored name;
                    // FirstOrDefault gives null when none matches, and the raw stored name is
                    // shown instead.
                    string uniquename = 
                        (from o in catalogDescriptors
                        where o.UniqueName == databaseName
                        select o.Caption).FirstOrDefault();
                    if (!(string.IsNullOrEmpty(uniquename)))
                    {
                        comboDatabaseName.Text = uniquename;
                        _shownCaption = uniquename;
                        _shownUniqueName = databaseName;
                    }
                    else 
                    {
                        comboDatabaseName.Text = databaseName;
                    }
                }
            }

            // Editing an existing alias starts clean (0); a new alias starts dirty (1) so it
            // counts as changed.
            _dirty = (_editAlias) ? 0 : 1;
        }

        /// <summary>
        /// Puts comboServerName where txtServerName is and moves the database label and combo up by
        /// the same gap plus the height difference. Example: text box at top 20 and bottom 40,
        /// combo at top 50 and bottom 71: offset 30 moves the combo to 20–41, offset becomes 31,
        /// and the database controls move up 31.
        /// </summary>
        private void InitializeControlLayout()
        {
            // Arrange controls in such a way that the vertical positions of 
            // the dialog fields are the same whether or not server/database enumeration
            // is supported.
            int offset = comboServerName.Top - txtServerName.Top;
            // Start without server enumeration, so hide the enumerable controls
            comboServerName.Visible = false;
            comboServerName.Top -= offset;
            offset += (comboServerName.Bottom - txtServerName.Bottom);
            lblDatabaseName.Top -= offset;
            comboDatabaseName.Top -= offset;
        }

        /// <summary>
        /// Moves the database controls only when the visible server control actually changes, by
        /// the difference in bottoms between the two server controls; calling it again in the same
        /// mode moves nothing.
        /// </summary>
        private void UpdateControlLayout()
        {
            int offset = 0;
            if (_allowServerEnumeration)
            {
                if (txtServerName.Visible)
                {
                    //was not enumerable now is
                    offset = comboServerName.Bottom - txtServerName.Bottom;
                    txtServerName.Visible = false;
                }
                comboServerName.Visible = true;
            }
            else
            {
                if (comboServerName.Visible)
                {
                    //was enumerable now is not
                    offset = txtServerName.Bottom - comboServerName.Bottom;
                    comboServerName.Visible = false;
                }
                txtServerName.Visible = true;
            }
            lblDatabaseName.Top += offset;
            comboDatabaseName.Top += offset;
        }

        private void InitializeErrorProviders()
        {
            _epServerName = new ErrorProvider(this);
            _epServerName.SetIconAlignment(this.comboServerName, ErrorIconAlignment.MiddleRight);
            _epServerName.SetIconPadding(this.comboServerName, 2);
            _epServerName.BlinkRate = 500;
            _epServerName.BlinkStyle = ErrorBlinkStyle.AlwaysBlink;

            _epDatabaseName = new ErrorProvider(this);
            _epDatabaseName.SetIconAlignment(this.comboDatabaseName, ErrorIconAlignment.MiddleRight);
            _epDatabaseName.SetIconPadding(this.comboDatabaseName, 2);
            _epDatabaseName.BlinkRate = 500;
            _epDatabaseName.BlinkStyle = ErrorBlinkStyle.AlwaysBlink;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Reads whichever server control is active; the "." to "localhost" mapping happens only in
        /// UpdateData and ReloadDatabaseNames.
        /// </summary>
        public string ServerName
        {
            get
            {
                return (_allowServerEnumeration) ? comboServerName.Text : txtServerName.Text;
            }
        }

        public bool IsDirty
        {
            get
            {
                return _dirty > 0;
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Fills the server combo from _databaseAlias.Servers behind a wait cursor, restoring the
        /// old cursor even if enumeration throws.
        /// </summary>
        private void ReloadServerNames()
        {
            if (comboServerName.Items.Count > 0)
            {
                comboServerName.Items.Clear();
            }
            Exception exception = null;
            Cursor cur = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                foreach (string serverName in _databaseAlias.Servers)
                {
                    comboServerName.Items.Add(serverName);
                }
            }
            catch (Exception exc)
            {
                exception = exc;
            }
            finally
            {
                Cursor.Current = cur;
            }

            // Only a successful load that gave at least one name leaves this flag true; only then
            // is an empty server text replaced by the first item.
            bool serverEnumFailed = true;
            if (exception != null)
            {
                serverEnumFailed = false;
                _appConnection.Parent.Messages.Error(Strings.Msg_ServerEnumerationFailed, exception);
            }
            else if (comboServerName.Items.Count == 0)
            {
                serverEnumFailed = false;
                // An empty list is reported only when the parent already has messages on its
                // stack; otherwise nothing is shown.
                if (_appConnection.Parent.MessageStack.Count > 0)
                {
                    _appConnection.Parent.Messages.Error(Strings.Msg_ServerEnumerationFailed);
                }
            }
            if (serverEnumFailed && string.IsNullOrEmpty(comboServerName.Text))
            {
                comboServerName.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// An empty server name just clears the catalog list. Otherwise the edited server name is
        /// written into the alias (with "." as "localhost") when the control is dirty and the
        /// server changed, before CatalogNames is read from that alias.
        /// </summary>
        private void ReloadDatabaseNames()
        {
            string serverName = (_allowServerEnumeration) ? comboServerName.Text : txtServerName.Text;
            if (string.IsNullOrEmpty(serverName))
            {
                comboDatabaseName.Items.Clear();
                return;
            }

            if (_dirty > 0 && this._serverNameChanged)
            {
                if (serverName.Equals("."))
                {
                    serverName = "localhost";
                }
                _databaseAlias.ServerName = serverName;
                this._serverNameChanged = false;
            }
            if (comboDatabaseName.Items.Count > 0)
            {
                comboDatabaseName.Items.Clear();
            }
            Exception exception = null;
            Cursor cur = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                foreach (CatalogDescriptor catalog in _databaseAlias.CatalogNames)
                {
                    comboDatabaseName.Items.Add(catalog);
                }
            }
            catch (Exception exc)
            {
                exception = exc;
            }
            finally
            {
                Cursor.Current = cur;
            }

            // As with servers, the first catalog is selected only after a load that threw nothing
            // and gave at least one item, and only if the database text is empty.
            bool dbEnumFailed = true;
            if (exception != null)
            {
                dbEnumFailed = false;
                _appConnection.Parent.Messages.Error(Strings.Msg_DatabaseEnumerationFailed, exception);
            }
            else if (comboDatabaseName.Items.Count == 0)
            {
                dbEnumFailed = false;
                if (_appConnection.Parent.MessageStack.Count > 0)
                {
                    _appConnection.Parent.Messages.Error(Strings.Msg_DatabaseEnumerationFailed);
                }
            }
            if (dbEnumFailed && string.IsNullOrEmpty(comboDatabaseName.Text))
            {
                comboDatabaseName.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Reads the alias driver again and, if the server mode changed, switches the visible
        /// server control while keeping the typed server and database text.
        /// </summary>
        public void Reset()
        {
            _epServerName.Clear();
            _epDatabaseName.Clear();
            bool allowServerEnumeration = (_databaseAlias.Driver != ProviderDriver.Relational);
            if (allowServerEnumeration != _allowServerEnumeration)
            {
                // Trap setting of values in the form fields while the dialog is being created
                // or after this dialog has been updated.
                int dirty = _dirty;
                // Parks _dirty at -1 so the text assignments below do not run the TextChanged
                // handlers, then restores the saved value at the end.
                _dirty = -1;

                // Must read the server text while _allowServerEnumeration still names the old
                // control.
                string serverName = (_allowServerEnumeration) ? comboServerName.Text : txtServerName.Text;
                string databaseName = comboDatabaseName.Text;
                _allowServerEnumeration = allowServerEnumeration;
                UpdateControlLayout();
                // Both lists are emptied so the next Enter loads them again for the new mode.
                comboServerName.Items.Clear();
                comboDatabaseName.Items.Clear();
                if (_allowServerEnumeration)
                {
                    txtServerName.Text = string.Empty;
                    comboServerName.Text = serverName;
                }
                else
                {
                    comboServerName.Text = string.Empty;
                    txtServerName.Text = serverName;
                }
                comboDatabaseName.Text = databaseName;
                _dirty = dirty;
            }
        }

        /// <summary>
        /// Returns false and shows an error icon if the server or database is missing; on success
        /// the alias is updated and the control is clean again.
        /// </summary>
        public bool UpdateData()
        {
            _epServerName.Clear();
            _epDatabaseName.Clear();

            // The icon is placed on the control actually shown, since the provider was set up only
            // for the combo box.
            Control cntrl = (_allowServerEnumeration) ? comboServerName : txtServerName;
            string serverName = cntrl.Text;
            if (string.IsNullOrEmpty(serverName))
            {
                _epServerName.SetIconAlignment(cntrl, ErrorIconAlignment.MiddleRight);
                _epServerName.SetIconPadding(cntrl, 2);
                _epServerName.SetError(cntrl, Strings.Msg_EmptyServerName);
                return false;
            }

            // A selected catalog gives its UniqueName; otherwise the typed text is used, except that
            // the caption shown for the stored catalog gives back its unique name.
            string databaseName = null;
            CatalogDescriptor catalogSelected = comboDatabaseName.SelectedItem as CatalogDescriptor;
            if (catalogSelected != null)
            {
                databaseName = catalogSelected.UniqueName;
            }
            else
            {
                // Items may all be removed if error occurs during enumeration
                databaseName = comboDatabaseName.Text;
                // Typed text equal to the caption shown at start maps back to the stored unique
                // name, so an untouched field keeps its original value.
                if (_shownCaption != null && databaseName == _shownCaption)
                {
                    databaseName = _shownUniqueName;
                }
                if (string.IsNullOrEmpty(databaseName))
                {
                    // An empty database name triggers one enumeration; ReloadDatabaseNames selects
                    // the first catalog when the text is empty, and that catalog is used. If none
                    // can be selected the field is flagged.
                    ReloadDatabaseNames();
                    catalogSelected = comboDatabaseName.SelectedItem as CatalogDescriptor;
                    if (catalogSelected != null)
                    {
                        databaseName = catalogSelected.UniqueName;
                    }
                    else
                    {
                        _epDatabaseName.SetError(this.comboDatabaseName, Strings.Msg_EmptyDatabaseName);
                        return false;
                    }
                }
            }

            if (serverName.Equals("."))
            {
                serverName = "localhost";
            }
            // Update database alias values.
            _databaseAlias.ServerName = serverName;
            _databaseAlias.DatabaseName = databaseName;

            // Marks the alias as saved; _serverNameChanged is cleared so a later catalog reload
            // does not write the server again.
            _dirty = 0;
            _serverNameChanged = false;
            return true;
        }

        #endregion Methods

        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DatabaseAlea));
            this.comboDatabaseName = new System.Windows.Forms.ComboBox();
            this.lblDatabaseName = new System.Windows.Forms.Label();
            this.comboServerName = new System.Windows.Forms.ComboBox();
            this.labelServer = new System.Windows.Forms.Label();
            this.txtServerName = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // comboDatabaseName
            // 
            this.comboDatabaseName.FormattingEnabled = true;
            resources.ApplyResources(this.comboDatabaseName, "comboDatabaseName");
            this.comboDatabaseName.Name = "comboDatabaseName";
            this.comboDatabaseName.TextChanged += new System.EventHandler(this.OnEventDatabaseNameTextChanged);
            this.comboDatabaseName.Enter += new System.EventHandler(this.OnEventDatabaseNameEnter);
            // 
            // lblDatabaseName
            // 
            resources.ApplyResources(this.lblDatabaseName, "lblDatabaseName");
            this.lblDatabaseName.Name = "lblDatabaseName";
            // 
            // comboServerName
            // 
            this.comboServerName.FormattingEnabled = true;
            resources.ApplyResources(this.comboServerName, "comboServerName");
            this.comboServerName.Name = "comboServerName";
            this.comboServerName.TextChanged += new System.EventHandler(this.OnEventServerNameTextChanged);
            this.comboServerName.Enter += new System.EventHandler(this.OnEventServerNameEnter);
            // 
            // labelServer
            // 
            resources.ApplyResources(this.labelServer, "labelServer");
            this.labelServer.Name = "labelServer";
            // 
            // txtServerName
            // 
            resources.ApplyResources(this.txtServerName, "txtServerName");
            this.txtServerName.Name = "txtServerName";
            this.txtServerName.TextChanged += new System.EventHandler(this.OnEventServerNameTextChanged);
            this.txtServerName.Enter += new System.EventHandler(this.OnEventServerNameEnter);
            // 
            // DatabaseAlea
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.txtServerName);
            this.Controls.Add(this.comboDatabaseName);
            this.Controls.Add(this.lblDatabaseName);
            this.Controls.Add(this.comboServerName);
            this.Controls.Add(this.labelServer);
            this.Name = "DatabaseAlea";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion Component Designer generated code

        #endregion

        /// <summary>
        /// Server names are enumerated lazily, on first entry into the combo and after the list was
        /// emptied; in text-box mode nothing is loaded.
        /// </summary>
        private void OnEventServerNameEnter(object sender, EventArgs e)
        {
            if (_allowServerEnumeration && (comboServerName.Items.Count == 0))
            {
                ReloadServerNames();
            }
        }

        private void OnEventServerNameTextChanged(object sender, EventArgs e)
        {
            // Ignores changes made in code while _dirty is -1.
            if (_dirty < 0)
            {
                return;
            }
            _dirty = 1;
            _serverNameChanged = true;
            _epServerName.Clear();
            string serverName = (_allowServerEnumeration) ? comboServerName.Text : txtServerName.Text;
            // Enable/disable database controls
            if (comboDatabaseName.Items.Count > 0)
            {
                // Any server change makes the old catalog list stale; emptying it makes
                // OnEventDatabaseNameEnter enumerate again for the new server.
                comboDatabaseName.Items.Clear();
            }
            // The database combo can be used only while a server name is present.
            comboDatabaseName.Enabled = !serverName.Equals(string.Empty);
        }

        private void OnEventDatabaseNameEnter(object sender, EventArgs e)
        {
            // Loads catalogs only when the list is empty, so moving focus back and forth does not
            // enumerate again.
            if (comboDatabaseName.Items.Count == 0)
            {
                ReloadDatabaseNames();
            }
        }

        private void OnEventDatabaseNameTextChanged(object sender, EventArgs e)
        {
            if (_dirty < 0)
            {
                return;
            }
            _dirty = 1;
            _epDatabaseName.Clear();
            if (_callback != null)
            {
                // Passes the raw combo text, which may be a caption rather than a unique name, to
                // the callback.
                _callback.OnDatabaseChanged(comboDatabaseName.Text);
            }
        }
    }
}
