/*
 * Holds one stored version of a rule parameter. RefreshMember copies the ID, the rule and SQL list
 * Guids and the Ordinal from a history row. Each property calls the base GetMembers first while
 * Loaded is false, so the first read of any value triggers loading.
 */
using System;
using System.Data;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
    /// <summary>
    /// Defines History for ModelRuleParameters.
    /// </summary>
    public class ModelRuleParameterHistory : HistoryBase
    {
        System.Guid m_ID;
		System.Guid m_IDModelRule;
		System.Guid m_IDModelSQLList;
		int m_Ordinal;

        internal ModelRuleParameterHistory(DataObjectBase Parent) : base(Parent)
        {
        }
        internal override void RefreshMember(DataRow dr)
        {
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_IDModelRule = DWConvertion.ToGuid(dr["IDModelRule"]);
			m_IDModelSQLList = DWConvertion.ToGuid(dr["IDModelSQLList"]);
			// Convert.ToInt32 accepts any numeric column type, but a DBNull Ordinal throws
			// InvalidCastException.
			m_Ordinal = Convert.ToInt32(dr["Ordinal"]);
        }
		
		public System.Guid ID
		{
			get
			{
				if (!Loaded)
				{
					GetMembers();
				}
				return m_ID;
			}
		}
		
		public System.Guid IDModelRule
		{
			get
			{
				if (!Loaded)
				{
					GetMembers();
				}
				return m_IDModelRule;
			}
		}
		
		public System.Guid IDModelSQLList
		{
			get
			{
				if (!Loaded)
				{
					GetMembers();
				}
				return m_IDModelSQLList;
			}
		}
		
		public int Ordinal
		{
			get
			{
				if (!Loaded)
				{
					GetMembers();
				}
				return m_Ordinal;
			}
		}
    }
}
