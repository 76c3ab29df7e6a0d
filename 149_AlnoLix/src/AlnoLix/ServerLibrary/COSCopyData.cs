/*
 * Loads a fixed set of repository-wide tables, such as authorization objects, repository roles,
 * their permission links, registered applications and permissions. It keys them by CopyObjectNames
 * in a dictionary. No ID is involved. The constructor always loads, and each GetDataTable call
 * gets an empty ID. The typed properties only read back from the dictionary. Data and
 * DWCoreDataObject are overridden so the base-class query code uses this instance's connection and
 * dictionary.
 */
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
    [Serializable]
    internal class COSCopyData : CopyDataBaseObject
    {
        #region Private Members
        /// <summary>
        /// Not restored by serialization. After deserialization the loaded tables remain readable,
        /// but DWCoreDataObject returns null.
        /// </summary>
        [NonSerialized]
        private IDWCoreDataObject m_DWCoreDataObject;
        private Dictionary<CopyObjectNames, DataTable> m_CosData = new Dictionary<CopyObjectNames, DataTable>();
        #endregion

        #region Construction Initialization
        /// <summary>
        /// Unlike the ID-based loaders, this constructor always queries, so building an instance
        /// costs seven SelectObjects calls.
        /// </summary>
        public COSCopyData(IDWCoreDataObject oDWCoreDataObject)
        {
            m_DWCoreDataObject = oDWCoreDataObject;
            LoadData();
        } 
        #endregion

        #region Public Members
        /// <summary>
        /// Gets the COS copying data in a dictionary of <see cref="CopyObjectNames"/> 
        /// and <see cref="DataTable"/>
        /// </summary>
        public override Dictionary<CopyObjectNames, DataTable> Data
        {
            // This dictionary is what the base query helpers see through the virtual Data
            // property.
            get { return m_CosData; }
        }

        public override IDWCoreDataObject DWCoreDataObject
        {
            get  { return m_DWCoreDataObject; }
        }

        /// <summary>
        /// Gets the authorization object from COS data
        /// </summary>
        public DataTable AuthorizationObject
        {
            get
            {
                // Null is returned only if the key is missing, which cannot happen after a
                // successful constructor. This applies to each property below.
                if (m_CosData.ContainsKey(CopyObjectNames.AuthorizationObject))
                    return m_CosData[CopyObjectNames.AuthorizationObject];

                return null;
            }
        }

        /// <summary>
        /// Gets the authorization object and repository role mapping from COS data
        /// </summary>
        public DataTable AuthorizationObjectRepositoryRole
        {
            get
            {
                if (m_CosData.ContainsKey(CopyObjectNames.AuthorizationObjectRepositoryRole))
                    return m_CosData[CopyObjectNames.AuthorizationObjectRepositoryRole];

                return null;
            }
        }

        /// <summary>
        /// Gets the repository role object from COS data
        /// </summary>
        public DataTable RepositoryRole
        {
            get
            {
                if (m_CosData.ContainsKey(CopyObjectNames.RepositoryRole))
                    return m_CosData[CopyObjectNames.RepositoryRole];

                return null;
            }
        }

        /// <summary>
        /// Gets the repository role and repository permission mapping from COS data
        /// </summary>
        public DataTable RepositoryRolePermission
        {
            get
            {
                if (m_CosData.ContainsKey(CopyObjectNames.RepositoryRolePermission))
                    return m_CosData[CopyObjectNames.RepositoryRolePermission];

                return null;
            }
        }

        /// <summary>
        /// Gets the Registerred Application from COS data
        /// </summary>
        public DataTable RegisterredApplication
        {
            get
            {
                if (m_CosData.ContainsKey(CopyObjectNames.RegisterredApplication))
                    return m_CosData[CopyObjectNames.RegisterredApplication];

                return null;
            }
        }

        /// <summary>
        /// Gets the Registerred role and permission mapping from COS data
        /// </summary>
        public DataTable RegisterredRolePermission
        {
            get
            {
                if (m_CosData.ContainsKey(CopyObjectNames.RegisterredRolePermission))
                    return m_CosData[CopyObjectNames.RegisterredRolePermission];

                return null;
            }
        }

        /// <summary>
        /// Gets the permission from COS data
        /// </summary>
        public DataTable Permission
        {
            get
            {
                if (m_CosData.ContainsKey(CopyObjectNames.Permission))
                    return m_CosData[CopyObjectNames.Permission];

                return null;
            }
        }
        #endregion

        #region Private Function
        private void LoadData()
        {
            try
            {
                // Clearing first keeps Dictionary.Add from throwing on keys already present.
                if (m_CosData.Count > 0)
                    m_CosData.Clear();

                // Even with an empty ID this entry is filtered, because GetDataTable always
                // applies "@@Active = 1" to AuthorizationObject.
                m_CosData.Add(CopyObjectNames.AuthorizationObject, GetDataTable(CopyObjectNames.AuthorizationObject, string.Empty));
                // AuthorizationObjectRepositoryRole and the remaining names have no case in
                // GetDataTable, so each is selected with empty where-clause text.
                m_CosData.Add(CopyObjectNames.AuthorizationObjectRepositoryRole, GetDataTable(CopyObjectNames.AuthorizationObjectRepositoryRole, string.Empty));
                m_CosData.Add(CopyObjectNames.RepositoryRole, GetDataTable(CopyObjectNames.RepositoryRole, string.Empty));
                m_CosData.Add(CopyObjectNames.RepositoryRolePermission, GetDataTable(CopyObjectNames.RepositoryRolePermission, string.Empty));
                m_CosData.Add(CopyObjectNames.RegisterredApplication, GetDataTable(CopyObjectNames.RegisterredApplication, string.Empty));
                m_CosData.Add(CopyObjectNames.RegisterredRolePermission, GetDataTable(CopyObjectNames.RegisterredRolePermission, string.Empty));
                m_CosData.Add(CopyObjectNames.Permission, GetDataTable(CopyObjectNames.Permission, string.Empty));
            }
            catch (Exception ex)
            {
                // Any query failure stops the load and propagates out of the constructor.
                throw ex;
            }
        } 
        #endregion
    }
}
