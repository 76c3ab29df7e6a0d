/*
 * Adds typed row mapping to Table: subclasses turn data records into T and T into column values,
 * and CreateObjects converts a whole DataTable with CreateObject.
 */
namespace ZalneZa.Common.Database.Common
{
	using System.Collections.Generic;
	using System.Data;
	
	public abstract class Table<T> : Table
	{
		protected Table(string name) : base(name)
		{
		}

		public abstract T CreateObject(IDataRecord rawData);

		public abstract IDictionary<ColumnName, object> GetValues(T obj, bool forUpdate);

		public IEnumerable<T> CreateObjects(DataTable table)
		{
			return DataConversion.Convert(table, CreateObject);
		}
	}
}
