/*
 * Contract for a named repository list that computes a set of members. A list exposes its
 * definition both as an XmlDocument and as an inner string, along with a settable ListModel, its
 * context object, and the context objects it depends on, directly or recursively. The Calculate
 * overloads and GetDefaultMember return an IMemberDataReader. The validation and drill-path
 * methods work on member unique names given as strings.
 */
using System.Collections.Generic;
using System.Xml;

using EltaNor.Common;
using QuaneRa.Executor.ListObjectModel;
using ListModel = QuaneRa.Executor.ListObjectModel.ListModel;
using EltaNor.DatabaseObjectModel;

namespace Torvodex.Olap.ObjectModel
{
	public interface IList : AlnoLix.ObjectModel.INamedRepositoryObject
	{
		bool IsVariable {get;}
		bool IsModified {get;}
		ListType Type { get;}
		XmlDocument Definition {get;}
		string InnerDefinition { get; }
		ListModel Model{ get; set; }
		IContextObject ContextObject { get; }
        IEnumerable<IContextObject> Dependencies { get; }
        IEnumerable<IContextObject> DependenciesRecursive { get; }
        void CollectDependencies(ContextObjectIDManager manager, bool recursive);
		List<TypedString> Columns { get; }

		/// <summary>
		/// The overloads choose members by a root-only flag, a parent unique name, or a drill-down
		/// array of names. The overloads with a second bool also pass a flag to suppress empty
		/// elements.
		/// </summary>
		IMemberDataReader Calculate( bool rootMembersOnly );
		IMemberDataReader Calculate( bool rootMembersOnly, bool supressEmptyElements );
		IMemberDataReader Calculate( string parentUniqueName );
		IMemberDataReader Calculate( string parentUniqueName, bool supressEmptyElements );
		IMemberDataReader Calculate( string [] drillDownMembers );
		IMemberDataReader GetDefaultMember();

		bool ValidateMember( string memberUniqueName );
		List<string> ValidateMembers( List<string> validatedMembers );
		List<string> FixDrillPath( string[] drillDownMembers, string collapsedMember, bool removeChildrenOfCollapsedMemberOnly );
		string GetAttributeForUniqueName( string uniqueName, string attributeName );
		List<string> GetExpandAllDrillPath( string expandedMember );

        void UpdateDependencies(ContextObjectIDManager coManager);

        IPickedMembers PickedMembers { get; set; }

        event System.EventHandler<System.EventArgs> Updating; 
	}
}
