// Stand-in for SharePoint's server object model (Microsoft.SharePoint.dll, namespace
// Microsoft.SharePoint.Administration): a site collection's content database and its remote blob
// storage settings. No SQL Server is here: the database is only a name and a server name, and no RBS
// provider is ever installed in it.
using System;
using System.Collections.Generic;

namespace Microsoft.SharePoint.Administration
{
    public class SPContentDatabase
    {
        public SPContentDatabase(string name, string server)
        {
            DisplayName = name;
            Server = server;
        }

        public string DisplayName { get; set; }
        public string Server { get; set; }
        public SPRemoteBlobStorageSettings RemoteBlobStorageSettings { get; } = new SPRemoteBlobStorageSettings();
    }

    public class SPRemoteBlobStorageSettings
    {
        private readonly List<string> providerNames = new List<string>();

        public bool Enabled { get; private set; }
        public string ActiveProviderName { get; private set; }
        public int MinimumBlobStorageSize { get; set; }

        /// <summary>Whether an RBS provider is installed for the database: never, since no SQL Server is here.</summary>
        public bool Installed()
        {
            return providerNames.Count > 0;
        }

        public void Enable()
        {
            Enabled = true;
        }

        public IList<string> GetProviderNames()
        {
            return providerNames.AsReadOnly();
        }

        public void SetActiveProviderName(string providerName)
        {
            if (!providerNames.Contains(providerName))
            {
                throw new ArgumentException("No RBS provider named " + providerName + " is installed.");
            }
            ActiveProviderName = providerName;
        }
    }
}
