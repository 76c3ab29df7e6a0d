/*
 * Connects the database aliases of an application connection's OLAP subsystem, combining automatic
 * logins with dialogs where the user reviews them. For report designer and complex browser
 * applications, ConnectToDatabases first lets the user complete login info for aliases set to
 * connect that lack it. It then logs in the remaining aliases while alias_LoggedInFailed records
 * one error message per alias in loginErrors, keyed by unique name. Failed logins are then shown
 * in an error-mode dialog or, for other application types, returned to the caller with their
 * messages. A last pass retries whatever is still in the failed list and reports the names that
 * fail again.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using EltaNor.Common;
using EltaNor.Forms.Resources;
using EltaNor.ObjectModel;
using EltaNor.OlapObjectModel;
using EltaNor.SecurityObjectModel;



using QuateTo.Controls;
using QuateTo.Tools;
using Torvodex.Olap.ObjectModel;



namespace EltaNor.Forms
{
    public class DatabaseAliasHelper
    {
        #region Member Variables

        private IApplicationContext _context;
        private IApplicationConnection _connection;

        // cached login error messages (key = IDatabaseAlias.UniqueName)
        private Dictionary<string, string> loginErrors;

        #endregion


        #region Construction

        /// <summary>
        /// Neither argument is checked; a null connection only makes ConnectToDatabases return
        /// false, but the context is used without a null check.
        /// </summary>
        public DatabaseAliasHelper(IApplicationContext context, IApplicationConnection connection)
        {
            _context = context;
            _connection = connection;
        }

        #endregion


        #region Connecting

        /// <summary>
        /// Returns false when there is no open connection, when the user cancels a dialog, or when
        /// a non-dialog application has failed logins; otherwise returns true, even if the final
        /// retry fails. failedAliases is only filled when the caller passes null, and an existing
        /// dictionary is left unchanged.
        /// </summary>
        public bool ConnectToDatabases(ref Dictionary<IDatabaseAlias, string> failedAliases)
        {
            // check parameters
            if (_connection == null || _connection.IsClosed)
                return false;


            // The same list is used in every phase: first for aliases with incomplete login info,
            // then for aliases whose login failed, and finally for the aliases to retry.
            List<Torvodex.Olap.ObjectModel.IDatabaseAlias> failed = new List<Torvodex.Olap.ObjectModel.IDatabaseAlias>();

            // review aliases without complete login info
            if (_context.ApplicationInfo.Type == ApplicationType.ReportDesigner ||
                _context.ApplicationInfo.Type == ApplicationType.ComplexBrowser)
            {
                foreach (IDatabaseAlias item in _connection.OlapSubSystem.DatabaseAliases)
                {
                    if (item.CurrentUserSettings.Connect && !item.CurrentUserSettings.HasSufficientLoginInfo)
                        failed.Add(item);
                }

                // With messages disabled, or on a dialog result other than OK or Cancel, the
                // aliases stay in the list, so the login loop below removes them from it without
                // trying to log them in.
                if (failed.Count > 0 && _context.Messages.ShowMessages)
                {
                    using (DBAliasUserSettingsForm form = new DBAliasUserSettingsForm(_connection, DBAliasUserSettingsForm.Mode.Logon))
                    {
                        form.Initialize(failed, null);

                        form.ShowDialog(_context.MainWindow);

                        // do error return on cancel
                        if (form.UserResult == DBAliasUserSettingsForm.Result.Cancel)
                            return false;

                        // clear list on OK
                        if (form.UserResult == DBAliasUserSettingsForm.Result.OK)
                            failed.Clear();
                    }
                }
            }

            // Repaints the main window right away, for example after the logon dialog closes, but
            // only once the window has a handle.
            if (_context.ApplicationInfo.Type == ApplicationType.ReportDesigner &&
                _context.MainWindow.Handle != IntPtr.Zero)
            {

                EltaNor.WindowsHooks.User32.UpdateWindow(_context.MainWindow.Handle);
            }

            // try logging on using current login info
            using (_context.ApplicationLog.Time(TimeId.ConnectDatabases, "Connecting to aliases (part 1)"))
            {
                // initialize list
                loginErrors = new Dictionary<string, string>();

                foreach (IDatabaseAlias dbAlias in _connection.OlapSubSystem.DatabaseAliases)
                {
                    // The handler is attached only for the duration of each Login call here, so
                    // loginErrors holds messages from this pass only and none from the final
                    // retry.
                    if (dbAlias.CurrentUserSettings.Connect)
                    {
                        if (failed.Contains(dbAlias))
                        {
                            // remove because this alias was failed initially
                            failed.Remove(dbAlias);
                        }
                        else
                        {
                            // register login error event
                            dbAlias.LoggedInFailed += alias_LoggedInFailed;

                            // try login using current stored login info if not
                            if (!dbAlias.Login())
                                failed.Add(dbAlias);

                            // unregister login error event
                            dbAlias.LoggedInFailed -= alias_LoggedInFailed;
                        }
                    }
                }
            }

            if (_context.ApplicationInfo.Type == ApplicationType.ReportDesigner ||
                _context.ApplicationInfo.Type == ApplicationType.ComplexBrowser)
            {

                // review failed logins (after attempted logging on)
                if (failed.Count > 0 && _context.Messages.ShowMessages)
                {
                    // The error-mode dialog gets the cached messages to show next to each failed
                    // alias. Skip empties the list, so nothing is retried. OK or any other
                    // non-cancel result keeps the list, so the final pass retries those aliases
                    // with whatever login info the dialog left.
                    using (DBAliasUserSettingsForm form = new DBAliasUserSettingsForm(_connection,
                        DBAliasUserSettingsForm.Mode.Error))
                    {
                        form.Initialize(failed, loginErrors);

                        form.ShowDialog(_context.MainWindow);

                        // do error return on cancel
                        if (form.UserResult == DBAliasUserSettingsForm.Result.Cancel)
                            return false;

                        // stop reviewing failed logins on skip (still have failed logins)
                        if (form.UserResult == DBAliasUserSettingsForm.Result.Skip)
                            failed.Clear();
                    }
                }

            }
            else if (failed.Count > 0)
            {
                // Each failed alias must have raised LoggedInFailed, because the indexer throws
                // KeyNotFoundException for a name with no cached message.
                if (failedAliases == null)
                {
                    failedAliases = new Dictionary<IDatabaseAlias, string>();
                    for (int i = 0; i < failed.Count; i++)
                    {
                        failedAliases.Add(failed[i], loginErrors[failed[i].UniqueName]);
                    }
                }
                return false;
            }

            // disregard cached errors
            loginErrors = null;


            // try loggin in and raising an exception if fails
            // (should not get here because login info are now complete and logging
            // should be successful because it was checked before, but just in case)
            string errorList = null;

            using (_context.ApplicationLog.Time(TimeId.ConnectDatabases, "Connecting to aliases (part 2)"))
            {
                // After a Skip this list is empty and the loop does nothing.
                foreach (IDatabaseAlias dbAlias in failed)
                {
                    if (dbAlias.CurrentUserSettings.Connect)
                    {
                        if (!dbAlias.Login())
                        {
                            // logging failed, build error list of aliases to raise ex                            
                            errorList += (string.IsNullOrEmpty(errorList) ? "" : ", ") + dbAlias.UniqueName;
                        }
                    }
                }
            }
            if (!string.IsNullOrEmpty(errorList))
            {
                // The failure is only reported; the method still returns true.
                _context.Messages.Error(
                    Strings.Error_DBAliasesLoginFailed, errorList);
            }

            return true;
        }

        /// <summary>
        /// Turns the failure type into a resource message under the alias's unique name.
        /// Dictionary.Add throws if the same alias fails twice while one loginErrors instance is in
        /// use. ProviderNotFound fills the provider-error template with the literal "Exception",
        /// and unlisted types store the raw ErrorMessage.
        /// </summary>
        void alias_LoggedInFailed(object sender, Torvodex.Olap.ObjectModel.DatabaseAliasLoggedInFailedEventArgs e)
        {
            // add error message for current login info
            switch (e.Error)
            {
                case Torvodex.Olap.ObjectModel.DatabaseAliasLoggedInFailedEventArgs.LogInErrorType.EmptyDBName:
                    loginErrors.Add(e.DatabaseAlias.UniqueName, Strings.Error_DBAliasLoginFailed_EmptyDBName);
                    break;
                case Torvodex.Olap.ObjectModel.DatabaseAliasLoggedInFailedEventArgs.LogInErrorType.ProviderNotFound:
                    loginErrors.Add(e.DatabaseAlias.UniqueName, string.Format(EltaNor.Forms.Resources.Strings.Error_DBAliasLoginFailed_ProviderError, "Exception"));
                    break;
                case Torvodex.Olap.ObjectModel.DatabaseAliasLoggedInFailedEventArgs.LogInErrorType.NotEnoughLoginInfo:
                    loginErrors.Add(e.DatabaseAlias.UniqueName, Strings.Error_DBAliasLoginFailed_NotEnoughLoginInfo);
                    break;
                case Torvodex.Olap.ObjectModel.DatabaseAliasLoggedInFailedEventArgs.LogInErrorType.ProviderError:
                    loginErrors.Add(e.DatabaseAlias.UniqueName, string.Format(EltaNor.Forms.Resources.Strings.Error_DBAliasLoginFailed_ProviderError, e.ErrorMessage));
                    break;
                default:
                    loginErrors.Add(e.DatabaseAlias.UniqueName, e.ErrorMessage);
                    break;
            }
        }


        #endregion

    }
}
