/*
 * Members of a string hierarchy, indexed by int position or Guid, with views sorted by localized
 * name or by position. Add takes a name, a description, an IString value and a putBefore member.
 * Copy and Paste move members through XML builders and loaders.
 */
using QuateTo.Tools.Xml;
using System;
using System.Collections;
using EltaNor.Common;
using AlnoLix.ObjectModel;
using Torvodex.Olap.ObjectModel.Events;
using QuateTo.ObjectModel;


namespace Torvodex.Olap.ObjectModel
{
	public interface IStringHierarchyMemberCollection : IEnumerable
	{
		int Count { get; }
		IStringHierarchyMember this[int index] { get; }
		IStringHierarchyMember this[Guid guid] { get; }
		bool Refresh();
		ICollection SortedByLocalizedName { get; }
		ICollection SortedByPosition { get; }
		IStringHierarchyMember Add( string name, string description, QuateTo.ObjectModel.IString memberString, IStringHierarchyMember putBefore );
		void Copy( XmlBuilder builder );
		void Paste( XmlLoader loader );
		event EventHandler<StringHierarchyMemberEventArgs> Added;
		event EventHandler<StringHierarchyMemberCollectionEventArgs> Refreshed;
	}
}
