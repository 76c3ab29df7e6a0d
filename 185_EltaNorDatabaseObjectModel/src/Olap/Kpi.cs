/*
 * Holds one cube KPI as a fixed set of strings plus a reference to its owning cube. The internal
 * constructor passes name, caption and description to the OlapObject base and copies every other
 * argument into a private field. Each public getter returns its field unchanged, and nothing in
 * the class writes a field after construction. Type always reports OlapObjectType.KPI.
 */
using System;

using EltaNor.DatabaseInterfaces;

namespace EltaNor.DatabaseObjectModel.Olap
{ 

	/// <summary>
	/// Description of KPI.
	/// </summary>
	internal class KPI : OlapObject, IKPI
	{
		#region private variables
		
		/// <summary>
		/// Holds the owning cube object; despite the prefix it is an ICube reference, not a string.
		/// </summary>
		private ICube m_sParentCube;
		private string m_sMeasureGroup;
		private string m_sDisplayFolder;
		private string m_sValue;
		private string m_sGoal;
		private string m_sStatus;
		private string m_sTrend;
		private string m_sStatusGraphics;
		private string m_sTrendGraphics;
		private string m_sWeight;
		private string m_sCurrentTimeMember;
		private string m_sParentKPIName;
		private string m_sAnnotations;
		
		#endregion
		
		#region protected methods
		
		/// <summary>
		/// Arguments are stored without checks, so a null string is kept and later returned as
		/// null. The order is positional: KPIValue feeds Value, and displayFolder comes last even
		/// though its field is declared third, so callers must match this sequence exactly.
		/// </summary>
		internal KPI(ICube cube, 
		             string name, 
		             string caption, 
		             string description, 
		             string measureGroup, 
		             string KPIValue, 
		             string goal, 
		             string status, 
		             string trend, 
		             string statusGraphics, 
		             string trendGraphics, 
		             string weight, 
		             string currentTimeMember, 
		             string parentKPIName, 
		             string annotations, 
		             string displayFolder)
			: base(name, caption, description)
		{
			m_sParentCube = cube;
			m_sMeasureGroup = measureGroup;
			m_sValue = KPIValue;
			m_sGoal = goal;
			m_sStatus = status;
			m_sTrend = trend;
			m_sStatusGraphics = statusGraphics;
			m_sTrendGraphics = trendGraphics;
			m_sWeight = weight;
			m_sCurrentTimeMember = currentTimeMember;
			m_sParentKPIName = parentKPIName;
			m_sAnnotations = annotations;
			m_sDisplayFolder = displayFolder;
		}

        /// <summary>
        /// Gets OlapObjectType of object.
        /// </summary>
        public override OlapObjectType Type
        {
            // A fixed tag, so code that switches on Type can tell a KPI apart from other
            // OlapObject kinds without a cast.
            get { return OlapObjectType.KPI; }
        }
		#endregion

		#region public methods

		public ICube ParentCube
		{
			get
			{
				return m_sParentCube;
			}
		}

		public string MeasureGroup
		{
			get
			{
				return m_sMeasureGroup;
			}
		}

		public string DisplayFolder
		{
			get
			{
				return m_sDisplayFolder;
			}
		}

		public string Value
		{
			get
			{
				return m_sValue;
			}
		}

		public string Goal
		{
			get
			{
				return m_sGoal;
			}
		}

		public string Status
		{
			get
			{
				return m_sStatus;
			}
		}

		public string Trend
		{
			get
			{
				return m_sTrend;
			}
		}

		public string StatusGraphics
		{
			get
			{
				return m_sStatusGraphics;
			}
		}

		public string TrendGraphics
		{
			get
			{
				return m_sTrendGraphics;
			}
		}

		public string Weight
		{
			get
			{
				return m_sWeight;
			}
		}

		public string CurrentTimeMember
		{
			get
			{
				return m_sCurrentTimeMember;
			}
		}

		public string ParentKPIName
		{
			get
			{
				return m_sParentKPIName;
			}
		}

		public string Annotations
		{
			get
			{
				return m_sAnnotations;
			}

		}
		
		#endregion

		
	}
}
