/*
 * Shared query logic for the copy-data classes. GetDataTable picks a where-clause text from the
 * requested CopyObjectNames value and the ID. It maps the name through
 * GetSsoRoleAuthenticationObjectNameByOperation and calls SelectObjects on the DWCoreDataObject
 * property. Because Data and DWCoreDataObject are virtual, subclasses that override them supply
 * both the connection and the dictionary that GetRolePermissionWhereClause checks.
 */
#region Required Namespaces
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;
using ZalneZa.Repository.SsoApi;
using AlnoLix.Tools;
using AlnoLix.Tools.Configuration;
#endregion

namespace AlnoLix.ServerLibrary
{
    /// <summary>
    /// Base abstract class for holding database object to be copied.
    /// </summary>
    [Serializable]
    internal class CopyDataBaseObject
    {
        #region Private Members
        /// <summary>
        /// Nothing in this class assigns this field, so it stays null unless a subclass overrides
        /// DWCoreDataObject.
        /// </summary>
        private IDWCoreDataObject m_DWCoreDataObject;
        private Dictionary<CopyObjectNames, DataTable> m_Data = new Dictionary<CopyObjectNames, DataTable>();
        #endregion

        #region Construction Initialization
        public CopyDataBaseObject()
        {
        } 
        #endregion

        #region Public and Proteted Members
        /// <summary>
        /// Gets the copying data in a dictionary of <see cref="CopyObjectNames"/> 
        /// and <see cref="DataTable"/>
        /// </summary>
        public virtual Dictionary<CopyObjectNames, DataTable> Data
        {
            get { return m_Data; }
        }

        /// <summary>
        /// Gets the <see cref="IDWCoreDataObject"/> that provides access to underlying SSO repository
        /// database.
        /// </summary>
        public virtual IDWCoreDataObject DWCoreDataObject
        {
            get { return m_DWCoreDataObject; }
        }

        /// <summary>
        /// Gets the <see cref="DataTable"/> by <see cref="CopyObjectNames"/>
        /// </summary>
        /// <param name="eCopyObjectNames">The copying object name enumeration.</param>
        /// <param name="sID">The ID of the object to get</param>
        /// <returns>The copied data. or null if it does not exixted.</returns>
        public DataTable GetDataTable(CopyObjectNames eCopyObjectNames, string sID)
        {
            DataTable dtReturn = null;
            string sWhereClause = string.Empty;
            try
            {
                // Only six names get a filter. ApplicationBookingStore and ProjectOrModelRole
                // compare a column to the ID after DWConvertion.ToGuid and upper-casing.
                // AuthorizationObject ignores the ID and uses "@@Active = 1".
                // RegisterredModelRolePermission uses a nested subquery on the ID. Every other
                // name keeps an empty clause.
                if (eCopyObjectNames == CopyObjectNames.ApplicationBookingStore)
                    sWhereClause = "@@ID = '" + DWConvertion.ToGuid(sID).ToString().ToUpper() + "'";
                else if (eCopyObjectNames == CopyObjectNames.AuthorizationObject)
                    sWhereClause = "@@Active = 1 ";
                else if (eCopyObjectNames == CopyObjectNames.ProjectOrModelRole)
                    sWhereClause = "@@IDProjectOrModel = '" + DWConvertion.ToGuid(sID).ToString().ToUpper() + "'";
                else if (eCopyObjectNames == CopyObjectNames.ProjectOrModelRolePermission)
                    sWhereClause = GetRolePermissionWhereClause(sID);
                else if (eCopyObjectNames == CopyObjectNames.ModelRoleAuthorizationObject)
                    sWhereClause = GetRolePermissionWhereClause(sID);
                else if (eCopyObjectNames == CopyObjectNames.RegisterredModelRolePermission)
                    sWhereClause = "@@IDRolePerm in (select IDCMRolePerm from cCMRolePerm " +
                                  " where IDCombModelRole in (select IDCombModelRole from cCombModelRole " +
                                  " where IDCombModel = '" + DWConvertion.ToGuid(sID).ToString().ToUpper() + "'))";

                // The object name sent is the enum member's name after the remapping below. The
                // four Sso*ToRole names therefore all issue the same call, with
                // SsoRoleAuthenticationObj and no filter.
                dtReturn = DWCoreDataObject.SelectObjects(GetSsoRoleAuthenticationObjectNameByOperation(eCopyObjectNames).ToString(), sWhereClause, string.Empty, true);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return dtReturn;
        }

        /// <summary>
        /// Gets the sso role authentication object name by <see cref="CopyObjectNames"/>
        /// </summary>
        /// <param name="eCopyObjectNames"><see cref="CopyObjectNames"/></param>
        /// <returns><see cref="CopyObjectNames"/></returns>
        public CopyObjectNames GetSsoRoleAuthenticationObjectNameByOperation(CopyObjectNames eCopyObjectNames)
        {
            // Maps the four user/group-to-role names to SsoRoleAuthenticationObj. Every other name
            // is returned unchanged.
            switch (eCopyObjectNames)
            {
                case CopyObjectNames.SsoManualUserToRole:
                case CopyObjectNames.SsoCustomUserToRole:
                case CopyObjectNames.SsoManualGroupToRole:
                case CopyObjectNames.SsoCustomGroupToRole:
                    return CopyObjectNames.SsoRoleAuthenticationObj;

                default:
                    return eCopyObjectNames;
            }
        }
        #endregion

        #region Private Function
        /// <summary>
        /// Used for both ModelRoleAuthorizationObject and ProjectOrModelRolePermission. The result
        /// depends on what Data already holds, so callers must load ProjectOrModelRole first.
        /// </summary>
        private string GetRolePermissionWhereClause(string sID)
        {
            string sReturnValue = string.Empty;
            try
            {
                if (Data.ContainsKey(CopyObjectNames.ProjectOrModelRole))
                {
                    // Unlike other cases, the ID is not converted to a GUID. Single quotes are
                    // doubled and the text upper-cased. For example, o'k gives @@IDRole in (select
                    // IDCombModelRole from cCombModelRole where IDCombModel='O''K').
                    return "@@IDRole in (select IDCombModelRole from cCombModelRole where IDCombModel='" + sID.Replace("'", "''").ToUpper() + "')";
                }
                else
                {
                    if (sReturnValue.Length > 0)
                    {
                        // remove last comma.
                        sReturnValue = sReturnValue.Substring(0, sReturnValue.Length - 1);

                        sReturnValue = "@@IDRole in (" + sReturnValue + ")";
                    }
                }
            }
            catch
            {
                // Any exception, including a null sID reaching Replace, yields an empty clause
                // instead of propagating.
                sReturnValue = string.Empty;
            }

            return sReturnValue;
        } 
        #endregion
    }
}
