using System;
using System.Collections.Generic;
using System.Linq;
using Dorveren.CompanyOn.Core.Impl;

namespace Dorveren.CompanyOn.Core.Interfaces
{
    /// <summary>
    /// Access to the addresses configured for the maps component.
    /// </summary>
    public interface IMapAddresses
    {
        /// <summary>
        /// Add a AddressWithCountry to the addresses list as configured on
        /// the toolpart of maps component.
        /// </summary>
        /// <param name="address">AddressWithCountry to be added.</param>
        /// <returns>boolean value as true if the address was added successfully.</returns>
        bool AddToAddresses(AddressWithCountryImpl address);

        /// <summary>
        /// Gets the AddressWithCountry from the addresses list at a specific index.
        /// </summary>
        /// <param name="index">Index at which to look for the AddressWithCountry.</param>
        /// <returns>AddressWithCountry object.</returns>
        AddressWithCountryImpl GetAddressAtIndex(int index);

        /// <summary>
        /// Gets all the Addresses configured in the workspace.
        /// </summary>
        /// <returns>List of AddressWithCountry</returns>
        List<AddressWithCountryImpl> GetAllAddresses();

        /// <summary>
        /// Gets the count of all the addresses.
        /// </summary>
        /// <returns> Count of addresses.</returns>
        int GetAddressesCount();

        /// <summary>
        /// Gets the mapping action type. Default action type is
        /// 0 when mapping only one address. Action type is 1 when
        /// mapping multiple addresses.
        /// </summary>
        /// <returns>map action type expression.</returns>
        int GetMapActionType();
    }
}
