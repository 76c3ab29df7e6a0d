/*
 * Four event-argument types, one each for a text hierarchy, a member, a member collection and a
 * hierarchy collection. Each takes its subject in the constructor and exposes it through one
 * property with a private setter, so the subject cannot change after construction.
 */
using System;

namespace Torvodex.Olap.ObjectModel.Events
{
	/// <summary>
	/// Event args of the text hierarchies, their members and collections; each carries the object
	/// the event is about.
	/// </summary>
	public sealed class StringHierarchyEventArgs : EventArgs
	{
		/// <summary>
		/// The hierarchy is stored as given, and null is not rejected.
		/// </summary>
		public StringHierarchyEventArgs(IStringHierarchy hierarchy) { StringHierarchy = hierarchy; }
		public IStringHierarchy StringHierarchy { get; private set; }
	}

	public sealed class StringHierarchyMemberEventArgs : EventArgs
	{
		public StringHierarchyMemberEventArgs(IStringHierarchyMember member) { Member = member; }
		public IStringHierarchyMember Member { get; private set; }
	}

	public sealed class StringHierarchyMemberCollectionEventArgs : EventArgs
	{
		public StringHierarchyMemberCollectionEventArgs(IStringHierarchyMemberCollection members) { Members = members; }
		public IStringHierarchyMemberCollection Members { get; private set; }
	}

	public sealed class StringHierarchyCollectionEventArgs : EventArgs
	{
		public StringHierarchyCollectionEventArgs(IStringHierarchyCollection hierarchies) { Hierarchies = hierarchies; }
		public IStringHierarchyCollection Hierarchies { get; private set; }
	}
}
