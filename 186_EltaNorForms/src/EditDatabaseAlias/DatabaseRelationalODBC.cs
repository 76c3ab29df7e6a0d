/*
 * Edits the data source name of an ODBC relational alias, which the alias stores as its
 * ServerName. The page works like the other relational pages: the constructor loads the value, any
 * edit marks the page dirty, and UpdateData checks the value and writes it back. DSN and
 * ServerName both return the box's current text, so callers see unsaved edits before UpdateData
 * runs.
 */
using System;
using System.Windows.Forms;
using Torvodex.Olap.ObjectModel;
using EltaNor.Common;
using EltaNor.Forms.Resources;

namespace EltaNor.Forms.EditDatabaseAlias
{
    /// <summary>
    /// The connection page of an ODBC relational alias: the data source name (DSN), kept as the
    /// alias's server name.
    /// </summary>
    internal class DatabaseRelationalODBC : UserControl, IRelationalOdbcSubControl
    {
        private readonly IRelationalDatabaseAlias _innerDatabaseAlias;
        private readonly TextBox tbDSN;
        private readonly ErrorProvider _epDSN;
        private bool _dirty;

        public DatabaseRelationalODBC(IApplicationConnection appConnection, IRelationalDatabaseAlias alias, bool editAlias, IDatabaseSubControlCallback callback)
        {
            _innerDatabaseAlias = alias;
            Controls.Add(new Label { Text = "DSN", AutoSize = true, Location = new System.Drawing.Point(3, 6) });
            tbDSN = new TextBox { Name = "tbDSN", Location = new System.Drawing.Point(3, 24), Width = 300, Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top };
            Controls.Add(tbDSN);
            _epDSN = new ErrorProvider(this);
            tbDSN.Text = _innerDatabaseAlias.ServerName;
            // A new alias starts dirty and an edited one starts clean.
            _dirty = !editAlias;
            // Subscribed after the DSN is loaded, so filling the box does not count as an edit.
            tbDSN.TextChanged += (sender, e) => _dirty = true;
        }

        public string DSN
        {
            get { return tbDSN.Text; }
        }

        public string ServerName
        {
            // This reads the box and not the alias, unlike the custom page, whose ServerName reads
            // the alias.
            get { return tbDSN.Text; }
        }

        public bool IsDirty
        {
            get { return _dirty; }
        }

        public bool UpdateData()
        {
            _epDSN.Clear();
            // An empty DSN is rejected with the empty-server-name message, and the alias keeps its
            // old ServerName.
            if (string.IsNullOrEmpty(tbDSN.Text))
            {
                _epDSN.SetError(tbDSN, Strings.Msg_EmptyServerName);
                return false;
            }
            _innerDatabaseAlias.ServerName = tbDSN.Text;
            // The flag is cleared only after the write, so a rejected value leaves the page dirty.
            _dirty = false;
            return true;
        }
    }
}
