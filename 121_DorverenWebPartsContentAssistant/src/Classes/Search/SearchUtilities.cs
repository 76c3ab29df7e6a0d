using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Web;
using Dorveren.CompanyOn.Core;
using Dorveren.WebParts.ContentAssistant.Classes.Core;
using Dorveren.WebParts.ContentAssistant.Classes.Models;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Utilities;

namespace Dorveren.WebParts.ContentAssistant.Classes.Search
{
    /// <summary>
    /// Helpers for formatting, URL resolution, permissions and business-context matching. They
    /// depend on the current SharePoint context.
    /// </summary>
    public class SearchUtilities
    {
        /// <summary>
        /// Shows the file size in an user friendly format.
        /// </summary>
        /// <param name="bytes">the size of the file</param>
        /// <returns>the string representation of the file size</returns>
        public static string ToFileSize(long bytes)
        {
            // Sizes use 1024-based units in the site's locale. For example 1536 gives "1.50KB",
            // and 500 gives "500.00 Bytes" in en-US.
            double fileLength = Convert.ToDouble(bytes);

            CultureInfo cult = new CultureInfo((int)SPContext.Current.RegionalSettings.LocaleId);
            NumberFormatInfo nfi = cult.NumberFormat; 
           
            // The thresholds are checked from largest to smallest, so each value gets the biggest
            // unit it reaches.
            if (fileLength >= Math.Pow(1024, 3))
            {
                double fileLengthInGB = fileLength / Math.Pow(1024, 3);
                return fileLengthInGB.ToString("n", nfi) + @"GB";
            }
            else if (fileLength >= Math.Pow(1024, 2))
            {
                double fileLengthInMB = fileLength / Math.Pow(1024, 2);
                return fileLengthInMB.ToString("n", nfi) + @"MB";
            }
            else if (fileLength >= 1024)
            {
                return (fileLength / 1024).ToString("n", nfi) + "KB";
            }
            else
            {
                return (fileLength).ToString("n", nfi) + " Bytes";
            }
        }

        /// <summary>
        /// Converts the input DateTime object to a date time string based on the regional settings.
        /// </summary>
        /// <param name="dateTime">The date time.</param>
        /// <returns>The formatted date string</returns>
        public static string ToDateFormat(DateTime dateTime)
        {
            return ToDateTimeFormat("d", dateTime);
        }

        /// <summary>
        /// Converts the input DateTime object to a date time string based on the regional settings.
        /// </summary>
        /// <param name="dateTime">The date time.</param>
        /// <returns>The formatted date time string</returns>
        public static string ToDateTimeFormat(DateTime dateTime)
        {
            return ToDateTimeFormat("G", dateTime);
        }

        /// <summary>
        /// Given a document path and site name, this method returns the document relative URL (relative to its site) for any documents that can be opened in the
        /// document center. This is possible by parsing the short path and using the SPList.GetItemById method to retrieve the list item ID and then SPListItem.Url
        /// to retrieve the document's relative URL.
        /// </summary>
        /// <param name="listItemPath">used to derive the document's item ID (shown in the short path string, i.e. "ID=1234")</param>
        /// <param name="siteName">The site relative URL.</param>
        /// <returns>The document center relative url for the list item</returns>
        public static string GetDocumentUrl(string listItemPath, string siteName)
        {
            try
            {
                using (SPSite site = new SPSite(siteName))
                {
                    using (SPWeb web = site.OpenWeb())
                    {
                        // The library name is taken from the second-to-last segment of siteName,
                        // so siteName is expected to end with a trailing slash after the library
                        // segment.
                        string[] splitVals = siteName.Split('/');
                        string docLibRelativePath = splitVals[splitVals.Length - 2];

                        // retrieve the item ID from the short path
                        int qsInd = listItemPath.LastIndexOf('?');
                        // The ID is read from the query string of the short path, for example
                        // "...?ID=1234" gives 1234.
                        string itemIdString = listItemPath.Substring(qsInd);
                        string itemId = HttpUtility.ParseQueryString(itemIdString).Get("ID");
                        int docId = Convert.ToInt32(itemId);

                        SPList docList = web.Lists.TryGetList(docLibRelativePath);
                        SPListItem docItem = docList.GetItemById(docId);

                        // append the item relative path to the site URL
                        string docUrl = web.Url + "/" + docItem.Url;

                        return docUrl;
                    }
                }
            }
            catch (Exception ex)
            {
                // Null tells the caller to skip this hit rather than fail the search.
                ContentLogger.TraceToDeveloper("Exception occurred while getting the document URL from " + listItemPath + ". System exception - " + ex.Message);

                // It could be an exception related to bad document title folder name , due to invalid chars in the titles. Ignore this document and continue with the search.
                return null;
            }
        }

        /// <summary>
        /// Sets the user permissions for viewing/editing/deleting the library/document.
        /// </summary>
        /// <param name="contentResult">The content result.</param>
        public static bool SetUserPermissions(ContentSearchResult contentResult)
        {
            // Returns true only if the file exists and the user can view its library. Only then
            // are the display fields filled in.
            bool canView = false;

            using (SPWeb web = SPContext.Current.Site.OpenWeb(ContentConstants.ContentAssistantSiteURL))
            {
                try
                {
                    // The file is resolved through the Content Assistant web, while the
                    // permissions are checked for the current web's user.
                    SPFile spFile = web.GetFile(contentResult.Path);

                    if (spFile.Exists)
                    {
                        SPUser currentUser = SPContext.Current.Web.CurrentUser;
                        canView = (bool)spFile.DocumentLibrary.DoesUserHavePermissions(currentUser, SPBasePermissions.ViewListItems);

                        if (canView)
                        {
                            bool canEdit = (bool)spFile.DocumentLibrary.DoesUserHavePermissions(currentUser, SPBasePermissions.EditListItems);
                            bool canDelete = (bool)spFile.DocumentLibrary.DoesUserHavePermissions(currentUser, SPBasePermissions.DeleteListItems);

                            contentResult.UserCanEdit = canEdit;
                            contentResult.UserCanDelete = canDelete;
                            contentResult.Title = spFile.Name;
                            contentResult.CreatedBy = spFile.Author.Name;
                            contentResult.ModifiedDate = ToDateFormat(spFile.TimeLastModified);
                            contentResult.Size = ToFileSize(spFile.Length);
                            contentResult.FileType = Path.GetExtension(spFile.Name);
                            contentResult.CreatedDate = ToDateFormat(spFile.TimeCreated);
                            contentResult.ModifiedBy = string.IsNullOrEmpty(spFile.ModifiedBy.Name) ? string.Empty : spFile.ModifiedBy.Name;
                            contentResult.Version = spFile.MajorVersion + "." + spFile.MinorVersion;
                            contentResult.VersioningEnabled = spFile.DocumentLibrary.EnableVersioning;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any error is logged and the result counts as not viewable.
                    ContentLogger.LogToOperations(ex, "File Object is Null. " + ex.Message);
                }

            }

            return canView;
        }

        /// <summary>
        /// Determines whether the context cookie matches with the document's context.
        /// </summary>
        /// <param name="documentUrl">The document URL.</param>
        /// <param name="searchEntity">The search entity.</param>
        /// <returns>
        ///   <c>true</c> if the context cookie matches with file's context; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsJsonContextMatch(string documentUrl, ContextualEntity searchEntity)
        {
            try
            {
                bool isMatch = false;

                // Any failure, including an empty Keywords column, counts as no match rather than
                // an error.
                using (SPSite site = new SPSite(documentUrl))
                using (SPWeb web = site.OpenWeb())
                {
                    SPFile spFile = web.GetFile(documentUrl);
                    // The Keywords column holds a JSON business context, and the document matches
                    // if any one of its entities matches.
                    string contextJson = spFile.ListItemAllFields[ContentConstants.Keywords].ToString().Trim();

                    List<ContextualEntity> contextEntities = GetContextualEntitiesList(contextJson);

                    foreach (ContextualEntity docEntity in contextEntities)
                    {
                        // Needs to be in the same context
                        if (searchEntity.IsContextMatch(docEntity))
                        {
                            isMatch = true;
                            break;
                        }
                    }

                    return isMatch;
                }
            }
            catch (Exception ex)
            {
                string msg = "Error occurred while checking whether the search context matches with the document's context in the Keywords column for  '" + documentUrl + "' document. System Message - " + ex.Message;
                ContentLogger.TraceToDeveloper(ex, msg);
                return false;
            }
        }

        /// <summary>
        /// Gets the file.
        /// </summary>
        /// <param name="documentUrl">The document URL.</param>
        /// <returns>SPFile Object</returns>
        public static SPFile GetFile(string documentUrl)
        {
            // Returns null, after logging, when the URL cannot be opened.
            try
            {
                using (SPSite site = new SPSite(documentUrl))
                {
                    using (SPWeb webSite = site.OpenWeb())
                    {
                        // The site and web are disposed when the method returns, so callers should
                        // only read simple properties of the returned file.
                        SPFile theFile = webSite.GetFile(documentUrl);
                        return theFile;
                    }
                }
            }
            catch (Exception ex)
            {
                string msg = ex.Message;
                ContentLogger.LogToOperations(ex, msg);
                return null;
            }
        }

        /// <summary>
        /// Deserializes the specified keywords json.
        /// </summary>
        /// <param name="keywordsJson">The keywords json.</param>
        /// <returns>List of Contextual Entity</returns>
        public static List<ContextualEntity> GetContextualEntitiesList(string keywordsJson)
        {
            // Throws if any level of the keywords JSON is missing. A missing entity list gives an
            // empty list instead.
            ContentAssistantKeywordsData contentAssistantKeywords = Deserialize<ContentAssistantKeywordsData>(keywordsJson);
            IEnumerable<ContextualEntity> entities = contentAssistantKeywords.contentAssistantKeywords.businessContext.data.entities;
            List<ContextualEntity> ents = new List<ContextualEntity>();

            if (entities != null)
            {
                IEnumerator<ContextualEntity> contextIter = entities.GetEnumerator();
                while (contextIter.MoveNext())
                {
                    ContextualEntity entity = contextIter.Current;
                    ents.Add(entity);
                }
            }

            return ents;
        }

        /// <summary>
        /// Deserializes the specified JSON.
        /// </summary>
        /// <typeparam name="T">Type Name</typeparam>
        /// <param name="json">json string</param>
        /// <exception cref="Dorveren.CompanyOn.Core.CompanyOnException"></exception>
        public static T Deserialize<T>(string json)
        {
            try
            {
                // The string is encoded as UTF-16, which DataContractJsonSerializer can detect
                // from the bytes it reads.
                using (MemoryStream stream = new MemoryStream(Encoding.Unicode.GetBytes(json)))
                {
                    T o = Activator.CreateInstance<T>();
                    System.Runtime.Serialization.Json.DataContractJsonSerializer serializer = new System.Runtime.Serialization.Json.DataContractJsonSerializer(o.GetType());
                    o = (T)serializer.ReadObject(stream);

                    return o;
                }
            }
            catch (Exception ex)
            {
                // The log keeps the raw JSON, while the exception that is thrown carries only a
                // localized message.
                string msg = "Error occurred while deserializing the JSON string: '" + json + "'.";
                ContentLogger.LogToOperations(ex, msg);

                string resouceMessage = ContentUtilities.GetLocalizedStringWithDefault(@"$Resources:WebParts_ContentAssistant_Deserialize_Json_String_Error", "Dorveren.ContentAssistant", "Error occurred while deserializing the JSON string.");
                throw new CompanyOnException(resouceMessage, ex, @"$Resources:WebParts_ContentAssistant_Deserialize_Json_String_Error");
            }
        }

        /// <summary>
        /// Determines whether [is release build]. This implemetation differes from the management services.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if [is release build]; otherwise, <c>false</c>.
        /// </returns>
        /// <remarks>
        /// IsReleaseBuild method is always set to true.
        /// </remarks>
        public static bool IsReleaseBuild()
        {
            // Always returns true, so the crawl checks in the proxy lookup always run.
            bool isRelease = false;

            isRelease = true;

            return isRelease;
        }

        /// <summary>
        /// Converts the input DateTime object to a date time string based on the regional settings.
        /// </summary>
        /// <param name="format">The format.</param>
        /// <param name="dateTime">The date time.</param>
        /// <returns>The formatted date time string</returns>
        private static string ToDateTimeFormat(string format, DateTime dateTime)
        {
            string dateString = string.Empty;

            CultureInfo cult = new CultureInfo((int)SPContext.Current.RegionalSettings.LocaleId);
            DateTimeFormatInfo dtfmt = cult.DateTimeFormat; 
            // The value is converted to server local time and then formatted with the site
            // locale's patterns.
            dateString = dateTime.ToLocalTime().ToString(format, dtfmt);

            return dateString;
        }
    }
}
