/*
 * Holds one read-only snapshot of an application planning role setting: ID, IDRole, IDSetting and
 * a nullable Value. RefreshMember copies these columns from a DataRow. Each getter runs GetMembers
 * first while Loaded is false. There are no setters, so the values change only through another
 * RefreshMember call.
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

    public class ApplicationPlanningRoleSettingHistory : HistoryBase
    {
        #region CLASSMEMBER

        #region Declarations

        System.Guid m_ID;
        System.Guid m_IDRole;
        System.Guid m_IDSetting;
        String m_Value;

        #endregion Declarations
        #region ctor

        internal ApplicationPlanningRoleSettingHistory(DataObjectBase Parent)
            : base(Parent)
        { }

        internal override void RefreshMember(System.Data.DataRow dr)
        {
            // The three keys are converted with DWConvertion.ToGuid and have no DBNull branch.
            m_ID = DWConvertion.ToGuid(dr["ID"]);
            m_IDRole = DWConvertion.ToGuid(dr["IDRole"]);
            m_IDSetting = DWConvertion.ToGuid(dr["IDSetting"]);
            // Value is the only nullable column. DBNull becomes null, because casting DBNull to
            // String would throw InvalidCastException.
            if (!(dr["Value"] is System.DBNull))
                m_Value = (String)dr["Value"];
            else
                m_Value = null;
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
                // While Loaded is false, each read first calls GetMembers. Afterwards, the stored
                // field is returned.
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
        public System.Guid IDSetting
        {

            get
            {
                if (!Loaded)
                    GetMembers();
                return m_IDSetting;
            }
        }


        /// <summary>
        /// Description may contain up to 255 chars
        /// </summary>
        public String Value
        {

            get
            {
                // Value can be null when the stored column held DBNull.
                if (!Loaded)
                    GetMembers();
                return m_Value;
            }
        }


        #endregion Get

        #endregion Properties
        #endregion CLASSMEMBER
    }
}
