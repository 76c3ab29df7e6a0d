using System;
using AlnoLix.Tools;
using ZalneZa.Common;
using ZalneZa.Common.Database;
using ZalneZa.Common.Security;
using Torvodex.CrossCutting.Tools.Security;
using Torvodex.CrossCutting.Management;
using AlnoLix.ServerAPI.Management;
using Torvodex.CrossCutting.Extras;
using System.Data;
using ZalneZa.Common.Exceptions;
using Torvodex.CrossCutting.ConnectionPool;
using Torvodex.CrossCutting.CCException;
using Torvodex.CrossCutting.Tools;
using AlnoLix.ServerAPI.Database;
using Torvodex.CrossCutting.Export;
using Torvodex.CrossCutting.QueryAnalyze;
using ZalneZa.Common.Application;

using Torvodex.CrossCutting.Sql;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Represents copy of ProjectCommand at time of save time
	/// </summary>
	public class ProjectCommandHistory : HistoryBase
	{
		#region FIELDS
		private Guid m_ID;
		private Guid m_IDProject;
		private string m_Name;
		private string m_Description;
		private string m_CommandStatement;
		private bool m_HasResult;
		private Guid m_IDSourceDatabaseProvider;
		private Guid m_IDTargetDatabaseProvider;
		#endregion FIELDS
		#region CONSTRUCTORS
		internal ProjectCommandHistory(DataObjectBase Parent)
			: base(Parent)
		{
		} // Constructor
		#endregion CONSTRUCTORS
		#region IMPLEMENTED DATA ACCESS METHODS
		/// <summary>
		/// Refresh data
		/// </summary>
		/// <param name="dr">data row with data to show</param>
		internal override void RefreshMember(DataRow dr)
		{
			// A read-only snapshot of a ProjectCommand row as it was at save time, so it uses
			// ProjectCommand's column names; the row layout must match that table.
			m_ID = DWConvertion.ToGuid(dr[ProjectCommand.MEMBER_ID]);
			m_IDProject = DWConvertion.ToGuid(dr[ProjectCommand.MEMBER_IDPROJECT]);
			// A direct cast, so a DBNull name in the row throws.
			m_Name = (string)dr[ProjectCommand.MEMBER_NAME];
			if (!(dr[ProjectCommand.MEMBER_DESCRIPTION] is System.DBNull))
			   m_Description = (string)dr[ProjectCommand.MEMBER_DESCRIPTION];
			else
		       m_Description = null;
			if (!(dr[ProjectCommand.MEMBER_COMMANDSTATEMENT] is System.DBNull))
			   m_CommandStatement = (string)dr[ProjectCommand.MEMBER_COMMANDSTATEMENT];
			else
		       m_CommandStatement = null;
			// Provider IDs can be DBNull in old rows and are then read as Guid.Empty, which means
			// no provider.
			m_HasResult = AlnoLix.Tools.DWConvertion.ToBoolean(dr[ProjectCommand.MEMBER_HASRESULT]);
			if (!(dr[ProjectCommand.MEMBER_IDSOURCEDATABASEPROVIDER] is System.DBNull))							// Unshared-To-Shared
			   m_IDSourceDatabaseProvider = DWConvertion.ToGuid(dr[ProjectCommand.MEMBER_IDSOURCEDATABASEPROVIDER]);	// Unshared-To-Shared
			else																									// Unshared-To-Shared
		       m_IDSourceDatabaseProvider = Guid.Empty;																// Unshared-To-Shared
			if (!(dr[ProjectCommand.MEMBER_IDTARGETDATABASEPROVIDER] is System.DBNull))							// Unshared-To-Shared
			   m_IDTargetDatabaseProvider = DWConvertion.ToGuid(dr[ProjectCommand.MEMBER_IDTARGETDATABASEPROVIDER]);	// Unshared-To-Shared
			else																									// Unshared-To-Shared
		       m_IDTargetDatabaseProvider = Guid.Empty;																// Unshared-To-Shared
		} // RefreshMember
		#endregion IMPLEMENTED DATA ACCESS METHODS
		#region PUBLIC BUSINESS METHODS
		/// <summary>
		/// Gets the ID at time of save
		/// </summary>
		public Guid ID
		{
			get 
			{ 
				// Every getter loads all members on first use, so any single property read fills
				// in the whole snapshot.
				if (!Loaded) 
					GetMembers(); 
				return m_ID;
			}
		} // ID
		/// <summary>
		/// Gets the IDProject at time of save
		/// </summary>
		public Guid IDProject
		{
			get 
			{ 
				if (!Loaded) 
					GetMembers(); 
				return m_IDProject;
			}
		} // IDProject
		/// <summary>
		/// Gets the Name at time of save
		/// </summary>
		public string Name
		{
			get 
			{ 
				if (!Loaded) 
					GetMembers(); 
				return m_Name;
			}
		} // Name
		/// <summary>
		/// Gets the Description at time of save
		/// </summary>
		public string Description
		{
			get 
			{ 
				if (!Loaded) 
					GetMembers(); 
				return m_Description;
			}
		} // Description
		/// <summary>
		/// Gets the CommandStatement at time of save
		/// </summary>
		public string CommandStatement
		{
			get 
			{ 
				if (!Loaded) 
					GetMembers(); 
				return m_CommandStatement;
			}
		} // CommandStatement
		/// <summary>
		/// Gets the HasResult at time of save
		/// </summary>
		public bool HasResult
		{
			get 
			{ 
				if (!Loaded) 
					GetMembers(); 
				return m_HasResult;
			}
		} // HasResult
		/// <summary>
		/// Gets the IDSourceDatabaseProvider at time of save
		/// </summary>
		public Guid IDSourceDatabaseProvider		// Unshared-To-Shared
		{
			get 
			{ 
				if (!Loaded) 
					GetMembers(); 
				return m_IDSourceDatabaseProvider;
			}
		} // IDSourceDatabaseProvider				// Unshared-To-Shared
		/// <summary>
		/// Gets the IDTargetDatabaseProvider at time of save
		/// </summary>
		public Guid IDTargetDatabaseProvider		// Unshared-To-Shared
		{
			get 
			{ 
				if (!Loaded) 
					GetMembers(); 
				return m_IDTargetDatabaseProvider;
			}
		} // IDTargetDatabaseProvider				// Unshared-To-Shared
		#endregion PUBLIC BUSINESS METHODS
	} 
}
