using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;
using ZalneZa.Repository.SsoApi;
using AlnoLix.Tools;
using AlnoLix.Tools.Configuration;

namespace AlnoLix.ServerLibrary
{
    /// <summary>
    /// Loads every SSO table in full (all clauses are empty) when it is constructed.
    /// </summary>
    [Serializable]
    internal class SSOCopyData:CopyDataBaseObject
    {
        #region Private Members
        /// <summary>
        /// Excluded from serialization, so after deserialization DWCoreDataObject is null and only
        /// the loaded tables travel.
        /// </summary>
        [NonSerialized]
        private IDWCoreDataObject m_DWCoreDataObject;
        private Dictionary<CopyObjectNames, DataTable> m_SSoData = new Dictionary<CopyObjectNames, DataTable>();
        #endregion

        #region Construction Initialization 
        public SSOCopyData(IDWCoreDataObject oDWCoreDataObject)
        {
            // Must be set before LoadData, because GetDataTable reads the connection through the
            // overridden property.
            m_DWCoreDataObject = oDWCoreDataObject;
            LoadData();
        } 
        #endregion

        #region Public Members
        /// <summary>
        /// Gets the SSO copying data in a dictionary of <see cref="CopyObjectNames"/> 
        /// and <see cref="DataTable"/>
        /// </summary>
        public override Dictionary<CopyObjectNames, DataTable> Data
        {
            // The override makes base methods see this dictionary instead of the base one.
            get { return m_SSoData; }
        }

        public override IDWCoreDataObject DWCoreDataObject
        {
            get { return m_DWCoreDataObject; }
        }

        /// <summary>
        /// Gets the manual user data from sso repository
        /// </summary>
        public DataTable SsoManualUser
        {
            get
            {
                // Returns null rather than throwing when the kind was not loaded, for example when
                // LoadData failed part way.
                if (m_SSoData.ContainsKey(CopyObjectNames.SsoManualUser))
                    return m_SSoData[CopyObjectNames.SsoManualUser];
                
                return null;
            }
        } 

        /// <summary>
        /// Gets the manual group data from sso repository
        /// </summary>
        public DataTable SsoManualGroup
        {
            get
            {
                if (m_SSoData.ContainsKey(CopyObjectNames.SsoManualGroup))
                    return m_SSoData[CopyObjectNames.SsoManualGroup];

                return null;
            }
        }

        /// <summary>
        /// Gets the custom user data from sso repository
        /// </summary>
        public DataTable SsoCustomUser
        {
            get
            {
                if (m_SSoData.ContainsKey(CopyObjectNames.SsoCustomUser))
                    return m_SSoData[CopyObjectNames.SsoCustomUser];

                return null;
            }
        }

        /// <summary>
        /// Gets the custom group data from sso repository
        /// </summary>
        public DataTable SsoCustomGroup
        {
            get
            {
                if (m_SSoData.ContainsKey(CopyObjectNames.SsoCustomGroup))
                    return m_SSoData[CopyObjectNames.SsoCustomGroup];

                return null;
            }
        }

        /// <summary>
        /// Gets the role data from sso repository
        /// </summary>
        public DataTable SsoRole
        {
            get
            {
                if (m_SSoData.ContainsKey(CopyObjectNames.SsoRole))
                    return m_SSoData[CopyObjectNames.SsoRole];

                return null;
            }
        }

        /// <summary>
        /// Gets the permission data from sso repository
        /// </summary>
        public DataTable SsoPermission
        {
            get
            {
                if (m_SSoData.ContainsKey(CopyObjectNames.SsoPermission))
                    return m_SSoData[CopyObjectNames.SsoPermission];

                return null;
            }
        }

        /// <summary>
        /// Gets the role and permission mapping data from sso repository
        /// </summary>
        public DataTable SsoRolePermission
        {
            get
            {
                if (m_SSoData.ContainsKey(CopyObjectNames.SsoRolePermission))
                    return m_SSoData[CopyObjectNames.SsoRolePermission];

                return null;
            }
        }

        /// <summary>
        /// Gets the manual user and role mapping data from sso repository
        /// </summary>
        public DataTable SsoManualUserToRole
        {
            // The four user/group-to-role tables are all read from SsoRoleAuthenticationObj with
            // no filter, so they hold identical rows.
            get
            {
                if (m_SSoData.ContainsKey(CopyObjectNames.SsoManualUserToRole))
                    return m_SSoData[CopyObjectNames.SsoManualUserToRole];

                return null;
            }
        }

        /// <summary>
        /// Gets the custom user and role mapping data from sso repository
        /// </summary>
        public DataTable SsoCustomUserToRole
        {
            get
            {
                if (m_SSoData.ContainsKey(CopyObjectNames.SsoCustomUserToRole))
                    return m_SSoData[CopyObjectNames.SsoCustomUserToRole];

                return null;
            }
        }

        /// <summary>
        /// Gets the manual group and role mapping data from sso repository
        /// </summary>
        public DataTable SsoManualGroupToRole
        {
            get
            {
               if (m_SSoData.ContainsKey(CopyObjectNames.SsoManualGroupToRole))
                    return m_SSoData[CopyObjectNames.SsoManualGroupToRole];

                return null;
            }
        }

        /// <summary>
        /// Gets the custom group and role mapping data from sso repository
        /// </summary>
        public DataTable SsoCustomGroupToRole
        {
            get
            {
                if (m_SSoData.ContainsKey(CopyObjectNames.SsoCustomGroupToRole))
                    return m_SSoData[CopyObjectNames.SsoCustomGroupToRole];

                return null;
            }
        }

        /// <summary>
        /// Gets the manual user and manual group mapping data from sso repository
        /// </summary>
        public DataTable SsoManualUserManualGroup
        {
            get
            {
                if (m_SSoData.ContainsKey(CopyObjectNames.SsoManualUserManualGroup))
                    return m_SSoData[CopyObjectNames.SsoManualUserManualGroup];

                return null;
            }
        }

        /// <summary>
        /// Gets the custom user and manual group mapping data from sso repository
        /// </summary>
        public DataTable SsoCustomUserManualGroup
        {
            get
            {
                if (m_SSoData.ContainsKey(CopyObjectNames.SsoCustomUserManualGroup))
                    return m_SSoData[CopyObjectNames.SsoCustomUserManualGroup];

                return null;
            }
        }

        /// <summary>
        /// Gets the custom group and manual group mapping data from sso repository
        /// </summary>
        public DataTable SsoCustomGroupManualGroup
        {
            get
            {
                if (m_SSoData.ContainsKey(CopyObjectNames.SsoCustomGroupManualGroup))
                    return m_SSoData[CopyObjectNames.SsoCustomGroupManualGroup];

                return null;
            }
        }

        /// <summary>
        /// Gets the property definition set data from sso repository
        /// </summary>
        public DataTable SsoPropertyDefinitionSet
        {
            get
            {
                if (m_SSoData.ContainsKey(CopyObjectNames.SsoPropertyDefinitionSet))
                    return m_SSoData[CopyObjectNames.SsoPropertyDefinitionSet];

                return null;
            }
        }

        /// <summary>
        /// Gets the property definition data from sso repository
        /// </summary>
        public DataTable SsoPropertyDefinition
        {
            get
            {
                if (m_SSoData.ContainsKey(CopyObjectNames.SsoPropertyDefinition))
                    return m_SSoData[CopyObjectNames.SsoPropertyDefinition];

                return null;
            }
        }

        /// <summary>
        /// Gets the property value data from sso repository
        /// </summary>
        public DataTable SsoPropertyValue
        {
            get
            {
                if (m_SSoData.ContainsKey(CopyObjectNames.SsoPropertyValue))
                    return m_SSoData[CopyObjectNames.SsoPropertyValue];

                return null;
            }
        }
        #endregion

        #region Private Function
        /// <summary>
        /// Clears first so a repeated call does not hit duplicate-key errors from Dictionary.Add.
        /// The SSO kinds take no ID, so string.Empty is passed throughout. Any failure propagates
        /// out of the constructor, leaving the tables loaded so far in the dictionary.
        /// </summary>
        private void LoadData()
        {
            try
            {
                if (m_SSoData.Count > 0)
                    m_SSoData.Clear();

                m_SSoData.Add(CopyObjectNames.SsoManualUser, GetDataTable(CopyObjectNames.SsoManualUser, string.Empty));
                m_SSoData.Add(CopyObjectNames.SsoManualGroup, GetDataTable(CopyObjectNames.SsoManualGroup, string.Empty));
                m_SSoData.Add(CopyObjectNames.SsoCustomUser, GetDataTable(CopyObjectNames.SsoCustomUser, string.Empty));
                m_SSoData.Add(CopyObjectNames.SsoCustomGroup, GetDataTable(CopyObjectNames.SsoCustomGroup, string.Empty));
                m_SSoData.Add(CopyObjectNames.SsoRole, GetDataTable(CopyObjectNames.SsoRole, string.Empty));
                m_SSoData.Add(CopyObjectNames.SsoPermission, GetDataTable(CopyObjectNames.SsoPermission, string.Empty));
                m_SSoData.Add(CopyObjectNames.SsoRolePermission, GetDataTable(CopyObjectNames.SsoRolePermission, string.Empty));
                // These four kinds resolve to the same object name in GetDataTable.
                m_SSoData.Add(CopyObjectNames.SsoManualUserToRole, GetDataTable(CopyObjectNames.SsoManualUserToRole, string.Empty));
                m_SSoData.Add(CopyObjectNames.SsoCustomUserToRole, GetDataTable(CopyObjectNames.SsoCustomUserToRole, string.Empty));
                m_SSoData.Add(CopyObjectNames.SsoManualGroupToRole, GetDataTable(CopyObjectNames.SsoManualGroupToRole, string.Empty));
                m_SSoData.Add(CopyObjectNames.SsoCustomGroupToRole, GetDataTable(CopyObjectNames.SsoCustomGroupToRole, string.Empty));
                m_SSoData.Add(CopyObjectNames.SsoManualUserManualGroup, GetDataTable(CopyObjectNames.SsoManualUserManualGroup, string.Empty));
                m_SSoData.Add(CopyObjectNames.SsoCustomUserManualGroup, GetDataTable(CopyObjectNames.SsoCustomUserManualGroup, string.Empty));
                m_SSoData.Add(CopyObjectNames.SsoCustomGroupManualGroup, GetDataTable(CopyObjectNames.SsoCustomGroupManualGroup, string.Empty));
                m_SSoData.Add(CopyObjectNames.SsoPropertyDefinitionSet, GetDataTable(CopyObjectNames.SsoPropertyDefinitionSet, string.Empty));
                m_SSoData.Add(CopyObjectNames.SsoPropertyDefinition, GetDataTable(CopyObjectNames.SsoPropertyDefinition, string.Empty));
                m_SSoData.Add(CopyObjectNames.SsoPropertyValue, GetDataTable(CopyObjectNames.SsoPropertyValue, string.Empty));
            }
            catch (Exception ex)
            {
                throw ex;
            }
        } 
        #endregion
    }
}
