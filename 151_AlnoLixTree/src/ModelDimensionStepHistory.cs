/*
 * Holds one read-only snapshot of a model dimension step taken from a history DataRow.
 * RefreshMember copies every column into private fields, turning database nulls into Guid.Empty, a
 * null string or a null IntValue. Each public getter first calls GetMembers when Loaded is false
 * and then returns the stored field. The class has no setters and no write-back path, so its
 * values change only through RefreshMember.
 */
using System;
using System.Data;

using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;


namespace AlnoLix.Tree
{
	// HistoryObject für die Klasse ModelDimensionStep

	
	public class ModelDimensionStepHistory : HistoryBase
	{
		// member
 		private Guid m_ID;
 		private Guid m_IDModelDimension;
 		private int m_Ordinal;
 		private Guid m_IDProjectCommand;
 		private string m_MDXCube;
 		private string m_MDXDimension;
 		private string m_MDXHierarchy;
 		private string m_MDXProperty;
		/// <summary>
		/// IntValue is used instead of int so that a database null can be held as a null state
		/// through SetNull, rather than as a made-up number.
		/// </summary>
		private IntValue m_MDXElementSource = new IntValue(IntValue.DefaultValue, false);

		#region "functions"
		
		// CTor
		internal ModelDimensionStepHistory(DataObjectBase Parent) : base(Parent) {}
		
		/// <summary>
		/// ID, IDModelDimension and Ordinal are converted without a DBNull check, so these columns
		/// must hold values; Convert.ToInt32 throws InvalidCastException on DBNull.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr["ID"]);			
			m_IDModelDimension = DWConvertion.ToGuid(dr["IDModelDimension"]);			
			m_Ordinal = Convert.ToInt32(dr["Ordinal"]);			
			// A null project command is stored as Guid.Empty, so callers must test the getter
			// result against Guid.Empty, not null.
			if (!(dr["IDProjectCommand"] is DBNull))
			{
				m_IDProjectCommand = DWConvertion.ToGuid(dr["IDProjectCommand"]);
			}
			else
			{
				m_IDProjectCommand = Guid.Empty;				
			}
			// Null text columns stay null rather than becoming an empty string, so an empty string
			// and a database null remain distinct.
			if (!(dr["MDXCube"] is DBNull))
			{
				m_MDXCube = ((string)(dr["MDXCube"]));
			}
			else
			{
				m_MDXCube = null;				
			}
			if (!(dr["MDXDimension"] is DBNull))
			{
				m_MDXDimension = ((string)(dr["MDXDimension"]));
			}
			else
			{
				m_MDXDimension = null;				
			}
			if (!(dr["MDXHierarchy"] is DBNull))
			{
				m_MDXHierarchy = ((string)(dr["MDXHierarchy"]));
			}
			else
			{
				m_MDXHierarchy = null;				
			}
			if (!(dr["MDXProperty"] is DBNull))
			{
				m_MDXProperty = ((string)(dr["MDXProperty"]));
			}
			else
			{
				m_MDXProperty = null;				
			}
			// Convert.ToInt32 accepts any numeric column type that fits in an int; a null goes
			// through SetNull so the IntValue reports no value.
			if (!(dr["MDXElementSource"] is DBNull))
			{
				m_MDXElementSource.Value = Convert.ToInt32(dr["MDXElementSource"]);
			}
			else
			{
				m_MDXElementSource.SetNull();				
			}
		}

		// Eigenschafts-Accessoren
		
		
		public Guid ID
		{
			get
			{
				// The same pattern repeats in every getter: until Loaded is true, reading a
				// property triggers GetMembers, so the first read of any property can cost a
				// database round trip.
				if (!Loaded)
				{
					GetMembers();
				}
				return m_ID;
			}
		}

		public Guid IDModelDimension
		{
			get
			{
				if (!Loaded)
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
				if (!Loaded)
				{
					GetMembers();
				}
				return m_Ordinal;
			}
		}

		public Guid IDProjectCommand
		{
			get
			{
				if (!Loaded)
				{
					GetMembers();
				}
				return m_IDProjectCommand;
			}
		}

		public string MDXCube
		{
			get
			{
				if (!Loaded)
				{
					GetMembers();
				}
				return m_MDXCube;
			}
		}

		public string MDXDimension
		{
			get
			{
				if (!Loaded)
				{
					GetMembers();
				}
				return m_MDXDimension;
			}
		}

		public string MDXHierarchy
		{
			get
			{
				if (!Loaded)
				{
					GetMembers();
				}
				return m_MDXHierarchy;
			}
		}

		public string MDXProperty
		{
			get
			{
				if (!Loaded)
				{
					GetMembers();
				}
				return m_MDXProperty;
			}
		}
		public IntValue MDXElementSource
		{
			get
			{
				if (!Loaded)
				{
					GetMembers();
				}
				return m_MDXElementSource;
			}
		}
		#endregion "functions"
	}
}
