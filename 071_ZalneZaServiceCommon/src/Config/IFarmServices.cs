using System.Collections;
using System.Collections.Generic;
using ZalneZa.Common;

namespace ZalneZa.Service.Common.Config
{
    /// <summary>
    /// Interface provides one unified way for service configuration management.
    /// </summary>
    public interface IFarmServices : IEnumerable<IFarmService>
    {
        /// <summary>
        /// Gets count of Dorveren BI services registered at this Performance Server.
        /// </summary>
        int Count { get; }

        /// <summary>
        /// Gets indexed value to all server instances on this Performance Server present.
        /// </summary>
        /// <param name="service">Service that has been search for.</param>
        /// <returns>Instance of a server or throws expcetion.</returns>
        IFarmService this[ApplicationDescriptor service] { get; }

        /// <summary>
        /// Gets indexed value to all server instances on this Performance Server present.
        /// </summary>
        /// <param name="realm">Service realm.</param>
        /// <param name="type">Application type.</param>
        /// <returns>Instance of a server or throws expcetion.</returns>
        IFarmService this[ApplicationRealm realm, ApplicationType type] { get; }
    }
}
