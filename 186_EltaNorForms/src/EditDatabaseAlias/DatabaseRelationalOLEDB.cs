/*
 * Lets the user edit a relational database alias reached through OLE DB: server and database in
 * text boxes, provider in a combo box filled from the OLE DB root enumerator. When editing, the
 * constructor shows the stored provider name and loads the provider list so the matching entry is
 * selected; otherwise the list loads the first time the combo is entered. TextChanged handlers
 * mark the control dirty and clear the related error icon. UpdateData checks that a server is
 * typed and a provider is selected, then writes server, provider name and database into the alias.
 */
namespace EltaNor.Forms.EditDatabaseAlias
{
    using System;
    using EltaNor.Common;
    using EltaNor.Forms.Resources;
    using System.Windows.Forms;
    using System.ComponentModel;
    using System.Data.OleDb;
    using System.Collections.Generic;
    using QuateTo.Controls;
    using Torvodex.Olap.ObjectModel;

    /// <summary>
    ///	cbOLEDBDriver Relational
    /// </summary>
    internal class DatabaseRelationalOLEDB : UserControl, IRelationalOleDbSubControl, IDatabaseSubControl
    {
        #region Variables

        private IContainer components = null;

        private IApplicationConnection _appConnection;

        /// <summary>
        /// -1 makes the TextChanged handlers ignore changes made while the constructor fills the
        /// fields; 0 is clean, 1 is changed.
        /// </summary>
        private int _dirty = -1;//not initialized
        private IRelationalDatabaseAlias _innerDatabaseAlias;
        private bool _editAlias;
        private IDatabaseSubControlCallback _callback;

        private System.Windows.Forms.Label lblDatabaseName;

        private System.Windows.Forms.ComboBox cbOLEDBDriver;
        private System.Windows.Forms.Label lblDriver;
        private System.Windows.Forms.TextBox tbDatabaseName;
        private TextBox tbServerName;
        private Label labelServer;
        private ErrorProvider _epDatabaseName;
        private ErrorProvider _epOLEDBDriver;
        private ErrorProvider _epServerName;

        #endregion Variables

        #region Constructors

        /// <summary>
        /// Fields are set and controls created before the text boxes are filled; since _dirty is
        /// still -1, those assignments do not count as edits.
        /// </summary>
        public DatabaseRelationalOLEDB(IApplicationConnection appConnection, IRelationalDatabaseAlias alias, bool editAlias, IDatabaseSubControlCallback callback)
        {
            _appConnection = appConnection;

            _innerDatabaseAlias = alias;
            _editAlias = editAlias;
            _callback = callback;

            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            InitializeErrorProviders();

            tbServerName.Text = _innerDatabaseAlias.ServerName;

            tbDatabaseName.Text = _innerDatabaseAlias.DatabaseName;

            if (_editAlias)
            {
                // The stored provider name is put in the combo text only so that ReloadProviders
                // can match it against the enumerated providers.
                cbOLEDBDriver.Text = (_innerDatabaseAlias.Settings as IRelationalSettings).Provider;
            }

            // Editing starts clean (0), a new alias starts dirty (1); this happens before
            // ReloadProviders, so selecting a provider below marks an edited alias dirty again.
            _dirty = (_editAlias) ? 0 : 1;

            if (_editAlias)
            {
                ReloadProviders();
            }
        }

        private void InitializeErrorProviders()
        {
            _epServerName = new ErrorProvider(this);
            _epServerName.SetIconAlignment(this.tbServerName, ErrorIconAlignment.MiddleRight);
            _epServerName.SetIconPadding(this.tbServerName, 2);
            _epServerName.BlinkRate = 500;
            _epServerName.BlinkStyle = ErrorBlinkStyle.AlwaysBlink;

            _epOLEDBDriver = new ErrorProvider();
            _epOLEDBDriver.SetIconAlignment(this.cbOLEDBDriver, ErrorIconAlignment.MiddleRight);
            _epOLEDBDriver.SetIconPadding(this.cbOLEDBDriver, 2);
            _epOLEDBDriver.BlinkRate = 500;
            _epOLEDBDriver.BlinkStyle = ErrorBlinkStyle.AlwaysBlink;

            _epDatabaseName = new ErrorProvider(this);
            _epDatabaseName.SetIconAlignment(this.tbDatabaseName, ErrorIconAlignment.MiddleRight);
            _epDatabaseName.SetIconPadding(this.tbDatabaseName, 2);
            _epDatabaseName.BlinkRate = 500;
            _epDatabaseName.BlinkStyle = ErrorBlinkStyle.AlwaysBlink;
        }

        #endregion Constructors

        #region class OleDbDescriptor

        /// <summary>
        /// Holds one OLE DB provider's name and description; the combo shows and sorts by
        /// Description, while Name is what goes into the alias settings.
        /// </summary>
        class OleDbDescriptor : IComparable
        {
            #region Variables

            public string Name;
            public string Description;

            #endregion Variables

            #region Constructors

            public OleDbDescriptor(string name, string description)
            {
                Name = name;
                Description = description;
            }

            #endregion Constructors

            #region Methods

            public override string ToString()
            {
                return Description;
            }

            #endregion Methods

            #region IComparable Members

            /// <summary>
            /// Compares against obj.ToString(), which for another descriptor is its Description, so
            /// sorting is by description text.
            /// </summary>
            int IComparable.CompareTo(object obj)
            {
                return Description.CompareTo(obj.ToString());
            }

            #endregion
        }

        #endregion class OleDbDescriptor

        #region Properties

        /// <summary>
        /// Returns the typed database text as it stands, without validation.
        /// </summary>
        public string Database
        {
            get
            {
                return tbDatabaseName.Text;
            }
        }

        public string ServerName
        {
            get
            {
                return this.tbServerName.Text;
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
        /// Reads every row of the OLE DB root enumerator, skips rows whose SOURCES_TYPE is 0 or 3,
        /// and returns the rest sorted by description.
        /// </summary>
        private static List<OleDbDescriptor> GetOleDbProviderList()
        {
            OleDbDataReader enumerator = OleDbEnumerator.GetRootEnumerator();
            //convert the Enumerator into a sorted list
            Dictionary<string, OleDbDescriptor> list = new Dictionary<string, OleDbDescriptor>();
            int sourccesType;
            OleDbDescriptor desc;
            while (enumerator.Read())
            {
                sourccesType = (int)enumerator["SOURCES_TYPE"];
                if (sourccesType != 3 && sourccesType != 0)
                {
                    try
                    {
                        desc = new OleDbDescriptor(enumerator["SOURCES_NAME"].ToString(), enumerator["SOURCES_DESCRIPTION"].ToString());
                        // The dictionary is keyed by provider name, so a second row with the same
                        // name makes Add throw ArgumentException; the catch drops it and the first
                        // row wins.
                        list.Add(desc.Name, desc);
                    }
                    catch (ArgumentException)
                    {
                    }
                }
            }
            List<OleDbDescriptor> result = new List<OleDbDescriptor>(list.Count);
            result.AddRange(list.Values);
            result.Sort();
            return result;
        }

        /// <summary>
        /// Matches names that are equal or agree up to the first dot. Example: "Prov.1" and "Prov"
        /// both give "Prov" and match; "ProvA" and "ProvB" do not.
        /// </summary>
        private static bool CompareProviderNames(string name1, string name2)
        {
            if (name1.CompareTo(name2) == 0)
            {
                return true;
            }
            char[] split = new char[] { '.' };
            name1 = name1.Split(split)[0];
            name2 = name2.Split(split)[0];
            if (name1.CompareTo(name2) == 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Rebuilds the provider list and selects the entry matching the text shown before the
        /// reload, or the first entry when nothing matched and the text is empty.
        /// </summary>
        private void ReloadProviders()
        {
            string provider = cbOLEDBDriver.Text;
            if (string.IsNullOrEmpty(provider))
            {
                // An empty text becomes null so no provider is matched.
                provider = null;
            }
            if (cbOLEDBDriver.Items.Count > 0)
            {
                cbOLEDBDriver.Items.Clear();
            }
            try
            {
                List<OleDbDescriptor> list = GetOleDbProviderList();
                OleDbDescriptor providerDescriptor = null;
                foreach (OleDbDescriptor desc in list)
                {
                    cbOLEDBDriver.Items.Add(desc);
                    // Every matching descriptor overwrites the previous one, so the last match in
                    // sorted order is selected.
                    if (provider != null && CompareProviderNames(provider, desc.Name))
                    {
                        providerDescriptor = desc;
                    }
                }
                if (providerDescriptor != null)
                {
                    cbOLEDBDriver.SelectedItem = providerDescriptor;
                }
                else if (cbOLEDBDriver.Items.Count > 0 && cbOLEDBDriver.Text.Equals(string.Empty))
                {
                    cbOLEDBDriver.SelectedIndex = 0;
                }
            }
            catch (Exception)
            {
                // Any failure while enumerating or filling shows one generic error; items added
                // before the failure stay in the list.
                _appConnection.Parent.Messages.Error(Strings.Msg_ErrorFillingOLEDBProviders);
            }
        }

        /// <summary>
        /// Checks the server and the provider before returning, so both error icons can show at
        /// once; the database name may be empty.
        /// </summary>
        public bool UpdateData()
        {
            _epServerName.Clear();
            _epDatabaseName.Clear();
            _epOLEDBDriver.Clear();

            bool success = true;

            // Validate: Neither must be empty
            string serverName = this.tbServerName.Text;
            if (string.IsNullOrEmpty(serverName))
            {
                _epServerName.SetError(this.tbServerName, Strings.Msg_EmptyServerName);
                success = false;
            }

            // Only an item chosen from the list counts; text typed into the combo that matches no
            // item gives null here and is flagged.
            OleDbDescriptor oleDbProvider = cbOLEDBDriver.SelectedItem as OleDbDescriptor;
            if (oleDbProvider == null)
            {
                _epOLEDBDriver.SetError(this.cbOLEDBDriver, Strings.Msg_EmptyDatabaseOLEDBDriver);
                success = false;
            }

            string databaseName = tbDatabaseName.Text;

            if (!success)
            {
                return false;
            }

            // A server name of "." is stored as "localhost".
            if (serverName.Equals("."))
            {
                serverName = "localhost";
            }
            // Update database alias values.
            _innerDatabaseAlias.ServerName = serverName;
            (_innerDatabaseAlias.Settings as IRelationalSettings).Provider = oleDbProvider.Name;
            _innerDatabaseAlias.DatabaseName = databaseName;

            // Marks the control clean; the edited values now live in the alias.
            _dirty = 0;
            return true;
        }

        #endregion Methods

        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DatabaseRelationalOLEDB));
            this.lblDatabaseName = new System.Windows.Forms.Label();
            this.cbOLEDBDriver = new System.Windows.Forms.ComboBox();
            this.lblDriver = new System.Windows.Forms.Label();
            this.tbDatabaseName = new System.Windows.Forms.TextBox();
            this.tbServerName = new System.Windows.Forms.TextBox();
            this.labelServer = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblDatabaseName
            // 
            resources.ApplyResources(this.lblDatabaseName, "lblDatabaseName");
            this.lblDatabaseName.Name = "lblDatabaseName";
            // 
            // cbOLEDBDriver
            // 
            this.cbOLEDBDriver.FormattingEnabled = true;
            resources.ApplyResources(this.cbOLEDBDriver, "cbOLEDBDriver");
            this.cbOLEDBDriver.Name = "cbOLEDBDriver";
            this.cbOLEDBDriver.TextChanged += new System.EventHandler(OnEventDriverTextChanged);
            this.cbOLEDBDriver.Enter += new System.EventHandler(this.cbOLEDBDriver_Enter);
            // 
            // lblDriver
            // 
            resources.ApplyResources(this.lblDriver, "lblDriver");
            this.lblDriver.Name = "lblDriver";
            // 
            // tbDatabaseName
            // 
            resources.ApplyResources(this.tbDatabaseName, "tbDatabaseName");
            this.tbDatabaseName.Name = "tbDatabaseName";
            this.tbDatabaseName.TextChanged += new System.EventHandler(this.tbDatabaseName_TextChanged);
            // 
            // tbServerName
            // 
            resources.ApplyResources(this.tbServerName, "tbServerName");
            this.tbServerName.Name = "tbServerName";
            this.tbServerName.TextChanged += new System.EventHandler(this.tbServerName_TextChanged);
            // 
            // labelServer
            // 
            resources.ApplyResources(this.labelServer, "labelServer");
            this.labelServer.Name = "labelServer";
            // 
            // DatabaseRelationalOLEDB
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tbServerName);
            this.Controls.Add(this.labelServer);
            this.Controls.Add(this.tbDatabaseName);
            this.Controls.Add(this.lblDatabaseName);
            this.Controls.Add(this.cbOLEDBDriver);
            this.Controls.Add(this.lblDriver);
            this.Name = "DatabaseRelationalOLEDB";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion Component Designer generated code

        #endregion Component Designer generated code

        /// <summary>
        /// Ignores changes while _dirty is -1; otherwise marks the control dirty and removes any
        /// server error icon.
        /// </summary>
        private void tbServerName_TextChanged(object sender, EventArgs e)
        {
            if (_dirty < 0)
            {
                return;
            }
            _dirty = 1;
            _epServerName.Clear();
        }

        private void OnEventDriverTextChanged(object sender, EventArgs e)
        {
            if (_dirty < 0)
            {
                return;
            }
            _dirty = 1;
            _epOLEDBDriver.Clear();
        }

        /// <summary>
        /// Besides marking the control dirty, passes the new database text to the callback when
        /// there is one.
        /// </summary>
        private void tbDatabaseName_TextChanged(object sender, EventArgs e)
        {
            if (_dirty < 0)
            {
                return;
            }
            _dirty = 1;
            _epDatabaseName.Clear();
            if (_callback != null)
            {
                _callback.OnDatabaseChanged(tbDatabaseName.Text);
            }
        }

        /// <summary>
        /// Providers load on first entry when the list is still empty, which is the case for a new
        /// alias.
        /// </summary>
        private void cbOLEDBDriver_Enter(object sender, EventArgs e)
        {
            if (cbOLEDBDriver.Items.Count == 0)
            {
                ReloadProviders();
            }
        }
    }
}
