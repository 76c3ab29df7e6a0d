namespace AlnoLix.Tree {


	using System;
	using System.Data;

	/// <summary>
	/// This is the History class for ModelApplicationView. It inherits from HistoryBase.
	/// </summary>
	public class ModelApplicationViewHistory : HistoryBase {

		private Guid m_ID;
		private Guid m_IDModel;
		private string m_Name;
		private string m_Description;
		private Guid m_IDProjectCommand;

		internal ModelApplicationViewHistory(DataObjectBase Parent) : base(Parent) {
		}

		/// <summary>
		/// Refresh member variables
		/// </summary>
		internal override void RefreshMember(DataRow dr) {

			// ID, IDModel and Name are read without a DBNull check, so a history row must always
			// carry them.
			m_ID = Tools.DWConvertion.ToGuid(dr["ID"]);
			m_IDModel = Tools.DWConvertion.ToGuid(dr["IDModel"]);
			m_Name = (string)dr["Name"];
			if (!(dr["Description"] is DBNull)) {
				m_Description = (string)dr["Description"];
			} else {
				m_Description = null;
			}
			if (!(dr["IDProjectCommand"] is DBNull)) {
				m_IDProjectCommand = Tools.DWConvertion.ToGuid(dr["IDProjectCommand"]);
			} else {
				// A DBNull project command becomes Guid.Empty, matching how the live object stores
				// no link.
				m_IDProjectCommand = Guid.Empty;
			}
		}

		/// <summary>
		/// Property getting the ID
		/// </summary>
		public Guid ID {
			get {
				// Each getter loads the row on first use through GetMembers, so any property may
				// cause a database read.
				if (!Loaded) {
					GetMembers();
				}
				return m_ID;
			}
		}

		/// <summary>
		/// Property getting the IDModel
		/// </summary>
		public Guid IDModel {
			get {
				if (!Loaded) {
					GetMembers();
				}
				return m_IDModel;
			}
		}

		/// <summary>
		/// Property getting the Name
		/// </summary>
		public string Name {
			get {
				if (!Loaded) {
					GetMembers();
				}
				return m_Name;
			}
		}

		/// <summary>
		/// Property getting the Description
		/// </summary>
		public string Description {
			get {
				if (!Loaded) {
					GetMembers();
				}
				return m_Description;
			}
		}

		/// <summary>
		/// Property getting the IDProjectCommand
		/// </summary>
		public Guid IDProjectCommand {
			get {
				if (!Loaded) {
					GetMembers();
				}
				return m_IDProjectCommand;
			}
		}
	}
}
