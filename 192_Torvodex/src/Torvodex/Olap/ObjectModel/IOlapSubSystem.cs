/*
 * Root contract of the OLAP subsystem, which also acts as an IServiceProvider. It exposes a client
 * cache, providers, provider types, lists, variable lists, database aliases and string
 * hierarchies. ClearCache targets one alias and takes an onlyVolatile flag.
 */
using AlnoLix.ObjectModel;

namespace Torvodex.Olap.ObjectModel
{
	public interface IOlapSubSystem
		:
		ISubSystem, System.IServiceProvider
	{
		EltaNor.OlapObjectModel.ClientCache.Cache ClientCache { get; }

		IDatabaseProviders Providers{ get; }
		IDatabaseProviderTypes ProviderTypes{ get; }
		ILists Lists{ get; }
		ILists VariableLists{ get; }
		IDatabaseAliases DatabaseAliases{ get; }
		IStringHierarchyCollection StringHierarchies{ get; }

		void ClearCache( IDatabaseAlias alias, bool onlyVolatile );
	}

}
