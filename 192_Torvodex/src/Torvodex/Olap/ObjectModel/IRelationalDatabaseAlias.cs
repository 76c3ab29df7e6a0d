/*
 * Database alias for a relational source that owns a collection of lists.
 */
using EltaNor.DatabaseObjectModel;
using EltaNor.Common;
using AlnoLix.ObjectModel;

namespace Torvodex.Olap.ObjectModel
{
	public interface IRelationalDatabaseAlias
		:
		IDatabaseAlias
	{
		ILists Lists{get;}
	}
}
