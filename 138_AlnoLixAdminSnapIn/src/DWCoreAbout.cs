/*
 * Supplies the MMC about information for the DWCoreSnapin type named in the AboutSnapin attribute;
 * the constructor copies the description, provider and version texts and the icons from the
 * SnapinEnvironment singleton, using one small icon for the main, open and closed images and a
 * separate large icon.
 */
using System;
using AlnoLix.Admin.SnapIn;
using Ironring.Management.MMC;

namespace AlnoLix.Admin.SnapIn
{
	/// <summary>
	/// About Dialog Implementation
	/// </summary>
	[AboutSnapin(typeof(AlnoLix.Admin.SnapIn.DWCoreSnapin))]
	[System.Runtime.InteropServices.GuidAttribute("D060B71A-AD87-4735-84AA-3699D63E9E59")]
	[System.Runtime.InteropServices.ComVisible(true)]
	public class DWCoreAbout : About
	{
		public DWCoreAbout()
		{
			// Init About..Variables
			this.Description = SnapinEnvironment.Singleton.ProductDescription;
			this.Provider = SnapinEnvironment.Singleton.Company;
			this.Version = SnapinEnvironment.Singleton.ProductVersion;

			// Set MMC Icons
			this.SetMainIcon(SnapinEnvironment.Singleton.Icon);
			this.SetSmallOpenIcon(SnapinEnvironment.Singleton.Icon);
			this.SetSmallClosedIcon(SnapinEnvironment.Singleton.Icon);
			this.SetLargeIcon(SnapinEnvironment.Singleton.IconLarge);
		}
	}
}
