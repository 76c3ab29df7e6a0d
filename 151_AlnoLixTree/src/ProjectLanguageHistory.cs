/*
 * Holds a read-only snapshot of one project language record. RefreshMember copies a DataRow into
 * private fields, and each property calls GetMembers while Loaded is false before returning its
 * field. Description and Value map DBNull to null, whereas Name and Culture are cast directly and
 * so need non-null columns.
 */
using System;

namespace AlnoLix.Tree
{
	public class ProjectLanguageHistory : HistoryBase
	{

		private Guid m_ID;
		private Guid m_IDProject;
		private string m_Name;
		private string m_Description ;
		private string m_Culture;
		private string m_Value ;

		internal ProjectLanguageHistory(DataObjectBase Parent)
			:base(Parent)
		{
		}

		/// <summary>
		/// A DBNull in Name or Culture throws InvalidCastException on the direct string cast.
		/// </summary>
		internal override void RefreshMember(System.Data.DataRow dr)
		{
			m_ID = AlnoLix.Tools.DWConvertion.ToGuid( dr["ID"]);
			m_IDProject = AlnoLix.Tools.DWConvertion.ToGuid( dr["IDProject"]);
			m_Name = (string)dr["Name"];
			if (!(dr["Description"] is System.DBNull)) m_Description = (string)dr["Description"]; else m_Description = null;
			m_Culture = (string)dr["Culture"];
			if (!(dr["Value"] is System.DBNull)) m_Value = (string)dr["Value"]; else m_Value = null;
		}

		#region Properties
		public Guid ID
		{
			get
			{
				if (!Loaded) GetMembers();
				return m_ID;
			}
		}

		public System.Guid IDProject
		{
			get
			{
				if (!Loaded) GetMembers();
				return m_IDProject;
			}
		}

		public string Name
		{
			get
			{
				if (!Loaded) GetMembers();
				return m_Name;
			}
		}

		public string Description
		{
			get
			{
				if (!Loaded) GetMembers();
				return m_Description;
			}
		}

		public string Culture
		{
			get
			{
				if (!Loaded) GetMembers();
				return m_Culture;
			}
		}

		public string Value
		{
			get
			{
				if (!Loaded) GetMembers();
				return m_Value;
			}
		}
		#endregion


	}
}
