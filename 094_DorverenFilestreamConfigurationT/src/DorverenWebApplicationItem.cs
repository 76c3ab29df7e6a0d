/*
 * Pairs a web application's display name with the Guid that identifies it.
 */
using System;

namespace Dorveren.FilestreamConfiguration.Tool.Classes
{
    public class DorverenWebApplicationItem
    {
        public string WebApplicationName { get; set; }

        public Guid WebApplicationGuid { get; set; }
    }
}
