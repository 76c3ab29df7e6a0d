using System;

namespace AlnoLix.ServerAPI.Database {

    #region IDatabaseInfo

    /// <summary>
    ///   Database information class.
    /// </summary>
    public interface IDatabaseInfo {

        #region Properties:Public

        /// <summary>
        ///   Gets or sets the database's description.
        /// </summary>
        /// <value> The description. </value>
        string Description { get; set; }

        /// <summary>
        ///   Gets or sets the database's name.
        /// </summary>
        /// <value> The name. </value>
        string Name { get; set; }

        /// <summary>
        ///   Gets or sets the database's version.
        /// </summary>
        /// <value> The version. </value>
        string Version { get; set; }

        /// <summary>
        /// The build stamp of the version
        /// </summary>
        string Stamp { get; set; }

        #endregion Properties:Public
    }

    #endregion IDatabaseInfo
}
