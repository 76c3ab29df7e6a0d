using System;
using System.Runtime.InteropServices;

using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using Dorveren.CompanyOn.Core;

namespace Dorveren.WebParts.ContextViewer.Features.ContextViewer
{
    /// <summary>
    /// This class handles the event raised after the feature has been activated.
    /// </summary>
    /// <remarks>
    /// The GUID attached to this class may be used during packaging and should not be modified.
    /// </remarks>

    [Guid("c3a51fa0-db93-4394-ac8d-4cb2c7821881")]
    public class ContextViewerEventReceiver : SPFeatureReceiver
    {
        public override void FeatureActivated(SPFeatureReceiverProperties properties)
        {
            try
            {
                // Registers the central on/off key that CreateChildControls checks; a false result
                // is only traced, so activation still succeeds without the key.
                bool enabled = Utilities.AddInfrastructureProperty(Dorveren.WebParts.ContextViewer.Constants.Dorveren_Infrastructure_WebPart_ContextViewer_Enabled);
                if (!enabled)
                    Logger.TraceToDeveloper("Error occured while adding 'Dorveren_Infrastructure_WebPart_ContextViewer_Enabled' infrastructure key", Dorveren.WebParts.ContextViewer.Constants.ContextViewerLoggingEventId, TraceSeverity.Medium, Dorveren.CompanyOn.Core.Constants.DorverenCompanyOnLoggingAreaCategory);
            }
            catch (Exception ex)
            {
                // Exceptions are logged and swallowed, so a failure here never blocks feature
                // activation.
                Logger.LogToOperations(ex, "Error adding 'Dorveren_Infrastructure_WebPart_ContextViewer_Enabled' infrastructure key", Dorveren.WebParts.ContextViewer.Constants.ContextViewerLoggingEventId, EventSeverity.Error, Dorveren.CompanyOn.Core.Constants.DorverenCompanyOnLoggingAreaCategory);
            }
        }
    }
}
