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
    /// Collection of <see cref="ModelScript"/> objects.
    /// </summary>
    public class ModelScripts : DataCollectionBase<ModelScript>
    {
        #region Properties
        /// <summary>
        /// A null or empty id gives null. The cache is tried first, and otherwise a one-row load
        /// follows; null is returned if neither finds the script.
        /// </summary>
        internal static ModelScript GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            if (ObjectId.IsNullOrEmpty(id))
            {
                return null;
            }
            else
            {
                ModelScript item;

                UserDescriptor userDescriptor = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                if (repository.Cache.GetObjectIfVisible(userDescriptor, id, out item, checkTypeConsistency))
                {
                    return item;
                }
                else
                {
                    ModelScripts collection = repository.Factory.CreateModelScripts(null, true);
                    if (collection != null)
                    {
                        collection.Init(id);
                        return collection.GetOnlyOne();
                    }
                }
            }
            return null;
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Creates a new instance of the <see cref="ModelScripts"/> collection.
        /// </summary>
        protected internal ModelScripts(DataObjectBase parent)
            : base(parent)
        {
        }
        #endregion

        #region Indexers
        /// <summary>
        /// Returns a <see cref="ModelScript"/> by its member name.
        /// </summary>
        /// <param name="memberName">The member name of the object.</param>
        [IndexerName("ByName")]
        public ModelScript this[string memberName]
        {
            // Depending on the IndexerThrowsException setting, a missing name either throws or
            // returns null.
            get
            {
                ModelScript metadataObject = this.Name(memberName);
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
        /// Returns a <see cref="ModelScript"/> by its name.
        /// </summary>
        /// <param name="name">The name of the object.</param>
        /// <returns>True if the specified object is contained by the collection, otherwise False.</returns>
        public bool ContainsName(string name)
        {
            return (this.Name(name) != null);
        }

        /// <summary>
        /// Gets the <see cref="ModelScript"/> by its name or null if Count is 0.
        /// </summary>
        /// <param name="name">The name of the object.</param>
        /// <param name="item">The object that was found in the collection, otherwise null.</param>
        /// <returns>True if the specified object is contained by the collection, otherwise False.</returns>
        public bool TryGet(string name, out ModelScript item)
        {
            item = this.Name(name);
            return (item != null);
        }

        /// <summary>
        /// Gets the <see cref="ModelScript"/> by its name or null if Count is 0.
        /// </summary>
        /// <param name="name">The name of the object.</param>
        /// <returns>The specified object if it is contained by the collection, otherwise null.</returns>
        public ModelScript TryGet(string name)
        {
            return this.Name(name);
        }

        /// <summary>
        /// First match by case-insensitive Name wins. A null argument or an item with a null Name
        /// never matches.
        /// </summary>
        private ModelScript Name(string membername)
        {
            if (membername == null)
            {
                return null;
            }
            else
            {
                foreach (ModelScript item in this)
                {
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
            get { return ModelScript.ObjectType; }
        }
        #endregion

        #region Object management
        internal override ModelScript CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            ObjectId objectId = new ObjectId(data[ModelScript.IdProperty.Index].ToString());

            ModelScript item = this.Repository.Factory.CreateModelScript(objectId);
            if ((item != null) && !item.IsValid)
            {
                item.InitObjectData(data, loadingType);
            }

            return item;
        }

        /// <summary>
        /// Creates a new <see cref="ModelScript"/> and adds it to the collection.
        /// </summary>
        /// <returns>The new ModelScript object.</returns>
        public ModelScript Add()
        {
            return Add(ObjectId.NewId());
        }

        /// <summary>
        /// Creates a new <see cref="ModelScript"/> and adds it to the collection.
        /// </summary>
        /// <returns>The new ModelScript object.</returns>
        public ModelScript Add(ObjectId id)
        {
            ModelScript result = null;

            if (!this.IsReadOnly)
            {
                ModelScript item = this.Repository.Factory.CreateModelScript(id);
                // Only a factory instance that is not yet valid is initialised and added;
                // otherwise the method returns null.
                if ((item != null) && !item.IsValid)
                {
                    item.InitNewObject();

                    // The parent object's id becomes the script's IDModel.
                    item.IDModel = this.ParentObject.Id;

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

        internal void OnObjectAdded(ObjectInsertedNotification notification)
        {
            // Read-only views and collections waiting for a refresh do not take in inserted
            // objects.
            if (!this.IsReadOnly && !this.IsRefreshRequested)
            {
                ObjectId id = (ObjectId)notification.Data[ModelScript.IdProperty.Index];

                ModelScript item = this.Repository.Factory.CreateModelScript(id);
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
        /// Gets a <see cref="ModelScriptsViewFactory"/> object that can create views for the collection
        /// </summary>
        public ModelScriptsViewFactory ViewFactory
        {
            get
            {
                return new ModelScriptsViewFactory(this);
            }
        }

        /// <summary>
        /// Factory object that creates views for the containing <see cref="ModelScripts"/> collection
        /// </summary>
        public sealed class ModelScriptsViewFactory : CollectionViewFactory<ModelScripts, ModelScript>
        {
            internal ModelScriptsViewFactory(ModelScripts collection)
                : base(collection)
            { }

            /// <summary>
            /// Create a view (collection) of <see cref="ModelScript"/> objects using a filter
            /// </summary>
            /// <param name="filter">A filter object <see cref="SelectionFilter"/></param>
            /// <returns>The view is of type <see cref="ModelScripts"/></returns>
            public ModelScripts CreateFilteredView(SelectionFilter filter)
            {
                ArgumentValidator.IsNotNull("filter", filter);

                // Views have no parent and are set read-only, so Add on a view throws.
                ModelScripts newView = this.Collection.Repository.Factory.CreateModelScripts(null, true);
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
