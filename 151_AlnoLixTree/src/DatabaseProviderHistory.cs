/*
 * Holds one historical snapshot of a database provider's settings, read from a DataRow.
 * RefreshMember copies the row's columns into private fields. Every property getter first calls
 * the inherited GetMembers while Loaded is false and then returns its stored field, so reading any
 * property can trigger a load.
 */
using System;
using System.Data;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Summary description for DatabaseProviderHistory.
	/// </summary>
	public class DatabaseProviderHistory : HistoryBase
	{
		private Guid   m_ID;
		private string m_Name;
		private string m_Description;
		private bool   m_UseODBO;
		private bool   m_NTAuthPossible;
		private bool   m_IsRDBMS;
		private bool   m_IsOLAP;
		private bool   m_IsSAP;
		

		internal DatabaseProviderHistory(DataObjectBase Parent) : base(Parent)
		{
		
		}
		
		/// <summary>
		/// Fills every field from one row. ID and the five flags go through DWConvertion, but Name
		/// is cast directly, so a DBNull Name throws InvalidCastException.
		/// </summary>
		internal override void RefreshMember(DataRow dr) 
		{
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_Name = (string)dr["Name"];
			// Description is optional: a DBNull value is stored as null instead of being cast.
			if(!(dr["Description"] is System.DBNull)) 
			{							    	
				m_Description = (string)dr["Description"]; 
			}
			else
			{
				m_Description = null; 
			}	
			m_UseODBO = DWConvertion.ToBoolean(dr["UseODBO"]);
			m_NTAuthPossible = DWConvertion.ToBoolean(dr["NTAuthPossible"]);
			m_IsRDBMS = DWConvertion.ToBoolean(dr["IsRDBMS"]);
			m_IsOLAP = DWConvertion.ToBoolean(dr["IsOLAP"]);	
			m_IsSAP = DWConvertion.ToBoolean(dr["IsSAP"]);
		}

		#region Properties
		/// <summary>
		/// Every getter below follows the same pattern: the load runs only while Loaded is false,
		/// and afterwards the cached field is returned as is.
		/// </summary>
		public Guid ID 
		{
			get 
			{
				if(Loaded == false) 
				{
					GetMembers();
				}
				return m_ID;
			}
		}

		public string Name 
		{
			get 
			{
				if(Loaded == false) 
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
				if(Loaded == false) 
				{
					GetMembers();
				}            
				return m_Description;
			}
		}

		public bool UseODBO 
		{
			get 
			{
				if(Loaded == false) 
				{ 
					GetMembers();
				}            
				return m_UseODBO;
			}
		}

		public bool NTAuthPossible 
		{
			get 
			{
				if(Loaded == false) 
				{
					GetMembers();
				}                
				return m_NTAuthPossible;
			}
		}

		public bool IsRDBMS 
		{
			get 
			{
				if(Loaded == false) 
				{
					GetMembers();
				}
				return m_IsRDBMS;
			}
		}

		public bool IsOLAP 
		{
			get 
			{
				if(Loaded == false) 
				{
					GetMembers();
				}            
				return m_IsOLAP;
			}
		}

		public bool IsSAP 
		{
			get 
			{
				if (Loaded == false)
				{
					GetMembers();
				}            
				return m_IsSAP;
			}
		}


		#endregion
	}
}
