using System;
using Dorveren.CompanyOn.Core;

namespace Dorveren.SCE
{
	/// <summary>
	/// Holds only static read-only values.
	/// </summary>
	public class Constants
	{
		#region Public properties

		/// <summary>
		/// Gets the unique identifier of the SCE Web Feature.
		/// </summary>
		/// <value>The SCE Web Feature unique identifier.</value>
		public static Guid SCEWebFeatureId
		{
			// A new Guid is built on each read, but the value is always the same fixed identifier.
			get { return new Guid("81ede119-3a39-4d3a-9779-de312c73595f"); }
		}

		/// <summary>
		/// Title of SCE Site
		/// </summary>
		public static string SCESiteTitle
		{
			// Resolved from the "Dorveren.SCE" resources on every read, so the title follows the
			// current culture.
			get { return Utilities.GetLocalizedString("$Resources:Site_Title", "Dorveren.SCE"); }
		}

		/// <summary>
		/// URL of SCE Site
		/// </summary>
		public static string SCESiteURL
		{
			// The site URL, application name, group name and claim value all return the same "SCE"
			// string; change them separately only if each use allows it.
			get { return "SCE"; }
		}

		public static string ApplicationName
		{
			get { return "SCE"; }
		}

		/// <summary>
		/// Name of SCE Site Group
		/// </summary>
        public static string SCESharePointGroupName
		{
            get { return "SCE"; }
		}

		/// <summary>
		/// Description of SCE Site Group
		/// </summary>
        public static string SCESharePointGroupDescription
		{
            get { return "SCE SharePoint Group"; }
		}

		/// <summary>
		/// Claim Type of SCE user
		/// </summary>
        public static string SCEClaimType
		{
			get { return "http://schemas.dorveren.com/claims/ApplicationInstance"; }
		}

		/// <summary>
		/// Claim Value of SCE user
		/// </summary>
        public static string SCEClaimName
		{
            get { return "SCE"; }
		}

		/// <summary>
		/// Claim Note of SCE Site
		/// </summary>
        public static string SCEClaimNote
		{
			get { return "SCE Claim"; }
		}

		/// <summary>
		/// Diagnostic Logging Category
		/// </summary>
        public static string SCEDiagnosticCategoryName
		{
            get { return "Dorveren SCE"; }
		}
		/// <summary>
		/// Diagnostic Logging Area Category
		/// </summary>
		public static string SCEDiagnosticAreaCategoryName
		{
            // Joins the core logging area and this category with a slash, for example
            // "<area>/Dorveren SCE"; renaming SCEDiagnosticCategoryName changes this path too.
            get { return Dorveren.CompanyOn.Core.Constants.DorverenCompanyOnLoggingArea + "/" + SCEDiagnosticCategoryName; }
		}

		/// <summary>
		/// SCE BI configuration property
		/// </summary>
		public static string SCEBIConfigurationFarmProperty
		{
			get { return "lid://dorveren.workspacebi.wm"; }
		}


		#endregion
	}
}
