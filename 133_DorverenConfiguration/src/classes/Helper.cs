/*
 * Keeps static SharePoint state and helper routines for a configuration tool: the local farm, its
 * web service, and a pending list of deployment entries held in memory. Callers queue entries with
 * AddToDorveren10DeploymentList, which keeps one entry per feature id, and later write them all to
 * a site collection's deployment list with AddToDeploymentList. Farm property values split on '|'
 * become product lookups, which GetInstalledSolutionNodes and GetDeployedSolutionNodes use to sort
 * farm solutions and features into categories and tick states. Other routines read property bags,
 * version lists and an XML file of web part settings, and SolutionTreeview drops double clicks.
 */
using Microsoft.SharePoint.Administration;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Forms;
using System.Xml;
using System.Xml.XPath;
using Dorveren.CompanyOn.Core;
using Microsoft.SharePoint;
using System.IO;

namespace Dorveren.Configuration.classes
{
    /// <summary>
    /// Every member is static, so the farm handle and both lists are shared by all callers in the
    /// process and persist between calls.
    /// </summary>
    public static class Helper
    {
        #region Share Point Data

        /// <summary>
        /// Read once when the type is first used; every farm lookup in this class goes through this
        /// handle.
        /// </summary>
        public static SPFarm Dorveren10WorkspaceFarm = SPFarm.Local;
        /// <summary>
        /// Also resolved once at type initialization, from the farm above; GetWebApplicationList
        /// reads its web applications.
        /// </summary>
        public static SPWebService service = Dorveren10WorkspaceFarm.Services.GetValue<SPWebService>(string.Empty);

        #region Deployment Information

        // Holds the deployment details to be saved
        public static List<DeploymentDetails> Dorveren10DeploymentList = new List<DeploymentDetails>();

        public static List<SolutionDetail> Dorveren10DeployedSolutionList = new List<SolutionDetail>();
        #endregion

        #endregion

        #region Shared Methods
        /// <summary>
        /// Calls Utilities.UpdateProperty once for each pair, then calls Update on the root web a
        /// single time after the loop. An empty list still reaches that Update call.
        /// </summary>
        public static void AddPropertyBagInfomation(SPSite spSite, List<PropertyBagInformation> properties)
        {
            foreach (var item in properties)
            {
                Utilities.UpdateProperty(spSite, item.PropertyName, item.PropertyValue);
            }
            spSite.RootWeb.Update();
        }
        /// <summary>
        /// Only the root web's AllProperties is read; no other web is consulted. A missing key
        /// gives an empty string, and a present key is converted with ToString.
        /// </summary>
        public static string GetPropertyRecursive(string siteCollectionName, string propertyName)
        {
            string infContext = string.Empty;
            SPSite site = new SPSite(siteCollectionName);
            if (site.RootWeb.AllProperties.ContainsKey(propertyName))
            {
                infContext = site.RootWeb.AllProperties[propertyName].ToString();
            }
            return infContext;
        }
        /// <summary>
        /// Scans every item of the deployment list in list order and returns the first match, or
        /// null if none matches. An item matches when its site lookup equals a web's braced id, its
        /// logical id contains logicalId followed by a dot, and that web's URL contains siteUrl,
        /// all compared case-insensitively. For example, logicalId "abc" matches an item id
        /// "ABC.01" but not "ABC01".
        /// </summary>
        public static DeploymentDetails GetDeploymentmentListDetails(string siteCollectionName, string siteUrl, string logicalId)
        {
            DeploymentDetails details = null;
            SPSite spSite = new SPSite(siteCollectionName);
            SPWebCollection webs = spSite.AllWebs;
            SPList list = spSite.RootWeb.Lists[Constants.ApplicationDeploymentListName];
            SPListItemCollection items = list.GetItems();
            if (items != null && items.Count >= 0)
            {
                foreach (SPListItem indItem in items)
                {
                    // Logical_x0020_ID is read with ToString before any check, so every item needs
                    // that field set.
                    string csLogicalId = indItem["Logical_x0020_ID"].ToString();
                    // An item with no site lookup is skipped, and the search goes on with the
                    // next item.
                    if (indItem["DorverenSiteLookup"] == null)
                        continue;

                    string sSplitValue = indItem["DorverenSiteLookup"].ToString();

                    SPWeb spWeb = null;

                    // Webs that don't match are disposed as the loop passes them. The matching web
                    // is kept open only long enough to read its URL below.
                    foreach (SPWeb indWeb in webs)
                    {
                        // Guid.ToString gives the lowercase hyphenated form, and
                        // AddToDeploymentList stores lookups as "{" plus that same form plus "}",
                        // so an exact string comparison is enough here.
                        string trimmedSpWebGuid = "{" + indWeb.ID.ToString() + "}";
                        if (trimmedSpWebGuid.Equals(sSplitValue))
                        {
                            spWeb = indWeb;
                            break;
                        }
                        indWeb.Dispose();
                    }

                    if (spWeb != null)
                    {
                        string csSiteUrl = spWeb.Url;
                        spWeb.Dispose();
                        // check for the logical Id. and url using the contains as unpredictable results are seem to occur otherwise
                        if (csLogicalId.ToUpper().Contains(logicalId.ToUpper() + ".") && csSiteUrl.ToUpper().Contains(siteUrl.ToUpper()))
                        {
                            details = new DeploymentDetails();
                            // Title, version, host name, port and HTTPS are read with ToString and
                            // must be set. Only Context and TenantId fall back to an empty string
                            // when null.
                            details.Title = indItem["Title"].ToString();
                            details.SiteUrl = csSiteUrl;
                            details.SiteGuid = sSplitValue;
                            details.LogicalId = indItem["Logical_x0020_ID"].ToString();
                            details.ApplicationVersion = indItem["ERP_x0020_Version"].ToString();
                            details.HostName = indItem["Hostname"].ToString();
                            details.Port = indItem["Port"].ToString();
                            details.Context = indItem["Context"] == null ? string.Empty : indItem["Context"].ToString();
                            details.DefaultTenant = indItem["TenantId"] == null ? string.Empty : indItem["TenantId"].ToString();
                            // The field text must parse as a Boolean ("True" or "False" in any
                            // case); any other text makes Convert.ToBoolean throw FormatException.
                            details.UseHttps = Convert.ToBoolean(indItem["Use_x0020_HTTPS"].ToString());
                            break;
                        }
                    }
                }
            }
            spSite.Dispose();
            return details;
        }
        /// <summary>
        /// Gathers the distinct ERP versions for one logical id prefix. The applications list is
        /// read first, then the compatibility view. A version found in both appears once, at the
        /// position where it was first seen.
        /// </summary>
        public static ArrayList GetVersionNumber(string siteCollectionName, string defaultLogicalId)
        {
            ArrayList values = new ArrayList();
            SPSite spSite = new SPSite(siteCollectionName);
            SPList appList = spSite.RootWeb.Lists[Constants.ApplicationsListName];

            // SecurityElement.Escape replaces XML special characters, so the id can sit inside the
            // CAML text; "A&B" becomes "A&amp;B". The same escaped value is used in both queries.
            string escapedLogicalId = SecurityElement.Escape(defaultLogicalId);
            SPQuery query = new SPQuery();
            query.Query = "<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix'/><Value Type='Text'>" + escapedLogicalId + "</Value></Eq></Where>";
            SPListItemCollection appCollItems = appList.GetItems(query);

            // When no item matches, this list adds nothing, and the result may still be filled
            // from the compatibility view below.
            if (appCollItems.Count > 0)
            {
                foreach (SPListItem item in appCollItems)
                {
                    string ersVersion = item["ERP_x0020_Version"].ToString();
                    if (!values.Contains(ersVersion))
                    {
                        values.Add(ersVersion);
                    }
                }
            }
            // Queried with the same prefix as above, so the result is the union of both lists
            // without duplicates.
            SPList compatibilityList = spSite.RootWeb.Lists[Constants.ApplicationVersionCompatibiltyViewName];
            SPQuery query1 = new SPQuery();
            query1.Query = "<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix'/><Value Type='Text'>" + escapedLogicalId + "</Value></Eq></Where>";
            SPListItemCollection compatibilityCollItems = compatibilityList.GetItems(query1);
            if (compatibilityCollItems.Count > 0)
            {
                foreach (SPListItem item in compatibilityCollItems)
                {
                    string ersVersion = item["ERP_x0020_Version"].ToString();
                    if (!values.Contains(ersVersion))
                    {
                        values.Add(ersVersion);
                    }
                }
            }

            return values;
        }
        /// <summary>
        /// Behaves as add-or-replace keyed by FeatureId. A replaced entry is removed first and then
        /// appended, so it moves to the end of the pending list.
        /// </summary>
        public static void AddToDorveren10DeploymentList(DeploymentDetails indDeploymentDetail)
        {
            bool entryFound = Dorveren10DeploymentList.Exists(o => o.FeatureId == indDeploymentDetail.FeatureId);
            if (!entryFound)
            {
                // if no instance found add it to the original list
                Dorveren10DeploymentList.Add(indDeploymentDetail);
            }
            else
            {
                //first remove the old instance/Entry and add the new changed instance
                RemoveFromDorveren10DeploymentList(indDeploymentDetail.FeatureId);

                //after removingwe add the updated instance to the list
                Dorveren10DeploymentList.Add(indDeploymentDetail);
            }
        }
        /// <summary>
        /// Writes every pending entry in Dorveren10DeploymentList to the deployment list of the given
        /// site collection, updating matched items and adding the rest.
        /// </summary>
        public static List<string> AddToDeploymentList(string siteCollectionName)
        {
            // Collects the SiteUrl of each pending entry whose last URL segment matches no web
            // name; those entries are skipped and are not written.
            List<string> nonDeployableSites = new List<string>();

            SPSite spSite = new SPSite(siteCollectionName);
            SPWebCollection webs = spSite.AllWebs;
            SPList list = spSite.RootWeb.Lists[Constants.ApplicationDeploymentListName];
            SPListItemCollection items = list.GetItems();
            // Each pending entry is resolved on its own. The whole web collection and the list
            // items fetched above are scanned again for every entry.
            foreach (var item in Dorveren10DeploymentList)
            {
                string siteToSave = string.Empty;

                foreach (SPWeb indWeb in webs)
                {
                    string[] strUrlList = new Uri(item.SiteUrl).Segments;
                    string filteredUrl = strUrlList[strUrlList.Length - 1].TrimEnd('/');
                    //the last segment of the site url has to match the name of a web site
                    string alternateValue = indWeb.Name.Replace(" ", "%20");

                    if (alternateValue.ToUpper().Equals(filteredUrl.ToUpper()))
                    {
                        // The first web whose name matches wins; its id is kept as text and later
                        // turned back into a Guid for the lookup field.
                        siteToSave = indWeb.ID.ToString();
                        indWeb.Dispose();
                        break;
                    }
                    indWeb.Dispose();
                }
                SPItem spListItem = null;
                bool isExistingItem = false;
                if (items != null && items.Count >= 0)
                {
                    foreach (SPListItem indItem in items)
                    {
                        // A list entry is reused when either its logical id matches
                        // case-insensitively or its site lookup matches the braced web id, so one
                        // web keeps one entry. An item with no site lookup matches by logical id only.
                        if (indItem["Logical_x0020_ID"].ToString().ToUpper().Equals(item.LogicalId.ToUpper()) || Convert.ToString(indItem["DorverenSiteLookup"]).ToUpper().Equals("{" + siteToSave.ToString().ToUpper() + "}"))
                        {
                            spListItem = indItem;
                            isExistingItem = true;
                            break;
                        }
                    }
                }
                // add if the siteToSave is empty
                if (siteToSave.Equals(string.Empty))
                {
                    nonDeployableSites.Add(item.SiteUrl);
                    continue;
                }

                // A matched item has all ten fields overwritten with the pending entry's values;
                // nothing from the old item is kept.
                if (isExistingItem)
                {
                    spListItem["Title"] = item.Title;
                    spListItem["ContentTypeId"] = item.ContentType;
                    spListItem["ERP_x0020_Version"] = item.ApplicationVersion;
                    spListItem["Logical_x0020_ID"] = item.LogicalId;
                    // Written in the braced lowercase Guid form that GetDeploymentmentListDetails
                    // compares against.
                    spListItem["DorverenSiteLookup"] = "{" + new Guid(siteToSave) + "}";
                    spListItem["Hostname"] = item.HostName;
                    spListItem["Port"] = item.Port;
                    spListItem["Context"] = item.Context;
                    spListItem["TenantId"] = item.DefaultTenant;
                    spListItem["Use_x0020_HTTPS"] = item.UseHttps;
                    spListItem.Update();
                }
                else
                {
                    // Each new item is appended through list.Items and saved at once with its own
                    // Update call.
                    SPListItem newItem = list.Items.Add();
                    newItem["Title"] = item.Title;
                    newItem["ContentTypeId"] = item.ContentType;
                    newItem["ERP_x0020_Version"] = item.ApplicationVersion;
                    newItem["Logical_x0020_ID"] = item.LogicalId;
                    newItem["DorverenSiteLookup"] = "{" + new Guid(siteToSave) + "}";
                    newItem["Hostname"] = item.HostName;
                    newItem["Port"] = item.Port;
                    newItem["Context"] = item.Context;
                    newItem["TenantId"] = item.DefaultTenant;
                    newItem["Use_x0020_HTTPS"] = item.UseHttps;
                    newItem.Update();
                }
            }

            spSite.Dispose();
            return nonDeployableSites;
        }
        /// <summary>
        /// Linear search of the pending list; returns the first entry with this feature id, or
        /// null.
        /// </summary>
        public static DeploymentDetails CheckIfDeploymentEntryExists(Guid featureId)
        {
            DeploymentDetails indDeployment = null;
            foreach (var item in Dorveren10DeploymentList)
            {
                if (item.FeatureId == featureId)
                {
                    indDeployment = item;
                    break;
                }
            }
            return indDeployment;
        }
        /// <summary>
        /// Removes at most one entry, the first one with this id.
        /// </summary>
        public static void RemoveFromDorveren10DeploymentList(Guid featureId)
        {
            //remove the old instance/Entry
            foreach (var item in Dorveren10DeploymentList)
            {
                if (item.FeatureId == featureId)
                {
                    Dorveren10DeploymentList.Remove(item);
                    // The break is required: removing from a List while foreach is still
                    // enumerating it would make the next MoveNext throw InvalidOperationException.
                    break;
                }
            }
        }

        /// <summary>
        /// Returns null when the farm has no such property or its value is empty. Otherwise the
        /// value is split on '|' and fields 2, 5, 6 and 7 become title, default site, logical id
        /// and tenant. This needs at least eight fields, or the indexing throws
        /// IndexOutOfRangeException.
        /// </summary>
        public static PropertyBagConfigurations GetPropertybagInformation(string propertyName)
        {
            PropertyBagConfigurations configDetails = null;

            string propvalue = string.Empty;

            if (Dorveren10WorkspaceFarm.Properties.ContainsKey(propertyName.ToString()))
            {
                propvalue = Dorveren10WorkspaceFarm.Properties[propertyName].ToString();
            }
            if (!string.IsNullOrEmpty(propvalue))
            {
                configDetails = new PropertyBagConfigurations();

                string[] value = propvalue.Split('|');
                configDetails.Title = value[2].ToString();
                configDetails.DefaultSite = value[5].ToString();
                configDetails.Logicalid = value[6].ToString();
                configDetails.DefaultTenant = value[7].ToString();
            }
            return configDetails;
        }

        /// <summary>
        /// Builds one WebPartConfigs for each /DorverenWebParts/WebPart element, in document order.
        /// Child elements Guid, Description and Configurations are read; any other child is
        /// ignored.
        /// </summary>
        public static List<WebPartConfigs> GetWebPartConfigurations()
        {
            List<WebPartConfigs> wpConfigs = new List<WebPartConfigs>();
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.DtdProcessing = DtdProcessing.Ignore;
            settings.XmlResolver = null;
            XPathDocument document;
            // The relative file name is resolved against the process's current directory. DTDs are
            // ignored and no resolver is set, so the reader fetches nothing from outside the file.
            using (XmlReader reader = XmlReader.Create("DorverenWebPartConfigurations.xml", settings))
            {
                document = new XPathDocument(reader);
            }
            XPathNavigator navigator = document.CreateNavigator();
            XmlNamespaceManager nsmgr = new XmlNamespaceManager(navigator.NameTable);
            XPathExpression expr = navigator.Compile("/DorverenWebParts/WebPart");
            XPathNodeIterator iterator = navigator.Select(expr);
            while (iterator.MoveNext())
            {
                WebPartConfigs wpConfig = new WebPartConfigs();
                XPathNodeIterator innerIterator = iterator.Current.SelectChildren(XPathNodeType.Element);
                while (innerIterator.MoveNext())
                {
                    switch (innerIterator.Current.Name)
                    {
                        case "Guid":
                            // The element text must be a valid Guid string, or the Guid
                            // constructor throws FormatException.
                            wpConfig.WebPartFeatureId = new Guid(innerIterator.Current.Value);
                            break;
                        case "Description":
                            wpConfig.WebPartName = innerIterator.Current.Value;
                            break;
                        case "Configurations":
                            {
                                XPathNodeIterator nestedIterator = innerIterator.Current.SelectChildren(XPathNodeType.Element);
                                {
                                    // A fresh list is made each time a Configurations element
                                    // appears, so a second one replaces the first. A WebPart with
                                    // no Configurations leaves this property unset.
                                    wpConfig.Configurations = new List<Configuration>();

                                    while (nestedIterator.MoveNext())
                                    {
                                        switch (nestedIterator.Current.Name)
                                        {
                                            case "ConfigurationName":
                                                Configuration indConfig = new Configuration();
                                                // Each ConfigurationName child becomes one
                                                // Configuration built from its Visible, Key, Title
                                                // and Description attributes. Visible must parse as
                                                // a Boolean, or Convert.ToBoolean throws.
                                                indConfig.IsVisible = Convert.ToBoolean(nestedIterator.Current.GetAttribute("Visible", nsmgr.DefaultNamespace));
                                                indConfig.Key = nestedIterator.Current.GetAttribute("Key", nsmgr.DefaultNamespace);
                                                indConfig.Title = nestedIterator.Current.GetAttribute("Title", nsmgr.DefaultNamespace);
                                                indConfig.Description = nestedIterator.Current.GetAttribute("Description", nsmgr.DefaultNamespace);
                                                wpConfig.Configurations.Add(indConfig);
                                                break;
                                        }
                                    }
                                }
                            }
                            break;
                    }
                }
                wpConfigs.Add(wpConfig);
            }
            return wpConfigs;
        }

        /// <summary>
        /// Parses one '|'-separated farm property value. With fewer than eight fields, an empty
        /// ProductLookUp is returned instead of an error. A ninth field, if present, fills SiteId.
        /// For example, "f|u|n|d|WebPartCategory|p|L|T" gives ProductType WebPartCategory and
        /// leaves SiteId unset.
        /// </summary>
        public static ProductLookUp GetProductDetails(string value)
        {
            ProductLookUp pLookUp = new ProductLookUp();
            string[] splitValue = value.Split('|');
            if (splitValue.Length >= 8)
            {
                pLookUp.FeatureId = splitValue[0];
                pLookUp.UniqueName = splitValue[1];
                pLookUp.Name = splitValue[2];
                pLookUp.Description = splitValue[3];
                // Only these three names are mapped; any other text leaves ProductType at its
                // default value.
                switch ((splitValue[4].ToString()))
                {
                    case "MainCategory":
                        pLookUp.ProductType = Dorveren10Category.MainCategory;
                        break;
                    case "PluginCategory":
                        pLookUp.ProductType = Dorveren10Category.PluginCategory;
                        break;
                    case "WebPartCategory":
                        pLookUp.ProductType = Dorveren10Category.WebPartCategory;
                        break;
                }
                pLookUp.URLPath = splitValue[5];
                pLookUp.DefaultLogicalId = splitValue[6];
                pLookUp.TenantId = splitValue[7];
                if (splitValue.Length > 8)
                {
                    pLookUp.SiteId = splitValue[8];
                }
            }
            return pLookUp;
        }
        /// <summary>
        /// Parses every farm property whose key begins with the feature prefix; the StartsWith
        /// check is case-sensitive. Keys are visited in the farm property table's own order.
        /// </summary>
        public static List<ProductLookUp> GetProductLookUp()
        {
            List<ProductLookUp> pLookUps = new List<ProductLookUp>();

            DataSet ds = new DataSet();
            string value = string.Empty;

            foreach (string key in Dorveren10WorkspaceFarm.Properties.Keys)
            {
                if (key.StartsWith("Dorveren_Workspace_Feature"))
                {
                    value = Dorveren10WorkspaceFarm.Properties[key].ToString();
                    ProductLookUp p = GetProductDetails(value);
                    pLookUps.Add(p);
                }
            }
            return pLookUps;
        }

        /// <summary>
        /// Reads from the web service cached at type initialization, so every call sees the same
        /// farm.
        /// </summary>
        public static SPWebApplicationCollection GetWebApplicationList()
        {
            SPWebApplicationCollection webapps = service.WebApplications;
            return webapps;
        }

        /// <summary>
        /// Looks the web application up by its Guid in the collection from GetWebApplicationList.
        /// </summary>
        public static SPWebApplication GetWebApplication(Guid webAppName)
        {
            SPWebApplicationCollection webapps = GetWebApplicationList();
            SPWebApplication theApp = webapps[webAppName];
            return theApp;
        }

        public static SPSiteCollection GetSiteCollectionList(Guid webApp)
        {
            SPWebApplication theApp = GetWebApplicationList()[webApp];
            SPSiteCollection sites = theApp.Sites;
            return sites;
        }

        /// <summary>
        /// Resolves the site collection by name through the web application's Sites indexer.
        /// </summary>
        public static SPSite GetSiteCollection(Guid webAppName, string siteName)
        {
            SPWebApplication theApp = GetWebApplication(webAppName);
            SPSite site = theApp.Sites[siteName];
            return site;
        }

        /// <summary>
        /// Lists the Site-scoped features of every farm solution with "dorveren." in its lowercase
        /// name. A solution counts when it is deployed globally, or deployed to this web
        /// application. Each feature is categorized through the product lookups and ticked when the
        /// site collection has that feature activated. A feature is added to the result only when
        /// the site collection was resolved.
        /// </summary>
        public static List<DorverenFeature> GetInstalledSolutionNodes(Guid webName, string siteName)
        {
            SPWebApplication web = GetWebApplication(webName);
            SPSite site = GetSiteCollection(webName, siteName);
            List<DorverenFeature> items = new List<DorverenFeature>();

            // The enumeration runs inside RunWithElevatedPrivileges. It fills the items list
            // captured from this method, which is returned once the delegate finishes.
            SPSecurity.RunWithElevatedPrivileges(delegate()
            {
                List<ProductLookUp> lookupItems = GetProductLookUp();
                foreach (SPSolution spSol in Helper.Dorveren10WorkspaceFarm.Solutions)
                {
                    try
                    {
                        if (spSol.Name.ToLower().Contains(
                                 "dorveren."
                        ))
                        {
                            // GlobalDeployed is accepted on its own. The two web-application
                            // states also require this web application to be among the solution's
                            // deployed web applications.
                            if ((spSol.DeploymentState == SPSolutionDeploymentState.GlobalDeployed) || ((spSol.DeploymentState == SPSolutionDeploymentState.WebApplicationDeployed) && (spSol.DeployedWebApplications.Contains(web))) || ((spSol.DeploymentState == SPSolutionDeploymentState.GlobalAndWebApplicationDeployed) && spSol.DeployedWebApplications.Contains(web)))
                            {
                                foreach (SPFeatureDefinition featureDefinitions in Helper.Dorveren10WorkspaceFarm.FeatureDefinitions)
                                {
                                    try
                                    {
                                        if ((featureDefinitions.SolutionId == spSol.SolutionId) && (featureDefinitions.Scope == SPFeatureScope.Site))
                                        {
                                            //here check for the Id in the lookupList
                                            DorverenFeature indFeature = new DorverenFeature();
                                            indFeature.FeatureId = featureDefinitions.Id.ToString("B");
                                            // FeatureId.ToString("B") gives lowercase
                                            // braces-and-hyphens text, and the comparison is
                                            // case-sensitive. A lookup FeatureId therefore matches
                                            // only when written the same way without braces.
                                            ProductLookUp lookUpItem = lookupItems.Find(o => ("{" + o.FeatureId + "}") == indFeature.FeatureId);
                                            if (lookUpItem != null)
                                            {
                                                indFeature.CategoryType = lookUpItem.ProductType;
                                            }
                                            else
                                            {
                                                indFeature.CategoryType = Dorveren10Category.Others;
                                            }
                                            if (site != null)
                                            {
                                                // The title is taken in the root web's UI culture,
                                                // so the displayed name follows that web's language.
                                                indFeature.FeatureName = featureDefinitions.GetTitle(site.RootWeb.UICulture);
                                                indFeature.IsCheckedChanged = false;
                                                // The site's Features collection is indexed by
                                                // definition id; a non-null result means the feature
                                                // is active in this site collection and is shown
                                                // ticked.
                                                if (site.Features[featureDefinitions.Id] != null)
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
                                    }
                                    catch (SqlException ex)
                                    {
                                        Logger.WriteLogFile("GetInstalledSolutionNodes", ex.Message, ex.StackTrace);
                                        // The rethrown exception is caught again by the outer
                                        // catch below, so one failure here is written to the log
                                        // twice before it leaves the method.
                                        throw ex;
                                    }
                                    catch (Exception ex)
                                    {
                                        Logger.WriteLogFile("GetInstalledSolutionNodes", ex.Message, ex.StackTrace);
                                        throw ex;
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

        /// <summary>
        /// Builds one entry per farm solution with "dorveren." in its lowercase name. Each entry is
        /// keyed by the solution's braced id and named after the solution. It is renamed and
        /// categorized from the first Site- or Web-scoped feature of that solution found in the
        /// product lookups.
        /// </summary>
        public static List<DorverenFeature> GetDeployedSolutionNodes(Guid webName, string siteName)
        {
            SPWebApplication web = GetWebApplication(webName);
            List<DorverenFeature> items = new List<DorverenFeature>();

            SPSecurity.RunWithElevatedPrivileges(delegate()
            {
                List<ProductLookUp> lookupItems = GetProductLookUp();
                foreach (SPSolution spSol in Helper.Dorveren10WorkspaceFarm.Solutions)
                {
                    try
                    {
                        if (spSol.Name.ToLower().Contains(
                                     "dorveren."))
                        {
                            DorverenFeature indFeature = new DorverenFeature();
                            indFeature.FeatureId = spSol.Id.ToString("B");
                            indFeature.FeatureName = spSol.Name;

                            foreach (SPFeatureDefinition featureDefinition in Helper.Dorveren10WorkspaceFarm.FeatureDefinitions)
                            {
                                // The name and category come from the first matching lookup, after
                                // which the loop stops. A Site- or Web-scoped feature with no
                                // lookup marks the entry as Others unless a later feature finds
                                // one. A solution with no such features keeps the default
                                // category.
                                if (((featureDefinition.SolutionId == spSol.SolutionId) && (featureDefinition.Scope == SPFeatureScope.Site)) || (featureDefinition.SolutionId == spSol.SolutionId) && (featureDefinition.Scope == SPFeatureScope.Web))
                                {
                                    //here check for the Id in the lookupList
                                    ProductLookUp lookUpItem = lookupItems.Find(o => ("{" + o.FeatureId + "}") == featureDefinition.Id.ToString("B"));
                                    if (lookUpItem != null)
                                    {
                                        indFeature.FeatureName = lookUpItem.Description;
                                        indFeature.CategoryType = lookUpItem.ProductType;
                                        break;
                                    }
                                    else
                                        indFeature.CategoryType = Dorveren10Category.Others;
                                }
                            }

                            // Same deployment test as in GetInstalledSolutionNodes. The tick then
                            // depends on whether the solution has a Site- or Web-scoped feature,
                            // or carries web application resources deployed to this web
                            // application.
                            if ((spSol.DeploymentState == SPSolutionDeploymentState.GlobalDeployed) || ((spSol.DeploymentState == SPSolutionDeploymentState.WebApplicationDeployed) && (spSol.DeployedWebApplications.Contains(web))) || ((spSol.DeploymentState == SPSolutionDeploymentState.GlobalAndWebApplicationDeployed) && spSol.DeployedWebApplications.Contains(web)))
                            {
                                foreach (SPFeatureDefinition fd in Helper.Dorveren10WorkspaceFarm.FeatureDefinitions)
                                {
                                    // Feature definitions are visited in farm order, and the loop
                                    // stops at this solution's first Site- or Web-scoped one with
                                    // the tick set. Definitions visited before it set the tick
                                    // from the web application resource test, which can also stop
                                    // the loop early.
                                    if ((fd.SolutionId == spSol.SolutionId) && fd.Scope == SPFeatureScope.Site || (fd.SolutionId == spSol.SolutionId) && fd.Scope == SPFeatureScope.Web)
                                    {
                                        indFeature.IsChecked = true;
                                        break;
                                    }
                                    indFeature.IsCheckedChanged = false;
                                    if (spSol.ContainsWebApplicationResource)
                                    {
                                        if (spSol.DeployedWebApplications.Contains(web))
                                        {
                                            indFeature.IsChecked = true;
                                            break;
                                        }
                                        else
                                        {
                                            indFeature.IsChecked = false;
                                        }
                                    }
                                    else
                                    {
                                        indFeature.IsChecked = false;
                                    }
                                }
                            }
                            //the solution is not deployed for this web application
                            else
                            {
                                // For a solution not deployed to this web application under the
                                // test above, the entry is ticked only when it carries web
                                // application resources and lists this web application among its
                                // deployments.
                                if ((spSol.ContainsWebApplicationResource) && (spSol.DeployedWebApplications.Contains(web)))
                                {
                                    indFeature.IsChecked = true;
                                }
                                else
                                {
                                    indFeature.IsChecked = false;
                                }
                            }
                            // Every matching solution is added whatever its tick state, unlike
                            // GetInstalledSolutionNodes, which needs a resolved site collection.
                            items.Add(indFeature);
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.WriteLogFile("GetDeployedSolutionNodes", ex.Message, ex.StackTrace);
                        throw ex;
                    }
                }
            });
            return items;
        }
        #endregion
    }

    /// <summary>
    /// TreeView whose window procedure intercepts the left-button double-click message before the
    /// base control sees it.
    /// </summary>
    public class SolutionTreeview : TreeView
    {
        protected override void WndProc(ref Message m)
        {
            const int WM_LBUTTONDBLCLK = 0x0203; //Ref: WinUser.h

            // Ignore double clicks on the tree view
            if (m.Msg == WM_LBUTTONDBLCLK)
            {
                // The message is marked handled and never passed to base.WndProc, so the control
                // performs none of its built-in double-click handling. Every other message is
                // passed through unchanged.
                m.Result = IntPtr.Zero;
            }
            else
                base.WndProc(ref m);
        }
    }
}
