using System;
using AlnoLix.ObjectModel;

namespace Torvodex.Olap.ObjectModel
{
#if OLDER_PARAMETER_CONDITION // an older copy: the enum that builds stands in ParameterCondition.cs
   /// <summary>
   /// Determines the condition clause of exports service.
   /// </summary>
   public enum ParameterCondition
   {
      BETWEEN,
      EQUALS,
      GREATERTHAN,
      LESSTHAN,
      BETWEENINCLUSIVE,
      GREATERTHANORIGINAL,
      LESSTHANORIGINAL,
      BETWEENINCLUSIVEORIGINAL,
      LIKE
   }
#endif

   /// <summary>
   /// Determines the data type of an export service parameter.
   /// </summary>
   public enum ExportServiceDataType
   {
      Decimal = 0,
      Datetime = 1,
      Binary = 2,
      Boolean = 3,
      Integer = 4,
      Text = 5,
      Hierarchy = 6,
      Unknown = 7,
   }
      
   /// <summary>
   /// Export service parameter.
   /// </summary>
   public interface IExportServiceParameter : INamedObject
   {
      /// <summary>
      /// Gets type.
      /// </summary>
      ExportServiceDataType Type
      {
         get;
      }

      /// <summary>
      /// Gets a flag indicating if parmeter is fixed.
      /// </summary>
      bool IsFixed
      {
         get;
      }

      /// <summary>
      /// Gets a flag indicating if parameter is mandatory.
      /// </summary>
      bool IsMandatory
      {
         get;
      }

      /// <summary>
      /// Gets condition.
      /// </summary>
      ParameterCondition Condition
      {
         get;
      }

      /// <summary>
      /// Gets a value indicating if parameter has a range value.
      /// </summary>
      bool HasRangeValue
      {
         get;
      }

      /// <summary>
      /// Gets a value indicating if parameter has a list value.
      /// </summary>
      bool HasListValue
      {
         get;
      }

      /// <summary>
      /// Gets a value indicating if parameter has a shortcut value.
      /// </summary>
      bool HasShortcutValue
      {
         get;
      }

      /// <summary>
      /// Gets a value indicating if parameter has a value lookup.
      /// </summary>
      bool HasValueLookup
      {
         get;
      }

      /// <summary>
      /// Gets default value
      /// </summary>
      IParameterValue DefaultValue
      {
         get;
      }

      /// <summary>
      /// Gets lookup dimension.
      /// </summary>
      IMDMDimension LookupDimension
      {
         get;
      }

      /// <summary>
      /// Gets value lookup collection
      /// </summary>
      ILookupValues ValueLookups
      {
         get;
      }

      /// <summary>
      /// Gets the caption.
      /// </summary>
      string Caption
      {
         get;
      }
   }
}
