using System;

namespace AlnoLix.ServerAPI.Database {

    #region IDatabaseInterfaceInfo

    /// <summary>
    ///   Database interface information class
    /// </summary>
    public interface IDatabaseInterfaceInfo {

        #region Properties:Public

        /// <summary>
        ///   Gets whether the interface is enabled or no
        /// </summary>
        bool Enabled { get; set; }

        /// <summary>
        ///   Gets the ID of the interface
        /// </summary>
        Guid Id { get; }

        /// <summary>
        ///   Gets the interface type
        /// </summary>
        string Interface { get; }

        /// <summary>
        ///   Gets the name of the interface
        /// </summary>
        string Name { get; }

        /// <summary>
        ///   Gets the version of the interface
        /// </summary>
        Version Version { get; }

        /// <summary>
        ///   Gets the description
        /// </summary>
        string Description { get; }

        #endregion Properties:Public
    }

    #endregion IDatabaseInterfaceInfo
}
