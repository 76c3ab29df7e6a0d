/*
 * Reads and rewrites the keywords metadata field of a SharePoint document for users who hold edit
 * permission on its library. GetDocumentKeywords returns the field's trimmed text, and
 * EditKeywordsMetadata validates a replacement JSON string through
 * UploadManager.ValidateKeywordsJson before saving it to the file's list item. Both open the site
 * and web from the document URL and check the permission of the SPContext current user. Unlike the
 * delete path, both report failure by throwing CompanyOnException rather than by returning a
 * message.
 */
using Dorveren.WebParts.ContentAssistant.Classes.Core;
using Dorveren.WebParts.ContentAssistant.Classes.UserSecurity;
using Microsoft.SharePoint;
using System;
using System.Web;
using Microsoft.SharePoint.Security;
using System.Security.Cryptography.X509Certificates;
using Dorveren.WebParts.ContentAssistant.Classes.Models;
using Dorveren.CompanyOn.Core;

namespace Dorveren.WebParts.ContentAssistant.Classes.Upload
{
    public class EditManager
    {
        /// <summary>
        /// Gets the keyword metadata fields of the document
        /// </summary>
        /// <param name="documentUrl">document url</param>
        /// <returns>keywords metadata of the document</returns>
        public static string GetDocumentKeywords(string documentUrl)
        {
            SPFile spFile;
            Boolean isAuthorized;
            string documentKeywords;

            try
            {
                using (SPSite site = new SPSite(documentUrl))
                using (SPWeb spWeb = site.OpenWeb())
                {
                    spWeb.AllowUnsafeUpdates = true;
                    spFile = spWeb.GetFile(documentUrl);

                    // Reading keywords requires EditListItems, not just read access, because the
                    // result feeds the edit screen.
                    isAuthorized = spFile.DocumentLibrary.DoesUserHavePermissions(SPContext.Current.Web.CurrentUser, SPBasePermissions.EditListItems);
                    if (isAuthorized)
                    {                        
                        // If the keywords field holds no value, the indexer yields null and
                        // ToString throws; the catch then turns that into the wrapped, localized
                        // get-keywords error.
                        documentKeywords = spFile.ListItemAllFields[ContentConstants.Keywords].ToString().Trim();
                        return documentKeywords;
                    }
                    else
                    {
                        // Thrown inside the try, so the catch below logs it and wraps it again in
                        // the localized get-keywords error with this message as inner cause.
                        throw new CompanyOnException("User doesn't have Edit Permission", new Exception(), string.Empty);
                    }
                }
            }
            catch (Exception exception)
            {
                string getKeywordsErrorMessage = "Error occurred while getting the Keywords for '" + documentUrl + "' document. System Message - " + exception.Message;
                string getKeywordsErrorLocalizedMessage = ContentUtilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_GetDocumentKeywords_Error",
                        ContentConstants.ContentAssistantResourceFile, getKeywordsErrorMessage, new object[] { documentUrl, exception.Message });
                
                ContentLogger.LogToOperations(exception, getKeywordsErrorLocalizedMessage);
                // Every failure leaves this method as a CompanyOnException carrying the resource
                // key and its arguments (URL, original message) so callers can relocalize it.
                throw new CompanyOnException(getKeywordsErrorLocalizedMessage, exception, "$Resources:WebParts_ContentAssistant_GetDocumentKeywords_Error",
                    new object[]{ documentUrl, exception.Message } );
            }
        }

        /// <summary>
        /// Edits the document metadata during upload to the document library
        /// </summary>
        /// <param name="documentUrl">document url</param>
        /// <param name="editedKeywordsJson">edited keywords metadata</param>        
        /// <returns>returns success / error  message</returns>
        public static string EditKeywordsMetadata(string documentUrl, string editedKeywordsJson)
        {
            SPFile spFile;
            Boolean isAuthorized;
            try
            {
                using (SPSite site = new SPSite(documentUrl))
                using (SPWeb spWeb = site.OpenWeb())
                {
                    spFile = spWeb.GetFile(documentUrl);

                    // Same permission rule as reading: EditListItems on the file's document
                    // library for the context user.
                    isAuthorized = spFile.DocumentLibrary.DoesUserHavePermissions(SPContext.Current.Web.CurrentUser, SPBasePermissions.EditListItems);
                    if (isAuthorized)
                    {
                        spWeb.AllowUnsafeUpdates = true;

                        // Validate the Json format given
                        UploadManager.ValidateKeywordsJson(editedKeywordsJson);

                        // Update the docuemnt metadata and save in SP
                        SPListItem item = spFile.Item;
                        // The JSON string is stored as given, replacing the previous keywords
                        // value completely; there is no merge with existing keywords.
                        item[ContentConstants.Keywords] = editedKeywordsJson;
                        item.Update();

                        // Unsafe updates are switched back off only after Update has persisted the
                        // item.
                        spWeb.AllowUnsafeUpdates = false;

                        string editOperationSuccessMessage = "Successfully updated the keywords metadata for the '" + documentUrl + "' document.";
                        string editKeywordsSucessMessage = ContentUtilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_EditKeywordsMetadata_SuccessMessage",
                                ContentConstants.ContentAssistantResourceFile, editOperationSuccessMessage, new object[] { documentUrl } );
                        return editKeywordsSucessMessage;
                    }
                    else
                    {
                        // This CompanyOnException passes through the catch unchanged, so a
                        // permission refusal is neither logged nor rewrapped.
                        throw new CompanyOnException("User doesn't have Edit Permission", new Exception(), string.Empty);
                    }
                }
            }
            catch (Exception exception)
            {
                // CompanyOnException is rethrown as is; anything else, including the plain
                // Exception from ValidateKeywordsJson, is logged and wrapped with the
                // edit-metadata error resource.
                if (exception is CompanyOnException)
                {
                    throw (CompanyOnException)exception;
                }
                else
                {                                                        
                    // Fallback English text, used only when the resource string is missing.
                    string editOperationErrorMessage = "Error occurred while updating keywords metadata for the '" + documentUrl + "' document. System Message - " + exception.Message;
                    string editKeywordsErrorMessage = ContentUtilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_EditKeywordsMetadata_Error",
                            ContentConstants.ContentAssistantResourceFile, editOperationErrorMessage, new object[] { documentUrl, exception.Message } );

                    ContentLogger.LogToOperations(exception, editKeywordsErrorMessage);
                    // The wrapped exception carries the resource key and the URL and original
                    // message as format arguments.
                    throw new CompanyOnException(editKeywordsErrorMessage, exception, "$Resources:WebParts_ContentAssistant_EditKeywordsMetadata_Error",
                        new object[] { documentUrl, exception.Message });
                }
            }
        }
    }
}
