/*
 * Provides the typed collection of ProjectList objects, which hang under a parent object and carry
 * a ProjectListType id that the factory needs to create each member. Like the other generated
 * collections, it offers a cache-first lookup by id, case-insensitive name lookups, and member
 * creation from data rows, from notifications or through Add. Each of these creates members
 * through Repository.Factory and initializes them only when they are not yet valid. On top of that
 * it supports bulk creation through ProjectListBulk. It can bulk-load either into this collection
 * or into a new one, and it can select a read-only subset by owner.
 */
namespace ZalneZa.Repository.Metadata.Objects {
    using ZalneZa.Repository.Contracts.DataContracts;
    using ZalneZa.Repository.Contracts.DataContracts.Notifications;
    using ZalneZa.Repository.Metadata.Exceptions;
    using ZalneZa.Repository.Metadata.Objects.Bulk;
    using ZalneZa.Repository.Metadata.Objects.View;
    using ZalneZa.Repository.Common.Metadata.Selection;
    using ZalneZa.Repository.Common.Metadata;
    using ZalneZa.Common.Validation;
    using ZalneZa.Common;
    using System;
    using System.Security.Cryptography;
    using System.Collections;
    using System.Data;
    using System.Linq;
    using System.Windows.Forms;
    using System.ComponentModel.DataAnnotations;
    using System.Collections.ObjectModel;

    public class ProjectLists : DataCollectionBase<ProjectList> {
	
		/// <summary>
        /// Gets an object based on its unique Id (OrGet process within the Repository Library).
        /// </summary>
        internal static ProjectList GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true) {
            if(!ObjectId.IsNullOrEmpty(id)) {
                ProjectList res;
                // The cache is consulted first for the registration's repository user; on a miss a
                // parentless collection is initialized with the id and GetOnlyOne gives the
                // result. A null or empty id returns null.
                if(repository.Cache.GetObjectIfVisible<ProjectList>(RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id), id, out res,checkTypeConsistency)) return res;
                var col = repository.Factory.CreateProjectLists(null, true);

                if(col !=null) {
                    col.Init(id);
                    return col.GetOnlyOne();
                }
            }
            return null;
        }

        protected internal ProjectLists(DataObjectBase parent)
            : base(parent) {}

		#region Overrides

		public ProjectList this[String memberName] {
			get {
				var ret = Name(memberName);
				// Returns null for an unknown name unless Repository.IndexerThrowsException is
				// set, which makes it throw.
				if(ret == null && Repository.IndexerThrowsException) {
					   throw new ZalneZa.Repository.Metadata.Exceptions.MemberDoesNotExistOrIsNotAccessibleException(this.GetType(),this.GetObjectType(), memberName);
				}
				return ret;
			}
		}

		/// <summary>
		/// Check to see whether a object exists with the given name
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		public bool ContainsName(string name) {
			return Name(name) != null;
		}

		/// <summary>
		/// Try and get an item by name
		/// </summary>
		/// <param name="name">Member name</param>
		/// <param name="item">The ProjectList with matching name</param>
		/// <returns>true if there is a match, otherwise false</returns>
		public bool TryGet(string name, out ProjectList item) {
			item = Name(name);
			return item != null;
		}

		public ProjectList TryGet(string name) {
			return Name(name);
		}

		/// <summary>
		/// Case-insensitive scan by upper-casing both sides; the first matching member in
		/// enumeration order is returned, null names are skipped and a null argument returns null.
		/// </summary>
		private ProjectList Name(String membername) {
			if(membername == null) return null;
			foreach(var m in this ) { 
				if(m != null && m.Name != null && m.Name.ToUpper().Equals(membername.ToUpper())) { 
					return m;
				} 
			} 
			return null;
		}

		#endregion

		/// <summary>
		/// Always needed.
		/// </summary>        
		internal override ObjectDescriptor GetObjectType() {
			return ObjectDescriptors.ProjectList;
		}

        internal override ProjectList CreateMember(ArrayList data, DataLoadingType loadingType) {
            var id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
            //MUST OVERWRITE your Constructor must have a (theObjectId, theTypeId) signature for this method to work.
            var theObj = this.Repository.Factory.CreateProjectList(id, new ObjectId(data[ProjectList.ObjectType.Properties.IDProjectListType.Index].ToString()));
            // Only an object that is not yet valid receives the row, so an already valid instance
            // keeps its data.
            if(theObj != null && !theObj.IsValid)  { 
                theObj.InitObjectData(data, loadingType); 
            }
			return theObj;
        }




        public ProjectList Add(ObjectId idIDProjectListType) { 
			return Add(ObjectId.NewId(),idIDProjectListType);
		}

		/// <summary>
		/// Throws on a read-only collection. It returns null when the factory returns null or an
		/// already valid object.
		/// </summary>
		public ProjectList Add(ObjectId id, ObjectId idIDProjectListType) { 
			ProjectList result = null;
			if(!IsReadOnly) {
		        ProjectList theObj = Repository.Factory.CreateProjectList(id, idIDProjectListType);
		        if(theObj != null && !theObj.IsValid) {
		             theObj.InitNewObject();
	                theObj.ProjectListTypeID = idIDProjectListType;

	                // IDProject is taken from ParentObject, so this collection must have a parent
	                // object when Add is called.
	                theObj.IDProject = ParentObject.Id;
		            AddMemberToCollection(theObj,true);
		            result =  theObj;
		        }
	        }else {
	            throw new CollectionIsReadOnlyException(this.GetType(), GetObjectType());
	        }
	        return result;

        }

        internal override void OnObjectAdded(ObjectInsertedNotification notification) {
            if(!IsReadOnly && !IsRefreshRequested) {
                // Both ids are cast directly from the notification data, so those slots must
                // already hold ObjectId values; the notification is skipped while read-only or
                // while a refresh is pending.
                var objId = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
                var idIDProjectListType = (ObjectId)notification.Data[ProjectList.ObjectType.Properties.IDProjectListType.Index];

                var theObj = this.Repository.Factory.CreateProjectList(objId, idIDProjectListType);
                if(theObj != null && !theObj.IsValid)  { 
                    theObj.InitObjectData(notification);
                    AddMemberToCollection(theObj, true);
                }
            }
        }


		/// <summary>
		/// Each access creates a new view factory over this collection.
		/// </summary>
		public ProjectLists.ProjectListsViewFactory ViewFactory {
			get { return new ProjectLists.ProjectListsViewFactory(this);}
		}

        /// <summary>
        ///  Create a collection bulk object with initialized Parent ObjectId
        /// </summary>
        /// <returns></returns>
        public ProjectListBulk CreateBulk() {
            // The parent id is read through the delegate when the bulk asks for it, not when
            // CreateBulk runs.
            return new ProjectListBulk(5,() =>{ return this.ParentObject.Id;} );
        }

        /// <summary>
        /// Adds all objects contained in the passed bulk object to this collection.
        /// </summary>
        /// <param name="bulk"></param>
        public void AddMany(global::ZalneZa.Repository.Metadata.Objects.ProjectListBulk bulk) {
            if(!this.IsReadOnly) {
                // The bulk is converted to a general bulk and executed for ProjectList. Only
                // returned rows that BelongsToCollection accepts become members, loaded with full
                // data; a read-only collection throws instead.
                var generalBulk = this.Repository.BulkFactory.FromBulkCollection(bulk);
                var data = generalBulk.Execute(this.GetObjectType());
                this.CreateMembers(data.Where(this.BelongsToCollection), DataLoadingType.Full); //We send bulk objects parent info, it can be checked 
                //At the member creation. 
            } else {
               throw new CollectionIsReadOnlyException(this.GetType(), this.GetObjectType());
            }
        }


        /// <summary>
        /// Both bulk entry points build the same loader and differ only in BulkLoadType: General
        /// here, ForLoading in CreateBulkForCollectionLoading. By default they load full data and
        /// return properties.
        /// </summary>
        public IBulkGeneralLoad<ProjectLists> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.Full, DataReturnType returnType = DataReturnType.Properties) {
            return new ProjectListsBulkLoadFactory(BulkLoadType.General, this, loadingType,returnType);
        }
        public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.Full, DataReturnType returnType = DataReturnType.Properties) {
            return new ProjectListsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType,returnType);
        }

        public ProjectLists GetObjectsWithOwnerID(ObjectId OwnerID) {
            // The result shares this collection's parent, selects on the OwnerID property and is
            // made read-only; a null factory result is returned as is.
            var res = this.Repository.Factory.CreateProjectLists(ParentObject, false);
            if(res != null) {
                // Concatenating with an empty string passes the id's string form, and turns a null
                // id into an empty string.
                res.Init(ObjectDescriptors.ProjectList.Properties.OwnerID, OwnerID + "");
                res.IsReadOnly = true;
            }
            return res;   
        }


        public sealed class ProjectListsViewFactory : CollectionViewFactory<ProjectLists, ProjectList> {
            internal ProjectListsViewFactory(ProjectLists collection) : base(collection){}

            /// <summary>
            /// This method will create an additional filter on top of any locked down selection settings in the collection.
            /// </summary>
            /// <param name="filter"></param>
            /// <returns></returns>
            public ProjectLists CreateFilteredView(SelectionFilter filter) {
                ZalneZa.Common.Validation.ArgumentValidator.IsNotNull("filter", filter);
                // The filtered view is a new parentless read-only collection initialized from this
                // one, with the filter's string form added to its custom filters; a null filter is
                // rejected first.
                ProjectLists col = Collection.Repository.Factory.CreateProjectLists(null, true);
                if(col != null) {
                    col.Init(Collection);

                    col.SelectionSettings.CustomFilters.Add(filter.ToString());
                    col.IsReadOnly = true;
                }
                return col;
            }   
        }

        private sealed class ProjectListsBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<ProjectLists> {
            private readonly ProjectLists _collection;
            internal ProjectListsBulkLoadFactory(BulkLoadType bulkLoadType,ProjectLists collection, DataLoadingType loadingType, DataReturnType returnType) : base(bulkLoadType,collection.Repository, ObjectDescriptors.ProjectList, collection.SelectionSettings, loadingType, returnType) {
                _collection = collection;
            }

            public override void Load() {
                // Load fills the owning collection through its bulk-loading access, passing false
                // as the last argument.
                LoadBulkData(_collection.BulkLoadingCollectionAccess,ObjectDescriptors.ProjectList.PropertiesOwner, false);
            }

            public ProjectLists LoadToCollection() {
                // LoadToCollection fills a new parentless collection instead of the owning one,
                // passing true, and returns it.
                var allNewCol = this.Repository.Factory.CreateProjectLists(null, true);
                LoadBulkData(allNewCol.BulkLoadingCollectionAccess,ObjectDescriptors.ProjectList.PropertiesOwner,true);
                return allNewCol;
            }
        }
    }
}
