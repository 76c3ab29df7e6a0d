/*
 * Holds one history row of a custom SSO group with eight columns. RefreshMember copies them into
 * private fields, and read-only getters expose them. Each getter calls the base GetMembers while
 * Loaded is false before returning its field, so the fields hold row data only after RefreshMember
 * has run.
 */
using System;
using System.Data;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	public class SsoCustomGroupHistory:HistoryBase
	{
		//
		// === AREA DI DECLARAZIONE VARIABILI PRIVATE CLASSE
		//
		private Guid m_ID;
		private Guid m_SSOType;
		private string m_Name;
		private string m_Description;
		private string m_Original;
		private string m_Identifier;
		private bool m_AccountDisabled;
		private string m_Validity;
		
		internal SsoCustomGroupHistory(DataObjectBase Parent) : base(Parent)
		{
		}

		internal override void RefreshMember(DataRow dr)
		{
			this.m_ID = DWConvertion.ToGuid(dr["ID"]);
			this.m_SSOType = DWConvertion.ToGuid(dr["SSOType"]);
			// Name and Identifier are cast straight to string, so a database null in either column
			// throws InvalidCastException; both columns must hold values.
			this.m_Name = (string)dr["Name"];
			// Description, Original and Validity each map a database null to a C# null.
			if (!(dr["Description"] is System.DBNull)) this.m_Description = (string)dr["Description"];
			else this.m_Description = null;

			if (!(dr["Original"] is System.DBNull)) this.m_Original = (string)dr["Original"];
			else this.m_Original = null;

			this.m_Identifier = (string)dr["Identifier"];
			// AccountDisabled goes through DWConvertion.ToBoolean rather than a direct cast, like
			// the Guid columns above.
			this.m_AccountDisabled = DWConvertion.ToBoolean(dr["AccountDisabled"]);
			if (!(dr["Validity"] is System.DBNull)) this.m_Validity = (string)dr["Validity"];
			else this.m_Validity = null;
		}
		#region Metodi di Gestione Proprietà Classe

		//
		//=== Metodi di Gestione Proprietà Classe 
		//
		
		public Guid ID
		{
			get{
				if (!this.Loaded) this.GetMembers();
				return m_ID;
			}
		}
		
		public Guid SSOType
		{
			get{
				if (!this.Loaded) this.GetMembers();
				return m_SSOType;
			}
		}
		
		public string Name
		{
			get{
				if (!this.Loaded) this.GetMembers();
				return m_Name;
			}
		}
		
		public string Description
		{
			get{
				if (!this.Loaded) this.GetMembers();
				return m_Description;
			}
		}
		
		public string Original
		{
			get{
				if (!this.Loaded) this.GetMembers();
				return m_Original;
			}
		}
		
		public string Identifier
		{
			get{
				if (!this.Loaded) this.GetMembers();
				return m_Identifier;
			}
		}
		
		public bool AccountDisabled
		{
			get{
				if (!this.Loaded) this.GetMembers();
				return m_AccountDisabled;
			}
		}
		
		public string Validity
		{
			get{
				if (!this.Loaded) this.GetMembers();
				return m_Validity;
			}
		}
		#endregion
	}
}
