/*
 * Holds one read-only past version of the link between a model dimension and an attribute table.
 * RefreshMember copies the row into four fields using the ModelDimensionAttributeTable column
 * constants, and every getter calls GetMembers while Loaded is false before returning its field.
 */
using System;
using AlnoLix.Tree;
using AlnoLix.ServerAPI;
using AlnoLix.Tools;
using System.Data;


namespace AlnoLix.Tree
{

	/// <summary>
	/// One ModelDimensionAttributeTableHistory object 
	/// </summary>
	public class ModelDimensionAttributeTableHistory : HistoryBase
    {
		#region Betlgen Members
		private Guid m_ID;
		private Guid m_IDModelDimension;
		private Guid m_IDModelAttributeTable;
		private int m_Ordinal;
		#endregion // End Betlgen Members

		#region Betlgen Methodes
		// Constructor and primary startup
		internal ModelDimensionAttributeTableHistory(DataObjectBase Parent) : base(Parent){}

		// Sets all object members from the incoming data row
		internal override void RefreshMember(DataRow dr)
		{
			// The column names come from ModelDimensionAttributeTable, so a history row must carry
			// the same column names as the live rows, or the DataRow indexer fails.
			m_ID = DWConvertion.ToGuid(dr[ModelDimensionAttributeTable.MEMBER_ID]);
			m_IDModelDimension = DWConvertion.ToGuid(dr[ModelDimensionAttributeTable.MEMBER_IDMODELDIMENSION]);
			m_IDModelAttributeTable = DWConvertion.ToGuid(dr[ModelDimensionAttributeTable.MEMBER_IDMODELATTRIBUTETABLE]);
			// Convert.ToInt32 turns any numeric column type into an int and throws
			// InvalidCastException on DBNull.
			m_Ordinal = Convert.ToInt32(dr[ModelDimensionAttributeTable.MEMBER_ORDINAL]);
		}
		#endregion	// End Betlgen Methodes

		#region Data Properties
		public Guid ID 
		{ 
			get 
            {
                // This lazy-load guard is shared by all four getters.
                if (!this.Loaded)
                    this.GetMembers();

				return m_ID;
            } 
		}

		public Guid IDModelDimension 
		{ 
			get 
            {
                if (!this.Loaded)
                    this.GetMembers();

				return m_IDModelDimension;
            } 
		}

		public Guid IDModelAttributeTable 
		{ 
			get 
            {
                if (!this.Loaded)
                    this.GetMembers();

				return m_IDModelAttributeTable;
            } 
		}

		public int Ordinal 
		{ 
			get 
            {
                if (!this.Loaded)
                    this.GetMembers();

				return m_Ordinal;
            } 
		}

		#endregion // End Data Properties
	}
}
