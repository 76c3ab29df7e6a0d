using System;
using System.Drawing;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using AlnoLix.LogAPI;
using AlnoLix.SsoProvider;

namespace AlnoLix.BPAAuthProvider
{
    /// <summary>
    /// Authentication provider for the planning application as the SSO module sees it. Logging goes
    /// through WriteSsoProviderLog, which does nothing here; BPAAuthProviderUILog overrides it to
    /// raise an event.
    /// </summary>
    public class BPAAuthProviderUI : ISsoProviderUI, ISsoProviderBase, ILog
    {
        internal const string CLASSNAME = "AlnoLix.BPAAuthProvider.BPAAuthProviderUI";

        private Assembly m_refAssembly;

        private Icon m_refSmallUserIcon;

        private Icon m_refLargeUserIcon;

        private Icon m_refSmallGroupIcon;

        private Icon m_refLargeGroupIcon;

        private Icon m_refSmallWindowsIcon;

        private Icon m_refLargeWindowsIcon;

        private string m_Parameter;

        private string m_Username;

        private string m_Password;

        public BPAAuthProviderUI()
            : base()
        {
            m_refAssembly = Assembly.GetExecutingAssembly();

            Images.Init();

            // Icons are read once when the object is built, and every icon property returns these
            // same instances.
            m_refSmallUserIcon = ZalneZa.Repository.SsoProvider.Images.UserIcon;
            m_refLargeUserIcon = ZalneZa.Repository.SsoProvider.Images.UserLargeIcon;

            m_refSmallGroupIcon = ZalneZa.Repository.SsoProvider.Images.GroupIcon;
            m_refLargeGroupIcon = ZalneZa.Repository.SsoProvider.Images.GroupLargeIcon;

            // Despite the field names, these hold the provider icons returned by ProviderIconSmall
            // and ProviderIconLarge.
            m_refSmallWindowsIcon = ZalneZa.Repository.SsoProvider.Images.ProviderIcon;
            m_refLargeWindowsIcon = ZalneZa.Repository.SsoProvider.Images.ProviderLargeIcon;
        }

        Guid ISsoProviderBase.ProviderType
        {
            // All three identifiers come from SsoDefinition's Dorveren BPA entries and must stay in
            // step with them.
            get { return SsoDefinition.DorverenBpaSsoProviderType; }
        }

        Guid ISsoProviderBase.ProviderUserType
        {
            get { return SsoDefinition.DorverenBpaSsoProviderUserType; }
        }

        Guid ISsoProviderBase.ProviderGroupType
        {
            get { return SsoDefinition.DorverenBpaSsoProviderGroupType; }
        }

        // This method will be called whenever SSO Module needs to know what parameter is needed for 1 specified provider.

        string ISsoProviderBase.AdditionalParameterDefinition()
        {
            return null;
        }

        // This method will be called when SSO provider want to be inited.
        // The parameter which is registered in the DB will be passed as Parameters.
        // The second parameter string member is credential UserName and password will be passed as the third string.

        bool ISsoProviderBase.Init(string Parameters, string UserName, string Password, string[] AdditionalParameters)
        {
            // The stored parameter seeds both dialogs and is replaced whenever one of them closes
            // with OK. Init always reports success and ignores AdditionalParameters.
            m_Parameter = Parameters;
            m_Username = UserName;
            m_Password = Password;
            return true;
        }

        // This method will be called at the last, when SSO provider class will not be used.
        // If the provider has use of some resource, this method will help to release it.

        void ISsoProviderBase.Close()
        {
        }
        // GroupIconSmall property will return 16X16 size group image which will used in SSO Module.

        Icon ISsoProviderUI.GroupIconSmall
        {
            get { return m_refSmallGroupIcon; }
        }

        // ProviderIconLarge property will return 32X32 size provider image which will used in SSO Module.

        Icon ISsoProviderUI.ProviderIconLarge
        {
            get { return m_refLargeWindowsIcon; }
        }

        // GroupIconLarge property will return 24X24 size group image which will used in SSO Module.

        Icon ISsoProviderUI.GroupIconLarge
        {
            get { return m_refLargeGroupIcon; }
        }

        // UserIconLarge property will return 24X24 size user image which will used in SSO Module.

        Icon ISsoProviderUI.UserIconLarge
        {
            get { return m_refLargeUserIcon; }
        }

        // ProviderIconSmall property will return 16X16 size provider image which will used in SSO Module.

        Icon ISsoProviderUI.ProviderIconSmall
        {
            get { return m_refSmallWindowsIcon; }
        }

        // UserIconSmall property will return 16X16 size user image which will used in SSO Module.

        Icon ISsoProviderUI.UserIconSmall
        {
            get { return m_refSmallUserIcon; }
        }

        // SupportedCultures property will return array of string which indicates the culture name for the provider supports.

        string[] ISsoProviderUI.SupportedCultures
        {
            get { return EmbeddedStringResourceManager.Singleton.SupportedCultures(); }
        }

        // GetProviderName will return provider name of which SSO Module will display inside.

        string ISsoProviderUI.GetProviderName(string Culture)
        {
            // Culture is ignored here; the name is always the fixed display name from
            // SsoDefinition. The detailed name and description, by contrast, are read from the
            // culture's resources.
            return SsoDefinition.GetProviderName(SsoDefinition.Provider.DorverenBpa);
        }

        // GetProviderDetailedName will return provider detail name of which SSO Module will display inside.

        string ISsoProviderUI.GetProviderDetailedName(string Culture)
        {
            // A new resource manager is built on each call, for the requested culture.
            EmbeddedStringResourceManager resourceManager = new EmbeddedStringResourceManager(EmbeddedStringResourceManager.RESOURCENAME, Culture);
            String result = resourceManager.GetString("ID_PROVIDER_DETAILEDNAME");
            LOG(LogID.SSOPROVIDERBPA_GET, LogLevelType.Info, String.Format("{0}.GetProviderDetailedName <result:{1}>", CLASSNAME, result));
            return result;
        }

        // GetProviderDescription will return provider description of which SSO Module will display inside.

        string ISsoProviderUI.GetProviderDescription(string Culture)
        {
            EmbeddedStringResourceManager resourceManager = new EmbeddedStringResourceManager(EmbeddedStringResourceManager.RESOURCENAME, Culture);
            String result = resourceManager.GetString("ID_PROVIDER_DESCRIPTION");
            LOG(LogID.SSOPROVIDERBPA_GET, LogLevelType.Info, String.Format("{0}.GetProviderDescription <result:{1}>", CLASSNAME, result));
            return result;
        }

        // ShowSettingsDialog will be called when SSO Module want to show settings dialog of the provider.
        // This would occured after select provider and press Settings buttons or Modify Provider.
        // The passed parameter will be former parameter, so that the dialog could show the information of the parameter
        // and you can also change the parameter of the provider.
        // You can show the message box, getting the proper parameter ,or where you can find the parameter.

        DialogResult ISsoProviderUI.ShowSettingsDialog(string Culture, ISsoProviderHelp providerHelp, out string ParametersOut)
        {
            LOG(LogID.SSOPROVIDERBPA_INIT, LogLevelType.Info, String.Format("{0}.ShowSettingsDialog ", CLASSNAME));
            DialogResult result;
            try
            {
                // ParametersOut stays null unless the dialog returns OK. On any other result the
                // stored parameter is kept.
                ParametersOut = null;
                frmSetting settingForm = new frmSetting(this, providerHelp);
                settingForm.Parameter = this.m_Parameter;
                DialogResult dialogResult = settingForm.ShowDialog();
                if (dialogResult == DialogResult.OK)
                {
                    this.m_Parameter = settingForm.Parameter;
                    ParametersOut = this.m_Parameter;
                }
                LOG(LogID.SSOPROVIDERBPA_RESULT, LogLevelType.Info, String.Format("{0}.ShowSettingsDialog <result:{1}>", CLASSNAME, dialogResult.ToString()));
                result = dialogResult;
            }
            catch (Exception exception)
            {
                LOG(exception);
                // The failure is logged and then rethrown to the SSO module.
                throw exception;
            }
            return result;
        }

        // ShowAddDialog will be occured when SSO Module wants to add new groups or users.
        // The NewMembers is the output parameter which means result of the newly added members.
        // As the SSO Module ask to add more objects,
        // There could be remain objects in the collection the SsoMember object indicates
        // You can find what type of member is there by SsoMember.MemberType property
        // If member type is group, you can add it as group or as you can add it as user by asking user to him.

        DialogResult ISsoProviderUI.ShowAddDialog(SsoMember[] KnownMembers, string Culture, ISsoProviderHelp providerHelp, out SsoMember[] NewMembers, out string ParametersOut)
        {
            // Logging the known members reads KnownMembers.Length, so the caller must pass an
            // array, which may be empty. An empty array logs "<no param>".
            bool hasKnownMembers = false;
            int knownIndex = 0;
            while (knownIndex < KnownMembers.Length)
            {
                hasKnownMembers = true;
                LOG(LogID.SSOPROVIDERBPA_INIT, LogLevelType.Info, String.Format("{0}.ShowAddDialog <param1:{1},{2},{3},{4}>", CLASSNAME, KnownMembers[knownIndex].Name, KnownMembers[knownIndex].Identifier, KnownMembers[knownIndex].MemberType, KnownMembers[knownIndex].ProviderType));
                knownIndex++;
            }
            if (hasKnownMembers == false)
            {
                LOG(LogID.SSOPROVIDERBPA_INIT, LogLevelType.Info, String.Format("{0}.ShowAddDialog <no param>", CLASSNAME));
            }
            DialogResult result;
            try
            {
                // Both out values stay null unless the dialog returns OK. On OK, the selected
                // members and the dialog's parameter are taken.
                NewMembers = null;
                ParametersOut = null;
                // ProviderType is implemented explicitly, so it is reached through a cast to the
                // interface.
                frmProvider providerForm = new frmProvider(this.m_Parameter, ((ISsoProviderBase)this).ProviderType, providerHelp, this);
                DialogResult dialogResult = providerForm.ShowDialog();
                if (dialogResult == DialogResult.OK)
                {
                    NewMembers = providerForm.SelectedMembers;
                    this.m_Parameter = providerForm.Parameter;
                    ParametersOut = this.m_Parameter;
                }
                LOG(LogID.SSOPROVIDERBPA_RESULT, LogLevelType.Info, String.Format("{0}.ShowAddDialog <result:{1}>", CLASSNAME, dialogResult.ToString()));
                if (NewMembers != null)
                {
                    int newIndex = 0;
                    while (newIndex < NewMembers.Length)
                    {
                        LOG(LogID.SSOPROVIDERBPA_RESULT, LogLevelType.Info, String.Format("{0}.ShowAddDialog <result:{1},{2},{3},{4}>", CLASSNAME, NewMembers[newIndex].Name, NewMembers[newIndex].Identifier, NewMembers[newIndex].MemberType, NewMembers[newIndex].ProviderType));
                        newIndex++;
                    }
                }
                result = dialogResult;
            }
            catch (Exception exception)
            {
                LOG(exception);
                throw exception;
            }
            return result;
        }

        // NeedPassword will be asked when SSO Module use this provider to create SSOAuthentication object.
        // If Needpassword is set to false but caller provides password parameter,
        // This does not matter because provider does not need password.
        // If this value is set to true, when SSOAuthentication getting created, it must have username and password parameter.

        bool ISsoProviderUI.NeedPassword
        {
            get { return true; }
        }

        // NeedUserName will be asked when SSO Module use this provider to create SSOAuthentication object.
        // If NeedUserName is set to false but caller provides username parameter,
        // This does not matter because provider does not need username.
        // If this value is set to true, when SSOAuthentication getting created, it must have username parameter.

        bool ISsoProviderUI.NeedUserName
        {
            get { return true; }
        }

        // SupportCurrentUser will be asked

        bool ISsoProviderUI.SupportCurrentUser
        {
            // Logging on as the current user is not offered; a user name and a password are always
            // required.
            get { return false; }
        }

        // GetProviderInformation will return  provider version information of which SSO Module will display inside.

        string ISsoProviderUI.GetProviderInformation()
        {
            // The full assembly display name: name, version, culture and public key token.
            String result = GetType().Assembly.FullName;
            LOG(LogID.SSOPROVIDERBPA_GET, LogLevelType.Info, String.Format("{0}.GetProviderInformation <result:{1}>", CLASSNAME, result));
            return result;
        }

        string ISsoProviderUI.GetProviderCompany()
        {
            // The first AssemblyCompanyAttribute wins, even if its value is empty. Only the
            // resource fallback below is logged.
            object[] attributes = GetType().Assembly.GetCustomAttributes(false);
            foreach (object attribute in attributes)
            {
                AssemblyCompanyAttribute companyAttribute = attribute as AssemblyCompanyAttribute;
                if (companyAttribute != null)
                {
                    return companyAttribute.Company;
                }
            }
            String result = EmbeddedStringResourceManager.Singleton.GetString("NoCompany");
            LOG(LogID.SSOPROVIDERBPA_GET, LogLevelType.Info, String.Format("{0}.GetProviderCompany <result:{1}>", CLASSNAME, result));
            return result;
        }

        string ISsoProviderUI.GetProviderVersion()
        {
            // Four-part major.minor.build.revision form.
            String result = GetType().Assembly.GetName().Version.ToString();
            LOG(LogID.SSOPROVIDERBPA_GET, LogLevelType.Info, String.Format("{0}.GetProviderVersion <result:{1}>", CLASSNAME, result));
            return result;
        }

        #region Logging

        void ILog.LOG(Exception exception)
        {
            // Logging failures are swallowed so that a broken log sink never replaces the
            // exception being reported.
            try
            {
                AlnoLix.SsoProvider.SsoProviderLogEventArgs logArgs = new AlnoLix.SsoProvider.SsoProviderLogEventArgs(exception);
                WriteSsoProviderLog(logArgs);
            }
            catch (Exception)
            {
                // intentionally ignored
            }
        }

        /// <summary>
        /// Explicit interface members cannot be called on this directly; these wrappers give the
        /// class and its subclass a plain call.
        /// </summary>
        internal void LOG(Exception exception)
        {
            ((ILog)this).LOG(exception);
        }

        void ILog.LOG(LogID logId, AlnoLix.LogAPI.LogLevelType logType, params string[] Text)
        {
            try
            {
                String message = String.Empty;
                // There are two forms. If the first string contains "{0}", it is a format and the
                // rest are its arguments: ("user {0}", "bob") gives "user bob". Otherwise all
                // strings are joined with ';': ("a", "b") gives "a;b". No strings give an empty
                // message.
                if (Text.Length > 0)
                {
                    if (Text[0].IndexOf("{0}") >= 0)
                    {
                        String[] formatArgs = new String[Text.Length - 1];
                        for (int index = 1; index < Text.Length; ++index)
                        {
                            formatArgs[index - 1] = Text[index];
                        }
                        // Callers here pass one preformatted string. A literal "{0}" left in it
                        // makes Format throw for lack of arguments, and the catch below then drops
                        // the entry.
                        message = String.Format(Text[0], formatArgs);
                    }
                    else
                    {
                        StringBuilder builder = new StringBuilder();
                        for (int index = 0; index < Text.Length; ++index)
                        {
                            if (builder.Length > 0)
                            {
                                builder.Append(";");
                            }
                            builder.Append(Text[index]);
                        }
                        message = builder.ToString();
                    }
                }
                AlnoLix.SsoProvider.SsoProviderLogEventArgs logArgs = new AlnoLix.SsoProvider.SsoProviderLogEventArgs(logType, (int)logId, message);
                WriteSsoProviderLog(logArgs);
            }
            catch (Exception)
            {
                // intentionally ignored
            }
        }

        internal void LOG(LogID logId, AlnoLix.LogAPI.LogLevelType logType, params string[] Text)
        {
            ((ILog)this).LOG(logId, logType, Text);
        }

        /// <summary>
        /// Every log entry ends here. This class discards it, and BPAAuthProviderUILog raises it as
        /// an event.
        /// </summary>
        internal virtual void WriteSsoProviderLog(AlnoLix.SsoProvider.SsoProviderLogEventArgs arg)
        {
        }

        #endregion
    }
}
