using System;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;

namespace ZalneZa.Repository.Metadata
{
    /// <summary>
    /// Descriptor for the <see cref="IRepository.Closed"/> event
    /// </summary>
    public class RepositoryClosedEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the RepositoryClosedEventArgs class.
        /// </summary>
        /// <param name="registration">The registration.</param>
        /// <param name="tenant">The tenant.</param>
        internal RepositoryClosedEventArgs(IRepositoryRegistration registration, Tenant tenant)
        {
            // Both values are set only here and are read-only afterwards, so subscribers all see
            // the same registration and tenant.
            Registration = registration;
            Tenant = tenant;
        }

        /// <summary>
        /// Gets the registration.
        /// </summary>
        /// <value>The registration.</value>
        public IRepositoryRegistration Registration { get; private set; }

        /// <summary>
        /// Gets the tenant.
        /// </summary>
        /// <value>The tenant.</value>
        public Tenant Tenant { get; private set; }
    }
}
