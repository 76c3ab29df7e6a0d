using System;
using System.Collections;

namespace SharedNetwork
{
    /// <summary>
    /// One machine found by NetworkBrowser, with its resolved host name and share list loaded on
    /// first use.
    /// </summary>
    public class SharedComputerInfo
    {
        private NetworkBrowser netBrowser;
        private string computerName;
        private int type;
        private string comment;
        private System.Net.IPHostEntry hostEntry;
        private bool _isValid;
        
        private ArrayList listSharedInfo;

        public SharedComputerInfo(string name, int type, string comment, NetworkBrowser nb)
        {
            netBrowser = nb;
            this.type = type;
            this.comment = comment;
            // A DNS failure leaves Valid false and ComputerName null, and NetworkBrowser then
            // skips this machine.
            try 
            {
                hostEntry = System.Net.Dns.GetHostEntry(name);
                computerName = hostEntry.HostName;
                _isValid = true;
            }
            catch (Exception)
            {
            }
        }

        public string ComputerName
        {
            get
            {
                return computerName;
            }
        }

        public string Comment
        {
            get
            {
                return comment;
            }
        }

        public string Type
        {
            get
            {
                // Workstation is checked first, so a machine with both bits set reports as a
                // workstation.
                if ((type & 1) == 1)
                {
                    return EltaNor.Forms.Resources.Strings.UIOpenSave_SharedItems_Workstation;
                }
                if ((type & 2) == 2)
                {
                    return EltaNor.Forms.Resources.Strings.UIOpenSave_SharedItems_Server;
                }
                return EltaNor.Forms.Resources.Strings.UIOpenSave_SharedItems_Invalid;
            }
        }

        public ArrayList SharedResources
        {
            get
            {
                // Loaded once; when GetSharedFolders returns null after a failure, the field stays
                // null and the next access tries again.
                if (listSharedInfo == null)
                {
                    listSharedInfo = netBrowser.GetSharedFolders(computerName);
                }
                return listSharedInfo;
            }
        }

        public System.Net.IPHostEntry HostEntry
        {
            get 
            {
                try
                {
                    if (hostEntry == null)
                    {
                        hostEntry = System.Net.Dns.GetHostEntry(computerName);
                    }
                }
                catch (Exception)
                {
                    // After a failed lookup, an empty entry carrying just the computer name is
                    // cached so later calls do not query DNS again.
                    hostEntry = new System.Net.IPHostEntry();
                    hostEntry.AddressList = new System.Net.IPAddress[0];
                    hostEntry.Aliases = new string[0];
                    hostEntry.HostName = computerName;
                }
                return hostEntry;
            }
        }

        public NetworkBrowser NetBrowser
        {
            get
            {
                return netBrowser;
            }
        }

        public bool Valid
        {
            get
            {
                return _isValid;
            }
        }
    }
}
