/*
 * Editable string hierarchy stored in a repository, identified by a Guid and a StringID, with a
 * permission level. It has bool-returning update, delete and check-out calls, raises Updated and
 * Deleted events, and holds members in StringMembers. Copy writes it to an XmlBuilder, and
 * Overwrite reads it back from an XmlLoader, optionally keeping the current name.
 */
using QuateTo.Tools.Xml;
using System;

using EltaNor.DatabaseObjectModel;
using EltaNor.Common;
using QuateTo.ObjectModel;
using AlnoLix.ObjectModel;
using Torvodex.Olap.ObjectModel.Events;

namespace Torvodex.Olap.ObjectModel
{
	public interface IStringHierarchy : IHierarchyBase, IOlapObject, IRepositoryObjectServiceProvider, IContentPackageObject
	{
		AlnoLix.ObjectModel.ObjectPermissionAccess Permission { get; }
		Guid ID { get; }
		/// <summary>
		/// These hide the read-only names of IOlapObject with settable versions. A caller holding
		/// only IOlapObject still sees the getters alone.
		/// </summary>
		new string UniqueName	{ get; set; }
		new string DisplayName	{ get; set; }
		new string Description	{ get; set; }
		new bool IsDeleted		{ get; }

		bool Update();
		bool Delete();
		bool CheckOut();
		bool CheckIn();
		bool UndoCheckOut();
		bool IsBuiltIn();
		IStringHierarchyMemberCollection StringMembers { get; }

		IMemberDataReader GetMembersFromParent( string parentUniqueName, bool rootMembersOnly );	
		void Copy( XmlBuilder builder );
		void Overwrite( XmlLoader loader, bool skipName );
		StringID StringID { get; }
		event EventHandler<StringHierarchyEventArgs> Updated;
		event EventHandler<StringHierarchyEventArgs> Deleted;
	}

}
