/*
 * Keeps an enterprise-scope configuration tied to a registry manager. Renaming it notifies and
 * updates that manager. Tenant checks add a second filter on repository registrations after the
 * base filter.
 */
using System;
using AlnoLix.LogAPI;
using AlnoLix.Tools.Configuration.Service;

namespace AlnoLix.Tools.Configuration {
    /// <summary>
    /// Represents an enterprise configuration
    /// </summary>
    internal class EnterpriseConfiguration : FileConfiguration {
        /// <summary>
        /// May be null; the Name setter then skips all notifications.
        /// </summary>
        private EnterpriseRegistryManager _manager;

        public EnterpriseConfiguration(DWCoreConfiguration parent, EnterpriseRegistryManager manager, string name,string source)
            : base(parent, ConfigurationScope.Enterprise, name,source) {
            _manager = manager;
        }

        /// <summary>
        /// Gets/Sets the enterprise configuration name
        /// </summary>
        public override string Name {
            set {
                // remember the old name
                string originalName = base.Name;

                base.Name = value;

                // only broadcast the name change event if the name has actually been changed
                if (_manager!= null && String.Compare(originalName, value, true) != 0) {
                    // Both calls receive the old name, and the change event fires before the
                    // stored configuration is updated.
                    _manager.OnConfigurationNameChange(originalName, this);
                    _manager.UpdateConfiguration(this, originalName);

                }
                
            }
        }

        protected override Configuration CreateInstance(string name,string source)
        {
            // Copies share the same parent and manager, so renames on them are reported too.
            return new EnterpriseConfiguration(Parent, _manager, name, source);
        }

        protected override bool FilterInternal(RepositoryRegistration registration, bool isAdmin)
        {
            if (base.FilterInternal(registration, isAdmin))
            {
                return true;
            }

            string tenant = TenantInspector.GetTenant();
            // True only when both tenants are non-empty and differ ignoring case, e.g. current "A"
            // and registration "b"; an empty tenant on either side adds no filtering.
            return !string.IsNullOrEmpty(tenant) && !string.IsNullOrEmpty(registration.Tenant) && string.Compare(registration.Tenant, tenant, true) != 0;
        }
    }
}
