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
	/// Collection of ModelView objects under one model. Members look up names without regard to
	/// case, and new members take the model's Id as IDModel.
	/// </summary>
	public class ModelViews : DataCollectionBase<ModelView>
	{
        #region Data Access Operations

        #region Class Get
        /// <summary>
        /// Returns the view with the given id from the user-visible cache, or loads it through a
        /// single-id collection. Returns null for a null or empty id.
        /// </summary>
        internal static ModelView GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
		{
            if (!ObjectId.IsNullOrEmpty(id))
            {
                ModelView item;
                UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                if (repository.Cache.GetObjectIfVisible<ModelView>(user, id, out item, checkTypeConsistency))
                {
                    return item;
                }

                // The collection has no parent, so Init(id) limits it to just that id.
                var tmp = repository.Factory.CreateModelViews(null, true);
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
        protected internal ModelViews(DataObjectBase parent) : base(parent) { }

        #region Linked member

        /// <summary>
        /// Gets a <see cref="ModelView"/> looking for the specified member name.
        /// </summary>
        /// <param name="memberName">Name for member.</param>
        /// <returns>Instance required or null if <see cref="ModelView"/> not found.</returns>
        /// <exception cref="MemberDoesNotExistOrIsNotAccessibleException">Thrown when the <see cref="ModelView"/> is not found, if the repository is configured to do so.</exception>
        public ModelView this[string memberName]
        {
            get
            {
                // A missing name returns null unless the repository is set to throw, in which case
                // the indexer throws instead.
                ModelView member = Name(memberName);
                if (member == null && Repository.IndexerThrowsException)
                {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(GetType(), ContentTypeDescriptor, memberName);
                }
                return member;
            }
        }

        /// <summary>
        /// Checks if the collection contains a <see cref="ModelView"/> with the specified name.
        /// </summary>
        /// <param name="name">Member name.</param>
        /// <returns><em>True</em> if the collection contains a <see cref="ModelView"/> with the specified name, <em>false</em> in other cases.</returns>
        public bool ContainsName(string name)
        {
            return (Name(name) != null);
        }

        /// <summary>
        /// Attempts to retrieve the member with the specified name.
        /// </summary>
        /// <param name="name">Member name.</param>
        /// <param name="item">Object reference.</param>
        /// <returns><em>True</em> if the collection contains a <see cref="ModelView"/> with the specified name, <em>false</em> in other cases.</returns>
        public bool TryGet(string name, out ModelView item)
        {
            item = Name(name);
            return (item != null);
        }

        /// <summary>
        /// Attempts to retrieve the member with the specified name.
        /// </summary>
        /// <param name="name">Member name.</param>
        /// <returns><see cref="ModelView">Object reference</see> if the collection contains a <see cref="ModelView"/> with the specified name, <em>undefined</em> in other cases.</returns>
        public ModelView TryGet(string name)
        {
            return Name(name);
        }

        /// <summary>
        /// Linear scan that compares names after ToUpper, so "sales" and "SALES" match. With
        /// duplicate names, the first member in enumeration order wins. A null name matches
        /// nothing, and members with a null Name are skipped.
        /// </summary>
        private ModelView Name(string membername)
        {
            if (membername == null)
            {
                return null;
            }
            foreach (ModelView member in this)
            {
                if (member != null && member.Name != null)
                {
                    // ToUpper uses the current culture, so matching can depend on the thread
                    // culture.
                    if (member.Name.ToUpper().Equals(membername.ToUpper())) { return member; }
                }
            }
            return null;
        }

        #endregion

        internal override ObjectDescriptor ContentTypeDescriptor
		{
            get { return ModelView.ObjectType; }
		}

        internal override ModelView CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            // Rebuilds the id from the string at IdProperty.Index of the loaded row.
            var objectId = new ObjectId(data[IdProperty.Index].ToString());
            var member = Repository.Factory.CreateModelView(objectId);
            // Loads data only into instances not yet valid, so a shared live object is left as it
            // is.
            if (null != member && !member.IsValid)
            {
                member.InitObjectData(data, loadingType);
            }
            return member;
        }

		#region Add new

		/// <summary>
		/// Creates a new ModelView and adds it to this object collection.
		/// </summary>
		/// <returns>A new ModelView.</returns>
		public ModelView Add()
		{
			return Add(ObjectId.NewId());
		}

        /// <summary>
        /// Creates a new ModelView and adds it to this object collection.
        /// </summary>
        /// <returns>A new ModelView.</returns>
        public ModelView Add(ObjectId id)
        {
            ModelView member = null;
            // Read-only views throw instead of adding.
            if (!IsReadOnly)
            {
                member = Repository.Factory.CreateModelView(id);
                if (null != member && !member.IsValid)
                {
                    member.InitNewObject();
                    // Parent id is assigned after InitNewObject, and the setter also registers the
                    // parent change.
                    member.IDModel = ParentObject.Id;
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
            // Skipped on read-only views and while a refresh is requested, since a refresh reloads
            // the members.
            if (!IsReadOnly && !IsRefreshRequested)
            {
                var id = (ObjectId)notification.Data[IdProperty.Index];

                var member = Repository.Factory.CreateModelView(id);
                // An already valid instance means the member is known, so duplicate notices add
                // nothing.
                if (null != member && !member.IsValid)
                {
                    member.InitObjectData(notification);
                    AddMemberToCollection(member, true);
                }
            }
        }

		#region View Factory

        /// <summary>
        ///	A ModelView collection view factory.
        /// </summary>
        public sealed class ModelViewsViewFactory : CollectionViewFactory<ModelViews, ModelView>
		{
			internal ModelViewsViewFactory(ModelViews collection) : base(collection)
			{
			}

            /// <summary>
            ///	Creates a ModelView collection filtered view.
            /// </summary>
			/// <param name="filter">The selection filter.</param>
			/// <returns>A ModelView collection filtered view.</returns>
			public ModelViews CreateFilteredView(SelectionFilter filter)
			{
				ArgumentValidator.IsNotNull("filter", filter);
                // The returned view is read-only and filtered by the string form of the filter.
                ModelViews view = Collection.Repository.Factory.CreateModelViews(null, true);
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
        /// Gets the ModelView collection view factory.
		/// </summary>
        public ModelViewsViewFactory ViewFactory
		{
            // A new factory is made per access and holds nothing but this collection.
            get { return new ModelViewsViewFactory(this); }
		}
		#endregion
	}
}
