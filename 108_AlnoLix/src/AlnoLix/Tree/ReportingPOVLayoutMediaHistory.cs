/*
 * Holds one historic row that ties a shared project media item to a reporting POV layout.
 * RefreshMember converts the ID, IDProjectSharedMedia and IDReportingPOVLayout columns with
 * DWConvertion.ToGuid. The getters load the entry through GetMembers on first use when Loaded is
 * false.
 */
using System;
using AlnoLix.Tools;

using AlnoLix.ServerAPI.Database;
using System.Data;

namespace AlnoLix.Tree
{
        public class ReportingPOVLayoutMediaHistory : HistoryBase
		{
			 #region variables

			private Guid m_ID;
			private Guid m_IDProjectSharedMedia;
			private Guid m_IDReportingPOVLayout;

			#endregion

			internal ReportingPOVLayoutMediaHistory(DataObjectBase Parent) : base(Parent)
			{			
			}

			internal override void RefreshMember(DataRow dr)
			{
				// None of the three columns is checked for DBNull, so each row is expected to hold
				// all three identifiers.
				m_ID = DWConvertion.ToGuid(dr["ID"]);
				m_IDProjectSharedMedia = DWConvertion.ToGuid(dr["IDProjectSharedMedia"]);
				m_IDReportingPOVLayout = DWConvertion.ToGuid(dr["IDReportingPOVLayout"]);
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
			public Guid IDProjectSharedMedia
			{
				get
				{
					if(!this.Loaded)
					{
						this.GetMembers();
					}
					return m_IDProjectSharedMedia;
				}
			}
			public Guid IDReportingPOVLayout
			{
				get
				{
					if(!this.Loaded)
					{
						this.GetMembers();
					}
					return m_IDReportingPOVLayout;
				}
			}
		}
	}
