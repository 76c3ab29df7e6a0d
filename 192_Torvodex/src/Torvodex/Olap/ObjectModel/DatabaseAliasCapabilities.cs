/*
 * Answers each designer question by reading the alias on every call, so nothing is cached and a
 * change to the alias shows at once. Almost every capability follows whether the alias is OLAP.
 * KPIs and the wildcard and regular-expression filters follow only whether its type is AS. The
 * forced hierarchy break is off for every alias.
 */
namespace Torvodex.Olap.ObjectModel
{
   /// <summary>
   /// What the list and report designers may offer on an alias: the OLAP features on OLAP
   /// aliases; KPIs, wildcard and regular-expression filters (the server extension) on Analysis
   /// Services only.
   /// </summary>
   internal sealed class DatabaseAliasCapabilities : IDatabaseAliasCapabilities
   {
      /// <summary>
      /// Set once by the constructor and read by every property except BreakHierarchyAlwaysOn, so
      /// those properties throw NullReferenceException when it is null.
      /// </summary>
      private DatabaseAlias alias;

      public DatabaseAliasCapabilities(DatabaseAlias _alias)
      {
         alias = _alias;
      }

      private bool IsOlap { get { return alias.IsOlap; } }
      /// <summary>
      /// Checks the type alone and not IsOlap, so the three AS-only capabilities depend on nothing
      /// else.
      /// </summary>
      private bool IsAS { get { return alias.Type == DatabaseAliasType.AS; } }

      public bool HasCalculations { get { return IsOlap; } }
      public bool HasSubtotals { get { return IsOlap; } }
      public bool HasExceptionRanges { get { return IsOlap; } }
      public bool HasPresentation { get { return IsOlap; } }
      public bool HasRanking { get { return IsOlap; } }
      public bool HasKPIs { get { return IsAS; } }
      public bool CanInvertHierarchy { get { return IsOlap; } }
      public bool CanSortByUniqueName { get { return IsOlap; } }
      public bool CanSortByProperty { get { return IsOlap; } }
      public bool HasDescendantsFlagLeaves { get { return IsOlap; } }
      public bool CanFilterByUniqueName { get { return IsOlap; } }
      public bool CanFilterByCaption { get { return IsOlap; } }
      public bool CanFilterByProperty { get { return IsOlap; } }
      public bool CanFilterByWildcard { get { return IsAS; } }
      public bool CanFilterByRegularExpression { get { return IsAS; } }
      public bool CanFilterByDate { get { return IsOlap; } }
      public bool HasFilterTypeNumber { get { return IsOlap; } }
      public bool HasSortingDataTypeNumber { get { return IsOlap; } }
      public bool HasSortingDataTypeDate { get { return IsOlap; } }
      public bool HasPropertyKEY { get { return IsOlap; } }
      public bool HasPropertyNAME { get { return IsOlap; } }
      public bool HasPropertyID { get { return IsOlap; } }
      /// <summary>
      /// A constant that holds for every alias type, whatever IsOlap or the type says.
      /// </summary>
      public bool BreakHierarchyAlwaysOn { get { return false; } }
      public bool CanSupressEmptyElements { get { return IsOlap; } }
   }
}
