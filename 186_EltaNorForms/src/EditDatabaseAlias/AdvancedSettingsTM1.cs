/*
 * Adds the admin server location and keep-alive rows to the advanced-settings tree and writes the
 * location back to the settings when it is edited.
 */
using QuaneRaControls;
using Torvodex.Olap.ObjectModel;
using EltaNor.Common;
using EltaNor.Forms.Resources;

namespace EltaNor.Forms.EditDatabaseAlias
{
	internal class AdvancedSettingsTM1 : AdvancedSettings
	{
		#region Construction

		public AdvancedSettingsTM1(
			IApplicationConnection appConnection,
			IDatabaseAlias alias,
			ListDocTree document)
			: base(appConnection, alias, document)
		{
		}

		#endregion

		#region Implementation

		protected override void AddSpecificProperties(ITreeNodeExt2 parent)
		{
			AddProperty(
				parent,
				AdvancedSettingsType.AdminServerLocation,
				Strings.EDA_Settings_TM1_AdminServerLocation,
				Settings.AdminServerLocation);
			AddBoolProperty(
				parent,
				AdvancedSettingsType.KeepAlive,
				Strings.EDA_Settings_KeepAlive,
				Settings.KeepConnectionAlive);
		}

		protected override bool ValidatePropertyValue(
			ITreeNodeExt2 node,
			AdvancedSettingsType type,
			object newValue)
		{
			// Only AdminServerLocation is written back here; every other type, KeepAlive included,
			// returns false.
			switch (type)
			{
				case AdvancedSettingsType.AdminServerLocation:
					Settings.AdminServerLocation = (string)newValue;
					break;
				default:
					return false;
			}
			return true;
		}
		#endregion

		/// <summary>
		/// Hides the base Settings; the as cast yields null when the base settings are not of this
		/// type.
		/// </summary>
		private ITM1Settings Settings
		{
			get { return base.Settings as ITM1Settings; }
		}
	}
}
