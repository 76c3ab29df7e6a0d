/*
 * Shows info and warning boxes that the user can opt out of, and remembers each opt-out in the
 * current user's registry so that message is skipped on later calls. Every public Show method
 * follows the same sequence: GetMessageStatus reads the stored flag, returns early if the message
 * was suppressed, shows the box with the flag passed by reference, then calls SaveMessage if the
 * flag came back true. Flags are kept per repository name and per major.minor version of this
 * assembly under a key built by GetRootPath. DeleteAllMessages removes that key so every message
 * for the repository shows again.
 */
using System;
using Microsoft.Win32;
using System.Reflection;
using System.Drawing;

namespace QuateTo.Controls
{
    /// <summary>
    /// On every dialog box implementation, we had problem while trying to show an info, warning or error, 
    /// then do not show this error after. This was not possible because we used our CommonBox 
    /// instead of manual message boxes. So we have this abstraction to be able to give to customers 
    /// the chance of avoid seeing some messages after they have seen them. 
    /// </summary>
    public class CommonBoxWithSuppressMessage
    {
        #region Constants

        /// <summary>
        /// Base registry key under HKEY_CURRENT_USER; GetRootPath appends the version and the
        /// repository name to it.
        /// </summary>
        private const string REGPATH = @"Software\Torvodex AG\DecisionWare Common Object Store\";

        #endregion

        #region Public Methods

        /// <summary>
        /// The other Show overloads only add a title, buttons or a default button to what is passed
        /// on to CommonBox; the suppression steps are the same in each.
        /// </summary>
        public static void ShowInfoWithSuppressMessage(string repoName, string message, Icon iconTaskbar)
        {
            // The message text itself is the registry value name, so any change to the wording,
            // even one character, is a new entry and shows again.
            var doNotShowMessageAgain = GetMessageStatus(repoName, message);
            if (doNotShowMessageAgain) return;

            // The flag goes in false, because the early return above handled true; whatever the
            // box leaves in it decides whether to save.
            CommonBox.ShowInfo(message, iconTaskbar, ref doNotShowMessageAgain);

            // Nothing is written unless the flag is true, so showing a message never clears an
            // earlier suppression.
            if (doNotShowMessageAgain)
                SaveMessage(repoName, message);
        }

        public static void ShowInfoWithSuppressMessage(string repoName, string title, string message, Icon iconTaskbar)
        {
            var doNotShowMessageAgain = GetMessageStatus(repoName, message);
            if (doNotShowMessageAgain) return;

            CommonBox.ShowInfo(title, message, iconTaskbar, ref doNotShowMessageAgain);

            if (doNotShowMessageAgain)
                SaveMessage(repoName, message);
        }

        public static void ShowInfoWithSuppressMessage(string repoName, string title, string message, CommonBoxButtons buttons, Icon iconTaskbar)
        {
            var doNotShowMessageAgain = GetMessageStatus(repoName, message);
            if (doNotShowMessageAgain) return;

            CommonBox.ShowInfo(title, message, buttons, iconTaskbar, ref doNotShowMessageAgain);

            if (doNotShowMessageAgain)
                SaveMessage(repoName, message);
        }

        public static void ShowInfoWithSuppressMessage(string repoName, string title, string message, CommonBoxButtons buttons, CommonBoxDefaultButton defaultButton,
            Icon iconTaskbar)
        {
            var doNotShowMessageAgain = GetMessageStatus(repoName, message);
            if (doNotShowMessageAgain) return;

            CommonBox.ShowInfo(title, message, buttons, defaultButton, iconTaskbar, ref doNotShowMessageAgain);

            if (doNotShowMessageAgain)
                SaveMessage(repoName, message);
        }

        public static void ShowWarningWithSuppressMessage(string repoName, string message, Icon iconTaskbar)
        {
            var doNotShowMessageAgain = GetMessageStatus(repoName, message);
            if (doNotShowMessageAgain) return;

            CommonBox.ShowWarning(message, iconTaskbar, ref doNotShowMessageAgain);

            if (doNotShowMessageAgain)
                SaveMessage(repoName, message);
        }

        public static void ShowWarningWithSuppressMessage(string repoName, string title, string message, Icon iconTaskbar)
        {
            var doNotShowMessageAgain = GetMessageStatus(repoName, message);
            if (doNotShowMessageAgain) return;

            CommonBox.ShowWarning(title, message, iconTaskbar, ref doNotShowMessageAgain);

            if (doNotShowMessageAgain)
                SaveMessage(repoName, message);
        }

        public static void ShowWarningWithSuppressMessage(string repoName, string title, string message, CommonBoxButtons buttons, Icon iconTaskbar)
        {
            var doNotShowMessageAgain = GetMessageStatus(repoName, message);
            if (doNotShowMessageAgain) return;

            CommonBox.ShowWarning(title, message, buttons, iconTaskbar, ref doNotShowMessageAgain);

            if (doNotShowMessageAgain)
                SaveMessage(repoName, message);
        }

        public static void ShowWarningWithSuppressMessage(string repoName, string title, string message, CommonBoxButtons buttons, CommonBoxDefaultButton defaultButton,
            Icon iconTaskbar)
        {
            var doNotShowMessageAgain = GetMessageStatus(repoName, message);
            if (doNotShowMessageAgain) return;

            CommonBox.ShowWarning(title, message, buttons, defaultButton, iconTaskbar, ref doNotShowMessageAgain);

            if (doNotShowMessageAgain)
                SaveMessage(repoName, message);
        }

        #endregion

        #region Save Settings Methods

        /// <summary>
        /// Returns true only when the stored value reads back as "True"; a missing key, missing
        /// value, any other text or any exception gives false, so the message is shown.
        /// </summary>
        private static bool GetMessageStatus(string repoName, string message)
        {
            var status = false;
            try
            {
                var rootPath = GetRootPath(repoName);
                // OpenSubKey returns null when the key has not been created yet; GetValue then
                // throws, and the empty catch leaves status false.
                using (var currentUser = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(rootPath))
                {
                    var value = currentUser.GetValue(message);
                    if (value != null)
                    {
                        // SaveMessage stores the bool true, which the registry keeps as the string
                        // "True", so this comparison matches it.
                        if (value.ToString() == "True")
                        {
                            status = true;
                        }

                        if (value.ToString() == "False")
                        {
                            status = false;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return status;
        }

        /// <summary>
        /// CreateSubKey opens the key or creates the whole path, so the first suppression for a
        /// repository needs no setup; returns false only if no key came back.
        /// </summary>
        private static bool SaveMessage(string repoName, string message)
        {
            using (var registerKey = GetUserRegisterKey(repoName))
            {
                if (registerKey != null)
                {
                    registerKey.SetValue(message, true);

                    return true;
                }

            }
            return false;
        }

        /// <summary>
        /// Returns false on any failure, including the case where nothing was ever saved, because
        /// DeleteSubKeyTree throws when the key does not exist.
        /// </summary>
        public static bool DeleteAllMessages(string repoName)
        {
            try
            {
                var rootPath = GetRootPath(repoName);
                Registry.CurrentUser.DeleteSubKeyTree(rootPath);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        private static RegistryKey GetUserRegisterKey(string repoName)
        {
            var rootPath = GetRootPath(repoName);
            var registerKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(rootPath);
            return registerKey;
        }

        private static string GetRootPath(string repoName)
        {
            // Version of this controls assembly, not of the calling application; only major and
            // minor are used, so builds 3.2.0 and 3.2.7 share flags while 3.3 starts fresh.
            var ver = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
            string majorMinorVersion;
            var major = ver.Major;
            majorMinorVersion = major + "." + ver.Minor;
            // With version 3.2 and repository "Main" the result ends in "3.2\Message\Main".
            var rootPath = REGPATH + majorMinorVersion + "\\Message\\" + repoName;
            return rootPath;
        }

        #endregion
    }
}
