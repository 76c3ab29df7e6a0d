/*
 * Validates items being added to or updated in the Content Assistant profile list: the library
 * named in an item's Document Library field must exist on the Content Assistant site, be a
 * document library and contain the Keywords field. Any failure, including a lookup that throws,
 * cancels the operation and sets the error message SharePoint shows; items in other lists pass
 * unchecked.
 */
using System;
using Dorveren.WebParts.ContentAssistant.Classes.Core;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Utilities;

namespace Dorveren.WebParts.ContentAssistant.ListEvents
{
    /// <summary>
    /// List Item Events
    /// </summary>
    public class ConfigurationListsEventReceiver : SPItemEventReceiver
    {
        #region Public Methods

        /// <summary>
        /// An item is being added.
        /// </summary>
        public override void ItemAdding(SPItemEventProperties properties)
        {
            base.ItemAdding(properties);

            // Runs in the synchronous adding event, so setting Cancel stops the item from being
            // saved.
            this.ValidateListItemProperties(properties);
        }

        /// <summary>
        /// An item is being updated.
        /// </summary>
        public override void ItemUpdating(SPItemEventProperties properties)
        {
            base.ItemUpdating(properties);

            // Updates are checked the same way, so an edit cannot point a profile at an unsuitable
            // library.
            this.ValidateListItemProperties(properties);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Validates the list item properties.
        /// </summary>
        /// <param name="properties">The properties.</param>
        private void ValidateListItemProperties(SPItemEventProperties properties)
        {
            if (properties.List != null)
            {
                // Only the profile list is checked, matched by its exact title.
                if (properties.List.Title.Equals(ContentConstants.DorverenContentAssistantProfileList))
                {
                    try
                    {
                        // AfterProperties holds the values being saved; if the field is missing,
                        // the ToString call throws and the catch cancels with that exception's
                        // message.
                        var documentLibrary = properties.AfterProperties["Document_x0020_Library"].ToString();
                        
                        this.CheckKeywordsEnabledDocumentLibrary(properties, documentLibrary);
                    }
                    catch (Exception ex)
                    {
                        properties.Cancel = true;
                        properties.ErrorMessage = ex.Message;
                    }
                }
            }
        }
        /// <summary>
        /// Checks Metadata field in Document Library. If not Metadata enabled rollback list item operations
        /// </summary>
        /// <param name="properties">The properties.</param>
        /// <param name="documentLibrary">The document library.</param>
        private void CheckKeywordsEnabledDocumentLibrary(SPItemEventProperties properties, string documentLibrary)
        {
            try
            {
                // The site belongs to the event context; only the web opened here is disposed.
                SPSite spSite = properties.List.ParentWeb.Site;
                {
                    // The web is opened relative to the site collection and disposed by the using
                    // block.
                    using (SPWeb spWeb = spSite.OpenWeb(ContentConstants.ContentAssistantSiteURL))
                    {
                        // The indexer looks the list up by title; an unknown title throws and the
                        // catch below cancels the operation.
                        SPList list = spWeb.Lists[documentLibrary];
                        if (list.BaseTemplate != SPListTemplateType.DocumentLibrary)
                        {
                            properties.Cancel = true;
                            string message = "The list '"+ documentLibrary +"' is not a document library. Please enter the Keywords enabled document library.";
                            // The English message is the fallback text, with the library name
                            // passed as the extra argument.
                            properties.ErrorMessage = Dorveren.CompanyOn.Core.Utilities.GetLocalizedStringWithDefault("$Resources:Dorveren.ContentAssistant,WebParts_ContentAssistant_NotDocumentLibrary_Error", "Dorveren.ContentAssistant", message, documentLibrary);
                        }
                        else
                        {
                            // A document library without the Keywords field is rejected as well.
                            if (!list.Fields.ContainsField(ContentConstants.Keywords))
                            {
                                properties.Cancel = true;
                                string message = "The document library '" + documentLibrary + "' is not Keywords enabled. Please enable the Keywords before using this document library.";
                                properties.ErrorMessage = Dorveren.CompanyOn.Core.Utilities.GetLocalizedStringWithDefault("$Resources:Dorveren.ContentAssistant,WebParts_ContentAssistant_NotKeywordsEnabled_Error", "Dorveren.ContentAssistant", message, documentLibrary);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any other failure also cancels, so a library that cannot be checked is never
                // accepted.
                properties.Cancel = true;
                properties.ErrorMessage = ex.Message;
            }
        }
        #endregion
    }
}
