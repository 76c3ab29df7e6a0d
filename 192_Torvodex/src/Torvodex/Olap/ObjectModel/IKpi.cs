using EltaNor.CommonObjectModel;
using AlnoLix.ObjectModel;


namespace Torvodex.Olap.ObjectModel
{
	/// <summary>
   /// Summary description for IKpi.
	/// </summary>
   public interface IKpi : IOlapObject, IRefreshable
   {
      /// <summary>
      /// Gets parent KPI.
      /// </summary>
      IKpi Parent
      {
         get;
      }
      
      /// <summary>
      /// Gets parent cube.
      /// </summary>
      ICube Cube
      {
         get;
      }

      /// <summary>
      /// Gets display folder.
      /// </summary>
      IKpiFolder DisplayFolder
      {
         get;
      }

      /// <summary>
      /// Gets KPI graphic measurement for the Status function.
      /// </summary>
      StatusGraphic StatusGraphic
      {
         get;
      }

      /// <summary>
      /// Gets an enumeration designating the graphic to be returned.
      /// </summary>
      TrendGraphic TrendGraphic
      {
         get;
      }
   }
}
