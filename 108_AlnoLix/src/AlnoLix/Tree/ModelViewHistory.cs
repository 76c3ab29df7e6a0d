/*
 * Keeps a view history row with ID, model id, name, description and an optional project command
 * id. RefreshMember fills the fields from a DataRow, and each getter calls GetMembers first while
 * Loaded is false.
 */
using System;
using System.Data;
using AlnoLix.Configuration;

namespace AlnoLix.Tree
{
	/// <summary>
	/// DataObjectHistory implementation of object type ModelViewHistory.
	/// </summary>
	public class ModelViewHistory : HistoryBase
	{
		private Guid m_ID;
		private Guid m_IDModel;
		private string m_Name;
		private string m_Description;
		private Guid m_IDProjectCommand;
		
		internal ModelViewHistory(DataObjectBase Parent) : base(Parent)
		{}
		
		#region internals
		
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = AlnoLix.Tools.DWConvertion.ToGuid(((DataRow)dr)["ID"]);
			m_IDModel = AlnoLix.Tools.DWConvertion.ToGuid(((DataRow)dr)["IDModel"]);
			// Name is cast without a DBNull check, so a DBNull value throws InvalidCastException.
			m_Name = (string)((DataRow)dr)["Name"];
			if(!(((DataRow)dr)["Description"] is DBNull))
			   m_Description = (string)((DataRow)dr)["Description"];
			else m_Description = null;
			// A DBNull project command becomes Guid.Empty, and a DBNull Description becomes null.
			if(!(((DataRow)dr)["IDProjectCommand"] is DBNull))
			   m_IDProjectCommand = AlnoLix.Tools.DWConvertion.ToGuid(((DataRow)dr)["IDProjectCommand"]);
			   else m_IDProjectCommand = Guid.Empty;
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
		
		public Guid IDModel
		{
			get
			{
				if(!this.Loaded)GetMembers();
				return this.m_IDModel;
			}
		} // IDModel
		
		public string Name
		{
			get
			{
				if(!this.Loaded)GetMembers();
				return this.m_Name;
			}
		} // Name
		
		public string Description
		{
			get
			{
				if(!this.Loaded)GetMembers();
				return this.m_Description;
			}
		} // Description
		
		public Guid IDProjectCommand
		{
			get
			{
				if(!this.Loaded)GetMembers();
				return this.m_IDProjectCommand;
			}
		} // IDProjectCommand
		
	} // ModelViewHistory
} // AlnoLix.Tree
