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
    /// Provides methods to access the APM repository database.
    /// </summary>
    [Serializable]
    internal class APMCopyData : CopyDataBaseObject
    {
        #region Private Members
        /// <summary>
        /// Not serialized. Only the loaded tables survive serialization.
        /// </summary>
        [NonSerialized]
        private IDWCoreDataObject m_DWCoreDataObject;
        private Dictionary<CopyObjectNames, DataTable> m_ApmData = new Dictionary<CopyObjectNames, DataTable>();
        private string m_APMName = string.Empty;
        private string m_AleaID = string.Empty;
        #endregion

        #region Construction Initialization
        /// <summary>
        /// sAleaID must not be null because its Length is read. An empty value skips loading
        /// altogether.
        /// </summary>
        public APMCopyData(IDWCoreDataObject oDWCoreDataObject,string sAleaID)
        {
            m_DWCoreDataObject = oDWCoreDataObject;

            // Setting AleaID only for Clone Cube Operation
            if (sAleaID.Length > 0)
            {
                m_AleaID = sAleaID;
                LoadData();
            }
        } 
        #endregion

        #region Public and Proteted Function
        /// <summary>
        /// Gets the APM copying data in a dictionary of <see cref="CopyObjectNames"/> 
        /// and <see cref="DataTable"/>
        /// </summary>
        public override Dictionary<CopyObjectNames, DataTable> Data
        {
            get { return m_ApmData; }
        }

        public override IDWCoreDataObject DWCoreDataObject
        {
            get
            {
                return m_DWCoreDataObject; 
            }

        }

        /// <summary>
        /// Gets or Sets the Alea ID on which transaction will be performed
        /// </summary>
        public string AleaID
        {
            get { return m_AleaID; }
            // Setting this does not reload the data. The tables still reflect the ID given to the
            // constructor.
            set { m_AleaID = value;}
        }

        /// <summary>
        /// Gets the alea from APM repository.
        /// </summary>
        public DataTable Alea
        {
            get
            {
                if (m_ApmData.ContainsKey(CopyObjectNames.Alea))
                    return m_ApmData[CopyObjectNames.Alea];

                return null;
            }
        }

        /// <summary>
        /// Gets the Authorization Object from APM Repository
        /// </summary>
        public DataTable AuthorizationObject
        {
            get
            {
                if (m_ApmData.ContainsKey(CopyObjectNames.AuthorizationObject))
                    return m_ApmData[CopyObjectNames.AuthorizationObject];

                return null;
            }
        }

        /// <summary>
        /// Gets the Model Authorization Object from APM repository
        /// </summary>
        public DataTable ModelRoleAuthorizationObject
        {
            get
            {
                if (m_ApmData.ContainsKey(CopyObjectNames.ModelRoleAuthorizationObject))
                    return m_ApmData[CopyObjectNames.ModelRoleAuthorizationObject];

                return null;
            }
        }

        /// <summary>
        /// Gets the Model Object Role from APM repository
        /// </summary>
        public DataTable ProjectOrModelRole
        {
            get
            {
                if (m_ApmData.ContainsKey(CopyObjectNames.ProjectOrModelRole))
                    return m_ApmData[CopyObjectNames.ProjectOrModelRole];

                return null;
            }
        }

        /// <summary>
        /// Gets the Model Role and Permission mapping from APM repository
        /// </summary>
        public DataTable ProjectOrModelRolePermission
        {
            get
            {
                if (m_ApmData.ContainsKey(CopyObjectNames.ProjectOrModelRolePermission))
                    return m_ApmData[CopyObjectNames.ProjectOrModelRolePermission];

                return null;
            }
        }
        
        /// <summary>
        /// Gets the Registered Application from APM repository
        /// </summary>
        public DataTable RegisterredApplication
        {
            get
            {
                if (m_ApmData.ContainsKey(CopyObjectNames.RegisterredApplication))
                    return m_ApmData[CopyObjectNames.RegisterredApplication];

                return null;
            }
        }

        /// <summary>
        /// Gets the Registered Model Object Role and permission mapping from APM Repository
        /// </summary>
        public DataTable RegisterredModelRolePermission
        {
            get
            {
                if (m_ApmData.ContainsKey(CopyObjectNames.RegisterredModelRolePermission))
                    return m_ApmData[CopyObjectNames.RegisterredModelRolePermission];

                return null;
            }
        }
        

        /// <summary>
        /// Gets the Permission data from APM Repository.
        /// </summary>
        public DataTable Permission
        {
            get
            {
                if (m_ApmData.ContainsKey(CopyObjectNames.Permission))
                    return m_ApmData[CopyObjectNames.Permission];

                return null;
            }
        }

        #endregion

        #region Private Function
        /// <summary>
        /// ProjectOrModelRole must be added before ModelRoleAuthorizationObject and
        /// ProjectOrModelRolePermission. Their filter is the role subquery only when that key
        /// already exists in Data, and without it they load unfiltered.
        /// </summary>
        private void LoadData()
        {
            try
            {
                if (m_ApmData.Count > 0)
                    m_ApmData.Clear();

                // Alea, Permission and RegisterredApplication have no ID filter in GetDataTable,
                // so they load every row even though AleaID is passed.
                m_ApmData.Add(CopyObjectNames.Alea, GetDataTable(CopyObjectNames.Alea, AleaID));
                m_ApmData.Add(CopyObjectNames.Permission, GetDataTable(CopyObjectNames.Permission, AleaID));
                m_ApmData.Add(CopyObjectNames.AuthorizationObject, GetDataTable(CopyObjectNames.AuthorizationObject, AleaID));
                // The ID goes through a GUID conversion here. An AleaID that is not a GUID makes
                // the conversion fail and the constructor throw.
                m_ApmData.Add(CopyObjectNames.ProjectOrModelRole, GetDataTable(CopyObjectNames.ProjectOrModelRole, AleaID));
                m_ApmData.Add(CopyObjectNames.ModelRoleAuthorizationObject, GetDataTable(CopyObjectNames.ModelRoleAuthorizationObject, AleaID));
                // Relies on ProjectOrModelRole having been added above.
                m_ApmData.Add(CopyObjectNames.ProjectOrModelRolePermission, GetDataTable(CopyObjectNames.ProjectOrModelRolePermission, AleaID));
                m_ApmData.Add(CopyObjectNames.RegisterredApplication, GetDataTable(CopyObjectNames.RegisterredApplication, AleaID));
                // Filtered through cCMRolePerm and cCombModelRole down to the roles of the
                // combined model whose ID is AleaID.
                m_ApmData.Add(CopyObjectNames.RegisterredModelRolePermission, GetDataTable(CopyObjectNames.RegisterredModelRolePermission, AleaID));
            }
            catch (Exception ex)
            {
                throw ex;
            }
        } 
        #endregion
    }
}
