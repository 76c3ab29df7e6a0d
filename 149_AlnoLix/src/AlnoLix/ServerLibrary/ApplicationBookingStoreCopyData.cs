/*
 * Loads, for one booking-store ID, a fixed set of repository tables and keeps them in a dictionary
 * keyed by CopyObjectNames. The constructor runs LoadData when the ID is non-empty. LoadData asks
 * the inherited GetDataTable for each table in a set order. GetDataTable reaches the database and
 * the loaded tables through the overridden DWCoreDataObject and Data properties, so those
 * overrides tie the base-class queries to this instance's connection and dictionary. The typed
 * properties only read from that dictionary and never query on their own.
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
    /// <summary>
    /// Provides methods to access the ApplicationBookingStore repository database.
    /// </summary>
    [Serializable]
    internal class ApplicationBookingStoreCopyData : CopyDataBaseObject
    {


        #region Private Members
        /// <summary>
        /// Not restored by serialization. A deserialized instance has this null, so it can still
        /// hand out its loaded tables but cannot run new queries.
        /// </summary>
        [NonSerialized]
        private IDWCoreDataObject m_DWCoreDataObject;
        /// <summary>
        /// Filled only by LoadData. It stays empty when the constructor got an empty ID.
        /// </summary>
        private Dictionary<CopyObjectNames, DataTable> m_ApplicationBookingStoreData = new Dictionary<CopyObjectNames, DataTable>();
        /// <summary>
        /// Passed as the filter value to every GetDataTable call in LoadData.
        /// </summary>
        private string m_ApplicationBookingStoreID = string.Empty;
        #endregion

        #region Construction Initialization
        /// <summary>
        /// A null sApplicationBookingStoreID throws NullReferenceException at the Length check
        /// below, before anything is loaded.
        /// </summary>
        public ApplicationBookingStoreCopyData(IDWCoreDataObject oDWCoreDataObject, string sApplicationBookingStoreID)
        {
            m_DWCoreDataObject = oDWCoreDataObject;
            m_ApplicationBookingStoreID = sApplicationBookingStoreID;

            // An empty ID skips loading, so Data stays empty and every typed property below
            // returns null.
            if (m_ApplicationBookingStoreID.Length > 0)
                LoadData();
        }

        #endregion
        #region Public and Proteted Function
        /// <summary>
        /// Gets or Sets the ApplicationBookingStore ID on which transaction will be performed
        /// </summary>
        public string ApplicationBookingStoreID
        {
            get { return m_ApplicationBookingStoreID; }
            // Only stores the value. Nothing reloads here, so tables already in the dictionary
            // still match the ID the constructor was given.
            set { m_ApplicationBookingStoreID = value; }
        }
        /// <summary>
        /// Gets the ApplicationBookingStore copying data in a dictionary of <see cref="CopyObjectNames"/> 
        /// and <see cref="DataTable"/>
        /// </summary>
        public override Dictionary<CopyObjectNames, DataTable> Data
        {
            // The base GetRolePermissionWhereClause checks this property, so it sees the tables
            // this class has loaded so far, not the base's own dictionary.
            get { return m_ApplicationBookingStoreData; }
        }

        /// <summary>
        /// The base GetDataTable runs its SelectObjects call through this property, so queries use
        /// the object passed to the constructor.
        /// </summary>
        public override IDWCoreDataObject DWCoreDataObject
        {
            get
            {
                return m_DWCoreDataObject;
            }

        }

        /// <summary>
        /// Gets the ApplicationBookingStore from ApplicationBookingStore repository.
        /// </summary>
        public DataTable ApplicationBookingStore
        {
            get
            {
                // Returns null rather than throwing when nothing was loaded. This pattern repeats
                // in every table property below.
                if (m_ApplicationBookingStoreData.ContainsKey(CopyObjectNames.ApplicationBookingStore))
                    return m_ApplicationBookingStoreData[CopyObjectNames.ApplicationBookingStore];

                return null;
            }
        }
        /// <summary>
        /// Gets the Authorization Object from ApplicationBookingStore Repository
        /// </summary>
        public DataTable AuthorizationObject
        {
            get
            {
                if (m_ApplicationBookingStoreData.ContainsKey(CopyObjectNames.AuthorizationObject))
                    return m_ApplicationBookingStoreData[CopyObjectNames.AuthorizationObject];

                return null;
            }
        }

        /// <summary>
        /// Gets the Model Authorization Object from ApplicationBookingStore repository
        /// </summary>
        public DataTable ModelRoleAuthorizationObject
        {
            get
            {
                if (m_ApplicationBookingStoreData.ContainsKey(CopyObjectNames.ModelRoleAuthorizationObject))
                    return m_ApplicationBookingStoreData[CopyObjectNames.ModelRoleAuthorizationObject];

                return null;
            }
        }

        /// <summary>
        /// Gets the Model Object Role from ApplicationBookingStore repository
        /// </summary>
        public DataTable ProjectOrModelRole
        {
            get
            {
                if (m_ApplicationBookingStoreData.ContainsKey(CopyObjectNames.ProjectOrModelRole))
                    return m_ApplicationBookingStoreData[CopyObjectNames.ProjectOrModelRole];

                return null;
            }
        }

        /// <summary>
        /// Gets the Model Role and Permission mapping from ApplicationBookingStore repository
        /// </summary>
        public DataTable ProjectOrModelRolePermission
        {
            get
            {
                if (m_ApplicationBookingStoreData.ContainsKey(CopyObjectNames.ProjectOrModelRolePermission))
                    return m_ApplicationBookingStoreData[CopyObjectNames.ProjectOrModelRolePermission];

                return null;
            }
        }

        /// <summary>
        /// Gets the Registered Application from ApplicationBookingStore repository
        /// </summary>
        public DataTable RegisterredApplication
        {
            get
            {
                if (m_ApplicationBookingStoreData.ContainsKey(CopyObjectNames.RegisterredApplication))
                    return m_ApplicationBookingStoreData[CopyObjectNames.RegisterredApplication];

                return null;
            }
        }

        /// <summary>
        /// Gets the Registered Model Object Role and permission mapping from ApplicationBookingStore Repository
        /// </summary>
        public DataTable RegisterredModelRolePermission
        {
            get
            {
                if (m_ApplicationBookingStoreData.ContainsKey(CopyObjectNames.RegisterredModelRolePermission))
                    return m_ApplicationBookingStoreData[CopyObjectNames.RegisterredModelRolePermission];

                return null;
            }
        }


        /// <summary>
        /// Gets the Permission data from ApplicationBookingStore Repository.
        /// </summary>
        public DataTable Permission
        {
            get
            {
                if (m_ApplicationBookingStoreData.ContainsKey(CopyObjectNames.Permission))
                    return m_ApplicationBookingStoreData[CopyObjectNames.Permission];

                return null;
            }
        }

        #endregion

        #region Private Function
        private void LoadData()
        {
            try
            {
                // Dictionary.Add throws on a duplicate key, so any existing entries are cleared
                // before the set is added again.
                if (m_ApplicationBookingStoreData.Count > 0)
                    m_ApplicationBookingStoreData.Clear();

                // ApplicationBookingStore is filtered by @@ID, and the other tables use the same
                // ID as shown in GetDataTable. Permission and RegisterredApplication get no filter
                // text.
                m_ApplicationBookingStoreData.Add(CopyObjectNames.ApplicationBookingStore, GetDataTable(CopyObjectNames.ApplicationBookingStore, ApplicationBookingStoreID));
                m_ApplicationBookingStoreData.Add(CopyObjectNames.AuthorizationObject, GetDataTable(CopyObjectNames.AuthorizationObject, ApplicationBookingStoreID));
                m_ApplicationBookingStoreData.Add(CopyObjectNames.Permission, GetDataTable(CopyObjectNames.Permission, ApplicationBookingStoreID));
                // Must stay ahead of the next two lines. GetRolePermissionWhereClause builds the
                // @@IDRole filter only when Data already holds ProjectOrModelRole. Without it,
                // ModelRoleAuthorizationObject and ProjectOrModelRolePermission would get an empty
                // where clause.
                m_ApplicationBookingStoreData.Add(CopyObjectNames.ProjectOrModelRole, GetDataTable(CopyObjectNames.ProjectOrModelRole, ApplicationBookingStoreID));
                m_ApplicationBookingStoreData.Add(CopyObjectNames.ModelRoleAuthorizationObject, GetDataTable(CopyObjectNames.ModelRoleAuthorizationObject, ApplicationBookingStoreID));
                m_ApplicationBookingStoreData.Add(CopyObjectNames.ProjectOrModelRolePermission, GetDataTable(CopyObjectNames.ProjectOrModelRolePermission, ApplicationBookingStoreID));
                m_ApplicationBookingStoreData.Add(CopyObjectNames.RegisterredApplication, GetDataTable(CopyObjectNames.RegisterredApplication, ApplicationBookingStoreID));
                m_ApplicationBookingStoreData.Add(CopyObjectNames.RegisterredModelRolePermission, GetDataTable(CopyObjectNames.RegisterredModelRolePermission, ApplicationBookingStoreID));
            }
            catch (Exception ex)
            {
                // A failing query ends the load here and the exception leaves the constructor.
                // Entries added before the failure stay in the dictionary.
                throw ex;
            }
        }

        #endregion
    }
}
