/*
 * Read-only history entry for a role, holding its ID, Name and Description. Each getter calls
 * GetMembers when the base reports the entry as not Loaded, then returns the stored field.
 */
using System;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	/// <summary>Class for SsoRoleHistory.</summary>
	public class SsoRoleHistory : HistoryBase
	{
		internal SsoRoleHistory(DataObjectBase Parent)
			: base(Parent)
		{
		}


		internal override void RefreshMember(System.Data.DataRow dr)
		{
			this.m_ID = DWConvertion.ToGuid(dr["ID"]);
			// Name is cast directly, so a DBNull there throws InvalidCastException. Only
			// Description maps DBNull to null.
			this.m_Name = (string)dr["Name"];
			if (!(dr["Description"] is System.DBNull))
			{
				this.m_Description = (string)dr["Description"];
				return;
			}
			this.m_Description = null;
		}


		private Guid m_ID;


		public Guid ID
		{
			get
			{
				if (!base.Loaded)
				{
					this.GetMembers();
				}
				return this.m_ID;
			}
		}


		private string m_Name;


		public string Name
		{
			get
			{
				if (!base.Loaded)
				{
					this.GetMembers();
				}
				return this.m_Name;
			}
		}


		private string m_Description;


		public string Description
		{
			get
			{
				if (!base.Loaded)
				{
					this.GetMembers();
				}
				return this.m_Description;
			}
		}
	}
}
