using System;
using System.Runtime.InteropServices;

namespace AlnoLix.LogAPI {
    /// <summary>
    /// Represents basic functions for all AccessComponent implementations
    /// </summary>
    [ComVisible(false)]
    public interface IRootBase {
        #region  Properties:Public

        /// <summary>
        ///   Gets whether the object is connected to the server
        /// </summary>
        bool Connected { get; }

        /// <summary>
        ///   Gets the general information about the connection
        /// </summary>
        string ConnectionInfo { get; }

        /// <summary>
        ///   Gets the ticket that is used to connect to the repository
        /// </summary>
        string Ticket { get; }

        /// <summary>
        ///   Gets the version of the assembly in which the class has been defined.
        /// </summary>
        Version AssemblyVersion { get; }
        #endregion  Properties
    }
}
