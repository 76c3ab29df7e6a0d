/*
 * Sets up a web-scoped feature for Content Assistant. The overridden properties give the base
 * CompanionWebFeatureReceiver fixed zone IDs, an icon path and empty web part lists.
 * FeatureActivated first runs the base activation. It then collects the Reader and Contributor
 * role definitions, plus a custom role if the web defines it. It creates a SharePoint group tied
 * to a claim with those roles, and finally breaks role inheritance on the web. Failures in that
 * second stage are logged as warnings and not rethrown, so activation still completes.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Web.UI.WebControls.WebParts;
using Dorveren.CompanyOn.Core;
using Dorveren.WebParts.ContentAssistant.Classes.Core;
using Microsoft.SharePoint;

namespace Dorveren.WebParts.ContentAssistant
{
    [Guid("2a32ad51-1627-4de2-8dfe-65f9a5cf02a7")]
    public class ContentAssistantWebFeatureReceiver : CompanionWebFeatureReceiver
    {
        #region Overridden Properties

        /// <summary>
        /// The Content Assistant web Part WebZone ID which we wish to target for this deployment.
        /// </summary>
        protected override string LeftWebZoneID
        {
            get { return "g_30AFEDB603FF45CDB3B36AC7CAEEDC31"; }
        }

        /// <summary>
        /// The Content Assistant web Part WebZone ID which we wish to target for this deployment.
        /// </summary>
        protected override string CompanyOnWebZoneID
        {
            get { return "g_77230533207D4D1697EF2CAE9F9E27F4"; }
        }

        /// <summary>
        /// The path to the site icon.
        /// </summary>
        protected override string SiteIconPath
        {
            get { return "/_layouts/Images/Dorveren.CompanyOn/sprint_icn_masthead_contentassistant.png"; }
        }

        /// <summary>
        /// List of web Parts for a particular zone
        /// </summary>
        protected override List<WebPart> CompanyOnZoneWebParts
        {
            // Each read returns a new empty list, so the base receiver places no web parts in this
            // zone, and anything added to the returned list is not kept.
            get { return new List<WebPart>(); }
        }

        /// <summary>
        /// List of web Parts for a particular zone
        /// </summary>
        protected override List<WebPart> LeftZoneWebParts
        {
            get { return new List<WebPart>(); }
        }

        #endregion

        #region FeatureActivated

        public override void FeatureActivated(SPFeatureReceiverProperties properties)
        {
            // Base activation runs before any group work, and its exceptions are not caught here.
            base.FeatureActivated(properties);

            // The cast gives null when the feature parent is not an SPWeb; the first use of web is
            // inside the try, so that case ends in the logged warning.
            SPWeb web = (properties.Feature.Parent as SPWeb);

            try
            {
                List<SPRoleDefinition> roleDefinitions = new List<SPRoleDefinition>();
                roleDefinitions.Add(web.RoleDefinitions.GetByType(SPRoleType.Reader));
                roleDefinitions.Add(web.RoleDefinitions.GetByType(SPRoleType.Contributor));
                // The custom role is optional: when it is missing, the group gets only Reader and
                // Contributor and a warning is written to the operations log.
                SPRoleDefinition dorverenCustomRoleDefinition = Utilities.GetRoleDefinitionByNameInWeb(web, Constants.DorverenCustomUserRoleName);
                if (dorverenCustomRoleDefinition != null)
                {
                    roleDefinitions.Add(dorverenCustomRoleDefinition);
                }
                else
                {
                    Logger.LogToOperations("The permission - " + Constants.DorverenCustomUserRoleName +
                        " - is not defined. This can have implications on the permission levels of users working on Dorveren Applications",
                        1, Microsoft.SharePoint.Administration.EventSeverity.Warning, ContentConstants.ContentAssistantDiagnosticAreaCategoryName);
                }
                Utilities.CreateSharePointGroupAndAssociateClaim(
                    web,
                    ContentConstants.ContentAssistantSharePointGroupName,
                    ContentConstants.ContentAssistantSharePointGroupDescription,
                    roleDefinitions,
                    ContentConstants.ContentAssistantClaimType,
                    ContentConstants.ContentAssistantClaimName,
                    ContentConstants.ContentAssistantClaimNote);
                // Passing true copies the parent's role assignments onto the web when inheritance
                // is broken; this runs only if group creation did not throw.
                web.BreakRoleInheritance(true);
            }
            catch (Exception ex)
            {
                // Any failure during group creation, claim association or inheritance breaking is
                // logged as a warning and swallowed, so the feature still shows as activated.
                Logger.LogToOperations(ex, "Exception while creating a SharePoint Group specific to Content Assistant and associating it with a claim", 1, Microsoft.SharePoint.Administration.EventSeverity.Warning,
                    ContentConstants.ContentAssistantDiagnosticAreaCategoryName);
            }
        }
        #endregion
    }
}
