/*
 * Exposes one booking-store history record as read-only properties that call the inherited
 * GetMembers when Loaded is false before returning a field. RefreshMember copies the row's columns
 * into those fields and maps the two optional columns to null or Guid.Empty.
 */
using System;
using System.Data;

using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	public class ApplicationBookingStoreHistory : HistoryBase
	{
		# region "Private Members"

		private Guid m_ID;
		private Guid m_IDProject;
		private string m_Name;
		private string m_Description;
		private Guid m_IDProjectSharedString;
		# endregion
		
		# region "Public Properties"

		public Guid ID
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

		public Guid IDProject
		{
			get 
			{
				if (!Loaded)
				{
						GetMembers();
				}
				return m_IDProject;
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

		public Guid IDProjectSharedString
		{
			get 
			{
				if (!Loaded)
				{
						GetMembers();
				}
				return m_IDProjectSharedString;
			}
		}
		

		# endregion

		# region "Constructors"

		internal ApplicationBookingStoreHistory(DataObjectBase Parent) : base(Parent)
		{
		}

		# endregion

		# region "Internal Methods"

		internal override void RefreshMember(DataRow dr)
		{
			// ID, IDProject and Name are read without DBNull checks, so these columns must hold
			// values.
			m_ID = DWConvertion.ToGuid(dr["ID"]);
				m_IDProject = DWConvertion.ToGuid(dr["IDProject"]);
				m_Name = (string)dr["Name"];
				// Description is optional, so a DBNull becomes null instead of failing the string
				// cast.
				if (!(dr["Description"] is DBNull))
				{
					m_Description = (string)dr["Description"];
				}
				else
				{
					m_Description = null;
				}
				// A missing shared-string link is stored as Guid.Empty, because a Guid field
				// cannot hold null, so callers compare against Guid.Empty.
				if (!(dr["IDProjectSharedString"] is DBNull))
				{
					m_IDProjectSharedString = DWConvertion.ToGuid(dr["IDProjectSharedString"]);
				}
				else
				{
					m_IDProjectSharedString = Guid.Empty;
				}
		}

		# endregion
	}
}
