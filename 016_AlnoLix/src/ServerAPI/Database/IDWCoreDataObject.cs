/*
 * Declares the object-level repository API: check-in and check-out, delete and undelete, insert,
 * update and select of typed objects, history access, permission and setting lookups, fast-load
 * activation, password changes, booking numbers and blob streams. Objects are addressed by an
 * ObjectType string plus either a single ObjectID or a WhereClause, and most results come back as
 * DataTable rows. Login, culture and connection state come from IDWCoreDataObjectBase, and
 * transaction control from IDWCoreTransaction.
 */
using System;
using System.Data;
namespace AlnoLix.ServerAPI.Database
{
    /// <summary>
    /// IDWCoreTransaction is listed here and also reached through IDWCoreDataObjectBase; both paths
    /// name the same interface, so an implementer provides its members once.
    /// </summary>
    public interface IDWCoreDataObject : IDWCoreDataObjectBase, IDWCoreTransaction
	{
		/// <summary>
		/// Checkin, Checkout, UndoCheckout, Delete and UnDelete each have an ...All counterpart
		/// below that takes a WhereClause in place of the single ObjectID, keeping the Recursive
		/// flag and the remaining arguments.
		/// </summary>
		void Checkin(string ObjectType, string ObjectID, bool Recursive, string Comment);
		/// <summary>
		/// Writes an administration action (who, what, which module, with which outcome) to the protocol.
		/// </summary>
		void ProtocolAdministrationAction(string UserName, string Action, string Module, string Status);
		void CheckinAll(string ObjectType, string WhereClause, bool Recursive, string Comment);
		void Checkout(string ObjectType, string ObjectID, bool Recursive, bool Silent);
		void CheckoutAll(string ObjectType, string WhereClause, bool Recursive, bool Silent);
		void UndoCheckout(string ObjectType, string ObjectID, bool Recursive);
		void UndoCheckoutAll(string ObjectType, string WhereClause, bool Recursive);
		DataTable CheckoutStatus(string ObjectID);
		void Delete(string ObjectType, string ObjectID, bool Recursive);
		void DeleteAll(string ObjectType, string WhereClause, bool Recursive);
		void UnDelete(string ObjectType, string ObjectID, bool Recursive);
		void UnDeleteAll(string ObjectType, string WhereClause, bool Recursive);
		/// <summary>
		/// Insert is the only writer here that returns a string; Update and UpdateProperty instead
		/// take the ObjectID as input.
		/// </summary>
		string Insert(string ObjectType, DataTable Properties);
		void Update(string ObjectType, string ObjectID, DataTable Properties);
		void UpdateProperty(string ObjectType, string ObjectID, string PropertyName, string Value);
		DataTable SelectObject(string ObjectType, string ObjectID, bool WithLazyProperties);
		DataTable SelectPublicObject(string ObjectType, string ObjectID);
		int GetObjectCount(string ObjectType, string ObjectID);
		DataTable SelectObjects(string ObjectType, string WhereClause, string OrderDefinition, bool WithLazyProperties);
		DataTable SelectCheckedOutObjects(string ObjectType, ECheckoutType coType, bool WithLazyProperties);
		DataTable SelectCheckedOutObjects(string ObjectType, ECheckoutType coType, string WhereClause, bool WithLazyProperties);
		DataTable SelectBlanco(string ObjectType);
		DataTable SelectExtendedProperties(string ObjectType, string ObjectID);
		DataTable SelectHistoryIDs(string ObjectType, string ObjectID);
		/// <summary>
		/// The per-object history readers take a long Version, while SelectHistory and DropHistory
		/// address a whole table by name and DateTime, with SelectHistory returning an int.
		/// </summary>
		DataTable SelectObjectHistory(string ObjectType, string ObjectID, long Version);
		int SelectHistory(string TableName, DateTime Date);
		void DropHistory(string TableName, DateTime Date);
		DataTable SelectExtendedPropertyHistory(string ObjectType, string ObjectID, long Version);
		void DropScheduleActivities(string reportingID);
		void DropScheduleActivities(string scheduleID, int limit);
		bool IsObjectStatic(string ObjectID);
		bool IsObjectInitial(string ObjectID);

		string GetNameOfObjectID(string ObjectType, string ObjectID);
		string GetObjectIDOfName(string ObjectType, string Name);

		int GetNumberOfCheckedOutObjects();
		int GetNumberOfCheckedOutObjectsOverall();

		bool CallIsCOSAdminSet();

		DataTable GetModelRoles(string ModelID);
		DataTable GetModelRoles(string ModelID, string AuthorizationObjectID);
        DataTable GetAuthorizationGroups(string AuthorizationObjectID);

		DataTable GetModelPermissions(string ModelID, string PermissionTypeID);
		/// <summary>
		/// The WhatIf overloads take an explicit AuthorizationObjectID in addition to the model or
		/// report, which the shorter overloads omit.
		/// </summary>
		DataTable GetModelPermissions(string ModelID, string PermissionTypeID, string AuthorizationObjectID, bool WhatIf);
		DataTable GetModelRolePermissions(string RoleID, string PermissionTypeID, bool WhatIf);
		bool HasModelPermission(string ModelID, string PermissionID);
		string GetModelSetting(string ModelID, string SettingID);
		DataTable GetReportPermissions(string ReportID, string PermissionTypeID);
		DataTable GetReportPermissions(string ReportID, string PermissionTypeID,string AuthorizationObjectID, bool WhatIf);
		DataTable GetReportRolePermissions(string ReportID, string RoleID, string PermissionTypeID, bool WhatIf);

		DataTable GetPermissions(string PermissionTypeID, string AuthorizationObjectID);
		DataTable GetPermissions(string PermissionTypeID);
		string GetReportSetting(string ReportID, string SettingID);
		bool HasReportPermission(string ReportID, string PermissionID);
		string GetProjectDataSourceSetting(string ModelID, string DataSourceID);
		string GetProjectVariable(string VariableID);
		string GetReportVariable(string VariableID);
		string GetStringValue(string sharedStringID, string cultureInfo);
		/// <summary>
		/// ActivateFastLoad hands back an IDWCoreFastLoad, which is itself IDisposable;
		/// DeactivateFastLoad is the counterpart call on this object.
		/// </summary>
		IDWCoreFastLoad ActivateFastLoad();
		void DeactivateFastLoad();
		bool ChangePassword(string OldPassword, string NewPassword);
        /// <summary>
        /// This overload identifies the user by Guid and takes no old password, unlike the one
        /// above.
        /// </summary>
        bool ChangePassword(Guid UserID, string NewPassword);

        /// <summary>
        /// The method returns void, so all results come back only through the three out parameters
        /// techName, invalidChars and isValidTechName.
        /// </summary>
        void GetValidTechnicalName(string checkString, Guid objectTypeID, Guid objectID, Guid parentID, bool noAsciiCheck, out string techName, out string invalidChars, out bool isValidTechName);

        /// <summary>
        /// Get and Set take the same five key arguments (store, year, booking type, Periods,
        /// Scenario), with Set adding the int Value to store.
        /// </summary>
        int GetNextBookingNumber(Guid ApplicationBookingStoreID, int year, Guid bookingType, string Periods, string Scenario);
        void SetNextBookingNumber(Guid ApplicationBookingStoreID, int year, Guid bookingType, string Periods, string Scenario, int Value);

		System.IO.Stream GetBlobStream(string tablename,string fieldname, string idfield, Guid id, BlobAccess access);

        IDWCoreDataObject SsoDataObject();

        string[] GetDependentReportIDs(Guid reportID);
        string[] GetDependentBookIDs(Guid reportID);
        string[] GetDependentScheduleIDsForReport(Guid reportID);
        string[] GetDependentScheduleIDsForBook(Guid bookID);

        /// <summary>
        /// Gets the CAS proxy ticket.
        /// </summary>
        /// <returns>Proxy Ticket</returns>
        string CasProxyTicket(string service);
	}
}
