/*
 * One member of a string hierarchy, identified by a Guid, with an editable name, description and
 * IString value. Members form a tree through a settable Parent and nested StringMembers, and a
 * sibling chain through settable Prev and Next links. Copy and Overwrite go through XML builders
 * and loaders. The Refreshed, Updated and Deleted events carry StringHierarchyMemberEventArgs.
 */
using QuateTo.Tools.Xml;
using System;
using EltaNor.Common;
using AlnoLix.ObjectModel;
using Torvodex.Olap.ObjectModel.Events;
using QuateTo.ObjectModel;

namespace Torvodex.Olap.ObjectModel
{
	public interface IStringHierarchyMember
	{
		Guid ID { get; }
		string Name { get; set; }
		string Description { get; set; }
		bool Refresh();
		bool Update();
		bool Delete();
		bool CheckOut();
		bool CheckIn();
		bool UndoCheckOut();
		IStringHierarchy StringHierarchy { get; }
		IStringHierarchyMember Parent { get; set; }
		IStringHierarchyMember Prev { get; set; }
		IStringHierarchyMember Next { get; set; }
		QuateTo.ObjectModel.IString Value { get; set; }
		IStringHierarchyMemberCollection StringMembers { get; }
		void Copy( XmlBuilder builder );
		void Overwrite( XmlLoader loader );
		event EventHandler<StringHierarchyMemberEventArgs> Refreshed;
		event EventHandler<StringHierarchyMemberEventArgs> Updated;
		event EventHandler<StringHierarchyMemberEventArgs> Deleted;
	}
}
