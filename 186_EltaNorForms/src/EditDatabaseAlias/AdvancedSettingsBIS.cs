/*
 * Shows and checks the four server settings of a BIS alias inside the advanced-settings tree that
 * the base class builds. AddSpecificProperties adds one row per setting to a parent group and
 * keeps that group. Edits to a row come back through ValidatePropertyValue, which writes the value
 * into the settings object and clears the row's error once the value is acceptable. CheckErrors
 * checks the whole form and tags each empty name or non-positive port with error 1. The BISVersion
 * setter hides or shows the kept group and its rows, and all reads and writes go through the
 * Settings property, which views the base settings as IBISSettings.
 */
#region

using Torvodex.Olap.ObjectModel;
using QuaneRaControls;
using EltaNor.Common;
using EltaNor.Controls;
using Resources = EltaNor.Forms.Resources;

#endregion

// ReSharper disable once CheckNamespace
namespace EltaNor.Forms.EditDatabaseAlias
{
    /// <summary>
    /// Advanced settings for BIS databases
    /// </summary>
    internal class AdvancedSettingsBIS : AdvancedSettings
    {
        /// <summary>
        /// BIS version property
        /// </summary>
        private BISVersion _bisVersion;
        /// <summary>
        /// Specific properties node group
        /// </summary>
        private ITreeNodeExt2 specificNode;  
     
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="appConnection">Application connection</param>
        /// <param name="alias">Alias</param>
        /// <param name="document">Document</param>
        public AdvancedSettingsBIS(IApplicationConnection appConnection, IDatabaseAlias alias, ListDocTree document) 
            : base(appConnection, alias, document)
        {   
            //For now it will always be BIS
            _bisVersion = BISVersion.BIS;
        }

        /// <summary>
        /// BIS version.
        /// </summary>
        public BISVersion BISVersion
        {
            get { return _bisVersion; }
            set
            {
                _bisVersion = value;
                // The setter reads specificNode, which only AddSpecificProperties assigns, so set
                // this property after the group has been built.
                foreach (INode node in specificNode)
                {
                    // Each row, and the group itself below, is visible only for BISVersion.BIS;
                    // any other value hides them.
                    node.Visible = _bisVersion == BISVersion.BIS;                
                }

                specificNode.Visible = _bisVersion == BISVersion.BIS;
            }
        }

        /// <summary>
        /// Checks for values errors.
        /// </summary>
        /// <returns>True if there are no errors, false otherwise</returns>
        public override bool CheckErrors()
        {
            // All four checks run even after one fails, so every faulty row gets its own error
            // marker in a single pass.
            bool result = true;

            if (string.IsNullOrEmpty(Settings.CASServerName))
            {
                _ldAdvanced.FindUserData(AdvancedSettingsType.CASServer).AddError(1, Resources.Strings.EDA_Settings_BIS_NoCASServer);
                result = false;
            }
            
            // Zero and negative ports are rejected alike; a port of 1 passes.
            if (Settings.CASServerPort <= 0)
            {
                _ldAdvanced.FindUserData(AdvancedSettingsType.CASPort).AddError(1, Resources.Strings.EDA_Settings_BIS_NoCASPort);
                result = false;
            }

            if (string.IsNullOrEmpty(Settings.LDAPServerName))
            {
                _ldAdvanced.FindUserData(AdvancedSettingsType.LDAPServer).AddError(1, Resources.Strings.EDA_Settings_BIS_NoLDAPServer);
                result = false;
            }
            
            if (Settings.LDAPServerPort <= 0)
            {
                _ldAdvanced.FindUserData(AdvancedSettingsType.LDAPPort).AddError(1, Resources.Strings.EDA_Settings_BIS_NoLDAPPort);
                result = false;
            }
           
            return result;
        }

        /// <summary>
        /// Adds specific properties to the node group specified.
        /// </summary>
        /// <param name="parent">Parent node</param>
        protected override void AddSpecificProperties(ITreeNodeExt2 parent)
        {
            // Kept so the BISVersion setter can later show or hide this group.
            specificNode = parent;
            AddProperty(parent, AdvancedSettingsType.CASServer, Resources.Strings.EDA_Settings_BIS_CASServer, Settings.CASServerName);
            AddProperty(parent, AdvancedSettingsType.CASPort, Resources.Strings.EDA_Settings_BIS_CASPort, Settings.CASServerPort);
            AddProperty(parent, AdvancedSettingsType.LDAPServer, Resources.Strings.EDA_Settings_BIS_LDAPServer, Settings.LDAPServerName);
            AddProperty(parent, AdvancedSettingsType.LDAPPort, Resources.Strings.EDA_Settings_BIS_LDAPPort, Settings.LDAPServerPort);
        }

        /// <summary>
        /// Validates properties types.
        /// </summary>
        /// <param name="node">Tree node</param>
        /// <param name="type">Property type</param>
        /// <param name="newValue">New value</param>
        /// <returns>True if the value is valid, false otherwise</returns>
        protected override bool ValidatePropertyValue(ITreeNodeExt2 node, AdvancedSettingsType type, object newValue)
        {
            // Error 1 is the same code CheckErrors adds, so a corrected value clears the marker;
            // an invalid value is still stored and its marker stays.
            switch (type)
            {
                case AdvancedSettingsType.CASServer:
                    Settings.CASServerName = (string)newValue;
                    if (!string.IsNullOrEmpty(Settings.CASServerName))
                    {
                        node.RemoveError(1);
                    }
                    break;
                case AdvancedSettingsType.CASPort:
                    // The edit value is cast to string and parsed, so it must be integer text; for
                    // example "0" stores 0, which is not above zero, so the error stays, while "5"
                    // stores 5 and clears it.
                    Settings.CASServerPort = int.Parse((string)newValue);
                    if (Settings.CASServerPort > 0)
                        node.RemoveError(1);
                    break;
                case AdvancedSettingsType.LDAPServer:
                    Settings.LDAPServerName = (string)newValue;
                    if (!string.IsNullOrEmpty(Settings.LDAPServerName))
                    {
                        node.RemoveError(1);
                    }
                    break;
                case AdvancedSettingsType.LDAPPort:
                    Settings.LDAPServerPort = int.Parse((string)newValue);
                    if (Settings.LDAPServerPort > 0)
                        node.RemoveError(1);
                    break;
                // Types not handled here return false and leave the settings unchanged.
                default:
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Gets the BIS settings 
        /// </summary>
        private IBISSettings Settings
        {
            // The as cast yields null when the base settings object is not an IBISSettings.
            get { return base.Settings as IBISSettings; }
        }       
    }
}
