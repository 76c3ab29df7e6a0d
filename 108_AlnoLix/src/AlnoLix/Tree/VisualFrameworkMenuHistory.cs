/*
 * Read-only history entry for a visual framework menu, holding its ID, owning framework ID,
 * integer Identifier, Description and Name. Every getter loads through GetMembers when the base is
 * not Loaded, then returns its field.
 */
using System;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Class for VisualFrameworkMenuHistory.
	/// </summary>
	public class VisualFrameworkMenuHistory : HistoryBase
	{
		internal VisualFrameworkMenuHistory(DataObjectBase Parent)
			: base(Parent)
		{
		}


		internal override void RefreshMember(System.Data.DataRow dr)
		{
			this.m_ID = DWConvertion.ToGuid(dr["ID"]);
			this.m_IDVisualFramework = DWConvertion.ToGuid(dr["IDVisualFramework"]);
			// Convert.ToInt32 throws InvalidCastException for DBNull, and FormatException or
			// OverflowException for text that is not a valid Int32.
			this.m_Identifier = System.Convert.ToInt32(dr["Identifier"]);
			if (!(dr["Description"] is DBNull))
			{
				this.m_Description = (string)dr["Description"];
			}
			else
			{
				this.m_Description = null;
			}
			// Name is read last and cast without a DBNull check. A DBNull Name therefore throws
			// after the other fields have already been set.
			this.m_Name = (string)dr["Name"];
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


		private Guid m_IDVisualFramework;


		public Guid IDVisualFramework
		{
			get
			{
				if (!base.Loaded)
				{
					this.GetMembers();
				}
				return this.m_IDVisualFramework;
			}
		}


		private int m_Identifier;


		public int Identifier
		{
			get
			{
				if (!base.Loaded)
				{
					this.GetMembers();
				}
				return this.m_Identifier;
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
	}
}
