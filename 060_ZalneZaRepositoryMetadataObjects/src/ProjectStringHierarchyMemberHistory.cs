using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Generated;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Common;
using ZalneZa.Common.Collections;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.ContentPackages;
using ZalneZa.Repository.Metadata.Objects;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// The .Net type that represents the ProjectStringHierarchyMemberHistories collection. 
	/// </summary>
	public class ProjectStringHierarchyMemberHistories : HistoryCollectionBase<ProjectStringHierarchyMemberHistory>
	{
		/// <summary>
		/// Creates a history entry for the parent object.
		/// </summary>
		protected override ProjectStringHierarchyMemberHistory CreateHistory()
		{
			// Each history entry is created against the object that owns this history collection.
			return Repository.Factory.CreateProjectStringHierarchyMemberHistory(Repository, Parent);
		}
	}

	/// <summary>
	/// The .Net type that represents a ProjectStringHierarchyMemberHistory. 
	/// This is the type that is contained by an instance of ProjectStringHierarchyMemberHistories.
	/// </summary>
	public class ProjectStringHierarchyMemberHistory : HistoryBase
	{
		internal ProjectStringHierarchyMemberHistory(DataObjectBase parent)
			:
			base(parent)
		{
		}

		/// <summary>
		/// Gets the value of property IDProjectStringHierarchy at the time of this history version.
		/// </summary>
		public ObjectId IDProjectStringHierarchy
		{
			// Every getter calls OnAccess before reading the raw data, so the history row is in
			// place before any value is taken from it.
			get { OnAccess(); return RawData.GetValue<ObjectId>(ObjectDescriptors.ProjectStringHierarchyMember.Properties.IDProjectStringHierarchy); }
		}

		/// <summary>
		/// Gets the value of property Name at the time of this history version.
		/// </summary>
		public string Name
		{
			get { OnAccess(); return RawData.GetValue<string>(ObjectDescriptors.ProjectStringHierarchyMember.Properties.Name); }
		}

		/// <summary>
		/// Gets the value of property IDParentStringHierarchyMember at the time of this history version.
		/// </summary>
		public ObjectId IDParentStringHierarchyMember
		{
			// A null value in this version marks a top-level member, which is how the top-level
			// filter on the hierarchy selects them.
			get { OnAccess(); return RawData.GetValue<ObjectId>(ObjectDescriptors.ProjectStringHierarchyMember.Properties.IDParentStringHierarchyMember); }
		}

		/// <summary>
		/// Gets the value of property IDProjectSharedString at the time of this history version.
		/// </summary>
		public ObjectId IDProjectSharedString
		{
			get { OnAccess(); return RawData.GetValue<ObjectId>(ObjectDescriptors.ProjectStringHierarchyMember.Properties.IDProjectSharedString); }
		}

		/// <summary>
		/// Gets the value of property ChildOrder at the time of this history version.
		/// </summary>
		public double ChildOrder
		{
			// ChildOrder is stored as a double rather than an integer.
			get { OnAccess(); return RawData.GetValue<double>(ObjectDescriptors.ProjectStringHierarchyMember.Properties.ChildOrder); }
		}

		/// <summary>
		/// Gets the value of property IDProjectContent at the time of this history version.
		/// </summary>
		public ObjectId IDProjectContent
		{
			get { OnAccess(); return RawData.GetValue<ObjectId>(ObjectDescriptors.ProjectStringHierarchyMember.Properties.IDProjectContent); }
		}

		/// <summary>
		/// Gets the value of property ProjectContentState at the time of this history version.
		/// </summary>
		public int ProjectContentState
		{
			// The state is exposed as its raw int value, with no enum conversion.
			get { OnAccess(); return RawData.GetValue<int>(ObjectDescriptors.ProjectStringHierarchyMember.Properties.ProjectContentState); }
		}

		/// <summary>
		/// Gets the value of property IsProjectContentProtected at the time of this history version.
		/// </summary>
		public bool IsProjectContentProtected
		{
			get { OnAccess(); return RawData.GetValue<bool>(ObjectDescriptors.ProjectStringHierarchyMember.Properties.IsProjectContentProtected); }
		}

	}
}
