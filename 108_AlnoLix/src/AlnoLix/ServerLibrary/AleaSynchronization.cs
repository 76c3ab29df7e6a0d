/*
 * Keeps project, Alea, role and single-sign-on user objects in an external object store up to
 * date, all through one DWCoreDataObject. Lookups run in three stages: a project by
 * case-insensitive name, then an Alea by that project's ID plus a case-insensitive name, then the
 * roles tied to the Alea's ID. Each stage runs only when the one before returned a row, and the
 * first row returned is the one used. The add methods find or create the project and the Alea,
 * then create only the role names that are not yet present. Every new object is built from a blank
 * template table, inserted and then checked in. Role permission rows are folded into an integer
 * bit mask.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Text;
using AlnoLix.ServerLibrary;
using ZalneZa.Common.Application;

namespace AlnoLix.ServerLibrary
{
    /// <summary>
    /// Holds no state besides the injected data object, so one instance can serve any number of
    /// projects.
    /// </summary>
    internal class AleaSynchronization
    {
        /// <summary>
        /// Shared by every method; when it is null, all public methods except GetUsername return
        /// their empty default (false, an empty array or Guid.Empty) without querying.
        /// </summary>
        private readonly DWCoreDataObject _serverLib;

        private const string WhereClauseUpper01 = "UPPER({0})=UPPER(N'{1}')";
        /// <summary>
        /// Filter template: an exact match of an ID in {1} on property {0}, and a case-insensitive
        /// name match of {3} on {2}; the ID is always passed uppercased because IDs are written in
        /// uppercase when objects are created here.
        /// </summary>
        private const string WhereClauseUpper0123 = "({0}='{1}')and(UPPER({2})=UPPER(N'{3}'))";

        /// <summary>
        /// Object type names passed to SelectObjects, SelectBlanco, Insert, Checkin, Checkout and
        /// Delete.
        /// </summary>
        private const string ObjectTypeProject = "Project";
        private const string ObjectTypeAlea = "Alea";
        private const string ObjectTypeRole = "ProjectOrModelRole";
        private const string ObjectTypeSsoUser = "SsoManualUser";
        private const string ObjectTypeRolePermission = "ProjectOrModelRolePermission";
        private const string ObjectTypeAuthObject = "AuthorizationObject";


        /// <summary>
        /// Member names serve as bare column names when reading rows and filling template rows, and
        /// are prefixed with PropertyPrefix inside filter strings.
        /// </summary>
        private const string MemberName = "Name";
        private const string MemberId = "ID";
        private const string MemberDescription = "Description";
        private const string MemberUpgradeVersion = "UpgradeVersion";
        private const string MemberPassword = "Password";
        private const string MemberPasswordTime = "PasswordDate";
        private const string MemberForcePassword = "ForcePasswordChange";
        private const string MemberPwdTimeCheck = "PasswordLifetimeCheckDisabled";
        private const string MemberAccountDisabled = "AccountDisabled";
        private const string MemberBadLoginCount = "BadLoginCount";
        private const string MemberIdProject = "IDProject";
        private const string MemberIdDatabase = "IDProjectOrModel";
        private const string MemberIdRole = "IDRole";
        private const string MemberIdPermission = "IDPermission";
        private const string MemberIdentifier = "Identity";

        /// <summary>
        /// Permission IDs kept in uppercase string form, because the switch in
        /// GetAleaRolePermissionsBitwise compares them with uppercased IDs read from rows.
        /// </summary>
        private const string AleaPermAdminister = "B46CA37E-7ECB-4B40-BCA0-C6CEA9501674";
        private const string AleaPermDimChange  = "0EAE68B6-6F5E-4D80-A25F-51595B5E9C5F";
        private const string AleaPermExport     = "064285C7-C9D0-4B0B-B65D-38DDB14CE363";
        private const string AleaPermWrite      = "78180855-C7E4-45E7-B635-495B465C36A4";
        private const string AleaPermRules      = "970F0B54-55F6-4528-B42E-479F6A13E9DB";

        /// <summary>
        /// Distinct powers of two, so they combine with OR; a role holding the Export and Write
        /// permissions yields 8 | 16 = 24, and value 2 is set by no permission.
        /// </summary>
        private const int AleaAdministratorFlag = 1;
        private const int AleaDimChangeFlag     = 4;
        private const int AleaExportFlag        = 8;
        private const int AleaWriteFlag         = 16;
        private const int AleaRulesFlag         = 32;

        /// <summary>
        /// Prepended to member names whenever they appear in a filter string.
        /// </summary>
        private const string PropertyPrefix = "@@";

        /// <summary>
        /// Accepts null; the methods check for it instead of the constructor.
        /// </summary>
        internal AleaSynchronization(DWCoreDataObject serverLib)
        {
            _serverLib = serverLib;
        }

        /// <summary>
        /// Same flow as the overload that takes descriptions, but the project, the Alea and the
        /// roles all get empty descriptions. Returns true whenever the data object is set, even
        /// when the project or Alea name is empty and nothing is created.
        /// </summary>
        public bool AddProjectDatabaseRoles(string projectName, string aleaName, string[] roleNames)
        {
            bool result = false;

            if (_serverLib != null)
            {
                // Yields Guid.Empty when projectName is null or empty, which skips every later
                // step.
                Guid projectId = RetrieveOrCreateServer(projectName, String.Empty);

                if (projectId != Guid.Empty)
                {
                    Guid aleaId = RetrieveOrCreateDatabase(projectId, projectName, aleaName, String.Empty);

                    if (aleaId != Guid.Empty)
                    {
                        // One empty description per role name, so each index in roleNames has a
                        // matching entry.
                        string[] roleDescriptions = new string[roleNames.Length];

                        for (int i = 0; i < roleDescriptions.Length; i++)
                        {
                            roleDescriptions[i] = String.Empty;
                        }

                        // Adds roles only; roles already on the Alea that are missing from
                        // roleNames stay, and the returned count is dropped.
                        AddMissingRoles(aleaId, projectName, aleaName, roleNames, roleDescriptions);
                    }

                }
                result = true;
            }

            return result;
        }

        /// <summary>
        /// roleDescriptions may be shorter than roleNames or contain nulls; AddMissingRoles then
        /// uses an empty description for those indexes.
        /// </summary>
        public bool AddProjectDatabaseRoles(string projectName, string projectDescription, string aleaName, string aleaDescription, string[] roleNames, string[] roleDescriptions)
        {
            bool result = false;

            if (_serverLib != null)
            {
                Guid projectId = RetrieveOrCreateServer(projectName, projectDescription);

                if (projectId != Guid.Empty)
                {
                    Guid aleaId = RetrieveOrCreateDatabase(projectId, projectName, aleaName, aleaDescription);

                    if (aleaId != Guid.Empty)
                    {
                        AddMissingRoles(aleaId, projectName, aleaName, roleNames, roleDescriptions);
                    }
                }

                result = true;
            }

            return result;
        }

        /// <summary>
        /// Returns the names of all projects with no filter, in the order the data object returns
        /// them.
        /// </summary>
        public string[] GetProjectNames()
        {
            string[] result = new string[0];

            if (_serverLib != null)
            {
                ArrayList names = new ArrayList();

                using (DataTable dt = _serverLib.SelectObjects(ObjectTypeProject, String.Empty, String.Empty, false))
                {
                    for (int rowIndex = 0; rowIndex < dt.Rows.Count; rowIndex++)
                    {
                        names.Add(dt.Rows[rowIndex][MemberName]);
                    }
                }

                // Copies the untyped list into a string array.
                result = (string[])names.ToArray(typeof(string));
            }

            return result;
        }

        /// <summary>
        /// Returns the Alea names under the first project that matches projectName
        /// case-insensitively, or an empty array when no project matches.
        /// </summary>
        public string[] GetDatabaseNames(string projectName)
        {
            string[] result = new string[0];

            if (_serverLib != null)
            {
                // Doubling quotes keeps a name that contains an apostrophe from ending the literal
                // early.
                string whereClause = String.Format(WhereClauseUpper01, PropertyPrefix + MemberName, projectName.Replace("'", "''"));

                using (DataTable dt = _serverLib.SelectObjects(ObjectTypeProject, whereClause, String.Empty, false))
                {
                    if (dt.Rows.Count > 0)
                    {
                        ArrayList names = new ArrayList();
                        Guid projectId = DWCore.Tools.DWConvertion.ToGuid(dt.Rows[0][MemberId]);

                        // The project ID is matched exactly, so it is uppercased the same way the
                        // create methods write it.
                        whereClause = String.Format("{0}='{1}'", PropertyPrefix + MemberIdProject, projectId.ToString().ToUpper());

                        using (DataTable dtAleas = _serverLib.SelectObjects(ObjectTypeAlea, whereClause, String.Empty, false))
                        {
                            for (int rowIndex = 0; rowIndex < dtAleas.Rows.Count; rowIndex++)
                            {
                                names.Add(dtAleas.Rows[rowIndex][MemberName]);
                            }

                            result = (string[])names.ToArray(typeof(string));
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the Alea's ID, or Guid.Empty when either the project or the Alea inside it is
        /// not found.
        /// </summary>
        public Guid GetDatabaseId(string projectName, string aleaName)
        {
            Guid result = Guid.Empty;

            if (_serverLib != null)
            {
                string whereClause = String.Format(WhereClauseUpper01, PropertyPrefix + MemberName, projectName.Replace("'", "''"));

                using (DataTable dt = _serverLib.SelectObjects(ObjectTypeProject, whereClause, String.Empty, false))
                {
                    if (dt.Rows.Count > 0)
                    {
                        Guid IdProject = DWCore.Tools.DWConvertion.ToGuid(dt.Rows[0][MemberId]);

                        // With project ID P and Alea name Sales, this produces
                        // (@@IDProject='P')and(UPPER(@@Name)=UPPER(N'Sales')).
                        whereClause = String.Format(WhereClauseUpper0123, PropertyPrefix + MemberIdProject, IdProject.ToString().ToUpper(), PropertyPrefix + MemberName, aleaName.Replace("'", "''"));

                        using (DataTable dtAleas = _serverLib.SelectObjects(ObjectTypeAlea, whereClause, String.Empty, false))
                        {
                            if (dtAleas.Rows.Count > 0)
                            {
                                result = DWCore.Tools.DWConvertion.ToGuid(dtAleas.Rows[0][MemberId]);
                            }
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Resolves project, then Alea, then lists the names of the roles whose IDProjectOrModel
        /// equals the Alea's ID; any stage that finds nothing leaves the empty array.
        /// </summary>
        public string[] GetRoleNames(string projectName, string aleaName)
        {
            string[] result = new string[0];

            if (_serverLib != null)
            {
                string whereClause = String.Format(WhereClauseUpper01, PropertyPrefix + MemberName, projectName.Replace("'", "''"));

                using (DataTable dt = _serverLib.SelectObjects(ObjectTypeProject, whereClause, String.Empty, false))
                {
                    if (dt.Rows.Count > 0)
                    {
                        Guid IdProject = DWCore.Tools.DWConvertion.ToGuid(dt.Rows[0][MemberId]);

                        whereClause = String.Format(WhereClauseUpper0123, PropertyPrefix + MemberIdProject, IdProject.ToString().ToUpper(), PropertyPrefix + MemberName, aleaName.Replace("'", "''"));

                        using (DataTable dtAleas = _serverLib.SelectObjects(ObjectTypeAlea, whereClause, String.Empty, false))
                        {
                            if (dtAleas.Rows.Count > 0)
                            {
                                ArrayList names = new ArrayList();
                                // IdProject is reused here to hold the Alea's ID, which the role
                                // filter below needs.
                                IdProject = DWCore.Tools.DWConvertion.ToGuid(dtAleas.Rows[0][MemberId]);

                                // Roles point to their Alea through IDProjectOrModel, not through
                                // IDProject.
                                whereClause = String.Format("{0}='{1}'", PropertyPrefix + MemberIdDatabase, IdProject.ToString().ToUpper());

                                using (DataTable dtRoles = _serverLib.SelectObjects(ObjectTypeRole, whereClause, String.Empty, false))
                                {

                                    for (int rowIndex = 0; rowIndex < dtRoles.Rows.Count; rowIndex++)
                                    {
                                        names.Add(dtRoles.Rows[rowIndex][MemberName]);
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
        /// Like the two-argument overload, but also returns a permission bit mask per role in
        /// rights, which lines up with the returned names by index.
        /// </summary>
        public string[] GetRoleNames(string projectName, string aleaName, out int[] rights)
        {
            string[] result = new string[0];
            // rights is assigned before any early exit, so callers always get a non-null array.
            rights = new int[0];

            if (_serverLib != null)
            {
                string whereClause = String.Format(WhereClauseUpper01, PropertyPrefix + MemberName, projectName.Replace("'", "''"));

                using (DataTable dt = _serverLib.SelectObjects(ObjectTypeProject, whereClause, String.Empty, false))
                {
                    if (dt.Rows.Count > 0)
                    {
                        Guid projectID = DWCore.Tools.DWConvertion.ToGuid(dt.Rows[0][MemberId]);
                        whereClause = String.Format(WhereClauseUpper0123, PropertyPrefix + MemberIdProject, projectID.ToString().ToUpper(), PropertyPrefix + MemberName, aleaName.Replace("'", "''"));

                        using (DataTable dtAlea = _serverLib.SelectObjects(ObjectTypeAlea, whereClause, String.Empty, false))
                        {
                            if (dtAlea.Rows.Count > 0)
                            {
                                ArrayList names = new ArrayList();
                                ArrayList rit = new ArrayList();

                                projectID = DWCore.Tools.DWConvertion.ToGuid(dtAlea.Rows[0][MemberId]);
                                whereClause = String.Format("{0}='{1}'", PropertyPrefix + MemberIdDatabase, projectID.ToString().ToUpper());

                                using (DataTable dtRole = _serverLib.SelectObjects(ObjectTypeRole, whereClause, String.Empty, false))
                                {

                                    for (int rowIndex = 0; rowIndex < dtRole.Rows.Count; rowIndex++)
                                    {
                                        names.Add(dtRole.Rows[rowIndex][MemberName]);

                                        string roleid = dtRole.Rows[rowIndex][MemberId].ToString().ToUpper();
                                        // Runs one permission query per role, so the number of
                                        // queries grows with the number of roles.
                                        int role = GetAleaRolePermissionsBitwise(roleid);
                                        rit.Add(role);
                                    }

                                    result = (string[])names.ToArray(typeof(string));
                                    rights = (int[])rit.ToArray(typeof(int));
                                }
                            }
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Finds the Alea the same way as GetRoleNames but takes its roles from GetModelRoles,
        /// passing the Alea's uppercased ID, instead of a filtered SelectObjects.
        /// </summary>
        public string[] GetUserRoleNames(string projectName, string aleaName)
        {
            string[] result = new string[0];

            if (_serverLib != null)
            {
                string whereClause = String.Format(WhereClauseUpper01, PropertyPrefix + MemberName, projectName.Replace("'", "''"));

                using (DataTable dt = _serverLib.SelectObjects(ObjectTypeProject, whereClause, String.Empty, false))
                {
                    if (dt.Rows.Count > 0)
                    {
                        Guid projectID = AlnoLix.Tools.DWConvertion.ToGuid(dt.Rows[0][MemberId]);
                        whereClause = String.Format(WhereClauseUpper0123, PropertyPrefix + MemberIdProject, projectID.ToString().ToUpper(), PropertyPrefix + MemberName, aleaName.Replace("'", "''"));

                        using (DataTable dtAlea = _serverLib.SelectObjects(ObjectTypeAlea, whereClause, String.Empty, false))
                        {
                            if (dtAlea.Rows.Count > 0)
                            {

                                // projectID now holds the Alea's ID, not the project's.
                                projectID = DWCore.Tools.DWConvertion.ToGuid(dtAlea.Rows[0][MemberId]);

                                ArrayList names = new ArrayList();

                                using (DataTable dtRole = _serverLib.GetModelRoles(projectID.ToString().ToUpper()))
                                {
                                    for (int rowIndex = 0; rowIndex < dtRole.Rows.Count; rowIndex++)
                                    {
                                        names.Add(dtRole.Rows[rowIndex][MemberName]);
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
        /// Returns role names from GetModelRoles and, at the same index in rights, each role's
        /// permission bit mask read through GetModelRolePermissions.
        /// </summary>
        public string[] GetUserRoles(string projectName, string aleaName, out int[] rights)
        {
            string[] result = new string[0];
            rights = new int[0];

            if (_serverLib != null)
            {
                string whereClause = String.Format(WhereClauseUpper01, PropertyPrefix + MemberName, projectName.Replace("'", "''"));

                using (DataTable dt = _serverLib.SelectObjects(ObjectTypeProject, whereClause, String.Empty, false))
                {
                    if (dt.Rows.Count > 0)
                    {
                        Guid projectID = DWCore.Tools.DWConvertion.ToGuid(dt.Rows[0][MemberId]);
                        whereClause = String.Format(WhereClauseUpper0123, PropertyPrefix + MemberIdProject, projectID.ToString().ToUpper(), PropertyPrefix + MemberName, aleaName.Replace("'", "''"));

                        using (DataTable dtAlea = _serverLib.SelectObjects(ObjectTypeAlea, whereClause, String.Empty, false))
                        {
                            if (dtAlea.Rows.Count > 0)
                            {
                                projectID = DWCore.Tools.DWConvertion.ToGuid(dtAlea.Rows[0][MemberId]);

                                ArrayList names = new ArrayList();
                                ArrayList roleIds = new ArrayList();
                                ArrayList rights2 = new ArrayList();

                                using (DataTable dtRole = _serverLib.GetModelRoles(projectID.ToString().ToUpper()))
                                {
                                    for (int rowIndex = 0; rowIndex < dtRole.Rows.Count; rowIndex++)
                                    {
                                        names.Add(dtRole.Rows[rowIndex][MemberName]);

                                        Guid roleID = DWCore.Tools.DWConvertion.ToGuid(dtRole.Rows[rowIndex][MemberId]);
                                        string roleid = roleID.ToString().ToUpper();
                                        roleIds.Add(roleid);

                                        // The fixed ID argument is passed as given; the returned
                                        // table is decoded by the DataTable overload, which
                                        // handles either column layout.
                                        using (DataTable dtRoleRights = _serverLib.GetModelRolePermissions(roleid, "9B23562E-BE72-4CDF-A97C-D5CD65660D8C", false))
                                        {
                                            rights2.Add(GetAleaRolePermissionsBitwise(dtRoleRights));
                                        }
                                    }
                                }

                                result = (string[])names.ToArray(typeof(string));
                                rights = (int[])rights2.ToArray(typeof(int));
                            }
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Creates and checks in one SsoManualUser object with the account enabled, no forced
        /// password change, lifetime check on and zero bad logins, and returns the ID that Insert
        /// reports.
        /// </summary>
        public Guid AddSsoManualUser(string name, string description, string aleaPassword)
        {
            Guid result = Guid.Empty;

            if (_serverLib != null)
            {

                using (DataTable colData = _serverLib.SelectBlanco(ObjectTypeSsoUser))
                {
                    // The template table supplies the column order, so each value is placed by
                    // looking up its column index.
                    object[] datarow = new object[colData.Columns.Count];

                    // An ID is generated for the row, but the returned value is taken from what
                    // Insert gives back.
                    datarow[colData.Columns.IndexOf(MemberId)] = Guid.NewGuid().ToString().ToUpper();
                    datarow[colData.Columns.IndexOf(MemberName)] = name;
                    datarow[colData.Columns.IndexOf(MemberDescription)] = description;
                    // The stored password is whatever Saddam returns, which is null when
                    // aleaPassword has fewer than 192 characters or its first decoded value fails
                    // the check.
                    string passw = Saddam(aleaPassword);
                    datarow[colData.Columns.IndexOf(MemberPassword)] = passw;
                    // Local time, not UTC.
                    datarow[colData.Columns.IndexOf(MemberPasswordTime)] = DateTime.Now;
                    datarow[colData.Columns.IndexOf(MemberForcePassword)] = false;
                    datarow[colData.Columns.IndexOf(MemberPwdTimeCheck)] = false;
                    datarow[colData.Columns.IndexOf(MemberAccountDisabled)] = false;
                    datarow[colData.Columns.IndexOf(MemberBadLoginCount)] = 0;

                    colData.Rows.Add(datarow);
                    // Every create in this class calls Insert and then Checkin with the ID string
                    // that Insert returned.
                    string idProject = _serverLib.Insert(ObjectTypeSsoUser, colData);
                    _serverLib.Checkin(ObjectTypeSsoUser, idProject, false, string.Empty);
                    // The Guid constructor throws FormatException if Insert returns a string that
                    // is not a GUID.
                    result = new Guid(idProject);
                }
            }

            return result;
        }

        /// <summary>
        /// Scans every authorization object, hashes each Identity with StringHash.Hash11 and
        /// returns the Name of the first one whose hash equals shortName, or null when none does;
        /// each call hashes up to one value per row.
        /// </summary>
        public string GetUsername(string shortName)
        {
            string result = null;

            using (DataTable dt = _serverLib.SelectObjects(ObjectTypeAuthObject, String.Empty, String.Empty, false))
            {
                for (int rowIndex = 0; rowIndex < dt.Rows.Count; rowIndex++)
                {
                    string ident = (string)dt.Rows[rowIndex][MemberIdentifier];
                    string shorty = ZalneZa.Common.StringHash.Hash11(ident);

                    if (shorty == shortName)
                    {
                        result = (string)dt.Rows[rowIndex][MemberName];
                        break;
                    }
                }
            }

            return result;
        }

        // Private 

        private int GetAleaRolePermissionsBitwise(string roleid)
        {
            // An empty roleid returns 0 without a query; otherwise the role's permission rows are
            // selected by exact uppercased role ID and decoded by the DataTable overload.
            int result = 0;

            if (roleid.Length > 0)
            {
                string whereClause = String.Format("{0}='{1}'", PropertyPrefix + MemberIdRole, roleid.ToUpper());

                using (DataTable permDt = _serverLib.SelectObjects(ObjectTypeRolePermission, whereClause, String.Empty, false))
                {
                    result = GetAleaRolePermissionsBitwise(permDt);
                }
            }

            return result;
        }

        /// <summary>
        /// Folds a table of permission rows into a bit mask; a null table or a table with no rows
        /// gives 0.
        /// </summary>
        private int GetAleaRolePermissionsBitwise(DataTable table)
        {
            int result = 0;

            if (table != null)
            {
                // Reads IDPermission when the table has that column and falls back to ID
                // otherwise, so tables with either layout decode the same way.
                string memberId = MemberIdPermission;

                if (!table.Columns.Contains(MemberIdPermission))
                {
                    memberId = MemberId;
                }

                foreach (DataRow row in table.Rows)
                {
                    // Uppercased so it matches the uppercase constants in the switch.
                    string permissionId = row[memberId].ToString().ToUpper();

                    // Unknown IDs add nothing, and repeats do no harm because OR is idempotent:
                    // rows for Administer, Rules and Rules give 1 | 32 = 33.
                    switch (permissionId)
                    {
                        case AleaPermAdminister:
                            result |= AleaAdministratorFlag;
                            break;
                        case AleaPermDimChange:
                            result |= AleaDimChangeFlag;
                            break;
                        case AleaPermExport:
                            result |= AleaExportFlag;
                            break;
                        case AleaPermWrite:
                            result |= AleaWriteFlag;
                            break;
                        case AleaPermRules:
                            result |= AleaRulesFlag;
                            break;
                    }
                }
            }

            return result;
        }

        private Guid RetrieveOrCreateServer(string projectName, string projectDescription)
        {
            // Guid.Empty is returned for a null or empty project name, and nothing is looked up or
            // created.
            Guid result = Guid.Empty;

            if (projectName != null && projectName.Length > 0)
            {
                // The lookup ignores case, so asking for sales finds an existing project named
                // Sales instead of creating a second one.
                string whereClause = String.Format(WhereClauseUpper01, PropertyPrefix + MemberName, projectName.Replace("'", "''"));

                using (DataTable projectDt = _serverLib.SelectObjects(ObjectTypeProject, whereClause, String.Empty, false))
                {
                    if (projectDt.Rows.Count > 0)
                    {
                        // Alea project already exists
                        ApplicationContext.Log.Debug(GetType(), 101, "AleaSynchronization.RetrieveOrCreateServer found project: " + projectName);
                        // When several projects match, the first row is used.
                        result = DWCore.Tools.DWConvertion.ToGuid(projectDt.Rows[0][MemberId]);
                    }
                    else
                    {
                        // Alea project needs to be created in the gateway
                        ApplicationContext.Log.Debug(GetType(), 101, "AleaSynchronization.RetrieveOrCreateServer create project: " + projectName);

                        using (DataTable colData = _serverLib.SelectBlanco(ObjectTypeProject))
                        {
                            object[] datarow = new object[colData.Columns.Count];

                            datarow[colData.Columns.IndexOf(MemberId)] = Guid.NewGuid().ToString().ToUpper();
                            datarow[colData.Columns.IndexOf(MemberName)] = projectName;
                            datarow[colData.Columns.IndexOf(MemberDescription)] = projectDescription;
                            // New projects start with UpgradeVersion 0.
                            datarow[colData.Columns.IndexOf(MemberUpgradeVersion)] = 0;

                            colData.Rows.Add(datarow);
                            String idProject = _serverLib.Insert(ObjectTypeProject, colData);
                            _serverLib.Checkin(ObjectTypeProject, idProject, false, string.Empty);
                            result = new Guid(idProject);
                        }
                    }
                }
            }

            return result;
        }

        private Guid RetrieveOrCreateDatabase(Guid projectId, string projectName, string aleaName, string aleaDescription)
        {
            // Returns Guid.Empty for a null or empty Alea name; otherwise it finds the Alea by
            // name within the given project or creates it there.
            Guid result = Guid.Empty;

            if (aleaName != null && aleaName.Length > 0)
            {
                // The match is scoped to projectId, so the same Alea name under another project is
                // not found.
                string whereClause = String.Format(WhereClauseUpper0123, PropertyPrefix + MemberIdProject, projectId.ToString().ToUpper(), PropertyPrefix + MemberName, aleaName.Replace("'", "''"));

                using (DataTable aleaDt = _serverLib.SelectObjects(ObjectTypeAlea, whereClause, String.Empty, false))
                {
                    if (aleaDt.Rows.Count > 0)
                    {
                        // Alea Database already exists
                        ApplicationContext.Log.Debug(GetType(), 101, "AleaSynchronization.RetrieveOrCreateDatabase found database: " + projectName + " - " + aleaName);
                        result = DWCore.Tools.DWConvertion.ToGuid(aleaDt.Rows[0][MemberId]);
                    }
                    else
                    {
                        ApplicationContext.Log.Debug(GetType(), 101, "AleaSynchronization.RetrieveOrCreateDatabase create database: " + projectName + " - " + aleaName);

                        using (DataTable colData = _serverLib.SelectBlanco(ObjectTypeAlea))
                        {
                            object[] datarow = new object[colData.Columns.Count];

                            datarow[colData.Columns.IndexOf(MemberId)] = Guid.NewGuid().ToString().ToUpper();
                            datarow[colData.Columns.IndexOf(MemberName)] = aleaName;
                            datarow[colData.Columns.IndexOf(MemberDescription)] = aleaDescription;
                            // Links the new Alea to its project by the uppercased project ID, the
                            // form the lookups match exactly.
                            datarow[colData.Columns.IndexOf(MemberIdProject)] = projectId.ToString().ToUpper();

                            colData.Rows.Add(datarow);
                            String idAlea = _serverLib.Insert(ObjectTypeAlea, colData);
                            _serverLib.Checkin(ObjectTypeAlea, idAlea, false, string.Empty);
                            result = new Guid(idAlea);
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Deletes every role of the Alea whose name, ignoring case, is not in roleNames, and
        /// returns how many were deleted; an empty aleaId does nothing and returns 0.
        /// </summary>
        private int RemoveUnnessaryRoles(Guid aleaId, string projectName, string aleaName, IEnumerable<string> roleNames)
        {
            int result = 0;

            if (aleaId != Guid.Empty)
            {
                SortedList clientRolesList = new SortedList();

                foreach (string roleName in roleNames)
                {
                    // SortedList.Add throws ArgumentException when roleNames holds two names that
                    // differ only in case.
                    clientRolesList.Add(roleName.ToUpperInvariant(), null);
                }

                string whereClause = String.Format("{0}='{1}'", PropertyPrefix + MemberIdDatabase, aleaId.ToString().ToUpper());

                using (DataTable dt = _serverLib.SelectObjects(ObjectTypeRole, whereClause, String.Empty, false))
                {
                    for (int rowIndex = 0; rowIndex < dt.Rows.Count; rowIndex++)
                    {
                        string roleName = (string)dt.Rows[rowIndex][MemberName];

                        if (!clientRolesList.ContainsKey(roleName.ToUpperInvariant()))
                        {
                            ApplicationContext.Log.Debug(GetType(), 101, "AleaSynchronization.RemoveUnnessaryRoles remove role: " + projectName + " - " + aleaName + " - " + roleName);

                            Guid roleId = DWCore.Tools.DWConvertion.ToGuid(dt.Rows[rowIndex][MemberId]);
                            string roleIdString = roleId.ToString().ToUpper();

                            // Each role is checked out, deleted and then checked in, in that
                            // order.
                            _serverLib.Checkout(ObjectTypeRole, roleIdString, false, false);
                            _serverLib.Delete(ObjectTypeRole, roleIdString, false);
                            _serverLib.Checkin(ObjectTypeRole, roleIdString, false, string.Empty);

                            ++result;
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Creates each name in roleNames that matches no existing role of the Alea, ignoring case,
        /// and returns the number created; an empty idAlea does nothing and returns 0.
        /// </summary>
        private int AddMissingRoles(Guid idAlea, string projectName, string aleaName, string[] roleNames, string[] roleDescriptions)
        {
            int result = 0;

            if (idAlea != Guid.Empty)
            {
                SortedList roleList = new SortedList();

                string whereClause = String.Format("{0}='{1}'", PropertyPrefix + MemberIdDatabase, idAlea.ToString().ToUpper());

                using (DataTable dt = _serverLib.SelectObjects(ObjectTypeRole, whereClause, String.Empty, false))
                {
                    for (int rowIndex = 0; rowIndex < dt.Rows.Count; rowIndex++)
                    {
                        string roleName = (string)dt.Rows[rowIndex][MemberName];
                        // Existing role names are keyed in uppercase, so two stored roles whose
                        // names differ only in case make Add throw ArgumentException.
                        roleList.Add(roleName.ToUpperInvariant(), null);
                    }

                    for (int i = 0; i < roleNames.Length; i++)
                    {
                        // Names created in this loop are not added to roleList, so Sales and SALES
                        // in one call would both be created.
                        if (!roleList.ContainsKey(roleNames[i].ToUpperInvariant()))
                        {
                            ApplicationContext.Log.Debug(GetType(), 101, "AleaSynchronization.AddMissingRoles create role: " + projectName + " - " + aleaName + " - " + roleNames[i]);

                            string description = String.Empty;

                            // Falls back to an empty description when roleDescriptions is shorter
                            // than roleNames or holds null at this index.
                            if (roleDescriptions.Length > i && roleDescriptions[i] != null)
                            {
                                description = roleDescriptions[i];
                            }

                            using (DataTable colData = _serverLib.SelectBlanco(ObjectTypeRole))
                            {
                                object[] datarow = new object[colData.Columns.Count];

                                datarow[colData.Columns.IndexOf(MemberId)] = Guid.NewGuid().ToString().ToUpper();
                                datarow[colData.Columns.IndexOf(MemberName)] = roleNames[i];
                                datarow[colData.Columns.IndexOf(MemberDescription)] = description;
                                datarow[colData.Columns.IndexOf(MemberIdDatabase)] = idAlea.ToString().ToUpper();

                                colData.Rows.Add(datarow);
                                String idRole = _serverLib.Insert(ObjectTypeRole, colData);
                                _serverLib.Checkin(ObjectTypeRole, idRole, false, string.Empty);
                                ++result;
                            }
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Output index table for Saddam: the nth output character comes from the decoded value at
        /// position _pwpos[n]; all entries lie between 1 and 23, inside the 26 decoded values.
        /// </summary>
        private readonly byte[] _pwpos = { 8, 20, 17, 23, 2, 12, 3, 11, 13, 7, 9, 22, 5, 18, 6, 4, 15, 21, 14, 1 };

        /// <summary>
        /// Turns the first 192 hex digits into 96 characters, reads the first 78 of them as 26
        /// three-digit decimal values, checks the first value and then assembles a lowercase
        /// string. Its length comes from value 19, and its characters are picked through _pwpos.
        /// </summary>
        private String Saddam(string input)
        {
            byte[] saddams = new byte[26];
            StringBuilder Output = new StringBuilder(26 * 3);

            // 96 characters at two hex digits each need at least 192 input characters; shorter
            // input returns null at once.
            if (input.Length < 96 * 2)
            {
                return null;
            }

            short i = 0;
            for (; i < 96; i++)
            {
                // Each pair of hex digits becomes the character with that code; Byte.Parse throws
                // on a pair that is not hex.
                Output.Append((char)Byte.Parse(input.Substring(i * 2, 2), System.Globalization.NumberStyles.HexNumber));
            }

            string srout = Output.ToString();
            for (i = 0; i < 26; i++)
            {
                String one = null;
                // The first two digits of each triple are swapped before parsing, so the text 215
                // is read as 125; Byte.Parse throws if the result is not a number from 0 to 255.
                one = srout[i * 3 + 1].ToString() + srout[i * 3].ToString() + srout[i * 3 + 2].ToString();
                saddams[i] = Byte.Parse((string)one);
            }

            // Any other first value rejects the input with null.
            if (saddams[0] != 41)
            {
                return null;
            }

            // Value 19 gives the number of output characters.
            short Length = saddams[19];
            StringBuilder Output2 = new StringBuilder((int)Length);

            for (i = 0; i < Length; i++)
            {
                Output2.Append((char)saddams[_pwpos[i]]);
            }
            // Lowercased with the invariant culture, so the result does not depend on the current
            // culture.
            return Output2.ToString().ToLowerInvariant();

        }
    }
}
