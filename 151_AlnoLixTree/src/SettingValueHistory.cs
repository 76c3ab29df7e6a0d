/*
 * Holds one history row of a setting's value. RefreshMember reads the ID, IDSetting and Value
 * columns into private fields. Each getter first calls GetMembers while Loaded is false, then
 * returns its field.
 */
using System;
using System.Data;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	public class SettingValueHistory:HistoryBase
	{
		//
		// === AREA DI DECLARAZIONE VARIABILI PRIVATE CLASSE
		//
		private Guid m_ID;
		private Guid m_IDSetting;
		private string m_Value;
		
		internal SettingValueHistory(DataObjectBase Parent) : base(Parent)
		{
		}

		internal override void RefreshMember(DataRow dr)
		{
			this.m_ID = DWConvertion.ToGuid(dr["ID"]);
			this.m_IDSetting = DWConvertion.ToGuid(dr["IDSetting"]);
			// Value is the only column here with a DBNull check: a database null is stored as a C#
			// null, not as an empty string.
			if (!(dr["Value"] is System.DBNull)) this.m_Value = (string)dr["Value"];
			else this.m_Value = null;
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
		
		public Guid IDSetting
		{
			get{
				if (!this.Loaded) this.GetMembers();
				return m_IDSetting;
			}
		}
		
		public string Value
		{
			get{
				if (!this.Loaded) this.GetMembers();
				return m_Value;
			}
		}
		#endregion
	}
}
