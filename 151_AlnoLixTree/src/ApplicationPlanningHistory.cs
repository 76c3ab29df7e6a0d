/*
 * Holds one history snapshot of ID, IDProject, Name and Description, which RefreshMember fills
 * from a DataRow. Each getter calls GetMembers first while Loaded is false.
 */
using System;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	public class ApplicationPlanningHistory:HistoryBase
	{
		#region MemberVariables

		Guid m_ID;
		Guid m_IDProject;
		string m_Name;
		string m_Description;
		#endregion

		internal ApplicationPlanningHistory (DataObjectBase Parent):base (Parent)
		{
		}

		#region Refresh And CreateCopy Member
		 
		internal override void RefreshMember(System.Data.DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_IDProject = DWConvertion.ToGuid(dr["IDProject"]);
			// Name is cast directly with no DBNull check, whereas Description below turns DBNull
			// into null, so callers may get a null Description but a string Name.
			m_Name = (string)dr["Name"];
			if (!(dr["Description"] is DBNull))
				m_Description = (string)dr["Description"];
			else
				m_Description = null;
		}
		#endregion

		public System.Guid ID
		{
			get { if (!Loaded) {GetMembers();}
				return m_ID;
				
			}
		}
		public System.Guid IDProject
		{
			get { if (!Loaded) {GetMembers();}
				return m_IDProject;
				
			}
		}
		public System.String Name
		{
			get { if (!Loaded) {GetMembers();}
				return m_Name;
				
			}
		}
		public System.String Description
		{
			get { if (!Loaded) {GetMembers();}
				return m_Description;
				
			}
		}
	}
}
