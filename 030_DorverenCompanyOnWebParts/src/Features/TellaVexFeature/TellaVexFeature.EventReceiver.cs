/*
 * Prepares a site collection when the video feature is activated. It registers the logging
 * categories, adds the flag that enables the web part, stores a default maximum of 50 results, and
 * creates the video library in the root web if the library is missing. Each of these steps has its
 * own try block, so a failure is logged and the next step still runs. No exception leaves
 * FeatureActivated. Deactivation does nothing, so the library and the properties stay in place.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.SharePoint;
using System.Security.Permissions;
using Dorveren.CompanyOn.WebParts.Classes;
using Microsoft.SharePoint.Utilities;
using Microsoft.SharePoint.Administration;
using Dorveren.CompanyOn.Core;
using System.Linq;
using System.Collections.Generic;

namespace Dorveren.CompanyOn.WebParts.Features.TellaVexFeature
{
    /// <summary>
    /// This class handles events raised during feature activation, deactivation,
    /// installation, uninstallation, and upgrade.
    /// </summary>
    /// <remarks>
    /// The GUID attached to this class may be used during packaging and should not be modified.
    /// </remarks>

    [Guid("57aea929-f8ef-48b2-bef7-27ee598c3cd2")]
    public class TellaVexFeatureEventReceiver : SPFeatureReceiver
    {
        /// <summary>
        /// Holds a single category, the video diagnostic category, which is registered under the
        /// shared logging area at activation.
        /// </summary>
        private static readonly List<string> diagnosticCategories = new List<string>() { Classes.Constants.VideoDiagnosticCategoryName };

        public override void FeatureActivated(SPFeatureReceiverProperties properties)
        {
            // Runs first, before any logging call in this method, with errors as the event
            // threshold and medium as the trace threshold.
            Logger.AddDiagnosticsArea(Core.Constants.DorverenCompanyOnLoggingArea, diagnosticCategories, EventSeverity.Error, TraceSeverity.Medium);
            base.FeatureActivated(properties);
            bool bResult;
            try
            {
                // A false return is only traced for developers, while an exception goes to the
                // operations log below. The activation carries on either way.
                bResult = Dorveren.CompanyOn.Core.Utilities.AddInfrastructureProperty(Classes.Constants.Dorveren_Infrastructure_WebPart_Video_Enabled);

                if (!bResult)
                {
                    Logger.TraceToDeveloper("Error occured while adding 'Dorveren_Infrastructure_WebPart_Video_Enabled' infrastructure key", Classes.Constants.TellaVexLoggingEventId, TraceSeverity.Medium, Core.Constants.DorverenCompanyOnLoggingAreaCategory);
                }
            }
            catch (Exception ex)
            {
                //12-May-2010 Log to operations and ignore any exceptions
                Logger.LogToOperations(ex, "Error adding 'Dorveren_Infrastructure_WebPart_ContextViewer_Enabled' infrastructure key", Classes.Constants.TellaVexLoggingEventId, EventSeverity.Error, Core.Constants.DorverenCompanyOnLoggingAreaCategory);
            }
            // The feature's parent is cast to a site collection, so the property is stored at
            // site-collection level.
            SPSite spSite = properties.Feature.Parent as SPSite;
            try
            {
                // The default of 50 stored here is what Constants.MaxRowLimit later reads, and
                // through it the row limit VideoHandler applies.
                Dorveren.CompanyOn.Core.Utilities.AddProperty(SharepointPropertyLevel.Site, spSite, Classes.Constants.Dorveren_WebPart_Videos_Max_Results, "50");
            }
            catch (Exception ex)
            {
                Logger.LogToOperations(ex, "Error adding 'Dorveren_WebPart_Videos_Max_Results' infrastructure key", 0, EventSeverity.Error, Core.Constants.DorverenCompanyOnLoggingAreaCategory);
            }

            try
            {
                Dorveren.CompanyOn.Core.Logger.TraceToDeveloper("Activating Companion Video Feature Receiver", Dorveren.CompanyOn.WebParts.Classes.Constants.TellaVexLoggingEventId, TraceSeverity.Medium, Core.Constants.DorverenCompanyOnLoggingCategory);

                // The library is created in the root web because VideoHandler looks it up through
                // Site.RootWeb.
                SPSite siteCollection = properties.Feature.Parent as SPSite;
                SPWeb web = siteCollection.RootWeb;
                if (siteCollection != null)
                {
                    // Check if the TellaVex Library exists, if not create the library.
                   var infViLib =  (from list in web.Lists.Cast<SPList>()
                                   where list.RootFolder.Name.Equals(Classes.Constants.TellaVexLibraryName)
                                    select list).FirstOrDefault();
                    // The library is created only when no list has a root folder with the library
                    // name. Activating the feature again therefore leaves an existing library and
                    // its contents untouched.
                    if (infViLib == null)
                    {
                        // Create List view object to add contenttype fields
                        SPView spView = null;
                        // Lists.Add returns the new list's Guid, which is used on the next line to
                        // fetch the list itself.
                        var guid = web.Lists.Add(Classes.Constants.TellaVexLibraryName, Classes.Constants.TellaVexLibraryDescription, SPListTemplateType.DocumentLibrary);
                        SPList infVideosLib = web.Lists[guid];
                        // Content types must be enabled on the library before the custom content
                        // type can be attached.
                        infVideosLib.ContentTypesEnabled = true;
                        spView = infVideosLib.DefaultView;

                        SPContentTypeId spId = new SPContentTypeId(Classes.Constants.TellaVexLibraryContentTypeId);
                        // The content type is looked up by ID in the root web, so it must already
                        // exist there when the feature is activated.
                        SPContentType spCntType = web.ContentTypes[spId];
                        infVideosLib.ContentTypes.Add(spCntType);

                        // Add the content type fields to the view.
                        foreach (SPField fld in spCntType.Fields)
                        {
                            // This adds every field of the content type, including built-in ones.
                            // The deletions that follow strip the unwanted ones back out.
                            spView.ViewFields.Add(fld);
                        }

                        // Remove extra fields from the view
                        if (spView.ViewFields.Exists("SelectFilename"))
                        {
                            // Each built-in column is deleted only if the view still contains it,
                            // and the view is saved after each removal.
                            spView.ViewFields.Delete("SelectFilename");
                            spView.Update();
                        }

                        if (spView.ViewFields.Exists("LinkFilename"))
                        {
                            spView.ViewFields.Delete("LinkFilename");
                            spView.Update();
                        }

                        if (spView.ViewFields.Exists("Modified"))
                        {
                            spView.ViewFields.Delete("Modified");
                            spView.Update();
                        }

                        if (spView.ViewFields.Exists("Editor"))
                        {
                            spView.ViewFields.Delete("Editor");
                            spView.Update();
                        }
                        if (spView.ViewFields.Exists("ContentType"))
                        {
                            spView.ViewFields.Delete("ContentType");
                            spView.Update();
                        }
                        // Remove the default cntenttype "Document" from the library.
                        SPContentTypeId cntId1 = infVideosLib.ContentTypes[web.ContentTypes[SPBuiltInContentTypeId.Document].Name].Id;
                        // A library's copy of Document carries a list-level ID that differs from
                        // the site one. The code therefore finds it by the site content type's
                        // name and deletes it by its list ID. This happens only after the custom
                        // type is attached, so the library always has at least one content type.
                        infVideosLib.ContentTypes.Delete(cntId1);
                        spView.Update();
                        infVideosLib.Update(true);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure in library creation is logged here. The library may be left partly
                // configured, for example created but without its view changes.
                Dorveren.CompanyOn.Core.Logger.LogToOperations(ex, "Exception while activating the video web part feature", Dorveren.CompanyOn.WebParts.Classes.Constants.TellaVexLoggingEventId, EventSeverity.Error, Core.Constants.DorverenCompanyOnLoggingCategory);

            }

        }


        /// <summary>
        /// Nothing is removed on deactivation.
        /// </summary>
        public override void FeatureDeactivating(SPFeatureReceiverProperties properties)
        {
        }

    }
}
