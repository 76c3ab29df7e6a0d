using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Web.Script.Serialization;
using Dorveren.CompanyOn.Core;
using Dorveren.WebParts.ContentAssistant.Classes.Core;
using Dorveren.WebParts.ContentAssistant.Classes.Models;
using Microsoft.Office.Server.Search.Administration;
using Microsoft.Office.Server.Search.Query;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;

namespace Dorveren.WebParts.ContentAssistant.Classes.Search
{
    /// <summary>
    /// Entry point for keyword and business-context searches; each public query method returns its
    /// results already serialized as JSON.
    /// </summary>
    public class ContentSearchManager
    {
        /// <summary>
        /// One serializer is shared by every call to this static class.
        /// </summary>
        private static JavaScriptSerializer serializer = new JavaScriptSerializer();

        /// <summary>
        /// This method uses the Enterprise Search Server for querying the keywords. Executes the keyword query and gets the documents whose Path
        /// is equal to the queryText. Also, gets the documents from the context cookie cache.
        /// </summary>
        /// <param name="queryText">The searchtext which will be queried.</param>
        /// <param name="numberOfSearchResults">specify the number of search results</param>
        /// <param name="documentsCache">The documents cache.</param>
        /// <returns>List containing the search results.</returns>
        /// <exception cref="System.Exception"></exception>
        public static string ExecuteKeyWordQuery(string queryText, int numberOfSearchResults, HashSet<string> documentsCache)
        {
            List<ContentSearchResult> searchResultsList;

            try
            {
                // Keyword hits come first here; cached documents are then added on top of them.
                searchResultsList = ExecuteKeyWordQuerySearch(queryText, numberOfSearchResults);

                // Get the documents from context cache
                if (documentsCache != null)
                {
                    foreach (string documentUrl in documentsCache)
                    {
                        // Cached documents go to the front of the list and duplicates are skipped,
                        // so the trim that follows drops keyword hits before it drops cached
                        // documents.
                        AddDocumentToSearchResults(searchResultsList, documentUrl);
                    }
                }

                // The trim runs after the cache merge, so the total never goes above the row
                // limit. With a limit of 10, 8 hits and 4 new cached documents, 12
                // entries become 10.
                TrimExtraResults(searchResultsList, numberOfSearchResults);
            }
            catch (System.IO.FileNotFoundException ex)
            {
                string msg = "Error occurred while searching for the keywords. The search server express has not been installed. Please contact your system administrator.";
                string resourceString = Dorveren.CompanyOn.Core.Utilities.GetLocalizedStringWithDefault(@"$Resources:WebParts_ContentAssistant_SearchError_SearchServerNotInstalled", "Dorveren.ContentAssistant", msg);
                ContentLogger.LogToOperations(ex, resourceString);
                // A missing search assembly is turned into a localized message, logged, and
                // rethrown with the original exception kept as the inner exception.
                throw new Exception(resourceString, ex);
            }

            return serializer.Serialize(searchResultsList);
        }

        /// <summary>
        /// Executes the dorveren business context query.
        /// </summary>
        /// <param name="dorverenBusinessContextJson">The dorveren business context json.</param>
        /// <param name="numberOfSearchResults">specify the number of search results</param>
        /// <param name="keywordDocumentCol">The keyword document col.</param>
        /// <returns>Returns the context searched documents</returns>
        public static string ExecuteDorverenBusinessContextQuery(string dorverenBusinessContextJson, int numberOfSearchResults, NameValueCollection keywordDocumentCol)
        {
            try
            {
                // A context JSON that cannot be parsed makes Deserialize throw CompanyOnException,
                // which this method does not catch, so it goes straight to the caller.
                ContextualEntityData contextEntityData = SearchUtilities.Deserialize<ContextualEntityData>(dorverenBusinessContextJson);

                // Initialize the search result collection
                List<ContextSearchResult> searchResult = new List<ContextSearchResult>();

                // If entity list is null, return the empty search result
                if (contextEntityData.data.entities == null)
                {
                    // An empty entity list still serializes as an empty JSON array, never as null.
                    return serializer.Serialize(searchResult);
                }

                // Create the search results for all the entities
                IEnumerator<ContextualEntity> enumerator = contextEntityData.data.entities.GetEnumerator();

                // Increase the search result by 20%, because we are filtering out matching results, and the final count needs to be equal to SPContext.Current.Web.AllProperties["Dorveren_WebParts_ContentAssistant_Total_Search_Results"] 
                int extraExecutionCount = Convert.ToInt32(Math.Round(((double)numberOfSearchResults * (1.2))));

                // Each entity with search text gets its own result entry. Entities whose search
                // text is empty are skipped entirely.
                while (enumerator.MoveNext())
                {
                    ContextualEntity entity = enumerator.Current;

                    // Get the all the entity context search text
                    string searchText = entity.GetContextualSearchText();
                    // The cookie keywords are formatted the same way as the keys of
                    // keywordDocumentCol, so the lookup below can match them.
                    string cookieKeywordText = entity.GetCookieKeywords();
                    cookieKeywordText = ContentUtilities.FormatQuoteText(cookieKeywordText);
                    if (!string.IsNullOrEmpty(searchText))
                    {
                        // Add the entity information to search result
                        var entityResult = new ContextSearchResult();
                        entityResult.entityType = entity.entityType;
                        entityResult.translatedEntityType = entity.translatedEntityType;
                        entityResult.entityIDs = entity.GetCommaSeparatedEntityIDs();
                        entityResult.entityName = string.IsNullOrEmpty(entity.name) ? string.Empty : entity.name;

                        // Get the search document list
                        var entityResultDocs = new List<ContentSearchResult>();

                        // Get the list of documents for the current entity, using the Search Server Express.
                        List<ContentSearchResult> searchResultList = ExecuteKeyWordQuerySearch(searchText, extraExecutionCount);
                        // Only hits whose Keywords column holds a matching business context are
                        // kept. This filter is why the query asked for 20% more rows; for example
                        // 10 requested gives a row limit of 12.
                        foreach (var result in searchResultList)
                        {
                            if (SearchUtilities.IsJsonContextMatch(result.Path, entity))
                            {
                                entityResultDocs.Add(result);
                            }
                        }

                        // Keyword-tagged documents are taken from a comma-separated list stored
                        // under the formatted cookie keyword text.
                        if (keywordDocumentCol != null && keywordDocumentCol[cookieKeywordText] != null)
                        {
                            string[] documentUrls = keywordDocumentCol[cookieKeywordText].Split(',');
                            foreach (var documentUrl in documentUrls)
                            {
                                // Check for document's context match before adding to the entity search result document collection
                                if (SearchUtilities.IsJsonContextMatch(documentUrl, entity))
                                {
                                    // Documents added from the cookie go to the front of the list
                                    // and are not added twice, so after the trim they come before
                                    // plain search hits.
                                    AddDocumentToSearchResults(entityResultDocs, documentUrl);
                                }
                            }
                        }

                        // Trim the extra search results to increase the performance, extra results are added due to filtering of any search results.
                        TrimExtraResults(entityResultDocs, numberOfSearchResults);

                        // Set the search result
                        entityResult.documentsList = entityResultDocs;

                        // Add the entity search result to list
                        searchResult.Add(entityResult);
                    }
                }

                // Serialize the search results
                return serializer.Serialize(searchResult);
            }
            catch (System.IO.FileNotFoundException ex)
            {
                string msg = "Error occurred while searching for the keywords. The search server express has not been installed. Please contact your system administrator.";
                string resourceString = Dorveren.CompanyOn.Core.Utilities.GetLocalizedStringWithDefault(@"$Resources:WebParts_ContentAssistant_SearchError_SearchServerNotInstalled", "Dorveren.ContentAssistant", msg);
                ContentLogger.LogToOperations(ex, resourceString);
                throw new Exception(resourceString, ex);
            }
        }

        /// <summary>
        /// Executes the key word query search.
        /// </summary>
        /// <param name="queryText">The query text.</param>
        /// <param name="numberOfSearchResults">The number of search results.</param>
        /// <returns>List with content search results</returns>
        /// <exception cref="System.Exception"></exception>
        public static List<ContentSearchResult> ExecuteKeyWordQuerySearch(string queryText, int numberOfSearchResults)
        {
            // Execute the keyword search query and store the results in the form of json string
            if (string.IsNullOrEmpty(queryText.Trim()))
            {   // make sure we never query with an empty query
                // A blank or whitespace-only query returns an empty list without contacting
                // search. A null queryText throws here, before the try block.
                return new List<ContentSearchResult>();
            }

            try
            {
                SearchServiceApplicationProxy searchProxy = GetSearchServiceApplicationProxy();

                // The requested properties are read by position below: 0 Path, 1 IsDocument, 2
                // SiteName, 3 HitHighlightedSummary. Their order must match the Add calls.
                using (var keywordQuery = new KeywordQuery(searchProxy))
                {
                    keywordQuery.SelectProperties.Add(ContentConstants.Path);
                    keywordQuery.SelectProperties.Add(ContentConstants.IsDocument);
                    keywordQuery.SelectProperties.Add(ContentConstants.SiteName);
                    keywordQuery.SelectProperties.Add(ContentConstants.HitHighlightedSummary);
                    keywordQuery.QueryText = queryText.Trim() + ContentConstants.ListItemQueryText;
                    // A zero count falls back to the default row limit, so zero never means "no
                    // rows".
                    keywordQuery.RowLimit = (numberOfSearchResults == 0) ? ContentConstants.DefaultSearchResults : numberOfSearchResults;
                    // Duplicate trimming is turned off, so near-identical documents each come back
                    // as separate hits.
                    keywordQuery.TrimDuplicates = false;
                    keywordQuery.ResultTypes = ResultType.RelevantResults;

                    // The following code executes the query against a search service application from the local farm.
                    ResultTableCollection results = keywordQuery.Execute();
                    var docs = new List<ContentSearchResult>();
                    if (results.Exists(ResultType.RelevantResults))
                    {
                        ResultTable resultTable = results[ResultType.RelevantResults];
                        while (resultTable.Read())
                        {
                            var searchResult = new ContentSearchResult();
                            searchResult.Path = resultTable.GetString(0);

                            // A hit that is not a document gives only a short list-item path. It
                            // is resolved to the file URL, and it is dropped if that cannot be
                            // done.
                            if (!resultTable.GetBoolean(1))
                            {
                                string siteName = resultTable.GetString(2);
                                searchResult.Path = SearchUtilities.GetDocumentUrl(searchResult.Path, siteName);

                                if (string.IsNullOrEmpty(searchResult.Path))
                                {
                                    continue;
                                }
                            }

                            // check for user permissions
                            bool canView = SearchUtilities.SetUserPermissions(searchResult);
                            // Hits the user cannot view, or whose file no longer exists, are left
                            // out, so a result may hold fewer rows than RowLimit.
                            if (canView)
                            {
                                // get and clean up the contents of the file
                                SPFile spFile = SearchUtilities.GetFile(searchResult.Path);
                                if (spFile != null && spFile.Exists)
                                {
                                    searchResult.HighlightedSummary = resultTable.GetString(3);
                                    docs.Add(searchResult);
                                }
                            }
                        }
                    }

                    return docs;
                }
            }
            catch (Microsoft.Office.Server.Search.Query.SearchServiceNotFoundException ex)
            {
                // A search service that is not configured gets its own message. The general catch
                // below must stay after this one.
                string msg = "Error occurred while searching for the keywords. The search server service has not been configured. Please contact your system administrator. ";
                string resourceString = Dorveren.CompanyOn.Core.Utilities.GetLocalizedStringWithDefault(@"$Resources:WebParts_ContentAssistant_SearchError_SearchServiceNotConfigured", "Dorveren.ContentAssistant", msg);
                ContentLogger.LogToOperations(ex, resourceString);
                throw new Exception(resourceString, ex);
            }
            catch (Exception ex)
            {
                // Query syntax is stripped from the text so the message shows only the words the
                // user typed.
                queryText = queryText.Replace(ContentConstants.Keywords + ":", string.Empty).Replace(ContentConstants.AndCondition, " ");
                string msg = "Error occurred while searching for the keyword '" + queryText + "'.";
                string resourceString = Dorveren.CompanyOn.Core.Utilities.GetLocalizedStringWithDefault(@"$Resources:WebParts_ContentAssistant_Keyword_Search_Error", "Dorveren.ContentAssistant", msg, queryText, ex.Message);
                ContentLogger.LogToOperations(ex, resourceString);
                throw new Exception(resourceString, ex);
            }
        }

        /// <summary>
        /// Gets the search service application proxy.
        /// </summary>
        /// <returns>Search service application application proxy</returns>
        /// <exception cref="System.Exception"></exception>
        private static SearchServiceApplicationProxy GetSearchServiceApplicationProxy()
        {
            try
            {
                // All of the checks below run against the search application behind this site's
                // service context.
                var searchProxy = (SearchServiceApplicationProxy)SearchServiceApplicationProxy.GetProxy(Microsoft.SharePoint.SPServiceContext.GetContext(SPContext.Current.Site));

                // Verify configuration and crawl status
                if (SearchUtilities.IsReleaseBuild())
                {
                    SearchServiceApplicationInfo appInfo = searchProxy.GetSearchServiceApplicationInfo();
                    Guid serviceAppId = appInfo.SearchServiceApplicationId;
                    var searchServiceApp = SearchService.Service.SearchApplications.GetValue<SearchServiceApplication>(serviceAppId);
                    var adminInfoSetting = new Content(searchServiceApp);
                    string ctSourceName = GetContentSourceName();
                    // The content source name is looked up from a web application property, with a
                    // fallback to a default name.
                    ContentSource crawlContent = adminInfoSetting.ContentSources[ctSourceName];

                    // Check for crawler schedule
                    if (crawlContent.FullCrawlSchedule == null || crawlContent.IncrementalCrawlSchedule == null)
                    {
                        string msg = "The content crawler is not running - At least 1 full content crawler and 1 incremental crawler schedule is required.";
                        string resourceStr = Dorveren.CompanyOn.Core.Utilities.GetLocalizedStringWithDefault(@"$Resources:WebParts_ContentAssistant_SearchError_CrawlerNotScheduled", "Dorveren.ContentAssistant", msg);
                        throw new Exception(resourceStr);
                    }

                    // Check to ensure that the crawl content had roots configured
                    StartAddressCollection contentRoots = crawlContent.StartAddresses;
                    List<Uri> contentRootsAbsolutePaths = new List<Uri>();
                    if (contentRoots.Count == 0)
                    {
                        string msg = "The content crawler is not configured.";
                        string resourceStr = Dorveren.CompanyOn.Core.Utilities.GetLocalizedStringWithDefault(@"$Resources:WebParts_ContentAssistant_SearchError_CrawlerNotConfigured", "Dorveren.ContentAssistant", msg);
                        throw new Exception(resourceStr);
                    }

                    foreach (Uri uri in contentRoots)
                    {
                        contentRootsAbsolutePaths.Add(uri);
                    }

                    // Check if the site is covered by crawl roots
                    SPAlternateUrlCollection alternates = SPContext.Current.Site.WebApplication.AlternateUrls;
                    bool itemFound = false;
                    // The site counts as covered when a crawl start address begins with one of the
                    // web application's alternate URLs, compared without regard to case, and both
                    // use the default port or both do not.
                    foreach (SPAlternateUrl alt in alternates)
                    {
                        Uri uri = alt.Uri;
                        string uriStr = uri.AbsoluteUri;
                        foreach (Uri uri2 in contentRootsAbsolutePaths)
                        {
                            if (uri2.AbsoluteUri.StartsWith(uriStr, StringComparison.OrdinalIgnoreCase))
                            {
                                bool isPortEqual = uri2.IsDefaultPort == uri.IsDefaultPort;
                                if (isPortEqual)
                                {
                                    itemFound = true;
                                    break;
                                }
                            }
                        }

                        if (itemFound)
                        {
                            break;
                        }
                    }

                    if (!itemFound)
                    {
                        string msg = "The content crawler is not configured to crawl the current site collection.";
                        string resourceStr = Dorveren.CompanyOn.Core.Utilities.GetLocalizedStringWithDefault(@"$Resources:WebParts_ContentAssistant_SearchError_NoCrawlerForCurrentSite", "Dorveren.ContentAssistant", msg);
                        throw new Exception(resourceStr);
                    }

                    // Check for high level error count
                    int errorCount = crawlContent.LevelHighErrorCount;
                    // Any top-level crawl error stops the search, even when some results could
                    // still be returned.
                    if (errorCount > 0)
                    {
                        string msg = "The content crawler is encountering " + errorCount + " top level error(s).";
                        string resourceStr = Dorveren.CompanyOn.Core.Utilities.GetLocalizedStringWithDefault(@"$Resources:WebParts_ContentAssistant_SearchError_CrawlerTopLeverError", "Dorveren.ContentAssistant", msg, errorCount);
                        throw new Exception(resourceStr);
                    }
                }

                return searchProxy;
            }
            catch (System.Runtime.InteropServices.COMException ex)
            {
                // A COM failure while reaching search is reported as the search service not
                // running.
                string msg = "The search server service is not running.";
                string resourceStr = Dorveren.CompanyOn.Core.Utilities.GetLocalizedStringWithDefault(@"$Resources:WebParts_ContentAssistant_SearchError_SearchServiceNotRunning", "Dorveren.ContentAssistant", msg);
                throw new Exception(resourceStr, ex);
            }
        }

        /// <summary>
        /// Adds the document to search results.
        /// </summary>
        /// <param name="searchResultList">The search result list.</param>
        /// <param name="documentUrl">The document URL.</param>
        private static void AddDocumentToSearchResults(List<ContentSearchResult> searchResultList, string documentUrl)
        {
            try
            {
                if (!IsDocumentExistsInSearchResults(searchResultList, documentUrl))
                {
                    SPFile spFile = null;
                    // The file is loaded with elevated rights, so the permission checks for the
                    // current user below decide whether the document is shown.
                    SPSecurity.RunWithElevatedPrivileges(() =>
                    {
                        spFile = SearchUtilities.GetFile(documentUrl);
                        if (spFile != null && spFile.Exists)
                        {
                            ContentSearchResult searchResult = new ContentSearchResult();
                            searchResult.Path = documentUrl;

                            if (spFile.DocumentLibrary.DoesUserHavePermissions(SPContext.Current.Web.CurrentUser, SPBasePermissions.ViewListItems))
                            {
                                bool canView = SearchUtilities.SetUserPermissions(searchResult);
                                if (canView)
                                {
                                    // The document is inserted at index 0 so that it survives a
                                    // later trim.
                                    searchResultList.Insert(0, searchResult);
                                }
                            }
                        }
                    });
                }
            }
            catch (Exception ex)
            {
                string msg = ex.Message;
                ContentLogger.LogToOperations(ex, msg);
            }
        }

        /// <summary>
        /// Trims the extra results.
        /// </summary>
        /// <param name="searchResultList">The search result list.</param>
        /// <param name="numberOfSearchResults">specify the number of search results</param>
        private static void TrimExtraResults(List<ContentSearchResult> searchResultList, int numberOfSearchResults)
        {
            // Keeps the first numberOfSearchResults entries and drops the rest. A list at or under
            // the limit is left unchanged. Zero means the default row limit, as for the query.
            if (numberOfSearchResults == 0)
            {
                numberOfSearchResults = ContentConstants.DefaultSearchResults;
            }
            if (searchResultList.Count > numberOfSearchResults)
            {
                int searchResultCount = searchResultList.Count - numberOfSearchResults;
                searchResultList.RemoveRange(numberOfSearchResults, searchResultCount);
            }
        }

        /// <summary>
        /// Check if the document exists in the search result collection
        /// </summary>
        /// <param name="searchResultList">The search result list.</param>
        /// <param name="documentUrl">Url of the document.</param>
        /// <returns>bool value</returns>
        private static bool IsDocumentExistsInSearchResults(List<ContentSearchResult> searchResultList, string documentUrl)
        {
            bool exists = false;
            foreach (ContentSearchResult result in searchResultList)
            {
                // URLs are compared without regard to case, so two URLs that differ only in case
                // count as one document.
                if (result.Path.Equals(documentUrl, StringComparison.OrdinalIgnoreCase))
                {
                    exists = true;
                    break;
                }
            }

            return exists;
        }

        /// <summary>
        /// Gets the content source name from the WebApplication SPProperties
        /// </summary>
        /// <returns>String value</returns>
        private static string GetContentSourceName()
        {
            string ctSourceName = string.Empty;
            try
            {
                // An empty or unreadable property falls back to the default content source name.
                ctSourceName = SPContext.Current.Site.WebApplication.GetProperty("Dorveren_WebParts_ContentAssistant_SearchService_ContentSource");
                ctSourceName = string.IsNullOrEmpty(ctSourceName) ? ContentConstants.DefaultContentSourceName : ctSourceName;
            }
            catch
            {
                ctSourceName = ContentConstants.DefaultContentSourceName;
            }

            return ctSourceName;
        }
    }
}
