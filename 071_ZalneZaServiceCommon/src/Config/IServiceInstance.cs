using System.Diagnostics;
using ZalneZa.Common;
using ZalneZa.Common.Service;

namespace ZalneZa.Service.Common.Config
{
    /// <summary>
    /// An interface providing access to individual instances of services.
    /// </summary>
    public interface IServiceInstance
    {
        /// <summary>
        /// Gets unique number of this service instance.
        /// </summary>
        int Identity { get; }

        /// <summary>
        /// Gets a reference to farm that owns this service instance.
        /// </summary>
        IFarm Farm { get; }

        /// <summary>
        /// Gets and sets Object Id of this service instance.
        /// </summary>
        ObjectId Id { get; set; }

        /// <summary>
        /// Gets fully-qualified name of a service. Includes service realm, service type, bitness, platform and API version.
        /// </summary>
        ApplicationDescriptor Type { get; }

        /// <summary>
        /// Gets information for starting the process of this service instance on previously set computer.
        /// </summary>
        /// <returns>Process start information object.</returns>
        ProcessStartInfo GetExecutionInfo();

        /// <summary>
        /// Gets information for starting the process of this service instance on previously set computer. Allows to pass run modes and identity settings.
        /// START ONLY IN CASE YOUR WINDOWS ACCOUNT HAS ADMINISTRATIVE RIGHTS!
        /// </summary>
        /// <param name="runMode">Run mode setting.</param>
        /// <param name="logMode">Log timing mode.</param>
        /// <param name="explicitIdentity">Launch using explicit identity setting.</param>
        /// <returns>Process start information object.</returns>
        ProcessStartInfo GetExecutionInfo(ApplicationMode runMode, LogMode logMode, bool explicitIdentity);

        /// <summary>
        /// Unregisters service instance from Performance Server.
        /// </summary>
        void Unregister();
    }
}
