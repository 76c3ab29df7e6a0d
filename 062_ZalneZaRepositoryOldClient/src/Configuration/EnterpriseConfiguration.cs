/*
 * File-based configuration in the enterprise scope that is tied to its registry manager, so that
 * renames are written back to the registry. Its filter also hides registrations that belong to a
 * tenant other than the current one.
 */
using System;
using ZalneZa.Common;
using ZalneZa.Common.Utils;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.OldClient.BlockAttribute;
using TenantInspector = AlnoLix.Tools.Configuration.TenantInspector;

namespace ZalneZa.Repository.OldClient.Configuration
{
    [PersistableType("86BEFA73-7133-4F40-A70D-AAA1E73D5068")]
    internal class EnterpriseConfiguration : FileConfiguration
    {
        private readonly EnterpriseRegistryManager _manager;

        [PersistableProperty(20)]
        public override String Name
        {
            set
            {
                String oldName = Name;
                base.Name = value;

                // Only a case-insensitive change reaches the manager. Renaming 'Sales' to 'SALES'
                // updates no registry entry, and configurations built without a manager, such as
                // those from LoadConfiguration, never update one.
                if (_manager != null && String.Compare(oldName, value, true) != 0)
                {
                    _manager.OnConfigurationNameChange(oldName, this);
                    _manager.UpdateConfiguration(this, oldName);
                }
            }
        }

        public EnterpriseConfiguration(ClientConfiguration parent, EnterpriseRegistryManager manager, String name, String source)
            : base(parent, ConfigurationScope.Enterprise, name, source)
        {
            _manager = manager;
        }

        protected override Configuration CreateInstance(String name, String source)
        {
            // New instances share this instance's parent and manager.
            return new EnterpriseConfiguration(Parent, _manager, name, source);
        }

        protected override Boolean FilterInternal(RepositoryRegistration registration, Boolean isAdmin)
        {
            // Perform the base filter checks first and return if we filtered this registration
            if (base.FilterInternal(registration, isAdmin))
                return true;

            // Check if registration doesn't belong to current tenant
            String tenantName = TenantInspector.GetTenant();
            // Returning true filters the registration out. This happens only when a current tenant
            // is known, the registration has a tenant, and the two names differ ignoring case. For
            // example, current tenant 'A' hides a registration for tenant 'b' but keeps
            // registrations with no tenant.
            if (!String.IsNullOrEmpty(tenantName) && registration.Tenant != null && String.Compare(registration.Tenant.Name, tenantName, true) != 0)
                return true;

            return false;
        }
    }
}
