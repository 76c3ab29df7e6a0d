/*
 * Holds one historical snapshot of a model cube step. RefreshMember copies a DataRow's columns
 * into private fields. Each public getter first calls the inherited GetMembers when Loaded is
 * false, then returns the stored field. There are no setters, so values change only through
 * RefreshMember.
 */
using System;
using System.Data;

using AlnoLix.Tools;
using AlnoLix.Resource;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Summary description for ModelCubeStepHistory.
	/// </summary>
	public class ModelCubeStepHistory : HistoryBase
	{


		private System.Guid m_ID;
		private int m_Ordinal;
		private System.Guid m_IDModelCube;
		private System.Guid m_IDProjectCommand;
		private string m_MDXElementColumnSource;
		private string m_MDXElementRowSource;
		private string m_MDXSlicerMap;

		internal ModelCubeStepHistory(DataObjectBase Parent) : base(Parent) {}
	
		internal override void RefreshMember(DataRow dr)
		{
			// ID, Ordinal and IDModelCube are read without a DBNull check, so the row must carry
			// values in those columns; Convert.ToInt32 throws InvalidCastException on DBNull.
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_Ordinal = System.Convert.ToInt32(dr["Ordinal"]);
			m_IDModelCube = DWConvertion.ToGuid(dr["IDModelCube"]);

			// A missing project command link is kept as Guid.Empty, while the three MDX text
			// columns below map DBNull to a null string.
			if(!(dr["IDProjectCommand"] is DBNull))
				m_IDProjectCommand = DWConvertion.ToGuid(dr["IDProjectCommand"]);
			else
				m_IDProjectCommand = System.Guid.Empty;

			if(!(dr["MDXElementColumnSource"] is DBNull))
				m_MDXElementColumnSource = (string) dr["MDXElementColumnSource"];
			else
				m_MDXElementColumnSource = null;

			if(!(dr["MDXElementRowSource"] is DBNull))
				m_MDXElementRowSource = (string) dr["MDXElementRowSource"];
			else
				m_MDXElementRowSource = null;

			if(!(dr["MDXSlicerMap"] is DBNull))
				m_MDXSlicerMap = (string) dr["MDXSlicerMap"];
			else
				m_MDXSlicerMap = null;

		}
	
		/// <summary>
		/// Every getter follows the same pattern: load on first read, then return the field.
		/// </summary>
		public System.Guid ID 	
		{ 
			get 
			{ 
				if(!this.Loaded)
					this.GetMembers();
				return this.m_ID;
			}
		}
		public int Ordinal 	
		{ 
			get 
			{ 
				if(!this.Loaded)
					this.GetMembers();
				return this.m_Ordinal;
			}
		}
		public System.Guid IDModelCube 	
		{ 
			get 
			{ 
				if(!this.Loaded)
					this.GetMembers();
				return this.m_IDModelCube;
			}
		}
		public System.Guid IDProjectCommand 	
		{ 
			get 
			{ 
				if(!this.Loaded)
					this.GetMembers();
				return this.m_IDProjectCommand;
			}
		}
		public string MDXElementColumnSource 	
		{ 
			get 
			{ 
				if(!this.Loaded)
					this.GetMembers();
				return this.m_MDXElementColumnSource;
			}
		}
		public string MDXElementRowSource 	
		{ 
			get 
			{ 
				if(!this.Loaded)
					this.GetMembers();
				return this.m_MDXElementRowSource;
			}
		}
		public string MDXSlicerMap 	
		{ 
			get 
			{ 
				if(!this.Loaded)
					this.GetMembers();
				return this.m_MDXSlicerMap;
			}
		}
	}
}
