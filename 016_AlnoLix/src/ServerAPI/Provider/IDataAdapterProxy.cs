/*
 * Extends IDbDataAdapter with table-targeted Fill and Update, parameter-type setup, access to the
 * wrapped adapter object and the leading and trailing field delimiters.
 */
using System;
using System.Data;

namespace AlnoLix.ServerAPI.Provider
{
	public interface IDataAdapterProxy : IDbDataAdapter, IDisposable
	{
		void Fill(DataTable data);
	    void Fill (DataSet data, string tableName);
        int Update (DataSet data, string tableName);
	    /// <summary>
	    /// This Update overload also reports, through its out flag, whether a unique-constraint
	    /// exception was thrown.
	    /// </summary>
	    int Update (DataSet data, string tableName, out bool wasUniqueConstraintExThrown);

	    bool AcceptChangesDuringFill {get;set;}
	    object UnderlyingObject {get;}

	    void SetParameterTypes (System.Collections.Hashtable paramTypes);

	    string LeadingFieldDelimiter {get;}
	    string TrailingFieldDelimiter {get;}

    }
}
