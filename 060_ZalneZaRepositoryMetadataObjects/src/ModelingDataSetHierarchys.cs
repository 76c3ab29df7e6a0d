/*
 * Collection of ModelingDataSetHierarchy objects that offers a static lookup by id, creation of
 * new members, handling of insert notifications and read-only filtered views. GetOrSelect tries
 * the repository cache for the current repository user before it builds a parentless collection
 * that loads just that id. Add creates a member through the repository factory, links it to the
 * collection's parent object and adds it. CreateFilteredView builds a separate read-only
 * collection from an existing one plus a filter string.
 */
using System;
using System.Collections;

namespace ZalneZa.Repository.Metadata.Objects
{
	public class ModelingDataSetHierarchys : DataCollectionBase<ModelingDataSetHierarchy>
	{
		#region Factory Internal Method
		/// <summary>
		/// Returns null for a null or empty id, or when the factory yields no collection.
		/// checkTypeConsistency is passed only to the cache lookup, not to the load.
		/// </summary>
		internal static ModelingDataSetHierarchy GetOrSelect(Repository repository, ZalneZa.Common.ObjectId id, bool checkTypeConsistency = true)
		{
            if (!ZalneZa.Common.ObjectId.IsNullOrEmpty(id))
            {
				ModelingDataSetHierarchy result;
				Contracts.DataContracts.UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
				if (repository.Cache.GetObjectIfVisible<ModelingDataSetHierarchy>(user, id, out result, checkTypeConsistency))
				    return result;
				
                ModelingDataSetHierarchys collection = repository.Factory.CreateModelingDataSetHierarchys(null, true);
                if (collection != null)
                {
                    collection.Init(id);
                    return collection.GetOnlyOne();
                }
            }

            return null;
		}
		#endregion

		#region Constructors
        
        protected internal ModelingDataSetHierarchys(DataObjectBase parent)
			: base(parent) { }
        #endregion

		#region Internal properties
        internal override Common.ObjectDescriptor ContentTypeDescriptor
        {
            get { return ModelingDataSetHierarchy.ObjectType; }
        }
        #endregion

        #region Internal functions
		internal override ModelingDataSetHierarchy CreateMember(System.Collections.ArrayList data, Contracts.DataContracts.DataLoadingType loadingType)
		{
			// The id is rebuilt from the string form of the Id slot. Data is applied only when the
			// factory returns an instance that is not yet valid, so an already loaded instance
			// keeps its own data.
			var id = new ZalneZa.Common.ObjectId(data[DataObjectBase.IdProperty.Index].ToString());
			var result = Repository.Factory.CreateModelingDataSetHierarchy(id);

            if ((result != null) && !result.IsValid)
                result.InitObjectData(data, loadingType);
			return result;
		}
		#endregion

		#region Create Member

		public ModelingDataSetHierarchy Add()
        {
            return Add(ZalneZa.Common.ObjectId.NewId());
        }
		/// <summary>
		/// Throws CollectionIsReadOnlyException on a read-only collection. Returns null without
		/// adding anything when the factory gives null or an already valid object. A
		/// ModelingDataSet or ModelingHierarchy parent is written into the matching link before the
		/// member joins the collection, and that setter also re-applies the parent links.
		/// </summary>
		public ModelingDataSetHierarchy Add(ZalneZa.Common.ObjectId id)
		{
			ModelingDataSetHierarchy result = null;

            if (!IsReadOnly)
            {
                var member = Repository.Factory.CreateModelingDataSetHierarchy(id);

                if ((member != null) && !member.IsValid)
                {
                    member.InitNewObject();
			        if (ParentObject is ModelingDataSet)
			            member.ModelingDataSet = (ModelingDataSet)ParentObject;
			        if (ParentObject is ModelingHierarchy)
			            member.ModelingHierarchy = (ModelingHierarchy)ParentObject;
			        AddMemberToCollection(member, true);
			        
			        result = member;
                }            
			}
			else
                throw new Exceptions.CollectionIsReadOnlyException(GetType(), ContentTypeDescriptor);
			return result;
		}
        #endregion

		#region Notification handling
		internal void OnObjectAdded(Contracts.DataContracts.Notifications.ObjectInsertedNotification notification)
		{
			// Ignored on read-only collections, such as filtered views, and while a refresh is
			// pending. Otherwise a new, not yet valid member is filled from the notification and
			// added.
			if (!IsReadOnly && !IsRefreshRequested)
			{
				ZalneZa.Common.ObjectId id = (ZalneZa.Common.ObjectId) notification.Data[DataObjectBase.IdProperty.Index];

				ModelingDataSetHierarchy member = Repository.Factory.CreateModelingDataSetHierarchy(id);
				
                if ((member != null) && !member.IsValid)
                {
                    member.InitObjectData(notification);
					AddMemberToCollection(member, true);
				}
			}
		}
		#endregion

		#region Filtered views

		public ModelingDataSetHierarchysViewFactory ViewFactory { get { return new ModelingDataSetHierarchysViewFactory(this); } }

		#endregion

		#region View class

	    public sealed class ModelingDataSetHierarchysViewFactory : View.CollectionViewFactory<ModelingDataSetHierarchys, ModelingDataSetHierarchy>
	    {
			#region Constructors

			internal ModelingDataSetHierarchysViewFactory(ModelingDataSetHierarchys collection)
	            : base(collection) { }

			#endregion

			#region Public methods

			/// <summary>
			/// Rejects a null filter. The view is initialized from the source collection and given
			/// the filter's string form as a custom filter. It is then marked read-only, so Add
			/// throws on it and OnObjectAdded skips it.
			/// </summary>
			public ModelingDataSetHierarchys CreateFilteredView(Common.SelectionFilter filter)
	        {
	            ZalneZa.Common.Validation.ArgumentValidator.IsNotNull("filter", filter);

	            ModelingDataSetHierarchys result = Collection.Repository.Factory.CreateModelingDataSetHierarchys(null, true);
	            if (result != null)
	            {
	                result.Init(Collection);
					result.SelectionSettings.CustomFilters.Add(filter.ToString());
					
	                result.IsReadOnly = true;
	            }

	            return result;
	        }

			#endregion
	    }

		#endregion
	}
}
