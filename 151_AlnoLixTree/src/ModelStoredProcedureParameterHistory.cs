/*
 * Holds one stored version of a stored procedure parameter. RefreshMember copies its ID, data
 * type, owning procedure, name, description, ordinal, direction and default value from a history
 * row. Each property calls the base GetMembers first while Loaded is false, so reading any value
 * can trigger the load.
 */
using System;
using System.Data;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
    /// <summary>
    /// Defines History for ModelStoredProcedureParameters.
    /// </summary>
    public class ModelStoredProcedureParameterHistory : HistoryBase
    {
        System.Guid m_ID;
		System.Guid m_IDDataType;
		System.Guid m_IDModelStoredProcedure;
		string m_Name;
		string m_Description;
		int m_Ordinal;
		int m_Direction;
		string m_DefaultValue;

        internal ModelStoredProcedureParameterHistory(DataObjectBase Parent) : base(Parent)
        {
        }
        /// <summary>
        /// Name is cast directly, so a DBNull Name throws InvalidCastException. Description and
        /// DefaultValue map DBNull to null.
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {
			// The three Guid columns pass the raw cell straight to DWConvertion.ToGuid.
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_IDDataType = DWConvertion.ToGuid(dr["IDDataType"]);
			m_IDModelStoredProcedure = DWConvertion.ToGuid(dr["IDModelStoredProcedure"]);
			m_Name = (string)(dr["Name"]);
			if (!(dr["Description"] is DBNull))
			{
				m_Description = (string)(dr["Description"]);
			}
			else
			{
			    m_Description = null;
			}
			// Convert.ToInt32 accepts any numeric column type for Ordinal and Direction, but a
			// DBNull in either throws InvalidCastException.
			m_Ordinal = Convert.ToInt32(dr["Ordinal"]);
			m_Direction = Convert.ToInt32(dr["Direction"]);
			if (!(dr["DefaultValue"] is DBNull))
			{
				m_DefaultValue = (string)(dr["DefaultValue"]);
			}
			else
			{
			    m_DefaultValue = null;
			}
        }
		
		/// <summary>
		/// Every getter here follows one pattern: load on first read while Loaded is false, then
		/// return the stored field.
		/// </summary>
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
		
		public System.Guid IDDataType
		{
			get
			{
				if (!Loaded)
				{
					GetMembers();
				}
				return m_IDDataType;
			}
		}
		
		public System.Guid IDModelStoredProcedure
		{
			get
			{
				if (!Loaded)
				{
					GetMembers();
				}
				return m_IDModelStoredProcedure;
			}
		}
		
		public string Name
		{
			get
			{
				if (!Loaded)
				{
					GetMembers();
				}
				return m_Name;
			}
		}
		
		public string Description
		{
			get
			{
				if (!Loaded)
				{
					GetMembers();
				}
				return m_Description;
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
		
		public int Direction
		{
			get
			{
				if (!Loaded)
				{
					GetMembers();
				}
				return m_Direction;
			}
		}
		
		public string DefaultValue
		{
			get
			{
				if (!Loaded)
				{
					GetMembers();
				}
				return m_DefaultValue;
			}
		}
    }
}
