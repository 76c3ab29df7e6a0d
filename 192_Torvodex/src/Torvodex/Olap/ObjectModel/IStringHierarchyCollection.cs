/*
 * Collection of string hierarchies with a collection permission and lookup by int position, Guid
 * or name, plus an unordered and a name-sorted view. Add creates one from a name and a
 * description. Copy writes the collection to an XmlBuilder, and Paste reads from an XmlLoader and
 * returns the resulting hierarchies.
 */
using QuateTo.Tools.Xml;
using System;
using System.Collections;
using EltaNor.Common;
using AlnoLix.ObjectModel;
using Torvodex.Olap.ObjectModel.Events;


namespace Torvodex.Olap.ObjectModel
{
	public interface IStringHierarchyCollection : IEnumerable
	{
		AlnoLix.ObjectModel.CollectionPermissionAccess Permission { get; }
		int Count { get; }
		IStringHierarchy this[int index] { get; }
		IStringHierarchy this[Guid guid] { get; }
		IStringHierarchy this[string name] { get; }
		bool Refresh();
		ICollection SortedByName { get; }
		IStringHierarchy Add( string name, string description );
		System.Collections.Generic.IList<IStringHierarchy> Paste( XmlLoader loader, bool createNew );
		void Copy( XmlBuilder builder );
		event EventHandler<StringHierarchyEventArgs> Added;
		event EventHandler<StringHierarchyCollectionEventArgs> Refreshed;
	}
}
