/*
 * Holds one read-only history row of a model rule, filled from a DataRow by RefreshMember. Its
 * getters call GetMembers first whenever Loaded is false. Null text columns become null strings,
 * and the two optional links become Guid.Empty. The nullable AleaStyle flag becomes a null-marked
 * BoolValue, so callers must check each of these forms in its own way.
 */
using ZalneZa.Common;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Session;
using AlnoLix.Tree.Script;

using System;
using System.Data;
using AlnoLix.Tools;
using System.Runtime.Serialization.Formatters.Binary;

namespace AlnoLix.Tree
{
	public class ModelRuleHistory : HistoryBase
	{
		private Guid m_ID;
		private Guid m_IDModel;
		private String m_Name;
		private String m_Description;
		private bool m_IsAccelerator;
		private String m_Target;
		private String m_Formula;
		/// <summary>
		/// A BoolValue rather than a bool, so a null AleaStyle column stays distinguishable from
		/// false through SetNull; it starts from BoolValue.DefaultValue.
		/// </summary>
		private BoolValue m_AleaStyle = new BoolValue(BoolValue.DefaultValue, false);
		private Guid m_IDProjectCommand;
		private String m_CellType;
		private Guid m_IDModelRuleGroup;
		
		internal ModelRuleHistory(DataObjectBase Parent) : base(Parent)
		{}
		internal override void RefreshMember(DataRow dr)
		{
			// ID, IDModel, Name and IsAccelerator are read with no DBNull check, so the row needs
			// values there; all other columns are checked and may be null.
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_IDModel = DWConvertion.ToGuid(dr["IDModel"]);
			m_Name = (System.String)dr["Name"];
			if (!(dr["Description"] is System.DBNull))
			{
				m_Description = (System.String)dr["Description"];
            }
			else
			{
				m_Description = null;
			}
			m_IsAccelerator = DWConvertion.ToBoolean(dr["IsAccelerator"]);
			if (!(dr["Target"] is System.DBNull))
			{
				m_Target = (System.String)dr["Target"];
            }
			else
			{
				m_Target = null;
			}
			if (!(dr["Formula"] is System.DBNull))
			{
				m_Formula = (System.String)dr["Formula"];
            }
			else
			{
				m_Formula = null;
			}
			if (!(dr["AleaStyle"] is System.DBNull))
			{
				m_AleaStyle.Value = DWConvertion.ToBoolean(dr["AleaStyle"]);
            }
			else
			{
				m_AleaStyle.SetNull();
			}
			if (!(dr["IDProjectCommand"] is System.DBNull))
			{
				m_IDProjectCommand = DWConvertion.ToGuid(dr["IDProjectCommand"]);
            }
			else
			{
				m_IDProjectCommand = Guid.Empty;
			}
			if (!(dr["CellType"] is System.DBNull))
			{
				m_CellType = (System.String)dr["CellType"];
            }
			else
			{
				m_CellType = null;
			}
			if (!(dr["IDModelRuleGroup"] is System.DBNull))
			{
				// A null rule group link is stored as Guid.Empty, the same marker used for
				// IDProjectCommand, and the getter returns it unchanged.
				m_IDModelRuleGroup = DWConvertion.ToGuid(dr["IDModelRuleGroup"]);
            }
			else
			{
				m_IDModelRuleGroup = Guid.Empty;
			}
		}
		public Guid ID
		{
			get
			{
				// Every getter here follows this pattern: run GetMembers while Loaded is false,
				// then return the stored field.
				if (!Loaded){GetMembers();}
				return m_ID;
			}
		}
		public Guid IDModel
		{
			get
			{
				if (!Loaded){GetMembers();}
				return m_IDModel;
			}
		}
		public String Name
		{
			get
			{
				if (!Loaded){GetMembers();}
				return m_Name;
			}
		}
		public String Description
		{
			get
			{
				if (!Loaded){GetMembers();}
				return m_Description;
			}
		}
		public bool IsAccelerator
		{
			get
			{
				if (!Loaded){GetMembers();}
				return m_IsAccelerator;
			}
		}
		public String Target
		{
			get
			{
				if (!Loaded){GetMembers();}
				return m_Target;
			}
		}
		public String Formula
		{
			get
			{
				if (!Loaded){GetMembers();}
				return m_Formula;
			}
		}
		public BoolValue AleaStyle
		{
			get
			{
				if (!Loaded){GetMembers();}
				return m_AleaStyle;
			}
		}
		public Guid IDProjectCommand
		{
			get
			{
				if (!Loaded){GetMembers();}
				return m_IDProjectCommand;
			}
		}
		public String CellType
		{
			get
			{
				if (!Loaded){GetMembers();}
				return m_CellType;
			}
		}
		public Guid IDModelRuleGroup
		{
			get
			{
				if (!Loaded){GetMembers();}
				return m_IDModelRuleGroup;
			}
		}
	}
}
