/*
 * Edits the custom connection string of a relational alias in one multiline box and keeps it in
 * the alias's relational settings. The constructor loads the stored string and then counts any
 * edit as a change. The owning form reads IsDirty and calls UpdateData to check and save.
 * UpdateData rejects an empty string by showing an error icon on the box and leaves the settings
 * unchanged.
 */
using System;
using System.Windows.Forms;
using Torvodex.Olap.ObjectModel;
using EltaNor.Common;
using EltaNor.Forms.Resources;

namespace EltaNor.Forms.EditDatabaseAlias
{
    /// <summary>
    /// The connection page of a custom relational alias: the whole connection string, kept in the
    /// relational settings.
    /// </summary>
    internal class DatabaseRelationalCustom : UserControl, IRelationalCustomSubControl
    {
        private readonly IRelationalDatabaseAlias _innerDatabaseAlias;
        private readonly TextBox tbConnectionString;
        private readonly ErrorProvider _epConnectionString;
        private bool _dirty;

        public DatabaseRelationalCustom(IApplicationConnection appConnection, IRelationalDatabaseAlias alias, bool editAlias, IDatabaseSubControlCallback callback)
        {
            _innerDatabaseAlias = alias;
            tbConnectionString = new TextBox { Name = "tbConnectionString", Multiline = true, Dock = DockStyle.Fill };
            Controls.Add(tbConnectionString);
            _epConnectionString = new ErrorProvider(this);
            tbConnectionString.Text = Settings.CustomConnectionString;
            // A new alias starts dirty, so it is saved even if the user never types; an edited
            // alias starts clean.
            _dirty = !editAlias;
            // This is subscribed after the text is loaded, so the initial fill does not mark the
            // page dirty.
            tbConnectionString.TextChanged += (sender, e) => _dirty = true;
        }

        public string ConnectionString
        {
            get { return tbConnectionString.Text; }
        }

        public string ServerName
        {
            // The server name comes from the alias itself and is not parsed from the connection
            // string.
            get { return _innerDatabaseAlias.ServerName; }
        }

        public bool IsDirty
        {
            get { return _dirty; }
        }

        public bool UpdateData()
        {
            // The previous error is cleared first, so a corrected box loses its icon.
            _epConnectionString.Clear();
            if (string.IsNullOrEmpty(tbConnectionString.Text))
            {
                _epConnectionString.SetError(tbConnectionString, Strings.Error_EmptyConnectionString);
                return false;
            }
            // The page stays dirty until this write succeeds.
            Settings.CustomConnectionString = tbConnectionString.Text;
            _dirty = false;
            return true;
        }

        private IRelationalSettings Settings
        {
            // The as-cast returns null for a settings object that is not IRelationalSettings.
            get { return _innerDatabaseAlias.Settings as IRelationalSettings; }
        }
    }
}
