using System;
using System.Collections;
using System.Linq;

using ZalneZa.Repository.Common;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Metadata.Exceptions;

using ZalneZa.Common;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// This class represents a collection of ORM objects.
    /// </summary>
    public class ProjectTaskUsers
        : DataCollectionBase<ProjectTaskUser>
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ProjectTaskUsers"/> class.
        /// </summary>
        /// <param name="parent">The parent/owner of this object (which can eventually be null).</param>
        protected internal ProjectTaskUsers(DataObjectBase parent) : base(parent)
        { }

		#endregion Constructors

        #region Properties

        /// <inheritdoc />
        internal override ObjectDescriptor ContentTypeDescriptor
        {
            get { return ProjectTaskUser.ObjectType; }
        }

        /// <summary>
        /// Gets a factory of views of this collection.
        /// </summary>
        public ProjectTaskUsersViewFactory ViewFactory
        {
            get { return new ProjectTaskUsersViewFactory(this); }
        }

        #endregion Properties

		#region Methods
		/// <summary>
		/// Returns an object from Repository object cache if it is already present there or it selects object from DB. 
		/// </summary>
		/// <param name="repository">Repository object.</param>
		/// <param name="id">Selected object id.</param>
		/// <param name="checkTypeConsistency">Raise an exception if true and an alternative object class is present in repository cache.</param>
		/// <returns></returns>
		internal static ProjectTaskUser GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
		{
			// Null or empty ids return null.
			if (!ObjectId.IsNullOrEmpty(id))
			{
				ProjectTaskUser obj = null;
				var user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);

				// Cache first, then a parentless collection selecting the row by id.
				if (repository.Cache.GetObjectIfVisible<ProjectTaskUser>(user, id, out obj, checkTypeConsistency))
					return obj;

				var tmp = repository.Factory.CreateProjectTaskUsers(null, true);
				if (tmp != null)
				{ 
					tmp.Init(id);
					return tmp.GetOnlyOne();
				}
			}
			return null;
		}

        /// <inheritdoc />
        internal override ProjectTaskUser CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            // The id comes from the string form of the raw id column.
            var id = new ObjectId(data[DataObjectBase.IdProperty.Index].ToString());
            ProjectTaskUser obj = Repository.Factory.CreateProjectTaskUser(id);
            if (obj != null && !obj.IsValid)
                obj.InitObjectData(data, loadingType);
            return obj;
        }

        /// <summary>
        /// Adds a new member with a new identifier.
        /// </summary>
        public ProjectTaskUser Add()
        {
            return Add(ObjectId.NewId());
        }

        /// <summary>
        /// Adds a new member with the given identifier.
        /// </summary>
        public ProjectTaskUser Add(ObjectId id)
        {
            ProjectTaskUser result = null;
            if (!IsReadOnly)
            {
                ProjectTaskUser obj = Repository.Factory.CreateProjectTaskUser(id);
                if (obj != null && !obj.IsValid)
                {
                    obj.InitNewObject();
                    // Only under a ProjectTask is the task link filled; under another parent it
                    // stays empty and its getter throws.
                    var parentTask = ParentObject as ProjectTask;
                    if (parentTask != null)
                        obj.ProjectTask = parentTask;
                    // Linked before joining the collection so its parent id is already set.
                    AddMemberToCollection(obj, true);
                    result = obj;
                }
            }
            else
                throw new CollectionIsReadOnlyException(GetType(), ContentTypeDescriptor);
            return result;
        }

        internal void OnObjectAdded(ObjectInsertedNotification notification)
        {
            // Skipped for read-only views or while a refresh is pending.
            if (!IsReadOnly && !IsRefreshRequested)
            {
                var id = (ObjectId)notification.Data[DataObjectBase.IdProperty.Index];
                ProjectTaskUser obj = Repository.Factory.CreateProjectTaskUser(id);
                if (obj != null && !obj.IsValid)
                {
                    obj.InitObjectData(notification);
                    AddMemberToCollection(obj, true);
                }
            }
        }
        #endregion Methods

        #region ViewFactory

        /// <summary>
        /// Creates views of a <see cref="ProjectTaskUsers"/> collection.
        /// </summary>
        public sealed class ProjectTaskUsersViewFactory : CollectionViewFactory<ProjectTaskUsers, ProjectTaskUser>
        {
            internal ProjectTaskUsersViewFactory(ProjectTaskUsers collection) : base(collection)
            { }

            /// <summary>
            /// Creates a read-only view filtered by the given filter.
            /// </summary>
            public ProjectTaskUsers CreateFilteredView(SelectionFilter filter)
            {
                // A null filter throws.
                ArgumentValidator.IsNotNull("filter", filter, null);
                var tmp = Collection.Repository.Factory.CreateProjectTaskUsers(null, true);
                if (tmp != null)
                {
                    tmp.Init((DataCollectionBase<ProjectTaskUser>)Collection);
                    tmp.SelectionSettings.CustomFilters.Add(filter.ToString());
                    // Views are read-only, so Add on them throws.
                    tmp.IsReadOnly = true;
                }
                return tmp;
            }
        }

        #endregion ViewFactory

    }
}
