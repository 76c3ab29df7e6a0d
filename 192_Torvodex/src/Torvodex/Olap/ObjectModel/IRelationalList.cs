/*
 * List bound to a settable relational alias. It exposes its ListQuery, query variants selected by
 * provider type or provider name, and a Calculate overload that takes an int row count.
 */
using EltaNor.Common;
using EltaNor.DatabaseObjectModel;
using EltaNor.DatabaseObjectModel.Olap;
using QuaneRa.Executor.ListObjectModel;

namespace Torvodex.Olap.ObjectModel
{

	public interface IRelationalList : IList
	{
		IRelationalDatabaseAlias Alias { get; set; }
		ListQuery Query { get;}
		ListQuery GetQuery( IDatabaseProviderType provider );
		ListQuery GetQuery( string providerName );
		IMemberDataReader Calculate( int rowCount );
	}
}
