/*
 * Data adapter wrapper that adds table-name overloads of Fill and Update, access to the wrapped
 * adapter, and the delimiters for quoting field names.
 */
using System.Collections;
using System.Data;

namespace AlnoLix.ServerAPI.Provider
{
  public interface IDataAdapterProxy : IDbDataAdapter
  {

    #region Methods

    void Fill(DataTable data);
    void Fill(DataSet data, string tableName);
    int Update(DataSet data, string tableName);
    /// <summary>
    /// Same as the other Update, but also reports through wasUniqueConstraintExThrown whether a
    /// unique constraint exception occurred.
    /// </summary>
    int Update(DataSet data, string tableName, out bool wasUniqueConstraintExThrown);

    #endregion

    #region Properties

    bool AcceptChangesDuringFill { get; set; }
    /// <summary>
    /// The wrapped provider-specific adapter object.
    /// </summary>
    object UnderlyingObject { get; }

    void SetParameterTypes(Hashtable paramTypes);

    #endregion

    string LeadingFieldDelimiter
    {
      get;
    }
    string TrailingFieldDelimiter
    {
      get;
    }
  }
}
