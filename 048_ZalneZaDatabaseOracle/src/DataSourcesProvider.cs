/*
 * Lists the Oracle data sources the client can see, by running OracleDataSourceEnumerator and
 * wrapping each row of the returned table in an OracleDataSource.
 */
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ZalneZa.Common.Database.Connection;
using ZalneZa.Common.Database.Exceptions;
using ZalneZa.Common.Validation;
using Oracle.DataAccess.Client;

namespace ZalneZa.Database.Oracle
{
	public class DataSourcesProvider : IEnumerable<IOracleDataSource>
	{
		public IEnumerator<IOracleDataSource> GetEnumerator()
		{
			// The enumerator query runs again on every call, so each foreach gets a fresh list,
			// and rows are wrapped lazily as the caller advances.
			var enumerator = new OracleDataSourceEnumerator();
			var dtSources = enumerator.GetDataSources();

			var dataSources = dtSources.Rows
				.Cast<DataRow>()
				.Select(row => new OracleDataSource(row));

			return dataSources.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
