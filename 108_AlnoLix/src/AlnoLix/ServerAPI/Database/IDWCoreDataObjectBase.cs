using System;
using System.Data;
using System.Collections.Generic;
using AlnoLix.Tools.Configuration;

namespace AlnoLix.ServerAPI.Database {

    /// <summary>
    /// Base connection and session of the repository, with transaction control inherited from
    /// IDbTransaction.
    /// </summary>
    public interface IDWCoreDataObjectBase : IDbTransaction {

        #region Methods:Public

        /// <summary>
        ///   Closes the connection.
        /// </summary>
        void Close();

        /// <summary>
        ///   Gets whether the object is connected.
        /// </summary>
        bool Connected { get; }

        /// <summary>
        /// Lists the repositories.
        /// </summary>
        /// <returns>List with repository names.</returns>
        IEnumerable<string> ListOfRepositoryNames();

        /// <summary>
        /// Get the Database architecture version of the
        /// repository.
        /// </summary>
        /// <returns></returns>
        string DatabaseBuildVersion();

        /// <summary>
        ///   Login to a new repository with the given ticket.
        /// </summary>
        /// <param name="repositoryName">Repository name.</param>
        /// <param name="ticket">Ticket.</param>
        /// <param name="culture"> </param>
        /// <returns>Returns Boolean true if sucessful, false otherwise.</returns>
        bool Login(string repositoryName, string ticket, string culture);

        /// <summary>
        /// Opens the connection with the given repository registration.
        /// </summary>
        /// <param name="commonObjectStore">The repository registration.</param>
        /// <param name="ticket">The ticket.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>Returns Boolean true if sucessful, false otherwise.</returns>
        bool Login(IRepositoryRegistration commonObjectStore, string ticket, string culture);

        /// <summary>
        /// Gets the permissions table of the current conection.
        /// </summary>
        /// <returns>Datatable object with the object permissions.</returns>
        DataTable GetPermissions(string permissionTypeId);

        /// <summary>
        ///   Determines whether the current user has the given permission.
        /// </summary>
        /// <param name="permissionId">The permission to be checked for.</param>
        /// <returns> </returns>
        bool HasPermission(string permissionId);

        /// <summary>
        ///   Refreshes the DWLib object list.
        /// </summary>
        /// <returns> </returns>
        void RefreshObjectList();

        /// <summary>
        /// Refreshes the object list only when the check finds it needs refreshing, unlike
        /// RefreshObjectList.
        /// </summary>
        void CheckAndRefreshObjectList();

        /// <summary>
        /// The Id of the connected user.
        /// </summary>
        /// <returns>The user Id.</returns>
        Guid UserId();

        /// <summary>
        /// The name of the connected user.
        /// </summary>
        /// <returns>The user name.</returns>
        string Username();

        /// <summary>
        /// The Id of the connected CosId.
        /// </summary>
        /// <returns>The connected Id.</returns>
        Guid CosId();

        /// <summary>
        /// The Culture to Request.
        /// </summary>
        /// <returns>The Culture.</returns>
        string Culture();

        /// <summary>
        /// Sets the Culture.
        /// </summary>
        /// <param name="cultureString">The Culture.</param>
        void Culture(string cultureString);

        /// <summary>
        /// Gets or sets a value whether the Connection should use unique names.
        /// </summary>
        bool CreateUniqueNames { get; set; }

         /// <summary>
        /// Gets the ConnectionId.
        /// </summary>
        int CurrentConnectionId { get; }

        #endregion Methods:Public

        #region Properties:Public

        #region Connection

        /// <summary>
        /// Joins an existing connection by its ID, authenticated with the ticket. Returns false on
        /// failure.
        /// </summary>
        bool SetSharedConnection(int connectionId, string ticket);

        #endregion

        #region Database

        /// <summary>
        /// Sets the command timeout used be all IOM commands (in seconds)
        /// </summary>
        /// <param name="sec">value in sec</param>
        void SetCommandTimeout(int sec);

        /// <summary>
        /// Gets the command timeout used by all IOM commands (in seconds)
        /// </summary>
        /// <returns>timeout value in sec</returns>
        int GetCommandTimeout();

        /// <summary>
        /// Gets the actual time of the database
        /// </summary>
        /// <returns>DateTime value of the time</returns>
        DateTime GetCurrentDbTime();

        /// <summary>
        /// Converts a date time string into a database depened typ string
        /// </summary>
        /// <returns> to_date()  for ORACLE, CONVERT(for   MS-SQL</returns>
        string GetDbDateConverter();

        /// <summary>
        /// Returns the date format string that goes with GetDbDateConverter.
        /// </summary>
        string GetDbDateFormat();
        #endregion

        #endregion Properties:Public
    }
}
