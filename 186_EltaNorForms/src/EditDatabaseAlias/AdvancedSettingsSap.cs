/*
 * Adds SAP-specific rows to the advanced settings tree of a database alias and writes edited
 * values back into its settings, viewed as ISapSettings. The rows hold the language identifier,
 * keep-alive and acceptance of self-signed certificates.
 */
using EltaNor.Common;
using QuaneRaControls;
using Torvodex.Olap.ObjectModel;
using EltaNor.Controls;
using EltaNor.Forms.Resources;

namespace EltaNor.Forms.EditDatabaseAlias
{
    internal class AdvancedSettingsSap : AdvancedSettings
    {
        public AdvancedSettingsSap(IApplicationConnection appConnection, IDatabaseAlias alias, ListDocTree document)
            : base(appConnection, alias, document)
        {
        }


        protected override void AddSpecificProperties(ITreeNodeExt2 parent)
        {
            // The language identifier is an ordinary text property, so an edited value comes back
            // as a string.
            AddProperty(parent, AdvancedSettingsType.LanguageIdentifier, Strings.EDA_Settings_LanguageIdentifier, Settings.LanguageIdentifier);
            AddBoolProperty(parent, AdvancedSettingsType.KeepAlive, Strings.EDA_Settings_KeepAlive, Settings.KeepConnectionAlive);
            AddBoolProperty(parent, AdvancedSettingsType.AcceptSelfCertificate, Strings.EDA_Settings_AcceptSelfCertificate, Settings.AcceptSelfSignedCertificate);
        }


        protected override bool ValidatePropertyValue(ITreeNodeExt2 node, AdvancedSettingsType type, object newValue)
        {
            switch (type)
            {
                case AdvancedSettingsType.LanguageIdentifier:
                    // int.Parse throws on text that is not a whole number, such as "abc", and the
                    // setting is then left unchanged.
                    Settings.LanguageIdentifier = int.Parse((string)newValue);
                    break;
                case AdvancedSettingsType.AcceptSelfCertificate:
                    // The new value arrives as an int combo index and is mapped to its bool
                    // through the node's combo items.
                    Settings.AcceptSelfSignedCertificate = ListViewExtender.ComboItem<bool>(node, 1, (int)newValue);
                    break;
                // Any other type, KeepAlive among them, stores nothing and returns false.
                default:
                    return false;
            }

            return true;
        }


        /// <summary>
        /// Hides the base Settings, and the as cast yields null when the base settings object does
        /// not implement ISapSettings.
        /// </summary>
        private new ISapSettings Settings
        {
            get { return base.Settings as ISapSettings; }
        }
    }
}
