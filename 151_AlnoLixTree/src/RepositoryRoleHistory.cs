/*
 * Holds one history row of a repository role. RefreshMember copies the row's ID, Name and
 * Description columns into private fields. Each public getter calls the base GetMembers while
 * Loaded is false, then returns its stored field.
 */
using System;
using System.Data;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	public class RepositoryRoleHistory:HistoryBase
	{
		//
		// === AREA DI DECLARAZIONE VARIABILI PRIVATE CLASSE
		//
		private Guid m_ID;
		private string m_Name;
		private string m_Description;
		
		internal RepositoryRoleHistory(DataObjectBase Parent) : base(Parent)
		{
		}

		internal override void RefreshMember(DataRow dr)
		{
			this.m_ID = DWConvertion.ToGuid(dr["ID"]);
			this.m_Name = (string)dr["Name"];
			// A database null Description is stored as a C# null. Name above has no such check, so
			// a null in that column throws InvalidCastException.
			if (!(dr["Description"] is System.DBNull)) this.m_Description = (string)dr["Description"];
			else this.m_Description = null;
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
		#endregion
	}
}
