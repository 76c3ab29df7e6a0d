/*
 * Loads every configuration row that matches both the Industry and the BannerSet. It merges their
 * left images, factoid texts and right images into delimited strings and hands the result to the
 * page's script. A row flagged static replaces the merged list for that slot. The stylesheet and
 * script include are registered, then a startup script tied to the update panel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Linq.Expressions;
using System.Text;
using Dorveren.CompanyOn.Core;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Linq;
using Microsoft.SharePoint.WebControls;

namespace Dorveren.WebParts.Banner
{
    /// <summary>
    /// Builds the settings for one banner and registers a startup script that passes them, as JSON,
    /// to dorveren.companyon.registerWebPart.
    /// </summary>
    public class BannerUserControl : UserControl
    {
        /// <summary>
        /// The update panel used as the owner of the startup script registration.
        /// </summary>
        protected UpdatePanel BannerUpdatePanel;
        public string Industry { get; set; }
        public string BannerSet { get; set; }
        /// <summary>
        /// Runs on every request, including partial postbacks, so the script always gets the
        /// current settings.
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            var leftImage = string.Empty;
            var leftImageStatic = string.Empty;
            var bleftImageStatic = false;
            var factoidText = string.Empty;
            var factoidTextStatic = string.Empty;
            var bFactoidTextStatic = false;
            var rightImage = string.Empty;
            var rightImageStatic = string.Empty;
            var bRightImageStatic = false;
            Dictionary<string, string> wpValProps = new Dictionary<string, string>();
            // The parent web part's ClientID identifies the instance to the script and also makes
            // the script key unique.
            wpValProps.Add("webPartId", this.Parent.ClientID);
            // If either setting is empty, no list query runs and only the "no banner configured"
            // message is sent.
            if (string.IsNullOrEmpty(Industry) || string.IsNullOrEmpty(BannerSet))
            {
                wpValProps.Add("NoBannerConfigured", Utilities.GetLocalizedString("$Resources:WebParts_No_Banner_Configured", ConstantsBanner.ResourceName));
            }
            else
            {
                // The context opens the root web of the site collection and is disposed once the
                // rows have been read.
                using (SPLinqDataContext context = new SPLinqDataContext(SPContext.Current.Site.RootWeb.Url))
                {
                EntityList<BannerList> itemsFromList = context.GetList<BannerList>(ConstantsBanner.CustomListName);
                var query = from bannerItem in itemsFromList
                               where (bannerItem.Industry == this.Industry)
                               && (bannerItem.BannerSet == this.BannerSet)
                               select bannerItem;
                foreach (BannerList bannerFromList in query)
                {
                    if (!string.IsNullOrEmpty(bannerFromList.LeftImage))
                    {
                        // Values are joined with a trailing separator, which is trimmed later. For
                        // images X and Y this gives "X,Y,".
                        leftImage += bannerFromList.LeftImage + ",";
                    }
                    if (!string.IsNullOrEmpty(bannerFromList.FactoidText))
                    {
                        factoidText += bannerFromList.FactoidText + "#@$#";
                    }
                    if (!string.IsNullOrEmpty(bannerFromList.RightImage))
                    {
                        rightImage += bannerFromList.RightImage + ",";
                    }
                    // A slot's static flag is true if any matching row sets it. When several rows
                    // are flagged, the last one read supplies the static value.
                    if (bannerFromList.LeftImageStaticFlag == true)
                    {
                        bleftImageStatic = true;
                    }
                    if (bannerFromList.FactoidTextStaticFlag == true)
                    {
                        bFactoidTextStatic = true;
                    }
                    if (bannerFromList.RightImageStaticFlag == true)
                    {
                        bRightImageStatic = true;
                    }
                    if (bannerFromList.LeftImageStaticFlag == true)
                    {
                        leftImageStatic = bannerFromList.LeftImage;
                    }
                    if (bannerFromList.FactoidTextStaticFlag == true)
                    {
                        factoidTextStatic = bannerFromList.FactoidText;
                    }
                    if (bannerFromList.RightImageStaticFlag == true)
                    {
                        rightImageStatic = bannerFromList.RightImage;
                    }
                   
                }
                }
                // A non-empty static value replaces the joined list. For left images "A,B," with B
                // flagged static, only "B" is sent.
                leftImage = !string.IsNullOrEmpty(leftImageStatic) ? leftImageStatic : leftImage;
                factoidText = !string.IsNullOrEmpty(factoidTextStatic) ? factoidTextStatic : factoidText;
                rightImage = !string.IsNullOrEmpty(rightImageStatic) ? rightImageStatic : rightImage;

                wpValProps.Add("leftImage", leftImage.Trim(','));
                // Trim removes every leading and trailing '#', '@' and '$', which strips the final
                // separator. "x#@$#y#@$#" becomes "x#@$#y".
                wpValProps.Add("factoidText", factoidText.Trim('#', '@', '$', '#'));
                wpValProps.Add("rightImage", rightImage.Trim(','));
                // The flags are sent as the strings "1" or "0".
                wpValProps.Add("leftImageStatic", bleftImageStatic == true ? "1" : "0");
                wpValProps.Add("factoidTextStatic", bFactoidTextStatic == true ? "1" : "0");
                wpValProps.Add("rightImageStatic", bRightImageStatic == true ? "1" : "0");
                // An empty message is sent here so the key exists in both branches.
                wpValProps.Add("NoBannerConfigured", string.Empty);
            }

            StringBuilder builder = new StringBuilder();
            // Both files get a query string taken from the assembly's hash code, so their URLs
            // change when that value changes.
            CssRegistration.Register("/_layouts/Dorveren.WebParts/Banner/css/dorveren-banner.css" + "?resourceVersion=" + this.GetType().Assembly.GetHashCode());
            this.Page.ClientScript.RegisterClientScriptInclude("dorveren-Banner", "/_layouts/Dorveren.WebParts/Banner/js/dorveren-banner.js" + "?resourceVersion=" + this.GetType().Assembly.GetHashCode());
            JavaScriptSerializer ser = new JavaScriptSerializer();
            string wpPropsJSON = ser.Serialize(wpValProps);
            builder.Append("dorveren.companyon.registerWebPart(");
            builder.Append(wpPropsJSON);
            builder.Append(", dorveren.companyon.Banner.Banner);");
            // The key is "Banner" plus the parent's ClientID, so each web part instance registers
            // once. The final true tells the ScriptManager to add the script tags.
            ScriptManager.RegisterStartupScript(BannerUpdatePanel, BannerUpdatePanel.GetType(), "Banner" + this.Parent.ClientID, builder.ToString(), true);
        }
    }
}
