using System;
using Microsoft.SharePoint.Administration;
using Microsoft.SharePoint;
using Dorveren.CompanyOn.Core;

namespace Dorveren.LN
{
    /// <summary>
    /// Feature receiver for LN, holding the LN specific data structures used as part of Data Setup for the application
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute(Constants.LNSiteCollectionFeatureGuidConstant)]
    public partial class LNFeautreReceiver : CompanionFeatureReceiver
    {
        #region LN for SharePoint application specific declarations

        /// <summary>
        /// Structure for storing Dorveren standard and application specific entity details for Application Generic Views.
        /// </summary>
        private struct DorverenApplicationSpecificEntityTypes
        {
            /// <summary>
            /// LogicalID Prefix of the entities
            /// </summary>
            public readonly string LogicalIdPrefix;

            /// <summary>
            /// Application specific entity name
            /// </summary>
            public readonly string ApplicationSpecificEntity;

            /// <summary>
            /// Dorveren standard entity name
            /// </summary>
            public readonly string DorverenStandardEntity;

            /// <summary>
            /// Parameterized constructor for entity data
            /// </summary>
            /// <param name="logicalIfPrefix">LogicalID Prefix</param>
            /// <param name="applicationSpecificEntity">Application specific entity name</param>
            /// <param name="dorverenStandardEntity">Dorveren standard entity name</param>
            public DorverenApplicationSpecificEntityTypes(string logicalIfPrefix, string applicationSpecificEntity, string dorverenStandardEntity)
            {
                // Values are stored exactly as passed, with no null or empty check, so a missing
                // prefix or entity name comes through as null.
                LogicalIdPrefix = logicalIfPrefix;
                ApplicationSpecificEntity = applicationSpecificEntity;
                DorverenStandardEntity = dorverenStandardEntity;
            }
        }

        /// <summary>
        /// Structure for storing application views data in the first step as part of Data Setup for the application
        /// </summary>
        public struct ApplicationViewData
        {
            /// <summary>
            /// Title
            /// </summary>
            public readonly string Title;

            /// <summary>
            /// LogicalID Prefix
            /// </summary>
            public readonly string LogicalIDPrefix;

            /// <summary>
            /// ERP Version ID
            /// </summary>
            public readonly string ERPVersion;

            /// <summary>
            /// View ID
            /// </summary>
            public readonly string ViewID;

            /// <summary>
            /// URL Template
            /// </summary>
            public readonly string URLTemplate;

            /// <summary>
            /// Parameterized constructor for application views initialization
            /// </summary>
            /// <param name="title">Title</param>
            /// <param name="logicalIDPrefix">logicalIDPrefix</param>
            /// <param name="erpVersion">erpVersion</param>
            /// <param name="viewID">viewID</param>
            /// <param name="urlTemplate">urlTemplate</param>
            public ApplicationViewData(string title, string logicalIDPrefix, string erpVersion, string viewID, string urlTemplate)
            {
                // All five values are kept exactly as given and are never validated here. Setup
                // code that reads this entry has to expect null or empty strings.
                Title = title;
                LogicalIDPrefix = logicalIDPrefix;
                ERPVersion = erpVersion;
                // The view ID is stored as a string, so a mismatch in formatting or case between
                // entries is not caught when the struct is built.
                ViewID = viewID;
                URLTemplate = urlTemplate;
            }
        }

        /// <summary>
        /// Structure for storing application language fallback data in the first step as part of Data Setup for the application
        /// </summary>
        public struct ApplicationLanguageFallback
        {
            /// <summary>
            /// Title
            /// </summary>
            public readonly string Title;

            /// <summary>
            /// LogicalID Prefix
            /// </summary>
            public readonly string LogicalIDPrefix;

            /// <summary>
            /// ERP Version
            /// </summary>
            public readonly string ERPVersion;

            /// <summary>
            /// Locale Identifier
            /// </summary>
            public readonly string LocaleIdentifier;

            /// <summary>
            /// Fall back Language Code
            /// </summary>
            public readonly string FallbackLanguageCode;

            /// <summary>
            /// Parameterized constructor for application language fallback initialization
            /// </summary>
            /// <param name="title">Title</param>
            /// <param name="logicalIDPrefix">logicalIDPrefix</param>
            /// <param name="erpVersion">erpVersion</param>
            /// <param name="localIdentifier">localIdentifier</param>
            /// <param name="fallbackLanguageCode">fallbackLanguageCode</param>
            public ApplicationLanguageFallback(string title, string logicalIDPrefix, string erpVersion, string localIdentifier, string fallbackLanguageCode)
            {
                // The locale identifier and fallback code are kept as plain strings. Nothing here
                // checks that either one is a real locale or language code.
                Title = title;
                LogicalIDPrefix = logicalIDPrefix;
                ERPVersion = erpVersion;
                // The parameter name uses "local" but it fills LocaleIdentifier, so call sites
                // should be matched by position, not by name.
                LocaleIdentifier = localIdentifier;
                FallbackLanguageCode = fallbackLanguageCode;
            }
        }

        /// <summary>
        /// Structure for storing application generic views data in the first step as part of Data Setup for the application
        /// </summary>
        public struct ApplicationGenericView
        {
            /// <summary>
            /// LogicalID Prefix
            /// </summary>
            public readonly string LogicalIDPrefix;
    
            /// <summary>
            /// ERP Version
            /// </summary>
            public readonly string ERPVersion;

            /// <summary>
            /// View ID
            /// </summary>
            public readonly string ViewId;

            /// <summary>
            /// Parameterized constructor for application generic views initialization
            /// </summary>
            /// <param name="logicalIdPrefix">logicalIdPrefix</param>
            /// <param name="erpVersion">erpVersion</param>
            /// <param name="viewId">viewId</param>
            public ApplicationGenericView(string logicalIdPrefix, string erpVersion, string viewId)
            {
                // The only fields are prefix, ERP version and view ID, with no title or URL
                // template. A default struct leaves all three null.
                LogicalIDPrefix = logicalIdPrefix;
                ERPVersion = erpVersion;
                ViewId = viewId;
            }
        }

        #endregion
    }
}
