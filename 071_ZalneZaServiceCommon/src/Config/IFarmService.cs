using System.Collections.Generic;
using ZalneZa.Common;

namespace ZalneZa.Service.Common.Config
{
    /// <summary>
    /// Interface provides methods in particular instance of a service where bitness
    /// is not important.
    /// </summary>
    public interface IFarmService
    {
        /// <summary>
        /// Gets type of Dorveren BI service.
        /// </summary>
        ApplicationDescriptor Type { get; }

        /// <summary>
        /// Gets all service instances that are installed on Dorveren BI Performance Server.
        /// </summary>
        IEnumerable<IServiceInstance> Instances { get; }

        /// <summary>
        /// Gets path to the location where service instances are listed according to their identity.
        /// This location is marked as active in generator.
        /// </summary>
        string LocationPath { get; }

        /// <summary>
        /// Gets child service object by given identity Id.
        /// </summary>
        /// <param name="identity">Identity to search.</param>
        /// <returns>Server instance object.</returns>
        IServiceInstance this[int identity] { get; }

        /// <summary>
        /// Gets child service object by given object Id.
        /// </summary>
        /// <param name="id">Object Id to search.</param>
        /// <returns>Server instance object.</returns>
        IServiceInstance this[ObjectId id] { get; }

        /// <summary>
        /// Saves all currently set values in this server instance.
        /// All service instances of current farm are saved.
        /// </summary>
        void Save();

        /// <summary>
        /// Adds a new service instance according to the identity setting set in portal configuration
        /// and according to parameters of current service.
        /// </summary>
        /// <returns>Newly created server instance object.</returns>
        IServiceInstance Add();
    }
}
