using System.Collections;

using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.View;


namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Collection of ProjectCommand objects under one project. Member names are matched without
	/// regard to case, and new members take the project's Id as IDProject.
	/// </summary>
	public class ProjectCommands : DataCollectionBase<ProjectCommand>
	{
        #region Data Access Operations

        #region Class Get
        /// <summary>
        /// Returns the command from the user-visible cache, or loads it through a single-id
        /// collection. Returns null for a null or empty id, or when the factory yields no
        /// collection.
        /// </summary>
        internal static ProjectCommand GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
		{
            if (!ObjectId.IsNullOrEmpty(id))
            {
                ProjectCommand item;
                UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                if (repository.Cache.GetObjectIfVisible<ProjectCommand>(user, id, out item, checkTypeConsistency))
                {
                    return item;
                }

                // The collection has no parent, so it is scoped only by the id given to Init.
                var tmp = repository.Factory.CreateProjectCommands(null, true);
                if (tmp != null)
                {
                    tmp.Init(id);
                    return tmp.GetOnlyOne();
                }
            }
            return null;
		}
        #endregion
        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parent">Parent <see cref="DataObjectBase"/>.</param>
        protected internal ProjectCommands(DataObjectBase parent) : base(parent) { }

        #region Linked member

        /// <summary>
        /// Gets a <see cref="ProjectCommand"/> looking for the specified member name.
        /// </summary>
        /// <param name="memberName">Name for member.</param>
        /// <returns>Instance required or null if <see cref="ProjectCommand"/> not found.</returns>
        /// <exception cref="MemberDoesNotExistOrIsNotAccessibleException">Thrown when the <see cref="ProjectCommand"/> is not found, if the repository is configured to do so.</exception>
        public ProjectCommand this[string memberName]
        {
            get
            {
                // Returns null for a missing name unless the repository's IndexerThrowsException
                // is set.
                ProjectCommand member = Name(memberName);
                if (member == null && Repository.IndexerThrowsException)
                {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(GetType(), ContentTypeDescriptor, memberName);
                }
                return member;
            }
        }

        /// <summary>
        /// Checks if the collection contains a <see cref="ProjectCommand"/> with the specified name.
        /// </summary>
        /// <param name="name">Member name.</param>
        /// <returns><em>True</em> if the collection contains a <see cref="ProjectCommand"/> with the specified name, <em>false</em> in other cases.</returns>
        public bool ContainsName(string name)
        {
            return (Name(name) != null);
        }

        /// <summary>
        /// Attempts to retrieve the member with the specified name.
        /// </summary>
        /// <param name="name">Member name.</param>
        /// <param name="item">Object reference.</param>
        /// <returns><em>True</em> if the collection contains a <see cref="ProjectCommand"/> with the specified name, <em>false</em> in other cases.</returns>
        public bool TryGet(string name, out ProjectCommand item)
        {
            item = Name(name);
            return (item != null);
        }

        /// <summary>
        /// Attempts to retrieve the member with the specified name.
        /// </summary>
        /// <param name="name">Member name.</param>
        /// <returns><see cref="ProjectCommand">Object reference</see> if the collection contains a <see cref="ProjectCommand"/> with the specified name, <em>undefined</em> in other cases.</returns>
        public ProjectCommand TryGet(string name)
        {
            return Name(name);
        }

        /// <summary>
        /// Linear, case-insensitive scan using current-culture ToUpper. The first match wins, and a
        /// null name or a null member name never matches.
        /// </summary>
        private ProjectCommand Name(string membername)
        {
            if (membername == null)
            {
                return null;
            }
            foreach (ProjectCommand member in this)
            {
                if (member != null && member.Name != null)
                {
                    if (member.Name.ToUpper().Equals(membername.ToUpper())) { return member; }
                }
            }
            return null;
        }

        #endregion

        internal override ObjectDescriptor ContentTypeDescriptor
		{
            get { return ProjectCommand.ObjectType; }
		}

        internal override ProjectCommand CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            // The id is read from IdProperty.Index of the loaded row and rebuilt from its string
            // form.
            var objectId = new ObjectId(data[IdProperty.Index].ToString());
            var member = Repository.Factory.CreateProjectCommand(objectId);
            // Only instances not yet valid are filled, so an existing live object keeps its state.
            if (null != member && !member.IsValid)
            {
                member.InitObjectData(data, loadingType);
            }
            return member;
        }

		#region Add new

		/// <summary>
		/// Creates a new ProjectCommand and adds it to this object collection.
		/// </summary>
		/// <returns>A new ProjectCommand.</returns>
		public ProjectCommand Add()
		{
			return Add(ObjectId.NewId());
		}

        /// <summary>
        /// Creates a new ProjectCommand and adds it to this object collection.
        /// </summary>
        /// <returns>A new ProjectCommand.</returns>
        public ProjectCommand Add(ObjectId id)
        {
            ProjectCommand member = null;
            // Read-only views reject additions with CollectionIsReadOnlyException.
            if (!IsReadOnly)
            {
                member = Repository.Factory.CreateProjectCommand(id);
                if (null != member && !member.IsValid)
                {
                    member.InitNewObject();
                    // Set after InitNewObject so the defaults do not replace the parent link. The
                    // setter also updates parent membership.
                    member.IDProject = ParentObject.Id;
                    AddMemberToCollection(member, true);
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException(GetType(), ContentTypeDescriptor);
            }
            return member;
        }
		#endregion
        
        // Server notifications
        internal void OnObjectAdded(ObjectInsertedNotification notification)
        {
            // Notices are ignored on read-only views and while a refresh is pending.
            if (!IsReadOnly && !IsRefreshRequested)
            {
                var id = (ObjectId)notification.Data[IdProperty.Index];

                var member = Repository.Factory.CreateProjectCommand(id);
                // A valid instance means the member is already known, so repeated notices do not
                // duplicate it.
                if (null != member && !member.IsValid)
                {
                    member.InitObjectData(notification);
                    AddMemberToCollection(member, true);
                }
            }
        }

		#region View Factory

        /// <summary>
        ///	A ProjectCommand collection view factory.
        /// </summary>
        public sealed class ProjectCommandsViewFactory : CollectionViewFactory<ProjectCommands, ProjectCommand>
		{
			internal ProjectCommandsViewFactory(ProjectCommands collection) : base(collection)
			{
			}

            /// <summary>
            ///	Creates a ProjectCommand collection filtered view.
            /// </summary>
			/// <param name="filter">The selection filter.</param>
			/// <returns>A ProjectCommand collection filtered view.</returns>
			public ProjectCommands CreateFilteredView(SelectionFilter filter)
			{
				ArgumentValidator.IsNotNull("filter", filter);
                // Builds a new read-only view filtered by the string form of the filter. The
                // source collection is unchanged.
                ProjectCommands view = Collection.Repository.Factory.CreateProjectCommands(null, true);
				if (null != view)
				{
					view.Init(Collection);
					view.SelectionSettings.CustomFilters.Add(filter.ToString());
					view.IsReadOnly = true;
				}
				return view;
			}
		}
		/// <summary>
        /// Gets the ProjectCommand collection view factory.
		/// </summary>
        public ProjectCommandsViewFactory ViewFactory
		{
            // A new factory is made on each access.
            get { return new ProjectCommandsViewFactory(this); }
		}
		#endregion
	}
}
