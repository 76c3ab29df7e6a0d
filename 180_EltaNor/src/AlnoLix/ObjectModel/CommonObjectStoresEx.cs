/*
 * Keeps a list of common object stores that is rebuilt from the current repository configuration,
 * with one entry for each registration. The constructor and Refresh both go through
 * FillCollection. Refresh raises Refreshing before the rebuild and Refreshed after it.
 */
using AlnoLix.Tools;
using AlnoLix.Tools.Configuration;
using EltaNor.Common;
using System.Collections.Generic;
namespace AlnoLix.ObjectModel
{
    /// <summary>
    /// Капсулирует класс CommonObjectStores
    /// </summary>
    internal sealed class CommonObjectStoresEx : List<ICommonObjectStore>, ICommonObjectStores
    {
        private ObjectModelRoot root;
        public CommonObjectStoresEx(ObjectModelRoot _root)
        {
            root = _root;
            // root must already be set here, because FillCollection writes to root.ApplicationLog.
            FillCollection();
        }

        public IObjectModelRoot Parent
        {
            get
            {
                return root;
            }
        }

        public new ICommonObjectStore this[string name]
        {
            get
            {
                // Names are compared case-insensitively, and the first match wins. For example,
                // "Main" finds a store named "MAIN". Returns null when no store matches.
                foreach (ICommonObjectStore coStore in this)
                    if (string.Compare(coStore.Name, name, true) == 0)
                        return coStore;
                return null;
            }
        }

        public bool Refresh()
        {
            if (Refreshing != null)
                Refreshing(this, System.EventArgs.Empty);
            this.FillCollection();
            if (Refreshed != null)
                Refreshed(this, System.EventArgs.Empty);
            // If FillCollection throws, the exception propagates and Refreshed is not raised.
            return true;
        }

        public event System.EventHandler<System.EventArgs> Refreshing;
        public event System.EventHandler<System.EventArgs> Refreshed;

        private void FillCollection()
        {

            DWCoreConfiguration.Singleton.Refresh();
            IRepositoryConfiguration parentConfig = DWCoreConfiguration.Singleton.GetCurrentConfiguration();
            root.ApplicationLog.Debug(EltaNor.Common.LogId.DWCoreModel, "Reading DWCore configuration from '{0}'", parentConfig.Source);

            // The list is cleared only after the configuration has been read, so a failure while
            // reading it leaves the previous entries in place.
            this.Clear();

            foreach (IRepositoryRegistration registration in parentConfig.Registrations)
            {
                this.Add(new CommonObjectStoreEx(registration, this));
            }
        }
    }
}
