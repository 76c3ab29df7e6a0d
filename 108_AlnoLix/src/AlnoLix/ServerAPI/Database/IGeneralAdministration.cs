using System;
using System.Collections.Generic;
using AlnoLix.Global;

namespace AlnoLix.ServerAPI.Database {
    /// <summary>
    /// Extended property data types.
    /// </summary>
    public enum ExtendedPropertyDataType {
        /// <summary>
        /// The display name is the second EnumMember argument.
        /// </summary>
        [EnumMember("", "Unknown", "")]
        Unknown = 0,
        [EnumMember("", "Datetime", "")]
        Datetime = 1,
        [EnumMember("", "Float", "")]
        Float = 2,
        [EnumMember("", "Integer", "")]
        Integer = 3,
        [EnumMember("", "String", "")]
        String = 4
    }

    #region IGeneralAdministration

    /// <summary>
    /// Selects whether DatabaseInterfaceAction activates or deactivates an interface.
    /// </summary>
    public enum DatabaseInterfaceActionStyle {
        Activate,
        Deactivate
    }

    /// <summary>
    /// Administrative operations: extended properties, auditing, database interfaces, SSO sync and
    /// history.
    /// </summary>
    public interface IGeneralAdministration {

        #region Methods:Public

        /// <summary>
        ///   Creates an extended properties for type object.
        /// </summary>
        /// <param name="objectType">Name of the base object type.</param>
        /// <param name="columnName">Column name.</param>
        /// <param name="dataTypeName">Data type name.</param>
        /// <param name="propertyName">Property name.</param>
        /// <param name="description">Description.</param>
        /// <returns> </returns>
        Guid CreateExtendedProperty(string objectType, string columnName, string dataTypeName, string propertyName, string description);

        /// <summary>
        /// Typed overload that avoids passing the data type as a name string.
        /// </summary>
        Guid CreateExtendedProperty(string objectType, string columnName, ExtendedPropertyDataType dataType, string propertyName, string description);

        /// <summary>
        ///   Drops the extended property.
        /// </summary>
        /// <param name="objectExtPropId">Object extended prop id.</param>
        /// <param name="objectType">Type of the object.</param>
        /// <param name="propertyName">Name of the property.</param>
        void DropExtendedProperty(Guid objectExtPropId, string objectType, string propertyName);

        /// <summary>
        ///   Determines whether an extended properties for type object exists.
        /// </summary>
        /// <param name="objectType">Name of the base object type.</param>
        /// <param name="propertyName">Property name.</param>
        /// <returns> </returns>
        bool ExistExtendedProperty(string objectType, string propertyName);

        /// <summary>
        /// Records an administrative action for auditing, with user, action, module and status.
        /// </summary>
        void ProtocolAdministrationAction(string userName, string action, string module, string status);

        /// <summary>
        ///   Inserts an entry in the log table.
        /// </summary>
        /// <param name="type">Type of the object.</param>
        /// <param name="application">The application.</param>
        /// <param name="process">The process.</param>
        /// <param name="message">The message.</param>
        void InsertAuditEntry(Int32 type, Int32 application, string process, string message);

        /// <summary>
        /// Starts the reorganization of the childnumberranges table. 
        /// </summary>
        void ChildNumberRangeReorganisation();

        /// <summary>
        /// Inserts CultureInfos to DW table
        /// </summary>
        void InsertCultureInfos();


        /// <summary>
        /// Activates/Deactivates the database interface.
        /// </summary>
        /// <param name="version">The version string.</param>
        /// <param name="action">The action which should be execute.</param>
        void DatabaseInterfaceAction(string version, DatabaseInterfaceActionStyle action);

        #endregion Methods:Public

        #region Properties:Public

        /// <summary>
        ///   Lists all registered database interfaces
        /// </summary>
        IEnumerable<IDatabaseInterfaceInfo> DatabaseInterfaces { get; }

        /// <summary>
        ///   Gets the database interface of the AdapterBase object.
        /// </summary>
        IDatabaseInterfaceInfo CurrentDatabaseInterface { get; }

        #endregion Properties:Public

	    /// <summary>
	    /// Loads the version/build infos from the database.
	    /// </summary>
	    /// <returns>
	    /// List with DatabaseInfo objects.
	    /// </returns>
	    IEnumerable<IDatabaseInfo> LoadDatabaseInformation();

        /// <summary>
        /// Checks if a database interface is installed.
        /// </summary>
        /// <param name="version">The verion string of installed database interface, can be null.</param>
        /// <returns>True if version is installed, false if not.</returns>
	    bool ExistDatabaseInterface(string version);

        /// <summary>
        /// Transfers the users from the authentication objects table to the authorization object table
        /// and updates the authorizationusergroup table according to the AUTHENTICATIONGROUPMAPPING.
        /// </summary>
        void TransferAuthenticationObjectsToAuthorizationObjects();

        /// <summary>
        /// Synchronizes the users from the SSO in the AUTHORIZATIONOBJECTS.
        /// </summary>
        void SynchronizeAuthorizationObjectWithSso();

        /// <summary>
        /// Passing a null time leaves out the date filter.
        /// </summary>
        IEnumerable<IObjectHistoryInfo> GetHistoryInformation(DateTime? time);

        void EnableHistory(string objecttype);

        void DisableHistory(string objecttype);

        /// <summary>
        /// Deletes history up to tillDate. The bool result reports whether it succeeded.
        /// </summary>
        bool DropHistory(string objectType, DateTime tillDate);

	    /// <summary>
	    /// Same contract as on IDWCoreDataObjectBase.
	    /// </summary>
	    void CheckAndRefreshObjectList();
    }

    #endregion IGeneralAdministration

    /// <summary>
    /// History statistics per object type. CountAll counts all rows; CountDate counts those within
    /// the requested time.
    /// </summary>
    public interface IObjectHistoryInfo {
        Guid Id { get; set; }
        string Name { get; set; }
        bool Enabled { get; set; }
        int CountAll { get; set; }
        int CountDate { get; set; }
        /// <summary>
        /// TableName names the history table.
        /// </summary>
        string TableName { get; set; }
    }
}
