/*
 * Provides the shared base for the Dorveren single sign-on provider, holding its icons,
 * credentials, current CAS settings and the DorverenOpenLdap, CAS and SecurityService helpers
 * built from those settings. The constructor loads the icons after Images.Init and then wires the
 * helpers to a default CASSettings. Init stores the credentials and passes the parameter string to
 * EnableSettings, which parses it, keeps a normalized copy in m_Parameter and reinitializes the
 * helpers. Both LOG overloads wrap their input in SsoProviderLogEventArgs and hand it to
 * WriteSsoProviderLog, which does nothing here so that subclasses decide where entries go.
 */
using System;
using System.DirectoryServices;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using AlnoLix.LogAPI;
using AlnoLix.SsoProvider;
using Torvodex.Dorveren.SsoProvider;
using Torvodex.Dorveren.SsoProvider2;

// -----------------------------------------------------------------------
namespace Torvodex.Dorveren.SsoProvider
{
    // -------------------------------------------------------------------
    public abstract class DorverenSsoProviderBase : ISsoProviderBase, ILog
    {
        // ---------------------------------------------------------------
        private const string CLASSNAME = "Torvodex.Dorveren.SsoProvider.DorverenSsoProviderBase";

        // ---------------------------------------------------------------
        protected Icon m_refSmallUserIcon;
        protected Icon m_refLargeUserIcon;
        protected Icon m_refSmallGroupIcon;
        protected Icon m_refLargeGroupIcon;
        protected Icon m_refSmallWindowsIcon;
        protected Icon m_refLargeWindowsIcon;

        // ---------------------------------------------------------------
        protected string m_Parameter;
        internal String m_Username;
        internal String m_Password;
        private DirectoryEntry m_rootEntry;
        private string m_address;
        internal DorverenOpenLdap m_Ldap;
        internal SecurityService m_Security;
        internal CAS m_CAS;

        /// <summary>
        /// Starts as a default instance so that the constructor can hand settings to the helpers
        /// before Init or EnableSettings has supplied real ones.
        /// </summary>
        internal CASSettings m_Settings = new CASSettings();
        /// <summary>
        /// Stays empty unless Init receives exactly two or three additional parameters.
        /// </summary>
        internal String[] m_AdditionalParameters = new String[]
        {};

        #region ISsoProvider Interface

        // ---------------------------------------------------------------
        public DorverenSsoProviderBase()
        {
            LOG(LogID.ID_WriteSsoProviderLog, LogLevelType.Debug,
                CLASSNAME + ".Constructor",
                "Initialize Dorveren SSO Provider assembly");
            // -----------------------------------------------------------
            Images.Init();
            m_refSmallUserIcon = global::ZalneZa.Repository.SsoProvider.Images.UserIcon;
            m_refLargeUserIcon = global::ZalneZa.Repository.SsoProvider.Images.UserLargeIcon;
            m_refSmallGroupIcon = global::ZalneZa.Repository.SsoProvider.Images.GroupIcon;
            m_refLargeGroupIcon = global::ZalneZa.Repository.SsoProvider.Images.GroupLargeIcon;
            m_refSmallWindowsIcon = global::ZalneZa.Repository.SsoProvider.Images.ProviderIcon;
            m_refLargeWindowsIcon = global::ZalneZa.Repository.SsoProvider.Images.ProviderLargeIcon;
            // Each helper receives this provider and the current settings; EnableSettings later
            // reinitializes these same Ldap and CAS instances instead of replacing them.
            m_Ldap = new DorverenOpenLdap(this);
            m_Ldap.Initialize(m_Settings);
            m_CAS = new CAS(this);
            m_CAS.Initialize(m_Settings);
            try
            {
                // A failure here is swallowed, so m_Security stays null until a later
                // EnableSettings call builds it successfully.
                m_Security = new SecurityService(m_Settings);
            }
            catch (Exception)
            {
            }
        }

        #region ISsoProvider Interface

        // ---------------------------------------------------------------
        Guid ISsoProviderBase.ProviderType
        {
            // Each of the three type properties returns a fixed Guid from SsoDefinition and does
            // not depend on the settings.
            get
            {
                return SsoDefinition.DorverenSsoProviderType;
            }
        }

        // ---------------------------------------------------------------
        Guid ISsoProviderBase.ProviderUserType
        {
            get
            {
                return SsoDefinition.DorverenSsoProviderUserType;
            }
        }

        // ---------------------------------------------------------------
        Guid ISsoProviderBase.ProviderGroupType
        {
            get
            {
                return SsoDefinition.DorverenSsoProviderGroupType;
            }
        }

        // ---------------------------------------------------------------
        bool ISsoProviderBase.Init(String Parameters, String UserName,
            String Password, String[] AdditionalParameters)
        {
            // Check and display AdditionalParameter input.
            if (AdditionalParameters != null)
            {
                // Only two or three additional parameters are kept. Any other count is logged and
                // ignored, so m_AdditionalParameters keeps its previous value, which starts as an
                // empty array. Values are logged only as "***" or empty.
                if (AdditionalParameters.Length > 0)
                {
                    switch (AdditionalParameters.Length)
                    {
                            // Added Parameters.
                        case 2:
                        case 3:
                            for (int i = 0; i < AdditionalParameters.Length; i++)
                            {
                                LOG(LogID.ID_WriteSsoProviderLog, LogLevelType.Debug,
                                    "ISsoProvider.Init() is called with AdditionalParameter[0]=" +
                                    (string.IsNullOrEmpty(AdditionalParameters[i]) ? string.Empty : "***"));
                            }
                            // Keeps a reference to the caller's array itself, so later changes the
                            // caller makes to that array are visible here.
                            m_AdditionalParameters = AdditionalParameters;
                            break;

                        default:
                            LOG(LogID.ID_WriteSsoProviderLog, LogLevelType.Debug,
                                "ISsoProvider.Init() is called with invalid AdditionalParameters");
                            break;
                    }
                }
            }

            // A null parameter string is handled like an empty one, and EnableSettings then falls
            // back to default settings.
            if (Parameters == null)
                Parameters = string.Empty;

            var log_parameters = string.Format("<parameters:{0}>", Parameters );
            // Carriage returns become commas so that a multi-line parameter string fits on one log
            // line; line feeds are left as they are.
            log_parameters = log_parameters.Replace('\r', ',');
            var log_Username = string.Format("<m_Username:{0}>", m_Username);
            LOG(LogID.ID_WriteSsoProviderLog, LogLevelType.Debug, CLASSNAME + ".Init",
                log_parameters, log_Username);
            // The credentials are stored before EnableSettings runs, so they stay stored even when
            // invalid settings make Init throw.
            m_Username = UserName;
            m_Password = Password;
            EnableSettings(Parameters);
            // Init either returns true or throws the DorverenSsoProviderException raised by
            // EnableSettings; it never returns false.
            return (true);
        }

        // ---------------------------------------------------------------
        void ISsoProviderBase.Close()
        {
            // Setting the field to null after disposing makes a second Close call skip straight to
            // logging.
            if (m_rootEntry != null)
            {
                m_rootEntry.Close();
                m_rootEntry.Dispose();
                m_rootEntry = null;
            }
            LOG(LogID.ID_CloseSsoProviderLog, LogLevelType.Debug, CLASSNAME + ".Close");
        }

        // ---------------------------------------------------------------
        string ISsoProviderBase.AdditionalParameterDefinition()
        {
            // Can not refer the resource, as it is called prior to init().
			string retvalue = "";
			// Lists three named parameters, Username, Ticket and Session, as a fixed XML string.
			retvalue  = "<DorverenSsoAdditionalParameter><Parameters><Parameter Name=\"Username\" Value=\"...\"/><Parameter Name=\"Ticket\" Value=\"...\"/><Parameter Name=\"Session\" Value=\"...\"/></Parameters></DorverenSsoAdditionalParameter>";

            return (retvalue);
        }

        public DorverenOpenLdap Ldap
        {
            get { return m_Ldap;}
        }

        // ---------------------------------------------------------------
        #endregion

        // ---------------------------------------------------------------
        protected void EnableSettings(string settings)
        {
            // A fresh CASSettings is filled each time, so values from the previous settings never
            // leak into the new ones.
            CASSettings newsettings = new CASSettings();
            if ((settings != null) && (settings != string.Empty))
            {
                newsettings.Deserialize(settings);
            }
            // m_Parameter always holds the re-serialized form, not the raw input; for a null or
            // empty input it holds the serialized defaults, and the dialogs start from and return
            // this string.
            m_Parameter = newsettings.Serialize();
            try
            {
               // Reading LdapFullAddress is inside the try block, so a failure there is also
               // logged and wrapped.
               m_address = newsettings.LdapFullAddress;
               var log_address = string.Format("<m_address:{0}>", m_address);
               LOG(LogID.ID_WriteSsoProviderLog, LogLevelType.Debug,
                   CLASSNAME + ".EnableSettings", log_address);

                // Any failure while applying the settings is logged, then wrapped in a
                // DorverenSsoProviderException with message ID DorverenSsoProvider5. If the failure
                // happens after this assignment, m_Settings already holds the new values.
                m_Settings = newsettings;
                m_Ldap.Initialize(m_Settings);
                m_CAS.Initialize(m_Settings);
                // Unlike Ldap and CAS, the security service is replaced by a new instance built
                // from the new settings.
                m_Security = new SecurityService(m_Settings);
            }
            catch (Exception exc)
            {
                LOG(exc);
                const string MESSAGEID = "DorverenSsoProvider5";
                string[] messageParameters = {};
                throw new DorverenSsoProviderException(
                    EmbeddedStringResourceManager.Singleton,
                    MESSAGEID, exc, messageParameters);
            }
        }

        // ---------------------------------------------------------------
        #endregion

        // ---------------------------------------------------------------
        protected virtual void WriteSsoProviderLog(
            SsoProviderLogEventArgs arg)
        {
        }

        // ---------------------------------------------------------------
        public void LOG(Exception exception)
        {
            // Any exception from building the event arguments or from the log handler is
            // swallowed, so logging never throws to the caller.
            try
            {
                SsoProviderLogEventArgs arg =
                    new SsoProviderLogEventArgs(exception);
                WriteSsoProviderLog(arg);
            }
            catch (Exception )
            {
            }
        }

        // ---------------------------------------------------------------
        public void LOG(LogID logId, LogLevelType logType,
            params string[] Text)
        {
            try
            {
                string text = string.Empty;
                if (Text.Length > 0)
                {
                    // A first text containing "{0}" is a format string and the remaining texts are
                    // its arguments; if it names more arguments than were passed, string.Format
                    // throws, the catch swallows it and nothing is written.
                    if (Text[0].IndexOf("{0}") >= 0)
                    {
                        string[] parameters = new string[Text.Length - 1];
                        for (int i = 1; i < Text.Length; i++)
                        {
                            parameters[i - 1] = Text[i];
                        }
                        text = string.Format(Text[0], parameters);
                    }
                    else
                    {
                        // Without a format marker the texts are joined with ";", so the call
                        // ("A.Init", "<parameters:x>", "<m_Username:>") yields
                        // "A.Init;<parameters:x>;<m_Username:>".
                        StringBuilder text1 = new StringBuilder();
                        for (int i = 0; i < Text.Length; i++)
                        {
                            if (text1.Length > 0)
                            {
                                text1.Append(";");
                            }
                            text1.Append(Text[i]);
                        }
                        text = text1.ToString();
                    }
                }
                // With no texts at all, the entry is still written with an empty message.
                SsoProviderLogEventArgs arg =
                    new SsoProviderLogEventArgs(LogLevelType.Debug,
                                                (int) LogID.ID_WriteSsoProviderLog, text);
                WriteSsoProviderLog(arg);
            }
            catch (Exception )
            {
            }
        }

        // ---------------------------------------------------------------
    }

    // -------------------------------------------------------------------
}
// -----------------------------------------------------------------------
