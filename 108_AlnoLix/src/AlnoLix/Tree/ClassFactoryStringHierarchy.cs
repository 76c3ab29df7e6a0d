/*
 * Creates the string-hierarchy tree objects: each virtual method constructs one project string
 * hierarchy, hierarchy member, collection of either, or history type, and returns it. Parent and
 * read-only arguments are passed through unchanged. Every method is protected internal virtual and
 * the constructor is protected internal, so a derived factory can override a single method to
 * supply its own subclass while the rest keep the default types.
 */
using System;

namespace AlnoLix.Tree {
	public class ClassFactoryStringHierarchy {
		protected internal ClassFactoryStringHierarchy() {
			// nothing to do
		}

		protected internal virtual ProjectStringHierarchy CreateProjectStringHierarchy(DataCollectionBase<ProjectStringHierarchy> Parent, Boolean ReadOnly) {
			return new ProjectStringHierarchy(Parent, ReadOnly);
		}

		protected internal virtual ProjectStringHierarchys CreateProjectStringHierarchys(DataObjectBase Parent, Boolean ReadOnly) {
			return new ProjectStringHierarchys(Parent, ReadOnly);
		}

		protected internal virtual ProjectStringHierarchyHistory CreateProjectStringHierarchyHistory(DataObjectBase Parent) {
			return new ProjectStringHierarchyHistory(Parent);
		}

		/// <summary>
		/// History collections are built without arguments; the single history constructors take
		/// only the parent object.
		/// </summary>
		protected internal virtual ProjectStringHierarchyHistories CreateProjectStringHierarchyHistories() {
			return new ProjectStringHierarchyHistories();
		}

		protected internal virtual ProjectStringHierarchyMember CreateProjectStringHierarchyMember(DataCollectionBase<ProjectStringHierarchyMember> Parent, Boolean ReadOnly) {
			return new ProjectStringHierarchyMember(Parent, ReadOnly);
		}

		protected internal virtual ProjectStringHierarchyMembers CreateProjectStringHierarchyMembers(DataObjectBase Parent, Boolean ReadOnly) {
			return new ProjectStringHierarchyMembers(Parent, ReadOnly);
		}

		protected internal virtual ProjectStringHierarchyMemberHistory CreateProjectStringHierarchyMemberHistory(DataObjectBase Parent) {
			return new ProjectStringHierarchyMemberHistory(Parent);
		}

		protected internal virtual ProjectStringHierarchyMemberHistories CreateProjectStringHierarchyMemberHistories() {
			return new ProjectStringHierarchyMemberHistories();
		}
	}
}
