/*
 * Implements the provider's user-interface contract on top of the base, returning the icons loaded
 * there, culture-specific names and descriptions from embedded resources, and name, company and
 * version details read from this assembly. The settings and add dialogs both open with the current
 * normalized parameter string. On OK they pass the dialog's parameter through EnableSettings and
 * return the re-serialized m_Parameter, so callers always get the normalized form; on any other
 * result the out values stay null. Exceptions inside either dialog method are logged through the
 * base LOG and then thrown again.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using AlnoLix.LogAPI;
using AlnoLix.SsoProvider;

// -----------------------------------------------------------------------
namespace Torvodex.Dorveren.SsoProvider
{
    // -------------------------------------------------------------------
    public class DorverenSsoProviderUI : DorverenSsoProviderBase,
        ISsoProviderUI
    {
        // ---------------------------------------------------------------
        private const string CLASSNAME =
            "Torvodex.Dorveren.SsoProvider.DorverenSsoProviderUI";
        /// <summary>
        /// Resource key of the text returned when the assembly has no AssemblyCompanyAttribute.
        /// </summary>
        private const string NO_COMPANY = "NoCompany";
        private const string ID_PROVIDER_DESCRIPTION =
            "ID_PROVIDER_DESCRIPTION";
        private const string ID_PROVIDER_DETAILEDNAME =
            "ID_PROVIDER_DETAILEDNAME";
        private new const string ID_PROVIDER_NAME = "ID_PROVIDER_NAME";

        // ---------------------------------------------------------------
        public DorverenSsoProviderUI()
        {
        }

        #region ISsoProviderUI Interface

        // ---------------------------------------------------------------
        System.Drawing.Icon ISsoProviderUI.GroupIconSmall
        {
            get
            {
                return (m_refSmallGroupIcon);
            }
        }

        // ---------------------------------------------------------------
        System.Drawing.Icon ISsoProviderUI.ProviderIconLarge
        {
            get
            {
                // The provider icons returned here and in ProviderIconSmall come from the base
                // class's Windows icon fields.
                return (m_refLargeWindowsIcon);
            }
        }

        // ---------------------------------------------------------------
        System.Drawing.Icon ISsoProviderUI.GroupIconLarge
        {
            get
            {
                return (m_refLargeGroupIcon);
            }
        }

        // ---------------------------------------------------------------
        System.Drawing.Icon ISsoProviderUI.UserIconLarge
        {
            get
            {
                return (m_refLargeUserIcon);
            }
        }

        // ---------------------------------------------------------------
        System.Drawing.Icon ISsoProviderUI.ProviderIconSmall
        {
            get
            {
                return (m_refSmallWindowsIcon);
            }
        }

        // ---------------------------------------------------------------
        System.Drawing.Icon ISsoProviderUI.UserIconSmall
        {
            get
            {
                return (m_refSmallUserIcon);
            }
        }

        // ---------------------------------------------------------------
        string[] ISsoProviderUI.SupportedCultures
        {
            get
            {
                // Cultures come from the shared resource manager, while the name and description
                // methods create a manager for the requested culture.
                return (EmbeddedStringResourceManager.
                    Singleton.SupportedCultures());
            }
        }

        // ---------------------------------------------------------------
        string ISsoProviderUI.GetProviderName(string Culture)
        {
            // The returned name is the same for every Culture value.
            return
                (SsoDefinition.GetProviderName(SsoDefinition.Provider.
                    DorverenSso));
        }

        // ---------------------------------------------------------------
        string ISsoProviderUI.GetProviderDetailedName(string Culture)
        {
            // A new resource manager is created on each call for the requested culture, so nothing
            // culture-specific is cached between calls.
            EmbeddedStringResourceManager rm = new
                EmbeddedStringResourceManager(
                EmbeddedStringResourceManager.RESOURCENAME, Culture);
            string retvalue = rm.GetString(ID_PROVIDER_DETAILEDNAME);
            LOG(LogID.ID_ProviderInformationLog, LogLevelType.Debug,
                CLASSNAME + ".GetProviderDetailedName" + " <result:" +
                retvalue + ">");
            return (retvalue);
        }

        // ---------------------------------------------------------------
        string ISsoProviderUI.GetProviderDescription(string Culture)
        {
            EmbeddedStringResourceManager rm = new
                EmbeddedStringResourceManager(
                EmbeddedStringResourceManager.RESOURCENAME, Culture);
            string retvalue = rm.GetString(ID_PROVIDER_DESCRIPTION);
            LOG(LogID.ID_ProviderInformationLog, LogLevelType.Debug,
                CLASSNAME + ".GetProviderDescription" + " <result:" +
                retvalue + ">");
            return
                (retvalue);
        }

        // ---------------------------------------------------------------
        DialogResult ISsoProviderUI.ShowSettingsDialog(
            string Culture,
            ISsoProviderHelp providerHelp,
            out string ParametersOut)
        {
            LOG(LogID.ID_ShowDialogLog, LogLevelType.Debug,
                CLASSNAME + ".ShowSettingsDialog ");
            DialogResult retval;
            try
            {
                // The out value is cleared first, so a Cancel or any other non-OK result returns
                // null.
                ParametersOut = null;
                frmSetting dlg = new frmSetting(m_Parameter, providerHelp);
                DialogResult dlgResult = dlg.ShowDialog();
                if (dlgResult == DialogResult.OK)
                {
                    // If the dialog's parameter is rejected, EnableSettings throws and the catch
                    // below logs and rethrows the exception.
                    EnableSettings(dlg.Parameter);
                    //dlg.Parameter is sanitized properly
                    //and ready for saving
                    ParametersOut = m_Parameter;
                }
                LOG(LogID.ID_DialogResultLog, LogLevelType.Debug,
                    CLASSNAME + ".ShowSettingsDialog" + " <result:" +
                    dlgResult.ToString() + ">");
                retval = dlgResult;
            }
            catch (Exception e)
            {
                LOG(e);
                throw e;
            }
            return (retval);
        }

        // ---------------------------------------------------------------
        DialogResult ISsoProviderUI.ShowAddDialog(
            SsoMember[] KnownMembers, string Culture,
            ISsoProviderHelp providerHelp,
            out SsoMember[] NewMembers, out string ParametersOut)
        {
            // A null KnownMembers array is allowed and simply produces no log entries; each known
            // member is logged on its own line.
            if (KnownMembers != null)
            {
                for (int i = 0; i < KnownMembers.Length; i++)
                {
                    LOG(LogID.ID_ShowDialogLog, LogLevelType.Debug,
                        CLASSNAME + ".ShowAddDialog" +
                        " <KnownMembers:" + KnownMembers[i].Name +
                        "," + KnownMembers[i].Identifier +
                        "," + KnownMembers[i].MemberType +
                        "," + KnownMembers[i].ProviderType + ">");
                }
            }
            DialogResult retval;
            try
            {
                // Both outs are cleared first, so any result other than OK returns null for each.
                NewMembers = null;
                ParametersOut = null;
                // ProviderType is an explicit interface member, so it can only be read through the
                // ISsoProviderBase cast.
                frmProvider dlg = new frmProvider(m_Parameter,
                                                  ((ISsoProviderBase)this).ProviderType, this, providerHelp);
                DialogResult dlgResult = dlg.ShowDialog();
                if (dlgResult == DialogResult.OK)
                {
                    // The selected members are taken before EnableSettings runs, and the settings
                    // entered in the same dialog are applied right after them.
                    NewMembers = dlg.SelectedMembers;
                    EnableSettings(dlg.Parameter);
                    //dlg.Parameter is sanitized properly
                    //and ready for saving
                    ParametersOut = m_Parameter;
                }
                LOG(LogID.ID_DialogResultLog, LogLevelType.Debug,
                    CLASSNAME + ".ShowAddDialog" + " <result:" +
                    dlgResult.ToString() + ">");
                // This check skips the logging when the dialog did not return OK, because
                // NewMembers is then still null.
                if (NewMembers != null)
                {
                    for (int i = 0; i < NewMembers.Length; i++)
                    {
                        LOG(LogID.ID_DialogResultLog, LogLevelType.Debug,
                            CLASSNAME + ".ShowAddDialog" +
                            " <NewMembers:" + NewMembers[i].Name +
                            "," + NewMembers[i].Identifier +
                            "," + NewMembers[i].MemberType +
                            "," + NewMembers[i].ProviderType + ">");
                    }
                }
                retval = dlgResult;
            }
            catch (Exception e)
            {
                LOG(e);
                throw e;
            }
            return (retval);
        }

        // ---------------------------------------------------------------

        bool
            ISsoProviderUI.NeedPassword
        {
            // This provider always asks for a user name and password and does not offer the
            // current Windows user.
            get
            {
                return (true);
            }
        }

        bool
            ISsoProviderUI.NeedUserName
        {
            get
            {
                return (true);
            }
        }

        bool
            ISsoProviderUI.SupportCurrentUser
        {
            get
            {
                return (false);
            }
        }

        string
            ISsoProviderUI.GetProviderInformation()
        {
            // An assembly FullName contains its simple name, version, culture and public key
            // token.
            string retvalue = GetType().Assembly.FullName;
            LOG(LogID.ID_ProviderInformationLog, LogLevelType.Debug,
                CLASSNAME + ".GetProviderInformation" + " <result:" +
                retvalue + ">");
            return (retvalue);
        }

        string
            ISsoProviderUI.GetProviderCompany()
        {
            object[] attributes =
                GetType().Assembly.GetCustomAttributes(false);
            // The first AssemblyCompanyAttribute found is returned at once and is not logged; only
            // the fallback resource text is logged.
            foreach (object attrib in attributes)
            {
                AssemblyCompanyAttribute temp =
                    attrib as AssemblyCompanyAttribute;
                if (temp != null)
                {
                    return (temp.Company);
                }
            }
            EmbeddedStringResourceManager rm =
                EmbeddedStringResourceManager.Singleton;
            string retvalue = rm.GetString(NO_COMPANY);
            LOG(LogID.ID_ProviderInformationLog, LogLevelType.Debug,
                CLASSNAME + ".GetProviderCompany" + " <result:" +
                retvalue + ">");
            return (retvalue);
        }

        string
            ISsoProviderUI.GetProviderVersion()
        {
            // Reports the assembly version from this assembly's name.
            string retvalue = GetType().Assembly.GetName().Version.ToString();
            LOG(LogID.ID_ProviderInformationLog, LogLevelType.Debug,
                CLASSNAME + ".GetProviderVersion" + " <result:" +
                retvalue + ">");
            return (retvalue);
        }

        #endregion
    }

    // -------------------------------------------------------------------
}
// -----------------------------------------------------------------------
