/*
 * Bundles one web application item and one site collection item into a single object.
 */
using Microsoft.SharePoint;

namespace Dorveren.FilestreamConfiguration.Tool.Classes
{
    public class clsWorker
    {
        public DorverenWebApplicationItem wItem { get; set; }

        public DorverenSiteCollectionItem sItem { get; set; }
    }
}
