/*
 * Creates new instances of the project string hierarchy object types: the hierarchy, its members,
 * their collections and their history types. Each method makes one call to `new` and keeps no
 * state, so calls can come in any order and every call returns a distinct object. Collections and
 * single history entries get the parent they belong to. Single items and history collections are
 * built without one.
 */
using System.Xml.Serialization;

using ZalneZa.Common;
using ZalneZa.Common.Collections;

using ZalneZa.Repository.Contracts;

using ZalneZa.Repository.Metadata.Objects;

namespace ZalneZa.Repository.Metadata.Objects
{
	public class ClassFactoryStringHierarchy
	{
		/// <summary>
		/// The constructor is protected internal, so only derived factories or code in this
		/// assembly can create a factory.
		/// </summary>
		protected internal ClassFactoryStringHierarchy()
		{
		}

		#region [===============------PROJECTSTRINGHIERARCHY------================]

		/// <summary>
		/// Every method is virtual. A derived factory can override any one of them to hand out a
		/// specialized instance while callers keep the same entry point.
		/// </summary>
		protected internal virtual ProjectStringHierarchy CreateProjectStringHierarchy()
		{
			return new ProjectStringHierarchy();
		}

		/// <summary>
		/// The parent goes straight to the collection constructor. The factory does not check it or
		/// keep a reference to it.
		/// </summary>
		protected internal virtual ProjectStringHierarchys CreateProjectStringHierarchys(DataObjectBase parent)
		{
			return new ProjectStringHierarchys(parent);
		}
		
		protected internal virtual ProjectStringHierarchyHistory CreateProjectStringHierarchyHistory(DataObjectBase parent)
		{
			return new ProjectStringHierarchyHistory(parent);
		}

		protected internal virtual ProjectStringHierarchyHistories CreateProjectStringHierarchyHistories()
		{
			return new ProjectStringHierarchyHistories();
		}
		
		protected internal virtual ProjectStringHierarchyMember CreateProjectStringHierarchyMember()
		{
			return new ProjectStringHierarchyMember();
		}

		protected internal virtual ProjectStringHierarchyMembers CreateProjectStringHierarchyMembers(DataObjectBase parent)
		{
			return new ProjectStringHierarchyMembers(parent);
		}
		
		protected internal virtual ProjectStringHierarchyMemberHistory CreateProjectStringHierarchyMemberHistory(DataObjectBase parent)
		{
			return new ProjectStringHierarchyMemberHistory(parent);
		}

		protected internal virtual ProjectStringHierarchyMemberHistories CreateProjectStringHierarchyMemberHistories()
		{
			return new ProjectStringHierarchyMemberHistories();
		}

	
		#endregion
	}
}
