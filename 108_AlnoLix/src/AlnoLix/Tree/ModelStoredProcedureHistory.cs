/*
 * Keeps a stored procedure history row with ID, model id, name, description and two statement ids.
 * RefreshMember copies the DataRow into fields, and each getter calls GetMembers first while
 * Loaded is false.
 */
using System;
using System.Data;
using AlnoLix.Configuration;

namespace AlnoLix.Tree
{
	/// <summary>
	/// DataObjectHistory implementation of object type ModelStoredProcedureHistory.
	/// </summary>
	public class ModelStoredProcedureHistory : HistoryBase
	{
		private Guid m_ID;
		private Guid m_IDModel;
		private string m_Name;
		private string m_Description;
		private Guid m_IDStatement;
		private Guid m_IDProtocolStatement;
		internal ModelStoredProcedureHistory(DataObjectBase Parent) : base(Parent)
		{}
		
		#region internals
		
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = AlnoLix.Tools.DWConvertion.ToGuid(((DataRow)dr)["ID"]);
			m_IDModel = AlnoLix.Tools.DWConvertion.ToGuid(((DataRow)dr)["IDModel"]);
			// Name has no DBNull branch, so a DBNull there makes the string cast throw
			// InvalidCastException.
			m_Name = (string)((DataRow)dr)["Name"];
			if(!(((DataRow)dr)["Description"] is DBNull))
			   m_Description = (string)((DataRow)dr)["Description"];
			else m_Description = null;
			// Because Guid is a value type, a DBNull statement id becomes Guid.Empty rather than
			// null. IDProtocolStatement is handled the same way.
			if(!(((DataRow)dr)["IDStatement"] is DBNull))
			   m_IDStatement = AlnoLix.Tools.DWConvertion.ToGuid(((DataRow)dr)["IDStatement"]);
			   else m_IDStatement = Guid.Empty;
			if(!(((DataRow)dr)["IDProtocolStatement"] is DBNull))
			   m_IDProtocolStatement = AlnoLix.Tools.DWConvertion.ToGuid(((DataRow)dr)["IDProtocolStatement"]);
			   else m_IDProtocolStatement = Guid.Empty;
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
		
		public Guid IDStatement
		{
			get
			{
				if(!this.Loaded)GetMembers();
				return this.m_IDStatement;
			}
		} // IDStatement
		
		public Guid IDProtocolStatement
		{
			get
			{
				if(!this.Loaded)GetMembers();
				return this.m_IDProtocolStatement;
			}
		} // IDProtocolStatement
		
	} // ModelStoredProcedureHistory
} // AlnoLix.Tree
