/*
 * Adds Alea-specific rows (secured flag, port, keep-alive, self-signed certificate acceptance,
 * language identifier) to an advanced-settings tree and writes edited values back into the alias
 * settings viewed as IAleaSettings. AddSpecificProperties stores the created nodes in fields that
 * OnDriverChanged and OnPropertyValueChanged later read, so it must run before either. The driver
 * decides which rows are visible, and toggling the secured flag swaps the port between two default
 * ports.
 */
using Torvodex.Olap.ObjectModel;
using QuaneRaControls;
using EltaNor.Common;
using EltaNor.Controls;
using EltaNor.DatabaseInterfaces;
using EltaNor.Forms.Resources;
using System;

namespace EltaNor.Forms.EditDatabaseAlias
{
    internal class AdvancedSettingsAlea : AdvancedSettings
    {
        /// <summary>
        /// Null until AddSpecificProperties has run.
        /// </summary>
        private ITreeNodeExt2 nodeKeepAlive;
        private ITreeNodeExt2 nodeCertificate;
        private ITreeNodeExt2 nodePort;
        private ITreeNodeExt2 nodeSecured;

        public AdvancedSettingsAlea(IApplicationConnection appConnection, IDatabaseAlias alias, ListDocTree document)
            : base(appConnection, alias, document)
        {
        }

        public override void OnDriverChanged(ProviderDriver oldDriver, ProviderDriver driver)
        {
            // Keep-alive is shown for every driver except FusionMds, while certificate, port and
            // secured rows appear only for Alea.
            nodeKeepAlive.Visible = driver != ProviderDriver.FusionMds;
            nodeCertificate.Visible = driver == ProviderDriver.Alea;
            nodePort.Visible = driver == ProviderDriver.Alea;
            nodeSecured.Visible = driver == ProviderDriver.Alea;
        }

        protected override void AddSpecificProperties(ITreeNodeExt2 parent)
        {
            nodeSecured = AddBoolProperty(parent, AdvancedSettingsType.Secured, Strings.EDA_Settings_Secured, Settings.Secured);
            nodePort = AddProperty(parent, AdvancedSettingsType.Port, Strings.EDA_Settings_Port, Settings.Port);

            nodeKeepAlive = AddBoolProperty(parent, AdvancedSettingsType.KeepAlive, Strings.EDA_Settings_KeepAlive, Settings.KeepConnectionAlive);
            nodeCertificate = AddBoolProperty(parent, AdvancedSettingsType.AcceptSelfCertificate, Strings.EDA_Settings_AcceptSelfCertificate, Settings.AcceptSelfSignedCertificate);
            AddProperty(parent, AdvancedSettingsType.LanguageIdentifier, Strings.EDA_Settings_LanguageIdentifier, Settings.LanguageIdentifier);
        }

        /// <summary>
        /// Returns true only for the four types handled here, after storing the value, and false
        /// for any other type, such as KeepAlive. Int32.Parse throws on text that is not a whole
        /// number.
        /// </summary>
        protected override bool ValidatePropertyValue(ITreeNodeExt2 node, AdvancedSettingsType type, object newValue)
        {
            switch (type)
            {
                case AdvancedSettingsType.LanguageIdentifier:
                    Settings.LanguageIdentifier = Int32.Parse((string)newValue);
                    break;
                case AdvancedSettingsType.AcceptSelfCertificate:
                    // newValue is read as a combo index and mapped to a bool through column 1 of
                    // the node.
                    Settings.AcceptSelfSignedCertificate = node.ComboItem<bool>(1, (int)newValue);
                    break;
                case AdvancedSettingsType.Port:
                    Settings.Port = Int32.Parse((string)newValue);
                    break;
                case AdvancedSettingsType.Secured:
                    Settings.Secured = node.ComboItem<bool>(1, (int)newValue);
                    break;
                default:
                    return false;
            }
            return true;
        }

        protected override void OnPropertyValueChanged(ITreeNodeExt2 node, AdvancedSettingsType type)
        {
            if (type == AdvancedSettingsType.Secured)
            {
                // Changes port according to check
                if (Settings.Secured && Settings.Port == DatabaseAliasDefaults.AleaPort)
                    Settings.Port = DatabaseAliasDefaults.AleaSecuredPort;
                else if (!Settings.Secured && Settings.Port == DatabaseAliasDefaults.AleaSecuredPort)
                    Settings.Port = DatabaseAliasDefaults.AleaPort;
                // The row is rewritten because Settings.Port can change here without that row
                // being edited. For example, turning Secured on while the port equals AleaPort
                // sets it to AleaSecuredPort, and a custom port stays as it is.
                nodePort.SetColumnText(1, Settings.Port.ToString());
            }
        }

        /// <summary>
        /// The "as" cast yields null when the base settings do not implement IAleaSettings.
        /// </summary>
        private IAleaSettings Settings { get { return base.Settings as IAleaSettings; } }
    }
}
