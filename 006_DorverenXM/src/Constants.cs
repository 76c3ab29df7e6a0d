/*
 * Holds fixed values shared by the XM feature code: a feature Guid, site title, URL and navigation
 * strings, SharePoint group and claim settings, logging category names, logging event ids and a
 * property key for the BI configuration. Every member is a static getter, so each read builds its
 * value anew. All but two return literals: the site title comes from the localization helper, and
 * the diagnostic area path is assembled from two other names.
 */
using System;

using Dorveren.CompanyOn.Core;

namespace Dorveren.XM
{
    public class Constants
    {
        /// <summary>
        /// Parses a fixed literal on every read; reads compare equal because Guid compares by
        /// value.
        /// </summary>
        public static Guid XMWebFeatureId 
        { 
            get 
            { 
                return new Guid("fdd48bcc-b3c0-4da9-86d5-b7f1502c870c"); 
            } 
        }

        public static string XMSiteTitle
        {
            get
            {
                // Read through the localization helper from a resource key and resource file name
                // rather than returned as a literal, unlike the other string members here.
                return Dorveren.CompanyOn.Core.Utilities.GetLocalizedString("$Resources:Site_Title", "Dorveren.XM");
            }
        }

        public static string XMSiteURL
        {
            get
            {
                return "xm";
            }
        }

        public static string XMNavigationTitle
        {
            get
            {
                return "Expense";
            }
        }

        public static string ApplicationName
        {
            get
            {
                return "Expense Management";
            }
        }

        public static string XMSharePointGroupName
        {
            get
            {
                return "XM";
            }
        }

        public static string XMSharePointGroupDescription
        {
            get
            {
                return "Expense Management SharePoint Group";
            }
        }

        public static string XMClaimType
        {
            get
            {
                return "http://schemas.dorveren.com/claims/ApplicationInstance";
            }
        }

        public static string XMClaimName
        {
            get
            {
                return "XM";
            }
        }

        public static string XMClaimNote
        {
            get
            {
                return "Expense Management Claim";
            }
        }

        public static string XMDiagnosticCategoryName
        {
            get
            {
                return "Dorveren Expense Management";
            }
        }

        /// <summary>
        /// Joins the shared logging area and the XM category with a slash; the feature receiver
        /// passes this path to each of its trace and log calls.
        /// </summary>
        public static string XMDiagnosticAreaCategoryName
        {
            get
            {
                return Dorveren.CompanyOn.Core.Constants.DorverenCompanyOnLoggingArea + "/" + Constants.XMDiagnosticCategoryName;
            }
        }

        /// <summary>
        /// Two event ids, 0 and 1, one for each feature receiver scope named by its member.
        /// </summary>
        public enum XMLoggingEvents
        {
            XMSiteCollectionFeatureReceiverIssue = 0,
            XMWebFeatureReceiverIssue = 1,
        }

        // Logical Id for Workspace BI Cloud instance from farm properties / web app properties
        public static string XMBIConfigurationFarmProperty
        {
            get
            {
                // The same string serves as the property key read at activation and as the Logical
                // ID stored in the deployment list row, so changing it changes both.
                return "lid://dorveren.workspacebi.xm";
            }
        }
    }
}
