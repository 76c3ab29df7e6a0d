/*
 * Holds one history entry that places a model rule in a model cube at an ordinal. RefreshMember
 * reads the three GUIDs and the Ordinal column from a row. Each getter calls GetMembers while
 * Loaded is false before returning its field.
 */
using System;
using System.Data;

namespace AlnoLix.Tree 
{
	public class ModelCubeRuleHistory: HistoryBase
	{
  		#region Initialization

		private Guid m_ID;
		private Guid m_IDModelCube;
		private Guid m_IDModelRule;
		private int m_Ordinal;

		#endregion
  		#region Constructors
		internal ModelCubeRuleHistory(DataObjectBase Parent): base(Parent)
		{
		}
		#endregion
  		#region Properties

		internal override void RefreshMember(DataRow dr)
		{
			m_ID = Tools.DWConvertion.ToGuid(dr["ID"]);
			m_IDModelCube = Tools.DWConvertion.ToGuid(dr["IDModelCube"]);
			m_IDModelRule = Tools.DWConvertion.ToGuid(dr["IDModelRule"]);
			// Convert.ToInt32 takes any numeric column type; DBNull throws InvalidCastException.
			m_Ordinal = Convert.ToInt32(dr["Ordinal"]);
		}
  		public Guid ID 
		{
			get 
			{
				if (!Loaded) GetMembers();
				return m_ID;
			}
		}
  		public Guid IDModelCube 
		{
			get 
			{
				if (!Loaded) GetMembers();
				return m_IDModelCube;
			}
		}
  		public Guid IDModelRule 
		{
			get 
			{
				if (!Loaded) GetMembers();
				return m_IDModelRule;
			}
		}
  		public int Ordinal 
		{
			get 
			{
				if (!Loaded) GetMembers();
				return m_Ordinal;
			}
		}
		#endregion
	}
}
