/*
 * Read-only history snapshot of a model subcube. RefreshMember copies eight columns from a
 * DataRow: Guids through DWConvertion.ToGuid, flags through DWConvertion.ToBoolean, Name by a
 * direct string cast, and Description and Definition with DBNull mapped to null. Each getter calls
 * GetMembers while Loaded is false, so the fields are read on first access.
 */
using System;
using System.Data;
using ZalneZa.Common.Application;

namespace AlnoLix.Tree
{
    /// <summary>
    /// Model history for modelsubcube
    /// </summary>
    [Serializable]
    public class ModelSubcubeHistory: HistoryBase
    {
		private Guid m_ID;
		private Guid m_IDModelCube;
		private string m_Name;
		private string m_Description;
		private bool m_UseZeroOut;
		private bool m_FactFill;
		private string m_Definition;
		private bool m_FillCheck;

		internal ModelSubcubeHistory(DataObjectBase Parent): base(Parent)
        {
        }

        internal override void RefreshMember(DataRow dr)
        {
            m_ID = Tools.DWConvertion.ToGuid(dr["ID"]);
            m_IDModelCube = Tools.DWConvertion.ToGuid(dr["IDModelCube"]);
            m_Name = (string)dr["Name"];
            // Description and Definition may be stored as DBNull, which becomes null here. Name
            // has no such check, so it expects a string value in the row.
            if (!(dr["Description"] is DBNull)) m_Description = (string)dr["Description"]; else m_Description = null;
            m_UseZeroOut = Tools.DWConvertion.ToBoolean(dr["UseZeroOut"]);
            m_FactFill = Tools.DWConvertion.ToBoolean(dr["FactFill"]);
            if (!(dr["Definition"] is DBNull)) m_Definition = (string)dr["Definition"]; else m_Definition = null;
            m_FillCheck = Tools.DWConvertion.ToBoolean(dr["FillCheck"]);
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

		public string Name
		{
			get 
			{ 
				if (!Loaded) GetMembers();
				return m_Name;
			}
		}

		public string Description
		{
			get 
			{ 
				if (!Loaded) GetMembers();
				return m_Description;
			}
		}

		public bool UseZeroOut
		{
			get 
			{ 
				if (!Loaded) GetMembers();
				return m_UseZeroOut;
			}
		}

		public bool FactFill
		{
			get 
			{ 
				if (!Loaded) GetMembers();
				return m_FactFill;
			}
		}

		public string Definition
		{
			get 
			{ 
				if (!Loaded) GetMembers();
				return m_Definition;
			}
		}

		public bool FillCheck
		{
			get 
			{ 
				if (!Loaded) GetMembers();
				return m_FillCheck;
			}
		}
    }
}
