/*
 * Declares the provider-level database connector: setup and connection state, user and application
 * registration, raw SQL and stored-procedure calls, permission, setting and variable lookups,
 * history and schedule cleanup, booking numbers, audit entries and LOB access. Its base interfaces
 * add transaction control, the administration protocol, extended-property creation and
 * connection-string builders. Unlike IDWCoreDataObject, most lookups here take the acting UserID
 * as an explicit string argument, so identity travels with each call.
 */
using System;
using System.Data;
using System.Globalization;
using AlnoLix.Tools.Configuration;
using AlnoLix.ServerAPI.Database;
namespace AlnoLix.ServerAPI.Provider
{
	public interface IDatabaseConnector : IDWCoreTransaction, IDatabaseProtocol, IDatabaseCreateExtended, IImplementConnectionStringBuilderUserControl, IImplementConnectionStringBuilder
	{
		/// <summary>
		/// Init takes only a culture string; ConnectionString and Culture are also settable
		/// properties below.
		/// </summary>
		void Init(string Culture);
		DatabaseProviderType GetProviderType();
		string GetProviderInformation();
		CultureInfo GetDatabaseLanguage();

		string DBName();
		string ServerName();
		void Close();
		bool Connected();
		string ConnectionString{get;set;}
		string NoLockHint{get;}
		DateTime GetDBDate();
		string Culture{get;set;}
		bool ReConnect();

		/// <summary>
		/// To enable and to disable an application for use.
		/// </summary>
		/// <param name="internalUserID">ID of a registered user.</param>
		/// <param name="ApplicationIDs">ID of a registered application.</param>
		void RegisterApplicationInternalUser(Guid internalUserID, Guid[] ApplicationIDs);
		/// <summary>
		/// Each Register... method returns a Guid and takes the new object's Guid plus provider or
		/// type Guids as inputs; Authobjs and AuthobjIDs are passed as single strings here, unlike
		/// the string array taken by IDWCoreSSO.LoginSso.
		/// </summary>
		Guid RegisterInternalUser(string UserName, string Authobjs, Guid NewObjectID, Guid AuthProviderType);
		Guid RegisterOfficialUser(string Identifier, string UserName, Guid NewObjectID, Guid AuthObjType, string AuthObjName, Guid SsoType, string UserID);
		Guid RegisterInternalAuthorizationObject(Guid ID, string Authobjs, Guid AuthProviderType);
		Guid RegisterInternalSsoUser(string UserName, string AuthobjIDs, Guid NewObjectID);
		/// <summary>
		/// ListOfObjects selects by an object version string and an EInititializeType mode.
		/// </summary>
		DataTable ListOfObjects(string ObjectVersion, EInititializeType type);
		/// <summary>
		/// Raw SQL variants by result type: table, single value, or none. {0}, {1}, ... in the SQL of the first two
		/// stand for the values, which the connector binds as parameters.
		/// </summary>
		DataTable RunSql(string Sql, params object[] Values);
		object RunSqlScalar(string Sql, params object[] Values);
		void RunSqlVoid(string Sql);
		void InsertCultureInfos();
		/// <summary>
		/// The Call... lookups match IDWCoreDataObject methods of similar name but add the UserID,
		/// and the model and report permission lists also take an ActorID.
		/// </summary>
		DataTable CallPermissionstoDataTable(string PermissionTypeID, string UserID);
		bool CallHasPermission(string PermissionID, string UserID);
		bool CallIsCOSAdminSet();
		DataTable CallSsoPermissionstoDataTable(string UserID);
		bool CallHasSsoPermission(string PermissionID, string UserID);
		DataTable CallModelPermissionstoDataTable(string ModelID, string PermissionTypeID, string UserID, string ActorID);
		DataTable CallModelRolePermissionstoDataTable(string RoleID, string PermissionTypeID, string UserID, bool WhatIf);
		DataTable CallModelRolestoDataTable(string ModelID, string UserID);
		bool CallHasModelPermission(string ModelID, string PermissionID, string UserID);
		DataTable CallReportPermissionstoDataTable(string ReportID, string PermissionTypeID, string UserID, string ActorID);
		DataTable CallReportRolePermissionstoDataTable(string ReportID, string RoleID, string PermissionTypeID, string UserID, bool WhatIf);
		bool CallHasReportPermission(string ReportID, string PermissionID, string UserID);
		string CallGetModelSetting(string ModelID, string SettingID, string UserID);
		string CallGetReportSetting(string ReportID, string SettingID, string UserID);
		/// <summary>
		/// Argument order here is DataSourceID then ModelID, the reverse of
		/// IDWCoreDataObject.GetProjectDataSourceSetting.
		/// </summary>
		string CallGetProjectDataSourceSetting(string DataSourceID, string ModelID, string UserID);
		string CallGetProjectVariable(string VariableID, string UserID);
		string CallGetReportVariable(string VariableID, string UserID);
		string CallGetStringValue(string sharedStringID, string cultureInfo, string UserID);

		DataTable CheckoutStatus(string ObjectID, string UserID);	
		/// <summary>
		/// Object lookups here take a ShortName and Version in place of the ObjectType string used
		/// by IDWCoreDataObject.
		/// </summary>
		DataTable CallGetPublicObject(string ShortName, string Version, string ObjectID, string UserID);
		int CallGetObjectCount(string ShortName, string Version, string ObjectID, string UserID);

		/// <summary>
		/// Executes a stored procedure and returns a DataTable
		/// </summary>
		DataTable CallSPtoDataTable(string SPName, string UserID, ref SPParameter Parameter);
		/// <summary>
		/// These overloads pass the object table by ref together with the CreateUniqueName flag,
		/// while the other stored-procedure calls pass an SPParameter by ref.
		/// </summary>
		string CallSPtoString(string SPName, ref DataTable DataObject, bool CreateUniqueName, string UserID);
		void CallVoidSP(string SPName, string UserID, ref SPParameter Parameter);
		void CallVoidSP(string SPName, ref DataTable DataObject, bool CreateUniqueName, string UserID);

		int CallSelectHistory(string TableName, DateTime Date, string UserID);
		void CallDropHistory(string TableName, DateTime Date, string UserID);
		void CallDropScheduleActivities(string reportingID, string userID);
		void CallDropScheduleActivities(string scheduleID, int limit, string userID);

        /// <summary>
        /// Will change the Primary Keys of all childobjects in the database to limit numbering to length of 12 digits.
        /// </summary>
		void ChildNumberRangeReorganisation(string UserID);
		void SetCommandTimeout(int commandTimeout);
		int GetCommandTimeout();

		/// <summary>
		/// Applies a DatabaseInterfaceActionStyle action to the interface version named by
		/// sVersion.
		/// </summary>
		void DatabaseInterfaceAction(string sVersion, DatabaseInterfaceActionStyle action);
		void CallGetValidTechnicalName(string checkString, Guid objectTypeID, Guid objectID, Guid parentID, bool noAsciiCheck, out string techName, out string invalidChars, out bool isValidTechName);

		int CallGetNextBookingNumber(Guid ApplicationBookingStoreID, int year, Guid bookingType, string Periods, string Scenario);
		void CallSetNextBookingNumber(Guid ApplicationBookingStoreID, int year, Guid bookingType, string Periods, string Scenario, int Value);

		/// <summary>
		/// Audit entries take int type and application codes plus process, user and message
		/// strings.
		/// </summary>
		void InsertAuditEntry(int type, int application, string process, string user, string message);

		/// <summary>
		/// Returns an IDatabaseLOB for reading and writing LOB fields in chunks.
		/// </summary>
		IDatabaseLOB GetInitializedLOBObject();
		string GetDBDateConverter();
		string GetDBDateFormat();

	}
}
