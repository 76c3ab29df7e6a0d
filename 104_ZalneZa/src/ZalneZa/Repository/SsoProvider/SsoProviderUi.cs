/*
 * Base for providers that show a Windows Forms interface on top of the configuration handling in
 * SsoProviderBase. It exposes the derived class's user name, password and current-user answers
 * through ISsoProviderUi, serves provider, group and user images from Images, and reports name,
 * company and version from the concrete class's assembly. Settings and registration dialogs are
 * built from controls and forms the derived class supplies, and their opening, closing and
 * exceptions are logged. The message methods forward to the ISsoProviderMessage set through
 * Messages, which must be assigned before any of them is called.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ZalneZa.Repository.Sso;
using ZalneZa.Repository.SsoApi;

namespace ZalneZa.Repository.SsoProvider
{
    internal abstract class SsoProviderUi : SsoProviderBase, ISsoProviderUi
    {
        #region Construction

        /// <summary>
        /// Built-in providers take their display name from the provider definition.
        /// </summary>
        protected SsoProviderUi(Sso.SsoDefinition.Provider providerType)
            : base(providerType)
        {
            ProviderName = Sso.SsoDefinition.GetProviderName(Provider);
        }

        /// <summary>
        /// Custom providers pass their own ids and display name, and the base marks the provider as
        /// Custom.
        /// </summary>
        protected SsoProviderUi(Guid providerId, Guid providerGroupId, Guid providerUserId, string providerName)
            : base(providerId, providerGroupId, providerUserId)
        {
            ProviderName = providerName;
        }

        #endregion

        /// <summary>
        /// Allows provider to communicate to dorveren bi, that it will need a username to complete authentication.
        /// </summary>
        protected abstract bool RequiresUserName { get; }

        /// <summary>
        /// Allows provider to communicate to dorveren bi, that it will need a password to complete authentication.
        /// </summary>
        protected abstract bool RequiresUserPassword { get; }

        /// <summary>
        /// Allows provider to tell dorveren bi, that it knows the current user of the running thread.
        /// </summary>
        protected abstract bool KnowsCurrentUser { get; }

        protected abstract SsoSettingsControl CreateSettingsControl();

        protected abstract SsoRegisterForm CreateRegisterForm(ISsoProviderHelp providerHelp);

        #region ISsoProviderUi Members

        /// <summary>
        /// These three properties only forward the derived class's abstract answers, so the
        /// interface stays fixed while each provider overrides the protected members.
        /// </summary>
        public bool NeedsUserName
        {
            get
            {
                return RequiresUserName;
            }
        }

        public bool NeedsPassword
        {
            get
            {
                return RequiresUserPassword;
            }
        }

        public bool SupportsCurrentUser
        {
            get
            {
                return KnowsCurrentUser;
            }
        }

        /// <summary>
        /// Each image comes from the Images cache, so repeated reads return the same loaded image,
        /// or null if the resource is missing.
        /// </summary>
        public Image ProviderIconLarge
        {
            get { return Images.ProviderLarge; }
        }

        public Image ProviderIconSmall
        {
            get { return Images.Provider; }
        }

        public Image GroupIconLarge
        {
            get { return Images.GroupLarge; }
        }

        public Image GroupIconSmall
        {
            get { return Images.Group; }
        }

        public Image UserIconLarge
        {
            get { return Images.UserLarge; }
        }

        public Image UserIconSmall
        {
            get { return Images.User; }
        }

        /// <summary>
        /// Write-only. The Show methods below dereference it without a null check.
        /// </summary>
        public ISsoProviderMessage Messages { set { _messages = value; } }

        private ISsoProviderMessage _messages;

        public ISsoProviderListControlFactory ControlFactory { get; set; }

        public ISsoProviderHelp Help { get; set; }

        #region String resource properties

        public string ProviderName { get; private set; }

        public string ProviderDetailedName { get { return Strings.Provider_LongName; } }

        public string ProviderDescription { get { return Strings.Provider_Description; } }

        public string ProviderInformation
        {
            get
            {
                // Uses the assembly of the concrete provider class, not this base class, and the
                // same holds for company and version.
                string result = GetType().Assembly.FullName;
                Log.Singleton.LogResult(LogId.InformationalFunction, ClassName, "ProviderInformation", result);
                return result;
            }
        }

        public string ProviderCompany
        {
            get
            {
                AssemblyCompanyAttribute companyAttribute = GetType().Assembly.GetCustomAttributes(false).
                    OfType<AssemblyCompanyAttribute>().FirstOrDefault();
                // "NA" is returned when the assembly carries no company attribute.
                string result = (companyAttribute != null) ? companyAttribute.Company : "NA";
                Log.Singleton.LogResult(LogId.InformationalFunction, ClassName, "ProviderCompany", result);
                return result;
            }
        }

        public string ProviderVersion
        {
            get
            {
                string result = GetType().Assembly.GetName().Version.ToString();
                Log.Singleton.LogResult(LogId.InformationalFunction, ClassName, "ProviderVersion", result);
                return result;
            }
        }

        #endregion

        /// <summary>
        /// Returns true only when the dialog closes with OK. Exceptions are logged and rethrown
        /// unchanged, and the finally block logs the close on every path.
        /// </summary>
        public bool ShowSettingsDialog()
        {
            Log.Singleton.LogMethod(LogId.OpenDialog, ClassName, "ShowSettingsDialog");

            try
            {
                using (SsoSettingsForm dialog = new SsoSettingsForm(this, CreateSettingsControl()))
                {
                    return dialog.ShowDialog() == DialogResult.OK;
                }
            }
            catch (Exception ex)
            {
                Log.Singleton.Write(ex);
                throw;
            }
            finally
            {
                Log.Singleton.LogMethod(LogId.CloseDialog, ClassName, "ShowSettingsDialog");
            }
        }

        /// <summary>
        /// The log entries use the name ShowAddDialog. members stays null unless the form closes
        /// with OK; only then does it get the form's selected members and the method return true.
        /// </summary>
        public bool ShowRegisterDialog(out IEnumerable<SsoMember> members)
        {
            Log.Singleton.LogMethod(LogId.OpenDialog, ClassName, "ShowAddDialog");

            members = null;
            try
            {
                // Help is passed as stored and is null if it was never set.
                using (SsoRegisterForm form = CreateRegisterForm(Help))
                {
                    if (form.ShowDialog() == DialogResult.OK)
                    {
                        members = form.SelectedMembers;
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Singleton.Write(ex);
                throw;
            }
            finally
            {
                Log.Singleton.LogMethod(LogId.CloseDialog, ClassName, "ShowAddDialog");
            }   

            return false;
        }

        private ImageList _icons;

        /// <summary>
        /// Built once on first read. The group icon is at index 0 and the user icon at index 1, so
        /// list controls can refer to them by those indexes.
        /// </summary>
        public ImageList Icons 
        { 
            get
            {
                if (_icons == null)
                {
                    _icons = new ImageList();
                    _icons.Images.Add(GroupIconSmall);
                    _icons.Images.Add(UserIconSmall);
                }
                return _icons;
            }    
        }

        #region Methods for displaying messages

        public void ShowInformation(string message)
        {
            _messages.ShowInfo(message);
        }

        /// <summary>
        /// The message is a String.Format pattern, so any literal braces in it must be doubled.
        /// </summary>
        public void ShowInformation(string message, params object[] args)
        {
            _messages.ShowInfo(String.Format(message, args));
        }

        public void ShowWarning(string message)
        {
            _messages.ShowWarning(message);
        }

        public void ShowWarning(string message, params object[] args)
        {
            _messages.ShowWarning(String.Format(message, args));
        }

        public void ShowError(string message)
        {
            _messages.ShowError(message);
        }

        /// <summary>
        /// Collects the message of the exception and of each inner exception, outermost first. For
        /// an error "A" wrapping "B", the details are ["A", "B"]; a null exception gives an empty
        /// list.
        /// </summary>
        public void ShowError(Exception e, string message)
        {
            List<string> subMessages = new List<string>();
            while (e != null)
            {
                subMessages.Add(e.Message);
                e = e.InnerException;
            }
            _messages.ShowError(message, subMessages.ToArray());
        }

        public void ShowError(string message, params object[] args)
        {
            _messages.ShowError(String.Format(message, args));
        }

        /// <summary>
        /// Same as above, except the main message is formatted from args first.
        /// </summary>
        public void ShowError(Exception e, string message, params object[] args)
        {
            List<string> subMessages = new List<string>();
            while (e != null)
            {
                subMessages.Add(e.Message);
                e = e.InnerException;
            }
            _messages.ShowError(String.Format(message, args), subMessages.ToArray());
        }

        #endregion

        #endregion
    }
}
