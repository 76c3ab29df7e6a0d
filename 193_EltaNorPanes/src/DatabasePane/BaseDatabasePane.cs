/*
 * Connects database panes to login prompts for the aliases on an application connection. A derived
 * pane calls RegisterDatabaseAliasesEventsForLogging with its connection. That hooks the
 * application's LoggingOut event, the alias collection's Added event, and LoggingIn and Deleted on
 * each alias already present. Aliases added later are hooked as they arrive and unhooked when
 * deleted. An alias that needs login info opens a settings dialog, and the dialog's result decides
 * whether that login is cancelled. A logout that no other handler cancels removes these
 * subscriptions through UnregisterDatabaseAliasesEventsForLogging.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using QuateTo.Tools;
using QuateTo.Controls;
using QuaneRa.Executor.ListObjectModel;
using QuaneRaControls;
using EltaNor.Common;
using EltaNor.Controls;
using EltaNor.Forms;
using EltaNor.ObjectModel.bridaLor;
using EltaNor.ObjectProperties;
using EltaNor.Panes.Resources;
using ValueType=QuaneRa.Executor.ListObjectModel.ValueType;
using Torvodex.Olap.ObjectModel;

namespace EltaNor.Panes.DatabasePane
{
    /// <summary>
    /// Derived panes supply Selection and GetApplicationConnection; the connection is passed to the
    /// login dialog.
    /// </summary>
    public abstract class BaseDatabasePane : Pane, IDisposable
    {
        #region Constructor

        internal BaseDatabasePane(IApplicationContext context)
            : base(context)
        {
        }

        #endregion

        #region Public Properties

        public abstract Object Selection
        {
            get;
        }

        #endregion

        #region Protected Methods

        protected void RegisterDatabaseAliasesEventsForLogging(IApplicationConnection connection)
        {
            try
            {
                // LoggingOut is hooked even when connection is null, so the logout still runs the
                // unregister path.
                ApplicationContext.LoggingOut +=new EventHandler<LoggingInOutEventArgs>(ApplicationContext_LoggingOut);

                if (connection != null)
                {
                    IOlapSubSystem olapSubSystem = connection.OlapSubSystem;

                    olapSubSystem.DatabaseAliases.Added +=new EventHandler<DatabaseAliasEventArgs>(DatabaseAliases_Added);

                    // Only aliases that exist now are hooked here; later ones are hooked by
                    // DatabaseAliases_Added.
                    foreach (IDatabaseAlias databaseAlias in olapSubSystem.DatabaseAliases)
                    {
                        databaseAlias.LoggingIn += new EventHandler<DatabaseAliasLoggingInEventArgs>(DatabaseAlias_LoggingIn);
                        databaseAlias.Deleted += new EventHandler<EventArgs>(DatabaseAlias_Deleted);
                    }
                }
            }
            catch (NullReferenceException Exp)
            {
                // Only a NullReferenceException is caught and reported here, for example from a
                // null OlapSubSystem or alias collection; other exceptions reach the caller.
                ApplicationContext.Messages.Error(Strings.Session_Error_RegisterDatabasesLoggingEvents, Exp);
            }
        }

        /// <summary>
        /// Undoes each subscription made at registration; delegates built from the same instance
        /// method compare equal, so these new handler objects remove the earlier ones.
        /// </summary>
        protected void UnregisterDatabaseAliasesEventsForLogging(IApplicationConnection connection)
        {
            try
            {
                if (ApplicationContext != null)
                {
                    ApplicationContext.LoggingOut -=new EventHandler<LoggingInOutEventArgs>(ApplicationContext_LoggingOut);
                }

                if (connection != null)
                {
                    IOlapSubSystem olapSubSystem = connection.OlapSubSystem;

                    olapSubSystem.DatabaseAliases.Added -=new EventHandler<DatabaseAliasEventArgs>(DatabaseAliases_Added);

                    foreach (IDatabaseAlias databaseAlias in olapSubSystem.DatabaseAliases)
                    {
                        databaseAlias.LoggingIn -= new EventHandler<DatabaseAliasLoggingInEventArgs>(DatabaseAlias_LoggingIn);
                        databaseAlias.Deleted -= new EventHandler<EventArgs>(DatabaseAlias_Deleted);
                    }
                }
            }
            catch (Exception Exp)
            {
                // Any exception is reported here, while the register method catches only
                // NullReferenceException.
                ApplicationContext.Messages.Error(Strings.Session_Error_UnRegisterDatabasesLoggingEvents, Exp);
            }
        }

        #endregion

        #region EventsHandlers

        /// <summary>
        /// Gives aliases added after registration the same login prompt and the same cleanup on
        /// delete.
        /// </summary>
        void DatabaseAliases_Added(object sender, DatabaseAliasEventArgs e)
        {
            e.Object.LoggingIn += new EventHandler<DatabaseAliasLoggingInEventArgs>(DatabaseAlias_LoggingIn);
            e.Object.Deleted += new EventHandler<EventArgs>(DatabaseAlias_Deleted);
        }

        void DatabaseAlias_Deleted(object sender, EventArgs e)
        {
            // The sender is the alias being deleted, and its handlers are detached so the pane no
            // longer handles its events.
            IDatabaseAlias databaseAlias = sender as IDatabaseAlias;
            databaseAlias.LoggingIn -= new EventHandler<DatabaseAliasLoggingInEventArgs>(DatabaseAlias_LoggingIn);
            databaseAlias.Deleted -= new EventHandler<EventArgs>(DatabaseAlias_Deleted);
        }

        void DatabaseAlias_LoggingIn(object sender, DatabaseAliasLoggingInEventArgs e)
        {
            // Only aliases that lack login info get the dialog; otherwise e.Cancel is left as it
            // was.
            if (e.NeedLoginInfo)
            {
                try
                {
                    Dictionary<string, string> results = new Dictionary<string, string>();
                    // The error-mode dialog is filled with this one alias, keyed by its unique
                    // name to the not-enough-login-info message.
                    results.Add(e.DatabaseAlias.UniqueName, EltaNor.Panes.Resources.Strings.Error_DBAliasLoginFailed_NotEnoughLoginInfo);
                    EltaNor.Forms.DBAliasUserSettingsForm form = new EltaNor.Forms.DBAliasUserSettingsForm(GetApplicationConnection(), DBAliasUserSettingsForm.Mode.Error);
                    List<IDatabaseAlias> aliases = new List<IDatabaseAlias>();
                    aliases.Add(e.DatabaseAlias);
                    form.Initialize(aliases, results);
                    // The dialog is modal over the main window, and the login goes on only if the
                    // user closes it with OK.
                    form.ShowDialog(ApplicationContext.MainWindow);
                    if (form.UserResult == DBAliasUserSettingsForm.Result.OK)
                    {
                        e.Cancel = false;                        
                    }
                    else
                    {
                        e.Cancel = true;
                    }
                }
                catch (Exception)
                {
                    // Any failure while the dialog is built or shown cancels the login instead of
                    // letting it go on without info.
                    e.Cancel = true;
                }
            }
        }

        private void ApplicationContext_LoggingOut(object sender, LoggingInOutEventArgs e)
        {
            // A logout that another handler has cancelled leaves all subscriptions in place.
            if (e.Cancel)
            {
                return;
            }
            UnregisterDatabaseAliasesEventsForLogging(e.Connection);
        }
        #endregion
       
        protected abstract IApplicationConnection GetApplicationConnection();
    }
}
