using System;
using System.Collections.Generic;
using System.Linq;

namespace Torvodex.Olap.ObjectModel
{
  /// <summary>
  /// Defines a collection of typed values.
  /// </summary>
  class LookupValues : ILookupValues
  {
    #region Constructors
    /// <summary>
    /// Constructs a LookupValues object.
    /// </summary>
    /// <param name="_parent"> Parent Export Service parameter object </param>
    public LookupValues(ExportServiceParameter _parent)
    {
      // Values are read from the parent only on first access, so they reflect its parameter at
      // that moment, not at construction.
      this.parent = _parent;
    }
    #endregion Constructors

    #region ILookupValues
    /// <summary>
    /// Specifies where lookup values come from
    /// </summary>
    public LookupValueSource SourceType
    {
      get
      {
        // Any provider source other than these two maps to Unknown.
        switch (this.parent.BISParameter.LookupValues.SourceType)
        {
          case global::Dorveren.Reporting.DataProvider.LookupValueSource.ExportService:
            return LookupValueSource.ExportService;
          case global::Dorveren.Reporting.DataProvider.LookupValueSource.ShortcutResolver:
            return LookupValueSource.ShortcutResolver;
          default:
            return LookupValueSource.Unknown;
        }
      }
    }
    /// <summary>
    /// Specifies the name of the lookup values' source
    /// </summary>
    public string SourceName
    {
      get { return this.parent.BISParameter.LookupValues.SourceName; }
    }
    /// <summary>
    /// Returns the number of values in the current list
    /// </summary>
    public int Count
    {
      get
      {
        this.OnAccess();
        return this.values.Count;
      }
    }
    /// <summary>
    /// Index operator allowing to get a specific ITypedValue via its index
    /// </summary>
    /// <param name="index"></param>
    public ITypedValue this[int index]
    {
      get
      {
        this.OnAccess();
        // An out-of-range index returns null rather than throwing.
        if ((index < 0) || (index >= this.values.Count))
        {
          return null;
        }
        return this.values[index];
      }
    }
    #endregion ILookupValues

    #region IEnumerable<ITypedValue> Members
    /// <summary>
    /// Gets an enumerator allowing to browse the list of ITypedValues.
    /// </summary>
    /// <returns> An enumerator that can be used to iterate through the list. </returns>
    public IEnumerator<ITypedValue> GetEnumerator()
    {
      this.OnAccess();
      // After it is built the list is never changed here, so enumeration sees a fixed set.
      return this.values.GetEnumerator();
    }
    #endregion IEnumerable<ITypedValue> Members

    #region IEnumerable Members
    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
      this.OnAccess();
      return this.values.GetEnumerator();
    }
    #endregion IEnumerable Members

    #region Private members
    /// <summary>
    /// Called when the list is accessed for the first time.
    /// The list of ITypedValues is built on demand.
    /// </summary>
    private void OnAccess()
    {
      // The list is built only on first access; an empty list also counts as built.
      if (this.values != null)
      {
        return;
      }

      // The source type is read once so that every value in the list is wrapped by the same type.
      LookupValueSource sourceType = this.SourceType;
      // initialize the internal structure of the list
      this.values = new List<ITypedValue>();
      // initialize the list of ITypedValues if lookup values are defined
      foreach (global::Dorveren.Reporting.DataProvider.ITypedValue bisval in this.parent.BISParameter.LookupValues)
      {
        // A source of Unknown adds nothing, so such a list stays empty; it is still built, so no
        // later access rebuilds it.
        if( sourceType == LookupValueSource.ExportService )
          this.values.Add(new TypedValue(this.parent, bisval) as ITypedValue);
        else if( sourceType == LookupValueSource.ShortcutResolver )
          this.values.Add(new Shortcut(this.parent, bisval as global::Dorveren.Reporting.DataProvider.IShortcut) as ITypedValue);
      }
    }
    #endregion Private members

    #region Private fields
    /// <summary>
    /// Parent Export Service parameter object.
    /// </summary>
    private ExportServiceParameter parent;
    /// <summary>
    /// The list of ITypedValues maintained internally in a List
    /// </summary>
    private List<ITypedValue> values;
    #endregion Private fields
  }
}
