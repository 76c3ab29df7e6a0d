/*
 * ILocalList adds a parameterless Calculate to IList. ILists is a named repository collection of
 * lists with a fixed ListCollectionType. Lists can be built from an alias, a hierarchy, a
 * hierarchy with a client-list flag, an export service, a ListModel, or an XML model string.
 */
using System.Collections.Generic;

using EltaNor.Common;
using EltaNor.DatabaseObjectModel;
using QuaneRa.Executor.ListObjectModel;
using AlnoLix.ObjectModel;

namespace Torvodex.Olap.ObjectModel
{
	public interface ILocalList : IList
	{
		IMemberDataReader Calculate( );
	}

	public interface ILists
		:
		INamedRepositoryObjects<IList,ListEventArgs>
	{
		ListCollectionType CollectionType { get; }

        IGlobalList AddGlobalList(string name, IDatabaseAlias alias);
		IGlobalList AddGlobalList( string name, IHierarchyBase hierarchy );
		IGlobalList AddGlobalList( string name, IHierarchyBase hierarchy, bool clientList );
		IGlobalList AddGlobalList( string name, IExportService service );
		IGlobalList AddGlobalList( string name, ListModel model );
		IGlobalList AddGlobalList( string name, string xmlModel );

        /// <summary>
        /// Each CreateLocalList overload mirrors an AddGlobalList overload but also takes a parent
        /// context object and returns ILocalList instead of IGlobalList.
        /// </summary>
        ILocalList CreateLocalList(string name, IDatabaseAlias alias, IContextObject parentContext);
		ILocalList CreateLocalList( string name, IHierarchyBase hierarchy, IContextObject parentContext );
		ILocalList CreateLocalList( string name, IHierarchyBase hierarchy, bool clientList, IContextObject parentContext );
		ILocalList CreateLocalList( string name, IExportService service, IContextObject parentContext );
		ILocalList CreateLocalList( string name, ListModel model, IContextObject parentContext );
		ILocalList CreateLocalList( string name, string xmlModel, IContextObject parentContext );
	}
}
