/*
 * Exercises the content assistant's layouts pages end to end on a hosted site: an upload with
 * business-context keywords, reading those keywords back, a second upload once versioning is on,
 * the version list, and finally the delete. The steps share one document, whose URL is cut from
 * the upload message and then passed to every later request, so their order matters.
 */
using System;
using CompanyOn.Host;
using Xunit;

namespace Dorveren.CompanyOn.WebParts.Tests
{
    /// <summary>ContentAssistant's layouts pages, as its web part's script calls them, on the site its feature provisions.</summary>
    public class ContentAssistantTests
    {
        /// <summary>
        /// Separates the parts of the multipart body that Upload builds, and is repeated in the
        /// Content-Type header so the page can split the body.
        /// </summary>
        private const string Boundary = "----ContentAssistantTest";

        [Fact]
        public void UploadsListsVersionsAndDeletesADocumentWithContextKeywords()
        {
            string metaData = "{\"contentAssistantKeywords\": {\"businessContext\": {\"data\":{\"entities\":[{\"entityType\":\"DorverenDocument\",\"accountingEntity\":\"100\",\"location\":\"NL\",\"id1\":\"D-42\",\"name\":\"Contract\"}]}},\"userKeywords\":\"renewal\"}}";
            // The JSON metadata is escaped with Uri.EscapeDataString because its quotes, braces
            // and colons would otherwise break the query string.
            string query = "contentManagementProfile=Default&overwriteFile=false&metaData=" + Uri.EscapeDataString(metaData);
            using (var site = new WebPartHost.HostedSite("ContentAssistantWebPart"))
            {
                string uploaded = site.Request("UploadTab", query, Upload("contract.txt", "first"), "multipart/form-data; boundary=" + Boundary);
                Assert.StartsWith("Successfully uploaded the file(s) to '", uploaded);
                // The 38 skipped characters are the length of the prefix "Successfully uploaded
                // the file(s) to '" checked above. The library URL runs from there up to the
                // closing "' document library.", and the file name is added to get the document's
                // URL.
                string documentUrl = uploaded.Substring(38, uploaded.IndexOf("' document library.", StringComparison.Ordinal) - 38) + "/contract.txt";
                Assert.EndsWith("/DorverenContentAssistant/Documents/contract.txt", documentUrl);

                // The document stands in the library with its context keywords.
                Assert.Contains("\"entityType\":\"DorverenDocument\"", site.Request("GetDocumentKeywords", "documentPath=" + Uri.EscapeDataString(documentUrl), null));

                // With versioning on in the library, a new upload of the document keeps the one before as a version.
                site.EnableVersioning("DorverenContentAssistant", "Documents");
                Assert.StartsWith("Successfully uploaded", site.Request("UploadTab", query, Upload("contract.txt", "second"), "multipart/form-data; boundary=" + Boundary));
                string versions = site.Request("DocumentVersionsHandler", "documentUrl=" + Uri.EscapeDataString(documentUrl), null);
                Assert.Contains("\"VersionLabel\":\"Current\"", versions);
                Assert.Contains("\"VersionLabel\":\"1.0\"", versions);

                Assert.Equal("Successfully deleted the '" + documentUrl + "' document.", site.Request("DeleteDocument", "documentPath=" + Uri.EscapeDataString(documentUrl), null));
                // After the delete the version page answers an empty JSON array, not an error.
                Assert.Equal("[]", site.Request("DocumentVersionsHandler", "documentUrl=" + Uri.EscapeDataString(documentUrl), null));
            }
        }

        private static string Upload(string fileName, string content)
        {
            // Builds a single-part body with CRLF line ends: the opening "--" delimiter, the part
            // headers, a blank line, the content, then the closing delimiter, which ends with an
            // extra "--".
            return "--" + Boundary + "\r\nContent-Disposition: form-data; name=\"file\"; filename=\"" + fileName + "\"\r\nContent-Type: text/plain\r\n\r\n" + content + "\r\n--" + Boundary + "--\r\n";
        }
    }
}
