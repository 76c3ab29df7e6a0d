/*
 * Holds one historic row of a project language: its own ID, the owning project's ID, name,
 * description, culture and value. RefreshMember copies the row's columns into the fields. Each
 * getter first calls GetMembers when Loaded is false, so readers never have to load the entry
 * explicitly.
 */
using System;
using AlnoLix.Tools;

using AlnoLix.ServerAPI.Database;
using System.Data;

namespace AlnoLix.Tree
{
        public class ProjectLanguageHistory : HistoryBase
		{
			 #region variables

			private Guid m_ID;
			private Guid m_IDProject;
			private String m_Name;
			private String m_Description;
			private String m_Culture;
			private String m_Value;

			#endregion

			internal ProjectLanguageHistory(DataObjectBase Parent) : base(Parent)
			{			
			}

			internal override void RefreshMember(DataRow dr)
			{
				m_ID = DWConvertion.ToGuid(dr["ID"]);
				m_IDProject = DWConvertion.ToGuid(dr["IDProject"]);
				m_Name = (String)dr["Name"];
				// Description and Value may be DBNull and then become null. Name and Culture are
				// cast directly, so they must be present in the row.
				if(!(dr["Description"] is System.DBNull))
				{
					m_Description = (String)dr["Description"];
				}
				else{m_Description = null;}
				m_Culture = (String)dr["Culture"];
				if(!(dr["Value"] is System.DBNull))
				{
					m_Value = (String)dr["Value"];
				}
				else{m_Value = null;}
			}

			public Guid ID
			{
				get
				{
					// Every getter follows this pattern and returns the field as RefreshMember
					// last set it.
					if(!this.Loaded)
					{
						this.GetMembers();
					}
					return m_ID;
				}
			}
			public Guid IDProject
			{
				get
				{
					if(!this.Loaded)
					{
						this.GetMembers();
					}
					return m_IDProject;
				}
			}
			public String Name
			{
				get
				{
					if(!this.Loaded)
					{
						this.GetMembers();
					}
					return m_Name;
				}
			}
			public String Description
			{
				get
				{
					if(!this.Loaded)
					{
						this.GetMembers();
					}
					return m_Description;
				}
			}
			public String Culture
			{
				get
				{
					if(!this.Loaded)
					{
						this.GetMembers();
					}
					return m_Culture;
				}
			}
			public String Value
			{
				get
				{
					if(!this.Loaded)
					{
						this.GetMembers();
					}
					return m_Value;
				}
			}
		}
	}
