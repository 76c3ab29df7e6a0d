/*
 * Keeps a history row for a parent/child relation. RefreshMember copies the ID, IDParent and
 * IDChild columns through DWConvertion.ToGuid. Each getter calls GetMembers first while Loaded is
 * false.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Oracle.DataAccess.Client;
using AlnoLix.Configuration;

namespace AlnoLix.Tree
{
	/// <summary>
	/// DataObjectHistory implementation of object type ModelMemberRelationHistory.
	/// </summary>
	public class ModelMemberRelationHistory : HistoryBase
	{
		private Guid m_ID;
		private Guid m_IDParent;
		private Guid m_IDChild;
		internal ModelMemberRelationHistory(DataObjectBase Parent) : base(Parent)
		{}
		
		#region internals
		
		internal override void RefreshMember(DataRow dr)
		{
			// All three columns go straight to ToGuid with no DBNull branch. A column missing from
			// the row makes the DataRow indexer throw ArgumentException.
			m_ID = AlnoLix.Tools.DWConvertion.ToGuid(((DataRow)dr)["ID"]);
			m_IDParent = AlnoLix.Tools.DWConvertion.ToGuid(((DataRow)dr)["IDParent"]);
			m_IDChild = AlnoLix.Tools.DWConvertion.ToGuid(((DataRow)dr)["IDChild"]);
		} // RefreshMember
		
		#endregion // internals
		
		public Guid ID
		{
			get
			{
				if(!this.Loaded)GetMembers();
				return this.m_ID;
			}
		} // ID
		
		public Guid IDParent
		{
			get
			{
				if(!this.Loaded)GetMembers();
				return this.m_IDParent;
			}
		} // IDParent
		
		public Guid IDChild
		{
			get
			{
				if(!this.Loaded)GetMembers();
				return this.m_IDChild;
			}
		} // IDChild
		
	} // ModelMemberRelationHistory
} // AlnoLix.Tree
