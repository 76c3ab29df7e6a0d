using Dorveren.WebParts.ContentAssistant.Classes.Core;
using Dorveren.WebParts.ContentAssistant.Classes.Models;
using Dorveren.WebParts.ContentAssistant.Classes.UserSecurity;
using System;
using System.Collections;
using System.IO;
using Dorveren.WebParts.ContentAssistant.Classes.Search;
using Dorveren.CompanyOn.Core;
using Microsoft.SharePoint;

namespace Dorveren.WebParts.ContentAssistant.Classes.Upload
{
    /// <summary>
    /// Entry point for uploads: resolves the target library from the profile rules, checks rights,
    /// then stores the file.
    /// </summary>
    public class UploadInterface
    {
        /// <summary>
        /// Upload the file
        /// </summary>
        /// <param name="profileId">profile Id</param>
        /// <param name="fileName">file name to upload</param>
        /// <param name="file">array of bytes, the content of file</param>
        /// <param name="metaData">meta data of file</param>
        /// <param name="overwrite">Set true to overwrite the document when the version history is disabled</param>
        /// <returns>the upload result</returns>
        public static UploadResult UploadFile(string profileId, string fileName, byte[] file, string metaData, bool overwrite)
        {
            try
            {
                // This method will validate the profileId and metadata and then to find a entry in the profiles list and 
                // returns that profiles list entry information 
                ProfilesListInformation profilesListEntryData = UploadManager.GetProfileEntryMatch(profileId, metaData);
                // The library title comes from the matching profile rule and is used as a list
                // title under the Content Assistant site.
                string uploadLocation = profilesListEntryData.Document_x0020_Library;

                // Current logged in user
                SPUser currentUser = UserManager.GetCurrentUser();

                UploadResult uploadResult = null;

                // Perform the file upload
                using (SPWeb spWeb = SPContext.Current.Site.OpenWeb(ContentConstants.ContentAssistantSiteURL))
                {
                    SPList spList = spWeb.Lists[uploadLocation];

                    // This will allow overwrite even when the version history is enabled
                    if (!overwrite && spList.EnableVersioning)
                    {
                        overwrite = true;
                    }

                    // Either add or edit rights let the upload proceed here; the finer rule of
                    // create-only or edit-only is applied earlier in CheckFilesExists.
                    if (currentUser.IsSiteAdmin || spList.DoesUserHavePermissions(currentUser, SPBasePermissions.AddListItems) 
                        || spList.DoesUserHavePermissions(currentUser, SPBasePermissions.EditListItems))
                    {
                        uploadResult = UploadInterface.UploadFile(spWeb, spList, fileName, file, metaData, overwrite);
                    }
                    else
                    {
                        string documentLibraryUrl = spWeb.Url + "/" + uploadLocation;
                        string uploadOperationMessage = "You are not authorized to upload the file to '" + documentLibraryUrl + "' document library. Please contact your System Administrator.";
                        string uploadOperationLocalizedMessage = Utilities.GetLocalizedStringWithDefault("$Resources:Dorveren.ContentAssistant," +
                                                        "WebParts_ContentAssistant_UploadFileError_NotAuthorized", ContentConstants.ContentAssistantResourceFile, 
                                                uploadOperationMessage, new object[] { documentLibraryUrl });
                        // This exception is caught below and turned into an error result, so the
                        // caller never sees it thrown.
                        throw new Exception(uploadOperationLocalizedMessage);
                    }
                }

                return uploadResult;
            }
            catch (Exception exception)
            {
                string uploadFileErrorMessage = "Error occurred while uploading the file(s). System Message - " + exception.Message;
                string uploadFileErrorLocalizedMessage = Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_UploadFileError", 
                            ContentConstants.ContentAssistantResourceFile, uploadFileErrorMessage, new object[] { exception.Message });

                ContentLogger.LogToOperations(exception, uploadFileErrorLocalizedMessage);
                string uploadErrorPrefix = ContentConstants.ErrorPrefix + uploadFileErrorLocalizedMessage;
                // Failures come back as an unsuccessful UploadResult whose message starts with
                // ErrorPrefix, so the client can detect errors by that prefix.
                UploadResult result = new UploadResult(uploadErrorPrefix, string.Empty, string.Empty, string.Empty, false);
                return result;
            }
        }

        /// <summary>
        /// Upload the file to the document library specified.
        /// </summary>
        /// <param name="spWeb">SPWeb object where the profile list and documnet libraries stored</param>
        /// <param name="docLibrary">location in Content Assistant site where the document is to be stored</param>
        /// <param name="fileName">name of the file to be uploaded</param>
        /// <param name="file">File content as array of bytes</param>        
        /// <param name="metaData">Json string of the meta data</param>
        /// <param name="overwrite">Set true to overwrite the document when the version history is disabled</param>
        /// <returns>Returns the upload result</returns>
        private static UploadResult UploadFile(SPWeb spWeb, SPList docLibrary, string fileName, byte[] file, string metaData, bool overwrite)
        {
            try
            {
                // Get the Root folder to upload the document
                SPFolder spFolder = docLibrary.RootFolder;

                // Get the file name
                FileInfo fileInfo = new FileInfo(fileName);
                // Only the last path segment is kept, so a full client path such as a
                // browser-supplied file path becomes a plain file name.
                String name = fileInfo.Name;

                spWeb.AllowUnsafeUpdates = true;
                spWeb.Update();
                // The URL is built from the library root folder, so uploads always land in the
                // root and never in subfolders.
                string uploadLocation = spWeb.Url + "/" + spFolder.Url;
                string documentUrl = uploadLocation + "/" + name;
                bool fileExists = false;

                //is the file exists
                SPFile fileExist = spWeb.GetFile(documentUrl);
                if (fileExist.Exists)
                {
                    fileExists = true;
                }

                // Add your metadata From Hash Table
                System.Collections.Hashtable metaDataHashTable = new System.Collections.Hashtable();
                // The metadata JSON is stored unchanged in the Keywords field while the file is
                // added.
                metaDataHashTable.Add(ContentConstants.Keywords, metaData);
                // With overwrite false and an existing file, Add throws, and the error becomes an
                // error result in the public UploadFile.
                spFolder.Files.Add(name, file, metaDataHashTable, overwrite);
                spFolder.Update();
                spWeb.AllowUnsafeUpdates = false;
                spWeb.Update();

                string uploadSuccessMessage = "Successfully uploaded the file(s) to '" + uploadLocation + "' document library.";
                string uploadSuccessLocalizedMessage = Utilities.GetLocalizedStringWithDefault("$Resources:Dorveren.ContentAssistant," +
                        "WebParts_ContentAssistant_UploadFileSuccessful", ContentConstants.ContentAssistantResourceFile, uploadSuccessMessage, new object[] { uploadLocation });

                UploadResult uploadResult = new UploadResult(uploadSuccessLocalizedMessage, uploadLocation, name, documentUrl, true);

                // Tracing an overwrite is best effort; a logging failure must not turn a completed
                // upload into an error.
                try
                {
                    //write to development if the file exists
                    if (fileExists)
                    {
                        if (overwrite)
                        {
                            string uploadFileExistsMessage = "User '" + SPContext.Current.Web.CurrentUser + "' overwrite '" + name + "' file in '" + uploadLocation + "' document library.";
                            ContentLogger.TraceToDeveloperAboutFileOverwrite(uploadFileExistsMessage);
                        }
                    }
                }
                catch (Exception)
                {
                    // ignore
                }

                return uploadResult;
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }
    }
}
