/*
 * Creates and reads projects, Alea databases, roles and manual SSO users through the
 * DWCoreDataObject held in m_ServerLib. It builds where-clause strings for SelectObjects, fills
 * blank rows from SelectBlanco, then calls Insert and Checkin. Reads follow one chain: a
 * case-insensitive project name gives the project ID, the project ID plus a case-insensitive Alea
 * name gives the Alea row, and the Alea ID gives its roles. Every level stops with an empty result
 * when nothing is found. Role permissions are folded into an int bit mask by matching fixed
 * permission GUIDs. The only shared state is the m_ServerLib reference, and most public methods
 * return an empty value when it is null.
 */
using System;
using System.Collections;
using System.Data;
using System.Globalization;
using System.Text;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;

namespace AlnoLix.ServerLibrary
{
    /// <summary>
    /// Holds no state besides the data object and the position table used by Saddam, so one
    /// instance can serve repeated calls in any order.
    /// </summary>
    internal class DWCoreAlea
    {
        private const string WhereClauseUpper01 = "UPPER({0})=UPPER(N'{1}')";
        /// <summary>
        /// Combines an exact match on the project ID with a case-insensitive name match, so an Alea
        /// name is looked up only inside one project.
        /// </summary>
        private const string WhereClauseUpper0123 = "({0}='{1}')and(UPPER({2})=UPPER(N'{3}'))";
        /// <summary>
        /// Exact string comparison; callers always pass GUIDs already converted with ToUpper, so
        /// stored IDs must use the same upper-case form to match.
        /// </summary>
        private const string WhereClauseEquals = "{0}='{1}'";

        /// <summary>
        /// Object type names passed to the data object to choose which kind of repository object a
        /// select, insert or checkin works on.
        /// </summary>
        private const string OBJECTTYPE_PROJECT = "Project";
        private const string OBJECTTYPE_ALEA = "Alea";
        private const string OBJECTTYPE_ROLE = "ProjectOrModelRole";
        private const string OBJECTTYPE_SSOUSER = "SsoManualUser";
        private const string OBJECTTYPE_ROLEPERMISSION = "ProjectOrModelRolePermission";
        private const string OBJECTTYPE_AUTHOBJ = "AuthorizationObject";

        /// <summary>
        /// Member names serve two uses: bare, they index DataTable columns, and with
        /// PROPERTY_PREFIX in front they name properties inside where clauses.
        /// </summary>
        private const string MEMBER_NAME = "Name";
        private const string MEMBER_ID = "ID";
        private const string MEMBER_DESCRIPTION = "Description";
        private const string MEMBER_UPGRADEVERSION = "UpgradeVersion";
        private const string MEMBER_PASSWORD = "Password";
        private const string MEMBER_PASSWORDTIME = "PasswordDate";
        private const string MEMBER_FORCEPASSWORD = "ForcePasswordChange";
        private const string MEMBER_PWDTIMECHECK = "PasswordLifetimeCheckDisabled";
        private const string MEMBER_ACCOUNTDISABLED = "AccountDisabled";
        private const string MEMBER_BADLOGINCOUNT = "BadLoginCount";
        private const string MEMBER_IDPROJECT = "IDProject";
        private const string MEMBER_IDDATABASE = "IDProjectOrModel";
        private const string MEMBER_IDROLE = "IDRole";
        private const string MEMBER_IDPERMISSON = "IDPermission";
        private const string MEMBER_IDENTIFIER = "Identity";

        /// <summary>
        /// Permission IDs compared in GetAleaRolePermissionsBitwise against values converted with
        /// ToUpper, so these literals must stay upper-case or they will never match.
        /// </summary>
        private const string ALEAPERM_ADMINISTER = "B46CA37E-7ECB-4B40-BCA0-C6CEA9501674";
        private const string ALEAPERM_DIM_CHANGE = "0EAE68B6-6F5E-4D80-A25F-51595B5E9C5F";
        private const string ALEAPERM_EXPORT = "064285C7-C9D0-4B0B-B65D-38DDB14CE363";
        private const string ALEAPERM_WRITE = "78180855-C7E4-45E7-B635-495B465C36A4";
        private const string ALEAPERM_RULES = "970F0B54-55F6-4528-B42E-479F6A13E9DB";

        /// <summary>
        /// Permission group ID handed to GetModelRolePermissions in GetUserRoles.
        /// </summary>
        private const string PERMISSION_GROUP = "9B23562E-BE72-4CDF-A97C-D5CD65660D8C";

        /// <summary>
        /// Separate bits OR-ed into the rights mask; for example, a role holding the administer and
        /// write permissions yields 1 | 16 = 17.
        /// </summary>
        private const int UR_ADMINISTRATOR = 1;
        private const int UR_DIM_CHANGE = 4;
        private const int UR_EXPORT = 8;
        private const int UR_WRITE = 16;
        private const int UR_RULES = 32;

        /// <summary>
        /// Put in front of a member name whenever it appears inside a where clause.
        /// </summary>
        private const string PROPERTY_PREFIX = "@@";

        /// <summary>
        /// Category passed with every debug message this class writes.
        /// </summary>
        private const AlnoLix.Tools.Log.LogDWCore LogCategory = (AlnoLix.Tools.Log.LogDWCore)101;

        /// <summary>
        /// Every query and write goes through this object; it may be null, in which case most
        /// public methods return an empty result.
        /// </summary>
        private DWCoreDataObject m_ServerLib;
        /// <summary>
        /// Output positions for Saddam: output character i is values[m_nPwpos[i]]. The entries lie
        /// between 1 and 23, inside the 26 decoded values, so values[0] is never copied. With 20
        /// entries, a decoded length above 20 throws IndexOutOfRangeException.
        /// </summary>
        private byte[] m_nPwpos = new byte[] { 8, 20, 17, 23, 2, 12, 3, 11, 13, 7, 9, 22, 5, 18, 6, 4, 15, 21, 14, 1 };

        /// <summary>
        /// Stores the data object as given; passing null is allowed and makes most public methods
        /// return empty results.
        /// </summary>
        internal DWCoreAlea(DWCoreDataObject ServerLib)
        {
            m_ServerLib = ServerLib;
        }

        /// <summary>
        /// Ensures the project and the Alea exist, creating them with empty descriptions, then
        /// creates each role that is not already present. Returns true whenever m_ServerLib is set,
        /// even when an empty name meant nothing was found or created.
        /// </summary>
        public bool AddProjectDatabaseRoles(string ProjectName, string AleaName, string[] RoleNames)
        {
            bool result = false;
            if (m_ServerLib != null)
            {
                Guid projectId = RetrieveOrCreateServer(ProjectName, string.Empty);
                if (projectId != Guid.Empty)
                {
                    Guid databaseId = RetrieveOrCreateDatabase(projectId, ProjectName, AleaName, string.Empty);
                    if (databaseId != Guid.Empty)
                    {
                        // Builds a parallel array of empty descriptions so AddMissingRoles finds
                        // one at each index of RoleNames.
                        string[] descriptions = new string[RoleNames.Length];
                        for (int index = 0; index < descriptions.Length; index++)
                        {
                            descriptions[index] = string.Empty;
                        }
                        AddMissingRoles(databaseId, ProjectName, AleaName, RoleNames, descriptions);
                    }
                }
                // Set once the data object exists, whatever the steps above did.
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Same flow as the other overload, but the descriptions are written only when a project,
        /// Alea or role is created; objects that already exist keep their stored descriptions.
        /// </summary>
        public bool AddProjectDatabaseRoles(string ProjectName, string ProjectDescription, string AleaName, string AleaDescription, string[] RoleNames, string[] RoleDescriptions)
        {
            bool result = false;
            if (m_ServerLib != null)
            {
                Guid projectId = RetrieveOrCreateServer(ProjectName, ProjectDescription);
                if (projectId != Guid.Empty)
                {
                    Guid databaseId = RetrieveOrCreateDatabase(projectId, ProjectName, AleaName, AleaDescription);
                    if (databaseId != Guid.Empty)
                    {
                        AddMissingRoles(databaseId, ProjectName, AleaName, RoleNames, RoleDescriptions);
                    }
                }
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Returns the name of every project in the order the data object delivers them, or an
        /// empty array when m_ServerLib is null.
        /// </summary>
        public string[] GetProjectNames()
        {
            string[] result = new string[0];
            if (m_ServerLib != null)
            {
                ArrayList names = new ArrayList();
                // An empty where clause and an empty order clause select all projects.
                using (DataTable projects = m_ServerLib.SelectObjects(OBJECTTYPE_PROJECT, string.Empty, string.Empty, false))
                {
                    for (int index = 0; index < projects.Rows.Count; index++)
                    {
                        names.Add((string)projects.Rows[index][MEMBER_NAME]);
                    }
                }
                result = (string[])names.ToArray(typeof(string));
            }
            return result;
        }

        /// <summary>
        /// Returns the names of all Alea databases under the project found by a case-insensitive
        /// name match. The array is empty when no project matches.
        /// </summary>
        public string[] GetDatabaseNames(string ProjectName)
        {
            string[] result = new string[0];
            if (m_ServerLib != null)
            {
                // Single quotes are doubled so the name stays inside the quoted literal of the
                // template.
                string where = string.Format(WhereClauseUpper01, PROPERTY_PREFIX + MEMBER_NAME, ProjectName.Replace("'", "''"));
                using (DataTable projects = m_ServerLib.SelectObjects(OBJECTTYPE_PROJECT, where, string.Empty, false))
                {
                    if (projects.Rows.Count > 0)
                    {
                        ArrayList names = new ArrayList();
                        // Only the first row is used when several projects match the name.
                        Guid projectId = DWConvertion.ToGuid(projects.Rows[0][MEMBER_ID]);
                        where = string.Format(WhereClauseEquals, PROPERTY_PREFIX + MEMBER_IDPROJECT, projectId.ToString().ToUpper());
                        using (DataTable databases = m_ServerLib.SelectObjects(OBJECTTYPE_ALEA, where, string.Empty, false))
                        {
                            for (int index = 0; index < databases.Rows.Count; index++)
                            {
                                names.Add((string)databases.Rows[index][MEMBER_NAME]);
                            }
                            result = (string[])names.ToArray(typeof(string));
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Resolves a project name and an Alea name, both compared case-insensitively, to the Alea
        /// ID. Returns Guid.Empty when either level is not found or m_ServerLib is null.
        /// </summary>
        public Guid GetDatabaseID(string ProjectName, string AleaName)
        {
            Guid result = Guid.Empty;
            if (m_ServerLib != null)
            {
                string where = string.Format(WhereClauseUpper01, PROPERTY_PREFIX + MEMBER_NAME, ProjectName.Replace("'", "''"));
                using (DataTable projects = m_ServerLib.SelectObjects(OBJECTTYPE_PROJECT, where, string.Empty, false))
                {
                    if (projects.Rows.Count > 0)
                    {
                        Guid projectId = DWConvertion.ToGuid(projects.Rows[0][MEMBER_ID]);
                        where = string.Format(WhereClauseUpper0123, PROPERTY_PREFIX + MEMBER_IDPROJECT, projectId.ToString().ToUpper(), PROPERTY_PREFIX + MEMBER_NAME, AleaName.Replace("'", "''"));
                        using (DataTable databases = m_ServerLib.SelectObjects(OBJECTTYPE_ALEA, where, string.Empty, false))
                        {
                            if (databases.Rows.Count > 0)
                            {
                                result = DWConvertion.ToGuid(databases.Rows[0][MEMBER_ID]);
                            }
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the role names of one Alea by selecting roles whose IDProjectOrModel equals the
        /// Alea ID. The array is empty when the project or the Alea is missing.
        /// </summary>
        public string[] GetRoleNames(string ProjectName, string AleaName)
        {
            string[] result = new string[0];
            if (m_ServerLib != null)
            {
                string where = string.Format(WhereClauseUpper01, PROPERTY_PREFIX + MEMBER_NAME, ProjectName.Replace("'", "''"));
                using (DataTable projects = m_ServerLib.SelectObjects(OBJECTTYPE_PROJECT, where, string.Empty, false))
                {
                    if (projects.Rows.Count > 0)
                    {
                        Guid id = DWConvertion.ToGuid(projects.Rows[0][MEMBER_ID]);
                        where = string.Format(WhereClauseUpper0123, PROPERTY_PREFIX + MEMBER_IDPROJECT, id.ToString().ToUpper(), PROPERTY_PREFIX + MEMBER_NAME, AleaName.Replace("'", "''"));
                        using (DataTable databases = m_ServerLib.SelectObjects(OBJECTTYPE_ALEA, where, string.Empty, false))
                        {
                            if (databases.Rows.Count > 0)
                            {
                                ArrayList names = new ArrayList();
                                id = DWConvertion.ToGuid(databases.Rows[0][MEMBER_ID]);
                                where = string.Format(WhereClauseEquals, PROPERTY_PREFIX + MEMBER_IDDATABASE, id.ToString().ToUpper());
                                using (DataTable roles = m_ServerLib.SelectObjects(OBJECTTYPE_ROLE, where, string.Empty, false))
                                {
                                    for (int index = 0; index < roles.Rows.Count; index++)
                                    {
                                        names.Add((string)roles.Rows[index][MEMBER_NAME]);
                                    }
                                }
                                result = (string[])names.ToArray(typeof(string));
                            }
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Returns role names together with a parallel Rights array, where Rights[i] is the
        /// permission bit mask for role i. Both arrays are empty when the project or the Alea is
        /// not found.
        /// </summary>
        public string[] GetRoleNames(string ProjectName, string AleaName, out int[] Rights)
        {
            string[] result = new string[0];
            Rights = new int[0];
            if (m_ServerLib != null)
            {
                string where = string.Format(WhereClauseUpper01, PROPERTY_PREFIX + MEMBER_NAME, ProjectName.Replace("'", "''"));
                using (DataTable projects = m_ServerLib.SelectObjects(OBJECTTYPE_PROJECT, where, string.Empty, false))
                {
                    if (projects.Rows.Count > 0)
                    {
                        Guid id = DWConvertion.ToGuid(projects.Rows[0][MEMBER_ID]);
                        where = string.Format(WhereClauseUpper0123, PROPERTY_PREFIX + MEMBER_IDPROJECT, id.ToString().ToUpper(), PROPERTY_PREFIX + MEMBER_NAME, AleaName.Replace("'", "''"));
                        using (DataTable databases = m_ServerLib.SelectObjects(OBJECTTYPE_ALEA, where, string.Empty, false))
                        {
                            if (databases.Rows.Count > 0)
                            {
                                ArrayList names = new ArrayList();
                                ArrayList rights = new ArrayList();
                                id = DWConvertion.ToGuid(databases.Rows[0][MEMBER_ID]);
                                where = string.Format(WhereClauseEquals, PROPERTY_PREFIX + MEMBER_ID, id.ToString().ToUpper());
                                try
                                {
                                    // Fast load stays active from here until the finally block
                                    // below. LoadPartial is given the matching Alea with its role
                                    // and role-permission children before the per-role selects
                                    // run.
                                    IDWCoreFastLoad fastLoad = m_ServerLib.ActivateFastLoad();
                                    IDWCoreFastLoadDirectives[] directives = new IDWCoreFastLoadDirectives[1];
                                    directives[0] = fastLoad.CreateDirectives();
                                    directives[0].ObjectType = OBJECTTYPE_ALEA;
                                    // The Alea itself is matched on @@ID; the role query below
                                    // switches to @@IDProjectOrModel.
                                    directives[0].WhereClause = where;
                                    directives[0].ChildTypes = new IDWCoreFastLoadChild[2];
                                    directives[0].ChildTypes[0] = fastLoad.CreateChild(OBJECTTYPE_ROLE, string.Empty);
                                    directives[0].ChildTypes[1] = fastLoad.CreateChild(OBJECTTYPE_ROLEPERMISSION, string.Empty);
                                    fastLoad.LoadPartial(directives);

                                    where = string.Format(WhereClauseEquals, PROPERTY_PREFIX + MEMBER_IDDATABASE, id.ToString().ToUpper());
                                    using (DataTable roles = m_ServerLib.SelectObjects(OBJECTTYPE_ROLE, where, string.Empty, false))
                                    {
                                        for (int index = 0; index < roles.Rows.Count; index++)
                                        {
                                            names.Add((string)roles.Rows[index][MEMBER_NAME]);
                                            string roleId = roles.Rows[index][MEMBER_ID].ToString().ToUpper();
                                            // The string overload runs one role-permission select
                                            // per role.
                                            rights.Add(GetAleaRolePermissionsBitwise(roleId));
                                        }
                                        result = (string[])names.ToArray(typeof(string));
                                        Rights = (int[])rights.ToArray(typeof(int));
                                    }
                                }
                                finally
                                {
                                    // Placed in finally so fast load is switched off even when
                                    // loading or a select throws.
                                    m_ServerLib.DeactivateFastLoad();
                                }
                            }
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Same lookup chain as GetRoleNames, but the roles come from GetModelRoles for the Alea ID
        /// rather than from a where-clause select.
        /// </summary>
        public string[] GetUserRoleNames(string ProjectName, string AleaName)
        {
            string[] result = new string[0];
            if (m_ServerLib != null)
            {
                string where = string.Format(WhereClauseUpper01, PROPERTY_PREFIX + MEMBER_NAME, ProjectName.Replace("'", "''"));
                using (DataTable projects = m_ServerLib.SelectObjects(OBJECTTYPE_PROJECT, where, string.Empty, false))
                {
                    if (projects.Rows.Count > 0)
                    {
                        Guid id = DWConvertion.ToGuid(projects.Rows[0][MEMBER_ID]);
                        where = string.Format(WhereClauseUpper0123, PROPERTY_PREFIX + MEMBER_IDPROJECT, id.ToString().ToUpper(), PROPERTY_PREFIX + MEMBER_NAME, AleaName.Replace("'", "''"));
                        using (DataTable databases = m_ServerLib.SelectObjects(OBJECTTYPE_ALEA, where, string.Empty, false))
                        {
                            if (databases.Rows.Count > 0)
                            {
                                id = DWConvertion.ToGuid(databases.Rows[0][MEMBER_ID]);
                                ArrayList names = new ArrayList();
                                using (DataTable roles = m_ServerLib.GetModelRoles(id.ToString().ToUpper()))
                                {
                                    for (int index = 0; index < roles.Rows.Count; index++)
                                    {
                                        names.Add((string)roles.Rows[index][MEMBER_NAME]);
                                    }
                                }
                                result = (string[])names.ToArray(typeof(string));
                            }
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Like GetUserRoleNames, but also returns Rights: for each role, GetModelRolePermissions
        /// is queried within PERMISSION_GROUP and the rows are folded into a bit mask.
        /// </summary>
        public string[] GetUserRoles(string ProjectName, string AleaName, out int[] Rights)
        {
            string[] result = new string[0];
            Rights = new int[0];
            if (m_ServerLib != null)
            {
                string where = string.Format(WhereClauseUpper01, PROPERTY_PREFIX + MEMBER_NAME, ProjectName.Replace("'", "''"));
                using (DataTable projects = m_ServerLib.SelectObjects(OBJECTTYPE_PROJECT, where, string.Empty, false))
                {
                    if (projects.Rows.Count > 0)
                    {
                        Guid id = DWConvertion.ToGuid(projects.Rows[0][MEMBER_ID]);
                        where = string.Format(WhereClauseUpper0123, PROPERTY_PREFIX + MEMBER_IDPROJECT, id.ToString().ToUpper(), PROPERTY_PREFIX + MEMBER_NAME, AleaName.Replace("'", "''"));
                        using (DataTable databases = m_ServerLib.SelectObjects(OBJECTTYPE_ALEA, where, string.Empty, false))
                        {
                            if (databases.Rows.Count > 0)
                            {
                                id = DWConvertion.ToGuid(databases.Rows[0][MEMBER_ID]);
                                ArrayList names = new ArrayList();
                                ArrayList roleIds = new ArrayList();
                                ArrayList rights = new ArrayList();
                                using (DataTable roles = m_ServerLib.GetModelRoles(id.ToString().ToUpper()))
                                {
                                    for (int index = 0; index < roles.Rows.Count; index++)
                                    {
                                        names.Add((string)roles.Rows[index][MEMBER_NAME]);
                                        // Normalises the role ID through a Guid into the
                                        // upper-case string form the data object receives
                                        // everywhere else.
                                        string roleId = DWConvertion.ToGuid(roles.Rows[index][MEMBER_ID]).ToString().ToUpper();
                                        roleIds.Add(roleId);
                                        using (DataTable permissions = m_ServerLib.GetModelRolePermissions(roleId, PERMISSION_GROUP, false))
                                        {
                                            rights.Add(GetAleaRolePermissionsBitwise(permissions));
                                        }
                                    }
                                }
                                result = (string[])names.ToArray(typeof(string));
                                Rights = (int[])rights.ToArray(typeof(int));
                            }
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Creates one manual SSO user and returns its new ID. The stored password is the output of
        /// Saddam, which is null when the input is shorter than 192 characters or fails its check
        /// value. The password date is the local time now, all flags are false and the bad-login
        /// count is 0.
        /// </summary>
        public Guid AddSsoManualUser(string Name, string Description, string AleaPassword)
        {
            Guid result = Guid.Empty;
            if (m_ServerLib != null)
            {
                using (DataTable users = m_ServerLib.SelectBlanco(OBJECTTYPE_SSOUSER))
                {
                    // Sized to the full column set, so any column not assigned below stays null; a
                    // missing column makes IndexOf return -1 and the assignment throw.
                    object[] values = new object[users.Columns.Count];
                    values[users.Columns.IndexOf(MEMBER_ID)] = Guid.NewGuid().ToString().ToUpper();
                    values[users.Columns.IndexOf(MEMBER_NAME)] = Name;
                    values[users.Columns.IndexOf(MEMBER_DESCRIPTION)] = Description;
                    string password = Saddam(AleaPassword);
                    values[users.Columns.IndexOf(MEMBER_PASSWORD)] = password;
                    values[users.Columns.IndexOf(MEMBER_PASSWORDTIME)] = DateTime.Now;
                    values[users.Columns.IndexOf(MEMBER_FORCEPASSWORD)] = false;
                    values[users.Columns.IndexOf(MEMBER_PWDTIMECHECK)] = false;
                    values[users.Columns.IndexOf(MEMBER_ACCOUNTDISABLED)] = false;
                    values[users.Columns.IndexOf(MEMBER_BADLOGINCOUNT)] = 0;
                    users.Rows.Add(values);
                    // Insert returns the new object's ID as a string. The object is checked in
                    // right away, and new Guid throws FormatException if the ID is not a GUID.
                    string userId = m_ServerLib.Insert(OBJECTTYPE_SSOUSER, users);
                    m_ServerLib.Checkin(OBJECTTYPE_SSOUSER, userId, false, string.Empty);
                    result = new Guid(userId);
                }
            }
            return result;
        }

        /// <summary>
        /// Scans every authorization object, hashes its Identity with DWCryptography.Hash11 and
        /// compares the result with shortName by exact string equality. Returns the Name of the
        /// first match, or null when none matches.
        /// </summary>
        public string GetUsername(string shortName)
        {
            string result = null;
            using (DataTable objects = m_ServerLib.SelectObjects(OBJECTTYPE_AUTHOBJ, string.Empty, string.Empty, false))
            {
                for (int index = 0; index < objects.Rows.Count; index++)
                {
                    string identity = (string)objects.Rows[index][MEMBER_IDENTIFIER];
                    if (DWCryptography.Hash11(identity) == shortName)
                    {
                        result = (string)objects.Rows[index][MEMBER_NAME];
                        break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Selects the role-permission rows whose IDRole equals the given ID and folds them into a
        /// mask. An empty ID returns 0 without querying.
        /// </summary>
        private int GetAleaRolePermissionsBitwise(string roleid)
        {
            int result = 0;
            if (roleid.Length > 0)
            {
                string where = string.Format(WhereClauseEquals, PROPERTY_PREFIX + MEMBER_IDROLE, roleid.ToUpper());
                using (DataTable permissions = m_ServerLib.SelectObjects(OBJECTTYPE_ROLEPERMISSION, where, string.Empty, false))
                {
                    result = GetAleaRolePermissionsBitwise(permissions);
                }
            }
            return result;
        }

        /// <summary>
        /// Chooses the IDPermission column when present, otherwise ID, so it accepts both
        /// role-permission link rows and tables whose rows are the permissions themselves. Unknown
        /// IDs are ignored and repeats set the same bit again; for example, rows for administer and
        /// export give 1 | 8 = 9. A null table gives 0.
        /// </summary>
        private int GetAleaRolePermissionsBitwise(DataTable table)
        {
            int result = 0;
            if (table != null)
            {
                string column = MEMBER_IDPERMISSON;
                if (!table.Columns.Contains(MEMBER_IDPERMISSON))
                {
                    column = MEMBER_ID;
                }
                foreach (DataRow row in table.Rows)
                {
                    // Upper-cased so GUIDs stored in lower case still match the upper-case
                    // constants.
                    switch (row[column].ToString().ToUpper())
                    {
                        case ALEAPERM_ADMINISTER:
                            result |= UR_ADMINISTRATOR;
                            break;
                        case ALEAPERM_DIM_CHANGE:
                            result |= UR_DIM_CHANGE;
                            break;
                        case ALEAPERM_EXPORT:
                            result |= UR_EXPORT;
                            break;
                        case ALEAPERM_WRITE:
                            result |= UR_WRITE;
                            break;
                        case ALEAPERM_RULES:
                            result |= UR_RULES;
                            break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the ID of the first project matching the name case-insensitively, or inserts and
        /// checks in a new project with UpgradeVersion 0. A null or empty name returns Guid.Empty
        /// without querying.
        /// </summary>
        private Guid RetrieveOrCreateServer(string ProjectName, string ProjectDescription)
        {
            Guid result = Guid.Empty;
            if (ProjectName != null && ProjectName.Length > 0)
            {
                string where = string.Format(WhereClauseUpper01, PROPERTY_PREFIX + MEMBER_NAME, ProjectName.Replace("'", "''"));
                using (DataTable projects = m_ServerLib.SelectObjects(OBJECTTYPE_PROJECT, where, string.Empty, false))
                {
                    if (projects.Rows.Count > 0)
                    {
                        AlnoLix.Tools.Log.LOG.WriteDebug(LogCategory, new string[] { "DWCoreAlea.RetrieveOrCreateServer found project: " + ProjectName });
                        result = DWConvertion.ToGuid(projects.Rows[0][MEMBER_ID]);
                    }
                    else
                    {
                        AlnoLix.Tools.Log.LOG.WriteDebug(LogCategory, new string[] { "DWCoreAlea.RetrieveOrCreateServer create project: " + ProjectName });
                        using (DataTable blank = m_ServerLib.SelectBlanco(OBJECTTYPE_PROJECT))
                        {
                            object[] values = new object[blank.Columns.Count];
                            values[blank.Columns.IndexOf(MEMBER_ID)] = Guid.NewGuid().ToString().ToUpper();
                            values[blank.Columns.IndexOf(MEMBER_NAME)] = ProjectName;
                            values[blank.Columns.IndexOf(MEMBER_DESCRIPTION)] = ProjectDescription;
                            values[blank.Columns.IndexOf(MEMBER_UPGRADEVERSION)] = 0;
                            blank.Rows.Add(values);
                            string projectId = m_ServerLib.Insert(OBJECTTYPE_PROJECT, blank);
                            m_ServerLib.Checkin(OBJECTTYPE_PROJECT, projectId, false, string.Empty);
                            result = new Guid(projectId);
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Looks up the Alea by name only within IDProject; if absent, creates one linked to that
        /// project. A null or empty AleaName returns Guid.Empty. ProjectName is used only in log
        /// text.
        /// </summary>
        private Guid RetrieveOrCreateDatabase(Guid IDProject, string ProjectName, string AleaName, string AleaDescription)
        {
            Guid result = Guid.Empty;
            if (AleaName != null && AleaName.Length > 0)
            {
                string where = string.Format(WhereClauseUpper0123, PROPERTY_PREFIX + MEMBER_IDPROJECT, IDProject.ToString().ToUpper(), PROPERTY_PREFIX + MEMBER_NAME, AleaName.Replace("'", "''"));
                using (DataTable databases = m_ServerLib.SelectObjects(OBJECTTYPE_ALEA, where, string.Empty, false))
                {
                    if (databases.Rows.Count > 0)
                    {
                        AlnoLix.Tools.Log.LOG.WriteDebug(LogCategory, new string[] { "DWCoreAlea.RetrieveOrCreateDatabase found database: " + ProjectName + " - " + AleaName });
                        result = DWConvertion.ToGuid(databases.Rows[0][MEMBER_ID]);
                    }
                    else
                    {
                        AlnoLix.Tools.Log.LOG.WriteDebug(LogCategory, new string[] { "DWCoreAlea.RetrieveOrCreateDatabase create database: " + ProjectName + " - " + AleaName });
                        using (DataTable blank = m_ServerLib.SelectBlanco(OBJECTTYPE_ALEA))
                        {
                            object[] values = new object[blank.Columns.Count];
                            values[blank.Columns.IndexOf(MEMBER_ID)] = Guid.NewGuid().ToString().ToUpper();
                            values[blank.Columns.IndexOf(MEMBER_NAME)] = AleaName;
                            values[blank.Columns.IndexOf(MEMBER_DESCRIPTION)] = AleaDescription;
                            values[blank.Columns.IndexOf(MEMBER_IDPROJECT)] = IDProject.ToString().ToUpper();
                            blank.Rows.Add(values);
                            string databaseId = m_ServerLib.Insert(OBJECTTYPE_ALEA, blank);
                            m_ServerLib.Checkin(OBJECTTYPE_ALEA, databaseId, false, string.Empty);
                            result = new Guid(databaseId);
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Deletes every role of the Alea whose name, compared upper-invariant, is not in
        /// RoleNames; each delete is wrapped in Checkout and Checkin. Returns how many roles were
        /// removed. Two RoleNames differing only in case make SortedList.Add throw
        /// ArgumentException.
        /// </summary>
        private int RemoveUnnessaryRoles(Guid IDAlea, string ProjectName, string AleaName, string[] RoleNames)
        {
            int removed = 0;
            if (IDAlea != Guid.Empty)
            {
                SortedList wanted = new SortedList();
                foreach (string roleName in RoleNames)
                {
                    wanted.Add(roleName.ToUpperInvariant(), null);
                }
                string where = string.Format(WhereClauseEquals, PROPERTY_PREFIX + MEMBER_IDDATABASE, IDAlea.ToString().ToUpper());
                using (DataTable roles = m_ServerLib.SelectObjects(OBJECTTYPE_ROLE, where, string.Empty, false))
                {
                    for (int index = 0; index < roles.Rows.Count; index++)
                    {
                        string roleName = (string)roles.Rows[index][MEMBER_NAME];
                        if (!wanted.ContainsKey(roleName.ToUpperInvariant()))
                        {
                            AlnoLix.Tools.Log.LOG.WriteDebug(LogCategory, new string[] { "DWCoreAlea.RemoveUnnessaryRoles remove role: " + ProjectName + " - " + AleaName + " - " + roleName });
                            string roleId = DWConvertion.ToGuid(roles.Rows[index][MEMBER_ID]).ToString().ToUpper();
                            m_ServerLib.Checkout(OBJECTTYPE_ROLE, roleId, false, false);
                            m_ServerLib.Delete(OBJECTTYPE_ROLE, roleId, false);
                            m_ServerLib.Checkin(OBJECTTYPE_ROLE, roleId, false, string.Empty);
                            removed++;
                        }
                    }
                }
            }
            return removed;
        }

        /// <summary>
        /// Creates each name in RoleNames that has no existing role under the Alea, compared
        /// upper-invariant, and returns the number created. The existing set is not updated after
        /// an insert, so a name repeated in RoleNames is created once per occurrence. Existing
        /// roles whose names differ only in case make SortedList.Add throw.
        /// </summary>
        private int AddMissingRoles(Guid IDAlea, string ProjectName, string AleaName, string[] RoleNames, string[] RoleDescriptions)
        {
            int added = 0;
            if (IDAlea != Guid.Empty)
            {
                SortedList existing = new SortedList();
                string where = string.Format(WhereClauseEquals, PROPERTY_PREFIX + MEMBER_IDDATABASE, IDAlea.ToString().ToUpper());
                using (DataTable roles = m_ServerLib.SelectObjects(OBJECTTYPE_ROLE, where, string.Empty, false))
                {
                    for (int index = 0; index < roles.Rows.Count; index++)
                    {
                        string roleName = (string)roles.Rows[index][MEMBER_NAME];
                        existing.Add(roleName.ToUpperInvariant(), null);
                    }
                    for (int index = 0; index < RoleNames.Length; index++)
                    {
                        if (!existing.ContainsKey(RoleNames[index].ToUpperInvariant()))
                        {
                            AlnoLix.Tools.Log.LOG.WriteDebug(LogCategory, new string[] { "DWCoreAlea.AddMissingRoles create role: " + ProjectName + " - " + AleaName + " - " + RoleNames[index] });
                            string description = string.Empty;
                            // A RoleDescriptions array shorter than RoleNames, or a null entry in
                            // it, gives an empty description instead of an exception.
                            if (RoleDescriptions.Length > index && RoleDescriptions[index] != null)
                            {
                                description = RoleDescriptions[index];
                            }
                            using (DataTable blank = m_ServerLib.SelectBlanco(OBJECTTYPE_ROLE))
                            {
                                object[] values = new object[blank.Columns.Count];
                                values[blank.Columns.IndexOf(MEMBER_ID)] = Guid.NewGuid().ToString().ToUpper();
                                values[blank.Columns.IndexOf(MEMBER_NAME)] = RoleNames[index];
                                values[blank.Columns.IndexOf(MEMBER_DESCRIPTION)] = description;
                                values[blank.Columns.IndexOf(MEMBER_IDDATABASE)] = IDAlea.ToString().ToUpper();
                                blank.Rows.Add(values);
                                string roleId = m_ServerLib.Insert(OBJECTTYPE_ROLE, blank);
                                m_ServerLib.Checkin(OBJECTTYPE_ROLE, roleId, false, string.Empty);
                                added++;
                            }
                        }
                    }
                }
            }
            return added;
        }

        /// <summary>
        /// Returns null for input shorter than 192 characters. Otherwise it reads the first 192
        /// characters as 96 hex pairs and regroups the first 78 resulting characters into 26
        /// three-digit numbers. It returns null unless values[0] is 41, then takes values[19] as
        /// the output length and picks characters through m_nPwpos. The result is lower-cased.
        /// Non-hex pairs throw FormatException, and a three-digit group above 255 throws
        /// OverflowException.
        /// </summary>
        internal string Saddam(string Input)
        {
            if (Input.Length < 192)
            {
                return null;
            }

            // The capacity matches the 78 characters read below, although all 96 are appended.
            StringBuilder decoded = new StringBuilder(78);
            for (int index = 0; index < 96; index++)
            {
                // Each pair is a hex byte turned into a char; the later decimal parse needs these
                // to be digit characters, for example "37" gives '7'.
                decoded.Append((char)byte.Parse(Input.Substring(index * 2, 2), NumberStyles.HexNumber));
            }
            string digits = decoded.ToString();

            byte[] values = new byte[26];
            for (int index = 0; index < 26; index++)
            {
                // Places the middle character first: for group i the order is 3i+1, 3i, 3i+2, so
                // the characters "123" become "213" and the byte value 213.
                string number = string.Format("{0}{1}{2}", digits[index * 3 + 1], digits[index * 3], digits[index * 3 + 2]);
                values[index] = byte.Parse(number);
            }
            // Any other first value rejects the input as a whole.
            if (values[0] != 41)
            {
                return null;
            }

            // A length of 0 yields an empty string.
            int length = values[19];
            StringBuilder result = new StringBuilder(length);
            for (int index = 0; index < length; index++)
            {
                // Output position i copies the decoded value at table position i as a character.
                result.Append((char)values[m_nPwpos[index]]);
            }
            return result.ToString().ToLowerInvariant();
        }
    }
}
