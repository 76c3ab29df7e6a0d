/*
 * Holds the fields of one history row: ID, project or model ID, name, description and child order.
 * RefreshMember copies them from a DataRow and maps database nulls to null values. Each property
 * calls the inherited GetMembers first while Loaded is false, then returns the stored field, so
 * the first read of any property can trigger the load.
 */
using System;
using System.Data;

namespace AlnoLix.Tree
{

	public class ApplicationBookingStoreRoleHistory : HistoryBase
	{
        #region 🝤Private
        private System.Guid m_ID;
        private System.Guid m_IDProjectOrModel;
        private string m_Name;
        private string m_Description;
        /// <summary>
        /// Created up front so that RefreshMember can set or null its value in place; ChildOrder
        /// always hands out this same instance rather than a copy.
        /// </summary>
        private DoubleValue m_ChildOrder = new DoubleValue(DoubleValue.DefaultValue, false);
        #endregion

        #region 🝤Constructors
        internal ApplicationBookingStoreRoleHistory(DataObjectBase Parent)
            : base(Parent)
        { }
        #endregion

        #region 🝤IO_Procedures
        internal override void RefreshMember(DataRow dr)
        {
            this.m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr["ID"]);
            this.m_IDProjectOrModel = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDProjectOrModel"]);
            // Name is cast without a DBNull check, so a null Name column makes the cast throw;
            // Description and ChildOrder below map DBNull to null instead.
            this.m_Name = (string)dr["Name"];
            if (!(dr["Description"] is System.DBNull))
            {
                this.m_Description = (string)dr["Description"];
            }
            else
            {
                this.m_Description = null;
            }
            if (!(dr["ChildOrder"] is System.DBNull))
            {
                this.m_ChildOrder.Value = Convert.ToDouble(dr["ChildOrder"]);
            }
            else
            {
                this.m_ChildOrder.SetNull();
            }
        }
         #endregion

        #region 🝤Properties
        public System.Guid ID
        {
            get
            {
                if (!this.Loaded)
                {
                    GetMembers();
                }
                return this.m_ID;
            }
        }

        public System.Guid IDProjectOrModel
        {
            get
            {
                if (!this.Loaded)
                {
                    GetMembers();
                }
                return this.m_IDProjectOrModel;
            }
        }

        public string Name
        {
            get
            {
                if (!this.Loaded)
                {
                    GetMembers();
                }
                return this.m_Name;
            }
        }

        public string Description
        {
            get
            {
                if (!this.Loaded)
                {
                    GetMembers();
                }
                return this.m_Description;
            }
        }

        public DoubleValue ChildOrder
        {
            get
            {
                if (!this.Loaded)
                {
                    GetMembers();
                }
                return this.m_ChildOrder;
            }
        }
        #endregion

    }
}
