/*
 * Read-only history record linking a database provider to an authentication type. RefreshMember
 * converts the ID, IDDatabaseProvider and IDDatabaseAuthenticationType columns of a DataRow with
 * DWConvertion.ToGuid. Each getter calls GetMembers while Loaded is false before returning its
 * field.
 */
using System;
using System.Data;

namespace AlnoLix.Tree

{

    /// <summary>Database provider authentication history</summary>

    [Serializable]
    public class DatabaseProviderAuthenticationHistory: HistoryBase

    {
		private Guid m_ID;
		private Guid m_IDDatabaseProvider;
		private Guid m_IDDatabaseAuthenticationType;
		internal DatabaseProviderAuthenticationHistory(DataObjectBase Parent): base(Parent)
		{
		}

		internal override void RefreshMember(DataRow dr)
		{
			m_ID = Tools.DWConvertion.ToGuid(dr["ID"]);
			m_IDDatabaseProvider = Tools.DWConvertion.ToGuid(dr["IDDatabaseProvider"]);
			m_IDDatabaseAuthenticationType = Tools.DWConvertion.ToGuid(dr["IDDatabaseAuthenticationType"]);
		}

		public Guid ID
		{
			get 
			{ 
				if (!Loaded) GetMembers();
				return m_ID;
			}
		}

		public Guid IDDatabaseProvider
		{
			get 
			{ 
				if (!Loaded) GetMembers();
				return m_IDDatabaseProvider;
			}
		}

		public Guid IDDatabaseAuthenticationType
		{
			get 
			{ 
				if (!Loaded) GetMembers();
				return m_IDDatabaseAuthenticationType;
			}
		}
    }

}
