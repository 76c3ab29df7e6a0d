#region Using Directives

using System;
using System.Data;

using ZalneZa.Common.Application;
using ZalneZa.Common.Exceptions;
using ZalneZa.Security;
using ZalneZa.Security.DataService;

using AlnoLix.Tools;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Configuration;
using AlnoLix.ServerAPI.Database;


#endregion

namespace AlnoLix.Tree
{
	#region Class: ModelSetHistory

	/// <summary>
	/// History class for object ModelSets
	/// </summary>
	public class ModelSetHistory : HistoryBase {
		#region Protected class members

		/// <summary>
		/// Fields stay at their defaults until RefreshMember runs; the properties load them first.
		/// </summary>
		private Guid m_ID;
		private Guid m_IDModelDimension;
		private string m_Name;
		private string m_Description;
		private bool m_UseSQLList;
		private Guid m_IDModelSQLList;
		private int m_Ordinal;
		private bool m_UseOffline;
		private bool m_FlatEntry;
		private bool m_IsNavigation;
		private bool m_IsRecursive;
		private string m_RecursiveMember;
		#endregion
		#region Constructor

		internal ModelSetHistory(DataObjectBase Parent) : base(Parent) {
		}
		#endregion

		/// <summary>
		/// Refreshes the member.
		/// </summary>
		/// <param name="dr">The DataRow to refresh from.</param>
		internal override void RefreshMember(DataRow dr) {
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_IDModelDimension = DWConvertion.ToGuid(dr["IDModelDimension"]);
			// Name is cast directly, so a DBNull Name throws InvalidCastException.
			m_Name = (string)(dr["Name"]);
			if (!(dr["Description"] is System.DBNull)) {
				m_Description = (string)(dr["Description"]);
			}
			else {
				m_Description = null;
			}
			// Boolean columns go through DWConvertion.ToBoolean; only Description, IDModelSQLList
			// and RecursiveMember are checked for DBNull.
			m_UseSQLList = DWConvertion.ToBoolean(dr["UseSQLList"]);
			// A DBNull SQL list maps to Guid.Empty, so Guid.Empty means no list is set.
			if (!(dr["IDModelSQLList"] is System.DBNull)) {
				m_IDModelSQLList = DWConvertion.ToGuid(dr["IDModelSQLList"]);
			}
			else {
				m_IDModelSQLList = Guid.Empty;
			}
			m_Ordinal = Convert.ToInt32(dr["Ordinal"]);
			m_UseOffline = DWConvertion.ToBoolean(dr["UseOffline"]);
			m_FlatEntry = DWConvertion.ToBoolean(dr["FlatEntry"]);
			m_IsNavigation = DWConvertion.ToBoolean(dr["IsNavigation"]);
			m_IsRecursive = DWConvertion.ToBoolean(dr["IsRecursive"]);
			if (!(dr["RecursiveMember"] is System.DBNull)) {
				m_RecursiveMember = (string)(dr["RecursiveMember"]);
			}
			else {
				m_RecursiveMember = null;
			}
		}
		#region Properties

		/// <summary>
		/// Property <see cref="ModelSetHistory.ID" />returns the Oid.
		/// </summary>
		public Guid ID {
		  get {

			// Lazy load: the first read of any property pulls all members through GetMembers.
			if (!Loaded) {
			  this.GetMembers();
			}
			return m_ID;
		  }
		}


		/// <summary>
		/// Property <see cref="ModelSetHistory.IDModelDimension" />returns the Oid.
		/// </summary>
		public Guid IDModelDimension {
		  get {

			if (!Loaded) {
			  this.GetMembers();
			}
			return m_IDModelDimension;
		  }
		}


		/// <summary>
		/// Property <see cref="ModelSetHistory.Name" />returns the Name.
		/// </summary>
		public string Name {
		  get {

			if (!Loaded) {
			  this.GetMembers();
			}
			return m_Name;
		  }
		}


		/// <summary>
		/// Property <see cref="ModelSetHistory.Description" />returns the Description.
		/// </summary>
		public string Description {
		  get {

			if (!Loaded) {
			  this.GetMembers();
			}
			return m_Description;
		  }
		}


		/// <summary>
		/// Property <see cref="ModelSetHistory.UseSQLList" />returns the UseSQLList.
		/// </summary>
		public bool UseSQLList {
		  get {

			if (!Loaded) {
			  this.GetMembers();
			}
			return m_UseSQLList;
		  }
		}


		/// <summary>
		/// Property <see cref="ModelSetHistory.IDModelSQLList" />returns the Oid.
		/// </summary>
		public Guid IDModelSQLList {
		  get {

			if (!Loaded) {
			  this.GetMembers();
			}
			return m_IDModelSQLList;
		  }
		}


		/// <summary>
		/// Property <see cref="ModelSetHistory.Ordinal" />returns the Ordinal.
		/// </summary>
		public int Ordinal {
		  get {

			if (!Loaded) {
			  this.GetMembers();
			}
			return m_Ordinal;
		  }
		}


		/// <summary>
		/// Property <see cref="ModelSetHistory.UseOffline" />returns the UseOffline.
		/// </summary>
		public bool UseOffline {
		  get {

			if (!Loaded) {
			  this.GetMembers();
			}
			return m_UseOffline;
		  }
		}


		/// <summary>
		/// Property <see cref="ModelSetHistory.FlatEntry" />returns the FlatEntry.
		/// </summary>
		public bool FlatEntry {
		  get {

			if (!Loaded) {
			  this.GetMembers();
			}
			return m_FlatEntry;
		  }
		}


		/// <summary>
		/// Property <see cref="ModelSetHistory.IsNavigation" />returns the IsNavigation.
		/// </summary>
		public bool IsNavigation {
		  get {

			if (!Loaded) {
			  this.GetMembers();
			}
			return m_IsNavigation;
		  }
		}


		/// <summary>
		/// Property <see cref="ModelSetHistory.IsRecursive" />returns the IsRecursive.
		/// </summary>
		public bool IsRecursive {
		  get {

			if (!Loaded) {
			  this.GetMembers();
			}
			return m_IsRecursive;
		  }
		}


		/// <summary>
		/// Property <see cref="ModelSetHistory.RecursiveMember" />returns the RecursiveMember.
		/// </summary>
		public string RecursiveMember {
		  get {

			if (!Loaded) {
			  this.GetMembers();
			}
			return m_RecursiveMember;
		  }
		}


	#endregion
	}
	#endregion
}
