using EltaNor.CommonObjectModel;
using AlnoLix.ObjectModel;

namespace Torvodex.Olap.ObjectModel
{
	/// <summary>
	/// Defines the KPI folder interface.
	/// </summary>
   public interface IKpiFolder : IOlapObject, IRefreshable
   {
      /// <summary>
      /// Gets parent
      /// </summary>
      IKpiFolder Parent
      {
         get;
      }

      /// <summary>
      /// Gets folder collection
      /// </summary>
      IKpiFolders Folders
      {
         get;
      }

      /// <summary>
      /// Gets Kpi collection
      /// </summary>
      IKpis Kpis
      {
         get;
      }
   }
}
