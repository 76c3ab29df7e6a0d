/*
 * Holds one historical snapshot of a cube-to-dimension link read from a DataRow. RefreshMember
 * copies the columns into fields, and each getter calls the inherited GetMembers while Loaded is
 * false before returning its field.
 */
using System;
using System.Data;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Summary description for ModelCubeDimensionHistory.
	///</summary>
	public class ModelCubeDimensionHistory : HistoryBase
	{
		private Guid  m_ID;
		private Guid  m_IDModelCube;
		private Guid  m_IDModelDimension;
		private int m_Ordinal;
		private bool m_IsMeasure;
		private bool m_OmitForCellNotes;


		internal ModelCubeDimensionHistory(DataObjectBase Parent) : base(Parent)
		{
		
		}

		/// <summary>
		/// No column is checked for DBNull here. Convert.ToInt32 on a DBNull Ordinal throws
		/// InvalidCastException, and the Guid and flag columns depend on how DWConvertion handles
		/// such values.
		/// </summary>
		internal override void RefreshMember(DataRow dr) 
		{
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_IDModelCube = DWConvertion.ToGuid(dr["IDModelCube"]);
			m_IDModelDimension = DWConvertion.ToGuid(dr["IDModelDimension"]);
			m_Ordinal = Convert.ToInt32(dr["Ordinal"]);
			m_IsMeasure = DWConvertion.ToBoolean(dr["IsMeasure"]); 
			m_OmitForCellNotes = DWConvertion.ToBoolean(dr["OmitForCellNotes"]);	
		}

		#region Properties
		public Guid ID 
		{
			get 
			{
				if(Loaded == false) 
				{
					GetMembers();
				}
				return m_ID;
			}
		}

		public Guid IDModelCube 
		{
			get 
			{
				if(Loaded == false) 
				{
					GetMembers();
				}
				return m_IDModelCube;
			}
		}

		public Guid IDModelDimension 
		{
			get 
			{
				if(Loaded == false) 
				{
					GetMembers();
				}
				return m_IDModelDimension;
			}
		}

		public int Ordinal 
		{
			get 
			{
				if(Loaded == false) 
				{
					GetMembers();
				}
				return m_Ordinal;
			}
		}

		public bool IsMeasure 
		{
			get 
			{
				if(Loaded == false) 
				{
					GetMembers();
				}
				return m_IsMeasure;
			}
		}

		public bool OmitForCellNotes 
		{
			get 
			{
				if(Loaded == false) 
				{ 
					GetMembers();               
				}
				return m_OmitForCellNotes;
			}
		}

		#endregion


	}
}
