/*
 * Holds one history row for a model application view as read-only values. RefreshMember copies ID,
 * IDModel, Name, Description and IDProjectCommand from a DataRow, and each getter calls GetMembers
 * first while Loaded is false, so the row is fetched on the first read of any property.
 */
using System;
using System.Data;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Used from class 'ModelApplicationViews'.
	/// 
	/// </summary>
	public class ModelApplicationViewHistory : HistoryBase
	{
		private Guid	m_ID;
		private Guid	m_IDModel;
		private String	m_Name;
		private String	m_Description;
		private Guid	m_IDProjectCommand;

		#region Construction
		internal ModelApplicationViewHistory(DataObjectBase Parent)
			: base(Parent) {
		}
		#endregion

		#region ObjectBase implementation
		internal override void RefreshMember(DataRow dr) {
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_IDModel = DWConvertion.ToGuid(dr["IDModel"]);
			m_Name = (String)dr["Name"];
			// A DBNull Description becomes null and a DBNull IDProjectCommand becomes Guid.Empty;
			// ID, IDModel and Name are converted or cast with no null check.
			if (!(dr["Description"] is System.DBNull)) {
				m_Description = (String)dr["Description"];
			}
			else {
				m_Description = null;
			}
			if (!(dr["IDProjectCommand"] is System.DBNull)) {
				m_IDProjectCommand = DWConvertion.ToGuid(dr["IDProjectCommand"]);
			}
			else {
				m_IDProjectCommand = Guid.Empty;
			}
		}
		#endregion

		#region Properties
		public Guid ID {
			get {
				if(!Loaded) {
					GetMembers();
				}
				return m_ID;
			}
		}
		public Guid IDModel  {
			get {
				if(!Loaded) {
					GetMembers();
				}
				return m_IDModel;
			}
		}
		public String Name {
			get {
				if(!Loaded) {
					GetMembers();
				}
				return m_Name;
			}
		}
		public String Description {
			get {
				if(!Loaded) {
					GetMembers();
				}
				return m_Description;
			}
		}
		public Guid IDProjectCommand {
			get {
				if(!Loaded) {
					GetMembers();
				}
				return m_IDProjectCommand;
			}
		}
		#endregion

	}
}
