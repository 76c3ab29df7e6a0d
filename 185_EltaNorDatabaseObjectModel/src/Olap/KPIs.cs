using System.Collections;

using EltaNor.DatabaseInterfaces;

namespace EltaNor.DatabaseObjectModel.Olap
{ 
	/// <summary>
	/// Description of KPI collections.
	/// </summary>
	internal class KPIs : ArrayList, IKPIs
	{
		#region public methods
		
		public KPIs()
		{
		}

		#endregion
	}
}
