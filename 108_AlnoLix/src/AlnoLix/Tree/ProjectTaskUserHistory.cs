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
	#region Class: ProjectTaskUserHistory

	/// <summary>
	/// History class for object ProjectTask
	/// </summary>
	public class ProjectTaskUserHistory : HistoryBase {
		#region Protected class members

		/// <summary>
		/// Fields stay at their defaults (Guid.Empty) until RefreshMember runs, so read them
		/// through the properties, which load first.
		/// </summary>
		private Guid m_ID;
		private Guid m_IDProjectTask;
		private Guid m_IDAuthorizationObject;
		#endregion
		#region Constructor

		/// <summary>
		/// The parent is the object whose history this record belongs to; it is passed to the base
		/// class.
		/// </summary>
		internal ProjectTaskUserHistory(DataObjectBase Parent) : base(Parent) {
		}
		#endregion

		/// <summary>
		/// Refreshes the member.
		/// </summary>
		/// <param name="dr">The DataRow to refresh from.</param>
		internal override void RefreshMember(DataRow dr) {
			// DWConvertion.ToGuid is given the raw cell here, not its string form as in the data
			// object classes.
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_IDProjectTask = DWConvertion.ToGuid(dr["IDProjectTask"]);
			m_IDAuthorizationObject = DWConvertion.ToGuid(dr["IDAuthorizationObject"]);
		}
		#region Properties

		/// <summary>
		/// Property <see cref="ProjectTaskUserHistory.ID" />returns the Oid.
		/// </summary>
		public Guid ID {
		  get {
			// Lazy load: the first read of any property pulls all members through GetMembers, and
			// later reads use the cached fields.
			if (!Loaded) {
			  this.GetMembers();
			}
			return m_ID;
		  }
		}


		/// <summary>
		/// Property <see cref="ProjectTaskUserHistory.IDProjectTask" />returns the Oid.
		/// </summary>
		public Guid IDProjectTask {
		  get {
			if (!Loaded) {
			  this.GetMembers();
			}
			return m_IDProjectTask;
		  }
		}


		/// <summary>
		/// Property <see cref="ProjectTaskUserHistory.IDAuthorizationObject" />returns the Oid.
		/// </summary>
		public Guid IDAuthorizationObject {
		  get {
			if (!Loaded) {
			  this.GetMembers();
			}
			return m_IDAuthorizationObject;
		  }
		}


	#endregion
	}
	#endregion
}
