/*
 * Keeps one history row for an import/export column with ID, parent ID, name, description, start
 * and width. RefreshMember copies a DataRow into the private fields. Each public getter first
 * calls GetMembers while Loaded is false, then returns its field. Only getters are exposed, so the
 * values change only through RefreshMember.
 */
using System;
using System.Data;
using AlnoLix.Configuration;

namespace AlnoLix.Tree
{
	/// <summary>
	/// DataObjectHistory implementation of object type ModelImportExportColumnHistory.
	/// </summary>
	public class ModelImportExportColumnHistory : HistoryBase
	{
		private Guid m_ID;
		private Guid m_IDModelImportExport;
		private string m_Name;
		private string m_Description;
		/// <summary>
		/// Starting and Width are created once and then reused. RefreshMember either sets Value or
		/// calls SetNull on these same instances; it never replaces them.
		/// </summary>
		private IntValue m_Starting = new IntValue(IntValue.DefaultValue, false);
		private IntValue m_Width = new IntValue(IntValue.DefaultValue, false);
		internal ModelImportExportColumnHistory(DataObjectBase Parent) : base(Parent)
		{}
		
		#region internals
		
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = AlnoLix.Tools.DWConvertion.ToGuid(((DataRow)dr)["ID"]);
			m_IDModelImportExport = AlnoLix.Tools.DWConvertion.ToGuid(((DataRow)dr)["IDModelImportExport"]);
			// Name is cast straight to string, so a DBNull in that column makes the cast throw
			// InvalidCastException. Description, Starting and Width map DBNull to null instead.
			m_Name = (string)((DataRow)dr)["Name"];
			if(!(((DataRow)dr)["Description"] is DBNull))
			   m_Description = (string)((DataRow)dr)["Description"];
			else m_Description = null;
			// Convert.ToInt32 accepts whatever numeric type the provider returns; for example, a
			// long or decimal 40 becomes int 40.
			if(!(((DataRow)dr)["Starting"] is DBNull))
			   m_Starting.Value = Convert.ToInt32(((DataRow)dr)["Starting"]);
			else m_Starting.SetNull();
			if(!(((DataRow)dr)["Width"] is DBNull))
			   m_Width.Value = Convert.ToInt32(((DataRow)dr)["Width"]);
			else m_Width.SetNull();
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
		
		public Guid IDModelImportExport
		{
			get
			{
				if(!this.Loaded)GetMembers();
				return this.m_IDModelImportExport;
			}
		} // IDModelImportExport
		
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
		
		public IntValue Starting
		{
			get
			{
				if(!this.Loaded)GetMembers();
				return this.m_Starting;
			}
		} // Starting
		
		public IntValue Width
		{
			get
			{
				if(!this.Loaded)GetMembers();
				return this.m_Width;
			}
		} // Width
		
	} // ModelImportExportColumnHistory
} // AlnoLix.Tree
