namespace DraleDexEnterprise
{
    using System;
    using Dorveren.CompanyOn.Core;

    /// <summary>
    /// Represent the Constants of this application.
    /// </summary>
    public class Constants
    {
        #region PUBLIC Static Properties

        /// <summary>
        /// Gets a value equal to the feature ID of the web-scoped feature that provisions this application.
        /// </summary>
        public static Guid SocialEnterpriseWebFeatureId
        {
            get
            {
                // A new Guid is built on every read, so callers get an equal value each time
                // rather than a shared instance; the text must stay in step with the feature's
                // declared ID.
                return new Guid("37d8fce0-945a-4d0b-b785-7bbfeb2d609e");
            }
        }
        
        /// <summary>
        /// Gets the string that represents the site title.
        /// </summary>
        public static string SocialEnterpriseSiteTitle
        {
            get
            {
                // The title is looked up through the resource file on each read, so it follows the
                // current culture and is not cached here.
                return Utilities.GetLocalizedString(
                    "$Resources:Site_Title", 
                    Constants.SocialResourceFile);
            }
        }

        /// <summary>
        /// Gets the string that represents the site url.
        /// </summary>
        public static string SocialEnterpriseSiteURL
        {
            get
            {
                // Used as a relative address segment; it matches the group and claim names below,
                // though nothing here ties them together.
                return "SocialEnterprise";
            }
        }

        /// <summary>
        /// Gets the string that represents the Social Enterprise application name.
        /// </summary>
        public static string ApplicationName
        {
            get
            {
                return "Dorveren Social Enterprise";
            }
        }

        /// <summary>
        /// Gets the string that represents the name of the security group associated with this Application.
        /// </summary>
        public static string SocialEnterpriseSharePointGroupName
        {
            get
            {
                return "SocialEnterprise";
            }
        }

        /// <summary>
        /// Gets the string that represents the description of the security group associated with this Application.
        /// </summary>
        public static string SocialEnterpriseSharePointGroupDescription
        {
            get
            {
                return "SocialEnterprise SharePoint Group";
            }
        }

        /// <summary>
        /// Gets the string representing the type of the claim associated with this Application.
        /// </summary>
        public static string SocialEnterpriseClaimType
        {
            get
            {
                // The claim type and the name below are used as a pair, so both must match
                // whatever issues or checks the claim.
                return "http://schemas.dorveren.com/claims/ApplicationInstance";
            }
        }

        /// <summary>
        /// Gets the string representing the name of the claim associated with this Application.
        /// </summary>
        public static string SocialEnterpriseClaimName
        {
            get
            {
                return "SocialEnterprise";
            }
        }

        /// <summary>
        /// Gets the string representing the description of the claim associated with this Application.
        /// </summary>
        public static string SocialEnterpriseClaimNote
        {
            get
            {
                return "SocialEnterprise Claim";
            }
        }

        /// <summary>
        /// Gets a string that represents the Social Enterprise Diagnostic Category.
        /// </summary>
        public static string SocialEnterpriseDiagnosticCategoryName
        {
            get
            {
                return "Dorveren SocialEnterprise";
            }
        }

        /// <summary>
        /// Gets the user information list name.
        /// </summary>
        public static string UserInformationListName
        {
            get
            {
                return "User Information List";
            }
        }

        /// <summary>
        /// Gets the string representing the Resource File variable for this application.
        /// </summary>
        public static string SocialResourceFile
        {
            get
            {
                // The localized title above depends on this name, so renaming it also changes
                // where the site title is looked up.
                return "DraleDexEnterprise";
            }
        }

        /// <summary>
        /// Gets the string that represents the Port Shared Key used to obtain the port number.
        /// </summary>
        public static string PortSharedKey
        {
            get
            {
                // This value is a fixed literal compiled into the assembly, so anything that reads
                // it gets the same text in every deployment.
                return "dorveren10";
            }
        }

        /// <summary>
        /// Gets a string that represents the Dorveren Social Enterprise Diagnostic Area Category.
        /// </summary>
        public static string SocialEnterpriseDiagnosticAreaCategoryName
        {
            get
            {
                // Composed from the core logging area and this category with a slash between them,
                // so a change to either name changes the full path logged under.
                return Dorveren.CompanyOn.Core.Constants.DorverenCompanyOnLoggingArea + "/" + SocialEnterpriseDiagnosticCategoryName;
            }
        }

        /// <summary>
        /// Gets a string representing the BI Configuration Farm property.
        /// </summary>
        public static string SocialEnterpriseBIConfigurationFarmProperty
        {
            get
            {
                // The reporting setting is addressed by this exact text, so any change here must
                // be matched wherever that setting is stored.
                return "lid://dorveren.workspacebi.SocialEnterprise";
            }
        }
        #endregion
    }
}
