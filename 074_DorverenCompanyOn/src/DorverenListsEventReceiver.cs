/*
 * Guards a set of configuration lists during SharePoint item events. Add, update and delete in the
 * eight guarded lists are refused for anyone who is not a site collection administrator, who is
 * sent to a custom error page. For administrators, add and update first trim and format-check
 * fields, using the static dictionary that maps each list title to its columns. They then run
 * list-specific checks: fallback mappings are cross-checked against the applications and
 * deployment lists, and composite-key uniqueness is enforced for generic views and help library
 * mappings. Every check reports failure by setting Cancel and ErrorMessage without stopping the
 * checks after it, so when several fail, the last one's message is the one kept.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using Dorveren.CompanyOn.Core;

namespace Dorveren.CompanyOn
{
    /// <summary>
    /// List Item Events
    /// </summary>
    public class DorverenListsEventReceiver : SPItemEventReceiver
    {
        /// <summary>
        /// Internal field names use SharePoint's "_x0020_" encoding for a space, so this is the
        /// column whose display name is "Logical ID".
        /// </summary>
        private const string LOGICALIDFIELDNAME = "Logical_x0020_ID";
        private const string FALLBACKLOGICALIDFIELDNAME = "FallbackLogicalID";
        /// <summary>
        /// These resource keys are passed to Utilities.GetLocalizedString together with
        /// Constants.CompanyOnResourceFile to produce the text shown when a check cancels the
        /// event.
        /// </summary>
        private const string LOGICALIDERRORKEY = "$Resources:Shell_LogicalId_Invalid_Format";
        private const string LOGICALIDNOTEXISTSKEY = "$Resources:Shell_LogicalId_Not_Exists";
        private const string LOGICALIDFALLBACKIDDUPKEY = "$Resources:Shell_LogicalId_FallbackID_Dup";
        private const string LOGICALIDFALLBACKNOTPRESENTINDEPLOYMENTS = "$Resources:Shell_FallbackID_NotPresentInDeployments";
        private const string LOGICALIDINCOMINGPRESENTINDEPLOYMENTS = "$Resources:Shell_IncomingID_PresentInDeployments";
        private const string LOGICALIDPREFIXFIELDNAME = "LogicalID_x0020_Prefix";
        private const string LOGICALIDPREFIXERRORKEY = "$Resources:Shell_LogicalIdPrefix_Invalid_Format";
        private const string ISSHAREPOINTAPPERRORKEY = "$Resources:Shell_Is_Sharepoint_Application_Error";
        private const string GENERIC_VIEW_COMPOSITE_PRIMARY_KEY_ERROR = "$Resources:Shell_Generic_View_Composite_Primary_key_Error";
        private const string HELP_LIB_MAPPING_UNIQUE_KEY_ERROR = "$Resources:Shell_Help_Library_Unique_key_Error";

        //Add Update And Delete Error Messages
        private const string NOT_AUTHORIZED_ADD_ERROR = "$Resources:Shell_Not_Authorized_Add_Error";
        private const string NOT_AUTHORIZED_UPDATE_ERROR = "$Resources:Shell_Not_Authorized_Update_Error";
        private const string NOT_AUTHORIZED_DELETE_ERROR = "$Resources:Shell_Not_Authorized_Delete_Error";

        /// <summary>
        /// Checked in this order by ValidateListValues, and only for lists whose column set
        /// contains the name. The fallback list contains both, so ValidateLogicalId and its
        /// cross-list checks run twice for one item, once for each field.
        /// </summary>
        private string[] logicalIdFieldNames = new string[] { "Logical_x0020_ID", "FallbackLogicalID" };

        //Dictionary used to hold the list of fields used for validating each list
        private static Dictionary<string, List<string>> dorverenListColumnNames = new Dictionary<string, List<string>>() { 
            { Constants.ApplicationDeploymentListName, new List<string> { "Title", "DorverenSiteLookup", "Logical_x0020_ID", "ERP_x0020_Version", "Hostname", "Context","TenantId"}},
            { Constants.ApplicationViewsListName, new List<string> { "Title", "LogicalID_x0020_Prefix", "ERP_x0020_Version", "View_x0020_ID", "URL_x0020_Template" } },
            { Constants.ApplicationsListName, new List<string> { "Title", "LogicalID_x0020_Prefix", "ERP_x0020_Version", "Context", "DrillbackMethod", "FavortiesMethod", "NavigationMethod" } },
            { Constants.ApplicationLanguageFallbackViewName, new List<string> { "Title", "LogicalID_x0020_Prefix", "ERP_x0020_Version", "LocaleIdentifier", "FallbackLanguageCode" } },
            { Constants.ApplicationVersionCompatibiltyViewName, new List<string> { "Title", "LogicalID_x0020_Prefix", "ERP_x0020_Version", "BackwardCompatibilityVersion" } },
            { Constants.ApplicationLogicalIdFallbackListName, new List<string> { "Title", "Logical_x0020_ID", "FallbackLogicalID", "ERP_x0020_Version" } },
            { Constants.DorverenApplicationGenericViews, new List<string> { "Title", "LogicalID_x0020_Prefix","Version", "View_x0020_Id" } }

        };

        #region List Item Events Overrides

        //Override the ItemAdding method
        public override void ItemAdding(SPItemEventProperties properties)
        {
            // Opens the web once per event, even for lists that are not guarded, because the admin
            // check runs before the title comparison.
            bool isSiteAdmin = IsCurrentUserSiteAdmin(properties);
            // && binds tighter than ||, so this is true only for a non-admin editing one of the
            // eight listed titles; lists not named here pass straight to validation for every
            // user.
            if (!isSiteAdmin && properties.ListTitle.Equals(Constants.ApplicationDeploymentListName) ||
                 !isSiteAdmin && properties.ListTitle.Equals(Constants.DorverenApplicationGenericViews) ||
                 !isSiteAdmin && properties.ListTitle.Equals(Constants.ApplicationHelpLibraryMapping) ||
                 !isSiteAdmin && properties.ListTitle.Equals(Constants.ApplicationLanguageFallbackViewName) ||
                 !isSiteAdmin && properties.ListTitle.Equals(Constants.ApplicationLogicalIdFallbackListName) ||
                 !isSiteAdmin && properties.ListTitle.Equals(Constants.ApplicationVersionCompatibiltyViewName) ||
                 !isSiteAdmin && properties.ListTitle.Equals(Constants.ApplicationViewsListName) ||
                 !isSiteAdmin && properties.ListTitle.Equals(Constants.ApplicationsListName))
            {
                // The localized text is appended unencoded to the redirect URL as the Error query
                // parameter.
                string errorMessage = Utilities.GetLocalizedString(NOT_AUTHORIZED_ADD_ERROR, Constants.CompanyOnResourceFile);
                properties.Cancel = true;
                // CancelWithRedirectUrl makes SharePoint send the user to RedirectUrl instead of
                // showing an inline error.
                properties.Status = SPEventReceiverStatus.CancelWithRedirectUrl;
                properties.RedirectUrl = "/_layouts/Dorveren.CompanyOn/ASP/CustomErrorMessage.aspx?Error=" + errorMessage;
            }
            else
            {
                // Validation runs after the base call and may still cancel the event by setting
                // properties.Cancel.
                base.ItemAdding(properties);

                //Validate the list values
                ValidateListValues(properties);

                //If List == ApplicationDeployment then validate if the incoming item is sharepoint item or not
                if (!string.IsNullOrEmpty(properties.ListTitle) && properties.ListTitle.Equals(Constants.ApplicationDeploymentListName))
                {
                    // Only the deployment list gets the SharePoint-application check, and it runs
                    // even if ValidateListValues has already cancelled the event.
                    ValidateSharepointApp(properties);
                }
                //If List == DorverenApplicationGenericViews then validate for composite primary key errors
                if (!string.IsNullOrEmpty(properties.ListTitle) && properties.ListTitle.Equals(Constants.DorverenApplicationGenericViews))
                {
                    ValidateApplicationGenericViews(properties);
                }
                //If List == ApplicationHelpLibraryMapping then validate for composite primary key errors
                if (!string.IsNullOrEmpty(properties.ListTitle) && properties.ListTitle.Equals(Constants.ApplicationHelpLibraryMapping))
                {
                    // The help library mapping list is not in the column dictionary, so this
                    // method is the only validation it receives on add.
                    ValidateApplicationHelpLibraryMapping(properties);
                }
            }
        }

        /// <summary>
        ///  Validating Application Help Library Mapping List
        /// </summary>
        /// <param name="properties"></param>
        private void ValidateApplicationHelpLibraryMapping(SPItemEventProperties properties)
        {
            // Called from both ItemAdding and ItemUpdating; the same code handles both cases by
            // testing properties.ListItem.
            Logger.TraceToDeveloper("Validatating " + properties.ListTitle, 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
            // The using statement wraps the whole if block, so the web is disposed only after the
            // query and checks have finished.
            using (SPWeb web = properties.OpenWeb())
            if (web != null)
            {
                SPListCollection listCollection = web.Lists;
                if (listCollection != null)
                {
                    // The variable name says view list, but it holds the help library mapping list
                    // itself; its contents are searched for an existing row with the same key.
                    SPList applicationViewList = listCollection.TryGetList(Constants.ApplicationHelpLibraryMapping);
                    SPQuery query = new SPQuery();

                    //Get Incoming Property values
                    string appLogicalID = (string)properties.AfterProperties["Application_x0020_Logical_x0020_"];

                    //If validation for LogicalIdStr fails
                    if (!ValidateLogicalIdString(appLogicalID, 2))
                    {
                        properties.Cancel = true;
                        properties.ErrorMessage = Utilities.GetLocalizedString(LOGICALIDERRORKEY, Constants.CompanyOnResourceFile);
                        return;
                    }

                    // SecurityElement.Escape encodes XML special characters such as & and <, so
                    // the incoming value stays a literal inside the CAML Value element.
                    query.Query = "<Where><Eq>" +
                                      "<FieldRef Name='Application_x0020_Logical_x0020_'/>" +
                                      "<Value Type='Text'>" + System.Security.SecurityElement.Escape(appLogicalID) + "</Value>" +
                                      "</Eq></Where>";

                    SPListItemCollection items = applicationViewList.GetItems(query);
                    // Any match means the key is already used, unless the match is the item being
                    // updated.
                    if (items != null && items.Count > 0)
                    {

                        //During add Operation listItem will be null
                        if (properties.ListItem == null)
                        {
                            // On add there is no existing item, so any match at all is a
                            // duplicate.
                            properties.Cancel = true;
                            properties.ErrorMessage = Utilities.GetLocalizedString(HELP_LIB_MAPPING_UNIQUE_KEY_ERROR, Constants.CompanyOnResourceFile);
                        }
                        else if (items[0] != null && items[0]["UniqueId"].ToString() != properties.ListItem["UniqueId"].ToString())
                        {
                            // On update, only the first match is compared by UniqueId; if it is
                            // the item being edited, the save is allowed.
                            properties.Cancel = true;
                            properties.ErrorMessage = Utilities.GetLocalizedString(HELP_LIB_MAPPING_UNIQUE_KEY_ERROR, Constants.CompanyOnResourceFile);
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Validating Application Generic Views List
        /// </summary>
        /// <param name="properties"></param>
        private void ValidateApplicationGenericViews(SPItemEventProperties properties)
        {
            // Uses the same add-versus-update logic as the help library check, but the key is
            // composite.
            Logger.TraceToDeveloper("Validatating " + properties.ListTitle, 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
            using (SPWeb web = properties.OpenWeb())
            if (web != null)
            {
                SPListCollection listCollection = web.Lists;
                if (listCollection != null)
                {
                    // TryGetList returns null when no list has this title.
                    SPList applicationViewList = listCollection.TryGetList(Constants.DorverenApplicationGenericViews);
                    SPQuery query = new SPQuery();

                    //Get Incoming Property values
                    string logicalIdPrefix = (string)properties.AfterProperties["LogicalID_x0020_Prefix"];
                    // Read straight from AfterProperties, so on add these are the values
                    // ValidateListValues has already trimmed; the trim list for this list does not
                    // include Version.
                    string version = (string)properties.AfterProperties["Version"];
                    string viewId = (string)properties.AfterProperties["View_x0020_Id"];

                    query.Query = "<Where><And><And><Eq>" +
                                      "<FieldRef Name='LogicalID_x0020_Prefix'/>" +
                                      "<Value Type='Text'>" + System.Security.SecurityElement.Escape(logicalIdPrefix) + "</Value>" +
                                      "</Eq><Eq>" +
                                      "<FieldRef Name='Version'/>" +
                                      "<Value Type='Text'>" + System.Security.SecurityElement.Escape(version) + "</Value>" +
                                      "</Eq></And><Eq>" +
                                      "<FieldRef Name='View_x0020_Id'/>" +
                                      "<Value Type='Text'>" + System.Security.SecurityElement.Escape(viewId) + "</Value>" +
                                      "</Eq></And></Where>";

                    // Any returned row shares the full composite key with the incoming values.
                    SPListItemCollection items = applicationViewList.GetItems(query);
                    //Check if Items Count is greater than 0 then cancel with error
                    if (items != null && items.Count > 0)
                    {
                        //During add Operation listItem will be null
                        if (properties.ListItem == null)
                        {
                            // Adding a second row with an existing composite key is refused.
                            properties.Cancel = true;
                            properties.ErrorMessage = Utilities.GetLocalizedString(GENERIC_VIEW_COMPOSITE_PRIMARY_KEY_ERROR, Constants.CompanyOnResourceFile);
                        }
                        else if (items[0] != null && items[0]["UniqueId"].ToString() != properties.ListItem["UniqueId"].ToString())
                        {
                            // On update the row may keep its own key; only a different first match
                            // counts as a clash.
                            properties.Cancel = true;
                            properties.ErrorMessage = Utilities.GetLocalizedString(GENERIC_VIEW_COMPOSITE_PRIMARY_KEY_ERROR, Constants.CompanyOnResourceFile);
                        }
                    }
                }
            }

        }
        
        /// <summary>
        /// Validating weather the incoming item is sharepoint item or not
        /// </summary>
        /// <param name="properties"></param>
        private static void ValidateSharepointApp(SPItemEventProperties properties)
        {
            //Gathering Necessary information from the AfterProperties
            string siteLookup = (string)properties.AfterProperties["DorverenSiteLookup"];
            // Read after ValidateListValues has trimmed it, because Logical_x0020_ID is in the
            // deployment list's column set.
            string logicalId = (string)properties.AfterProperties["Logical_x0020_ID"];

            // Logs both incoming values before deciding whether the check applies.
            Logger.TraceToDeveloper("Validating siteLookup and Logical Id Prefix " + siteLookup + "," + logicalId + " in deploytments list", 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
            // The check only applies when no site lookup is set; a deployment row with a site
            // lookup skips it entirely.
            if (string.IsNullOrEmpty(siteLookup))
            {
                // Opened only when needed and disposed when the if block ends.
                using (SPWeb web = properties.OpenWeb())
                if (web != null)
                {
                    // Both the web and its list collection are tested for null before the
                    // applications list is used.
                    SPListCollection listCollection = web.Lists;
                    if (listCollection != null)
                    {
                        //Getting the Applications list from list collecton
                        SPList applicationsList = listCollection.TryGetList(Constants.ApplicationsListName);
                        // iterate through the list items                       
                        foreach (SPListItem item in applicationsList.GetItems())
                        {
                            //Get each item's logicalID Prefix
                            string fieldValue = (string)item[LOGICALIDPREFIXFIELDNAME];
                            //Compare item logical id with field value and if matches break
                            if (Utilities.StringStartsWith(logicalId, fieldValue))
                            {
                                // Read only from the first applications row whose prefix matches;
                                // that row alone decides the outcome.
                                bool isShareApp = (bool)item["IsSharepointApp"];
                                Logger.TraceToDeveloper("Found application item with logicalid prefix" + fieldValue + " and isShareApp " + isShareApp, 0,
                                TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                                if (!isShareApp)
                                {
                                    // A match that is not a SharePoint application accepts the
                                    // deployment and ends the scan.
                                    break;
                                }
                                else
                                {
                                    // A deployment without a site lookup is rejected if its
                                    // logical id belongs to a SharePoint application.
                                    properties.Cancel = true;
                                    properties.ErrorMessage = Utilities.GetLocalizedString(ISSHAREPOINTAPPERRORKEY, Constants.CompanyOnResourceFile);
                                    break;
                                }

                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Validate list values based on their list types
        /// </summary>
        /// <param name="properties"></param>
        private void ValidateListValues(SPItemEventProperties properties)
        {
            // Stays null for a blank title or for a list missing from the dictionary, and then no
            // trimming or format checks run.
            List<string> fieldNamesList = null;
            if (!string.IsNullOrEmpty(properties.ListTitle))
            {
                // TryGetValue sets the out value to null when the title is not a key.
                dorverenListColumnNames.TryGetValue(properties.ListTitle, out fieldNamesList);
            }
            // Lists without an entry, such as the help library mapping list, skip every step
            // below.
            if (fieldNamesList != null)
            {
                // Traces the list title before the per-field trimming begins.
                Logger.TraceToDeveloper("Processing List " + properties.ListTitle, 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);

                //Trim all the string values
                foreach (string fieldName in fieldNamesList)
                {
                    TrimValue(properties, fieldName);
                }

                //Validate logicalid
                foreach (string logicalIdField in logicalIdFieldNames)
                {
                    // Only the logical id fields present in this list's column set are validated.
                    if (fieldNamesList.Contains(logicalIdField))
                    {
                        ValidateLogicalId(properties, logicalIdField);
                    }
                }

                //Validate prefixid
                if (fieldNamesList.Contains(LOGICALIDPREFIXFIELDNAME))
                {
                    // Present for the views, applications, language fallback, version
                    // compatibility and generic views lists.
                    ValidateLogicalIdPrefix(properties);
                }
            }
        }

        /// <summary>
        /// Validate Logical ID Prefix based on the equation below
        /// //lid://DorverenFinancials.1/
        /// </summary>
        /// <param name="spItemEventProperties"></param>
        private void ValidateLogicalIdPrefix(SPItemEventProperties properties)
        {
            //Obtain the logical id from the AfterProperties in the event handler
            string logicalId = (string)properties.AfterProperties["LogicalID_x0020_Prefix"];
            // Traces the value after it has already been trimmed.
            Logger.TraceToDeveloper("Validating Logical Id Prefix " + logicalId, 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
            if (!ValidateLogicalIdString(logicalId, 1))
            {
                // Cancels but does not return, so later checks in the same event still run.
                properties.Cancel = true;
                properties.ErrorMessage = Utilities.GetLocalizedString(LOGICALIDPREFIXERRORKEY, Constants.CompanyOnResourceFile);
            }
        }

        /// <summary>
        ///  Validates the logical ID based on its logical Id Prefix
        ///  lid://myapp.0.w5asdf3aa5.a_1234
        /// </summary>
        /// <param name="spItemEventProperties"></param>
        private void ValidateLogicalId(SPItemEventProperties properties, string lid)
        {
            // The lid argument is a field name from logicalIdFieldNames, not a logical id value.
            string logicalId = string.Empty;

            //Obtain the logical id from the AfterProperties in the event handler
            logicalId = (string)properties.AfterProperties[lid];

            // Logs the value read from the field named by lid.
            Logger.TraceToDeveloper("Validating Logical Id " + logicalId, 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
            if (!ValidateLogicalIdString(logicalId, 2))
            {
                // A badly formatted id skips all the cross-list checks below.
                properties.Cancel = true;
                properties.ErrorMessage = Utilities.GetLocalizedString(LOGICALIDERRORKEY, Constants.CompanyOnResourceFile);
            }
            else
            {
                //Additional Validation for Fallback Id Mapping list
                if (properties.ListTitle.Equals(Constants.ApplicationLogicalIdFallbackListName))
                {
                    //Obtain the fallback logical id from the AfterProperties in the event handler
                    string fallbackLogicalId = (string)properties.AfterProperties["FallbackLogicalID"];
                    // Both ids are reread here whichever field lid names, so the comparisons below
                    // are the same on both passes. Only the applications lookup uses logicalId,
                    // which holds the logical id on the first pass and the fallback id on the
                    // second.
                    string incomingLogicalID = (string)properties.AfterProperties["Logical_x0020_ID"];
                    //Check if the fallback id is not equal to the logicalid
                    if (incomingLogicalID.Equals(fallbackLogicalId))
                    {
                        // A mapping whose fallback equals its own logical id is refused.
                        properties.Cancel = true;
                        properties.ErrorMessage = Utilities.GetLocalizedString(LOGICALIDFALLBACKIDDUPKEY, Constants.CompanyOnResourceFile);

                    }
                    else
                    {
                        //Check if the logical id exists in the applications item of the list
                        if (!LogicalIdExistsInApplications(properties, logicalId))
                        {
                            // The value of the field being checked must contain some applications
                            // row's prefix.
                            properties.Cancel = true;
                            properties.ErrorMessage = Utilities.GetLocalizedString(LOGICALIDNOTEXISTSKEY, Constants.CompanyOnResourceFile);
                        }
                        else
                        {
                            // The fallback must already have at least one deployment row.
                            if (!ValidateFallbackLogicalId(properties, fallbackLogicalId))
                            {
                                // Reported when the fallback id has no matching deployment row.
                                properties.Cancel = true;
                                properties.ErrorMessage = Utilities.GetLocalizedString(LOGICALIDFALLBACKNOTPRESENTINDEPLOYMENTS, Constants.CompanyOnResourceFile);
                            }
                            else if (!ValidateIncomingLogicalId(properties, incomingLogicalID))
                            {
                                // The incoming id must not already be deployed; it is only mapped
                                // when no deployment exists for it.
                                properties.Cancel = true;
                                properties.ErrorMessage = Utilities.GetLocalizedString(LOGICALIDINCOMINGPRESENTINDEPLOYMENTS, Constants.CompanyOnResourceFile);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Method to trim incoming field values
        /// </summary>
        /// <param name="properties"></param>
        /// <param name="fieldName"></param>
        private void TrimValue(SPItemEventProperties properties, string fieldName)
        {
            // Get the incoming property value
            string fieldValue = (string)properties.AfterProperties[fieldName];
            // trim the value if it exists
            if (!string.IsNullOrEmpty(fieldValue))
            {
                // Null or empty values are left untouched and not logged.
                Logger.TraceToDeveloper("Trimming value for field " + fieldName + " and value " + fieldValue, 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                // Writing back to AfterProperties is what makes the trimmed value the one that
                // gets saved.
                properties.AfterProperties[fieldName] = fieldValue.Trim();
            }
        }

        //Override the ItemUpdating method
        public override void ItemUpdating(SPItemEventProperties properties)
        {
            // Same authorization rule and list set as ItemAdding, but with the update message.
            bool isSiteAdmin = IsCurrentUserSiteAdmin(properties);
            if (!isSiteAdmin && properties.ListTitle.Equals(Constants.ApplicationDeploymentListName) ||
                !isSiteAdmin && properties.ListTitle.Equals(Constants.DorverenApplicationGenericViews) ||
                !isSiteAdmin && properties.ListTitle.Equals(Constants.ApplicationHelpLibraryMapping) ||
                !isSiteAdmin && properties.ListTitle.Equals(Constants.ApplicationLanguageFallbackViewName) ||
                !isSiteAdmin && properties.ListTitle.Equals(Constants.ApplicationLogicalIdFallbackListName) ||
                !isSiteAdmin && properties.ListTitle.Equals(Constants.ApplicationVersionCompatibiltyViewName) ||
                !isSiteAdmin && properties.ListTitle.Equals(Constants.ApplicationViewsListName) ||
                !isSiteAdmin && properties.ListTitle.Equals(Constants.ApplicationsListName))
            {
                // Localized the same way as on add, then appended as the Error query parameter.
                string errorMessage = Utilities.GetLocalizedString(NOT_AUTHORIZED_UPDATE_ERROR, Constants.CompanyOnResourceFile);
                properties.Cancel = true;
                properties.Status = SPEventReceiverStatus.CancelWithRedirectUrl;
                // The non-admin edit is cancelled and the user is redirected to the custom error
                // page.
                properties.RedirectUrl = "/_layouts/Dorveren.CompanyOn/ASP/CustomErrorMessage.aspx?Error=" + errorMessage;
            }
            else
            {

                // From here the steps match ItemAdding; on update properties.ListItem is set,
                // which the uniqueness checks rely on.
                base.ItemUpdating(properties);

                // Retrims and revalidates on every update, not only when the logical id columns
                // change.
                ValidateListValues(properties);

                //If List == ApplicationDeployment then validate if the incoming item is sharepoint item or not
                if (!string.IsNullOrEmpty(properties.ListTitle) && properties.ListTitle.Equals(Constants.ApplicationDeploymentListName))
                {
                    // Applies the same site-lookup rule on update as on add.
                    ValidateSharepointApp(properties);
                }

                //If List == DorverenApplicationGenericViews then validate for composite primary key errors
                if (!string.IsNullOrEmpty(properties.ListTitle) && properties.ListTitle.Equals(Constants.DorverenApplicationGenericViews))
                {
                    ValidateApplicationGenericViews(properties);
                }
                //If List == ApplicationHelpLibraryMapping then validate for composite primary key errors
                if (!string.IsNullOrEmpty(properties.ListTitle) && properties.ListTitle.Equals(Constants.ApplicationHelpLibraryMapping))
                {
                    ValidateApplicationHelpLibraryMapping(properties);
                }
            }
        }

        //Override the ItemDeleting method
        public override void ItemDeleting(SPItemEventProperties properties)
        {
            // Delete uses the same eight-list authorization gate.
            bool isSiteAdmin = IsCurrentUserSiteAdmin(properties);
            if (!isSiteAdmin && properties.ListTitle.Equals(Constants.ApplicationDeploymentListName) ||
                !isSiteAdmin && properties.ListTitle.Equals(Constants.DorverenApplicationGenericViews) ||
                !isSiteAdmin && properties.ListTitle.Equals(Constants.ApplicationHelpLibraryMapping) ||
                !isSiteAdmin && properties.ListTitle.Equals(Constants.ApplicationLanguageFallbackViewName) ||
                !isSiteAdmin && properties.ListTitle.Equals(Constants.ApplicationLogicalIdFallbackListName) ||
                !isSiteAdmin && properties.ListTitle.Equals(Constants.ApplicationVersionCompatibiltyViewName) ||
                !isSiteAdmin && properties.ListTitle.Equals(Constants.ApplicationViewsListName) ||
                !isSiteAdmin && properties.ListTitle.Equals(Constants.ApplicationsListName))
            {
                // Uses the delete-specific message key.
                string errorMessage = Utilities.GetLocalizedString(NOT_AUTHORIZED_DELETE_ERROR, Constants.CompanyOnResourceFile);
                properties.Cancel = true;
                properties.Status = SPEventReceiverStatus.CancelWithRedirectUrl;
                // Unlike add and update, the redirect also passes the list's default view URL,
                // under the parameter name RediretUrl as written.
                properties.RedirectUrl = "/_layouts/Dorveren.CompanyOn/ASP/CustomErrorMessage.aspx?Error=" + errorMessage + "&RediretUrl=" + properties.List.DefaultViewUrl;
            }
            else
            {
                // Administrators may delete without any further validation.
                base.ItemDeleting(properties);
            }
        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// Opens its own web and disposes it before returning, so the caller gets only the flag.
        /// </summary>
        private static bool IsCurrentUserSiteAdmin(SPItemEventProperties properties)
        {
            using (SPWeb web = properties.OpenWeb())
            {
                // Reads the site collection administrator flag of the user who raised the event.
                return web.CurrentUser.IsSiteAdmin;
            }
        }

        /// <summary>
        /// Validate the logical id against the id
        /// </summary>
        /// <param name="logicalIdStr"></param>
        /// <returns></returns>
        private bool ValidateLogicalIdString(string logicalIdStr, int expectedDotCount)
        {
            // Starts as valid, so a null or empty string is accepted; only non-empty values are
            // format-checked.
            bool validationResult = true;
            if (!string.IsNullOrEmpty(logicalIdStr))
            {
                //Check if logical id starts with lid://
                if (!Utilities.StringStartsWith(logicalIdStr, "lid://"))
                {
                    validationResult = false;
                }
                if (validationResult)
                {
                    // Splitting on '.' counts the scheme part as a segment, so n dots give n+1
                    // parts.
                    string[] parts = logicalIdStr.Split('.');
                    //Check if after splitting we have the right number of parts
                    if (parts.Length != expectedDotCount + 1)
                    {
                        // Too many or too few dots both fail.
                        validationResult = false;
                    }
                    else
                    {
                        foreach (string part in parts)
                        {
                            if (string.IsNullOrEmpty(part))
                            {
                                validationResult = false;
                                // One empty segment is enough, so the scan stops.
                                break;
                            }
                        }
                    }
                }
            }
            // True means either an empty input or one that passed every rule.
            return validationResult;
        }

        /// <summary>
        /// Checks if applications list products contains the incoming logical id from a FallbackIDMapping 
        /// </summary>
        /// <param name="properties"></param>
        /// <param name="logicalId"></param>
        /// <returns></returns>
        private bool LogicalIdExistsInApplications(SPItemEventProperties properties, string logicalId)
        {
            // Stays false when the web, the lists or the applications list cannot be found, or
            // when no prefix matches.
            bool idExists = false;
            // The web is disposed after the if block, once the scan is done.
            using (SPWeb web = properties.OpenWeb())
            if (web != null)
            {
                SPListCollection listCollection = web.Lists;
                if (listCollection != null)
                {
                    // Found by scanning titles and then fetched by ID with metadata, rather than
                    // by TryGetList.
                    SPList applicationsList = null;
                    foreach (SPList list in listCollection)
                    {
                        if (list.Title.Equals(Constants.ApplicationsListName))
                        {
                            // Iterating over the collection is needed to find the list's ID.
                            applicationsList = listCollection.GetList(list.ID, true);
                            break;
                        }
                    }
                    if (applicationsList != null)
                    {
                        // Reads every applications row; there is no query filter.
                        SPListItemCollection items = applicationsList.GetItems();
                        if (items != null)
                        {
                            // Any exception during the scan is logged and swallowed, and the
                            // method returns whatever it had found by then.
                            try
                            {
                                foreach (SPListItem item in items)
                                {
                                    // Cast directly to string, so a row without a prefix value
                                    // yields null.
                                    string fieldValue = (string)item[LOGICALIDPREFIXFIELDNAME];
                                    if (logicalId.IndexOf(fieldValue) != -1)
                                    {
                                        // The first row that matches is enough.
                                        idExists = true;
                                        break;
                                    }
                                }
                            }
                            catch (Exception ex)
                            {

                                // Only the stack trace is logged, not the exception message.
                                Logger.TraceToDeveloper("Excep: " + ex.StackTrace, 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                            }
                        }
                    }
                    else
                    {
                        // Logged when no list with the applications title exists in the web.
                        Logger.TraceToDeveloper("Unable to get List: " + Constants.ApplicationsListName, 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                    }
                }
            }
            // False when the scan found no match or stopped early.
            return idExists;
        }

        /// <summary>
        /// Validates if the incoming logical id is present in the Deployments list
        /// </summary>
        /// <param name="properties"></param>
        /// <param name="fallbackId"></param>
        /// <returns></returns>
        private bool ValidateFallbackLogicalId(SPItemEventProperties properties, string fallbackId)
        {
            // Starts true and is set false only when no deployment row exists for the fallback id.
            bool result = true;
            // Traced at verbose severity along with the fallback id being checked.
            Logger.TraceToDeveloper("Validating FallbackLogicalId for list  " + Constants.ApplicationLogicalIdFallbackListName + " and logicalid " + fallbackId, 0, TraceSeverity.Verbose, Constants.DorverenCompanyOnLoggingAreaCategory);
            // The helper is given this web, so the returned items are used before the web is
            // disposed.
            using (SPWeb web = properties.OpenWeb())
            {
                // Returns null when the deployment list is missing.
                SPListItemCollection items = GetDeploymentItemsForLogicalId(web, fallbackId);
                // A missing deployment list and a list with no matching rows are treated alike, as
                // failures.
                if (items == null || items.Count == 0)
                {
                    Logger.TraceToDeveloper("Cannot find deployment item for logicalid " + fallbackId, 0, TraceSeverity.Verbose, Constants.DorverenCompanyOnLoggingAreaCategory);
                    // The caller then cancels with the not-present-in-deployments message.
                    result = false;
                }
            }
            // True only if at least one deployment row uses the fallback id.
            return result;
        }

        /// <summary>
        /// The inverse of ValidateFallbackLogicalId: it passes only when the incoming id has no
        /// deployment row, and a missing deployment list counts as a pass.
        /// </summary>
        private bool ValidateIncomingLogicalId(SPItemEventProperties properties, string incomingLogicalId)
        {
            // Starts true and is set false only when deployment rows exist.
            bool result = true;
            Logger.TraceToDeveloper("Validating incomingLogicalId for list  " + Constants.ApplicationLogicalIdFallbackListName + " and logicalid " + incomingLogicalId, 0, TraceSeverity.Verbose, Constants.DorverenCompanyOnLoggingAreaCategory);
            using (SPWeb web = properties.OpenWeb())
            {
                // Same equality query on Logical_x0020_ID as the fallback check.
                SPListItemCollection items = GetDeploymentItemsForLogicalId(web, incomingLogicalId);
                // Any existing deployment row for the incoming id fails the check.
                if (items != null && items.Count > 0)
                {
                    Logger.TraceToDeveloper("Cannot find deployment item for logicalid " + incomingLogicalId, 0, TraceSeverity.Verbose, Constants.DorverenCompanyOnLoggingAreaCategory);
                    // The caller then cancels with the incoming-id-present-in-deployments message.
                    result = false;
                }
            }
            return result;
        }

        /// <summary>
        /// Helper method to get deployment Items for logical Id
        /// </summary>
        /// <param name="currentWeb"></param>
        /// <param name="logicalId"></param>
        /// <returns></returns>
        private SPListItemCollection GetDeploymentItemsForLogicalId(SPWeb currentWeb, string logicalId)
        {
            // Stays null if the deployment list is missing, and callers test for this.
            SPListItemCollection collection = null;
            // TryGetList returns null rather than throwing when the title is absent.
            SPList deploymentList = currentWeb.Lists.TryGetList(Constants.ApplicationDeploymentListName);
            // Logs the list object itself, which may be null.
            Logger.TraceToDeveloper("Obtained deployments list " + deploymentList, 0, TraceSeverity.Verbose, Constants.DorverenCompanyOnLoggingAreaCategory);
            if (deploymentList != null)
            {
                // A default SPQuery returns the matching rows with the list's default row limit
                // settings.
                SPQuery qry = new SPQuery();
                // Exact equality match on the logical id column, with the value XML-escaped so it
                // stays literal text inside the CAML.
                qry.Query = "<Where><Eq><FieldRef Name='Logical_x0020_ID'/><Value Type='Text'>" + System.Security.SecurityElement.Escape(logicalId) + "</Value></Eq></Where>";
                // Runs the query against the deployment list only.
                collection = deploymentList.GetItems(qry);
            }
            // Either null or the matched rows, possibly an empty collection.
            return collection;
        }

        #endregion

    }
}
