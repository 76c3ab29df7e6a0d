using System;
using Microsoft.SharePoint;

namespace Dorveren.LN
{
    /// <summary>
    /// This class should hold any constants (eg claimtype for application)
    /// </summary>
    public class Constants
    {
        /// <summary>
        /// Id of the LN site collection feature, whose receiver is LNFeautreReceiver.
        /// </summary>
        public const string LNSiteCollectionFeatureGuidConstant = "21d443e9-5a26-4a8a-ba51-63d13f6bf37d";

        /// <summary>
        /// Id of the LN web feature, whose receiver is LNWebFeatureReceiver.
        /// </summary>
        public const string LNWebFeatureGuidConstant = "1fe6da59-5a72-448b-959e-90be6b39bb37";

        /// <summary>
        /// Feature ID for the WebFeature that adds the LN Driver to the LN site
        /// </summary>
        public static Guid LNWebFeatureId
        {
            get
            {
                // A new Guid is parsed on every read; Guid equality compares values, so separate
                // reads still compare equal.
                return new Guid(LNWebFeatureGuidConstant);
            }
        }


        /// <summary>
        /// The title for the LN site.
        /// </summary>
        public static string LNSiteTitle
        {
            get
            {
                // The title is looked up from the "Dorveren.LN" resources on every read rather than
                // stored once.
                return Dorveren.CompanyOn.Core.Utilities.GetLocalizedString("$Resources:Site_Title", "Dorveren.LN");
            }
        }

        /// <summary>
        /// The relative url for the LN web.
        /// </summary>
        public static String LNSiteURL
        {
            get
            {
                // Relative address, given without a leading slash.
                return "ln";
            }
        }

        /// <summary>
        /// ApplicationName 
        /// </summary>
        public static String ApplicationName
        {
            get
            {
                return "LN";
            }
        }

        /// <summary>
        /// SharePoint Group Name for LN users (used to determine whether users are configured in LN)
        /// </summary>
        public static String LNSharePointGroupName
        {
            get
            {
                // Same text as ApplicationName and LNClaimName, but kept as a separate property,
                // so changing one leaves the others unchanged.
                return "LN";
            }
        }

        /// <summary>
        /// SharePoint Group Description for LN users
        /// </summary>
        public static String LNSharePointGroupDescription
        {
            get
            {
                return "LN SharePoint Group";
            }
        }

        /// <summary>
        /// Name of the ClaimType used by LN to exercise ApplicationInstances
        /// </summary>
        public static String LNClaimType
        {
            get
            {
                // Claim type URI, used as an identifier string.
                return "http://schemas.dorveren.com/claims/ApplicationInstance";
            }
        }
        /// <summary>
        /// Name of the claim used by LN to exercise ApplicationInstances
        /// </summary>
        public static String LNClaimName
        {
            get
            {
                return "LN";
            }
        }

        /// <summary>
        /// Note of the ClaimType used by LN to exercise ApplicationInstances
        /// </summary>
        public static String LNClaimNote
        {
            get
            {
                return "LN Claim";
            }
        }


        /// <summary>
        /// Dorveren.LN Diagnostic category for general logging
        /// </summary>
        public static string LNDiagnosticCategoryName
        {
            get
            {
                return "Dorveren LN";
            }
        }

        /// <summary>
        /// Dorveren.CompanyOn.Core + "/" + Dorveren.LN Diagnostic Area category for general logging
        /// </summary>
        public static string LNDiagnosticAreaCategoryName
        {
            get
            {
                // Built on every read from the core logging area, a slash and
                // LNDiagnosticCategoryName, so renaming that category also renames this area path.
                return Dorveren.CompanyOn.Core.Constants.DorverenCompanyOnLoggingArea + "/" + LNDiagnosticCategoryName;
            }
        }

        /// <summary>
        /// Dorveren.LN.BI label on Web Settings to store Configuration File location
        /// </summary>
        public static string LNBIConfigurationFarmProperty
        {
            get
            {
                // This is the key under which the configuration file location is stored, not the
                // location itself.
                return "lid://dorveren.workspacebi.ln";
            }
        }
    }
}
