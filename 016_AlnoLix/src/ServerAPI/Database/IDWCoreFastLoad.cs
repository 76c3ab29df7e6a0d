/*
 * Declares a disposable fast-load session with load calls (whole object types, partial directives,
 * children, named tables) and read calls that return DataTables for objects, deleted objects and
 * tables.
 */
using System;
using System.Data;
namespace AlnoLix.ServerAPI.Database
{
	public interface IDWCoreFastLoad : IDisposable
	{
		void Load(bool withLazyProperties, params string [] objectTypes);
		/// <summary>
		/// LoadPartial takes directive objects built by the CreateDirectives and CreateChild
		/// factories below, each naming an object type, a WhereClause, the lazy-property flag and
		/// its child types.
		/// </summary>
		void LoadPartial(IDWCoreFastLoadDirectives [] loadDirectives);
		void LoadChildren(string objectType, bool withLazyProperties);
		void LoadChildren(string objectType, int level, bool withLazyProperties);
		void LoadTables(params string [] tableNames);

		DataTable GetObject(string objectType, string objectID, bool withLazyProperties);
		DataTable GetObjects(string objectType, string whereClause, string orderDefinition, bool withLazyProperties);
		DataTable GetDeletedObjects(string objectType, string whereClause, bool withLazyProperties);
		DataTable GetTable(string tableName, string filter);

		void Activate(bool activateFastLoad);
		bool IsActive();

		void SetRememberCache();
		IDWCoreFastLoadDirectives CreateDirectives();
		IDWCoreFastLoadDirectives CreateDirectives(string objectType, string whereClause, bool withLazyLoadingProperties, string [] childTypes);
		IDWCoreFastLoadDirectives CreateDirectives(string objectType, string whereClause, bool withLazyLoadingProperties, IDWCoreFastLoadChild [] childTypes);
		IDWCoreFastLoadChild CreateChild(string objectType, string whereClause);
	}

	public interface IDWCoreFastLoadDirectives
	{
		string ObjectType{get;set;}
		string WhereClause{get;set;}
		bool WithLazyLoadingProperties{get;set;}
		IDWCoreFastLoadChild [] ChildTypes{get;set;}
	}

	/// <summary>
	/// A child entry carries only an object type and a WhereClause, without a lazy-property flag of
	/// its own.
	/// </summary>
	public interface IDWCoreFastLoadChild
	{
		string ObjectType{get;set;}
		string WhereClause{get;set;}
	}
}
