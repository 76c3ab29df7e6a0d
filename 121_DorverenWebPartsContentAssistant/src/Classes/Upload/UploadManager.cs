/*
 * Prepares uploads to the Content Assistant site by resolving which document library a file goes
 * to and whether the user may write there. GetProfileEntryMatch validates the profile id and
 * keywords JSON, pulls out the business-context entities and searches the profile's list entries
 * from exact to wildcard matches, then confirms the library exists and is among the user's upload
 * libraries. CheckFilesExists builds on that match to split the requested names into new and
 * existing files and, from add and edit rights and library versioning, refuses, asks to confirm
 * overwrite, or returns "False". Other helpers validate keywords JSON, file names and posted
 * sizes, and build cookie keywords.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using Dorveren.WebParts.ContentAssistant.Classes.Core;
using Dorveren.WebParts.ContentAssistant.Classes.Models;
using Dorveren.WebParts.ContentAssistant.Classes.Search;
using Dorveren.WebParts.ContentAssistant.Classes.UserSecurity;
using Dorveren.CompanyOn.Core;
using Microsoft.SharePoint;

namespace Dorveren.WebParts.ContentAssistant.Classes.Upload
{
    public class UploadManager
    {
        /// <summary>
        /// Gets the profiles list entry match information of the current profilId and the contextual entity of the metaData passed
        /// </summary>
        /// <param name="profileId">the profile id</param>
        /// <param name="metaData">the josn metadata string</param>
        /// <returns>Profiles list entry data containing the match</returns>
        public static ProfilesListInformation GetProfileEntryMatch(string profileId, string metaData)
        {
            // Get the profiles list and it's entries
            if (string.IsNullOrEmpty(profileId))
            {
                string missingProfileIdErrorMessage = "The Profile ID must be set in the Content Assistant editor part before uploading the file.";
                string missingProfileIdErrorLocalMessage = Utilities.GetLocalizedStringWithDefault("$Resources:Dorveren.ContentAssistant," +
                        "WebParts_ContentAssistant_UploadFileError_ProfileIdNotSet", ContentConstants.ContentAssistantResourceFile, missingProfileIdErrorMessage);
                throw new Exception(missingProfileIdErrorLocalMessage);
            }

            // Only entries for this profile id are considered; an empty result stops the upload
            // before any JSON is parsed.
            List<ProfilesListInformation> profilesListEnteries = ContentUtilities.GetProfilesListEntries(profileId);
            if (profilesListEnteries.Count == 0)
            {
                string emptyProfileListMessage = "There is no entry for the '" + profileId + "' profile Id in the Content Management Profiles list. Please contact your System Administrator.";
                string emptyProfileListLocalMessage = Utilities.GetLocalizedStringWithDefault("$Resources:Dorveren.ContentAssistant," +
                        "WebParts_ContentAssistant_UploadFileError_NoProfileIdEntry", ContentConstants.ContentAssistantResourceFile, emptyProfileListMessage, new object[] { profileId });
                throw new Exception(emptyProfileListLocalMessage);
            }            

            // Validate the keywords Json and get the search/metadata
            UploadManager.ValidateKeywordsJson(metaData);

            // All occurrences of the Content Assistant JSON prefix are removed, then the text is
            // cut at the last user-keywords prefix so only the business-context part remains for
            // deserialization. If that prefix does not occur, LastIndexOf returns -1 and Substring
            // throws ArgumentOutOfRangeException to the caller.
            string contextualEntityData = metaData.Replace(ContentConstants.ContentAssistantJsonPrefix, string.Empty);                      
            int startIndex = contextualEntityData.LastIndexOf(ContentConstants.UserKeywordsJsonPrefix);
            contextualEntityData = contextualEntityData.Substring(0, startIndex);
            
            // A null result or a missing entity collection both mean there is no business context
            // to route the upload by.
            ContextualEntityData metaDataEntity = SearchUtilities.Deserialize<ContextualEntityData>(contextualEntityData);

            // Validate the contextual data from the optimizer
            if (metaDataEntity == null || metaDataEntity.data.entities == null)
            {
                string missingContextualEntityDataMessage = "The Dorveren business context is empty. Needs the dorveren business context data for uploading the file.";
                string missingContextualEntityDataLocalMessage = Utilities.GetLocalizedStringWithDefault("$Resources:Dorveren.ContentAssistant," +
                        "WebParts_ContentAssistant_UploadFileError_NoDorverenBusinessContext", ContentConstants.ContentAssistantResourceFile, missingContextualEntityDataMessage);
                throw new Exception(missingContextualEntityDataLocalMessage);
            }

            // Entities are tried in their JSON order; the first entity that matches any pattern
            // decides the library, and later entities are never examined.
            IEnumerator<ContextualEntity> metaDataEntityEnumerator = metaDataEntity.data.entities.GetEnumerator();
            ProfilesListInformation profileListItemMatch = null;
            bool profileListItemMatchFound = false;
            // The wildcard is compared as plain text against profile columns, so a profile entry
            // whose column holds "*" acts as a catch-all for that column.
            string wildCard = "*";
            while (metaDataEntityEnumerator.MoveNext())
            {
                ContextualEntity entityData = metaDataEntityEnumerator.Current;
                string accountingEntity = entityData.accountingEntity;
                string location = entityData.location;
                string entityType = entityData.entityType;

                // Seven patterns in priority order. For an entity (AE1, NYC, Customer) the
                // searches are (AE1,NYC,Customer), (AE1,NYC,*), (AE1,*,Customer), (AE1,*,*),
                // (*,NYC,Customer), (*,NYC,*), (*,*,Customer). An accounting-entity-only match
                // therefore outranks a location plus type match. The all-wildcard triple is left
                // out here and tried only after every entity has failed.
                string[,] metaDataValuesToSearch = new string[7, 3]{
                    { accountingEntity, location, entityType },
                    { accountingEntity, location, wildCard },
                    { accountingEntity, wildCard, entityType },
                    { accountingEntity, wildCard, wildCard },                    
                    { wildCard, location, entityType },
                    { wildCard, location, wildCard },
                    { wildCard, wildCard, entityType }
                    };

                // GetUpperBound(0) is 6, so the loop covers all seven rows.
                for (int row = 0; row <= metaDataValuesToSearch.GetUpperBound(0); row++)
                {
                    // An entity field that is null or empty never matches, so such an entity can
                    // only match rows where that column is the wildcard.
                    profileListItemMatch = GetProfileListItemMatch(profilesListEnteries, metaDataValuesToSearch[row, 0], metaDataValuesToSearch[row, 1], metaDataValuesToSearch[row, 2]);
                    if (profileListItemMatch != null)
                    {
                        profileListItemMatchFound = true;
                        break;
                    }
                }

                // Stops the entity loop as soon as the inner loop found a match.
                if (profileListItemMatchFound)
                {
                    break;
                }
            }
            if (!profileListItemMatchFound)
            {
                // Last resort: a profile entry with "*" in all three columns serves every business
                // context that matched nothing more specific.
                profileListItemMatch = GetProfileListItemMatch(profilesListEnteries, wildCard, wildCard, wildCard);
            }

            // Still null means the profile has no specific or catch-all entry for this context.
            if (profileListItemMatch == null)
            {
                string noMatchingDocLibMessage = "No matching document library entry found in the Profiles list to upload the document for the Dorveren business context. Please contact your system administrator.";
                string noMatchingDocLibLocalMessage = Utilities.GetLocalizedStringWithDefault("$Resources:Dorveren.ContentAssistant," +
                        "WebParts_ContentAssistant_UploadFileError_NoMatchingDocumentLibrary", ContentConstants.ContentAssistantResourceFile, noMatchingDocLibMessage);

                throw new Exception(noMatchingDocLibLocalMessage);
            }

            // The matched entry's document library name is used both for the existence check and
            // for the authorization lookup below.
            string uploadLocation = profileListItemMatch.Document_x0020_Library;

            // Set the file upload path
            string documentLibraryUrl = ContentUtilities.GetContentAssistantSiteURL() + "/" + uploadLocation;

            // Existence is checked before authorization, so a missing library is reported even to
            // a user who could not upload to it.
            if (!ContentUtilities.IsDocumentLibraryExists(uploadLocation))
            {
                string missingDocumentLibraryMessage = "The upload document library '" + documentLibraryUrl + "' does not exists in the Dorveren Content Assistant site. Please contact your system administrator.";
                string missingDocumentLibraryLocalMessage = Utilities.GetLocalizedStringWithDefault("$Resources:Dorveren.ContentAssistant," +
                        "WebParts_ContentAssistant_UploadFileError_DocumentLibraryDoesNotExist", ContentConstants.ContentAssistantResourceFile, missingDocumentLibraryMessage, new object[] { documentLibraryUrl });
                throw new Exception(missingDocumentLibraryLocalMessage);
            }
            
            // Check for the authorization to do the upload
            HashSet<string> userUploadDocumentLibraries = ContentUtilities.GetUserUploadDocumentLibraries();
            // Membership is tested on the library name; a library the user is not listed for is
            // refused even if it exists.
            if (!userUploadDocumentLibraries.Contains(uploadLocation))
            {
                string unauthorizedUploadMessage = "You are not authorized to upload the file to '" + documentLibraryUrl + "' document library. Please contact your System Administrator.";
                string unauthorizedUploadLocalMessage = Utilities.GetLocalizedStringWithDefault("$Resources:Dorveren.ContentAssistant," +
                        "WebParts_ContentAssistant_UploadFileError_NotAuthorized", ContentConstants.ContentAssistantResourceFile, unauthorizedUploadMessage, new object[] { documentLibraryUrl });

                throw new Exception(unauthorizedUploadLocalMessage);
            }

            // Callers read Document_x0020_Library from this entry to pick the target list.
            return profileListItemMatch;
        }

        /// <summary>
        /// Checks for the existing files on the server and then returns the appropriate action to be taken.
        /// </summary>
        /// <param name="profileId">profile Id</param>
        /// <param name="metaData">keywords meta data</param>
        /// <param name="filesList">the list of file for upload</param>
        /// <returns>False if no overwrite confirmation is needed, Or the overwrite confirmation message, Or the error message</returns>
        public static string CheckFilesExists(string profileId, string metaData, List<string> filesList)
        {
            // Every exception below, from validation, matching or permission checks, is turned by
            // the catch into an ErrorPrefix string rather than rethrown.
            try
            {
                // Validate the files name first
                UploadManager.ValidateFilesName(filesList);

                // This method will validate the profileId and metadata and then to find a entry in the profiles list and 
                // returns that profiles list entry information 
                ProfilesListInformation profilesListEntryData = UploadManager.GetProfileEntryMatch(profileId, metaData);
                // The library name from the matched profile entry is used as the list title in the
                // web below.
                string uploadLocation = profilesListEntryData.Document_x0020_Library;

                // Current logged in user
                SPUser currentUser = UserManager.GetCurrentUser();

                // Opens the configured Content Assistant web of the current site collection;
                // disposed when the block ends.
                using (SPWeb spWeb = SPContext.Current.Site.OpenWeb(ContentConstants.ContentAssistantSiteURL))
                {
                    SPList spList = spWeb.Lists[uploadLocation];
                    // Existence checks below address each file as this URL plus the bare file
                    // name.
                    string documentLibraryUrl = spWeb.Url + "/" + uploadLocation;

                    // Site Admins and having Create/Update permissions
                    if (currentUser.IsSiteAdmin || spList.DoesUserHavePermissions(currentUser, SPBasePermissions.AddListItems)
                        || spList.DoesUserHavePermissions(currentUser, SPBasePermissions.EditListItems))
                    {
                        // Check each file existance
                        List<string> overwriteFilesList = new List<string>();
                        List<string> newFilesList = new List<string>();
                        // Every requested name is placed in exactly one of the two lists, by
                        // whether a file of that name already sits in the library root.
                        foreach (string file in filesList)
                        {
                            // Only the name part is used, so a client path such as
                            // C:\docs\report.docx is checked as report.docx.
                            FileInfo fileInfo = new FileInfo(file);
                            string fileName = fileInfo.Name;

                            string documentUrl = documentLibraryUrl + "/" + fileName;
                            // GetFile does not fail for an absent file; Exists reports whether it
                            // is really there.
                            SPFile fileExists = spWeb.GetFile(documentUrl);
                            if (fileExists.Exists)
                            {
                                overwriteFilesList.Add(fileName);
                            }
                            else
                            {
                                newFilesList.Add(fileName);
                            }
                        }

                        // Users with add rights (or site admins) are handled first; with add but
                        // without edit, any existing file makes the whole batch fail, listing
                        // those names.
                        if (currentUser.IsSiteAdmin || spList.DoesUserHavePermissions(currentUser, SPBasePermissions.AddListItems))
                        {
                            if (!spList.DoesUserHavePermissions(currentUser, SPBasePermissions.EditListItems) && overwriteFilesList.Count > 0)
                            {
                                string overwriteFilesString = string.Join(", ", overwriteFilesList.ToArray());
                                string unAuthorizedOverwriteMessage = "You have only create permissions. You are not authorized to overwrite existing file(s) '" + overwriteFilesString + "' to '" + documentLibraryUrl + "' document library.";
                                string unAuthorizedOverwriteLocalMessage = Utilities.GetLocalizedStringWithDefault("$Resources:Dorveren.ContentAssistant," +
                                        "WebParts_ContentAssistant_UploadFileError_UploadingExistingFilesDenied", ContentConstants.ContentAssistantResourceFile, unAuthorizedOverwriteMessage, new object[] { overwriteFilesString, documentLibraryUrl });

                                throw new Exception(unAuthorizedOverwriteLocalMessage);
                            }

                            // With add rights and no conflict, the answer depends only on whether
                            // overwrite confirmation is needed.
                            return CheckFilesOverwrite(spList, documentLibraryUrl, overwriteFilesList);
                        }
                        else if (spList.DoesUserHavePermissions(currentUser, SPBasePermissions.EditListItems))
                        {
                            if (newFilesList.Count > 0)
                            {
                                string newFilesString = string.Join(", ", newFilesList.ToArray());
                                string unAuthorizedNewMessage = "You have only update permissions. You are not authorized to upload new file(s) '" + newFilesString + "' to '" + documentLibraryUrl + "' document library.";
                                string unAuthorizedNewLocalMessage = Utilities.GetLocalizedStringWithDefault("$Resources:Dorveren.ContentAssistant," +
                                        "WebParts_ContentAssistant_UploadFileError_UploadingNewFilesDenied", ContentConstants.ContentAssistantResourceFile, unAuthorizedNewMessage, new object[] { newFilesString, documentLibraryUrl });
                                throw new Exception(unAuthorizedNewLocalMessage);
                            }

                            return CheckFilesOverwrite(spList, documentLibraryUrl, overwriteFilesList);                       
                        }
                        else
                        {
                            return bool.FalseString;
                        }
                    }
                    else
                    {
                        // Reached when the user is neither site admin nor holds add or edit rights
                        // on the library.
                        string unauthorizedUploadMessage = "You are not authorized to upload the file to '" + documentLibraryUrl + "' document library. Please contact your System Administrator.";
                        string unauthorizedUploadLocalMessage = Utilities.GetLocalizedStringWithDefault("$Resources:Dorveren.ContentAssistant," +
                                "WebParts_ContentAssistant_UploadFileError_NotAuthorized", ContentConstants.ContentAssistantResourceFile,
                                unauthorizedUploadMessage, new object[] { documentLibraryUrl });

                        throw new Exception(unauthorizedUploadLocalMessage);
                    }
                }
            }
            catch (Exception exception)
            {                
                // Fallback text for a missing resource; the resource is formatted with the
                // original exception message.
                string uploadFileErrorMessage = "Error occurred while uploading the file(s). System Message - " + exception.Message;
                string uploadFileErrorLocalizedMessage = Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_UploadFileError",
                        ContentConstants.ContentAssistantResourceFile, uploadFileErrorMessage, new object[] { exception.Message });

                ContentLogger.LogToOperations(exception, uploadFileErrorLocalizedMessage);
                // The ErrorPrefix lets callers tell errors apart from the "False" result and from
                // a confirmation question.
                return ContentConstants.ErrorPrefix + uploadFileErrorLocalizedMessage;
            }
        }

        /// <summary>
        /// Validates the keywords json
        /// </summary>
        /// <param name="keywordsJson">keywords json</param>
        public static void ValidateKeywordsJson(string keywordsJson)
        {
            // Requires the top-level keywords object, its business-context entity list and its
            // user keywords all to be present after deserialization.
            ContentAssistantKeywordsData keywordData = SearchUtilities.Deserialize<ContentAssistantKeywordsData>(keywordsJson);
            if (keywordData.contentAssistantKeywords == null || keywordData.contentAssistantKeywords.businessContext.data.entities == null 
                || keywordData.contentAssistantKeywords.userKeywords == null)
            {
                string invalidKeywordsJsonMessage = "The Json format is invalid for the Content Assistant keywords.";
                string invalidKeywordsJsonLocalMessage = ContentUtilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_EditKeywordsJsonFormat_Error",
                        ContentConstants.ContentAssistantResourceFile, invalidKeywordsJsonMessage);
                // The invalid JSON is logged here before throwing, so callers that catch and log
                // again record it twice.
                ContentLogger.LogToOperations(invalidKeywordsJsonLocalMessage);
                throw new Exception(invalidKeywordsJsonLocalMessage);
            }
        }

        /// <summary>
        /// Validates the upload files size and if the upload file size exceeds the maximum file size, then returns an error message
        /// </summary>
        /// <param name="uploadFiles">upload files</param>
        /// <returns>error message, or empty string if all files are valid</returns>
        public static string ValidateUploadFilesSize(HttpFileCollection uploadFiles)
        {                        
            // The web application's maximum file size is held in megabytes.
            int maxFileSize = SPContext.Current.Site.WebApplication.MaximumFileSize;
            // Converted to bytes with 1048576 (1024 × 1024); for example a 250 MB limit gives
            // 262,144,000 bytes.
            int maxFileSizeBytes = maxFileSize * 1048576;
            
            List<string> invalidFileNameList = new List<string>();
            for (int iFile = 0; iFile < uploadFiles.Count; iFile++)
            {
                HttpPostedFile httpPostedFile = uploadFiles[iFile];                                
                int contentLengthBytes = httpPostedFile.ContentLength;

                // Strictly greater, so a file exactly at the limit is accepted.
                if (contentLengthBytes > maxFileSizeBytes)
                {
                    invalidFileNameList.Add(httpPostedFile.FileName);      
                }                
            }
            // All oversize files are reported in one message instead of failing at the first.
            if (invalidFileNameList.Count > 0)
            {
                string invalidFilesString = string.Join(", ", invalidFileNameList.ToArray());      
                string fileArraySizeCheckMessage = "The '" + invalidFilesString + "' file(s) being uploaded exceeds the maximum file size of " + maxFileSize + " MB.";
                string fileArraySizeCheckLocalMessage = Utilities.GetLocalizedStringWithDefault("$Resources:Dorveren.ContentAssistant," +
                        "WebParts_ContentAssistant_UploadFileError_ExceedsMaxFileSize", ContentConstants.ContentAssistantResourceFile, fileArraySizeCheckMessage, new object[] { invalidFilesString, maxFileSize });

                // The size message is wrapped again in the general upload error text, matching the
                // shape CheckFilesExists produces.
                string uploadFileErrorMessage = "Error occurred while uploading the file(s). System Message - " + fileArraySizeCheckLocalMessage;
                string uploadFileErrorLocalizedMessage = Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_UploadFileError",
                        ContentConstants.ContentAssistantResourceFile, uploadFileErrorMessage, new object[] { fileArraySizeCheckLocalMessage });
                return ContentConstants.ErrorPrefix + uploadFileErrorLocalizedMessage;
            }

            // An empty string means every file passed, including when the collection is empty.
            return string.Empty;
        }

        /// <summary>
        /// Gets the cookie keywords in the format 'Type=ID#CompanyReferenceId#Name|Customer=ID#CompanyReferenceId#Name'
        /// </summary>
        /// <param name="keywordsJson">keywords json</param>
        /// <returns>cookie keywords</returns>
        public static string GetCookieKeywords(string keywordsJson)
        {
            // Entities are extracted from the keywords JSON by SearchUtilities, and each formats
            // its own segment.
            List<ContextualEntity> entityList = SearchUtilities.GetContextualEntitiesList(keywordsJson);
            List<string> cookieKeywordsList = new List<string>();

            foreach (ContextualEntity entity in entityList)
            {
                string cookieKeywords = entity.GetCookieKeywords();
                // Entities that yield no cookie text are skipped, so the result has no empty
                // segments between separators.
                if (!string.IsNullOrEmpty(cookieKeywords))
                {
                    cookieKeywordsList.Add(cookieKeywords);
                }
            }

            // Segments are joined with the cookie separator; two entities giving A and B produce
            // A, separator, B, and no entities give an empty string.
            return string.Join(ContentConstants.CookieEntityTypeSeparator, cookieKeywordsList.ToArray());            
        }

        /// <summary>
        /// Checks whether the files can be overwritten and if the overwrite is not possible returns the existing filesList in comma separated format.
        /// </summary>
        /// <param name="docLibrary">Document Libraries</param>
        /// <param name="uploadLocation">Upload location</param>
        /// <param name="existingFilesList">File already exists in the document library</param>
        /// <returns>overwrite confirmation message, or False</returns>
        private static string CheckFilesOverwrite(SPList docLibrary, string uploadLocation, List<string> existingFilesList)
        {
            // Confirmation is asked only when some files exist and versioning is off; with
            // versioning on, UploadInterface forces overwrite so the upload adds a new version
            // instead.
            if (existingFilesList.Count > 0 && !docLibrary.EnableVersioning)
            {
                string existingFilesString = string.Join(", ", existingFilesList.ToArray());
                string existsMessage = "The '" + existingFilesString + "' file(s) already exists in the '" + uploadLocation + "' document library. Would you like to overwrite?";
                string existsLocalMessage = Utilities.GetLocalizedStringWithDefault("$Resources:Dorveren.ContentAssistant," +
                        "WebParts_ContentAssistant_UploadFile_ConfirmFilesOverwrite", ContentConstants.ContentAssistantResourceFile, existsMessage, new object[] { existingFilesString, uploadLocation });

                return existsLocalMessage;
            }

            // bool.FalseString is the text "False", the agreed signal that no confirmation is
            // needed.
            return bool.FalseString;
        }

        /// <summary>
        /// Validates the file names for the characters restrictions given in the ContentConstatns.InvalidCharacters array
        /// </summary>
        /// <param name="filesList">multiple file names</param>
        private static void ValidateFilesName(List<string> filesList)
        {
            // A null or empty list passes without error.
            if (filesList != null && filesList.Count > 0)
            {
                foreach (string file in filesList)
                {
                    // Only the name without extension is checked, so characters in the extension
                    // or directory part are not examined.
                    string fileName = Path.GetFileNameWithoutExtension(file);
                    // Splitting on the invalid sequences yields exactly one piece when none of
                    // them occurs; any occurrence gives two or more pieces.
                    string[] invalidCharacterArray = fileName.Split(ContentConstants.InvalidFileNameChars, StringSplitOptions.None);

                    if (invalidCharacterArray.Length != 1)
                    {
                        // The message lists every invalid sequence separated by spaces, and the
                        // method throws on the first offending name.
                        string invalidChars = string.Join(" ", ContentConstants.InvalidFileNameChars);
                        string invalidCharactersMessage = "At least one of the files being uploaded contains invalid characters in its name. " +
                                                        "Please rename the file(s) and try again. Common invalid characters include the following: " 
                                                        + invalidChars;
                        string invalidCharactersMessageLocal = Utilities.GetLocalizedStringWithDefault("$Resources:Dorveren.ContentAssistant," +
                            "WebParts_ContentAssistant_UploadFileError_InvalidFileNameCharacters", ContentConstants.ContentAssistantResourceFile, invalidCharactersMessage, new object[] { invalidChars });
                        throw new Exception(invalidCharactersMessageLocal);
                    }
                }
            }
        }

        /// <summary>
        /// Gets the profiles list item match from the contextual metadata
        /// </summary>
        /// <param name="profilesListEnteries">list of profiles list entries</param>
        /// <param name="accountingEntity">accounting entity </param>
        /// <param name="location">location</param>
        /// <param name="entityType">entity type</param>
        /// <returns>Profiles list item match</returns>
        private static ProfilesListInformation GetProfileListItemMatch(List<ProfilesListInformation> profilesListEnteries, string accountingEntity, string location, string entityType)
        {
            // Linear scan in list order; the first entry matching all three values wins and null
            // means no match.
            ProfilesListInformation profileListItemMatch = null;
            foreach (ProfilesListInformation profileListItem in profilesListEnteries)
            {
                string profileAccountingEntity = profileListItem.Accounting_x0020_Entity;
                string profileLocation = profileListItem.Location;
                string profileEntityType = profileListItem.Dorveren_x0020_Entity_x0020_Type;

                // All six values must be non-empty, and each pair is compared ordinally ignoring
                // case, so "nyc" matches "NYC" while an empty profile column never matches.
                if (!string.IsNullOrEmpty(accountingEntity) && !string.IsNullOrEmpty(profileAccountingEntity) && 
                    !string.IsNullOrEmpty(location) && !string.IsNullOrEmpty(profileLocation) && 
                    !string.IsNullOrEmpty(entityType) && !string.IsNullOrEmpty(profileEntityType) &&
                    accountingEntity.Equals(profileAccountingEntity, StringComparison.OrdinalIgnoreCase) && 
                    location.Equals(profileLocation, StringComparison.OrdinalIgnoreCase) &&
                    entityType.Equals(profileEntityType, StringComparison.OrdinalIgnoreCase))
                {
                    profileListItemMatch = profileListItem;
                    break;
                }
            }

            return profileListItemMatch;
        }
    }
}
