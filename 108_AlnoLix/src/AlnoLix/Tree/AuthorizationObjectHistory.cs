/*
 * Holds one read-only snapshot of an authorization object: ID, its type key, name, optional
 * description, identity, and the Active and AddedByLogon flags. RefreshMember copies all seven
 * columns from a DataRow into fields. Each getter calls GetMembers first while Loaded is false.
 * There are no setters, so the values change only through another RefreshMember call.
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

    public class AuthorizationObjectHistory : HistoryBase
    {
        #region CLASSMEMBER

        #region Declarations

        System.Guid m_ID;
        System.Guid m_IDAuthorizationObjectType;
        String m_Name;
        String m_Description;
        String m_Identity;
        Boolean m_Active;
        Boolean m_AddedByLogon;

        #endregion Declarations
        #region ctor

        internal AuthorizationObjectHistory(DataObjectBase Parent)
            : base(Parent)
        { }

        internal override void RefreshMember(System.Data.DataRow dr)
        {
            // Guid columns go through DWConvertion.ToGuid and flag columns through
            // DWConvertion.ToBoolean. String columns are cast directly.
            m_ID = DWConvertion.ToGuid(dr["ID"]);
            m_IDAuthorizationObjectType = DWConvertion.ToGuid(dr["IDAuthorizationObjectType"]);
            // Name and Identity are cast without a DBNull check, so a DBNull in either column
            // throws InvalidCastException. Every field after that column then keeps its previous
            // value.
            m_Name = (String)dr["Name"];
            // Description is the only string with a DBNull branch, and it maps DBNull to null.
            if (!(dr["Description"] is System.DBNull))
                m_Description = (String)dr["Description"];
            else
                m_Description = null;
            m_Identity = (String)dr["Identity"];
            m_Active = DWConvertion.ToBoolean(dr["Active"]);
            m_AddedByLogon = DWConvertion.ToBoolean(dr["AddedByLogon"]);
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
        public System.Guid IDAuthorizationObjectType
        {

            get
            {
                if (!Loaded)
                    GetMembers();
                return m_IDAuthorizationObjectType;
            }
        }


        /// <summary>
        /// Description may contain up to 255 chars
        /// </summary>
        public String Name
        {

            get
            {
                if (!Loaded)
                    GetMembers();
                return m_Name;
            }
        }


        /// <summary>
        /// Description may contain up to 255 chars
        /// </summary>
        public String Description
        {

            get
            {
                // The returned value can be null when the stored Description was DBNull.
                if (!Loaded)
                    GetMembers();
                return m_Description;
            }
        }


        /// <summary>
        /// Description may contain up to 255 chars
        /// </summary>
        public String Identity
        {

            get
            {
                if (!Loaded)
                    GetMembers();
                return m_Identity;
            }
        }


        /// <summary>
        /// Description may contain up to 255 chars
        /// </summary>
        public Boolean Active
        {

            // Booleans default to false until a row has been loaded into the fields.
            get
            {
                if (!Loaded)
                    GetMembers();
                return m_Active;
            }
        }


        /// <summary>
        /// Description may contain up to 255 chars
        /// </summary>
        public Boolean AddedByLogon
        {

            get
            {
                if (!Loaded)
                    GetMembers();
                return m_AddedByLogon;
            }
        }


        #endregion Get

        #endregion Properties
        #endregion CLASSMEMBER
    }
}
