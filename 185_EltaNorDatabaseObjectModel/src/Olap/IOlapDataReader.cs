namespace EltaNor.DatabaseObjectModel.Olap
{
    /// <summary>
    /// Schema rowset reader over an ODBO reader: a System.Data reader whose columns can also be
    /// read by name.
    /// </summary>
    public interface IOlapDataReader : System.Data.IDataReader
    {
    }
}
