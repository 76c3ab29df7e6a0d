/*
 * Holds one historic row that links a role permission to a registered application, keyed by its
 * own ID. RefreshMember converts the three ID columns with DWConvertion.ToGuid. Each getter calls
 * GetMembers before returning when Loaded is false.
 */
using System;
using AlnoLix.Tools;

using AlnoLix.ServerAPI.Database;
using System.Data;

namespace AlnoLix.Tree
{
        public class ProjectRegisterredRolePermissionHistory : HistoryBase
		{
			 #region variables

			private Guid m_ID;
			private Guid m_IDRolePerm;
			private Guid m_IDRegisterredApplication;

			#endregion

			internal ProjectRegisterredRolePermissionHistory(DataObjectBase Parent) : base(Parent)
			{			
			}

			internal override void RefreshMember(DataRow dr)
			{
				m_ID = DWConvertion.ToGuid(dr["ID"]);
				m_IDRolePerm = DWConvertion.ToGuid(dr["IDRolePerm"]);
				m_IDRegisterredApplication = DWConvertion.ToGuid(dr["IDRegisterredApplication"]);
			}

			public Guid ID
			{
				get
				{
					// Until RefreshMember has run, the fields keep their default value of
					// Guid.Empty.
					if(!this.Loaded)
					{
						this.GetMembers();
					}
					return m_ID;
				}
			}
			public Guid IDRolePerm
			{
				get
				{
					if(!this.Loaded)
					{
						this.GetMembers();
					}
					return m_IDRolePerm;
				}
			}
			public Guid IDRegisterredApplication
			{
				get
				{
					if(!this.Loaded)
					{
						this.GetMembers();
					}
					return m_IDRegisterredApplication;
				}
			}
		}
	}
