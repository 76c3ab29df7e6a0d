/*
 * Supplies fixed identifiers, names and strings for the PLM process application through static
 * read-only properties. It also defines two immutable value types that bundle per-view and
 * per-language settings. Each property computes its value on every read rather than caching it.
 */
using System;

namespace Dorveren.PLMProcess
{
	public class Constants
	{
		public static Guid PLMProcessWebFeatureId
		{
			// Parses the literal into a new Guid value on every access.
			get { return new Guid("f309680c-1ac6-45c3-b3c6-80be8fa822c8"); }
		}

		public static string PLMProcessSiteTitle
		{
			// Looks up the Site_Title resource key in the Dorveren.PLMProcess resource set through
			// the shared helper on every read; nothing is cached here.
			get { return CompanyOn.Core.Utilities.GetLocalizedString("$Resources:Site_Title", "Dorveren.PLMProcess"); }
		}

		public static string PLMProcessSiteURL
		{
			get { return "plmprocess"; }
		}

		public static string ApplicationName
		{
			get { return "PLMProcess"; }
		}

		/// <summary>
		/// The group name repeats the ApplicationName text but is a separate property, so changing
		/// one leaves the other as it is.
		/// </summary>
		public static string PLMProcessSharePointGroupName
		{
			get { return "PLMProcess"; }
		}

		public static string PLMProcessSharePointGroupDescription
		{
			get { return "PLMProcess SharePoint Group"; }
		}

		public static string PLMProcessClaimType
		{
			get { return "http://schemas.dorveren.com/claims/ApplicationInstance"; }
		}

		public static string PLMProcessClaimName
		{
			get { return "PLMProcess"; }
		}

		public static string PLMProcessClaimNote
		{
			get { return "PLMProcess Claim"; }
		}

		public static string PLMProcessDiagnosticCategoryName
		{
			get { return "Dorveren PLMProcess"; }
		}

		public static string PLMProcessDiagnosticAreaCategoryName
		{
			// Joins the shared logging area and this category with a slash, giving "<area>/Dorveren
			// PLMProcess".
			get { return CompanyOn.Core.Constants.DorverenCompanyOnLoggingArea + "/" + Constants.PLMProcessDiagnosticCategoryName; }
		}

        public static string PLMProcessBIConfigurationFarmProperty
        {
            get { return "lid://dorveren.workspacebi.plmprocess"; }
        }
    }

	/// <summary>
	/// All fields are readonly and set only by the constructor, so a default-constructed instance
	/// keeps every field null.
	/// </summary>
	public struct ApplicationViewData
	{
		public readonly string Title;
		public readonly string LogicalIDPrefix;
		public readonly string ERPVersion;
		public readonly string ViewID;
		public readonly string URLTemplate;

		public ApplicationViewData(string title, string logicalIDPrefix, string erpVersion, string viewID, string urlTemplate)
		{
			this.Title = title;
			this.LogicalIDPrefix = logicalIDPrefix;
			this.ERPVersion = erpVersion;
			this.ViewID = viewID;
			this.URLTemplate = urlTemplate;
		}
	}

	public struct ApplicationLanguageFallback
	{
		public readonly string Title;
		public readonly string LogicalIDPrefix;
		public readonly string ERPVersion;
		public readonly string LocaleIdentifier;
		public readonly string FallbackLanguageCode;

		/// <summary>
		/// Stores each argument as given, with no validation, so null values pass straight into the
		/// fields.
		/// </summary>
		public ApplicationLanguageFallback(string title, string logicalIDPrefix, string erpVersion, string localIdentifier, string fallbackLanguageCode)
		{
			this.Title = title;
			this.LogicalIDPrefix = logicalIDPrefix;
			this.ERPVersion = erpVersion;
			this.LocaleIdentifier = localIdentifier;
			this.FallbackLanguageCode = fallbackLanguageCode;
		}
	}
}
