/*
 * Holds one read-only snapshot of a link between a role and an authorization object. RefreshMember
 * copies the ID, IDRole and IDAuthorizationObject columns of a DataRow into private fields. Each
 * getter calls GetMembers first while Loaded is false. There are no setters, so the values change
 * only through another RefreshMember call.
 */
namespace AlnoLix.Tree
{
    //File generated from ORM schema 'DataWarehouse' version '2010120901'
    using System;
    using System.Data;
    using ZalneZa.Common.Application;
    using AlnoLix.ServerAPI;
    using AlnoLix.ServerAPI.Database;
    using AlnoLix.Tools;

    public class AleaRoleAuthorizationObjectHistory : HistoryBase
    {
        #region CLASSMEMBER

        #region Declarations

        System.Guid m_ID;
        System.Guid m_IDRole;
        System.Guid m_IDAuthorizationObject;

        #endregion Declarations
        #region ctor

        internal AleaRoleAuthorizationObjectHistory(DataObjectBase Parent)
            : base(Parent)
        { }

        internal override void RefreshMember(System.Data.DataRow dr)
        {
            // Each column is looked up by name and converted with DWConvertion.ToGuid. A row
            // lacking one of these columns makes the DataRow indexer throw, and any fields after
            // it are not assigned.
            m_ID = DWConvertion.ToGuid(dr["ID"]);
            m_IDRole = DWConvertion.ToGuid(dr["IDRole"]);
            m_IDAuthorizationObject = DWConvertion.ToGuid(dr["IDAuthorizationObject"]);
        }
        #endregion ctor

        #region Properties

        #region Get

        /// <summary>
        /// Description may contain up to 255 chars
        /// </summary>
        public System.Guid ID
        {

            get
            {
                // While Loaded is false, every read first calls GetMembers. Once it is true, the
                // stored field is returned directly.
                if (!Loaded)
                    GetMembers();
                return m_ID;
            }
        }


        /// <summary>
        /// Description may contain up to 255 chars
        /// </summary>
        public System.Guid IDRole
        {

            get
            {
                if (!Loaded)
                    GetMembers();
                return m_IDRole;
            }
        }


        /// <summary>
        /// Description may contain up to 255 chars
        /// </summary>
        public System.Guid IDAuthorizationObject
        {

            get
            {
                if (!Loaded)
                    GetMembers();
                return m_IDAuthorizationObject;
            }
        }


        #endregion Get

        #endregion Properties
        #endregion CLASSMEMBER
    }
}
