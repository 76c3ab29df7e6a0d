/*
 * Adds MPC-specific rows to an alias's advanced-settings tree and writes edited values back into
 * its MPC settings. AddSpecificProperties builds the rows and keeps the certificate and
 * sort-dimension nodes. OnDriverChanged then shows or hides those nodes by driver, so it must run
 * only after the rows exist. The sort-dimension row displays the negation of
 * Settings.SortDimensions, and ValidatePropertyValue negates the chosen value back.
 */
using EltaNor.Common;
using EltaNor.DatabaseInterfaces;
using EltaNor.Forms.Resources;
using QuaneRaControls;
using EltaNor.Controls;
using Torvodex.Olap.ObjectModel;

namespace EltaNor.Forms.EditDatabaseAlias
{
	/// <summary>Pestaña de Configuración Avanzada del Provider MPC.</summary>
	internal class AdvancedSettingsMPC : AdvancedSettings
	{
		private ITreeNodeExt2 _nodeCertificate;
		private ITreeNodeExt2 _nodeSortDimensions;

		/// <summary>Inicializador del provider MPC</summary>
		public AdvancedSettingsMPC(IApplicationConnection appConnection, IDatabaseAlias alias,
			QuaneRaControls.ListDocTree document) : base(appConnection, alias, document) { }

		public override void OnDriverChanged(ProviderDriver oldDriver, ProviderDriver driver) {
			_nodeCertificate.Visible = driver == ProviderDriver.MPC;
			_nodeSortDimensions.Visible = driver == ProviderDriver.MPC;

			// Only an existing alias that moves from MSOLAP to MPC has sorting switched off. The
			// row is then set to Yes because it shows the negated flag.
			if (oldDriver == ProviderDriver.MSOLAP && driver == ProviderDriver.MPC &&
				!_innerDatabaseAlias.IsNew) {
				Settings.SortDimensions = false;
				_nodeSortDimensions.SetComboSelectedItem(1, BooleanNodeItems.Yes);
			}
		}

		protected override void AddSpecificProperties(ITreeNodeExt2 parent) {
			AddProperty(parent, AdvancedSettingsType.MeasureDimension, Strings.EDA_Settings_MeasureDimension,
				this.Settings.MeasureDimension);
			AddBoolProperty(parent, AdvancedSettingsType.KeepAlive, Strings.EDA_Settings_KeepAlive,
				Settings.KeepConnectionAlive);
			_nodeCertificate = AddBoolProperty(parent, AdvancedSettingsType.AcceptSelfCertificate, 
				Strings.EDA_Settings_AcceptSelfCertificate, Settings.AcceptSelfSignedCertificate);
			_nodeSortDimensions = AddBoolProperty(parent, AdvancedSettingsType.SortDimensions,
				Strings.EDA_Settings_DSConnectorCompatibility, !Settings.SortDimensions);
		}

		override protected bool ValidatePropertyValue(ITreeNodeExt2 node, AdvancedSettingsType type, object newValue) {
			switch(type) {
				case AdvancedSettingsType.MeasureDimension:
					this.Settings.MeasureDimension = (string)newValue;
					break;
				case AdvancedSettingsType.AcceptSelfCertificate:
					// newValue is the selected combo index, which is mapped through the node's
					// combo items to a bool.
					this.Settings.AcceptSelfSignedCertificate = node.ComboItem<bool>(1, (int)newValue);
					break;
				case AdvancedSettingsType.SortDimensions:
					// Example: choosing the item whose value is true stores SortDimensions =
					// false.
					this.Settings.SortDimensions = !(node.ComboItem<bool>(1, (int)newValue));
					break;
				default:
					// Any other type, KeepAlive included, returns false and leaves Settings
					// unchanged here.
					return false;
			}
			return true;
		}

		/// <summary>Settings de tipo MPC.</summary>
		private IMPCSettings Settings {
			// Null when the base settings do not implement IMPCSettings.
			get { return base.Settings as IMPCSettings; }
		}
	}
}
