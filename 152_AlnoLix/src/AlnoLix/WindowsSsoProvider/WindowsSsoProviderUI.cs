/*
 * Supplies the configuration side of the Windows provider. An assembly-level attribute hands out
 * new UI and logging-UI provider objects. WindowsSsoProviderUI serves icons, localized names,
 * assembly details and the settings and add-member dialogs. Parameters packs name, password,
 * access, domain and the show-users flag into one encrypted parameter string and reads it back.
 * Init stores that string with the credentials; the dialogs start from it and, when confirmed,
 * replace it and return the new value to the caller.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Reflection;
using System.Drawing;
using System.Resources;

using ZalneZa.Repository.SsoProvider;

using AlnoLix.SsoProvider;
using AlnoLix.LogAPI;

using Microsoft.Win32;


//=====  SsoAttributeUI =====
[AttributeUsage(AttributeTargets.Assembly)]
public class SsoAttributeUI : Attribute
{
    //---- ISsoProviderUI -----
    public ISsoProviderUI ISsoProviderUI
    {
        // Each read creates a new provider object, so callers never share an instance.
        get
        {
            return new AlnoLix.WindowsSsoProvider.WindowsSsoProviderUI();
        }
    }

    //---- ISsoProviderLog -----
    public ISsoProviderLog ISsoProviderLog
    {
        get
        {
            // Each read returns a new instance of the subclass whose WriteLog event carries
            // traces.
            return new AlnoLix.WindowsSsoProvider.WindowsSsoProviderUILog();
        }
    }
}


namespace AlnoLix.WindowsSsoProvider
{
    //================ main provider ==============
    public class WindowsSsoProviderUI : ISsoProviderUI, ISsoProviderBase, ILog
    {
        internal const string CLASSNAME = "AlnoLix.WindowsSsoProvider.WindowsSsoProviderUI";

        private Assembly m_refAssembly;
        private EmbeddedStringResourceManager m_refStringResource;

        /// <summary>
        /// Filled once in the constructor and returned unchanged by the ISsoProviderUI icon
        /// properties.
        /// </summary>
        private Icon m_refSmallUserIcon = null;
        private Icon m_refLargeUserIcon = null;
        private Icon m_refSmallGroupIcon = null;
        private Icon m_refLargeGroupIcon = null;
        private Icon m_refSmallWindowsIcon = null;
        private Icon m_refLargeWindowsIcon = null;

        private String m_Parameter;
        private String m_Username;
        private String m_Password;
        private string m_GlobalPDC;
        private int m_AuthenticationTypes;

        //===== c'tor / d'tor =====
        //=========================
        public WindowsSsoProviderUI()
        {
            LOG(LogID.LOG_UI__INIT, LogLevelType.Debug, CLASSNAME + ".ctor");

            m_refAssembly = System.Reflection.Assembly.GetExecutingAssembly();
            m_refStringResource = new EmbeddedStringResourceManager("AlnoLix.WindowsSsoProvider.Resource", "");

            // load images
            Images.Init();
            // Read after Images.Init() so that the shared icon set is loaded.
            m_refSmallUserIcon = ZalneZa.Repository.SsoProvider.Images.UserIcon;
            m_refLargeUserIcon = ZalneZa.Repository.SsoProvider.Images.UserLargeIcon;
            m_refSmallGroupIcon = ZalneZa.Repository.SsoProvider.Images.GroupIcon;
            m_refLargeGroupIcon = ZalneZa.Repository.SsoProvider.Images.GroupLargeIcon;
            m_refSmallWindowsIcon = ZalneZa.Repository.SsoProvider.Images.ProviderIcon;
            m_refLargeWindowsIcon = ZalneZa.Repository.SsoProvider.Images.ProviderLargeIcon;
        }

        #region interface ISsoProviderBase
        //===== ISsoProviderBase ========
        //===============================
        // interface ISsoProviderBase
        Guid ISsoProviderBase.ProviderType
        {
            // Returns the same GUID as the runtime WindowsSsoProvider. ShowAddDialog also passes
            // it to frmProvider.
            get
            {
                return SsoDefinition.WindowsSsoProviderType;
            }
        }

        // interface ISsoProviderBase
        Guid ISsoProviderBase.ProviderUserType
        {
            get
            {
                return SsoDefinition.WindowsSsoProviderUserType;
            }
        }

        // interface ISsoProviderBase
        Guid ISsoProviderBase.ProviderGroupType
        {
            get
            {
                return SsoDefinition.WindowsSsoProviderGroupType;
            }
        }

        // interface ISsoProviderBase
        string ISsoProviderBase.AdditionalParameterDefinition()
        {
            // Declares no additional parameter definition, the same as the runtime provider.
            return null;
        }


        // interface ISsoProviderBase
        bool ISsoProviderBase.Init(string Parameters, string UserName, string Password, string[] AdditionalParameters)
        {
            // Records only whether any input was given, to choose between the two trace forms.
            bool hasConnectData = false;
            string connectParmParameter = string.Empty;
            string connectParmUserName = string.Empty;
            string connectParmPassword = string.Empty;

            if (Parameters != null)
            {
                hasConnectData = true;
                connectParmParameter = string.Format("<parameter:{0}>", Parameters);
            }
            if (UserName != null)
            {
                hasConnectData = true;
                connectParmUserName = string.Format("<user:{0}>", UserName);
            }
            if (Password != null)
            {
                hasConnectData = true;
                connectParmPassword = string.Format("<password:yes>", new object[0]);
            }

            if (hasConnectData == false)
            {
                LOG(LogID.LOG_UI__INIT, LogLevelType.Info, string.Format("{0}.Init <no param>", CLASSNAME));
            }
            else
            {
                LOG(LogID.LOG_UI__INIT, LogLevelType.Info, "AlnoLix.WindowsSsoProvider.WindowsSsoProviderUI.Init", connectParmParameter, connectParmUserName, connectParmPassword);
            }

            m_Parameter = Parameters;
            m_Username = UserName;
            m_Password = Password;
            // Decodes the stored string. Only Access and Domain are kept here; a non-numeric
            // Access makes Init throw.
            Parameters p = new Parameters(m_Parameter);
            m_AuthenticationTypes = Convert.ToInt16(p.Access);
            m_GlobalPDC = p.Domain;

            return true;
        }

        // interface ISsoProviderBase
        void ISsoProviderBase.Close()
        {
            // Only writes a trace; nothing is released.
            LOG(LogID.LOG_UI__CLOSE, LogLevelType.Info, "AlnoLix.WindowsSsoProvider.WindowsSsoProviderUI.Close");
        }
        #endregion

        #region interface ISsoProviderUI
        //===== ISsoProviderUI ==========
        //===============================
        // interface ISsoProviderUI
        Icon ISsoProviderUI.GroupIconSmall
        {
            get
            {
                return m_refSmallGroupIcon;
            }
        }

        // interface ISsoProviderUI
        Icon ISsoProviderUI.ProviderIconLarge
        {
            get
            {
                return m_refLargeWindowsIcon;
            }
        }

        // interface ISsoProviderUI
        Icon ISsoProviderUI.GroupIconLarge
        {
            get
            {
                return m_refLargeGroupIcon;
            }
        }

        // interface ISsoProviderUI
        Icon ISsoProviderUI.UserIconLarge
        {
            get
            {
                return m_refLargeUserIcon;
            }
        }

        // interface ISsoProviderUI
        Icon ISsoProviderUI.ProviderIconSmall
        {
            get
            {
                return m_refSmallWindowsIcon;
            }
        }

        // interface ISsoProviderUI
        Icon ISsoProviderUI.UserIconSmall
        {
            get
            {
                return m_refSmallUserIcon;
            }
        }

        // interface ISsoProviderUI
        string[] ISsoProviderUI.SupportedCultures
        {
            get
            {
                // Delegates to the resource manager created in the constructor.
                return m_refStringResource.SupportedCultures();
            }
        }


        // interface ISsoProviderUI
        string ISsoProviderUI.GetProviderName(string Culture)
        {
            // Culture is ignored; the name comes from SsoDefinition for the Windows provider.
            return SsoDefinition.GetProviderName(SsoDefinition.Provider.Windows);
        }

        // interface ISsoProviderUI
        string ISsoProviderUI.GetProviderDetailedName(string Culture)
        {
            // A new resource manager per call supplies text for the requested culture rather than
            // the one built in the constructor.
            EmbeddedStringResourceManager ResourceManager
                = new EmbeddedStringResourceManager(EmbeddedStringResourceManager.RESOURCENAME, Culture);

            string value = ResourceManager.GetString("ID_PROVIDER_DETAILEDNAME");
            LOG(LogID.LOG_UI__GETNAME, LogLevelType.Debug, CLASSNAME + ".GetProviderDetailedName <result:" + value + ">");
            return value;
        }

        // interface ISsoProviderUI
        string ISsoProviderUI.GetProviderDescription(string Culture)
        {
            EmbeddedStringResourceManager ResourceManager
                = new EmbeddedStringResourceManager(EmbeddedStringResourceManager.RESOURCENAME, Culture);

            string value = ResourceManager.GetString("ID_PROVIDER_DESCRIPTION");
            LOG(LogID.LOG_UI__GETNAME, LogLevelType.Debug, CLASSNAME + ".GetProviderDescription <result:" + value + ">");
            return value;
        }


        // interface ISsoProviderUI
        DialogResult ISsoProviderUI.ShowSettingsDialog(string Culture, ISsoProviderHelp providerHelp, out string ParametersOut)
        {
            LOG(LogID.LOG_UI__SHOWDIALOG, LogLevelType.Debug, CLASSNAME + ".ShowSettingsDialog ");
            try
            {
                ParametersOut = null;
                // The dialog starts from the current parameter string. On OK its Parameter
                // replaces m_Parameter and is returned; on any other result ParametersOut stays
                // null and m_Parameter is unchanged.
                frmSettings ProviderDialog = new frmSettings(this, providerHelp);
                ProviderDialog.Parameter = m_Parameter;

                DialogResult result = ProviderDialog.ShowDialog();
                if (result == DialogResult.OK)
                {
                    m_Parameter = ProviderDialog.Parameter;
                    ParametersOut = m_Parameter;
                }

                LOG(LogID.LOG_UI__SHOWDIALOGRESULT, LogLevelType.Debug, CLASSNAME + ".ShowSettingsDialog <result:" + result.ToString() + ">");

                return result;
            }
            catch (System.Exception e)
            {
                LOG(e);
                // Failures are logged first and then passed on to the caller.
                throw e;
            }
        }


        // interface ISsoProviderUI
        DialogResult ISsoProviderUI.ShowAddDialog(SsoMember[] KnownMembers, string Culture,
            ISsoProviderHelp providerHelp, out SsoMember[] NewMembers, out string ParametersOut)
        {
            bool hasParams = false;
            // Each known member is traced; an empty array produces the single '<no param>' trace
            // instead.
            for (int i = 0; i < KnownMembers.Length; i++)
            {
                hasParams = true;
                LOG(LogID.LOG_UI__SHOWDIALOG, LogLevelType.Debug, string.Format("{0}.ShowAddDialog <param1:{1},{2},{3},{4}>", CLASSNAME, KnownMembers[i].Name, KnownMembers[i].Identifier, KnownMembers[i].MemberType, KnownMembers[i].ProviderType));
            }
            if (hasParams == false)
            {
                LOG(LogID.LOG_UI__SHOWDIALOG, LogLevelType.Debug, CLASSNAME + ".ShowAddDialog <no param>");
            }
            try
            {
                NewMembers = null;
                ParametersOut = null;
                // The dialog receives the Init credentials, the parameter string and the provider
                // GUID. On OK the selected members and the possibly edited parameter string come
                // back; otherwise both outputs stay null.
                frmProvider ProviderDialog = new frmProvider(m_Username, m_Password, m_Parameter, ((ISsoProviderBase)this).ProviderType, providerHelp, this);
                DialogResult result = ProviderDialog.ShowDialog();
                if (result == DialogResult.OK)
                {
                    NewMembers = ProviderDialog.SelectedMembers;
                    m_Parameter = ProviderDialog.Parameter;
                    ParametersOut = m_Parameter;
                }
                LOG(LogID.LOG_UI__SHOWDIALOGRESULT, LogLevelType.Debug, CLASSNAME + ".ShowAddDialog <result:" + result.ToString() + ">");
                // NewMembers is non-null only after OK, so a cancelled dialog writes just the
                // result trace.
                if (NewMembers != null)
                {
                    for (int i = 0; i < NewMembers.Length; i++)
                    {
                        LOG(LogID.LOG_UI__SHOWDIALOGRESULT, LogLevelType.Debug, string.Format("{0}.ShowAddDialog <result:{1},{2},{3},{4}>", CLASSNAME, NewMembers[i].Name, NewMembers[i].Identifier, NewMembers[i].MemberType, NewMembers[i].ProviderType));
                    }
                }
                return result;
            }
            catch (System.Exception e)
            {
                LOG(e);
                throw e;
            }
        }

        // interface ISsoProviderUI
        bool ISsoProviderUI.NeedPassword
        {
            // Together with NeedUserName this tells the host it need not ask for credentials,
            // while SupportCurrentUser reports that the current user can be used.
            get
            {
                return false;
            }
        }

        // interface ISsoProviderUI
        bool ISsoProviderUI.NeedUserName
        {
            get
            {
                return false;
            }
        }

         // interface ISsoProviderUI
        bool ISsoProviderUI.SupportCurrentUser
        {
            get
            {
                return true;
            }
        }

        // interface ISsoProviderUI
        string ISsoProviderUI.GetProviderInformation()
        {
            // The assembly's full display name serves as the provider information.
            string value = this.GetType().Assembly.FullName;
            LOG(LogID.LOG_UI__GETNAME, LogLevelType.Debug, CLASSNAME + ".GetProviderInformation <result:" + value + ">");
            return value;
        }

        // interface ISsoProviderUI
        string ISsoProviderUI.GetProviderCompany()
        {
            object[] attributes = this.GetType().Assembly.GetCustomAttributes(false);

            // Returns the first AssemblyCompanyAttribute found, without tracing. Only when none
            // exists is the localized NoCompany string returned and traced.
            foreach (object o in attributes)
            {
                System.Reflection.AssemblyCompanyAttribute copyright = o as System.Reflection.AssemblyCompanyAttribute;

                if (copyright != null)
                {
                    return copyright.Company;
                }
            }

            string value = EmbeddedStringResourceManager.Singleton.GetString("NoCompany");
            LOG(LogID.LOG_UI__GETNAME, LogLevelType.Debug, CLASSNAME + ".GetProviderCompany <result:" + value + ">");
            return value;
        }

        // interface ISsoProviderUI
        string ISsoProviderUI.GetProviderVersion()
        {
            // Taken from the assembly of the runtime type; WindowsSsoProviderUILog is declared
            // here too, so both report the same version.
            string value = this.GetType().Assembly.GetName().Version.ToString();
            LOG(LogID.LOG_UI__GETNAME, LogLevelType.Debug, CLASSNAME + ".GetProviderVersion <result:" + value + ">");
            return value;
        }


        #endregion

        #region interface ILog
        //===== ILog ====================
        //===============================
        // interface ILog
        // logging an exception
        void ILog.LOG(Exception exception)
        {
            try
            {
                // Any failure while creating or dispatching the event is swallowed.
                SsoProviderLogEventArgs args = new SsoProviderLogEventArgs(exception);
                WriteSsoProviderLog(args);
            }
            catch (Exception)
            {
                // in case of an error while logging we cannot log the error (!!) so we do nothing
            }
        }

        // logging an exception
        internal void LOG(Exception exception)
        {
            ((ILog)this).LOG(exception);
        }


        // interface ILog
        // create & write log
        void ILog.LOG(LogID logId, LogLevelType logType, params string[] Text)
        {
            // Builds the text the same way as the runtime provider: a first entry containing '{0}'
            // is formatted with the rest as arguments, otherwise entries are joined with ';'. The
            // event is raised at Info level whatever logType says, and any failure, such as a
            // format string needing more arguments than given, is swallowed.
            try
            {
                string outText = string.Empty;
                if (Text.Length > 0)
                {
                    if (Text[0].IndexOf("{0}") >= 0)
                    {
                        string[] parms = new string[Text.Length - 1];
                        for (int i = 1; i < Text.Length; i++)
                        {
                            parms[i - 1] = Text[i];
                        }
                        outText = string.Format(Text[0], parms);
                    }
                    else
                    {
                        StringBuilder sb = new StringBuilder();
                        for (int i = 0; i < Text.Length; i++)
                        {
                            if (sb.Length > 0)
                            {
                                sb.Append(";");
                            }
                            sb.Append(Text[i]);
                        }
                        outText = sb.ToString();
                    }
                }

                SsoProviderLogEventArgs args = new SsoProviderLogEventArgs(LogLevelType.Info, (int)logId, outText);
                WriteSsoProviderLog(args);
            }
            catch (Exception)
            {
                // in case of an error while logging we cannot log the error (!!) so we do nothing
            }
        }

        // interface ILog
        // create & write log
        internal void LOG(LogID logId, LogLevelType logType, params string[] Text)
        {
            ((ILog)this).LOG(logId, logType, Text);
        }
        #endregion

        //===== ConnectType + ConnectInfo() =====
        //===============================
        private ConnectType ConnectType
        {
            get
            {
                // Same precedence as the runtime provider: a non-empty parameter name wins over
                // the Init user name, otherwise Null.
                Parameters p = new Parameters(m_Parameter);
                if ((p.Name != null) && (p.Name.Length > 0))
                {
                    return ConnectType.Parameter;
                }
                if ((m_Username != null) && (m_Username.Length > 0))
                {
                    return ConnectType.User;
                }
                return ConnectType.Null;
            }

        }

        /// <summary>
        /// Decodes the parameter string on each call for domain and access. The credentials stay
        /// null for ConnectType.Null.
        /// </summary>
        internal void ConnectInfo(out string User, out string Password, out string GlobalPDC, out int authtypes)
        {
            User = null;
            Password = null;
            Parameters p = new Parameters(m_Parameter);
            authtypes = Convert.ToInt16(p.Access);
            GlobalPDC = p.Domain;

            switch (ConnectType)
            {
                case ConnectType.User:
                    User = m_Username;
                    Password = m_Password;
                    break;
                case ConnectType.Parameter:
                    User = p.Name;
                    Password = p.Password;
                    break;
            }
        }



        // Log-Handler
        internal virtual void WriteSsoProviderLog(SsoProviderLogEventArgs arg)
        {
            // empty impl. for dll without log handler
        }

    }



    //===============================
    // provider with log handler
    //=============================== 
    public class WindowsSsoProviderUILog : WindowsSsoProviderUI, ISsoProviderLog
    {
        public WindowsSsoProviderUILog()
        {
        }

        // Log-Event
        public event OnSsoProviderLog WriteLog;

        // Log-Handler
        internal override void WriteSsoProviderLog(SsoProviderLogEventArgs arg)
        {
            // Raises WriteLog only when a handler is subscribed.
            if (WriteLog != null)
            {
                WriteLog(this, arg);
            }
        }
    }



    //=========================
    // Parameter handling
    //=========================
    internal class Parameters
    {
        // version identifier
        private const string VERSIONHEADER01 = "CD01";
        /// <summary>
        /// Crypt always writes CD02 with five fields. The older CD01 form is still read, but its
        /// show-users field is not taken.
        /// </summary>
        private const string VERSIONHEADER = "CD02";
        /// <summary>
        /// Separates the encrypted fields; Decrypt splits on it and reads the fields by position.
        /// </summary>
        private const string SEPERATOR = "----////----";

        // data
        private string m_Name;
        private string m_Password;
        private string m_Access;
        private string m_Domain;
        private bool m_ShowUsers;

        //===== construction / destruction =====
        public Parameters(string Name, string Password, string Domain, string Access, bool ShowUsers)
        {
            // Builds a parameter set from plain values; the encrypted string is then obtained
            // through the Parameter property.
            m_Name = Name;
            m_Password = Password;
            m_Domain = Domain;
            m_Access = Access;
            m_ShowUsers = ShowUsers;
        }

        /// <summary>
        /// A null string leaves every field null and ShowUsers false. A string with neither header
        /// is ignored the same way.
        /// </summary>
        public Parameters(string Parameter)
        {
            if (Parameter != null)
            {
                Decrypt(Parameter);
            }
        }

        //===== properties =====
        public string Name
        {
            get
            {
                return m_Name;
            }
        }

        public string Access
        {
            get
            {
                return m_Access;
            }
        }

        public string Password
        {
            get
            {
                return m_Password;
            }
        }

        public string Domain
        {
            get
            {
                return m_Domain;
            }
        }

        public bool ShowUsers
        {
            get
            {
                return m_ShowUsers;
            }
        }

        //===== properties =====
        public string Parameter
        {
            get
            {
                // Encrypts the current fields again on each read.
                return Crypt();
            }
        }

        private string Crypt()
        {
            // Layout: the header, then the encrypted name, password, access, domain and ShowUsers
            // text ('True' or 'False'), with SEPERATOR between each.
            string result = VERSIONHEADER +
                DWCryptography.Encrypt(m_Name) + SEPERATOR +
                DWCryptography.Encrypt(m_Password) + SEPERATOR +
                DWCryptography.Encrypt(m_Access) + SEPERATOR +
                DWCryptography.Encrypt(m_Domain) + SEPERATOR +
                DWCryptography.Encrypt(m_ShowUsers.ToString());
            return result;
        }

        private void Decrypt(string Parameter)
        {
            string work = Parameter;
            // Stays null when neither header matches, and then no field is assigned.
            string[] strings = null;
            if (work.StartsWith(VERSIONHEADER) || work.StartsWith(VERSIONHEADER01))
            {
                // Both headers are four characters long, so stripping VERSIONHEADER.Length works
                // for either.
                string sTmp = work.Substring(VERSIONHEADER.Length);
                strings = sTmp.Split(new string[] { SEPERATOR }, StringSplitOptions.None);
                if (strings.Length > 0)
                {
                    m_Name = DWCryptography.Decrypt(strings[0]);
                }
                if (strings.Length > 1)
                {
                    m_Password = DWCryptography.Decrypt(strings[1]);
                }
                // With fewer than three fields, Access falls back to the number of the ADSDb
                // access type. A missing fourth field gives an empty Domain instead of null.
                if (strings.Length > 2)
                {
                    m_Access = DWCryptography.Decrypt(strings[2]);
                }
                else
                {
                    m_Access = ((int)ZalneZa.Repository.Sso.SsoDefinition.AccessType.ADSDb).ToString();
                }
                if (strings.Length > 3)
                {
                    m_Domain = DWCryptography.Decrypt(strings[3]);
                }
                else
                {
                    m_Domain = string.Empty;
                }
                m_ShowUsers = false;
            }
            // Only the CD02 form reads the fifth field, so a CD01 string with five fields still
            // leaves ShowUsers false. strings is non-null here because a CD02 string has passed
            // the header check above.
            if (work.StartsWith(VERSIONHEADER) && strings.Length > 4)
            {
                // Convert.ToBoolean accepts the 'True' or 'False' text written by Crypt. Other
                // text throws a FormatException out of the constructor.
                m_ShowUsers = Convert.ToBoolean(DWCryptography.Decrypt(strings[4]));
            }
        }
    }

    /// <summary>
    /// Thrown by the runtime provider's lookups when a member's ProviderType differs from the
    /// provider's own. The protected constructor and GetObjectData pass serialization through to
    /// the base exception.
    /// </summary>
    [Serializable()]
    internal class InvalidProviderTypeException : WindowsSsoProviderException
    {
        internal InvalidProviderTypeException(EmbeddedStringResourceManager resourceManager, string messageID, Exception innerException)
            : base(resourceManager, messageID, innerException) { }
        protected InvalidProviderTypeException(System.Runtime.Serialization.SerializationInfo Info,
            System.Runtime.Serialization.StreamingContext Context) : base(Info, Context) { }
        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo Info,
            System.Runtime.Serialization.StreamingContext Context)
        {
            base.GetObjectData(Info, Context);
        }
    }
}
