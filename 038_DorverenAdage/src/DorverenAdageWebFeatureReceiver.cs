using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Dorveren.CompanyOn.Core;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using Microsoft.SharePoint.Security;

namespace Dorveren.Adage
{
    /// <summary>
    /// This class will handle Adage specific Web Feature Activation Events like Publishing the default page by configuring Web Properties 
    /// and adding/Deleting WebParts etc
    /// </summary>
    [Guid("a9fd2bac-29d0-4aa4-9ce2-9dce9ed16de7")]
    public class DorverenAdageWebFeatureReceiver : CompanionWebFeatureReceiver
    {

        #region Adage specific feature receiver metadata
        /// <summary>
        /// This will return the Left Zone On the Default.aspx page in which the Adage specific webparts will be added
        /// </summary>
        protected override string LeftWebZoneID
        {
            get
            {
                // Zone ID as it appears on Default.aspx; it must match the page markup exactly, or
                // the base receiver cannot find the zone.
                return "g_59364F50FD0E4F12A229E2C4AB13E805";
            }
        }

        /// <summary>
        /// This will return the CompanyOn Zone On the Default.aspx page in which the Adage specific webparts will be added
        /// </summary>
        protected override string CompanyOnWebZoneID
        {
            get
            {
                // Must match the CompanyOn zone ID in the page markup, like the left zone ID.
                return "g_437CEF487F39468ABB12F7375FCEB85F";
            }
        }

        /// <summary>
        /// The is the default path of the image which is used in the Web Site Logo URL custom property
        /// </summary>
        protected override string SiteIconPath
        {
            get
            {
                // Server-relative path under _layouts, so the same logo URL resolves on every
                // site.
                return "/_layouts/Images/Dorveren.CompanyOn/sprite_icn_masthead_placeholder_red.png";
            }
        }

        /// <summary>
        /// Overriding the WebParts Collection with the custom webparts of Adage. This will hold a collection of CompanyOn Zone webparts
        /// </summary>
        protected override List<System.Web.UI.WebControls.WebParts.WebPart> CompanyOnZoneWebParts
        {
            get
            {
                // A new, empty list on every read, so nothing is added to this zone and callers
                // cannot share or alter a cached list.
                var webParts = new List<System.Web.UI.WebControls.WebParts.WebPart>();               
                return webParts;
            }
        }

        /// <summary>
        ///  Overriding the WebParts Collection with the custom webparts of Adage. This will hold a collection of Left Zone webparts
        /// </summary>
        protected override List<System.Web.UI.WebControls.WebParts.WebPart> LeftZoneWebParts
        {
            get
            {
                // Also empty on every read, so the left zone gets no web parts from this feature.
                var webParts = new List<System.Web.UI.WebControls.WebParts.WebPart>();
                return webParts;
            }
        }
        #endregion

        /// <summary>
        /// Override FeatureActivated to perform extra actions.
        /// </summary>
        /// <param name="properties">Properties of the SPFeatureReceiverProperties class</param>
        public override void FeatureActivated(SPFeatureReceiverProperties properties)
        {
            // Base activation runs first, so the page setup is done even if the group creation
            // below fails.
            base.FeatureActivated(properties);

            // The cast yields null when the feature is not web-scoped; the resulting exception is
            // caught and logged below.
            var parentWeb = properties.Feature.Parent as SPWeb;
            try
            {
                // Collect the SharePoint Role Definitions to be granted to the Dorveren Adage group
                var roleDefinitions = new List<SPRoleDefinition>();
                // Reader and Contributor are built-in role types, so they are always granted; the
                // custom role is added only when it exists.
                roleDefinitions.Add(parentWeb.RoleDefinitions.GetByType(SPRoleType.Reader));
                roleDefinitions.Add(parentWeb.RoleDefinitions.GetByType(SPRoleType.Contributor));

                var roleDefinition = Utilities.GetRoleDefinitionByNameInWeb(parentWeb, Dorveren.CompanyOn.Core.Constants.DorverenCustomUserRoleName);
                if (roleDefinition != null)
                {
                    roleDefinitions.Add(roleDefinition);

                }
                else
                {
                    // A missing custom role is only a warning; the group is still created with
                    // read and contribute.
                    Logger.LogToOperations("The permission - " + Dorveren.CompanyOn.Core.Constants.DorverenCustomUserRoleName + " - is not defined. This can have implications on the permission levels of users working on Dorveren Applications", (int)AdageLoggingEvents.AdageWebFeatureReceiverIssue, EventSeverity.Warning, Constants.AdageDiagnosticAreaCategoryName);
                }


                // Create the Dorveren Adage specific SharePoint Group and associate it with a claim
                Utilities.CreateSharePointGroupAndAssociateClaim(parentWeb, Constants.AdageSharePointGroupName, Constants.AdageSharePointGroupDescription, roleDefinitions, Constants.AdageClaimType, Constants.AdageClaimName, Constants.AdageClaimNote);
            }
            catch (Exception ex)
            {
                // Any failure is logged and swallowed, so activation still succeeds even without
                // the group or claim.
                Logger.LogToOperations(ex, "Exception while creating a SharePoint Group specific to Adage and associating it with a claim", (int)AdageLoggingEvents.AdageWebFeatureReceiverIssue, EventSeverity.Error, Constants.AdageDiagnosticAreaCategoryName);
            }
            
        }
    }
}
