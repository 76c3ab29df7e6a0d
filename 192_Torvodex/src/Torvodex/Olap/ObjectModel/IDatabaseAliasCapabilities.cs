using EltaNor.DatabaseObjectModel;

namespace Torvodex.Olap.ObjectModel
{
	/// <summary>
	/// Defines the database alias capabilities interface.
	/// </summary>
   public interface IDatabaseAliasCapabilities
   {
      /// <summary>
      /// Gets calculations capability.
      /// </summary>
      bool HasCalculations 
      { 
         get;
      }

      /// <summary>
      /// Gets subtotals capability.
      /// </summary>
      bool HasSubtotals 
      { 
         get;
      }

      /// <summary>
      /// Gets exception rages capability.
      /// </summary>
      bool HasExceptionRanges 
      { 
         get;
      }

      /// <summary>
      /// Gets presentations capability.
      /// </summary>
      bool HasPresentation 
      { 
         get;
      }

      /// <summary>
      /// Gets ranking capability.
      /// </summary>
      bool HasRanking 
      { 
         get;
      }

      /// <summary>
      /// Gets kpis capability.
      /// </summary>
      bool HasKPIs 
      { 
         get;
      }

      /// <summary>
      /// Gets capability that allows to invert a hierarchy.
      /// </summary>
      bool CanInvertHierarchy 
      { 
         get;
      }

      /// <summary>
      /// Gets capability that allows to sort by unique names.
      /// </summary>
      bool CanSortByUniqueName 
      { 
         get;
      }

      /// <summary>
      /// Gets capability that allows to sort by properties.
      /// </summary>
      bool CanSortByProperty 
      { 
         get;
      }

      /// <summary>
      /// Gets capability to determine leafs based on hierarchical flags.
      /// </summary>
      bool HasDescendantsFlagLeaves
      {
         get;
      }

      /// <summary>
      /// Gets capability that allows to filter by unique names.
      /// </summary>
      bool CanFilterByUniqueName 
      { 
         get;
      }

      /// <summary>
      /// Gets capability that allows to filter by captions.
      /// </summary>
      bool CanFilterByCaption 
      { 
         get;
      }

      /// <summary>
      /// Gets capability that allows to filter by properties.
      /// </summary>
      bool CanFilterByProperty 
      { 
         get;
      }

      /// <summary>
      /// Gets capability that allows to filter by wildcards.
      /// </summary>
      bool CanFilterByWildcard 
      { 
         get;
      }

      /// <summary>
      /// Gets capability that allows to filter by regular expressions.
      /// </summary>
      bool CanFilterByRegularExpression 
      { 
         get;
      }

      /// <summary>
      /// Gets capability that allows to filter by date.
      /// </summary>
      bool CanFilterByDate 
      { 
         get;
      }

      /// <summary>
      /// Gets capability that allows to filter by number.
      /// </summary>
      bool HasFilterTypeNumber 
      { 
         get;
      }

      /// <summary>
      /// Gets capability that allows to sort numbers.
      /// </summary>
      bool HasSortingDataTypeNumber 
      { 
         get;
      }

      /// <summary>
      /// Gets capability that allows to sort dates.
      /// </summary>
      bool HasSortingDataTypeDate 
      { 
         get;
      }

      /// <summary>
      /// Gets capability that allows to retrieve member key property.
      /// </summary>
      bool HasPropertyKEY 
      { 
         get;
      }

      /// <summary>
      /// Gets capability that allows to retrieve member name property.
      /// </summary>
      bool HasPropertyNAME 
      { 
         get;
      }

      /// <summary>
      /// Gets capability that allows to retrieve member ID property.
      /// </summary>
      bool HasPropertyID 
      { 
         get;
      }

      /// <summary>
      /// Gets capability that always breaks hierarchies.
      /// </summary>
      bool BreakHierarchyAlwaysOn 
      { 
         get;
      }

      /// <summary>
      /// Gets capability that allows to recalculate hierarchi without empty elements
      /// </summary>
      bool CanSupressEmptyElements
      {
         get;
      }
   }
}
