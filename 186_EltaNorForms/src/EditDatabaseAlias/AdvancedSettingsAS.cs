/*
 * Adds the Analysis Services rows to the shared advanced-settings tree and writes edited values
 * back into the alias's IASSettings. Each row is tagged with an AdvancedSettingsType, which
 * ValidatePropertyValue uses to decide how to convert the new value. Text rows are parsed as
 * integers. Combo rows arrive as a selected index, which ComboItem turns into the typed item.
 */
using QuaneRaControls;
using Torvodex.Olap.ObjectModel;
using EltaNor.Common;
using EltaNor.Controls;
using EltaNor.Forms.Resources;

namespace EltaNor.Forms.EditDatabaseAlias
{
    /// <summary>
    /// Analysis Services adds the command timeout, unique name style, placeholder members,
    /// execution location, language and provider version to the shared settings.
    /// </summary>
    internal class AdvancedSettingsAS : AdvancedSettings
    {
        public AdvancedSettingsAS(IApplicationConnection appConnection, IDatabaseAlias alias, ListDocTree document)
            : base(appConnection, alias, document)
        {
        }

        protected override void AddSpecificProperties(ITreeNodeExt2 parent)
        {
            // Plain values are edited as text and parsed back in ValidatePropertyValue.
            AddProperty(parent, AdvancedSettingsType.CommandTimeout, Strings.EDA_Settings_CommandTimeout, Settings.CommandTimeOut);
            AddEnumProperty(parent, AdvancedSettingsType.UniqueNameStyle, Strings.EDA_Settings_AS2K_UniqueNameStyle, Settings.UniqueNameStyle, v => v.ToString(), UniqueNameStyleType.Unknown);
            AddBoolProperty(parent, AdvancedSettingsType.ExposePlaceHolderMember, Strings.EDA_Settings_AS2K_ExposePlaceHolderMember, Settings.ExposePlaceHolderMembers);
            AddEnumProperty(parent, AdvancedSettingsType.ExecutionLocation, Strings.EDA_Settings_AS2K_ExecutionLocation, Settings.ExecutionLocation, v => v.ToString(), ExecutionLocationType.Unknown);
            AddProperty(parent, AdvancedSettingsType.LanguageIdentifier, Strings.EDA_Settings_LanguageIdentifier, Settings.LanguageIdentifier);
            AddEnumProperty(parent, AdvancedSettingsType.ASProviderVersion, Strings.EDA_Setting_AS_ProviderVersion, Settings.ASVersion, v => v.ToString(), ASVersion.Unknown);
        }

        protected override bool ValidatePropertyValue(ITreeNodeExt2 node, AdvancedSettingsType type, object newValue)
        {
            switch (type)
            {
                case AdvancedSettingsType.CommandTimeout:
                    // int.Parse throws FormatException for non-numeric text and OverflowException
                    // outside the int range; for example "30" sets 30, while "30s" throws.
                    Settings.CommandTimeOut = int.Parse((string)newValue);
                    break;
                case AdvancedSettingsType.UniqueNameStyle:
                    // newValue is the chosen index, which ComboItem turns into the item of the
                    // row's type.
                    Settings.UniqueNameStyle = node.ComboItem<UniqueNameStyleType>(1, (int)newValue);
                    break;
                case AdvancedSettingsType.ExposePlaceHolderMember:
                    Settings.ExposePlaceHolderMembers = node.ComboItem<bool>(1, (int)newValue);
                    break;
                case AdvancedSettingsType.ExecutionLocation:
                    Settings.ExecutionLocation = node.ComboItem<ExecutionLocationType>(1, (int)newValue);
                    break;
                case AdvancedSettingsType.LanguageIdentifier:
                    Settings.LanguageIdentifier = int.Parse((string)newValue);
                    break;
                case AdvancedSettingsType.ASProviderVersion:
                    Settings.ASVersion = node.ComboItem<ASVersion>(1, (int)newValue);
                    break;
                default:
                    // Unhandled types are reported as not validated, and Settings is left
                    // unchanged.
                    return false;
            }
            // True once the value has been stored in Settings.
            return true;
        }

        /// <summary>
        /// Null when the base settings do not implement IASSettings.
        /// </summary>
        private new IASSettings Settings
        {
            get { return base.Settings as IASSettings; }
        }
    }
}
