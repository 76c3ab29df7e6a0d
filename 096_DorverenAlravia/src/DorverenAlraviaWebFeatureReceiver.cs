/*
 * Configures the Alravia workspace web when its feature activates. It supplies the zone IDs, site
 * icon path and web part lists that the base companion receiver declares as overridable, then
 * creates an Alravia SharePoint group bound to an application-instance claim. Each web part is
 * built in its own try block, so one failing part is logged and skipped while the rest are still
 * returned. FeatureActivated runs the base activation first and only then sets up the group, and
 * errors in that second step are logged rather than raised.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using System.Web.UI.WebControls.WebParts;
using Dorveren.CompanyOn.Core;
using WebParts = Dorveren.CompanyOn.WebParts;

namespace Dorveren.Alravia
{
    /// <summary>
    /// The fixed Guid gives this receiver class a stable COM identity through InteropServices.
    /// </summary>
    [Guid("cfc9df74-e201-40bf-9195-5929e7f275fd")]
    public class DorverenAlraviaWebFeatureReceiver : Dorveren.CompanyOn.Core.CompanionWebFeatureReceiver
    {
        /// <summary>
        /// The zone ID in left page layout page
        /// </summary>
        protected override string LeftWebZoneID { get { return "g_5FAD0FE646BC4D2CB2E601E009FDD906"; } }

        /// <summary>
        /// The zone ID in WorkspaceOnline page layout page
        /// </summary>
        protected override string CompanyOnWebZoneID { get { return "g_E81761D056C64CFC85F50769A31A7071"; } }

        protected override string SiteIconPath { get { return @"/_layouts/Images/Dorveren.CompanyOn/icons_leftpane_alravia_REST_trans.png"; } }

        /// <summary>
        /// Each read builds a fresh list and a fresh web part, so callers get new instances every
        /// time. The list holds one application container whose Title and AppName are both the
        /// application name. If building it throws, the error is logged with event ID 0 and an
        /// empty list is returned.
        /// </summary>
        protected override List<WebPart> LeftZoneWebParts
        {
            get
            {
                List<System.Web.UI.WebControls.WebParts.WebPart> results = new List<System.Web.UI.WebControls.WebParts.WebPart>();

                try
                {
                    // Application Container Web Part
                    WebParts.ApplicationContainerWebPart ap = new WebParts.ApplicationContainerWebPart();
                    ap.Title = Alravia.Constants.ApplicationName;
                    ap.AppName = Alravia.Constants.ApplicationName;
                    results.Add(ap);
                }
                catch (Exception e)
                {
                    CompanyOn.Core.Logger.LogToOperations(e, @"Exception while creating an instance of Application Container Web Part, initializing its attributes and adding it to the list of web parts. Continuing with rest of the feature activation.", 0, EventSeverity.Error, Alravia.Constants.AlraviaDiagnosticAreaCategoryName);
                }
                return results;
            }
        }

        /// <summary>
        /// Also rebuilt on every read. Up to four web parts are returned in the order map,
        /// favorites, language translator, currency converter. A part whose construction or setup
        /// throws is logged and left out, so with two failures the list has two entries in the
        /// surviving order, and with four failures it is empty.
        /// </summary>
        protected override List<System.Web.UI.WebControls.WebParts.WebPart> CompanyOnZoneWebParts
        {
            get
            {
                List<System.Web.UI.WebControls.WebParts.WebPart> results = new List<System.Web.UI.WebControls.WebParts.WebPart>();

                try
                {
                    // Map Web Part
                    WebParts.MapWebPart map = new WebParts.MapWebPart();
                    // Map and currency converter are the only parts here marked connectable;
                    // AllowConnect is not set on favorites or the translator.
                    map.AllowConnect = true;
                    // Title, description and help URL come from the shared CompanyOn resource
                    // file, not the Alravia one, and each lookup happens when the list is built.
                    map.Title = CompanyOn.Core.Utilities.GetLocalizedString(@"$Resources:WebParts_Map_Title", CompanyOn.Core.Constants.CompanyOnResourceFile);
                    map.Description = CompanyOn.Core.Utilities.GetLocalizedString(@"$Resources:WebParts_Map_Description", CompanyOn.Core.Constants.CompanyOnResourceFile);
                    map.HelpUrl = CompanyOn.Core.Utilities.GetLocalizedString(@"$Resources:WebParts_Map_Help_URL", CompanyOn.Core.Constants.CompanyOnResourceFile);
                    // Help mode is set to Modal in the same way on all four parts.
                    map.HelpMode = WebPartHelpMode.Modal;
                    results.Add(map);
                }
                catch (Exception e)
                {
                    CompanyOn.Core.Logger.LogToOperations(e, @"Exception while creating an instance of Map Web Part, initializing its attributes and adding it to the list. Continuing with rest of the feature activation.", 0, EventSeverity.Error, Alravia.Constants.AlraviaDiagnosticAreaCategoryName);
                }

                try
                {
                    // Favorites Web Part
                    WebParts.FavoritesWebPart favorites = new WebParts.FavoritesWebPart();
                    favorites.Title = CompanyOn.Core.Utilities.GetLocalizedString(@"$Resources:WebParts_Favorites_Title", CompanyOn.Core.Constants.CompanyOnResourceFile);
                    favorites.Description = CompanyOn.Core.Utilities.GetLocalizedString(@"$Resources:WebParts_Favorites_Description", CompanyOn.Core.Constants.CompanyOnResourceFile);
                    favorites.HelpUrl = CompanyOn.Core.Utilities.GetLocalizedString(@"$Resources:WebParts_Favorites_Help_URL", CompanyOn.Core.Constants.CompanyOnResourceFile);
                    favorites.HelpMode = WebPartHelpMode.Modal;
                    results.Add(favorites);
                }
                catch (Exception e)
                {
                    CompanyOn.Core.Logger.LogToOperations(e, @"Exception while creating an instance of ShortCut Web Part, initializing its attributes and adding it to the list. Continuing with rest of the feature activation.", 0, EventSeverity.Error, Alravia.Constants.AlraviaDiagnosticAreaCategoryName);
                }

                try
                {
                    // Language Translator Web Part
                    WebParts.LanguageTranslator translator = new WebParts.LanguageTranslator();
                    translator.Title = CompanyOn.Core.Utilities.GetLocalizedString(@"$Resources:WebParts_LanguageTranslator_Title", CompanyOn.Core.Constants.CompanyOnResourceFile);
                    translator.Description = CompanyOn.Core.Utilities.GetLocalizedString(@"$Resources:WebParts_LanguageTranslator_Description", CompanyOn.Core.Constants.CompanyOnResourceFile);
                    translator.HelpUrl = CompanyOn.Core.Utilities.GetLocalizedString(@"$Resources:WebParts_LanguageTranslator_Help_URL", CompanyOn.Core.Constants.CompanyOnResourceFile);
                    translator.HelpMode = WebPartHelpMode.Modal;
                    results.Add(translator);
                }
                catch (Exception e)
                {
                    CompanyOn.Core.Logger.LogToOperations(e, @"Exception while creating an instance of Language Translator Web Part, initializing its attributes and adding it to the list. Continuing with rest of the feature activation.", 0, EventSeverity.Error, Alravia.Constants.AlraviaDiagnosticAreaCategoryName);
                }

                try
                {
                    // Currency Converter Web Part
                    WebParts.CurrencyConverterWebPart converter = new WebParts.CurrencyConverterWebPart();
                    converter.AllowConnect = true;
                    converter.Title = CompanyOn.Core.Utilities.GetLocalizedString(@"$Resources:WebParts_CurrencyConverter_Title", CompanyOn.Core.Constants.CompanyOnResourceFile);
                    converter.Description = CompanyOn.Core.Utilities.GetLocalizedString(@"$Resources:WebParts_CurrencyConverter_Description", CompanyOn.Core.Constants.CompanyOnResourceFile);
                    converter.HelpUrl = CompanyOn.Core.Utilities.GetLocalizedString(@"$Resources:WebParts_CurrencyConverter_Help_URL", CompanyOn.Core.Constants.CompanyOnResourceFile);
                    converter.HelpMode = WebPartHelpMode.Modal;
                    results.Add(converter);
                }
                catch (Exception e)
                {
                    CompanyOn.Core.Logger.LogToOperations(e, @"Exception while creating an instance of Currency Converte Web Part, initializing its attributes and adding it to the list. Continuing with rest of the feature activation.", 0, EventSeverity.Error, Alravia.Constants.AlraviaDiagnosticAreaCategoryName);
                }

                // The caller receives only the parts that were built without error.
                return results;
            }
        }

        /// <summary>
        /// Runs the base activation first. An exception from it is outside the try below and so
        /// propagates, while anything thrown during group and claim setup is only logged, and
        /// activation still completes.
        /// </summary>
        public override void FeatureActivated(SPFeatureReceiverProperties properties)
        {
            base.FeatureActivated(properties);

            try
            {   
                // When the feature's parent is not an SPWeb, the cast yields null, the first
                // RoleDefinitions access then throws, and the catch below logs it, so no group is
                // created.
                SPWeb web = properties.Feature.Parent as SPWeb;

                // Create an application specific SharePoint group and associate a claim of type ApplicationInstance, Value Contains Alravia 
                List<SPRoleDefinition> rolesToAssociate = new List<SPRoleDefinition>();
                // Reader and Contributor are always requested; the application access role is
                // appended only when the web defines it.
                rolesToAssociate.Add(web.RoleDefinitions.GetByType(SPRoleType.Reader));
                rolesToAssociate.Add(web.RoleDefinitions.GetByType(SPRoleType.Contributor));

                // Adding Application Role to Application Group
                SPRoleDefinition applicationRoleDefinition = CompanyOn.Core.Utilities.GetRoleDefinitionByNameInWeb(web, "Dorveren Application Access");
                if (applicationRoleDefinition != null)
                {
                    rolesToAssociate.Add(applicationRoleDefinition);
                }
                else
                {
                    // A missing role is a warning, not a stop: the group is still created with
                    // just Reader and Contributor, and the warning is logged under event ID 1.
                    CompanyOn.Core.Logger.LogToOperations(@"The permission is not defined. This can have implications on the permission levels of users working on Dorveren Applications", 1, EventSeverity.Warning, Constants.AlraviaDiagnosticAreaCategoryName);
                }

                // The group name and the claim value are both "Alravia" from Constants, and the
                // claim type is the ApplicationInstance URI. The helper receives every role
                // collected above.
                CompanyOn.Core.Utilities.CreateSharePointGroupAndAssociateClaim(web, Constants.AlraviaSharePointGroupName, Constants.AlraviaSharePointGroupDescription, rolesToAssociate, Constants.AlraviaClaimType, Constants.AlraviaClaimName, Constants.AlraviaClaimNote);
            }
            catch (Exception e)
            {
                // Logged with event ID 1 at error severity and swallowed, so a failed group or
                // claim setup does not fail feature activation.
                CompanyOn.Core.Logger.LogToOperations(e, "Exception while creating a SharePoint Group specific to Alravia and associating it with a claim", 1, EventSeverity.Error, Constants.AlraviaDiagnosticAreaCategoryName);                
            }
        }
    }
}
