/*
 * Lets a site collection admin edit client logging settings and keys for outside services, all
 * kept as properties of the current site. On the first request Page_Load fills the controls from
 * those properties. Button captions are localized on every request. Save validates the form, then
 * writes the logging flag and interval, then the service fields through UpdateWebpartProperties,
 * and finally updates the root web. Any exception is shown as an error control in messagePanel
 * instead of escaping the page. Cancel redirects to the settings page under the root web.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Microsoft.SharePoint.Utilities;
using Microsoft.SharePoint;

namespace Dorveren.CompanyOn.Core.Log
{
     /// <summary>
    /// Site collection admin page for workspace
    /// </summary>
    public class SiteCollectionAdmin : WorkspaceLayoutBase
    {
        #region Web controls
        /// <summary>
        /// Textbox which specifies upload interval
        /// </summary>
        protected System.Web.UI.WebControls.TextBox uploadInterval;
        /// <summary>
        /// Checkbox which specifies whether client logging isenabled
        /// </summary>
        protected System.Web.UI.WebControls.CheckBox enableClientLogging;
        /// <summary>
        /// The panel that contains the message controls
        /// </summary>
        protected System.Web.UI.WebControls.Panel messagePanel;

        /// <summary>
        /// Textbox which specifies BingMap Key
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtBingKey;

        /// <summary>
        /// Textbox which specifies BingMap Key
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtBingMapKey;
        /// <summary>
        /// Textbox which specifies BingMap client id
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtBingClientId;
        /// <summary>
        /// Textbox which specifies BingMap client secret
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtBingClientSecret;

        /// <summary>
        /// Textbox which specifies UPSUserId
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtUPSUserId;
        /// <summary>
        /// Textbox which specifies UPSPassword
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtUPSPassword;
        /// <summary>
        /// Textbox which specifies UPSAccess CODE
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtUPSAccessCode;

        /// <summary>
        /// Textbox which specifies Yelp API Key
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtYelpAPIKey;

        /// <summary>
        /// Textbox which specifies Wolfram Alpha AppId
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtWolframAlphaAppId;

        /// <summary>
        /// Textbox which specifies Twitter Consumer Key
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtTwitterConsumerKey;
        /// <summary>
        /// Textbox which specifies Twitter Consumer Secret
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtTwitterConsumerSecret;

        /// <summary>
        /// Save Button
        /// </summary>
        protected System.Web.UI.WebControls.Button saveWorkspaceAdminSettings;
        /// <summary>
        /// Cancel button
        /// </summary>
        protected System.Web.UI.WebControls.Button CancelButton;

        /// <summary>
        /// SaveWorkspaceAdminSettings_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void SaveWorkspaceAdminSettings_Click(object sender, EventArgs e)
        {
            // Clearing first stops messages from an earlier postback from piling up, and leaves
            // the panel empty after a successful save.
            this.messagePanel.Controls.Clear();
            try
            {
                // Validation throws before any property is written, so a bad interval leaves every
                // stored setting as it was.
                this.ValidateFormValues();

                if (this.enableClientLogging.Checked)
                {
                    Utilities.UpdateProperty(SPContext.Current.Site, Constants.EnableClientLogging_PropertyKey, "true");
                    // The interval is stored as the raw textbox text, not the parsed number, and
                    // only while logging is enabled.
                    Utilities.UpdateProperty(SPContext.Current.Site, Constants.ClientLoggingUploadInterval_PropertyKey, this.uploadInterval.Text);
                }
                else
                {
                    // When logging is disabled, the interval property is left untouched, so its
                    // last saved value stays stored.
                    Utilities.UpdateProperty(SPContext.Current.Site, Constants.EnableClientLogging_PropertyKey, "false");
                }
                // The service fields are written whatever the logging checkbox says.
                UpdateWebpartProperties();

                // The root web is updated once, after every property write for this save has been
                // made.
                SPContext.Current.Site.RootWeb.Update();
            }
            catch (CompanyOnException ce)
            {
                // A CompanyOnException, such as one raised by ValidateFormValues, carries its own
                // resource key, so only fallback text is passed here.
                HtmlGenericControl errorControl = Utilities.GetErrorControl(ce, "Error while saving admin settings");
                this.messagePanel.Controls.Add(errorControl);
            }
            catch (Exception exception)
            {
                // Any other exception gets a fixed resource key plus the same fallback text.
                HtmlGenericControl errorControl = Utilities.GetErrorControl(exception,
                    "Shell_SiteCollectionAdmin_ErrorSaving", "Error while saving admin settings");
                this.messagePanel.Controls.Add(errorControl);
            }
        }

        /// <summary>
        /// This function updates the Properties of WebPart
        /// </summary>
        public void UpdateWebpartProperties()
        {
            String sBingKey = String.Empty, sBingMapKey = String.Empty, sBingClientId = String.Empty, sBingClientSecret = String.Empty;
            String sUPSUserId = String.Empty, sUPSPassword = String.Empty, sUPSAccessCode = String.Empty;
            String sWolframAlphaAppId = String.Empty;
            String sYelpAPIKey = String.Empty;
            String sTwitterConsumerKey = String.Empty, sTwitterConsumerSecret = String.Empty;

            sBingMapKey = this.txtBingMapKey.Text;
            sBingClientId = this.txtBingClientId.Text;
            sBingClientSecret = this.txtBingClientSecret.Text;

            sUPSUserId = this.txtUPSUserId.Text;
            sUPSPassword = this.txtUPSPassword.Text;
            sUPSAccessCode = this.txtUPSAccessCode.Text;

            sWolframAlphaAppId = this.txtWolframAlphaAppId.Text;

            sYelpAPIKey = this.txtYelpAPIKey.Text;

            sTwitterConsumerKey = this.txtTwitterConsumerKey.Text;
            sTwitterConsumerSecret = this.txtTwitterConsumerSecret.Text;

            // Each value is passed exactly as typed, so a cleared textbox hands an empty string to
            // UpdateProperty.
            Utilities.UpdateProperty(SPContext.Current.Site, Constants.BingMapPropertyKey, sBingMapKey);
            Utilities.UpdateProperty(SPContext.Current.Site, Constants.BingClientIdPropertyKey, sBingClientId);
            Utilities.UpdateProperty(SPContext.Current.Site, Constants.BingClientSecretPropertyKey, sBingClientSecret);
            Utilities.UpdateProperty(SPContext.Current.Site, Constants.UPSUserId, sUPSUserId);
            Utilities.UpdateProperty(SPContext.Current.Site, Constants.UPSPassword, sUPSPassword);
            // The access code textbox maps to the UPSAccessLicenseNumber key, and Page_Load reads
            // that same key back.
            Utilities.UpdateProperty(SPContext.Current.Site, Constants.UPSAccessLicenseNumber, sUPSAccessCode);
            Utilities.UpdateProperty(SPContext.Current.Site, Constants.WolframAlphaAppId, sWolframAlphaAppId);
            // The Yelp API key textbox is saved under YelpAccessCode, matching the key Page_Load
            // loads it from.
            Utilities.UpdateProperty(SPContext.Current.Site, Constants.YelpAccessCode, sYelpAPIKey);
            Utilities.UpdateProperty(SPContext.Current.Site, Constants.TwitterConsumerKey, sTwitterConsumerKey);
            Utilities.UpdateProperty(SPContext.Current.Site, Constants.TwitterConsumerSecret, sTwitterConsumerSecret);
        }

        /// <summary>
        /// CancelWorkspaceAdminSettings_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void CancelWorkspaceAdminSettings_Click(object sender, EventArgs e)
        {
            string path = "_layouts/settings.aspx";
            string webPath = SPContext.Current.Site.RootWeb.ServerRelativeUrl;

            // A null URL or a root web at "/" becomes empty, so the result is
            // "/_layouts/settings.aspx" and not "//_layouts/settings.aspx". For "/sites/hr" the
            // result is "/sites/hr/_layouts/settings.aspx".
            if (webPath == null || Utilities.StringCompare(webPath, "/"))
            {
                webPath = string.Empty;
            }

            string webAbsPath = string.Format("{0}/{1}", webPath, path);

            // Passing false lets the current request run to completion instead of ending the
            // response at this point.
            this.Response.Redirect(webAbsPath, false);
        }

        /// <summary>
        /// Handling Page_Load event
        /// </summary>
        protected override void Page_Load(object sender, EventArgs e)
        {
            // Filling only on the first request matters because doing it on a postback would
            // overwrite the user's edits before the click handler reads them.
            if (!this.Page.IsPostBack)
            {
                bool bIsEnabled = Utilities.IsClientLoggingEnabled(SPContext.Current.Site);
                this.enableClientLogging.Checked = bIsEnabled;

                // 15 is only a display default. When logging is enabled, the stored interval
                // replaces it.
                this.uploadInterval.Text = "15";
                if (bIsEnabled)
                {
                    this.uploadInterval.Text = Utilities.GetProperty(SPContext.Current.Site,
                        Constants.ClientLoggingUploadInterval_PropertyKey);
                }

                // These reads use the same keys UpdateWebpartProperties writes, so saved values
                // come back on the next visit.
                txtBingMapKey.Text = Utilities.GetProperty(SPContext.Current.Site, Constants.BingMapPropertyKey);
                txtBingClientId.Text = Utilities.GetProperty(SPContext.Current.Site, Constants.BingClientIdPropertyKey);
                txtBingClientSecret.Text = Utilities.GetProperty(SPContext.Current.Site, Constants.BingClientSecretPropertyKey);

                txtUPSUserId.Text = Utilities.GetProperty(SPContext.Current.Site, Constants.UPSUserId);
                txtUPSPassword.Text = Utilities.GetProperty(SPContext.Current.Site, Constants.UPSPassword);
                txtUPSAccessCode.Text = Utilities.GetProperty(SPContext.Current.Site, Constants.UPSAccessLicenseNumber);

                this.txtWolframAlphaAppId.Text = Utilities.GetProperty(SPContext.Current.Site, Constants.WolframAlphaAppId);
                this.txtYelpAPIKey.Text = Utilities.GetProperty(SPContext.Current.Site, Constants.YelpAccessCode);

                this.txtTwitterConsumerKey.Text = Utilities.GetProperty(SPContext.Current.Site, Constants.TwitterConsumerKey);
                this.txtTwitterConsumerSecret.Text = Utilities.GetProperty(SPContext.Current.Site, Constants.TwitterConsumerSecret);
            }

            // This runs outside the IsPostBack check, so the captions are set on every request,
            // postbacks included.
            this.saveWorkspaceAdminSettings.Text = Utilities.GetLocalizedString(
                "$Resources:Shell_ManageWorkspaceSiteCollectionAdminSettings_Save", Constants.CompanyOnResourceFile);
            this.CancelButton.Text = Utilities.GetLocalizedString(
                "$Resources:Shell_ManageWorkspaceSiteCollectionAdminSettings_Cancel", Constants.CompanyOnResourceFile);
        }

        /// <summary>
        /// Checks run only when logging is enabled, and the first failing check throws a
        /// CompanyOnException with its own resource key.
        /// </summary>
        private void ValidateFormValues()
        {
            if (this.enableClientLogging.Checked)
            {
                // An empty box is caught here, before parsing, so it gets its own message.
                if (string.IsNullOrEmpty(this.uploadInterval.Text))
                {
                    throw new CompanyOnException("Upload interval cannot be null.",
                        "$Resources:Shell_SiteCollectionAdmin_UploadIntervalRequired");
                }

                int uploadIntervalValue = 0;
                // TryParse fails on text such as "abc", and also on values beyond int range such
                // as "99999999999". Both are reported as not a number.
                if (!int.TryParse(this.uploadInterval.Text, out uploadIntervalValue))
                {
                    throw new CompanyOnException("Upload interval should be a number.",
                        "$Resources:Shell_SiteCollectionAdmin_UploadIntervalInvalidFormat");
                }

                // A parsed value of "0" or "-5" reaches this check and is rejected, while "1"
                // passes.
                if (uploadIntervalValue <= 0)
                {
                    throw new CompanyOnException("Upload interval should be more than zero.",
                        "$Resources:Shell_SiteCollectionAdmin_UploadIntervalInvalidValue");
                }
            }
        }
        #endregion
    }
}
