using System;
using System.Collections.Generic;

namespace AlnoLix.ServerAPI.Database
{
	/// <summary>
	/// datamartwizard core administration interface
	/// </summary>
	public interface IDWCoreAdministration
    {
        #region Properties
        /// <summary>
        /// Gets the database interfaces.
        /// </summary>
        /// <value>The database interfaces.</value>
        IEnumerable<IDatabaseInterfaceInfo> DatabaseInterfaces { get; }

        /// <summary>
        /// Gets the current database interface.
        /// </summary>
        /// <value>The current database interface.</value>
        IDatabaseInterfaceInfo CurrentDatabaseInterface { get; }
        #endregion

        #region Operations

        /// <summary>
        /// this function adds an extended property supported only on MWS 6
        /// extended description is the maximum at 256 chars maybe less large
        /// for names. supported parameters and their extentions:
        /// - integer              0     [04h]
        /// - float                1     [05h]
        /// - datetime             2     [09h]
        /// - string               3     [0Ch]
        /// </summary>
        /// <param name="ObjectType">determines the applicable type where the ColumName is part of</param>
        /// <param name="ColumnName">determines the applicable column from the object type to which the extended property is to be associated</param>
        /// <param name="DataTypeName">determines the applicable 1 char code</param>
        /// <param name="PropertyName">determines the name of the cust-col- extended-property to link to the base-mws-property if needed </param>
        /// <param name="Description">descriptive name for the cust-col- extended-property</param>
        /// <returns>the new identifier if its successfull, otherwise Guid.Empty</returns>
        Guid CreateExtendedProperty(string ObjectType, string ColumnName, string DataTypeName, string PropertyName, string Description);

        /// <summary>
        /// this function adds an extended property supported only on MWS 6
        /// extended description is the maximum at 256 chars maybe less large
        /// for names. supported parameters and their extensions:
        /// - integer              0     [04h]
        /// - float                1     [05h]
        /// - datetime             2     [09h]
        /// - string               3     [0Ch]
        /// </summary>
        /// <param name="ObjectType">determines the applicable type where the ColumName is part of</param>
        /// <param name="ColumnName">determines the applicable column from the object type to which the extended property is to be associated.</param>
        /// <param name="DataType">determines the applicable <see cref="ExtendedPropertyDataType"/></param>
        /// <param name="PropertyName">determines the name of the custom extended property to link to the base-mws-property if needed </param>
        /// <param name="Description">descriptive name for the custom extended property</param>
        /// <returns>the new identifier if successful, otherwise Guid.Empty</returns>
        Guid CreateExtendedProperty(string ObjectType, string ColumnName, ExtendedPropertyDataType DataType, string PropertyName, string Description);

        /// <summary>
        /// this function removes the associated extended property supported only on MWS 6
        /// </summary>
        /// <param name="ObjectExtPropID">the identifier of the extended property to remove</param>
        /// <param name="ObjectType">the type of the object where the associated column is located</param>
        /// <param name="PropertyName">the name of the extended property to remove</param>
        void DropExtendedProperty(Guid ObjectExtPropID, string ObjectType, string PropertyName);

        /// <summary>
        /// this function determines if the associated extended property exists
        /// supported only on MWS 6
        /// </summary>
        /// <param name="ObjectType">the object type where to seek the given extended property for</param>
        /// <param name="PropertyName">the name of the extended property</param>
        /// <returns>true if exists, otherwise false</returns>
        bool ExistExtendedProperty(string ObjectType, string PropertyName);

        /// <summary>
        /// This method is called to protocol successfull bridge administration actions that
        /// need to make persisted changes. 
        /// In the target database the protocoldate is update when previously an update-
        /// flag was set when an administration action was done that need an update
        /// </summary>
        /// <param name="UserName">the currently logged in user</param>
        /// <param name="Action">the currently done administration-action </param>
        /// <param name="Module">the module where the action took place</param>
        /// <param name="Status">the status of the administration-action</param>
        void ProtocolAdministrationAction(string UserName, string Action, string Module, string Status);

        /// <summary>
        /// Writes an entry to the AuditTrail
        /// </summary>
        /// <param name="type">1 = error; 3 = warning; 4 = info; everything else = debug</param>
        /// <param name="application">1 = B2B; 2 = Integration; everything else = TBD</param>
        /// <param name="process">name of the writing process</param>
        /// <param name="message">message text</param>
        void InsertAuditEntry(int type, int application, string process, string message);

        /// <summary>
        /// this function is used to reorganize the number ranges (only valid for NCP)
        /// </summary>
        void ChildNumberRangeReorganisation();

        /// <summary>
        /// This will populate the CUTURL column in <see cref="Maintenance_V840.BI_SSO_OBJECTS"/>.
        /// The default value for each object will be contained in <see cref="Maintenance.DefaultCulture"/>,
        /// so all cultures must be customized as needed. Nulls will not be overwritten.
        /// </summary>
        void InsertCultureInfos();
        
        /// <summary>
        /// the method is called to do special actions for this database version based on
        /// the style (activate or deactivate)
        /// </summary>
        /// <param name="sVersion">the previous version that was done at the database</param>
        /// <param name="action">the action to do: <see cref="DatabaseInterfaceActionStyle.Activate"/>|</param>
        void DatabaseInterfaceAction(string sVersion, DatabaseInterfaceActionStyle action);

        /// <summary>
        /// the method loads the database stored information about the databases
        /// the methods returns the information in the form of:
        /// 
        /// item 0: service name
        /// item 1: service data source
        /// item 2: database name
        /// item 3: database release
        /// item 4: database scriptversion
        /// item 5: database application
        /// item 6: database language
        /// item 7: database datasource
        /// item 8: database transactiondate
        /// item 9: database protocoldate
        /// </summary>
        /// <returns>a list of list with the given information</returns>
        IEnumerable<IDatabaseInfo> LoadDatabaseInformation();

        /// <summary>
        /// this function determines if the given version exists as interface
        /// for the target database
        /// </summary>
        /// <param name="sVersion">the version to verify</param>
        /// <returns>true if exists, otherwise false</returns>
        bool ExistDatabaseInterface(string sVersion);

        /// <summary>
        /// this function is called to convert all physical objects from _T_AuthenticationObjects
        /// to _T_AuthorizationObjects including the object user rights, when not already exists
        /// in the bridge-database authorization tables
        /// </summary>
        void TransferAuthenticationObjectsToAuthorizationObjects();

        /// <summary>
        /// this function is called to synchronize all users and groups of the DEFAULT!! user space
        /// to the sso-settings of the bridge administration, the authorization objects are used
        /// </summary>
        void SynchronizeAuthorizationObjectWithSso();

        /// <summary>
        /// this method is used to get the history information, meaning
        /// all objects marked with the given time or not, some times
        /// are maked so this method can be used to see what happens
        /// at the moment
        /// </summary>
        IEnumerable<IObjectHistoryInfo> GetHistoryInformation(DateTime? time);

        /// <summary>
        /// this method is used to enable history tracking per given object type
        /// </summary>
        void EnableHistory(string objecttype);

        /// <summary>
        /// this method is used to disable history tracking per given object type
        /// </summary>
        void DisableHistory(string objecttype);

        /// <summary>
        /// this method is used to remove current history beginning at the given
        /// date and time fully and for all object types
        /// </summary>
        bool DropHistory(string objectType, DateTime toDate);

        /// <summary>
        /// Has no contract text; refreshes the object list as its name states, behaviour defined by
        /// the implementation.
        /// </summary>
        void CheckAndRefreshObjectList();

        #endregion

    }
}
