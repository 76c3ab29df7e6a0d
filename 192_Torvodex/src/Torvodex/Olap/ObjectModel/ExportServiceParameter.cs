/*
 * Adapts one parameter of an underlying Dorveren export service to this object model's
 * IExportServiceParameter and INamedObject. Most properties read straight through to the wrapped
 * parameter, with data type and condition converted by ESEnumConverter. The default value, lookup
 * dimension and lookup list are wrapped on first use and cached in fields, and Caption turns the
 * condition into localized text.
 */
using System;
using EltaNor.CommonObjectModel;
using EltaNor.OlapObjectModel.Resources;

namespace Torvodex.Olap.ObjectModel
{
  internal class ExportServiceParameter : IExportServiceParameter, INamedObject
  {
    private ExportService parent;
    private global::Dorveren.Reporting.DataProvider.IExportServiceParameter parameter;
    private ParameterValue value;
    private MDMDimension dimension;
    private LookupValues lookups;

    /// <summary>
    /// Only stores the references; no wrapper is built until its property is read.
    /// </summary>
    public ExportServiceParameter(ExportService _parent, global::Dorveren.Reporting.DataProvider.IExportServiceParameter _parameter)
    {
      parent = _parent;
      parameter = _parameter;
    }

    #region IExportServiceParameter

    public string UniqueName
    {
      get { return parameter.UniqueName; }
    }
    public string DisplayName
    {
      get { return parameter.DisplayName; }
    }
    public string Description
    {
      get { return parameter.Description; }
    }
    public ExportServiceDataType Type
    {
      get { return ESEnumConverter.ConvertDataType(parameter.Type); }
    }
    public bool IsFixed
    {
      get { return parameter.IsFixed; }
    }
    public bool IsMandatory
    {
      get { return parameter.IsMandatory; }
    }
    public ParameterCondition Condition
    {
      get { return ESEnumConverter.ConvertCondition(parameter.Condition); }
    }
    public bool HasRangeValue
    {
      get { return parameter.HasRangeValue; }
    }
    public bool HasListValue
    {
      get { return parameter.HasListValue; }
    }
    public bool HasShortcutValue
    {
      get { return parameter.HasShortcutValue; }
    }
    public bool HasValueLookup
    {
      get { return parameter.HasLookups; }
    }

    /// <summary>
    /// The null check on the wrapped Value runs on every read, before the cache; otherwise one
    /// ParameterValue built on this object is created once and reused.
    /// </summary>
    public IParameterValue DefaultValue
    {
      get
      {
        if (parameter.Value == null)
          return null;

        if (value == null)
          value = new ParameterValue(this);

        return value;
      }
    }
    /// <summary>
    /// Built from the wrapped parameter's lookup dimension on first read and reused on every later
    /// read.
    /// </summary>
    public IMDMDimension LookupDimension
    {
      get
      {
        if (dimension == null)
          dimension = new MDMDimension(parameter.LookupDimension);

        return dimension;
      }
    }
    /// <summary>
    /// Null unless the parameter has shortcut values or lookups (HasValueLookup reads the wrapped
    /// HasLookups); otherwise one LookupValues over this object is created and cached.
    /// </summary>
    public ILookupValues ValueLookups
    {
      get
      {
        if (!HasShortcutValue && !HasValueLookup)
          return null;

        if (lookups == null)
          lookups = new LookupValues(this);

        return lookups;
      }
    }
    #endregion
    #region internal: helpers

    /// <summary>
    /// Expose the wrapped parameter and its value without conversion; BISValue reads the
    /// parameter's Value on each call instead of caching it.
    /// </summary>
    public global::Dorveren.Reporting.DataProvider.IExportServiceParameter BISParameter
    {
      get { return parameter; }
    }
    public global::Dorveren.Reporting.DataProvider.IParameterValue BISValue
    {
      get { return parameter.Value; }
    }

    #endregion

    #region INamedObject
    /// <summary>
    /// Gives the localized text of the condition, not a parameter name: Between yields
    /// Strings.ParamCondition_Between, and any condition without a case here yields
    /// ParamCondition_Unknown.
    /// </summary>
    public string Caption
    {
      get
      {
        switch (Condition)
        {
          case ParameterCondition.Equal:
            return Strings.ParamCondition_Equal;

          case ParameterCondition.NotEqual:
            return Strings.ParamCondition_NotEqual;

          case ParameterCondition.IsNull:
            return Strings.ParamCondition_IsNull;

          case ParameterCondition.IsNotNull:
            return Strings.ParamCondition_IsNotNull;

          case ParameterCondition.IsTrue:
            return Strings.ParamCondition_IsTrue;

          case ParameterCondition.GreaterThan:
            return Strings.ParamCondition_GreaterThan;

          case ParameterCondition.GreaterThanOrEqual:
            return Strings.ParamCondition_GreaterThanOrEqual;

          case ParameterCondition.LessThan:
            return Strings.ParamCondition_LessThan;

          case ParameterCondition.LessThanOrEqual:
            return Strings.ParamCondition_LessThanOrEqual;

          case ParameterCondition.Between:
            return Strings.ParamCondition_Between;

          case ParameterCondition.BetweenNonInclusive:
            return Strings.ParamCondition_BetweenNonInclusive;

          case ParameterCondition.NotBetween:
            return Strings.ParamCondition_NotBetween;

          case ParameterCondition.NotBetweenNonInclusive:
            return Strings.ParamCondition_NotBetweenNonInclusive;

          case ParameterCondition.InList:
            return Strings.ParamCondition_InList;

          case ParameterCondition.NotInList:
            return Strings.ParamCondition_NotInList;

          case ParameterCondition.Like:
            return Strings.ParamCondition_Like;

          case ParameterCondition.StartsWith:
            return Strings.ParamCondition_StartsWith;

          case ParameterCondition.EndsWith:
            return Strings.ParamCondition_EndsWith;

          case ParameterCondition.Includes:
            return Strings.ParamCondition_Includes;

          default:
            return Strings.ParamCondition_Unknown;
        }
      }
    }
    #endregion
  }
}
