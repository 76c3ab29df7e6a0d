using AlnoLix.ObjectModel;
using EltaNor.Common;
using EltaNor.DatabaseInterfaces;
using EltaNor.DatabaseObjectModel;
using EltaNor.DatabaseObjectModel.Olap;


namespace Torvodex.Olap.ObjectModel
{
   /// <summary>
   /// Summary description for ILevel.
   /// </summary>
   public interface ILevel : IOlapObject, IRefreshable
   {
      /// <summary>
      /// Gets parent hierarchy
      /// </summary>
      IHierarchy Parent
      {
         get;
      }

      /// <summary>
      /// Gets 1-based level number
      /// </summary>
      int Number
      {
         get;
      }

      /// <summary>
      /// Gets level cardinality
      /// </summary>
      long Cardinality
      {
         get;
      }
      
      /// <summary>
      /// Gets collection of members.
      /// Even HPAs can opearte with collections that derived from Recordset object.
      /// The only way to have to access member properties of the recordset is to use string names.
      /// </summary>
      IMemberDataReader Members  
      { 
         get; 
      }

      /// <summary>
      /// Gets level's member properties.
      /// </summary>
      IMemberProperties MemberProperties
      {
         get;
      }
   }
}
