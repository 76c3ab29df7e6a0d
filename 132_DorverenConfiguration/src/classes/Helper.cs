/*
 * Static helpers for a Windows Forms configuration wizard that reads and writes SharePoint farm
 * and site collection state. Farm property bag values are pipe-delimited records that are parsed
 * into product lookups and property bag configurations. Lists in a site collection's root web are
 * queried for deployments and versions. Pending deployments collect, one per FeatureId, in the
 * shared static list Dorveren10DeploymentList through AddToDorveren10DeploymentList, and only
 * later does AddToDeploymentList write them to the deployment list and copy them into a
 * WorkSpaceApplicationType. Web applications are resolved through the static service field.
 * GetInstalledSolutionNodes joins farm solutions, feature definitions and product lookups under
 * elevated privileges.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Security;
using System.Windows.Forms;
using System.Xml;
using System.Xml.XPath;
using Dorveren.Configuration.Controls;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using Dorveren.CompanyOn.Core;

namespace Dorveren.Configuration.classes
{
    public static class Helper
    {
        /// <summary>
        /// The local farm, read once when the type is initialized. Its Properties bag feeds
        /// GetProductLookUp, GetPropertybagInformation and GetPropertyBagConfigurationForSocial,
        /// and its Solutions and FeatureDefinitions feed GetInstalledSolutionNodes.
        /// </summary>
        public static SPFarm Dorveren10WorkspaceFarm = SPFarm.Local;
        /// <summary>
        /// Static initializers run in textual order, so the farm above is already set when this
        /// reads its web service by an empty name. Every web application lookup below goes through
        /// this field.
        /// </summary>
        public static SPWebService service = Dorveren10WorkspaceFarm.Services.GetValue<SPWebService>("");
        /// <summary>
        /// Process-wide list of pending deployments, filled by AddToDorveren10DeploymentList and
        /// written out by AddToDeploymentList.
        /// </summary>
        public static List<DeploymentDetails> Dorveren10DeploymentList = new List<DeploymentDetails>();

        /// <summary>
        /// Creates or overwrites the file at filePath with configData. Any failure is shown in an
        /// error dialog with its message and stack trace and is not rethrown, so the caller cannot
        /// tell whether the write succeeded.
        /// </summary>
        public static void WriteProperyFile(string filePath, string configData)
        {
            try
            {
                // The using block closes and flushes the writer even when Write throws.
                using (StreamWriter w = new StreamWriter(filePath))
                {
                    w.Write(configData);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + "\n" + ex.StackTrace, "Dorveren Workspace Configuration Wizard", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Hands each name/value pair to Utilities.UpdateProperty, then calls Update on the root
        /// web once after the loop. An empty list still triggers that single Update.
        /// </summary>
        public static void AddPropertyBagInfomation(SPSite spSite, List<PropertyBagInformation> properties)
        {
            foreach (PropertyBagInformation indPropertyBag in properties)
            {
                Utilities.UpdateProperty(spSite, indPropertyBag.PropertyName, indPropertyBag.PropertyValue);
            }
            spSite.RootWeb.Update();
        }

        /// <summary>
        /// Opens the site collection at the given URL and reads one key from its root web's
        /// AllProperties. Returns an empty string when the key is absent.
        /// </summary>
        public static string GetPropertyRecursive(string siteCollectionName,string propertyName)
        {
            string propertyValue = string.Empty;
            SPSite spSite = new SPSite(siteCollectionName);
            if (spSite.RootWeb.AllProperties.ContainsKey(propertyName))
            {

                propertyValue = spSite.RootWeb.AllProperties[propertyName].ToString();
            }
            return propertyValue;
        }

        /// <summary>
        /// Returns the first deployment list item whose Logical ID contains logicalId followed by a
        /// dot and whose linked web URL contains siteUrl, both compared case-insensitively. Returns
        /// null when nothing matches. For example, logicalId "abc" matches "ABC.01" but not "abc",
        /// because "ABC." is required.
        /// </summary>
        public static DeploymentDetails GetDeploymentmentListDetails(string siteCollectionName,string siteUrl,string logicalId)
        {
            DeploymentDetails indDeploymentDetail = null;
            SPSite spSite = new SPSite(siteCollectionName);
            // All webs of the site collection, searched once for every list item below.
            SPWebCollection webCollection = new SPSite(siteCollectionName).AllWebs;

            SPList deploymentList = spSite.RootWeb.Lists[Constants.ApplicationDeploymentListName];
            SPListItemCollection listItemcollection = deploymentList.GetItems();
            if (listItemcollection != null && listItemcollection.Count >= 0)
            {
                foreach (SPListItem indListItem in listItemcollection)
                {
                    // Logical ID is read with ToString before any null check, so every item the
                    // loop reaches needs a value in that field.
                    string logicalIdValue = indListItem["Logical_x0020_ID"].ToString();
                    // An item with no site lookup is skipped and the search goes on with the next
                    // item.
                    if (indListItem["DorverenSiteLookup"] == null)
                    {
                        continue;
                    }
                    // The lookup is compared by exact, case-sensitive Equals against "{" + web.ID
                    // + "}". The stored value must therefore be the braced GUID in the lowercase
                    // form Guid.ToString gives, which is the form AddToDeploymentList writes.
                    string dorverenSiteValue = indListItem["DorverenSiteLookup"].ToString();
                    SPWeb indSpWeb = null;
                    // Linear search for the web with that ID. Webs that don't match are disposed
                    // as they are passed, and the matching one is kept until its Url is read.
                    foreach (SPWeb web in webCollection)
                    {
                        string webCompleteName = "{" + web.ID.ToString() + "}";
                        if (webCompleteName.Equals(dorverenSiteValue))
                        {
                            indSpWeb = web;
                            break;
                        }
                        web.Dispose();
                    }
                    if (indSpWeb != null)
                    {
                        string url = indSpWeb.Url;
                        indSpWeb.Dispose();
                        // Both tests are substring tests. A siteUrl of "/sales" therefore also
                        // accepts a web at ".../salesemea", and the first such item in list order
                        // wins.
                        if (logicalIdValue.ToUpper().Contains(logicalId.ToUpper() + ".") && url.ToUpper().Contains(siteUrl.ToUpper()))
                        {
                            indDeploymentDetail = new DeploymentDetails();
                            indDeploymentDetail.Title = indListItem["Title"].ToString();
                            indDeploymentDetail.SiteUrl = url;
                            indDeploymentDetail.SiteGuid = dorverenSiteValue;
                            indDeploymentDetail.LogicalId = indListItem["Logical_x0020_ID"].ToString();
                            indDeploymentDetail.ApplicationVersion = indListItem["ERP_x0020_Version"].ToString();
                            indDeploymentDetail.HostName = indListItem["Hostname"].ToString();
                            indDeploymentDetail.Port = indListItem["Port"].ToString();
                            // Context and TenantId may be null and become empty strings. Title,
                            // ERP Version, Hostname, Port and Use HTTPS are read directly with
                            // ToString.
                            indDeploymentDetail.Context = indListItem["Context"] == null ? string.Empty : indListItem["Context"].ToString();
                            indDeploymentDetail.DefaultTenant = indListItem["TenantId"] == null ? string.Empty : indListItem["TenantId"].ToString();
                            // Convert.ToBoolean accepts only "True" or "False" in any letter case.
                            // Any other text throws FormatException.
                            indDeploymentDetail.UseHttps = Convert.ToBoolean(indListItem["Use_x0020_HTTPS"].ToString());
                            break;
                        }
                    }
                }

            }
            return indDeploymentDetail;
        }

        /// <summary>
        /// Gathers the distinct ERP Version values of items whose LogicalID Prefix equals
        /// defaultLogicalId. The applications list is read first and the version compatibility view
        /// second, so versions keep their order of first appearance. Returns an empty ArrayList
        /// when neither source has matches.
        /// </summary>
        public static ArrayList GetVersionNumber(string siteCollectionName,string defaultLogicalId)
        {
            ArrayList versionCollection = new ArrayList();
            SPSite spSite = new SPSite(siteCollectionName);

            SPList Applicationslist = spSite.RootWeb.Lists[Constants.ApplicationsListName];

            SPQuery query = new SPQuery();
            // SecurityElement.Escape turns XML special characters into entities so the prefix
            // can't break the CAML markup. For example, "a&b" becomes "a&amp;b".
            query.Query = "<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix'/><Value Type='Text'>" + SecurityElement.Escape(defaultLogicalId) + "</Value></Eq></Where>";

            SPListItemCollection items = Applicationslist.GetItems(query);


            if (items.Count > 0)
            {


                foreach (SPListItem indItem in items)
                {
                    string version = indItem["ERP_x0020_Version"].ToString();
                    // ArrayList.Contains compares strings exactly and case-sensitively, so "10.0"
                    // and "10.00" are both kept.
                    if (!versionCollection.Contains(version))
                    {
                        versionCollection.Add(version);
                    }
                }
            }

            // The second source is filtered with the same CAML condition, and its versions are
            // merged into the same collection.
            SPList Applicationslist1 = spSite.RootWeb.Lists[Constants.ApplicationVersionCompatibiltyViewName];

            SPQuery query1 = new SPQuery();
            query1.Query = "<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix'/><Value Type='Text'>" + SecurityElement.Escape(defaultLogicalId) + "</Value></Eq></Where>";

            SPListItemCollection items1 = Applicationslist1.GetItems(query1);


            if (items1.Count > 0)
            {


                foreach (SPListItem indItem in items1)
                {
                    string version = indItem["ERP_x0020_Version"].ToString();
                    if (!versionCollection.Contains(version))
                    {
                        versionCollection.Add(version);
                    }
                }
            }
            return versionCollection;
        }

        /// <summary>
        /// Upserts by FeatureId. An existing entry with the same FeatureId is removed and the new
        /// one appended, so the list keeps one entry per FeatureId and a replaced entry moves to
        /// the end.
        /// </summary>
        public static void AddToDorveren10DeploymentList(DeploymentDetails indDeploymentDetail)
        {
            bool isDeploymentExists;
            isDeploymentExists = Dorveren10DeploymentList.Exists(o => o.FeatureId == indDeploymentDetail.FeatureId);
            if (!isDeploymentExists)
            {
                Dorveren10DeploymentList.Add(indDeploymentDetail);
            }
            else
            {
                RemoveFromDorveren10DeploymentList(indDeploymentDetail.FeatureId);
                Dorveren10DeploymentList.Add(indDeploymentDetail);
            }
        }

        /// <summary>
        /// Writes every entry of Dorveren10DeploymentList into the deployment list of the given site
        /// collection, creating or updating one item each, and mirrors the written entries into
        /// applicationType. Returns the site URLs that could not be mapped to a web.
        /// </summary>
        public static List<string> AddToDeploymentList(string siteCollectionName,ref WorkSpaceApplicationType applicationType)
        {
            // Collects the SiteUrl of each pending entry for which no web ID was found. Those
            // entries are neither written nor copied into applicationType.
            List<string> urlList = new List<string>();
            SPSite spSite = new SPSite(siteCollectionName);
            SPWebCollection webCollection = new SPSite(siteCollectionName).AllWebs;

            SPList deploymentList = spSite.RootWeb.Lists[Constants.ApplicationDeploymentListName];
            SPListItemCollection listItemcollection = deploymentList.GetItems();
            // Filled with one entry per written list item, then assigned as a whole to the
            // matching site collection after the loop.
            List<SiteCollectionTypeSiteCollectionDeployment> deploymentCollection = new List<SiteCollectionTypeSiteCollectionDeployment>();
            bool itemExists;
            SiteCollectionTypeSiteCollectionDeployment slDeployment;
            foreach (DeploymentDetails indDeploymnetdtails in Dorveren10DeploymentList)
            {
                slDeployment = new SiteCollectionTypeSiteCollectionDeployment();
                string siteCollectionId = string.Empty;
                if (indDeploymnetdtails.LogicalId.Contains("lid://draledex."))
                {
                    siteCollectionId = spSite.RootWeb.ID.ToString();
                }
                else
                {
                    // Only the web's Name is compared, so two webs with the same leaf name in
                    // different branches resolve to whichever AllWebs yields first.
                    foreach (SPWeb web in webCollection)
                    {
                        // Any trailing slash is trimmed from the last segment, as in "sales/" for
                        // ".../sales/", so it can equal a web name. Spaces in web names are
                        // encoded as %20 to match the escaped form Uri gives.
                        string[] siteSegments = new Uri(indDeploymnetdtails.SiteUrl).Segments;
                        string siteName = siteSegments[siteSegments.Length - 1].TrimEnd('/');
                        string webName = web.Name.Replace(" ", "%20");
                        if (webName.ToUpper().Equals(siteName.ToUpper()))
                        {
                            siteCollectionId = web.ID.ToString();
                            break;
                        }
                    }
                }
                SPItem indSpitem = null;
                itemExists = false;
                // Finds the item to update: the first whose Logical ID equals the entry's
                // (case-insensitive) or whose site lookup equals the resolved web's braced GUID.
                // An entry with a new logical ID for an already linked web therefore overwrites
                // that web's item instead of adding one.
                if (listItemcollection != null && listItemcollection.Count >= 0)
                {
                    foreach (SPListItem indListItem in listItemcollection)
                    {
                        string logicalIdValue = indListItem["Logical_x0020_ID"].ToString();
                        // Convert.ToString gives an empty string for a null lookup, so items
                        // without a linked site can still match by Logical ID.
                        string dorverenSiteValue = Convert.ToString(indListItem["DorverenSiteLookup"]);
                        if (logicalIdValue.ToUpper().Equals(indDeploymnetdtails.LogicalId.ToUpper()) || dorverenSiteValue.ToUpper().Equals("{" + siteCollectionId.ToString().ToUpper() + "}"))
                        {
                            indSpitem = indListItem;
                            itemExists = true;
                            break;
                        }
                    }
                }

                // When no web was found, the entry is only reported. Skipping here also keeps new
                // Guid below from being given an empty string.
                if (siteCollectionId.Equals(string.Empty))
                {
                    urlList.Add(indDeploymnetdtails.SiteUrl);
                }
                else
                {

                    // Both branches set the same fields. They differ only in whether an existing
                    // item is reused or a new one is created.
                    if (itemExists)
                    {
                        indSpitem["Title"] = indDeploymnetdtails.Title;
                        indSpitem["ContentTypeId"] = indDeploymnetdtails.ContentType;
                        indSpitem["ERP_x0020_Version"] = indDeploymnetdtails.ApplicationVersion;
                        indSpitem["Logical_x0020_ID"] = indDeploymnetdtails.LogicalId;
                        // Parsing and re-formatting the ID stores the lookup as a braced,
                        // lowercase, hyphenated GUID. That is the form
                        // GetDeploymentmentListDetails and the match above compare against.
                        indSpitem["DorverenSiteLookup"] = "{" + new Guid(siteCollectionId) + "}";
                        indSpitem["Hostname"] = indDeploymnetdtails.HostName;
                        indSpitem["Port"] = indDeploymnetdtails.Port;
                        indSpitem["Context"] = indDeploymnetdtails.Context;
                        indSpitem["TenantId"] = indDeploymnetdtails.DefaultTenant;
                        // Stored as a boolean. GetDeploymentmentListDetails reads it back through
                        // ToString and Convert.ToBoolean.
                        indSpitem["Use_x0020_HTTPS"] = indDeploymnetdtails.UseHttps;
                        indSpitem.Update();
                    }
                    else
                    {
                        // Items.Add creates an unsaved item. Nothing reaches the list until the
                        // Update call below.
                        indSpitem = deploymentList.Items.Add();
                        indSpitem["Title"] = indDeploymnetdtails.Title;
                        indSpitem["ContentTypeId"] = indDeploymnetdtails.ContentType;
                        indSpitem["ERP_x0020_Version"] = indDeploymnetdtails.ApplicationVersion;
                        indSpitem["Logical_x0020_ID"] = indDeploymnetdtails.LogicalId;
                        indSpitem["DorverenSiteLookup"] = "{" + new Guid(siteCollectionId) + "}";
                        indSpitem["Hostname"] = indDeploymnetdtails.HostName;
                        indSpitem["Port"] = indDeploymnetdtails.Port;
                        indSpitem["Context"] = indDeploymnetdtails.Context;
                        indSpitem["TenantId"] = indDeploymnetdtails.DefaultTenant;
                        indSpitem["Use_x0020_HTTPS"] = indDeploymnetdtails.UseHttps;
                        indSpitem.Update();

                    }
                    // The list item is already written at this point. A failure while building the
                    // copied entry is logged and the loop goes on, leaving that entry out of
                    // deploymentCollection.
                    try
                    {
                        slDeployment.Context = indDeploymnetdtails.Context;
                        slDeployment.LogicalID = indDeploymnetdtails.LogicalId;
                        slDeployment.PortNumber = indDeploymnetdtails.Port;
                        // UseHttps true gives "https" and false gives "http".
                        slDeployment.Protocol = indDeploymnetdtails.UseHttps ? "https" : "http";
                        slDeployment.Tenant = indDeploymnetdtails.DefaultTenant;
                        slDeployment.Version = indDeploymnetdtails.ApplicationVersion;
                        deploymentCollection.Add(slDeployment);
                    }
                    catch (Exception ex)
                    {

                        Logger.WriteLogFile("ISA: AddToDeploymentList",ex.Message,ex.StackTrace);
                    }

                }
            }
            try
            {

                // Only the first site collection whose name equals siteCollectionName exactly has
                // its Deployments replaced. Deployments it held before are dropped. If no name
                // matches, applicationType is left unchanged.
                foreach (SiteCollectionTypeSiteCollection site in applicationType.SiteCollections)
                {

                    if (site.SiteCollectionName == siteCollectionName)
                    {
                        int indDeployment = applicationType.SiteCollections.IndexOf(site);
                        applicationType.SiteCollections[indDeployment].Deployments = deploymentCollection;
                        break;
                    }

                }
            }
            catch (Exception ex)
            {

                Logger.WriteLogFile("ISA: AddToDeploymentList", ex.Message, ex.StackTrace);
            }

            // Dorveren10DeploymentList is not cleared here. A second call writes the same entries
            // again, updating the items the first call created.
            return urlList;

        }

        /// <summary>
        /// Searches only the in-memory pending list and returns the first entry with that
        /// FeatureId, or null. SharePoint is not queried.
        /// </summary>
        public static DeploymentDetails CheckIfDeploymentEntryExists(Guid featureId)
        {
            DeploymentDetails indDeploymentDetail = null;
            foreach (DeploymentDetails o in Dorveren10DeploymentList)
            {
                if (o.FeatureId == featureId)
                {
                    indDeploymentDetail = o;
                    break;
                }
            }
            return indDeploymentDetail;

        }

        /// <summary>
        /// Removes only the first entry with featureId.
        /// </summary>
        public static void RemoveFromDorveren10DeploymentList(Guid featureId)
        {
            foreach (DeploymentDetails o in Dorveren10DeploymentList)
            {
                if (o.FeatureId == featureId)
                {
                    Dorveren10DeploymentList.Remove(o);
                    // Leaving the foreach right after Remove is required. Continuing to enumerate
                    // a list changed during the loop would throw InvalidOperationException.
                    break;
                }
            }
        }

        /// <summary>
        /// Returns the raw farm property value, or an empty string when the key is absent. Unlike
        /// GetPropertybagInformation, the value is not split into fields.
        /// </summary>
        public static string GetPropertyBagConfigurationForSocial(string propertyName)
        {
            string propertyValue = string.Empty;

            if (Dorveren10WorkspaceFarm.Properties.ContainsKey(propertyName.ToString()))
            {
                propertyValue = Dorveren10WorkspaceFarm.Properties[propertyName].ToString();
            }
            return propertyValue;
        }

        /// <summary>
        /// Returns null when the farm property is missing or empty. Otherwise the value is split on
        /// "|" and fields 2, 5, 6 and 7 are taken. For example, "a|b|T|c|d|S|L|D" gives Title "T",
        /// DefaultSite "S", Logicalid "L" and DefaultTenant "D". A value with fewer than eight
        /// fields throws IndexOutOfRangeException.
        /// </summary>
        public static PropertyBagConfigurations GetPropertybagInformation(string propertyName)
        {
            PropertyBagConfigurations indPropertyMangemnet = null;
            string propertyValue = string.Empty;
            if (Dorveren10WorkspaceFarm.Properties.ContainsKey(propertyName.ToString()))
            {
                propertyValue = Dorveren10WorkspaceFarm.Properties[propertyName].ToString();
            }
           
            if (!string.IsNullOrEmpty(propertyValue))
            {
                indPropertyMangemnet = new PropertyBagConfigurations();
                string[] values = propertyValue.Split("|".ToCharArray());
            
                indPropertyMangemnet.Title = values[2].ToString();
                indPropertyMangemnet.DefaultSite = values[5].ToString();
                indPropertyMangemnet.Logicalid = values[6].ToString();
                indPropertyMangemnet.DefaultTenant = values[7].ToString();

            }
            return indPropertyMangemnet;
        }

        /// <summary>
        /// Reads DorverenWebPartConfigurations.xml by a relative path, so the file is found through
        /// the process's working directory. Each /DorverenWebParts/WebPart element becomes one
        /// WebPartConfigs. Child elements other than Guid, Description and Configurations are
        /// ignored.
        /// </summary>
        public static List<WebPartConfigs> GetWebPartConfigurations()
        {
            List<WebPartConfigs> webPartss = new List<WebPartConfigs>();
            XPathDocument doc = new XPathDocument("DorverenWebPartConfigurations.xml");
            XPathNavigator nav = doc.CreateNavigator();
            // Used only for its DefaultNamespace, which nothing here sets. The attribute reads
            // below therefore find attributes that have no namespace.
            XmlNamespaceManager manager = new XmlNamespaceManager(nav.NameTable);
            XPathExpression expr = nav.Compile("/DorverenWebParts/WebPart");
            XPathNodeIterator iterator = nav.Select(expr);
            while (iterator.MoveNext())
            {
                WebPartConfigs indWebPartConfig = new WebPartConfigs();
                XPathNodeIterator indChildIterator = iterator.Current.SelectChildren(XPathNodeType.Element);
                while (indChildIterator.MoveNext())
                {
                    switch (indChildIterator.Current.Name)
                    {
                        case "Guid":
                            // new Guid throws FormatException when the element text is not a valid
                            // GUID, and that ends the whole read.
                            indWebPartConfig.WebPartFeatureId = new Guid(indChildIterator.Current.Value);
                            // continue moves to the next child element. The break after the
                            // Configurations case only leaves the switch, which has the same
                            // effect here.
                            continue;
                        case "Description":
                            indWebPartConfig.WebPartName = indChildIterator.Current.Value;
                            continue;
                        case "Configurations":
                            XPathNodeIterator childIterator = indChildIterator.Current.SelectChildren(XPathNodeType.Element);
                            // Configurations is assigned only when that element is present, and
                            // each new Configurations element replaces any list built before it.
                            indWebPartConfig.Configurations = new List<Configuration>();
                            while (childIterator.MoveNext())
                            {
                                switch (childIterator.Current.Name)
                                {
                                    // Only ConfigurationName children become Configuration items,
                                    // built entirely from their attributes. Other children are
                                    // skipped.
                                    case "ConfigurationName":
                                        Configuration indConfiguration = new Configuration();
                                        // Visible must be present and read True or False for
                                        // Convert.ToBoolean to accept it.
                                        indConfiguration.IsVisible = Convert.ToBoolean(childIterator.Current.GetAttribute("Visible", manager.DefaultNamespace));
                                        indConfiguration.Key = childIterator.Current.GetAttribute("Key", manager.DefaultNamespace);
                                        indConfiguration.Title = childIterator.Current.GetAttribute("Title", manager.DefaultNamespace);
                                        indConfiguration.Description = childIterator.Current.GetAttribute("Description", manager.DefaultNamespace);
                                        indWebPartConfig.Configurations.Add(indConfiguration);
                                        break;
                                }
                            }
                            break;
                    }
                }

                webPartss.Add(indWebPartConfig);
            }
            return webPartss;
        }

        /// <summary>
        /// Parses
        /// "FeatureId|UniqueName|Name|Description|Category|URLPath|DefaultLogicalId|TenantId", with
        /// an optional ninth SiteId field. With fewer than eight fields an unfilled ProductLookUp
        /// is returned, never null. For example, "f|u|n|d|PluginCategory|p|l|t" gives
        /// PluginCategory and an empty SiteId.
        /// </summary>
        public static ProductLookUp GetProductDetails(string value)
        {

            ProductLookUp indProductFeature = new ProductLookUp();
            string[] str = value.Split("|".ToCharArray());
            if (str.Length >= 8)
            {
                indProductFeature.FeatureId = str[0];
                indProductFeature.UniqueName = str[1];
                indProductFeature.Name = str[2];
                indProductFeature.Description = str[3];
                // A category text other than the three listed leaves ProductType unassigned.
                switch (str[4])
                {
                    case "MainCategory":
                        indProductFeature.ProductType = Dorveren10Category.MainCategory;
                        break;
                    case "WebPartCategory":
                        indProductFeature.ProductType = Dorveren10Category.WebPartCategory;
                        break;
                    case "PluginCategory":
                        indProductFeature.ProductType = Dorveren10Category.PluginCategory;
                        break;
                }
                indProductFeature.URLPath = str[5];
                indProductFeature.DefaultLogicalId = str[6];
                indProductFeature.TenantId = str[7];
                // Only the ninth field is read beyond the required eight. Any further fields are
                // ignored.
                indProductFeature.SiteId = str.Length > 8 ? str[8] : string.Empty;
            }
            return indProductFeature;
        }

        /// <summary>
        /// Parses every farm property whose key starts with "Dorveren_Workspace_Feature". Malformed
        /// values are still added, as unfilled lookups, so the result has exactly one item per
        /// matching key.
        /// </summary>
        public static List<ProductLookUp> GetProductLookUp()
        {
            List<ProductLookUp> productList = new List<ProductLookUp>();
            string value = string.Empty;
            foreach (string property in Dorveren10WorkspaceFarm.Properties.Keys)
            {
                if (property.StartsWith("Dorveren_Workspace_Feature"))
                {
                    value = Dorveren10WorkspaceFarm.Properties[property].ToString();
                    ProductLookUp indProdLookup = GetProductDetails(value);
                    productList.Add(indProdLookup);
                }
            }
            return productList;
        }

        public static SPWebApplicationCollection GetWebApplicationList()
        {
            SPWebApplicationCollection webApplication = service.WebApplications;
            return webApplication;
        }

        public static SPWebApplication GetWebApplication(Guid webAppName)
        {
            // Looks the web application up by its ID in the static service's collection.
            return service.WebApplications[webAppName];
        }

        public static SPSiteCollection GetSiteCollectionList(Guid webApp)
        {
            // Reaches the same service collection through GetWebApplicationList and returns all
            // site collections of that web application.
            SPSiteCollection spSiteCollection = GetWebApplicationList()[webApp].Sites;
            return spSiteCollection;
        }

        public static SPSite GetSiteCollection(Guid webAppName, string siteName)
        {
            // Looks the site collection up by name in the web application's Sites collection.
            return GetWebApplication(webAppName).Sites[siteName];
        }

        /// <summary>
        /// For farm solutions whose name contains "dorveren." (case-insensitive) and that are
        /// deployed globally or to this web application, lists their site-scoped feature
        /// definitions. Each becomes a DorverenFeature with a braced ID, a category from the
        /// product lookup or Others, a title in the root web's UI culture, and IsChecked set when
        /// the feature is active on the site collection.
        /// </summary>
        public static List<DorverenFeature> GetInstalledSolutionNodes(Guid webName, string siteName)
        {
            SPWebApplication web = null;
            SPSite site = null;
            List<DorverenFeature> items = new List<DorverenFeature>();

            // Both objects are resolved before elevation, and the delegate below captures them.
            web = GetWebApplication(webName);
            site = GetSiteCollection(webName, siteName);
            SPSecurity.RunWithElevatedPrivileges(delegate()
            {
                // The product lookup is read once and then searched for every feature definition.
                List<ProductLookUp> productList = GetProductLookUp();
                foreach (SPSolution indSolution in Dorveren10WorkspaceFarm.Solutions)
                {
                    try
                    {
                        if (indSolution.Name.ToLower().Contains("dorveren."))
                        {
                            // A globally deployed solution always qualifies. Web application
                            // deployments qualify only when this web application is among
                            // DeployedWebApplications.
                            if (indSolution.DeploymentState == SPSolutionDeploymentState.GlobalDeployed || (indSolution.DeploymentState == SPSolutionDeploymentState.WebApplicationDeployed && indSolution.DeployedWebApplications.Contains(web)) || (indSolution.DeploymentState == SPSolutionDeploymentState.GlobalAndWebApplicationDeployed && indSolution.DeployedWebApplications.Contains(web)))
                            {
                                // For each qualifying solution the loop walks all farm feature
                                // definitions, so the cost is solutions times definitions.
                                foreach (SPFeatureDefinition indSpFeaturedef in Dorveren10WorkspaceFarm.FeatureDefinitions)
                                {
                                    try
                                    {
                                        if (indSpFeaturedef.SolutionId == indSolution.SolutionId && indSpFeaturedef.Scope == SPFeatureScope.Site)
                                        {
                                            DorverenFeature indFeature = new DorverenFeature();
                                            // The "B" format wraps the GUID in braces, for example
                                            // "{1a2b...}". The lookup's FeatureId is wrapped in
                                            // braces before comparing, and the comparison is
                                            // exact, so the stored ID must use the same lowercase
                                            // form.
                                            indFeature.FeatureId = indSpFeaturedef.Id.ToString("B");
                                            ProductLookUp indproductLkup = productList.Find(o => "{" + o.FeatureId + "}" == indFeature.FeatureId);

                                            if (indproductLkup != null)
                                            {
                                                indFeature.CategoryType = indproductLkup.ProductType;

                                            }
                                            else
                                            {
                                                indFeature.CategoryType = Dorveren10Category.Others;

                                            }
                                            indFeature.FeatureName = indSpFeaturedef.GetTitle(site.RootWeb.UICulture);
                                            indFeature.IsCheckedChanged = false;
                                            // site.Features holds the features activated on this
                                            // site collection, and its indexer gives null for one
                                            // that is not active.
                                            if (site.Features[indSpFeaturedef.Id] != null)
                                            {
                                                indFeature.IsChecked = true;
                                            }
                                            else
                                            {
                                                indFeature.IsChecked = false;
                                            }
                                            items.Add(indFeature);
                                        }
                                    }
                                    catch (SqlException ex)
                                    {
                                        // Each failure is logged here, rethrown, then logged and
                                        // rethrown again by the outer catch. One failing
                                        // definition therefore stops the whole scan.
                                        Logger.WriteLogFile("GetInstalledSolutionNodes", ex.Message, ex.StackTrace);
                                        throw ex;
                                    }
                                    catch (Exception exception)
                                    {
                                        Logger.WriteLogFile("GetInstalledSolutionNodes", exception.Message, exception.StackTrace);
                                        throw exception;
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.WriteLogFile("GetInstalledSolutionNodes", ex.Message, ex.StackTrace);
                        throw ex;
                    }
                }
            });
            return items;
        }

    }
}
