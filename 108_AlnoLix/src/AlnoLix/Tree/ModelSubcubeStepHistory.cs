/*
 * Keeps a history row for a subcube step: its ordinal, the owning subcube, an optional project
 * command and three MDX text columns. RefreshMember copies the DataRow into fields, and each
 * getter first calls GetMembers while Loaded is false.
 */
using System;
using System.Data;

namespace AlnoLix.Tree
{
	/// <summary>
	/// DataObjectHistory implementation of object type ModelSubcubeStepHistory.
	/// </summary>
	public class ModelSubcubeStepHistory : HistoryBase
	{
		private Guid m_ID;
		private int m_Ordinal;
		private Guid m_IDModelSubcube;
		private Guid m_IDProjectCommand;
		private string m_MDXElementColumnSource;
		private string m_MDXElementRowSource;
		private string m_MDXSlicerMap;
		internal ModelSubcubeStepHistory(DataObjectBase Parent) : base(Parent)
		{}
		
		#region internals
		
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr["ID"]);
			// Ordinal has no DBNull branch, so Convert.ToInt32 on DBNull throws
			// InvalidCastException. A decimal 3, for example, becomes 3.
			m_Ordinal = Convert.ToInt32(dr["Ordinal"]);
			m_IDModelSubcube = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDModelSubcube"]);
			// DBNull for IDProjectCommand becomes Guid.Empty, while the three MDX columns become
			// null.
			if(!(dr["IDProjectCommand"] is DBNull))
			   m_IDProjectCommand = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDProjectCommand"]);
			   else m_IDProjectCommand = Guid.Empty;
			if(!(dr["MDXElementColumnSource"] is DBNull))
			   m_MDXElementColumnSource = (string)dr["MDXElementColumnSource"];
			else m_MDXElementColumnSource = null;
			if(!(dr["MDXElementRowSource"] is DBNull))
			   m_MDXElementRowSource = (string)dr["MDXElementRowSource"];
			else m_MDXElementRowSource = null;
			if(!(dr["MDXSlicerMap"] is DBNull))
			   m_MDXSlicerMap = (string)dr["MDXSlicerMap"];
			else m_MDXSlicerMap = null;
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
		
		public int Ordinal
		{
			get
			{
				if(!this.Loaded)GetMembers();
				return this.m_Ordinal;
			}
		} // Ordinal
		
		public Guid IDModelSubcube
		{
			get
			{
				if(!this.Loaded)GetMembers();
				return this.m_IDModelSubcube;
			}
		} // IDModelSubcube
		
		public Guid IDProjectCommand
		{
			get
			{
				if(!this.Loaded)GetMembers();
				return this.m_IDProjectCommand;
			}
		} // IDProjectCommand
		
		public string MDXElementColumnSource
		{
			get
			{
				if(!this.Loaded)GetMembers();
				return this.m_MDXElementColumnSource;
			}
		} // MDXElementColumnSource
		
		public string MDXElementRowSource
		{
			get
			{
				if(!this.Loaded)GetMembers();
				return this.m_MDXElementRowSource;
			}
		} // MDXElementRowSource
		
		public string MDXSlicerMap
		{
			get
			{
				if(!this.Loaded)GetMembers();
				return this.m_MDXSlicerMap;
			}
		} // MDXSlicerMap
		
	} // ModelSubcubeStepHistory
} // AlnoLix.Tree
