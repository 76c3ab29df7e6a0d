/*
 * Reads the application deployment list of the current site collection's root web into
 * DeployedApplication records and serializes them to JSON. The constructor fills DeployedApps at
 * once through GetDeployedApplicationList, so creating an EnvironmentDetails needs a current
 * SharePoint context. ProcessData then wraps that list in DeployedApplications, which gives JSON
 * with a single deployedApplications array whose objects use the property names as keys. Every
 * value is a string, including port and isHttps. Read failures are logged and never thrown, so
 * callers get an empty or partial list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Script.Serialization;
using System.Data;

using Microsoft.SharePoint.Administration;
using Microsoft.SharePoint;

namespace Dorveren.CompanyOn.Core
{
    #region EnvironmentDetails

    /// <summary>
    /// EnvironmentDetails class
    /// </summary>
    [Serializable]
    public class EnvironmentDetails
    {
        #region Data

        /// <summary>
        /// List of Deployed Applications collection
        /// </summary>
        public List<DeployedApplication> DeployedApps = new List<DeployedApplication>();

        #endregion Data

        #region Constructor

        /// <summary>
        /// Constructor to initialize EnvironmentDetails
        /// </summary>
        public EnvironmentDetails()
        {
            // Replaces the list the field initializer already created, then loads the rows
            // immediately.
            DeployedApps = new List<DeployedApplication>();
            // Runs SharePoint reads inside the constructor, so it needs SPContext.Current.
            GetDeployedApplicationList();
        }

        #endregion Constructor

        #region Public Functions

        /// <summary>
        /// Converts the class into Json format
        /// </summary>
        /// <returns>json string</returns>
        public string ProcessData()
        {
            // Serializes the current contents of DeployedApps without reloading them; call
            // GetDeployedApplicationList first to refresh.
            JavaScriptSerializer js = new JavaScriptSerializer();
            DeployedApplications ApplicationColl = new DeployedApplications();
            // The wrapper shares the same list instance rather than a copy.
            ApplicationColl.deployedApplications = DeployedApps;
            string json = js.Serialize(ApplicationColl);
            return json;
        }

        /// <summary>
        /// Method to populate the Deployed Application collection
        /// </summary>
        public void GetDeployedApplicationList()
        {
            try
            {
                // Clearing first means repeated calls replace the entries instead of appending
                // duplicates.
                DeployedApps.Clear();
                SPWeb web = SPContext.Current.Site.RootWeb;
                {
                    // The list is matched by its exact Title, not by URL. If no list has that
                    // title, nothing is added and no error is logged.
                    SPList operationsList = web.Lists.Cast<SPList>().FirstOrDefault(list => list.Title == Constants.ApplicationDeploymentListName);

                    if (operationsList != null)
                    {
                        SPQuery query = new SPQuery();
                        // These are internal field names, where _x0020_ encodes a space. Each name
                        // must match a column read from the DataRow below.
                        query.ViewFields = "<FieldRef Name='Title' /><FieldRef Name='Logical_x0020_ID' /><FieldRef Name='ERP_x0020_Version' /><FieldRef Name='Hostname' /><FieldRef Name='Port' /><FieldRef Name='Use_x0020_HTTPS' /><FieldRef Name='Context' /><FieldRef Name='TenantId' />";
                        // Limits the returned columns to the view fields above.
                        query.ViewFieldsOnly = true;

                        // GetDataTable returns null when the query yields no items, which the next
                        // check handles.
                        DataTable dtDetails = operationsList.GetItems(query).GetDataTable();
                        if (dtDetails != null)
                        {
                            foreach (DataRow drRow in dtDetails.Rows)
                            {
                                // A row that fails, for example because a column is missing, is
                                // logged and skipped; the other rows are still added.
                                try
                                {
                                    DeployedApplication depApp = new DeployedApplication();
                                    depApp.applicationName = drRow["Title"].ToString();
                                    depApp.logicalId = drRow["Logical_x0020_ID"].ToString();
                                    depApp.version = drRow["ERP_x0020_Version"].ToString();
                                    depApp.hostName = drRow["Hostname"].ToString();
                                    depApp.port = drRow["Port"].ToString();
                                    // The Yes/No value maps "0" to "false" and anything else to
                                    // "true". So "1" becomes "true", and an empty value also
                                    // becomes "true".
                                    depApp.isHttps = drRow["Use_x0020_HTTPS"].ToString().Equals("0") ? "false" : "true"; //Yes/No type
                                    depApp.context = drRow["Context"].ToString();
                                    depApp.tenant = drRow["TenantId"].ToString();
                                    DeployedApps.Add(depApp);
                                }
                                catch (Exception ex)
                                {
                                    Logger.LogToOperations(ex, "Error occured while fetching information about a depleployment list entry", 0, Microsoft.SharePoint.Administration.EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An outer failure leaves any entries added before it in DeployedApps.
                Logger.LogToOperations(ex, "Error occured while populating the Dorveren Deployment List Entries", 0, Microsoft.SharePoint.Administration.EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
            }
        }

        #endregion Public Functions
    }

    #endregion EnvironmentDetails

    #region Class DeployedApplications

    /// <summary>
    /// List of Applications
    /// </summary>
    public class DeployedApplications
    {
        /// <summary>
        /// List of Deployed Applications collection
        /// </summary>
        public List<DeployedApplication> deployedApplications = new List<DeployedApplication>();
    }

    #endregion Class DeployedApplications

    #region Class DeployedApplication

    /// <summary>
    /// Properties of Deployed Application List entry
    /// </summary>
    [Serializable]
    public class DeployedApplication
    {
        /// <summary>
        /// Gets or sets Application Name
        /// </summary>
        public string applicationName { get; set; }

        /// <summary>
        /// Gets or sets Version
        /// </summary>
        public string version { get; set; }

        /// <summary>
        /// Gets or sets Logical Id
        /// </summary>
        public string logicalId { get; set; }

        /// <summary>
        /// Gets or sets HostName
        /// </summary>
        public string hostName { get; set; }

        /// <summary>
        /// Gets or sets Port
        /// </summary>
        public string port { get; set; }

        /// <summary>
        /// Gets or sets whether https is enabled
        /// </summary>
        public string isHttps { get; set; }

        /// <summary>
        /// Gets or sets Context
        /// </summary>
        public string context { get; set; }

        /// <summary>
        /// Gets or sets Tenant
        /// </summary>
        public string tenant { get; set; }
    }

    #endregion Class DeployedApplication
}
