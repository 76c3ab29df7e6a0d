/*
 * Holds one historical snapshot of a replication item parameter: its ID, owning replication item,
 * ordinal and value. RefreshMember copies these from a history DataRow, and every property getter
 * first calls GetMembers when the object is not yet Loaded, so reads trigger loading on demand.
 */
using System.Data;
using System;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Summary description for ModelReplicationItemParameterHistory.
	/// </summary>
    public class ModelReplicationItemParameterHistory : HistoryBase
    {
		private System.Guid m_ID;
		private System.Guid m_IDReplicationItem;
		private int m_Ordinal;
		private string m_Value;

        internal ModelReplicationItemParameterHistory(DataObjectBase Parent)
            : base(Parent)
        {
        }

        internal override void RefreshMember(DataRow dr)
        {

            m_ID = Tools.DWConvertion.ToGuid(dr["ID"]);
           
            m_IDReplicationItem = Tools.DWConvertion.ToGuid(dr["IDReplicationItem"]);
      
            // Convert.ToInt32 throws on DBNull, so the Ordinal column must hold a value.
            m_Ordinal = Convert.ToInt32(dr["Ordinal"]);
        
            // Value is the only column checked for DBNull here; a database null becomes a null
            // string.
            if (!(dr["Value"] is DBNull)) 
				{
					m_Value = (string) dr["Value"];
				}
				else 
				{
					m_Value = null;
				}


            }
        /// <summary>
        /// This property is read-only
        /// </summary>
		public System.Guid ID
		{
			get
			{
				// Same lazy-load check as in the other getters: load once, then return the cached
				// field.
				if ( !this.Loaded)
				{
					GetMembers();
				}      
				return m_ID;
			}
		}
        /// <summary>
        /// This property is read-only
        /// </summary>
		public System.Guid IDReplicationItem
		{
			get
			{
				if ( !this.Loaded)
				{
					GetMembers();
				}      
				return m_IDReplicationItem;
			}
		}
        /// <summary>
        /// This property is read-only
        /// </summary>
		public int  Ordinal
		{
			get
			{
				if ( !this.Loaded)
				{
					GetMembers();
				}      
				return m_Ordinal;
			}
		}
        /// <summary>
        /// This property is read-only
        /// </summary>
		public string  Value
		{
			get
			{
				if ( !this.Loaded)
				{
					GetMembers();
				}      
				return m_Value;
			}
		}
    }
}
