using System;
using System.Data;
using System.Globalization;
using System.Xml.Serialization;
#if SSO || OTLS2001
using System.Data.Common;
#endif
using AlnoLix.Tools;
using AlnoLix.Tools.Log;
using AlnoLix.Tools.Configuration;

using Params = AlnoLix.Global.OTLSStringParams;
using AlnoLix.Global;
#if OTLS2001
using Oracle.DataAccess.Client;
#endif

using AlnoLix.ServerAPI.Database;

namespace AlnoLix.ServerAPI.Provider
{
  /// <summary>
  /// This interface is implemented by all the drivers
  /// </summary>
  public interface IDatabaseConnector : AlnoLix.ServerAPI.Database.IDbTransaction, IDatabaseProtocol, IDatabaseCreateExtended, IImplementConnectionStringBuilder
  {
    void Init(string culture);
    // Provider type information.
    DatabaseProviderType GetProviderType();
    string GetProviderInformation();
    CultureInfo GetDatabaseLanguage();
    string DbName();
    string ServerName();
    // Connect methods
    void Close();
    bool Connected();
    string ConnectionString { get; set; }
    string NoLockHint { get; }
    DateTime GetDbDate();
    string Culture { get; set; }
    // The 'ReConnect' method can be called only by the process that
    // detects a login failure.
    bool ReConnect();

    void RegisterApplicationInternalUser(Guid internalUserId, Guid[] applicationIDs);

    // User related functions.
    // Internal user
    Guid RegisterInternalUser(String userName, string authobjs, Guid newObjectId, Guid authProviderType);
    // Official user
    Guid RegisterOfficialUser(string identifier, string userName, Guid newObjectId, Guid authObjType,
        String authObjName, Guid ssoType, String userId);

    Guid RegisterInternalAuthorizationObject(Guid id, String authObjs, Guid authProviderType);

    Guid RegisterInternalSsoUser(string userName, string authobjIDs, Guid newObjectId);

    #region Vfp Ptp Communication

    /// <summary>
    /// Returns a short description of available objects stored in the catalogue
    /// </summary>
    /// <param name="objectVersion">Version of the objects to search for</param>
    /// <param name="type">Kind of connection the objects are listed for</param>
    /// <returns>A table with the matching objects</returns>
    DataTable ListOfObjects(string objectVersion, EInititializeType type);

    DataTable RunSql(String sql);
    Object RunSqlScalar(String sql);
    void RunSqlVoid(String sql);

    #endregion

    void InsertCultureInfos();

    #region SSO Procedures

    DataTable CallPermissionstoDataTable(string permissionTypeId, string userId);
    bool CallHasPermission(string permissionId, string userId);
    bool CallIsCosAdminSet();

    #endregion

    #region Model SSO Procedures
    DataTable CallSsoPermissionstoDataTable(string userId);
    bool CallHasSsoPermission(string permissionId, string userId);
    DataTable CallModelPermissionstoDataTable(string modelId, string permissionTypeId, string userId, string actorId);
    DataTable CallModelRolePermissionstoDataTable(string roleId, string permissionTypeId, string userId, bool whatIf);
    DataTable CallModelRolestoDataTable(string modelId, string userId);

    bool CallHasModelPermission(string modelId, string permissionId, string userId);
    #endregion

    #region Report and Dashboard SSO Procedures
    DataTable CallReportPermissionstoDataTable(string reportId, string permissionTypeId, string userId, string actorId);
    DataTable CallDashboardPermissionstoDataTable(string dashboardId, string permissionTypeId, string userId, string actorId);
    DataTable CallReportRolePermissionstoDataTable(string reportId, string roleId, string permissionTypeId, string userId, bool whatIf);
    DataTable CallDashboardRolePermissionstoDataTable(string dashboardId, string roleId, string permissionTypeId, string userId, bool whatIf);
    bool CallHasReportPermission(string reportId, string permissionId, string userId); 
    bool CallHasDashboardPermission(string dashboardId, string permissionId, string userId);
    #endregion
    #region Setting checkout / download procedures

    string CallGetModelSetting(string modelId, string settingId, string userId);
    string CallGetReportSetting(string reportId, string settingId, string userId);
    string CallGetProjectDataSourceSetting(string dataSourceId, string modelId, string userId);
    string CallGetProjectContentConnectionSetting(string connectionId, string modelId, string userId);

    #endregion
    string CallGetProjectVariable(string variableId, string userId);
    string CallGetReportVariable(string variableId, string userId);
    string CallGetStringValue(string sharedStringId, string cultureInfo, string userId);

    #region AnalysisXLS procedures

    /// <summary>
    /// Get checkout status about an object
    /// </summary>
    /// <param name="objectId">id of objec to return status of</param>
    /// <param name="userId">user for user dependent permissions</param>
    DataTable CheckoutStatus(string objectId, string userId);

    DataTable CallGetPublicObject(string shortName, string version, string objectId, string userId);

    int CallGetObjectCount(string shortName, string version, string objectId, string userId);

    #endregion

    #region General stored procedures

    DataTable CallSPtoDataTable(string storProcName, string userId, ref SpParameter parameter);

    string CallSPtoString(string storProcName, ref DataTable dataObject, bool createUniqueName, string userId);

    void CallVoidSp(string storProcName, string userId, ref SpParameter parameter);
    void CallVoidSp(string storProcName, ref DataTable dataObject, bool createUniqueName, string userId);

    #endregion

    #region Time-Machine-Specific Stored procedure calls

    int CallSelectHistory(string tableName, DateTime date, string userId);

    void CallDropHistory(string tableName, DateTime date, string userId);

    void CallDropScheduleActivities(string reportingId, string userId);

    void CallDropScheduleActivities(string scheduleId, int limit, string userId);

    void ChildNumberRangeReorganisation(string userId);
    #endregion

    #region Others

    void SetCommandTimeout(int commandTimeout);

    int GetCommandTimeout();

    /// <summary>
    /// Recreates all Interface action stored Procedures and hides/unhides interface for all not already grafted objects.
    /// </summary>
    void DatabaseInterfaceAction(string version, DatabaseInterfaceActionStyle action);

    void CallGetValidTechnicalName(string checkString, Guid objectTypeId, Guid objectId, Guid parentId, bool disableAsciiCheck,
                     out string techName, out String invalidChars, out bool isValidTechName);

    int CallGetNextBookingNumber(Guid applicationBookingStoreId, int year, Guid bookingType, string periods, string scenario);

    void CallSetNextBookingNumber(Guid applicationBookingStoreId, int year, Guid bookingType, string periods, string scenario, int value);

    void InsertAuditEntry(int type, int application, string process, string user, string message);

    string GetDbDateConverter();
    string GetDbDateFormat();
    #endregion Others

  }
}
