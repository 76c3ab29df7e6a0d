/*
 * Reads one row of a project's history into private fields and exposes them through read-only
 * getters, each of which calls GetMembers first whenever Loaded is false. RefreshMember is the
 * only writer of the fields.
 */
using System;
using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database;
using System.Data;

namespace AlnoLix.Tree
{
        public class ProjectHistory : HistoryBase
		{
			 #region variables

			private Guid m_ID;
			private String m_Name;
			private String m_Description;
			private int m_UpgradeVersion;

			#endregion

			internal ProjectHistory(DataObjectBase Parent) : base(Parent)
			{			
			}

			public PropertiesHistory Properties
			{
				get
				{
					// A new PropertiesHistory is built on every read and initialised with this
					// entry's parent and StampVersion, so it describes the same historic state as
					// this entry.
					PropertiesHistory propertyHistory = new PropertiesHistory(this.Root());
					propertyHistory.Init(this.Parent(), this.StampVersion);
			
					return propertyHistory;
				}
			}

			internal override void RefreshMember(DataRow dr)
			{
				m_ID = DWConvertion.ToGuid(dr["ID"]);
				m_Name = (String)dr["Name"];
				// A DBNull Description becomes null. Name and UpgradeVersion are read without that
				// check, so the row must hold values there.
				if(!(dr["Description"] is System.DBNull))
				{
					m_Description = (String)dr["Description"];
				}
				else{m_Description = null;}
				m_UpgradeVersion = Convert.ToInt32(dr["UpgradeVersion"]);
			}

			public Guid ID
			{
				get
				{
					if(!this.Loaded)
					{
						this.GetMembers();
					}
					return m_ID;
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
			public int UpgradeVersion
			{
				get
				{
					if(!this.Loaded)
					{
						this.GetMembers();
					}
					return m_UpgradeVersion;
				}
			}
		}
	}
