using System;
using System.Data;
using System.Collections.Generic;
using AlnoLix.Global;

namespace AlnoLix.ServerAPI.Database {


    /// <summary>
    /// Repository object access: check-in and check-out, deletion, history and permissions. Object
    /// IDs and types are passed as strings, and the *All variants filter by WHERE clause.
    /// </summary>
    public interface IDWCoreDataObject : IDWCoreDataObjectBase {

        #region Methods:Public

        /// <summary>
        ///   Checks the objects in with the given comment.
        /// </summary>
        /// <param name="objectType">Object type.</param>
        /// <param name="objectId">The object id(s) to check in.</param>
        /// <param name="recursive">if set to <c>true</c> its sub-objects gets checked-in too.</param>
        /// <param name="comment"> </param>
        void Checkin(string objectType, string objectId, bool recursive, string comment);

        /// <summary>
        ///   Checks the all objects in with the given comment.
        /// </summary>
        /// <param name="objectType">Object type.</param>
        /// <param name="whereClause">WhereClause</param>
        /// <param name="recursive">if set to <c>true</c> its sub-objects gets checked-in too.</param>
        /// <param name="comment"> </param>
        void CheckinAll(string objectType, string whereClause, bool recursive, string comment);

        /// <summary>
        ///   Checks out the objects.
        /// </summary>
        /// <param name="objectType">Object type.</param>
        /// <param name="objectId">The object id(s) to check out.</param>
        /// <param name="recursive">if set to <c>true</c> its sub-objects gets checkout-ed too.</param>
        /// <param name="silent"> </param>
        void Checkout(string objectType, string objectId, bool recursive, bool silent);

        /// <summary>
        /// Checks out all objects according to WHERE-clause specified.
        /// </summary>
        /// <param name="objectType">Type of the objects.</param>
        /// <param name="whereClause">The WHERE clause to use to filter the objects to be checked out.</param>
        /// <param name="recursive">if set to <c>true</c> its sub-objects gets checkout-ed too.</param>
        /// <param name="silent"> </param>
        void CheckoutAll(string objectType, string whereClause, bool recursive, bool silent);

        /// <summary>
        ///   Undoes the check out of the given objects.
        /// </summary>
        /// <param name="objectType">Object type.</param>
        /// <param name="objectId">The object id(s) to undo the check out.</param>
        /// <param name="recursive">if set to <c>true</c> its sub-objects gets handled too.</param>
        void UndoCheckout(string objectType, string objectId, bool recursive);

        /// <summary>
        ///   Undoes the check out of all the given objects.
        /// </summary>
        /// <param name="objectType">Object type.</param>
        /// <param name="whereClause">The WHERE clause to use to filter the objects to be checked out.</param>
        /// <param name="recursive">if set to <c>true</c> its sub-objects gets handled too.</param>
        void UndoCheckoutAll(string objectType, string whereClause, bool recursive);

        /// <summary>
        ///   Deletes the given objects.
        /// </summary>
        /// <param name="objectType">Object type.</param>
        /// <param name="objectId">The object id(s) to delete.</param>
        /// <param name="recursive">if set to <c>true</c> its sub-objects gets deleted too.</param>
        void Delete(string objectType, string objectId, bool recursive);

        /// <summary>
        ///   Deletes all objects according to the WHERE-clause specified.
        /// </summary>
        /// <param name="objectType">Object type.</param>
        /// <param name="whereClause">The WHERE clause to use to filter the objects to be deleted.</param>
        /// <param name="recursive">if set to <c>true</c> its sub-objects gets deleted too.</param>
        void DeleteAll(string objectType, string whereClause, bool recursive);

        /// <summary>
        ///   Undelete the given objects.
        /// </summary>
        /// <param name="objectType">Object type.</param>
        /// <param name="objectId">The object id(s) which should be undeleted.</param>
        /// <param name="recursive">if set to <c>true</c> its sub-objects gets undeleted too.</param>
        void UnDelete(string objectType, string objectId, bool recursive);

        /// <summary>
        ///   Undelete all objects according to the WHERE-clause specified.
        /// </summary>
        /// <param name="objectType">Object type.</param>
        /// <param name="whereClause">The WHERE clause to use to filter the objects to be undeleted.</param>
        /// <param name="recursive">if set to <c>true</c> its sub-objects gets undeleted too.</param>
        void UnDeleteAll(string objectType, string whereClause, bool recursive);

        /// <summary>
        /// Gets the checkout status of an/or certain object(s).
        /// </summary>
        /// <param name="objectId">object id to look for.</param>
        /// <returns>The status as datatable</returns>
        DataTable CheckoutStatus(string objectId);

        /// <summary>
        ///   Inserts the given object.
        /// </summary>
        /// <param name="objectType">Object type.</param>
        /// <param name="properties">Properties which defines the object.</param>
        /// <returns>The object id of the new object.</returns>
        string Insert(string objectType, DataTable properties);

        /// <summary>
        ///   Updates the given object.
        /// </summary>
        /// <param name="objectType">Object type.</param>
        /// <param name="objectId">Object to update.</param>
        /// <param name="properties">Properties which defines the object.</param>
        void Update(string objectType, string objectId, DataTable properties);

        /// <summary>
        /// Updates the property.
        /// </summary>
        /// <param name="objectType">Object type, you want to update.</param>
        /// <param name="objectId">Object id, you want to update.</param>
        /// <param name="propertyName">Property name, you want to update.</param>
        /// <param name="value">Value you want to set.</param>
        void UpdateProperty(string objectType, string objectId, string propertyName, string value);

        /// <summary>
        ///   Selects the given object.
        /// </summary>
        /// <param name="objectType">Object type.</param>
        /// <param name="objectId">Object to select.</param>
        /// <param name="withLazyProperties">if set to <c>true</c> some object would be select completely.</param>
        /// <returns> </returns>
        DataTable SelectObject(string objectType, string objectId, bool withLazyProperties);

        /// <summary>
        ///   Selects the given object, method is used for all non DWObject tables that are
        ///   involved in the IOM system but will not become history tables or are not checkin-ed
        ///   for example the SSO tables.
        /// </summary>
        /// <param name="objectId">ObjectId.</param>
        /// <returns> </returns>
        DataTable SelectPublicObject(string objectType, string objectId);

        /// <summary>
        ///   Gets the object count.
        /// </summary>
        /// <param name="objectType">Type of the object.</param>
        /// <param name="objectId"> </param>
        /// <returns> </returns>
        int GetObjectCount(string objectType, string objectId);

      
        /// <summary>
        ///   Select the objects.
        /// </summary>
        /// <param name="objectType">Object type.</param>
        /// <param name="whereClause">The objects to select.</param>
        /// <param name="orderDefinition"> </param>
        /// <param name="withLazyProperties">if set to <c>true</c> some object would be select completely.</param>
        /// <returns> </returns>
        DataTable SelectObjects(string objectType, string whereClause, string orderDefinition, bool withLazyProperties);

        /// <summary>
        ///   Select all checked out objects of the current user.
        /// </summary>
        /// <param name="objectType">Object type.</param>
        /// <param name="checkoutType"> </param>
        /// <param name="withLazyProperties">if set to <c>true</c> some object would be select completely.</param>
        /// <returns> </returns>
        DataTable SelectCheckedOutObjects(string objectType, ECheckoutType checkoutType, bool withLazyProperties);

        /// <summary>
        /// Selects all checked out objects.
        /// </summary>
        /// <param name="objectType">Type of the object.</param>
        /// <param name="checkoutType">Type of the checkout.</param>
        /// <param name="whereClause">The where clause.</param>
        /// <param name="withLazyProperties">if set to <c>true</c> [with lazy properties].</param>
        /// <returns>List of those object which are checked out.</returns>
        DataTable SelectCheckedOutObjects(string objectType, ECheckoutType checkoutType, string whereClause, bool withLazyProperties);

        /// <summary>
        ///   Selects the blanco of the given object.
        /// </summary>
        /// <param name="objectType">Object type.</param>
        /// <returns> </returns>
        DataTable SelectBlanco(string objectType);

        /// <summary>
        ///   Select all extended properties of the given object.
        /// </summary>
        /// <param name="objectType">Object type.</param>
        /// <param name="objectId">Object to select.</param>
        /// <returns> </returns>
        DataTable SelectExtendedProperties(string objectType, string objectId);

        /// <summary>
        ///   Selects all history object ids of the given object.
        /// </summary>
        /// <param name="objectType">Object type.</param>
        /// <param name="objectId">Object to select.</param>
        /// <returns> </returns>
        DataTable SelectHistoryIDs(string objectType, string objectId);

        /// <summary>
        ///   Selects the given history object.
        /// </summary>
        /// <param name="objectType">Object type.</param>
        /// <param name="objectId">Object to select.</param>
        /// <param name="version">The version of the object to select.</param>
        /// <returns> </returns>
        DataTable SelectObjectHistory(string objectType, string objectId, long version);

        /// <summary>
        ///   Selects the given history object of the given object.
        /// </summary>
        /// <param name="tableName">Name of the TableObject.</param>
        /// <param name="date">The given date on when history objects should be selected.</param>
        /// <returns>
        ///   Returns -1 on error.
        /// </returns>
        int SelectHistory(string tableName, DateTime date);

        /// <summary>
        /// Drops the history.
        /// </summary>
        /// <param name="tableName">Name of the table history table.</param>
        /// <param name="date">The date.</param>
        void DropHistory(string tableName, DateTime date);

        /// <summary>
        ///   Selects the given history extended properties of an object.
        /// </summary>
        /// <param name="objectType">Object type.</param>
        /// <param name="objectId">Object id.</param>
        /// <param name="version">Version.</param>
        /// <returns> </returns>
        DataTable SelectExtendedPropertyHistory(string objectType, string objectId, long version);

        /// <summary>
        ///   Drops the schedule activity for the given reportingId.
        /// </summary>
        /// <param name="reportingId">Report.\</param>
        void DropScheduleActivities(string reportingId);

        /// <summary>
        ///   Cleans up the schedule activities, deletes the old ones that could not deleted
        ///   after a status change. Just for batch reports.
        /// </summary>
        void DropScheduleActivities(string scheduleId, int limit);

        /// <summary>
        ///   Determines whether the given object is static.
        /// </summary>
        /// <param name="objectId">The object id to check for.</param>
        /// <returns> </returns>
        bool IsObjectStatic(string objectId);

        /// <summary>
        ///   Determines whether the given object is initial.
        /// </summary>
        /// <param name="objectId">The object id to check for.</param>
        /// <returns> </returns>
        bool IsObjectInitial(string objectId);

        /// <summary>
        ///   Gets the name of the object identified by the given object id.
        /// </summary>
        /// <param name="objectType">Type of the object.</param>
        /// <param name="objectId">The object id to look for.</param>
        /// <returns> </returns>
        string GetNameOfObjectId(string objectType, string objectId);

        /// <summary>
        ///   Gets the object id of the object identified with the given name.
        ///   NOTE: Do not use this function for any newly created objects because
        ///   of naming conflicts is possible (i.e. Packages or Organisations might
        ///   have the same name within the repository).
        /// </summary>
        /// <param name="objectType">Object type.</param>
        /// <param name="name">Image name.</param>
        /// <returns> </returns>
        string GetObjectIdOfName(string objectType, string name);

        /// <summary>
        ///   Gets the number of checked out objects of the current connection.
        /// </summary>
        /// <returns> </returns>
        int GetNumberOfCheckedOutObjects();

        /// <summary>
        /// Gets the number of checked out objects from everyone.
        /// </summary>
        /// <returns></returns>
        int GetNumberOfCheckedOutObjectsOverall();

        /// <summary>
        /// Reports whether the COS administrator flag is set for the current connection.
        /// </summary>
        bool CallIsCosAdminSet();


        /// <summary>
        /// The overloads that take authorizationObjectId narrow the result to one user or group.
        /// </summary>
        DataTable GetModelRoles(string modelId);

        DataTable GetModelRoles(string modelId, string authorizationObjectId);

        DataTable GetAuthorizationGroups(string authorizationObjectId);

        DataTable GetModelPermissions(string modelId, string permissionTypeId);

        /// <summary>
        /// The whatIf parameter asks for an evaluation of permissions without changing anything.
        /// </summary>
        DataTable GetModelPermissions(string modelId, string permissionTypeId, string authorizationObjectId, bool whatIf);

        DataTable GetModelRolePermissions(string roleId, string permissionTypeId, bool whatIf);

        bool HasModelPermission(string modelId, string permissionId);

        string GetModelSetting(string modelId, string settingId);




        /// <summary>
        /// Report and dashboard permission queries follow the same overload pattern as the model
        /// ones.
        /// </summary>
        DataTable GetReportPermissions(string reportId, string permissionTypeId);

        DataTable GetDashboardPermissions(string dashboardId, string permissionTypeId);

        DataTable GetReportPermissions(string reportId, string permissionTypeId, string authorizationObjectId, bool whatIf);

        DataTable GetDashboardPermissions(string dashboardId, string permissionTypeId, string authorizationObjectId, bool whatIf);

        DataTable GetReportRolePermissions(string reportId, string roleId, string permissionTypeId, bool whatIf);

        DataTable GetDashboardRolePermissions(string dashboardId, string roleId, string permissionTypeId, bool whatIf);

        /// <summary>
        /// Gets the permissions table of the current conection.
        /// </summary>
        /// <returns>Datatable object with the object permissions.</returns>
        DataTable GetPermissions(string permissionTypeId, string authorizationObjectId);

        /// <summary>
        /// Gets the permissions table of the current conection.
        /// </summary>
        /// <returns>Datatable object with the object permissions.</returns>
        new DataTable GetPermissions(string permissionTypeId);

        string GetReportSetting(string reportId, string settingId);

        bool HasReportPermission(string reportId, string permissionId);

        bool HasDashboardPermission(string dashboardId, string permissionId);

        string GetProjectDataSourceSetting(string modelId, string dataSourceId);

        string GetProjectContentConnectionSetting(string modelId, string connectionId);

        string GetProjectVariable(string variableId);

        string GetReportVariable(string variableId);

        string GetStringValue(string sharedStringId, string cultureInfo);

        /// <summary>
        /// Returns false when the change is rejected. The Guid overload sets another user's
        /// password without requiring the old one.
        /// </summary>
        bool ChangePassword(string oldPassword, string newPassword);

        bool ChangePassword(Guid userId, string newPassword);

        /// <summary>
        /// Returns through its out parameters a technical name, the invalid characters, and whether
        /// the name is valid.
        /// </summary>
        void GetValidTechnicalName(string checkString, Guid objectTypeId, Guid objectId, Guid parentId, bool disableAsciiCheck, out string techName, out string invalidChars, out bool isValidTechName);

        /// <summary>
        /// Booking numbers are keyed by store, year, booking type, periods and scenario.
        /// SetNextBookingNumber overwrites the next value for the same key.
        /// </summary>
        int GetNextBookingNumber(Guid applicationBookingStoreId, int year, Guid bookingType, string periods, string scenario);

        void SetNextBookingNumber(Guid applicationBookingStoreId, int year, Guid bookingType, string periods, string scenario, int value);

        /// <summary>
        /// Returns a data object bound to the SSO store.
        /// </summary>
        IDWCoreDataObject SsoDataObject();

        /// <summary>
        /// Returns all dependent report ids.
        /// </summary>
        /// <param name="reportId">The report id to be checked.</param>
        /// <returns>List of reportids.</returns>
        IEnumerable<string> GetDependentReportIDs(Guid reportId);

        /// <summary>
        /// Returns all dependent boook ids.
        /// </summary>
        /// <param name="reportId">The report id to be checked.</param>
        /// <returns>List of reportids.</returns>
        IEnumerable<string> GetDependentBookIDs(Guid reportId);

        /// <summary>
        /// Returns all dependent schedules.
        /// </summary>
        /// <param name="reportId">The report id to be checked.</param>
        /// <returns>List of report setting ids.</returns>
        IEnumerable<string> GetDependentScheduleIDsForReport(Guid reportId);

        /// <summary>
        /// Returns all dependent schedules.
        /// </summary>
        /// <param name="bookId">The book id to be checked.</param>
        /// <returns>List of report setting ids.</returns>
        IEnumerable<string> GetDependentScheduleIDsForBook(Guid bookId);
        #endregion Methods:Public

        /// <summary>
        /// Requests a CAS proxy ticket for the named service.
        /// </summary>
        string CasProxyTicket(string service);
    }
}
