/*
 * Represents one read-only past version of a model cube dimension. RefreshMember copies a data row
 * into private fields using the ModelCubeDimension column constants. Each property getter calls
 * GetMembers while Loaded is false before returning its field. There are no setters, so these
 * values change only through RefreshMember.
 */
using System;
using AlnoLix.Tree;
using AlnoLix.ServerAPI;
using AlnoLix.Tools;
using System.Data;


namespace AlnoLix.Tree
{

	/// <summary>
	/// One ModelCubeDimensionHistory object 
	/// </summary>
	public class ModelCubeDimensionHistory : HistoryBase
    {
		#region Betlgen Members
		private Guid m_ID;
		private Guid m_IDModelCube;
		private Guid m_IDModelDimension;
		/// <summary>
		/// Ordinal is stored as read from the row; this class does not check its range.
		/// </summary>
		private int m_Ordinal;
		private bool m_IsMeasure;
		private bool m_OmitForCellNotes;
		#endregion // End Betlgen Members

		#region Betlgen Methodes
		// Constructor and primary startup
		internal ModelCubeDimensionHistory(DataObjectBase Parent) : base(Parent){}

		// Sets all object members from the incoming data row
		internal override void RefreshMember(DataRow dr)
		{
			// ID and the two link columns go through DWConvertion.ToGuid and the two flags through
			// DWConvertion.ToBoolean; only Ordinal uses Convert.ToInt32, which throws
			// InvalidCastException on DBNull.
			m_ID = DWConvertion.ToGuid(dr[ModelCubeDimension.MEMBER_ID]);
			m_IDModelCube = DWConvertion.ToGuid(dr[ModelCubeDimension.MEMBER_IDMODELCUBE]);
			m_IDModelDimension = DWConvertion.ToGuid(dr[ModelCubeDimension.MEMBER_IDMODELDIMENSION]);
			m_Ordinal = Convert.ToInt32(dr[ModelCubeDimension.MEMBER_ORDINAL]);
			m_IsMeasure = DWConvertion.ToBoolean(dr[ModelCubeDimension.MEMBER_ISMEASURE]);
			m_OmitForCellNotes = DWConvertion.ToBoolean(dr[ModelCubeDimension.MEMBER_OMITFORCELLNOTES]);
		}
		#endregion	// End Betlgen Methodes

		#region Data Properties
		public Guid ID 
		{ 
			get 
            {
                // This is the same lazy-load guard as in every getter here: reading any property
                // while Loaded is false calls GetMembers first.
                if (!this.Loaded)
                    this.GetMembers();

				return m_ID;
            } 
		}

		public Guid IDModelCube 
		{ 
			get 
            {
                if (!this.Loaded)
                    this.GetMembers();

				return m_IDModelCube;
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

		public int Ordinal 
		{ 
			get 
            {
                if (!this.Loaded)
                    this.GetMembers();

				return m_Ordinal;
            } 
		}

		public bool IsMeasure 
		{ 
			get 
            {
                if (!this.Loaded)
                    this.GetMembers();

				return m_IsMeasure;
            } 
		}

		public bool OmitForCellNotes 
		{ 
			get 
            {
                if (!this.Loaded)
                    this.GetMembers();

				return m_OmitForCellNotes;
            } 
		}

		#endregion // End Data Properties
	}
}
