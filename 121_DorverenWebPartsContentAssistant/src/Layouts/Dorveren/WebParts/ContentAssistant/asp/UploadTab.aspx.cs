/*
 * Receives posted files, uploads each one through UploadInterface with the given profile, metadata
 * and overwrite flag, and writes a plain-text status message. For each successful upload it sets a
 * one-hour cookie recording the document URL and its keywords, which ContentTab and
 * ContentAssistantHandler read back to map keywords to documents or exclude them from search. When
 * more than 15 upload cookies arrive with the request, the first ones in Expires order are
 * expired. Errors return ErrorPrefix plus the exception message with status 500.
 */
using System;
using Microsoft.SharePoint.WebControls;
using System.IO;
using System.Web;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using Dorveren.WebParts.ContentAssistant.Classes.Core;
using Dorveren.WebParts.ContentAssistant.Classes.Upload;
using Dorveren.WebParts.ContentAssistant.Classes.Models;
using System.Xml.Serialization;
using Microsoft.Office.Server.Search.Query;
using Dorveren.WebParts.ContentAssistant.Classes.Search;

namespace Dorveren.WebParts.ContentAssistant.Layouts.Dorveren.WebParts.ContentAssistant.asp
{
    public class UploadTab : LayoutsPageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                Response.ContentType = "text/plain";
                string contentManagementProfileName = Request["contentManagementProfile"];
                string metaData = Request["metaData"];
                string overwriteFileSwitch = Request["overwriteFile"];
                // Only "true" in any letter case turns overwriting on; a missing value throws on
                // ToLower and ends in the 500 branch.
                bool overwriteFile = overwriteFileSwitch.ToLower().Equals("true") ? true : false;
                string uploadStatusMessage = string.Empty;

                HttpFileCollection fileCollection = Request.Files;
                if (fileCollection != null)
                {

                    string fileValidationStatus=UploadManager.ValidateUploadFilesSize(fileCollection);
                    // A non-empty validation result is written and the request stops before any
                    // file is uploaded.
                    if (!string.IsNullOrEmpty(fileValidationStatus))
                    {
                        Response.Write(fileValidationStatus);
                        return;                        
                    }
                  
                    
                    for (int i = 0; i < fileCollection.Count; i++)
                    {
                        HttpPostedFile file = fileCollection[i];
                        // Entries with an empty file name are skipped.
                        if (!string.IsNullOrEmpty(file.FileName))
                        {
                            string uploadFileName = file.FileName;
                            byte[] uploadFileContent = null;

                            using (BinaryReader reader = new BinaryReader(file.InputStream))
                            {
                                // The whole posted stream is read into memory before upload.
                                uploadFileContent = reader.ReadBytes(file.ContentLength);
                            }
                            
                            UploadResult result = UploadInterface.UploadFile(contentManagementProfileName, uploadFileName, uploadFileContent, metaData, overwriteFile);
                            // Each file overwrites the message, so the response carries only the
                            // last uploaded file's status.
                            uploadStatusMessage = result.UploadStatusMessage;
                            if (result.IsUploadSuccesful)
                            {
                                string cookieCreateTime=DateTime.Now.ToString("O");
                                // The name joins the prefix, the round-trip timestamp, "_" and the
                                // stored file name, then is URL-encoded; ContentAssistantHandler
                                // decodes it and matches search text against it.
                                string cookieValue = Server.UrlEncode(ContentConstants.CookiePrefix + cookieCreateTime + "_" + result.FileName);
                                Response.Cookies[cookieValue][ContentConstants.DocumentUrl] = Server.UrlEncode(result.DocumentUrl);
                                // The cookie stores the keyword form of the metadata, which
                                // ContentTab splits back into keywords.
                                Response.Cookies[cookieValue][ContentConstants.MetaData] = Server.UrlEncode(UploadManager.GetCookieKeywords(metaData));
                                Response.Cookies[cookieValue].Expires = DateTime.Now.AddHours(1);

                                // Getting uploaded cookies and checking if length is more than 15
                                // If length is more than 15 sort based on expires time ascending and grab only first x-15 cookies.
                                IEnumerable<string> uploadCookies = Request.Cookies.AllKeys.Where(testcookieName => testcookieName.StartsWith(ContentConstants.CookiePrefix)).OrderBy(testcookieName => Request.Cookies[testcookieName].Expires);
                                int currCount = uploadCookies.Count();
                                int retentionCount = 15;
                                // With 18 upload cookies, deleteCount is 3 and the first three in
                                // that order are expired, leaving 15.
                                if (currCount > retentionCount)
                                {
                                    int deleteCount = currCount - retentionCount;
                                    int index = 0;
                                    int numberofCookiesToBeDeleted = deleteCount;
                                    ArrayList cookiesToBeDeleted = new ArrayList();
                                    while (numberofCookiesToBeDeleted > 0)
                                    {
                                        cookiesToBeDeleted.Add(uploadCookies.ElementAt(index));
                                        numberofCookiesToBeDeleted--;
                                        index++;
                                    }
                                    index = 0;
                                    for (; index < cookiesToBeDeleted.Count; index++)
                                    {
                                        HttpCookie cookie = Request.Cookies[(string)cookiesToBeDeleted[index]];
                                        // A past expiry date with an empty value makes the browser
                                        // drop the cookie.
                                        cookie.Expires = DateTime.Now.AddDays(-10);
                                        cookie.Value = null;
                                        Response.SetCookie(cookie);
                                    }
                                }
                            }                            
                        }
                    }
                }
                Response.Write(uploadStatusMessage);
            }
            catch (Exception ex)
            {
                Response.ContentType = "text/plain";
                Response.Write(ContentConstants.ErrorPrefix + ex.Message);
                Response.StatusCode = 500;
                // Response.End stops further page processing after the error is written.
                Response.End();
            }
        }

    }
}
