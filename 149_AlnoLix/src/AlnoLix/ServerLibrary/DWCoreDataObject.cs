/*
 * Maps each repository operation onto a generated stored-procedure name or a direct SQL statement,
 * run through the inherited Connections after CheckState has run (with the object type, where one
 * is given). Object reads and writes go through the private Select and Action helpers, which stamp
 * the procedure type onto the SPParameter before the call; most other public members are one-line
 * pass-throughs to Connections. Manual SSO users are looked up by name among the SsoManualUser
 * objects, and their password, disabled flag and bad-login count are written back through
 * UpdateProperty. Each instance keeps its own state: at most one active fast-load object, an SSO
 * provider manager created on first use and released by Dispose, and a CAS client cached for the
 * ticket it was built from.
 */
namespace AlnoLix.ServerLibrary
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using AlnoLix.ServerAPI.Database;
    using AlnoLix.ServerAPI.Provider;
    using AlnoLix.Tools;
    using AlnoLix.Tools.Configuration;
    using AlnoLix.Tools.SSO;
    using ZalneZa.Repository.Sso;

    /// <summary>
    /// Der Datenzugriff eines Repositories: liest und schreibt die Objekte ueber die
    /// Objekt-Prozeduren der Verbindungen von DWCoreDataObjectBase.
    /// </summary>
    public class DWCoreDataObject : DWCoreDataObjectBase, IDWCoreDataObject, ISsoProviderManager
    {
        /// <summary>
        /// Object type under which manual SSO users are stored; every user lookup and every
        /// password, disable or bad-login update uses it as the ObjectType.
        /// </summary>
        private const string SsoManualUser = "SsoManualUser";
        /// <summary>
        /// Only its upper-invariant form is compared, against the end of the stored password; see
        /// CodePassword for how the result changes the hashing call.
        /// </summary>
        private const string PasswordCaseSensitiveSuffix = "?pW:DwC?";

        /// <summary>
        /// The single active fast load of this instance; ActivateFastLoad replaces it and
        /// DeactivateFastLoad disposes it and sets it back to null.
        /// </summary>
        private DWCoreFastLoad m_FastLoad;
        /// <summary>
        /// Created on first access through SsoProviders and disposed in Dispose; never read
        /// directly elsewhere.
        /// </summary>
        private SsoProviderManager m_SsoProviders;
        /// <summary>
        /// Built for the ticket held in m_CASTicket; CasProxyTicket rebuilds it once m_Ticket no
        /// longer matches that value.
        /// </summary>
        private CAS m_CAS;
        private string m_CASTicket;

        public DWCoreDataObject()
        {
        }

        public DWCoreDataObject(string ConnectionString, DatabaseProviderType ProviderType)
            : base(ConnectionString, ProviderType)
        {
        }

        #region helper

        /// <summary>
        /// Shared path of all object reads: CheckState for the type, then the procedure type goes
        /// onto the caller's parameter, then the procedure named by GenerateSPName runs and returns
        /// its rows. The parameter travels by ref, so the connection layer may hand back a changed
        /// object.
        /// </summary>
        private DataTable Select(EnumSelectSPCode code, StoredProcedureType type, string ObjectType, SPParameter parameter)
        {
            CheckState(ObjectType);
            // Must precede the call, since the parameter object alone tells the connection layer
            // which kind of procedure it is running.
            parameter.Type = type;
            return Connections.CallSPtoDataTable(ObjectType, GenerateSPName(code, ObjectType), ref parameter);
        }

        /// <summary>
        /// Same order as Select, but for procedures with no result; unlike Select, the type name is
        /// not passed to the connection call, only the generated procedure name.
        /// </summary>
        private void Action(EnumActionSPCode code, StoredProcedureType type, string ObjectType, SPParameter parameter)
        {
            CheckState(ObjectType);
            parameter.Type = type;
            Connections.CallVoidSP(GenerateSPName(code, ObjectType), ref parameter);
        }

        /// <summary>
        /// With DiffDBVersion 0 the built-in database version is used unchanged; any other
        /// difference, for example 1, is applied through OffsetDbVersion, so version-bound queries
        /// keep matching the schema version the connection reports.
        /// </summary>
        private string Version()
        {
            if (Connections.DiffDBVersion == 0)
                return AlnoLix.Global.DWCoreDefinition.DatabaseVersion.DbVersion;
            return AlnoLix.Global.DWCoreDefinition.DatabaseVersion.OffsetDbVersion(Connections.DiffDBVersion);
        }

        /// <summary>
        /// Returns the first row whose Name equals the given name, ignoring case by ordinal
        /// comparison; a DBNull Name reads as an empty string. Returns null for an empty table or
        /// when nothing matches.
        /// </summary>
        private static DataRow FindByName(DataTable table, string Name)
        {
            foreach (DataRow row in table.Rows)
            {
                if (string.Equals(row["Name"].ToString(), Name, StringComparison.OrdinalIgnoreCase))
                    return row;
            }
            return null;
        }

        private DataRow ManualUser(string UserName)
        {
            // Loads every manual user with lazy properties and filters in memory, so the result is
            // null whenever no user has that name.
            return FindByName(SelectObjects(SsoManualUser, string.Empty, string.Empty, true), UserName);
        }

        /// <summary>
        /// Hashes a clear-text password for a given user row, using the user's Name and Culture
        /// (DBNull Culture becomes an empty string). The third argument is true unless the stored
        /// password ends with the upper-invariant suffix, so the stored value decides how both the
        /// old and the new password are coded.
        /// </summary>
        private static string CodePassword(DataRow user, string Password)
        {
            string stored = user["Password"].ToString();
            string culture = user["Culture"] is DBNull ? string.Empty : user["Culture"].ToString();
            return DWCryptography.CodePassword(user["Name"].ToString(), Password, !stored.EndsWith(PasswordCaseSensitiveSuffix.ToUpperInvariant()), culture);
        }

        /// <summary>
        /// Returns false without writing when the user row is null, or when check is set and the
        /// stored password differs from the coded old password; otherwise stores the coded new
        /// password and returns true. With check false, OldPassword is never read.
        /// </summary>
        private bool SetPassword(DataRow user, string OldPassword, string NewPassword, bool check)
        {
            // The comparison is exact string equality between the stored value and the freshly
            // coded old password.
            if (user == null || (check && user["Password"].ToString() != CodePassword(user, OldPassword)))
                return false;
            UpdateProperty(SsoManualUser, user["ID"].ToString(), "Password", CodePassword(user, NewPassword));
            return true;
        }

        /// <summary>
        /// The ids of the objects of DependentType that refer to the object by one of the child
        /// properties the repository's dependencies (sObjDep) name between the two types.
        /// </summary>
        private string[] GetDependentIDs(string ObjectType, string DependentType, Guid ObjectID)
        {
            // Two steps: first find which properties of DependentType point at ObjectType in the
            // current version, then select the DependentType objects whose value in any of those
            // properties is the given id.
            CheckState();
            List<string> result = new List<string>();
            // Joins the parent type (po) through sObjDep to child properties (cp) of the child
            // type (co), keeping only child types listed for the version that Version() returns;
            // the three arguments fill the {0} to {2} placeholders.
            using (DataTable properties = Connections.Execute("SELECT cp.Name "
                + "FROM sObjType po #NOLOCKHINT#, sObjDep #NOLOCKHINT#, sObjProp cp #NOLOCKHINT#, sObjType co #NOLOCKHINT#, sVersion #NOLOCKHINT#, sVerObjType #NOLOCKHINT# "
                + "WHERE (po.IDObjType = sObjDep.IDObjTypeParent) AND (sObjDep.IDObjPropChild = cp.IDObjProp) AND (cp.IDObjType = co.IDObjType) "
                + "AND (sVersion.IDVersion = sVerObjType.IDVersion) AND (sVerObjType.IDObjType = co.IDObjType) "
                + "AND (sVersion.Name = {0}) AND (po.Name = {1}) AND (co.Name = {2})", Version(), ObjectType, DependentType))
            {
                foreach (DataRow property in properties.Rows)
                {
                    // For a property named P the filter reads @@P='<id in upper case>'; only the
                    // Guid's own text enters the quoted value.
                    using (DataTable objects = SelectObjects(DependentType, "@@" + property[0] + "='" + ObjectID.ToString().ToUpperInvariant() + "'", string.Empty, false))
                    {
                        foreach (DataRow row in objects.Rows)
                        {
                            // An object that refers to the id through two different properties is
                            // found twice, once per property; this check keeps its id in the
                            // result only once, in first-found order.
                            if (!result.Contains(row["ID"].ToString()))
                                result.Add(row["ID"].ToString());
                        }
                    }
                }
            }
            return result.ToArray();
        }

        /// <summary>
        /// Registers the authorization object in the repository, so its permissions can be derived.
        /// </summary>
        internal void RegisterAuthorizationObjectInternal(string AuthorizationObjectID)
        {
            CheckState();
            // The authorization object is passed as its own single member, together with the
            // current Culture() and an empty Guid.
            Connections.RegisterInternalAuthorizationObject(AuthorizationObjectID, new string[] { AuthorizationObjectID }, Culture(), Guid.Empty);
        }

        #endregion helper

        #region Check in / out, delete

        public void Checkin(string ObjectType, string ObjectID, bool Recursive, string Comment)
        {
            // Every check-in, check-out, undo and delete member pairs an EnumActionSPCode with the
            // StoredProcedureType of the same name; the ...All variants send a WhereClause instead
            // of an ObjectID.
            Action(EnumActionSPCode.Checkin, StoredProcedureType.Checkin, ObjectType, new SPParameter { ObjectID = ObjectID, Recursive = Recursive, Comment = Comment });
        }

        public void CheckinAll(string ObjectType, string WhereClause, bool Recursive, string Comment)
        {
            Action(EnumActionSPCode.CheckinAll, StoredProcedureType.CheckinAll, ObjectType, new SPParameter { WhereClause = WhereClause, Recursive = Recursive, Comment = Comment });
        }

        public void Checkout(string ObjectType, string ObjectID, bool Recursive, bool Silent)
        {
            Action(EnumActionSPCode.Checkout, StoredProcedureType.Checkout, ObjectType, new SPParameter { ObjectID = ObjectID, Recursive = Recursive, Silent = Silent });
        }

        public void CheckoutAll(string ObjectType, string WhereClause, bool Recursive, bool Silent)
        {
            Action(EnumActionSPCode.CheckoutAll, StoredProcedureType.CheckoutAll, ObjectType, new SPParameter { WhereClause = WhereClause, Recursive = Recursive, Silent = Silent });
        }

        public void UndoCheckout(string ObjectType, string ObjectID, bool Recursive)
        {
            Action(EnumActionSPCode.UndoCheckout, StoredProcedureType.UndoCheckout, ObjectType, new SPParameter { ObjectID = ObjectID, Recursive = Recursive });
        }

        public void UndoCheckoutAll(string ObjectType, string WhereClause, bool Recursive)
        {
            Action(EnumActionSPCode.UndoCheckoutAll, StoredProcedureType.UndoCheckoutAll, ObjectType, new SPParameter { WhereClause = WhereClause, Recursive = Recursive });
        }

        public DataTable CheckoutStatus(string ObjectID)
        {
            CheckState();
            return Connections.CheckoutStatus(ObjectID);
        }

        public void Delete(string ObjectType, string ObjectID, bool Recursive)
        {
            Action(EnumActionSPCode.Delete, StoredProcedureType.Delete, ObjectType, new SPParameter { ObjectID = ObjectID, Recursive = Recursive });
        }

        public void DeleteAll(string ObjectType, string WhereClause, bool Recursive)
        {
            Action(EnumActionSPCode.DeleteAll, StoredProcedureType.DeleteAll, ObjectType, new SPParameter { WhereClause = WhereClause, Recursive = Recursive });
        }

        public void UnDelete(string ObjectType, string ObjectID, bool Recursive)
        {
            Action(EnumActionSPCode.UnDelete, StoredProcedureType.UnDelete, ObjectType, new SPParameter { ObjectID = ObjectID, Recursive = Recursive });
        }

        public void UnDeleteAll(string ObjectType, string WhereClause, bool Recursive)
        {
            Action(EnumActionSPCode.UnDeleteAll, StoredProcedureType.UnDeleteAll, ObjectType, new SPParameter { WhereClause = WhereClause, Recursive = Recursive });
        }

        #endregion

        #region Insert / update

        public string Insert(string ObjectType, DataTable Properties)
        {
            CheckState(ObjectType);
            // No SPParameter is built here: the Properties table itself is handed by reference to
            // the generated Insert procedure, and the string the procedure yields is returned.
            return Connections.CallSPtoString(GenerateSPName(EnumActionSPCode.Insert, ObjectType), ref Properties);
        }

        public void Update(string ObjectType, string ObjectID, DataTable Properties)
        {
            CheckState(ObjectType);
            // Like Insert, only the Properties table reaches the generated Update procedure.
            Connections.CallVoidSP(GenerateSPName(EnumActionSPCode.Update, ObjectType), ref Properties);
        }

        public void UpdateProperty(string ObjectType, string ObjectID, string PropertyName, string Value)
        {
            // Writes one property as a string; the password, disabled-flag and bad-login updates
            // in this class all go through here.
            Action(EnumActionSPCode.UpdateProperty, StoredProcedureType.UpdateProperty, ObjectType, new SPParameter { ObjectID = ObjectID, PropertyName = PropertyName, Value = Value });
        }

        #endregion

        #region Select

        public DataTable SelectObject(string ObjectType, string ObjectID, bool WithLazyProperties)
        {
            return Select(EnumSelectSPCode.SelectID, StoredProcedureType.SelectID, ObjectType, new SPParameter { ObjectID = ObjectID, LazyLoad = WithLazyProperties });
        }

        public DataTable SelectPublicObject(string ObjectType, string ObjectID)
        {
            CheckState(ObjectType);
            // Passes the ObjectList entry stored for the type, cast to string, rather than the
            // type name, together with Version().
            return Connections.CallGetPublicObject((string)ObjectList[ObjectType], Version(), ObjectID);
        }

        public int GetObjectCount(string ObjectType, string ObjectID)
        {
            CheckState(ObjectType);
            return Connections.CallGetObjectCount((string)ObjectList[ObjectType], Version(), ObjectID);
        }

        public DataTable SelectObjects(string ObjectType, string WhereClause, string OrderDefinition, bool WithLazyProperties)
        {
            return Select(EnumSelectSPCode.SelectWhere, StoredProcedureType.SelectWhere, ObjectType, new SPParameter { WhereClause = WhereClause, OrderDefinition = OrderDefinition, LazyLoad = WithLazyProperties });
        }

        public DataTable SelectCheckedOutObjects(string ObjectType, ECheckoutType coType, bool WithLazyProperties)
        {
            return SelectCheckedOutObjects(ObjectType, coType, string.Empty, WithLazyProperties);
        }

        public DataTable SelectCheckedOutObjects(string ObjectType, ECheckoutType coType, string WhereClause, bool WithLazyProperties)
        {
            // Uses the SelectStatus procedure code with the SelectWhere procedure type; the
            // checkout kind travels as its integer value written as text in Value.
            return Select(EnumSelectSPCode.SelectStatus, StoredProcedureType.SelectWhere, ObjectType, new SPParameter { Value = ((int)coType).ToString(), WhereClause = WhereClause, LazyLoad = WithLazyProperties });
        }

        public DataTable SelectBlanco(string ObjectType)
        {
            return Select(EnumSelectSPCode.SelectBlanco, StoredProcedureType.SelectBlanco, ObjectType, new SPParameter());
        }

        public DataTable SelectExtendedProperties(string ObjectType, string ObjectID)
        {
            return Select(EnumSelectSPCode.SelectExtended, StoredProcedureType.SelectExtended, ObjectType, new SPParameter { ObjectID = ObjectID });
        }

        public DataTable SelectHistoryIDs(string ObjectType, string ObjectID)
        {
            // Shares the SelectHistory procedure code with SelectObjectHistory; only the procedure
            // type differs, and no HistoryID is set.
            return Select(EnumSelectSPCode.SelectHistory, StoredProcedureType.SelectHistoryIDs, ObjectType, new SPParameter { ObjectID = ObjectID });
        }

        public DataTable SelectObjectHistory(string ObjectType, string ObjectID, long Version)
        {
            // The requested history version is passed as HistoryID.
            return Select(EnumSelectSPCode.SelectHistory, StoredProcedureType.SelectHistory, ObjectType, new SPParameter { ObjectID = ObjectID, HistoryID = Version });
        }

        public DataTable SelectExtendedPropertyHistory(string ObjectType, string ObjectID, long Version)
        {
            return Select(EnumSelectSPCode.SelectExtendedHistory, StoredProcedureType.SelectExtendedHistory, ObjectType, new SPParameter { ObjectID = ObjectID, HistoryID = Version });
        }

        public int SelectHistory(string TableName, DateTime Date)
        {
            CheckState();
            return Connections.CallSelectHistory(TableName, Date);
        }

        public void DropHistory(string TableName, DateTime Date)
        {
            CheckState();
            Connections.CallDropHistory(TableName, Date);
        }

        public void DropScheduleActivities(string reportingID)
        {
            CheckState();
            Connections.CallDropScheduleActivities(reportingID);
        }

        public void DropScheduleActivities(string scheduleID, int limit)
        {
            CheckState();
            Connections.CallDropScheduleActivities(scheduleID, limit);
        }

        public bool IsObjectStatic(string ObjectID)
        {
            CheckState();
            // new Guid throws FormatException for text that is not a Guid; the id is compared in
            // upper-case Guid form.
            object result = Connections.ExecuteScalar("select IDObject from sObjStatic #NOLOCKHINT# where (IDObject = {0})", new Guid(ObjectID).ToString().ToUpperInvariant());
            // True only when a row came back with a non-null, non-empty IDObject.
            return result != null && !(result is DBNull) && result.ToString().Length > 0;
        }

        public bool IsObjectInitial(string ObjectID)
        {
            CheckState();
            // Same test as IsObjectStatic, against the sObjInitial table.
            object result = Connections.ExecuteScalar("select IDObject from sObjInitial #NOLOCKHINT# where (IDObject = {0})", new Guid(ObjectID).ToString().ToUpperInvariant());
            return result != null && !(result is DBNull) && result.ToString().Length > 0;
        }

        public string GetNameOfObjectID(string ObjectType, string ObjectID)
        {
            using (DataTable table = SelectObject(ObjectType, ObjectID, false))
            {
                // Returns an empty string when no object has that id.
                return table.Rows.Count > 0 ? table.Rows[0]["Name"].ToString() : string.Empty;
            }
        }

        public string GetObjectIDOfName(string ObjectType, string Name)
        {
            // Loads every object of the type and scans for the first case-insensitive name match;
            // returns an empty string when none matches.
            using (DataTable table = SelectObjects(ObjectType, string.Empty, string.Empty, false))
            {
                DataRow row = FindByName(table, Name);
                return row != null ? row["ID"].ToString() : string.Empty;
            }
        }

        public int GetNumberOfCheckedOutObjects()
        {
            CheckState();
            return Connections.GetNumberOfCheckedOutObjects();
        }

        public int GetNumberOfCheckedOutObjectsOverall()
        {
            CheckState();
            return Connections.GetNumberOfCheckedOutObjectsOverall();
        }

        public bool CallIsCOSAdminSet()
        {
            CheckState();
            return Connections.CallIsCOSAdminSet();
        }

        #endregion

        #region Permissions and settings

        public DataTable GetModelRoles(string ModelID)
        {
            CheckState();
            return Connections.CallModelRolestoDataTable(ModelID);
        }

        public DataTable GetModelRoles(string ModelID, string AuthorizationObjectID)
        {
            CheckState();
            return Connections.CallModelRolestoDataTable(ModelID, AuthorizationObjectID);
        }

        /// <summary>
        /// The active groups (column ID) the repository's users of the authorization object are
        /// assigned to (cAuthObjUser), the authorization object itself left out.
        /// </summary>
        public DataTable GetAuthorizationGroups(string AuthorizationObjectID)
        {
            CheckState();
            // A user belongs to the authorization object when the upper-cased names match the
            // identifier or when the user id equals the object id; the id is upper-cased before it
            // fills {0}.
            return Connections.Execute("select distinct g.IDAuthObj as ID "
                + "from cAuthObj a #NOLOCKHINT#, cUser u #NOLOCKHINT#, cAuthObjUser au #NOLOCKHINT#, cAuthObj g #NOLOCKHINT# "
                + "where (a.IDAuthObj = {0}) and (Upper(u.Name) = Upper(a.Identifier) or u.IDUser = a.IDAuthObj) "
                + "and (au.IDUser = u.IDUser) and (au.IDAuthObj = g.IDAuthObj) and (g.IDAuthObj <> a.IDAuthObj) and (g.Active = 1)",
                AuthorizationObjectID.ToUpperInvariant());
        }

        public DataTable GetModelPermissions(string ModelID, string PermissionTypeID)
        {
            CheckState();
            return Connections.CallModelPermissionstoDataTable(ModelID, PermissionTypeID);
        }

        public DataTable GetModelPermissions(string ModelID, string PermissionTypeID, string AuthorizationObjectID, bool WhatIf)
        {
            CheckState();
            return Connections.CallModelPermissionstoDataTable(ModelID, PermissionTypeID, AuthorizationObjectID, WhatIf);
        }

        public DataTable GetModelRolePermissions(string RoleID, string PermissionTypeID, bool WhatIf)
        {
            CheckState();
            return Connections.CallModelRolePermissionstoDataTable(RoleID, PermissionTypeID, WhatIf);
        }

        public bool HasModelPermission(string ModelID, string PermissionID)
        {
            CheckState();
            return Connections.CallHasModelPermission(ModelID, PermissionID);
        }

        public string GetModelSetting(string ModelID, string SettingID)
        {
            CheckState();
            return Connections.CallGetModelSetting(ModelID, SettingID);
        }

        public DataTable GetReportPermissions(string ReportID, string PermissionTypeID)
        {
            CheckState();
            return Connections.CallReportPermissionstoDataTable(ReportID, PermissionTypeID);
        }

        public DataTable GetReportPermissions(string ReportID, string PermissionTypeID, string AuthorizationObjectID, bool WhatIf)
        {
            CheckState();
            return Connections.CallReportPermissionstoDataTable(ReportID, PermissionTypeID, AuthorizationObjectID, WhatIf);
        }

        public DataTable GetReportRolePermissions(string ReportID, string RoleID, string PermissionTypeID, bool WhatIf)
        {
            CheckState();
            return Connections.CallReportRolePermissionstoDataTable(ReportID, RoleID, PermissionTypeID, WhatIf);
        }

        public DataTable GetPermissions(string PermissionTypeID, string AuthorizationObjectID)
        {
            CheckState();
            return Connections.CallPermissionstoDataTable(PermissionTypeID, AuthorizationObjectID);
        }

        public string GetReportSetting(string ReportID, string SettingID)
        {
            CheckState();
            return Connections.CallGetReportSetting(ReportID, SettingID);
        }

        public bool HasReportPermission(string ReportID, string PermissionID)
        {
            CheckState();
            return Connections.CallHasReportPermission(ReportID, PermissionID);
        }

        public string GetProjectDataSourceSetting(string ModelID, string DataSourceID)
        {
            CheckState();
            return Connections.CallGetProjectDataSourceSetting(ModelID, DataSourceID);
        }

        public string GetProjectVariable(string VariableID)
        {
            CheckState();
            return Connections.CallGetProjectVariable(VariableID);
        }

        public string GetReportVariable(string VariableID)
        {
            CheckState();
            return Connections.CallGetReportVariable(VariableID);
        }

        public string GetStringValue(string sharedStringID, string cultureInfo)
        {
            CheckState();
            return Connections.CallGetStringValue(sharedStringID, cultureInfo);
        }

        #endregion

        #region Fast load, passwords, numbers, blobs

        public IDWCoreFastLoad ActivateFastLoad()
        {
            // Any earlier fast load is disposed first, so a previously returned fast-load object
            // must not be used after this call.
            DeactivateFastLoad();
            m_FastLoad = new DWCoreFastLoad(this);
            return m_FastLoad;
        }

        public void DeactivateFastLoad()
        {
            if (m_FastLoad != null)
            {
                m_FastLoad.Dispose();
                m_FastLoad = null;
            }
        }

        public bool ChangePassword(string OldPassword, string NewPassword)
        {
            // Changes the password of the logged-on user, found by Username(); fails when that
            // user is not a manual user or the old password is wrong.
            return SetPassword(ManualUser(Username()), OldPassword, NewPassword, true);
        }

        public bool ChangePassword(Guid UserID, string NewPassword)
        {
            // Sets the password by user id without checking the old one; returns false when no
            // manual user has that id.
            using (DataTable table = SelectObject(SsoManualUser, UserID.ToString(), true))
            {
                return SetPassword(table.Rows.Count > 0 ? table.Rows[0] : null, null, NewPassword, false);
            }
        }

        public bool ChangePassword(string Ticket, string OldPassword, string NewPassword)
        {
            // The user is taken from the Name in the deserialized ticket, and the old password
            // must match.
            return SetPassword(ManualUser(TicketFormatter.Deserialize(Ticket).Name), OldPassword, NewPassword, true);
        }

        public bool DisableAccount(bool Disable, string Ticket)
        {
            DataRow user = ManualUser(TicketFormatter.Deserialize(Ticket).Name);
            if (user == null)
                return false;
            // The disabled flag is written as "1" or "0"; returns false when the ticket's user is
            // not a manual user.
            UpdateProperty(SsoManualUser, user["ID"].ToString(), SSO.SSOSecurityValidator.MEMBER_ACCOUNTDISABLED, Disable ? "1" : "0");
            return true;
        }

        public bool SetBadLoginCount(string Ticket, bool Reset)
        {
            DataRow user = ManualUser(TicketFormatter.Deserialize(Ticket).Name);
            if (user == null)
                return false;
            // The conditional covers the whole || test: Reset or a DBNull count gives 0, otherwise
            // the stored count plus one. Stored 2 gives 3, but a DBNull count gives 0, not 1.
            int count = Reset || user[SSO.SSOSecurityValidator.MEMBER_BADLOGINCOUNT] is DBNull ? 0 : Convert.ToInt32(user[SSO.SSOSecurityValidator.MEMBER_BADLOGINCOUNT]) + 1;
            UpdateProperty(SsoManualUser, user["ID"].ToString(), SSO.SSOSecurityValidator.MEMBER_BADLOGINCOUNT, count.ToString());
            return true;
        }

        public void GetValidTechnicalName(string checkString, Guid objectTypeID, Guid objectID, Guid parentID, bool noAsciiCheck, out string techName, out string invalidChars, out bool isValidTechName)
        {
            CheckState();
            Connections.CallGetValidTechnicalName(checkString, objectTypeID, objectID, parentID, noAsciiCheck, out techName, out invalidChars, out isValidTechName);
        }

        public int GetNextBookingNumber(Guid ApplicationBookingStoreID, int year, Guid bookingType, string Periods, string Scenario)
        {
            CheckState();
            return Connections.CallGetNextBookingNumber(ApplicationBookingStoreID, year, bookingType, Periods, Scenario);
        }

        public void SetNextBookingNumber(Guid ApplicationBookingStoreID, int year, Guid bookingType, string Periods, string Scenario, int Value)
        {
            CheckState();
            Connections.CallSetNextBookingNumber(ApplicationBookingStoreID, year, bookingType, Periods, Scenario, Value);
        }

        public System.IO.Stream GetBlobStream(string tablename, string fieldname, string idfield, Guid id, BlobAccess access)
        {
            CheckState();
            // The stream works on the initialized LOB object of the connection; the row is picked
            // by comparing idfield with the id's upper-case Guid text.
            IDatabaseLOB lob = Connections.GetInitializedLOBObject();
            // Only the id's Guid form enters the statement.
            string primaryQuery = idfield + " = '" + id.ToString().ToUpperInvariant() + "'";
            if (access == BlobAccess.Read)
                lob.InitRead(tablename, fieldname, primaryQuery);
            else
                lob.InitWrite(tablename, fieldname, primaryQuery);
            // The mode chosen above must match access, since BlobStream gets the same access
            // value.
            return new BlobStream(lob, access);
        }

        /// <summary>
        /// The data object of the SSO database the repository links to; this one when it has no link.
        /// </summary>
        public IDWCoreDataObject SsoDataObject()
        {
            // SSODatabaseType is reached through the IDWCoreAdmin interface of this object; None
            // means the repository has no separate SSO database.
            DatabaseProviderType type = ((IDWCoreAdmin)this).SSODatabaseType();
            if (type == DatabaseProviderType.None)
                return this;
            DWCoreDataObject sso = new DWCoreDataObject(((IDWCoreAdmin)this).SSOConnectionString(), type);
            ((IDWCoreSSO)sso).LoginSso(string.Empty, string.Empty, false);
            return sso;
        }

        public string[] GetDependentReportIDs(Guid reportID)
        {
            // These four members only fix the parent and dependent type names passed to
            // GetDependentIDs.
            return GetDependentIDs("ReportingReport", "ReportingReport", reportID);
        }

        public string[] GetDependentBookIDs(Guid reportID)
        {
            return GetDependentIDs("ReportingReport", "ReportingBook", reportID);
        }

        public string[] GetDependentScheduleIDsForReport(Guid reportID)
        {
            return GetDependentIDs("ReportingReport", "ReportingSchedule", reportID);
        }

        public string[] GetDependentScheduleIDsForBook(Guid bookID)
        {
            return GetDependentIDs("ReportingBook", "ReportingSchedule", bookID);
        }

        /// <summary>
        /// A proxy ticket for the service from the CAS session of the logged-on ticket: its SSO
        /// provider's settings and the provider ticket the CAS logon left in it.
        /// </summary>
        public string CasProxyTicket(string service)
        {
            CheckState();
            // The client is rebuilt on first use and whenever the logged-on ticket has changed
            // since the last build, so one instance does not reuse a CAS session across tickets.
            if (m_CAS == null || m_CASTicket != m_Ticket)
            {
                AuthenticationTicket ticket = TicketFormatter.Deserialize(m_Ticket);
                // The provider of the ticket's SsoProviderType is loaded from this repository's
                // providers so its configuration can seed the client along with the provider
                // ticket.
                SsoProvider provider = new SsoProvider(SsoProviders, ticket.SsoProviderType);
                provider.Load();
                m_CAS = new CAS(provider.Configuration, ticket.SsoProviderTicket);
                m_CASTicket = m_Ticket;
            }
            return m_CAS.GetProxyTicket(service);
        }

        #endregion

        #region ISsoProviderManager: the SSO plug-ins registered in this repository

        private SsoProviderManager SsoProviders
        {
            // Created on first access and reused afterwards; after Dispose the next access creates
            // a fresh manager.
            get { return m_SsoProviders ?? (m_SsoProviders = new SsoProviderManager(this)); }
        }

        ISsoProviderInformations ISsoProviderManager.Providers
        {
            // The ISsoProviderManager members are implemented explicitly and all forward to the
            // lazily created manager.
            get { return SsoProviders.Providers; }
        }

        IEnumerable<ISsoProviderVersion> ISsoProviderManager.Versions
        {
            get { return SsoProviders.Versions; }
        }

        ISsoProviderInformation ISsoProviderManager.RegisterSsoProvider(Dictionary<ISsoProviderVersion, string> paths)
        {
            return SsoProviders.RegisterSsoProvider(paths);
        }

        ISsoProviderInformation ISsoProviderManager.RegisterSsoProvider(string path, string driverName)
        {
            return SsoProviders.RegisterSsoProvider(path, driverName);
        }

        void ISsoProviderManager.EnsureSsoProviderDbConsistency(ISsoProviderInformation provider)
        {
            SsoProviders.EnsureSsoProviderDbConsistency(provider);
        }

        void ISsoProviderManager.UpdateSsoProvider(ISsoProviderInformation provider, string path)
        {
            SsoProviders.UpdateSsoProvider(provider, path);
        }

        void ISsoProviderManager.UnregisterSsoProvider(ISsoProviderInformation provider)
        {
            SsoProviders.UnregisterSsoProvider(provider);
        }

        void IDisposable.Dispose()
        {
            // Releases only the provider manager and clears the field.
            if (m_SsoProviders != null)
            {
                m_SsoProviders.Dispose();
                m_SsoProviders = null;
            }
        }

        #endregion
    }
}
