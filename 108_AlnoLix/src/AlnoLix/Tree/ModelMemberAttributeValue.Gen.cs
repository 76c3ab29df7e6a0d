/*
 * Holds one read-only snapshot of a model member attribute value: its ID, the keys of the model
 * attribute, model member and model dimension attribute table, and a nullable Value string.
 * RefreshMember copies these five columns from a DataRow into fields. Each getter calls GetMembers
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

    public class ModelMemberAttributeValueHistory : HistoryBase
    {
        #region CLASSMEMBER

        #region Declarations

        System.Guid m_ID;
        System.Guid m_IDModelAttribute;
        System.Guid m_IDModelMember;
        System.Guid m_IDModelDimensionAttributTable;
        String m_Value;

        #endregion Declarations
        #region ctor

        internal ModelMemberAttributeValueHistory(DataObjectBase Parent)
            : base(Parent)
        { }

        internal override void RefreshMember(System.Data.DataRow dr)
        {
            // The four key columns are converted with DWConvertion.ToGuid, looked up by column
            // name. If a column is absent, the DataRow indexer throws and the remaining fields are
            // not set.
            m_ID = DWConvertion.ToGuid(dr["ID"]);
            m_IDModelAttribute = DWConvertion.ToGuid(dr["IDModelAttribute"]);
            m_IDModelMember = DWConvertion.ToGuid(dr["IDModelMember"]);
            m_IDModelDimensionAttributTable = DWConvertion.ToGuid(dr["IDModelDimensionAttributTable"]);
            // Value is the only column with a DBNull check. DBNull becomes null, because casting
            // DBNull to String would throw InvalidCastException.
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
                // While Loaded is false, each read first calls GetMembers. After that, the stored
                // field is returned without that call.
                if (!Loaded)
                    GetMembers();
                return m_ID;
            }
        }


        /// <summary>
        /// Description may contain up to 255 chars
        /// </summary>
        public System.Guid IDModelAttribute
        {

            get
            {
                if (!Loaded)
                    GetMembers();
                return m_IDModelAttribute;
            }
        }


        /// <summary>
        /// Description may contain up to 255 chars
        /// </summary>
        public System.Guid IDModelMember
        {

            get
            {
                if (!Loaded)
                    GetMembers();
                return m_IDModelMember;
            }
        }


        /// <summary>
        /// Description may contain up to 255 chars
        /// </summary>
        public System.Guid IDModelDimensionAttributTable
        {

            get
            {
                if (!Loaded)
                    GetMembers();
                return m_IDModelDimensionAttributTable;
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
