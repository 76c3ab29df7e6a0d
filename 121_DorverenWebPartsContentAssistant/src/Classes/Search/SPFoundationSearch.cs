/*
 * Runs a keyword query against the current site collection's search and turns each relevant hit
 * into a ContentSearchResult. Hits that are not documents get their path rebuilt from the list
 * item, and hits whose path cannot be rebuilt are skipped. Only hits that
 * SearchUtilities.SetUserPermissions accepts are kept; that call also fills in the result's file
 * details. Any failure is logged and rethrown as a CompanyOnException.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Web;
using Dorveren.CompanyOn.Core;
using Dorveren.WebParts.ContentAssistant.Classes.Core;
using Dorveren.WebParts.ContentAssistant.Classes.Models;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using Microsoft.SharePoint.Search.Query;

namespace Dorveren.WebParts.ContentAssistant.Classes.Search
{
    public class SPFoundationSearch
    {
        /// <summary>
        /// Executes the key word query search.
        /// </summary>
        /// <param name="queryText">The query text.</param>
        /// <param name="numberOfSearchResults">specify the number of search results</param>
        /// <returns>List of document search results</returns>
        /// <exception cref="Dorveren.CompanyOn.Core.CompanyOnException"></exception>
        public static List<ContentSearchResult> ExecuteKeyWordQuerySearch(string queryText, int numberOfSearchResults)
        {
            // The Full Text Index properties are: Created, UIVersionString, Keywords, ContentType, FileType, Write, Path, Modified, Size, HitHighlightedSummary, DocSetSignature,
            // DocSetItemsSignature, DocSetCommonSignature, IsContainer, IsDocument, SPWebID, SiteID, SPListID

            try
            {
                using (var query = new KeywordQuery(SPContext.Current.Site))
                {
                    // The reader below fetches columns by position (0 path, 1 IsDocument, 2 site
                    // name, 3 summary), so changing the order of these Add calls changes what each
                    // GetString or GetBoolean returns.
                    query.SelectProperties.Add(ContentConstants.Path);
                    query.SelectProperties.Add(ContentConstants.IsDocument);
                    query.SelectProperties.Add(ContentConstants.SiteName);
                    query.SelectProperties.Add(ContentConstants.HitHighlightedSummary);
                    query.QueryText = queryText.Trim() + ContentConstants.ListItemQueryText;
                    // Zero asks for the default count, so 0 gives
                    // ContentConstants.DefaultSearchResults and 15 gives 15.
                    query.RowLimit = (numberOfSearchResults == 0) ? ContentConstants.DefaultSearchResults : numberOfSearchResults;
                    query.ResultTypes = ResultType.RelevantResults;

                    // Executes the query against a local farm.
                    ResultTableCollection results = query.Execute();
                    var docs = new List<ContentSearchResult>();
                    if (results.Exists(ResultType.RelevantResults))
                    {
                        ResultTable searchResults = results[ResultType.RelevantResults];
                        while (searchResults.Read())
                        {
                            var searchResult = new ContentSearchResult();
                            searchResult.Path = searchResults.GetString(0);

                            // For a list item the short path carries an "ID=" query string, and
                            // GetDocumentUrl uses it with the site name to find the item's URL.
                            if (!searchResults.GetBoolean(1))
                            {
                                string siteName = searchResults.GetString(2);
                                searchResult.Path = SearchUtilities.GetDocumentUrl(searchResult.Path, siteName);

                                // GetDocumentUrl returns null on any failure, so the hit is
                                // dropped instead of ending the search.
                                if (string.IsNullOrEmpty(searchResult.Path))
                                {
                                    continue;
                                }
                            }

                            // check for user permissions
                            bool canView = SearchUtilities.SetUserPermissions(searchResult);
                            // False when the file is missing, the user lacks view rights on its
                            // library, or the check throws.
                            if (canView)
                            {
                                searchResult.HighlightedSummary = searchResults.GetString(3);
                                docs.Add(searchResult);
                            }
                        }
                    }

                    return docs;
                }
            }
            catch (Exception ex)
            {
                // The localized message gets the query text and the inner message, and the
                // resource key travels with the CompanyOnException.
                string msg = "Error occurred while searching for the keyword '" + queryText + "'.";
                string resourceString = Dorveren.CompanyOn.Core.Utilities.GetLocalizedStringWithDefault(@"$Resources:WebParts_ContentAssistant_Keyword_Search_Error", "Dorveren.ContentAssistant", msg, queryText, ex.Message);
                ContentLogger.LogToOperations(ex, resourceString);
                throw new CompanyOnException(resourceString, ex, @"$Resources:WebParts_ContentAssistant_Keyword_Search_Error");
            }
        }
    }
}
