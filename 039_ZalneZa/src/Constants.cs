/*
 * Holds fixed strings and IDs for the BI feature: an application name, SharePoint group and claim
 * values, a diagnostic category, and a farm property key. The event receiver reads the application
 * name (joined into its logical ID prefix), the diagnostic names and the farm property key. Each
 * value is a static get-only property evaluated on every read.
 */
using System;

namespace ZalneZa
{
	public class Constants
	{
		public static Guid BIWebFeatureId { get { return Guid.NewGuid(); } }
		public static String BISiteTitle { get { return string.Empty; } }
		public static String BISiteURL { get { return string.Empty; } }
		public static String ApplicationName { get { return "bi"; } }        
		
		public static String BISharePointGroupName { get { return "BI"; } }
		public static String BISharePointGroupDescription { get { return "BI SharePoint Group"; } }
        public static String BIClaimType { get { return "http://schemas.dorveren.com/claims/ApplicationInstance"; } }
        public static String BIClaimName { get { return "BI"; } }
        public static String BIClaimNote { get { return "BI Claim"; } }

		public static String BIDiagnosticCategoryName { get { return "Dorveren BI"; } }
		/// <summary>
		/// Composes "&lt;core logging area&gt;/Dorveren BI", the category string every trace and log
		/// call in the receiver passes.
		/// </summary>
		public static String BIDiagnosticAreaCategoryName { get { return Dorveren.CompanyOn.Core.Constants.DorverenCompanyOnLoggingArea + "/" + Constants.BIDiagnosticCategoryName; } }

        /// <summary>
        /// The receiver uses this value twice: as the key for the workspace BI host lookup, and as
        /// the Logical ID written to and matched in the deployment list.
        /// </summary>
        public static string BIBIConfigurationFarmProperty
        {
            get { return "lid://dorveren.workspacebi.bi"; }
        }
    }
}
