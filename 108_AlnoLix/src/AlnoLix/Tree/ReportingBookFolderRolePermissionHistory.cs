using System;
using System.Data;
using System.Data.SqlClient;
using AlnoLix;
using AlnoLix.Tools;
using AlnoLix.Tree;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerAPI.RequestHandling;
using AlnoLix.TreeAPI;
using ZalneZa.Common.Application;

namespace AlnoLix.Tree
{
		/// <summary>
		/// ReportingBookFolderRolePermission_History (History)
		/// <para>
		/// 
		/// </para>
		/// </summary>
		public class ReportingBookFolderRolePermissionHistory : HistoryBase
		{
			/// <summary>
			/// This read-only snapshot of one history row is filled only through RefreshMember,
			/// which GetMembers triggers on the first property access.
			/// </summary>
			private Guid m_ID;
			private Guid m_IDFolderReport;
			private Guid m_IDModelRole;
			private Guid m_IDPermission;




			internal ReportingBookFolderRolePermissionHistory(DataObjectBase Parent) : base(Parent)
			{
			}
			internal override void RefreshMember(DataRow dr)
			{
						// Passes the raw column values to DWConvertion.ToGuid, not their strings
						// as the object classes do.
						m_ID =   DWConvertion.ToGuid(dr["ID"]);
						m_IDFolderReport =   DWConvertion.ToGuid(dr["IDFolderReport"]);
						m_IDModelRole =   DWConvertion.ToGuid(dr["IDModelRole"]);
						m_IDPermission =   DWConvertion.ToGuid(dr["IDPermission"]);

			}

			#region Custom Tag
			#endregion Custom Tag
			/// <summary>
			/// Gets the Id for the Id (ID) property. 
			/// <para>
			/// ID for ReportingBookFolderRolePermission
			/// </para>
			/// </summary>
			public Guid ID
			{
				get
				{
					// Each getter loads the row the first time it is read, so property access may
					// reach the database.
					if (!Loaded)
						GetMembers();
					return m_ID ;
				}
			}

			/// <summary>
			/// Gets the Id for the IDFolderReport (IDFolderReport) property. 
			/// <para>
			/// ID for FolderReport
			/// </para>
			/// </summary>
			public Guid IDFolderReport
			{
				get
				{
					if (!Loaded)
						GetMembers();
					return m_IDFolderReport ;
				}
			}

			/// <summary>
			/// Gets the Id for the IDModelRole (IDModelRole) property. 
			/// <para>
			/// Link to the ModelRole
			/// </para>
			/// </summary>
			public Guid IDModelRole
			{
				get
				{
					if (!Loaded)
						GetMembers();
					return m_IDModelRole ;
				}
			}

			/// <summary>
			/// Gets the Id for the IDPermission (IDPermission) property. 
			/// <para>
			/// Link to the Permission
			/// </para>
			/// </summary>
			public Guid IDPermission
			{
				get
				{
					if (!Loaded)
						GetMembers();
					return m_IDPermission ;
				}
			}

		}

}
