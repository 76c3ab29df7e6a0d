using System;
using System.Collections;
using ZalneZa.Repository.Common.Metadata;

namespace ZalneZa.Repository.Core
{
    /// <summary>
    /// Derived from RepositoryBase class, this defines the methods that provide object access to RepositoryDb and WsConnector.
    /// </summary>
    public interface IObjectTypeAccessor
    {
        /// <summary>
        /// Removes the lazy properties from the loading data.
        /// </summary>
        /// <param name="objectType">The type with lazy properties.</param>
        /// <param name="data">The data to remove the lazy properties from.</param>
        /// <returns>The data without lazy properties.</returns>
        ArrayList RemoveLazyProperties(ObjectDescriptor objectType, ArrayList data);

        /// <summary>
        /// Removes the system values from the loading data.
        /// </summary>
        /// <param name="objectType">The type with lazy properties.</param>
        /// <param name="values">The data to remove the system values from.</param>
        ArrayList RemoveSystemValues(ObjectDescriptor objectType, ArrayList values);

        /// <summary>
        /// Determines the latest stamptime of a type and data.
        /// </summary>
        /// <param name="objectType">The type to evaluate the types history stamps from.</param>
        /// <param name="data">The loading data.</param>
        /// <returns>The stamptime (DateTime.MinValue if objectType does not contain a stamp property).</returns>
        DateTime GetCurrentStampTime(ObjectDescriptor objectType, ArrayList data);
    }
}
