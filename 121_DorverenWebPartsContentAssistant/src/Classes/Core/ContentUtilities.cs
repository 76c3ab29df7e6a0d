using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Dorveren.CompanyOn.Core;
using Dorveren.WebParts.ContentAssistant.Classes.Core;
using Dorveren.WebParts.ContentAssistant.Classes.Models;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Utilities;
using Constants = Dorveren.CompanyOn.Core.Constants;

namespace Dorveren.WebParts.ContentAssistant.Classes.Core
{
    /// <summary>
    /// Utilities specific to content management functionality
    /// </summary>
    public class ContentUtilities
    {
        /// <summary>
        /// Gets the content assistant site url
        /// </summary>
        /// <returns></returns>
        public static string GetContentAssistantSiteURL()
        {
            Uri winSiteUri = new Uri(SPContext.Current.Site.Url);
            return string.Format("{0}/{1}", winSiteUri.AbsoluteUri.TrimEnd('/'), ContentConstants.ContentAssistantSiteURL);
        }

        /// <summary>
        /// Retrieve the profiles and return a list of ProfilesListInformation class
        /// </summary>
        /// <param name="profileId">Profile Id</param>
        /// <returns>List of ProfilesListInformation </returns>
        public static List<ProfilesListInformation> GetProfilesListEntries(string profileId)
        {
            string profilesListName = ContentConstants.DorverenContentAssistantProfileList;
            var rootWeb = SPContext.Current.Site.RootWeb;
            List<ProfilesListInformation> listProfilesListInformation= new List<ProfilesListInformation>();

            SPQuery spListItemQuery = new SPQuery();
            // Only rows whose Profile Id equals the given id and whose Active flag is 1 are
            // returned. The id is XML-escaped so characters like '<' or '&' cannot break the CAML
            // query.
            spListItemQuery.Query = "<OrderBy><FieldRef Name='Profile_x0020_Id' /></OrderBy>"
                           + "<Where><And><Eq><FieldRef Name='Profile_x0020_Id'/><Value Type='Text'>" + System.Security.SecurityElement.Escape(profileId) + "</Value></Eq><Eq><FieldRef Name='Active' /><Value Type='Integer'>1</Value></Eq></And></Where>";

            // TryGetList returns null instead of throwing when the list is missing, so that case
            // is turned into a CompanyOnException here.
            SPList list = rootWeb.Lists.TryGetList(profilesListName);
            SPListItemCollection items = null;

            if (list == null)
            {
                throw new CompanyOnException("Unable to open the " + profilesListName + " list", Constants.ListNotFoundMessageKey, new object[] { profilesListName });
            }
            items = list.GetItems(spListItemQuery);

            if (items == null)
            {
                throw new CompanyOnException("Unable to open items from " + profilesListName + " list", Constants.ListNotFoundMessageKey, new object[] { profilesListName });
            }

            // Each matching row becomes one entry. With no matching rows the result is an empty
            // list, never null.
            foreach (SPListItem item in items)
            {
                ProfilesListInformation profileEntryInformation = new ProfilesListInformation();
                profileEntryInformation.Profile_x0020_Id = GetValueFromListItem(item, "Profile_x0020_Id");
                profileEntryInformation.Accounting_x0020_Entity = GetValueFromListItem(item, "Accounting_x0020_Entity");
                profileEntryInformation.Location = GetValueFromListItem(item, "Location");
                // Entity type is a lookup column, so its raw value has to be parsed rather than
                // read as plain text.
                profileEntryInformation.Dorveren_x0020_Entity_x0020_Type = GetLookupValueFromListItem(item, "Dorveren_x0020_Entity_x0020_Type");
                profileEntryInformation.Document_x0020_Library = GetValueFromListItem(item, "Document_x0020_Library");
                listProfilesListInformation.Add(profileEntryInformation);
            }
            return listProfilesListInformation;
            
        }

        /// <summary>
        /// Check whether given document library is available in the Dorveren Content Assistant site.
        /// </summary>
        /// <param name="documentLibrary">Name of the document library</param>
        /// <returns>True, if available. Otherwise, returns false</returns>
        public static bool IsDocumentLibraryExists(string documentLibrary)
        {
            bool docLibraryExists;

            try
            {
                docLibraryExists = false;
                // Runs against an elevated root web so the check also works for users who cannot
                // see the library. Titles are compared case-insensitively, and only document
                // libraries count.
                using (SPWeb rootWeb = GetElevatedRootWeb())
                using (SPSite site = rootWeb.Site)
                using (SPWeb web = site.OpenWeb(ContentConstants.ContentAssistantSiteURL))
                {
                    foreach (SPList list in web.Lists)
                    {
                        if (list.BaseTemplate == SPListTemplateType.DocumentLibrary)
                        {
                            if (documentLibrary.Equals(list.Title, StringComparison.OrdinalIgnoreCase))
                            {
                                docLibraryExists = true;
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure is logged and reported as false, so callers cannot tell "missing"
                // from "check failed".
                string message = "Error occurred while determining whether the document library '" + documentLibrary + "' exists in the Dorveren Content Assistant site.";
                ContentLogger.LogToOperations(e, message);
                docLibraryExists = false;
            }

            return docLibraryExists;
        }

        /// <summary>
        /// Get all the available document libraries in the Dorveren Content Assistant site.
        /// </summary>
        /// <returns>Returns set of available document libraries in the CAAS site</returns>
        public static HashSet<string> GetUserUploadDocumentLibraries()
        {
            HashSet<string> docLibraries;

            try
            {
                docLibraries = new HashSet<string>();
                // Unlike IsDocumentLibraryExists, this opens the subsite as the current user, so
                // only libraries that user can see are listed.
                using (SPWeb web = SPContext.Current.Site.OpenWeb(ContentConstants.ContentAssistantSiteURL))
                {
                    foreach (SPList list in web.Lists)
                    {
                        if (list.BaseTemplate == SPListTemplateType.DocumentLibrary)
                        {
                            // HashSet uses the default case-sensitive comparer, so titles
                            // differing only in case stay distinct.
                            docLibraries.Add(list.Title);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                string message = "Error occurred while getting the upload document libraries from Dorveren Content Assistant site.";
                ContentLogger.LogToOperations(e, message);
                // Returns null on failure and an empty set when no libraries exist, so callers
                // must handle both.
                docLibraries = null;
            }

            return docLibraries;
        }

        /// <summary>
        /// Returns root web with elevated privileges.
        /// </summary>
        /// <returns>Returns root web.</returns>
        static SPWeb GetElevatedRootWeb()
        {
            SPSecurity.CodeToRunElevated elevatedSecurity = null;
            string rootSiteUrl = SPContext.Current.Site.RootWeb.Url;
            SPWeb spWeb = null;

            // Site administrators open the root web directly. All other users open it inside
            // RunWithElevatedPrivileges. The SPSite must be created inside the delegate for the
            // elevation to apply.
            if (SPContext.Current.Web.CurrentUser.IsSiteAdmin)
            {
                spWeb = new SPSite(rootSiteUrl).OpenWeb();
            }
            else
            {
                if (elevatedSecurity == null)
                {
                    elevatedSecurity = delegate
                    {
                        spWeb = new SPSite(rootSiteUrl).OpenWeb();
                    };
                }

                SPSecurity.RunWithElevatedPrivileges(elevatedSecurity);
            }

            // The web is returned open; the caller disposes it, as IsDocumentLibraryExists does
            // with its using block.
            return spWeb;
        }

        /// <summary>
        /// Get value from list item
        /// </summary>
        /// <param name="item"></param>
        /// <param name="fieldName"></param>
        /// <returns></returns>
        public static string GetValueFromListItem(SPListItem item, string fieldName)
        {
            string propertyValue = string.Empty;
            var retrievedValue = item[fieldName];

            if (retrievedValue != null)
            {
                // Values are trimmed. A missing (null) field gives an empty string rather than
                // null.
                propertyValue = retrievedValue.ToString().Trim();
            }
            else
            {
                propertyValue = string.Empty;
            }

            return propertyValue;
        }

        /// <summary>
        /// Get value from the choice type list item
        /// </summary>
        /// <param name="item"></param>
        /// <param name="fieldName"></param>
        /// <returns></returns>
        public static string GetLookupValueFromListItem(SPListItem item, string fieldName)
        {
            string propertyValue = string.Empty;
            var retrievedValue = item[fieldName];

            if (retrievedValue != null)
            {
                // Lookup values are stored as "id;#text". For example, "12;#Customer" yields
                // "Customer".
                propertyValue = new SPFieldLookupValue(retrievedValue.ToString().Trim()).LookupValue;
            }
            else
            {
                propertyValue = string.Empty;
            }

            return propertyValue;
        }

        /// <summary>
        /// Gets a localized string for the specified resource key.
        /// </summary>
        /// <param name="resourceKey">Resource key to retrieve a localized value for.</param>
        /// <param name="resourceFile">Resource file where the key is defined.</param>
        /// <param name="defaultValue">Default Value for Language Translation.</param>
        /// <param name="args"> Contains Parameters for Localized Values if Required</param>
        /// <returns>Returns a localized string for the specified resource key if it is found in the local resource file or the resource key is prefixed with 
        /// '$Resources:' and pointing to a global resource file; otherwise, it returns the input string.</returns>
        public static string GetLocalizedStringWithDefault(string resourceKey, string resourceFile, string defaultValue, params object[] args)
        {
            return CompanyOn.Core.Utilities.GetLocalizedStringWithDefault(resourceKey, resourceFile, defaultValue, args);
        }

        /// <summary>
        /// Formats the quote text.
        /// </summary>
        /// <param name="text">The string.</param>
        /// <returns>Returns formated quote text</returns>
        public static string FormatQuoteText(string text)
        {
            // Escapes double quotes for embedding inside a JSON string literal. For example, a"b
            // becomes a\"b. Null or empty input gives an empty string.
            if (!string.IsNullOrEmpty(text))
            {
                string replaceText = "\"";
                return text.Replace(replaceText, "\\" + replaceText);
            }
            return string.Empty;
        }
    }
}
