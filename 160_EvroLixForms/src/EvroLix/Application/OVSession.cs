/*
 * Holds one logged-in session. The constructor wraps the given connection with the application's
 * callbacks and creates the reporting forms only for a reporting client. A null connection marks
 * the session as closed: IsActive, Close and DisconnectDatabases check for it, while CheckLanguage
 * and ConnectToDatabases use the connection without a check. Close releases catalog folders and
 * notifies the application, then drops the connection only if logout succeeds. The license mode in
 * the application context decides the viewer and designer roles.
 */
using System;
using System.Collections.Generic;

using EvroLix.Forms;
using EvroLix.ObjectModel;
using Torvodex.Olap.ObjectModel;
using EltaNor.Common;
using EltaNor.Forms;

namespace EvroLix.Application
{
    public sealed class OVSession
    {
        #region Data Members

        /// <summary>
        /// OV Application
        /// </summary>
        private OVApplication application;

        /// <summary>
        /// OV API Connection
        /// </summary>
        private OVConnection connection;

        /// <summary>
        /// Stays null unless the application type is reporting client, so the ReportingForms
        /// property and CheckLanguage's form path depend on that type.
        /// </summary>
        private ReportingForms repForms;

        #endregion Data Members

        #region Constructor/Destructor

        /// <summary>
        /// Constructor
        /// </summary>
        internal OVSession(OVApplication _application, IApplicationConnection _connection)
        {
            application = _application;
            connection = new OVConnection (_connection, new ListExecutorCallback(_application.Callbacks));
            if (application.Context.ApplicationInfo.Type == ApplicationType.ReportingClient)
            {
                repForms = new ReportingForms(this);
            }
        }

        #endregion Constructor/Destructor

        #region IsActive

        /// <summary>
        /// Indicates whether the session is active or not.
        /// </summary>
        public bool IsActive
        {
            get
            {
                // True from construction until a Close whose LogOut succeeds sets the connection
                // to null.
                return !(null == this.connection);
            }
        }

        #endregion IsActive

        #region Application

        /// <summary>
        /// get Session application
        /// </summary>
        public OVApplication Application
        {
            get
            {
                return this.application;
            }
        }

        #endregion Application

        #region Connection

        public OVConnection Connection
        {
            get
            {
                return this.connection;
            }
        }

        #endregion Connection

        #region ViewerUser

        public bool IsViewerUser
        {
            get
            {
                return this.application.Context.License == LicenseMode.Viewer;
            }
        }

        #endregion ViewerUser

        public bool IsDesignerUser
        {
            get
            {
                // Administrators count as designers, and a viewer license makes this false.
                return this.application.Context.License == LicenseMode.Designer ||
                       this.application.Context.License == LicenseMode.Administrator;
            }
        }

        #region RepForms

        public ReportingForms ReportingForms
        {
            get
            {
                return this.repForms;
            }
        }

        #endregion RepForms

        /// <summary>
        /// Returns true at once if already closed; otherwise returns LogOut's result, which also
        /// tells whether the connection was dropped.
        /// </summary>
        public bool Close()
        {
            // Already logged out
            if (null == this.connection)
                return true;

            // Folders are released and OnLogout is raised before LogOut, so both still happen when
            // LogOut fails and the connection is kept.
            this.connection.Connection.ReportCatalog.ReleaseFolders();

            this.application.OnLogout(this);
            // If logged out, remove connection 
            bool removeConnection = this.connection.LogOut();
            // When LogOut returns false the connection stays, IsActive remains true, and a later
            // Close repeats every step.
            if(removeConnection)
                this.connection = null;
            return removeConnection;
        }

        /// <summary>
        /// Returns true when the connection accepts the current language; otherwise a reporting
        /// client gets a second chance through the languages form.
        /// </summary>
        public bool CheckLanguage()
        {
            bool neverConnected = false;
            // Nothing to do: current language is suitable for reporting server
            if(connection.CheckLanguage(out neverConnected))
                return true;

            // In designer case we should show additional messages and show 
            // form to choose another language in case if we connected earlier 
            if(application.Context.ApplicationInfo.Type == ApplicationType.ReportingClient)
            {
                // Queued messages are shown first; then the check passes only if neverConnected
                // was set and the languages form returns something other than -1.
                application.Context.Messages.ShowStack();
                
                // Real check for reporting client (and we connected before to reporting server)
                if (neverConnected && repForms.LanguagesForm() != -1)
                    return true;
            }
            
            return false;
       }

        #region Data API
        /// <summary>
        /// Connect to alias
        /// </summary>
        public bool ConnectToDatabases(ref Dictionary<IDatabaseAlias, string> failedAliases)
        {
            // Must run only on an active session, because the connection is dereferenced without a
            // null check.
            DatabaseAliasHelper helper = new DatabaseAliasHelper(
                this.application.Context,
                this.connection.Connection);

            // failedAliases is passed by ref so the helper can fill or replace it with the aliases
            // that failed, each mapped to a string.
            return helper.ConnectToDatabases (ref failedAliases);
        }

        public void DisconnectDatabases()
        {
            if (null == this.connection)
                return;

            foreach (IDatabaseAlias alias in this.connection.Connection.OlapSubSystem.DatabaseAliases)
            {
                // Only connected aliases are logged out; the session connection itself stays open
                // and IsActive is unchanged.
                if (alias.Connected)
                    alias.Logout();
            }
        }

        #endregion Data API
    }
}
