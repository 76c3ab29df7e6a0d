// Stand-in for ODP.NET's OracleDbType: the Oracle types the parts bind parameters as.
namespace Oracle.DataAccess.Client
{
    public enum OracleDbType
    {
        Blob,
        Char,
        Clob,
        Date,
        Decimal,
        Double,
        Int16,
        Int32,
        Int64,
        RefCursor,
        Single,
        TimeStamp,
        Varchar2
    }
}
