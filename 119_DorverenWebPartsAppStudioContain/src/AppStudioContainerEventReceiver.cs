/*
 * Runs when the feature is activated on a site collection and registers two infrastructure
 * properties: one that enables the App Studio container web part and one that enables internet
 * connectivity. Each property is added in its own try block, so a failure on the first does not
 * stop the second. A false result is traced at Medium severity and an exception is logged to
 * operations as an error. Any failure outside those blocks, such as a feature parent that is not
 * an SPSite, is caught by the outer handler and logged.
 */
using System;
using System.Runtime.InteropServices;
using Dorveren.CompanyOn.Core;
using Dorveren.CompanyOn.Core.Impl.Common;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using Microsoft.SharePoint.Utilities;
using Microsoft.SharePoint.WebPartPages;

namespace Dorveren.WebParts.AppStudioContainer
{
    #region Event Receivers
    /// <summary>
    /// AppStudioContainer EventReceiver
    /// </summary>
    [Guid("ad7271a2-3063-415e-979f-43382b6efe29")]
    public class AppStudioContainerEventReceiver : SPFeatureReceiver
    {
        #region Private Structs
        /// <summary>
        /// Struct defining the WebPart/EditorPart and associated metadata
        /// </summary>
        private struct ApplicationViewData
        {
            #region Public Read-Only Fields

            /// <summary>
            /// Application view Display Title
            /// </summary>
            public readonly string Title;

            /// <summary>
            /// Logical ID containing the LogicalID prefix
            /// </summary>
            public readonly string LogicalIDPrefix;

            /// <summary>
            /// Application view ERP version
            /// </summary>
            public readonly string ERPVersion;

            /// <summary>
            /// Application view ViewID
            /// </summary>
            public readonly string ViewID;

            /// <summary>
            /// Url template for the application service endpoint.
            /// </summary>
            public readonly string URLTemplate;

            #endregion Public Read-Only Fields

            #region Constructor

            /// <summary>
            /// Initializes a new instance of the ApplicationViewData struct.
            /// </summary>
            /// <param name="title">Application view Display Title.</param>
            /// <param name="logicalIDPrefix">Logical ID containing the LogicalID prefix.</param>
            /// <param name="erpVersion">Application view ERP version.</param>
            /// <param name="viewID">Application delivered ViewId.</param>
            /// <param name="urlTemplate">Application view WebPart ID.</param>
            public ApplicationViewData(string title, string logicalIDPrefix, string erpVersion, string viewID, string urlTemplate)
            {
                // The fields are readonly, so a value's data is fixed once this constructor has
                // assigned all five.
                this.Title = title;
                this.LogicalIDPrefix = logicalIDPrefix;
                this.ERPVersion = erpVersion;
                this.ViewID = viewID;
                this.URLTemplate = urlTemplate;
            }

            #endregion Constructor
        }
        #endregion

        /// <summary>
        /// Adds the infrastructure keys for this site-collection feature; any exception is logged
        /// rather than rethrown.
        /// </summary>
        public override void FeatureActivated(SPFeatureReceiverProperties properties)
        {
            // The base implementation runs before any of the work below.
            base.FeatureActivated(properties);
            try
            {
                // The parent is cast with "as", so a parent that is not an SPSite gives null, the
                // ID access throws, and the outer catch logs the error; the site opened here is
                // disposed when the block ends.
                using (new SPSite((properties.Feature.Parent as SPSite).ID))
                {
                    try
                    {
                        // A false return means the key was not added; that is only traced, and
                        // activation goes on.
                        bool isAdded = Utilities.AddInfrastructureProperty(AppStudioContainerConstants.Dorveren_Infrastructure_WebPart_AppStudioContainer_Enabled);
                        if (!isAdded)
                        {
                            Logger.TraceToDeveloper(@"Error occured while adding 'Dorveren_Infrastructure_WebPart_AppStudioContainer_Enabled' infrastructure key", 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                        }
                    }
                    catch (Exception Ex)
                    {
                        // An exception here is logged to operations at Error severity, and the
                        // second key is still attempted.
                        Logger.LogToOperations(Ex, @"Error adding 'Dorveren_Infrastructure_WebPart_AppStudioContainer_Enabled' infrastructure key", 0, EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
                    }

                    try
                    {
                        // Added on its own, so its outcome does not depend on whether the first
                        // key succeeded.
                        bool isConnectivityAdded = Utilities.AddInfrastructureProperty(AppStudioContainerConstants.Dorveren_Infrastructure_Internet_Connectivity_Enabled);
                        if (!isConnectivityAdded)
                        {
                            Logger.TraceToDeveloper(@"Error occured while adding 'Dorveren_Infrastructure_Internet_Connectivity_Enabled' infrastructure key", 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                        }
                    }
                    catch (Exception Ex)
                    {
                        Logger.LogToOperations(Ex, @"Error adding 'Dorveren_Infrastructure_Internet_Connectivity_Enabled' infrastructure key", 0, EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
                    }
                }
            }
            catch (Exception Ex)
            {
                // Catches failures outside the two inner blocks, including opening the site, so
                // activation never throws from this method.
                Logger.LogToOperations(Ex, @"Error while feature activation of app studio web part", 0, EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
            }
        }
    }
    #endregion
}
