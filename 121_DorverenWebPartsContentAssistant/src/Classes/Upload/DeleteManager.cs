/*
 * Deletes a SharePoint document by URL for the current user and reports the outcome as a localized
 * message string rather than by throwing. DeleteDocument opens the site and web from the document
 * URL and checks the current context user's delete permission on the file's library. It then
 * deletes the file's list item, and turns any exception into a logged, localized error message
 * that it returns in place of the success text.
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
    public class DeleteManager
    {
        /// <summary>
        /// Delete the document
        /// </summary>
        /// <param name="documentUrl">URL of the document</param>
        /// <returns>success / error message</returns>        
        public static string DeleteDocument(string documentUrl)
        {
            string sMessage = string.Empty;
            SPFile spFile;
            Boolean isAuthorized;

            try
            {
                // The site and web are opened from the document URL itself, so the web holding the
                // document is used. Both are disposed by the using blocks, even on the early
                // return inside them.
                using (SPSite site = new SPSite(documentUrl))
                using (SPWeb spWeb = site.OpenWeb())
                {
                    // current logged in user should have permission to delete
                    spFile = spWeb.GetFile(documentUrl);
                    // The user comes from SPContext rather than from spWeb, so this needs a
                    // SharePoint request context; without one, SPContext.Current is null and the
                    // resulting exception lands in the catch below.
                    isAuthorized = spFile.DocumentLibrary.DoesUserHavePermissions(SPContext.Current.Web.CurrentUser, SPBasePermissions.DeleteListItems);

                    if (isAuthorized)
                    {
                        // allow updates on the web
                        spWeb.AllowUnsafeUpdates = true;

                        SPListItem listItem = spFile.Item;
                        // Deletion goes through the file's list item, which needs the
                        // DeleteListItems right checked above.
                        listItem.Delete();
                        spWeb.AllowUnsafeUpdates = true;

                        string uploadSuccessMessage = "Successfully deleted the '" + documentUrl + "' document.";
                        sMessage = ContentUtilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_DeleteDocument_SuccessMessage", 
                                            ContentConstants.ContentAssistantResourceFile, uploadSuccessMessage, new object[] { documentUrl });
                    }
                    else
                    {
                        // An unauthorized user gets a message back, not an exception, so the
                        // caller sees no difference in return type between refusal and success.
                        sMessage = ContentUtilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_DeleteDocument_Error", 
                                        ContentConstants.ContentAssistantResourceFile, "Cannot Delete File");
                    }
                    return sMessage;
                }
            }
            catch (Exception exception)
            {
                // This English text is only the fallback when the resource is missing; the
                // resource is formatted with the document URL and the exception message.
                string documentDeleteErrorMessage = "Error occurred while deleting the document '" + documentUrl + "'. System Message - " + exception.Message;
                string documentDeleteErrorLocalizedMessage = ContentUtilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_DeleteDocument_Error",
                        ContentConstants.ContentAssistantResourceFile, documentDeleteErrorMessage, new object[] { documentUrl, exception.Message });
                
                // The error is logged and then returned as the result, so callers must inspect the
                // text to tell failure from success.
                ContentLogger.LogToOperations(exception, documentDeleteErrorLocalizedMessage);
                return documentDeleteErrorLocalizedMessage;
            }
        }
    }
}
