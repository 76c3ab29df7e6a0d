using System;
using System.Collections;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Generated;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;

namespace ZalneZa.Repository.Metadata.Objects
{
	#region ProjectMediaTypes
	/// <summary>
	/// Collection of project media types. Lookups by name compare upper-cased names, so they ignore
	/// case.
	/// </summary>
	public class ProjectMediaTypes : DataCollectionBase<ProjectMediaType>
	{
		/// <summary>
		/// Returns the cached object when the current repository user can see it, and otherwise
		/// loads a collection holding just this id. Returns null for a null or empty id, or when
		/// the factory gives no collection.
		/// </summary>
		internal static ProjectMediaType GetOrSelect( Repository repository, ObjectId id, bool checkTypeConsistency = true )
		{
			if (!ObjectId.IsNullOrEmpty(id))
			{
				ProjectMediaType item;
				var user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
				if (repository.Cache.GetObjectIfVisible(user, id, out item, checkTypeConsistency))
					return item;

				var collection = repository.Factory.CreateProjectMediaTypes(null, true);
				if (collection != null)
				{
					collection.Init(id);
					return collection.GetOnlyOne();
				}
			}

			return null;
		}
		protected internal ProjectMediaTypes(DataObjectBase parent) : base(parent) { }
		/// <summary>
		/// Gets an object from the collection by the specified name.
		/// Returns null if the object is not found in the collection
		/// </summary>
		public ProjectMediaType this[string memberName]
		{
			get
			{
				ProjectMediaType member = Name(memberName);
				// A missing name returns null unless the repository asks indexers to throw. In
				// that case a missing name and a name the user cannot access raise the same
				// exception.
				if (member == null && Repository.IndexerThrowsException) {
					throw new Exceptions.MemberDoesNotExistOrIsNotAccessibleException(GetType(), GetObjectType(), memberName);
				}
				return member;
			}
		}
		/// <summary>
		/// Checks if the collection contains an object with the specified name.
		/// </summary>
		public bool ContainsName(string name)
		{
			return Name(name) != null;
		}
		public bool TryGet(string name, out ProjectMediaType item)
		{
			item = Name(name);
			return item != null;
		}
		public ProjectMediaType TryGet(string name)
		{
			return Name(name);
		}
		/// <summary>
		/// Linear scan that compares upper-cased names, so "Video" matches "VIDEO". A null name
		/// never matches, and neither does a member with a null Name.
		/// </summary>
		private ProjectMediaType Name(string membername)
		{
			if (membername == null) {
				return null;
			}
			foreach (ProjectMediaType member in this) {
				if (member != null && member.Name != null && member.Name.ToUpper().Equals(membername.ToUpper())) {
					return member;
				}
			}
			return null;
		}
		public ProjectMediaType this[EProjectMediaType enumKey]
		{
			get
			{
				// Looks the member up by the name the enum value gives through Id(). It therefore
				// follows the string indexer's rules for a missing name.
				return this[enumKey.Id()];
			}
		}
		internal override ObjectDescriptor GetObjectType()
		{
			return ObjectDescriptors.ProjectMediaType;
		}
		/// <summary>
		/// The factory may hand back an instance that is already valid, for example one from the
		/// cache. Only an invalid instance is filled from the row, so loaded data never overwrites
		/// a live object.
		/// </summary>
		internal override ProjectMediaType CreateMember(ArrayList data, DataLoadingType loadingType)
		{
			ObjectId id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
			ProjectMediaType member = Repository.Factory.CreateProjectMediaType(id);
			if (member != null && !member.IsValid)
				member.InitObjectData(data, loadingType);
			return member;
		}
		internal override bool IsStandardRefresh { get { return false; } }

		/// <summary>
		/// Adds a new ProjectMediaType to the collection
		/// </summary>
		public ProjectMediaType Add()
		{
			return Add(ObjectId.NewId());
		}
		/// <summary>
		/// Adds a new ProjectMediaType to the collection
		/// </summary>
		public ProjectMediaType Add(ObjectId id)
		{
			ProjectMediaType member = null;
			// A read-only collection, such as a filtered view, throws here. Adding to it is never
			// silently ignored.
			if (!IsReadOnly) {
				ProjectMediaType memberNew = Repository.Factory.CreateProjectMediaType(id);
				// When the factory returns null or an object that is already valid, nothing is
				// added and the method returns null.
				if (memberNew != null && !memberNew.IsValid)
				{
					// Initialize new repository objects before adding them into a collection. Since BID1.1 new objects,
					// created by user, are no longer initialized implicitly within a "constructor", by GetObject call,
					// so it must be called explicitly.
					memberNew.InitNewObject();
					// We have to add the member to the collection, so the newly added member is picked up by saving procedures.
					AddMemberToCollection(memberNew, true);
					// Set the member
					member = memberNew;
				}
			} else {
				throw new Exceptions.CollectionIsReadOnlyException(GetType(), GetObjectType());
			}
			return member;
		}
		internal override void OnObjectAdded(ObjectInsertedNotification notification)
		{
			// Server insert notifications are skipped while a refresh is pending, because the
			// refresh reloads the members anyway. They are also skipped for read-only views.
			if (!IsReadOnly && !IsRefreshRequested) {
				ObjectId id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
				ProjectMediaType member = Repository.Factory.CreateProjectMediaType(id);
				if (member != null && !member.IsValid) {
					member.InitObjectData(notification);
					AddMemberToCollection(member, true);
				}
			}
		}
		public ProjectMediaTypesViewFactory ViewFactory
		{
			get
			{
				return new ProjectMediaTypesViewFactory(this);
			}
		}
		public sealed class ProjectMediaTypesViewFactory: CollectionViewFactory<ProjectMediaTypes, ProjectMediaType>
		{
			internal ProjectMediaTypesViewFactory(ProjectMediaTypes collection) : base(collection) { }
			/// <summary>
			/// The view starts from this collection and has the filter text added as a custom
			/// selection filter. It is marked read-only, so Add and OnObjectAdded never change it.
			/// </summary>
			public ProjectMediaTypes CreateFilteredView(SelectionFilter filter)
			{
				ArgumentValidator.IsNotNull("filter", filter);
				ProjectMediaTypes view = Collection.Repository.Factory.CreateProjectMediaTypes(null, true);
				if (view != null) {
					view.Init(Collection);
					view.SelectionSettings.CustomFilters.Add(filter.ToString());
					view.IsReadOnly = true;
				}
				return view;
			}
		}
	}
	#endregion
}
