/*
 * Holds a site collection's display name together with its Guid identifier.
 */
using System;

namespace Dorveren.FilestreamConfiguration.Tool.Classes
{
    public class DorverenSiteCollectionItem
    {
        public string SiteCollectionName { get; set; }

        public Guid SiteCollectionGuid { get; set; }
    }
}
