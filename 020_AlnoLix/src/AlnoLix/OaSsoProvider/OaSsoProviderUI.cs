/*
 * Supplies the user-interface side of the OaFramework single sign-on provider: icons, names and
 * descriptions, the settings and add-member dialogs, and the assembly's information, company and
 * version. Both dialogs share the base class's m_Parameter: it seeds the form, and on OK the
 * form's parameter goes through EnableSettings before m_Parameter is handed back as ParametersOut.
 * The name, dialog and assembly members write their results to the debug log through the base LOG
 * method.
 */
using AlnoLix.SsoProvider;
using AlnoLix.LogAPI;
using System;
using System.Windows.Forms;
using System.IO;
using System.Reflection;               

namespace AlnoLix.OaSsoProvider
{
    public class OaSsoProviderUI : OaSsoProviderBase, ISsoProviderUI
    {
        /// <summary>
        /// Prefixes each debug message so the log shows which class wrote it.
        /// </summary>
        private const string CLASSNAME = "AlnoLix.OaSsoProvider.OaSsoProviderUI";

        // Defined MessageID
        private const string NO_COMPANY = "NoCompany";                                          // No Definition about the Company

        // Defined Message(Embedded Resource File)
        private const string ID_PROVIDER_DESCRIPTION = "ID_PROVIDER_DESCRIPTION";               // Description of OaSsoProvider
        private const string ID_PROVIDER_DETAILEDNAME = "ID_PROVIDER_DETAILEDNAME";             // Detailed Name of OaSsoProvider
        private const string ID_PROVIDER_NAME = "ID_PROVIDER_NAME";                             // Name of OaSsoProvider

        #region "OaSSO Provider Specific Settings"
        /// <summary>
        /// Holds no state of its own; icons and m_Parameter all come from the base class.
        /// </summary>
        public OaSsoProviderUI() : base()
        { }
        #endregion

        #region ISsoProviderUI: Metadata
        /// <summary>
        /// The six icon properties hand back the base class's icon fields as they stand; nothing
        /// here loads them.
        /// </summary>
        System.Drawing.Icon ISsoProviderUI.GroupIconSmall
        {
            get { return m_refSmallGroupIcon; }
        }

        System.Drawing.Icon ISsoProviderUI.ProviderIconLarge
        {
            get { return m_refLargeWindowsIcon; }
        }

        System.Drawing.Icon ISsoProviderUI.GroupIconLarge
        {
            get { return m_refLargeGroupIcon; }
        }

        System.Drawing.Icon ISsoProviderUI.UserIconLarge
        {
            get { return m_refLargeUserIcon; }
        }

        System.Drawing.Icon ISsoProviderUI.ProviderIconSmall
        {
            get { return m_refSmallWindowsIcon; }
        }

        System.Drawing.Icon ISsoProviderUI.UserIconSmall
        {
            get { return m_refSmallUserIcon; }
        }

        string[] ISsoProviderUI.SupportedCultures
        {
            // Read from the shared singleton resource manager, not from a culture-specific
            // instance.
            get { return EmbeddedStringResourceManager.Singleton.SupportedCultures(); }
        }

        string ISsoProviderUI.GetProviderName(string Culture)
        {
            // Culture is not used here, so every culture gets the name the repository defines for
            // the OaFramework provider.
            return ZalneZa.Repository.Sso.SsoDefinition.GetProviderName(ZalneZa.Repository.Sso.SsoDefinition.Provider.OaFramework);
        }

        string ISsoProviderUI.GetProviderDetailedName(string Culture)
        {
            // A fresh manager is built for the requested Culture on each call, so the lookup
            // depends only on that argument and not on the singleton.
            EmbeddedStringResourceManager rm = new EmbeddedStringResourceManager(EmbeddedStringResourceManager.RESOURCENAME, Culture);
            string strResult = rm.GetString(ID_PROVIDER_DETAILEDNAME);
            LOG(LogID.D1203, LogLevelType.Debug, String.Format("{0}.GetProviderDetailedName <result:{1}>", CLASSNAME, strResult));
            return strResult;
        }

        string ISsoProviderUI.GetProviderDescription(string Culture)
        {
            EmbeddedStringResourceManager rm = new EmbeddedStringResourceManager(EmbeddedStringResourceManager.RESOURCENAME, Culture);
            string strResult = rm.GetString(ID_PROVIDER_DESCRIPTION);
            LOG(LogID.D1203, LogLevelType.Debug, String.Format("{0}.GetProviderDescription <result:{1}>", CLASSNAME, strResult));
            return strResult;
        }
        #endregion

        #region ISsoProviderUI: Dialog Mangement

        DialogResult ISsoProviderUI.ShowSettingsDialog(string Culture, ISsoProviderHelp providerHelp, out string ParametersOut)
        {
            LOG(LogID.D1204, LogLevelType.Debug, String.Format("{0}.ShowSettingsDialog ", CLASSNAME));
            try
            {
                // Cleared first so that Cancel or any non-OK result hands the caller null, meaning
                // no new settings.
                ParametersOut = null;

                frmSetting frm = new frmSetting(m_Parameter, providerHelp);
                DialogResult dlgResult = frm.ShowDialog();
                if (dlgResult == DialogResult.OK)
                {
                    // Order matters: ParametersOut is read from m_Parameter only after
                    // EnableSettings has taken the form's parameter.
                    EnableSettings(frm.Parameter);
                    ParametersOut = m_Parameter;
                }
                LOG(LogID.D1205, LogLevelType.Debug, String.Format("{0}.ShowSettingsDialog <result:{1}>", CLASSNAME, dlgResult.ToString()));
                return dlgResult;
            }
            catch (Exception ex)
            {
                LOG(ex);
                // Rethrown after logging so the host still sees the failure.
                throw ex;
            }
        }

        DialogResult ISsoProviderUI.ShowAddDialog(SsoMember[] KnownMembers, string Culture, ISsoProviderHelp providerHelp, out SsoMember[] NewMembers, out string ParametersOut)
        {
            // Known members are logged before the dialog opens; a null array is skipped and an
            // empty one logs nothing.
            if (KnownMembers != null)
            {
                for (int i = 0; i < KnownMembers.Length; i++)
                {
                    LOG(LogID.D1204, LogLevelType.Debug, String.Format("{0}.ShowAddDialog <KnownMembers:{1},{2},{3},{4}>", CLASSNAME, KnownMembers[i].Name, KnownMembers[i].Identifier, KnownMembers[i].MemberType, KnownMembers[i].ProviderType));
                }
            }
            try
            {
                NewMembers = null;
                ParametersOut = null;

                // Display the Dialog
                frmProvider frm = new frmProvider(m_Parameter, this, KnownMembers, providerHelp);
                // The form gets this provider, the known members and the help object; ShowDialog
                // blocks until it closes.
                DialogResult dlgResult = frm.ShowDialog();
                if (dlgResult == DialogResult.OK)
                {
                    // Only on OK are the selected members and parameters passed out; otherwise
                    // both stay null.
                    NewMembers = frm.SelectedMembers;
                    EnableSettings(frm.Parameter);
                    ParametersOut = m_Parameter;
                }

                LOG(LogID.D1205, LogLevelType.Debug, String.Format("{0}.ShowAddDialog <result:{1}>", CLASSNAME, dlgResult.ToString()));
                // Members are logged only when the dialog produced some.
                if (NewMembers != null)
                {
                    for (int i = 0; i < NewMembers.Length; i++)
                    {
                        LOG(LogID.D1205, LogLevelType.Debug, String.Format("{0}.ShowAddDialog <NewMembers:{1},{2},{3},{4}>", CLASSNAME, NewMembers[i].Name, NewMembers[i].Identifier, NewMembers[i].MemberType, NewMembers[i].ProviderType));
                    }
                }

                return dlgResult;
            }
            catch (Exception ex)
            {
                LOG(ex);
                throw ex;
            }
        }
        #endregion

        #region ISsoProviderUI: Presentation

        /// <summary>
        /// These three answers are fixed and do not depend on any settings.
        /// </summary>
        bool ISsoProviderUI.NeedPassword
        {
            get { return true; }
        }

        bool ISsoProviderUI.NeedUserName
        {
            get { return true; }
        }

        bool ISsoProviderUI.SupportCurrentUser
        {
            get { return false; }
        }

        string ISsoProviderUI.GetProviderInformation()
        {
            // The full display name holds the assembly's name, version, culture and public key
            // token.
            string strResult = this.GetType().Assembly.FullName;
            LOG(LogID.D1203, LogLevelType.Debug, String.Format("{0}.GetProviderInformation <result:{1}>", CLASSNAME, strResult));
            return strResult;
        }

        string ISsoProviderUI.GetProviderCompany()
        {
            // The first AssemblyCompanyAttribute found wins, and its early return skips the debug
            // log.
            Object[] objs = this.GetType().Assembly.GetCustomAttributes(false);

            foreach (Object obj in objs)
            {
                AssemblyCompanyAttribute asmAttr = obj as AssemblyCompanyAttribute;
                if (asmAttr != null)
                {
                    return asmAttr.Company;
                }
            }
            // Fallback when the assembly has no company attribute; this is the only path of the
            // method that logs.
            string strResult = EmbeddedStringResourceManager.Singleton.GetString(NO_COMPANY);
            LOG(LogID.D1203, LogLevelType.Debug, String.Format("{0}.GetProviderCompany <result:{1}>", CLASSNAME, strResult));
            return strResult;
        }

        string ISsoProviderUI.GetProviderVersion()
        {
            string strResult = this.GetType().Assembly.GetName().Version.ToString();
            LOG(LogID.D1203, LogLevelType.Debug, String.Format("{0}.GetProviderVersion <result:{1}>", CLASSNAME, strResult));
            return strResult;
        }
        #endregion
    }
}
