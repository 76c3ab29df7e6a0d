/*
 * Customizes the SharePoint welcome (user) menu when it loads, for users who are not site
 * administrators, based on boolean settings read through Utilities. If the user is also not a site
 * owner and the conditional navigation setting is on, every menu entry except Log out is hidden
 * and the method returns, so the language setting is never read. Otherwise, the language submenu
 * is hidden when its own setting is on. Any exception is logged to the operations log, and the
 * menu is left as far as it had been changed.
 */
using System;
using System.Web;
using System.Web.UI;
using Microsoft.SharePoint;
using Microsoft.SharePoint.WebControls;
using Microsoft.SharePoint.Administration;
using Microsoft.SharePoint.Security;
using System.Security.Permissions;
using System.Web.UI.WebControls;
using Dorveren.CompanyOn.Core;

namespace Dorveren.CompanyOn
{
    public class DorverenWelcome : Microsoft.SharePoint.WebControls.Welcome
    {
        #region Methods

        /// <summary>
        /// The attribute is a code access security demand for SharePoint object model permission on
        /// callers of this override.
        /// </summary>
        [SharePointPermission(SecurityAction.Demand, ObjectModel = true)]
        protected override void OnLoad(EventArgs e)
        {
            // The base load runs first so that the inherited welcome control has finished its own
            // load before entries are hidden here.
            base.OnLoad(e);
            try
            {
                //Check if the current user is site administrator.
                if (!SPContext.Current.Web.CurrentUser.IsSiteAdmin)
                {
                    //Boolean for checking the enabled/disabled status of conditional last navigation functionality
                    bool isConditionalSPNavToggleEnabled = Utilities.GetPropertyRecursiveForBooleanPropertyName(Constants.Dorveren_Workspace_Enable_Conditional_SPNav_Toggle);

                    //Check if the current user is not a site owner:
                    if (!Utilities.IsCurrentUserSiteOwner())
                    {
                        if (isConditionalSPNavToggleEnabled)
                        {
                            //If the conditional last navigation setting is enabled, hide all the option menu items on the logged in user
                            //drop down menu excluding the Log out option. 
                            PersonalActions personalActions = this.ExplicitLogout as PersonalActions;
                            // This menu is used only to find submenus below. If it is missing or
                            // of another type, the failure is caught and logged by the handler at
                            // the end.
                            FeatureMenuTemplate itemCollection = (FeatureMenuTemplate)(personalActions.MenuTemplateControl.FindControl("ID_PersonalActionMenu"));

                            //We need to set the visible property of the menu items on the logged-in-user dropdown menu to false.
                            //For menu items directly below the main menu we use the 'MenuItemTemplate' type.
                            //For menu items within a submenu we use the 'SubMenuTemplate' type.
                            foreach (Control menuItem in personalActions.MenuTemplateControl.Controls)
                            {
                                // Children with no ID are skipped. The Log out test ignores case,
                                // so "id_logout" is also kept visible.
                                string templateId = menuItem.ID;
                                //We do not want to hide the log out option, so we are omitting that.
                                if (!String.IsNullOrEmpty(templateId) &&
                                    !templateId.Equals("ID_Logout", StringComparison.OrdinalIgnoreCase))
                                {
                                    // Plain menu items are found again by ID on
                                    // MenuTemplateControl, while submenus are found through the
                                    // ID_PersonalActionMenu template found earlier.
                                    if (menuItem is MenuItemTemplate)
                                    {
                                        MenuItemTemplate oMenu = personalActions.MenuTemplateControl.FindControl(templateId) as MenuItemTemplate;
                                        oMenu.Visible = false;
                                    }//MenuItemTemplate
                                    else if (menuItem is SubMenuTemplate)
                                    {
                                        var subMenu = itemCollection.FindControl(templateId) as SubMenuTemplate;
                                        subMenu.Visible = false;
                                    }//SubMenuTemplate
                                }
                            }//foreach
                            // Returning here skips the language check, because every entry but Log
                            // out is already hidden.
                            return;
                        }//if (isConditionalSPNavToggleEnabled)
                    }//if (!Utilities.IsCurrentUserSiteOwner())

                    //Boolean for checking the enabled/disabled status of conditional hide Language option
                    bool isConditonalHideLanguageOptionToggleEnabled = Utilities.GetPropertyRecursiveForBooleanPropertyName(Constants.Dorveren_Workspace_Conditional_Hide_Language_Option);
                    //If the conditional setting is enabled, hide the language selection option.
                    if (isConditonalHideLanguageOptionToggleEnabled)
                    {
                        //hide the languages option using the SubMenuTemplate class
                        PersonalActions personalActions = this.ExplicitLogout as PersonalActions;
                        FeatureMenuTemplate itemCollection = (FeatureMenuTemplate)(personalActions.MenuTemplateControl.FindControl("ID_PersonalActionMenu"));

                        // If no ID_UILanguage submenu exists, the cast gives null, and the
                        // exception on the next line is caught and logged below.
                        var subMenu = itemCollection.FindControl("ID_UILanguage") as SubMenuTemplate;
                        subMenu.Visible = false;
                    }//if (Dorveren_Workspace_Conditional_Hide_Language_Option)
                }//if (!SPContext.Current.Web.CurrentUser.IsSiteAdmin)
            }
            catch (Exception ex)
            {
                //Log exception to sharepoint operational logs..
                Logger.LogToOperations(ex, "Exception occurred while setting the visible flags for SharePoint welcome menu items.", 0, EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
            }
        }

        #endregion
    }
}
