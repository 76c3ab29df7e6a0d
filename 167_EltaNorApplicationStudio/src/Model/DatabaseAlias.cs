/*
 * Wraps one alias object from the Torvodex OLAP model. Its properties read and write straight
 * through to that object, with enum values cast to this model's own enum types. The constructor
 * subscribes to the inner login, login-failed and logout events, and each handler re-raises the
 * matching event here with this wrapper as sender. Dispose removes those subscriptions and drops
 * the inner reference, so after Dispose any member that touches it throws NullReferenceException.
 */
using System;

namespace EltaNor.ApplicationStudio.Model
{
    class DatabaseAlias : IDatabaseAlias
    {
        private Torvodex.Olap.ObjectModel.IDatabaseAlias alias;

        public Guid ID
        {
            get
            {
                return (alias.ID);
            }
        }

        public DatabaseAliasType Type
        {
            get
            {
                // The cast keeps the numeric value, so the inner type and DatabaseAliasType must
                // number their members alike for the meaning to carry over.
                return ((DatabaseAliasType)alias.Type);
            }
        }

        public string Name
        {
            get
            {
                // Name is the inner alias's unique name, the same string the collection's name
                // indexer looks up.
                return (alias.UniqueName);
            }
        }

        public string Description
        {
            get
            {
                return (alias.Description);
            }

            set
            {
                alias.Description = value;
            }
        }

        public ObjectPermissionAccess Permission
        {
            get
            {
                return ((ObjectPermissionAccess)alias.Permission);
            }
        }

        public bool Connected
        {
            get
            {
                return (alias.Connected);
            }
        }

        public string ServerName
        {
            get
            {
                return (alias.ServerName);
            }

            set
            {
                alias.ServerName = value;
            }
        }

        public string DatabaseName
        {
            get
            {
                return (alias.DatabaseName);
            }

            set
            {
                alias.DatabaseName = value;
            }
        }

        public string ConnectionString
        {
            get
            {
                // Read-only here; the value comes from the inner SecureConnectionString.
                return (alias.SecureConnectionString);
            }
        }

        public DatabaseAlias(Torvodex.Olap.ObjectModel.IDatabaseAlias _alias)
        {
            alias = _alias;

            // These subscriptions keep the wrapper reachable from the inner alias until Dispose
            // removes them.
            alias.LoggedIn += new EventHandler<Torvodex.Olap.ObjectModel.DatabaseAliasLoggedInEventArgs>(alias_LoggedIn);
            alias.LoggedInFailed += new EventHandler<Torvodex.Olap.ObjectModel.DatabaseAliasLoggedInFailedEventArgs>(alias_LoggedInFailed);
            alias.LoggedOut += new EventHandler<EventArgs>(alias_LoggedOut);
        }

        public bool Login()
        {
            return alias.Login();
        }

        public bool Logout()
        {
            return alias.Logout();
        }

        public bool Update()
        {
            return (alias.Update());
        }

        public bool Refresh()
        {
            return (alias.Refresh());
        }

        public event EventHandler<DatabaseAliasEventArgs> LoggedIn;

        public event EventHandler<DatabaseAliasLoginFailedEventArgs> LoggInFailed;

        public event EventHandler<DatabaseAliasEventArgs> LoggedOut;

        public void Dispose()
        {
            // Removing with new delegate instances works because delegates compare equal when
            // target and method match.
            alias.LoggedIn -= new EventHandler<Torvodex.Olap.ObjectModel.DatabaseAliasLoggedInEventArgs>(alias_LoggedIn);
            alias.LoggedInFailed -= new EventHandler<Torvodex.Olap.ObjectModel.DatabaseAliasLoggedInFailedEventArgs>(alias_LoggedInFailed);
            alias.LoggedOut -= new EventHandler<EventArgs>(alias_LoggedOut);
            alias = null;
        }

        private void alias_LoggedIn(object sender, Torvodex.Olap.ObjectModel.DatabaseAliasLoggedInEventArgs e)
        {
            // An event with no subscribers is null, so raising it unchecked would throw.
            if (LoggedIn != null)
            {
                // The inner event arguments are dropped; subscribers get this wrapper instead of
                // the inner alias.
                LoggedIn(this, new EltaNor.ApplicationStudio.Model.DatabaseAliasEventArgs(this));
            }
        }

        private void alias_LoggedInFailed(object sender, Torvodex.Olap.ObjectModel.DatabaseAliasLoggedInFailedEventArgs e)
        {
            if (LoggInFailed != null)
            {
                // Only the inner error message is carried over into the new arguments.
                LoggInFailed(this, new EltaNor.ApplicationStudio.Model.DatabaseAliasLoginFailedEventArgs(this, e.ErrorMessage));
            }
        }

        private void alias_LoggedOut(object sender, EventArgs e)
        {
            if (LoggedOut != null)
            {
                LoggedOut(this, new EltaNor.ApplicationStudio.Model.DatabaseAliasEventArgs(this));
            }
        }
    }
}
