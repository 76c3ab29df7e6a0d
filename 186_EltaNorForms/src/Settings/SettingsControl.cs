/*
 * Base user controls for settings pages: SettingsControl gives empty load and save hooks and a
 * validation hook that returns true, all meant to be overridden. ReportingSettingsControl reads
 * the catalog user settings through ApplicationConnection, which must be assigned before Settings
 * is read.
 */
using System.Windows.Forms;
using ObjectModel = EltaNor.ObjectModel;

namespace EltaNor.Forms.Settings
{
	public partial class SettingsControl : UserControl
	{
		public SettingsControl()
		{
			InitializeComponent();
		}
		
		public virtual void LoadSettings()
		{
		}

		public virtual void SaveSettings()
		{
		}

		public virtual bool IsValid()
		{
			return true;
		}

		/// <summary>
		/// The setter is public and the getter protected, so a host assigns the connection and only
		/// subclasses read it.
		/// </summary>
		public Common.IApplicationConnection ApplicationConnection { protected get; set; }
		public bool IsDesignerUser { get; set; }
	}

	public class ReportingSettingsControl : SettingsControl
	{
		public ReportingSettingsControl()
		{
		}

		public ObjectModel.IReportCatalogUserSettings Settings
		{
			get
			{
				return this.ApplicationConnection.ReportCatalog.UserSettings;
			}
		}
	}
}
