using System;
using System.Runtime.InteropServices;

using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using Dorveren.CompanyOn.Core;

namespace WebParts.ClaimsViewer.Features.ClaimsViewer
{
    /// <summary>
    /// This class handles events raised during feature activation, deactivation, installation, uninstallation, and upgrade.
    /// </summary>
    /// <remarks>
    /// The GUID attached to this class may be used during packaging and should not be modified.
    /// </remarks>

    [Guid("ba67252d-4d74-4d5c-83ed-4bead029df32")]
    public class ClaimsViewerEventReceiver : SPFeatureReceiver
    {
        /// <summary>
        /// Registers the enable key on activation. A failed add is traced and an exception is
        /// logged to operations, so activation itself never fails here.
        /// </summary>
        public override void FeatureActivated(SPFeatureReceiverProperties properties)
        {
            try
            {
                bool infrastructurePropertyAdded = Utilities.AddInfrastructureProperty(Dorveren.Companion.WebParts.Constants.Dorveren_Infrastructure_WebPart_ClaimsViewer_Enabled);
                
                // Utilities.AddInfrastructureProperty returns false without throwing, so this path
                // is traced at Medium severity rather than logged as an error.
                if (!infrastructurePropertyAdded)
                {
                    Logger.TraceToDeveloper("Error occured while adding 'Dorveren_Infrastructure_WebPart_ContextViewer_Enabled' infrastructure key", Dorveren.Companion.WebParts.Constants.ClaimsLoggingEventId, TraceSeverity.Medium, Dorveren.CompanyOn.Core.Constants.DorverenCompanyOnLoggingAreaCategory);
                }
            }
            catch (Exception ex)
            {
                Logger.LogToOperations(ex, "Error adding 'Dorveren_Infrastructure_WebPart_ContextViewer_Enabled' infrastructure key", Dorveren.Companion.WebParts.Constants.ClaimsLoggingEventId, EventSeverity.Error, Dorveren.CompanyOn.Core.Constants.DorverenCompanyOnLoggingAreaCategory);
            }
        }

    }
}
