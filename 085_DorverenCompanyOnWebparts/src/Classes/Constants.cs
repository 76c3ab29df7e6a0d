/*
 * Holds fixed values for the gadget container: the event id used in its log entries, the resource
 * file name for its localized strings, and the name of its infrastructure key.
 */
using System.Resources;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using Microsoft.SharePoint.WebControls;
using Dorveren.CompanyOn.Core;

namespace Dorveren.CompanyOn.Webparts.Classes
{
    public static class Constants
    {
        public static int GadgetContainerLoggingEventId { get { return 1004; } }
        public static string GadgetContainerResourceName { get { return "Dorveren.DorverenGadgetContainer"; } }

        public static string Dorveren_Infrastructure_WebPart_GadgetContainer_Enabled { get { return "Dorveren_Infrastructure_WebPart_GadgetContainer_Enabled"; } }
    
    }
}
