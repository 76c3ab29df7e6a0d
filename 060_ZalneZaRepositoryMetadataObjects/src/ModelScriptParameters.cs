#region

using System;
using System.Collections;
using System.Runtime.CompilerServices;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Common;
using System.Drawing.Design;

#endregion

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Collection of <see cref="ModelScriptParameter"/> objects.
    /// </summary>
    public class ModelScriptParameters : DataCollectionBase<ModelScriptParameter>
    {
        #region Properties
        /// <summary>
        /// A null or empty id gives null. A cached object visible to the repository user is used
        /// first; otherwise a detached collection loads the one matching row.
        /// </summary>
        internal static ModelScriptParameter GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            if (ObjectId.IsNullOrEmpty(id))
            {
                return null;
            }
            else
            {
                ModelScriptParameter item;

                UserDescriptor userDescriptor = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                if (repository.Cache.GetObjectIfVisible(userDescriptor, id, out item, checkTypeConsistency))
                {
                    return item;
                }
                else
                {
                    ModelScriptParameters collection = repository.Factory.CreateModelScriptParameters(null, true);
                    if (collection != null)
                    {
                        collection.Init(id);
                        // Returns null when the single-id load finds no row.
                        return collection.GetOnlyOne();
                    }
                }
            }
            return null;
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Creates a new instance of the <see cref="ModelScriptParameters"/> collection.
        /// </summary>
        protected internal ModelScriptParameters(DataObjectBase parent)
            : base(parent)
        {
        }
        #endregion

        #region Indexers
        /// <summary>
        /// Returns a <see cref="ModelScriptParameter"/> by its member name.
        /// </summary>
        /// <param name="memberName">The member name of the object.</param>
        [IndexerName("ByName")]
        public ModelScriptParameter this[string memberName]
        {
            // Whether a missing name throws or returns null depends on the repository's
            // IndexerThrowsException setting.
            get
            {
                ModelScriptParameter metadataObject = this.Name(memberName);
                if (metadataObject == null)
                {
                    if (this.Repository.IndexerThrowsException)
                    {
                        throw new MemberDoesNotExistOrIsNotAccessibleException(GetType(), this.ContentTypeDescriptor, memberName);
                    }
                }

                return metadataObject;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Returns a <see cref="ModelScriptParameter"/> by its name.
        /// </summary>
        /// <param name="name">The name of the object.</param>
        /// <returns>True if the specified object is contained by the collection, otherwise False.</returns>
        public bool ContainsName(string name)
        {
            return (this.Name(name) != null);
        }

        /// <summary>
        /// Gets the <see cref="ModelScriptParameter"/> by its name or null if Count is 0.
        /// </summary>
        /// <param name="name">The name of the object.</param>
        /// <param name="item">The object that was found in the collection, otherwise null.</param>
        /// <returns>True if the specified object is contained by the collection, otherwise False.</returns>
        public bool TryGet(string name, out ModelScriptParameter item)
        {
            item = this.Name(name);
            return (item != null);
        }

        /// <summary>
        /// Gets the <see cref="ModelScriptParameter"/> by its name or null if Count is 0.
        /// </summary>
        /// <param name="name">The name of the object.</param>
        /// <returns>The specified object if it is contained by the collection, otherwise null.</returns>
        public ModelScriptParameter TryGet(string name)
        {
            return this.Name(name);
        }

        /// <summary>
        /// A linear, case-insensitive search that returns the first match, so with duplicate names
        /// only the first can be reached by name. Items with a null Name are skipped.
        /// </summary>
        private ModelScriptParameter Name(string membername)
        {
            if (membername == null)
            {
                return null;
            }
            else
            {
                foreach (ModelScriptParameter item in this)
                {
                    // ToUpper uses the current culture, so the result of the comparison can vary
                    // with the culture setting.
                    if ((item != null) && (item.Name != null) && item.Name.ToUpper().Equals(membername.ToUpper()))
                    {
                        return item;
                    }
                }
            }

            return null;
        }
        #endregion

        #region Overrides
        internal override ObjectDescriptor ContentTypeDescriptor
        {
            get { return ModelScriptParameter.ObjectType; }
        }
        #endregion

        #region Object management
        internal override ModelScriptParameter CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            // The id is rebuilt from the string form of the id slot in the loaded row.
            ObjectId objectId = new ObjectId(data[ModelScriptParameter.IdProperty.Index].ToString());

            ModelScriptParameter item = this.Repository.Factory.CreateModelScriptParameter(objectId);
            // Data is loaded only into an instance that is not yet valid, so an already loaded
            // instance returned by the factory keeps its state.
            if ((item != null) && !item.IsValid)
            {
                item.InitObjectData(data, loadingType);
            }

            return item;
        }

        /// <summary>
        /// Creates a new <see cref="ModelScriptParameter"/> and adds it to the collection.
        /// </summary>
        /// <returns>The new ModelScriptParameter object.</returns>
        public ModelScriptParameter Add()
        {
            return Add(ObjectId.NewId());
        }

        /// <summary>
        /// Creates a new <see cref="ModelScriptParameter"/> and adds it to the collection.
        /// </summary>
        /// <returns>The new ModelScriptParameter object.</returns>
        public ModelScriptParameter Add(ObjectId id)
        {
            ModelScriptParameter result = null;

            if (!this.IsReadOnly)
            {
                ModelScriptParameter item = this.Repository.Factory.CreateModelScriptParameter(id);
                // When the factory returns an already valid or null item, nothing is added and the
                // result is null.
                if ((item != null) && !item.IsValid)
                {
                    item.InitNewObject();

                    // The new parameter is linked to the script that owns this collection, and
                    // this link also triggers the parent update.
                    item.IDModelScript = this.ParentObject.Id;

                    AddMemberToCollection(item, true);
                    result = item;
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException(GetType(), this.ContentTypeDescriptor);
            }

            return result;
        }

        /// <summary>
        /// Notifications are ignored for read-only views and while a refresh is pending, because
        /// the refresh reloads the members anyway.
        /// </summary>
        internal void OnObjectAdded(ObjectInsertedNotification notification)
        {
            if (!this.IsReadOnly && !this.IsRefreshRequested)
            {
                ObjectId id = (ObjectId)notification.Data[ModelScriptParameter.IdProperty.Index];

                ModelScriptParameter item = this.Repository.Factory.CreateModelScriptParameter(id);
                if ((item != null) && !item.IsValid)
                {
                    item.InitObjectData(notification);
                    AddMemberToCollection(item, true);
                }
            }
        }

        #endregion
        #region ViewFactory
        /// <summary>
        /// Gets a <see cref="ModelScriptParametersViewFactory"/> object that can create views for the collection
        /// </summary>
        public ModelScriptParametersViewFactory ViewFactory
        {
            get
            {
                return new ModelScriptParametersViewFactory(this);
            }
        }

        /// <summary>
        /// Factory object that creates views for the containing <see cref="ModelScriptParameters"/> collection
        /// </summary>
        public sealed class ModelScriptParametersViewFactory : CollectionViewFactory<ModelScriptParameters, ModelScriptParameter>
        {
            internal ModelScriptParametersViewFactory(ModelScriptParameters collection)
                : base(collection)
            { }

            /// <summary>
            /// Create a view (collection) of <see cref="ModelScriptParameter"/> objects using a filter
            /// </summary>
            /// <param name="filter">A filter object <see cref="SelectionFilter"/></param>
            /// <returns>The view is of type <see cref="ModelScriptParameters"/></returns>
            public ModelScriptParameters CreateFilteredView(SelectionFilter filter)
            {
                ArgumentValidator.IsNotNull("filter", filter);

                // The view is a fresh collection with no parent, loaded from the source
                // collection's selection plus the filter text.
                ModelScriptParameters newView = this.Collection.Repository.Factory.CreateModelScriptParameters(null, true);
                if (newView != null)
                {
                    newView.Init(Collection);
                    newView.SelectionSettings.CustomFilters.Add(filter.ToString());

                    // View are read only collections!
                    newView.IsReadOnly = true;
                }

                return newView;
            }
        }
        #endregion
    }
}
