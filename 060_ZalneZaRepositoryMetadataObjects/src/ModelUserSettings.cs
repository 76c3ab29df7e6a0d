/*
 * Holds the ModelUserSetting objects under one parent object. It can look a single setting up by
 * id, turn loaded rows into members, create new members, react to server insert notifications and
 * build read-only filtered views. GetOrSelect first asks the repository cache for an object
 * visible to the current repository user. Only when the cache misses does it build an unparented
 * collection scoped to that id. CreateMember, Add and OnObjectAdded share one pattern: the factory
 * hands back a member for an id, and data is loaded into it only while it is not yet valid, so an
 * instance that is already valid is returned or skipped untouched. The nested view factory derives
 * a new collection from this one, adds a custom filter string and locks the result read-only.
 */
using System;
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
	public class ModelUserSettings : DataCollectionBase<ModelUserSetting>
	{
        /// <summary>
        /// Returns null at once for a null or empty id. The user is resolved from the repository's
        /// registration id, so cache visibility is judged for that repository user, and
        /// checkTypeConsistency is passed straight to the cache lookup.
        /// </summary>
        internal static ModelUserSetting GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
		{
            if (!ObjectId.IsNullOrEmpty(id))
            {
                ModelUserSetting item;
                UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                if (repository.Cache.GetObjectIfVisible<ModelUserSetting>(user, id, out item, checkTypeConsistency))
                {
                    return item;
                }

                // On a cache miss, a collection with no parent is created, Init(id) scopes it to
                // the one id, and GetOnlyOne yields the member. If the factory returns null,
                // control falls through to the final null.
                var tmp = repository.Factory.CreateModelUserSettings(null, true);
                if (tmp != null)
                {
                    tmp.Init(id);
                    return tmp.GetOnlyOne();
                }
            }
            return null;
		}

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parent">Parent <see cref="DataObjectBase"/>.</param>
        protected internal ModelUserSettings(DataObjectBase parent) : base(parent) { }

        /// <summary>
        /// Tells the base collection which object type its members are.
        /// </summary>
        internal override ObjectDescriptor ContentTypeDescriptor
		{
            get { return ModelUserSetting.ObjectType; }
		}

        /// <summary>
        /// The id is rebuilt from the string form of the row's id column. The IsValid check keeps a
        /// member the factory returns already populated from being overwritten by this row.
        /// </summary>
        internal override ModelUserSetting CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            var objectId = new ObjectId(data[IdProperty.Index].ToString());
            var member = Repository.Factory.CreateModelUserSetting(objectId);
            if (null != member && !member.IsValid)
            {
                member.InitObjectData(data, loadingType);
            }
            return member;
        }

		#region Add new

		/// <summary>
		/// Creates a new ModelUserSetting and adds it to this object collection.
		/// </summary>
		/// <returns>A new ModelUserSetting.</returns>
		public ModelUserSetting Add()
		{
			// Generates a fresh id and delegates to Add(ObjectId).
			return Add(ObjectId.NewId());
		}

        /// <summary>
        /// Creates a new ModelUserSetting and adds it to this object collection.
        /// </summary>
        /// <returns>A new ModelUserSetting.</returns>
        public ModelUserSetting Add(ObjectId id)
        {
            // A read-only collection, such as one from CreateFilteredView, throws instead of
            // returning null. IDProjectOrModel is set from the owner's id after InitNewObject, so
            // the member first gets default data and then points at this collection's parent. If
            // the factory returns null or a valid member, nothing is added and that value is
            // returned as is.
            ModelUserSetting member = null;
            if (!IsReadOnly)
            {
                member = Repository.Factory.CreateModelUserSetting(id);
                if (null != member && !member.IsValid)
                {
                    member.InitNewObject();
                    member.IDProjectOrModel = ParentObject.Id;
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
            // Notifications are ignored on read-only collections and while a refresh is requested.
            // A member that is already valid is neither reloaded nor added again.
            if (!IsReadOnly && !IsRefreshRequested)
            {
                var id = (ObjectId)notification.Data[IdProperty.Index];

                var member = Repository.Factory.CreateModelUserSetting(id);
                if (null != member && !member.IsValid)
                {
                    member.InitObjectData(notification);
                    AddMemberToCollection(member, true);
                }
            }
        }

		#region View Factory

        /// <summary>
        ///	A ModelUserSetting collection view factory.
        /// </summary>
        public sealed class ModelUserSettingsViewFactory : CollectionViewFactory<ModelUserSettings, ModelUserSetting>
		{
			internal ModelUserSettingsViewFactory(ModelUserSettings collection) : base(collection)
			{
			}

            /// <summary>
            ///	Creates a ModelUserSetting collection filtered view.
            /// </summary>
			/// <param name="filter">The selection filter.</param>
			/// <returns>A ModelUserSetting collection filtered view.</returns>
			public ModelUserSettings CreateFilteredView(SelectionFilter filter)
			{
				// A null filter fails validation before any view is created.
				ArgumentValidator.IsNotNull("filter", filter);
                ModelUserSettings view = Collection.Repository.Factory.CreateModelUserSettings(null, true);
				if (null != view)
				{
					// The view is based on the source collection and gets the filter in its string
					// form. IsReadOnly then makes Add on the view throw.
					view.Init(Collection);
					view.SelectionSettings.CustomFilters.Add(filter.ToString());
					view.IsReadOnly = true;
				}
				return view;
			}
		}
		/// <summary>
        /// Gets the ModelUserSetting collection view factory.
		/// </summary>
        public ModelUserSettingsViewFactory ViewFactory
		{
            // Builds a new factory on each access; it keeps nothing beyond a reference to this
            // collection.
            get { return new ModelUserSettingsViewFactory(this); }
		}
		#endregion
	}
}
