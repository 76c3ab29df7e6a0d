using System;
using System.Collections.Generic;

namespace ZalneZa.Repository.Sso
{
    /// <summary>
    /// this interface gives access to the available sso-providers
    /// </summary>
    public interface ISsoProviderInformations : IEnumerable<ISsoProviderInformation>, IDisposable
    {
        #region Properties

        /// <summary>
        /// get the count of the currently supported providers
        /// </summary>
        int Count { get; }

        /// <summary>
        /// get the sso-provider at the given index
        /// </summary>
        ISsoProviderInformation this[int index] { get; }

        /// <summary>
        /// get the sso-provider with the given id or null if not available
        /// </summary>
        ISsoProviderInformation this[Guid id] { get; }

        /// <summary>
        /// get the sso-provider by its well known type or null if not available
        /// </summary>
        ISsoProviderInformation this[SsoDefinition.Provider type] { get; }

        #endregion

        #region Operations

        /// <summary>
        /// this method is called to refresh the list of avialable sso providers
        /// can be used in an "update-strategy"
        /// </summary>
        void Refresh();

        #endregion
    }
}
