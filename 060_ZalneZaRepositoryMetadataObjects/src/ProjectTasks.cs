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
    public class ProjectTasks
        : DataCollectionBase<ProjectTask>
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ProjectTasks"/> class.
        /// </summary>
        /// <param name="parent">The parent/owner of this object (which can eventually be null).</param>
        protected internal ProjectTasks(DataObjectBase parent) : base(parent)
        { }

		#endregion Constructors

        #region Properties

        /// <summary>
        /// Gets the member with the given name.
        /// </summary>
        /// <param name="memberName">Name of the member (case insensitive).</param>
        public ProjectTask this[string memberName]
        {
            get
            {
                // Lookup ignores case; see Name below.
                ProjectTask obj = Name(memberName);
                // Whether a missing name throws or returns null depends on the repository setting.
                if (obj == null && Repository.IndexerThrowsException)
                    throw new MemberDoesNotExistOrIsNotAccessibleException(GetType(), ContentTypeDescriptor, memberName);
                return obj;
            }
        }

        /// <inheritdoc />
        internal override ObjectDescriptor ContentTypeDescriptor
        {
            get { return ProjectTask.ObjectType; }
        }

        /// <summary>
        /// Gets a factory of views of this collection.
        /// </summary>
        public ProjectTasksViewFactory ViewFactory
        {
            // A new factory on every read; it holds no state beyond the collection.
            get { return new ProjectTasksViewFactory(this); }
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
		internal static ProjectTask GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
		{
			// Null or empty ids return null without touching cache or database.
			if (!ObjectId.IsNullOrEmpty(id))
			{
				ProjectTask obj = null;
				var user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);

				// The cache is asked first, but only for objects visible to the repository user.
				if (repository.Cache.GetObjectIfVisible<ProjectTask>(user, id, out obj, checkTypeConsistency))
					return obj;

				// On a cache miss, a one-off collection without parent selects the single row by
				// id.
				var tmp = repository.Factory.CreateProjectTasks(null, true);
				if (tmp != null)
				{ 
					tmp.Init(id);
					return tmp.GetOnlyOne();
				}
			}
			return null;
		}

        /// <summary>
        /// Determines whether the collection contains a member with the given name.
        /// </summary>
        public bool ContainsName(string name)
        {
            // Same case-insensitive match as the indexer.
            return Name(name) != null;
        }

        /// <summary>
        /// Tries to get the member with the given name.
        /// </summary>
        public bool TryGet(string name, out ProjectTask item)
        {
            item = Name(name);
            return item != null;
        }

        /// <summary>
        /// Returns the member with the given name or null.
        /// </summary>
        public ProjectTask TryGet(string name)
        {
            return Name(name);
        }

        private ProjectTask Name(string membername)
        {
            // A null name never matches, even a task whose name is null.
            if (membername == null) return null;

            // Linear scan over loaded members; the first match wins when names repeat.
            foreach (ProjectTask item in this)
            {
                // Both sides are upper-cased with the current culture before comparing.
                if (item != null && item.Name != null && item.Name.ToUpper().Equals(membername.ToUpper()))
                    return item;
            }
            return null;
        }

        /// <inheritdoc />
        internal override ProjectTask CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            // The id is rebuilt from the string form of the raw id column.
            var id = new ObjectId(data[DataObjectBase.IdProperty.Index].ToString());
            ProjectTask obj = Repository.Factory.CreateProjectTask(id);
            // An object the factory returns already valid keeps its data; only fresh ones are
            // filled from this row.
            if (obj != null && !obj.IsValid)
                obj.InitObjectData(data, loadingType);
            return obj;
        }

        /// <summary>
        /// Adds a new member with a new identifier.
        /// </summary>
        public ProjectTask Add()
        {
            // Each call makes a task with a freshly generated id.
            return Add(ObjectId.NewId());
        }

        /// <summary>
        /// Adds a new member with the given identifier.
        /// </summary>
        public ProjectTask Add(ObjectId id)
        {
            ProjectTask result = null;
            if (!IsReadOnly)
            {
                ProjectTask obj = Repository.Factory.CreateProjectTask(id);
                if (obj != null && !obj.IsValid)
                {
                    obj.InitNewObject();
                    // Assumes a parent object; the new task is put under that parent's project id.
                    obj.IDProject = ParentObject.Id;
                    AddMemberToCollection(obj, true);
                    result = obj;
                }
            }
            else
                throw new CollectionIsReadOnlyException(GetType(), ContentTypeDescriptor);
            // Null when the factory gives nothing or an already valid object for this id.
            return result;
        }

        internal void OnObjectAdded(ObjectInsertedNotification notification)
        {
            // Ignored for read-only views and when a full refresh is pending, since the refresh
            // will load the row.
            if (!IsReadOnly && !IsRefreshRequested)
            {
                // The id column in notification data is already an ObjectId, unlike the string
                // form in CreateMember.
                var id = (ObjectId)notification.Data[DataObjectBase.IdProperty.Index];
                ProjectTask obj = Repository.Factory.CreateProjectTask(id);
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
        /// Creates views of a <see cref="ProjectTasks"/> collection.
        /// </summary>
        public sealed class ProjectTasksViewFactory : CollectionViewFactory<ProjectTasks, ProjectTask>
        {
            internal ProjectTasksViewFactory(ProjectTasks collection) : base(collection)
            { }

            /// <summary>
            /// Creates a read-only view filtered by the given filter.
            /// </summary>
            public ProjectTasks CreateFilteredView(SelectionFilter filter)
            {
                // A null filter throws before any collection is created.
                ArgumentValidator.IsNotNull("filter", filter, null);
                var tmp = Collection.Repository.Factory.CreateProjectTasks(null, true);
                if (tmp != null)
                {
                    // The view is built from this collection, then narrowed by the filter and made
                    // read-only.
                    tmp.Init((DataCollectionBase<ProjectTask>)Collection);
                    tmp.SelectionSettings.CustomFilters.Add(filter.ToString());
                    tmp.IsReadOnly = true;
                }
                return tmp;
            }
        }

        #endregion ViewFactory
	}
}
