/*
 * Holds the column values of one data row (IDs, SSO type, name, identifier, disabled flag,
 * description and validity) in private fields filled by RefreshMember. Every public getter calls
 * the base class's GetMembers while Loaded is false, then returns the stored field.
 */
using System;
using System.Data;
using AlnoLix.Tools;
using AlnoLix.ServerAPI;
using AlnoLix.LogAPI;
namespace AlnoLix.Tree
{
	public class SsoCustomUserHistory : HistoryBase
	{

			private Guid	m_ID;
			private Guid	m_SSOType;
			private String	m_Name;
			private String	m_Description;
			private String	m_Identifier;
			private Boolean	m_AccountDisabled;
			private String	m_Validity;

		/// <summary>
		/// Parent is handed unchanged to HistoryBase.
		/// </summary>
		internal SsoCustomUserHistory(DataObjectBase Parent):base(Parent) {}

		/// <summary>
		/// Name and Identifier are cast directly, so a DBNull in those columns throws
		/// InvalidCastException, while Description and Validity turn DBNull into null.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_SSOType = DWConvertion.ToGuid(dr["SSOType"]);
			m_Name = (string)dr["Name"];
			if(!(dr["Description"] is DBNull))
				m_Description = (string)dr["Description"];
			else
				m_Description = null;
			m_Identifier = (string)dr["Identifier"];
			m_AccountDisabled = DWConvertion.ToBoolean(dr["AccountDisabled"]);
			if(!(dr["Validity"] is DBNull))
				m_Validity = (string)dr["Validity"];
			else
				m_Validity = null;
		}

		public Guid ID
		{
			get 
			{
				// Every getter repeats this check, so reading any property can trigger GetMembers.
				if (!Loaded) { GetMembers(); }
				return m_ID;
			}
		}

		public Guid SSOType
		{
			get 
			{
				if (!Loaded) { GetMembers(); }
				return m_SSOType;
			}
		}

		public String Name
		{
			get 
			{
				if (!Loaded) { GetMembers(); }
				return m_Name;
			}
		}

		public String Description
		{
			get 
			{
				if (!Loaded) { GetMembers(); }
				return m_Description;
			}
		}

		public String Identifier
		{
			get 
			{
				if (!Loaded) { GetMembers(); }
				return m_Identifier;
			}
		}

		public Boolean AccountDisabled
		{
			get 
			{
				if (!Loaded) { GetMembers(); }
				return m_AccountDisabled;
			}
		}

		public String Validity
		{
			get 
			{
				if (!Loaded) { GetMembers(); }
				// Null when the row's Validity column held DBNull.
				return m_Validity;
			}
		}
	}
}
