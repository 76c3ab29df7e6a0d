/*
 * Provides the typed collection of ProjectListType objects. A static lookup tries the repository
 * cache before selecting a single object by id, and members can be found by case-insensitive name
 * or by an EProjectListType key. Members are built from raw data rows, from insert notifications
 * or by Add. Each of these goes through Repository.Factory, initializes an object only when it is
 * not yet valid, and then adds it with AddMemberToCollection. Filtered views are separate
 * read-only collections built from this one by the nested view factory.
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
    using System.Windows.Forms;
    using System.ComponentModel.DataAnnotations;
    using System.Collections.ObjectModel;

    public class ProjectListTypes : DataCollectionBase<ProjectListType> {
	
		/// <summary>
        /// Gets an object based on its unique Id (OrGet process within the Repository Library).
        /// </summary>
        internal static ProjectListType GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true) {
            // A null or empty id skips both the cache and the selection and returns null.
            if(!ObjectId.IsNullOrEmpty(id)) {
                ProjectListType res;
                // The cache is asked first, for the repository user of this registration; a hit
                // returns without building a collection.
                if(repository.Cache.GetObjectIfVisible<ProjectListType>(RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id), id, out res,checkTypeConsistency)) return res;
                // On a miss a parentless collection is initialized with the single id and
                // GetOnlyOne supplies the result; a null factory result ends in null.
                var col = repository.Factory.CreateProjectListTypes(null, true);

                if(col !=null) {
                    col.Init(id);
                    return col.GetOnlyOne();
                }
            }
            return null;
        }

        protected internal ProjectListTypes(DataObjectBase parent)
            : base(parent) {}

		#region Overrides

		public ProjectListType this[String memberName] {
			get {
				var ret = Name(memberName);
				// A miss yields null unless Repository.IndexerThrowsException is set, in which
				// case it throws instead.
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
		/// <param name="item">The ProjectListType with matching name</param>
		/// <returns>true if there is a match, otherwise false</returns>
		public bool TryGet(string name, out ProjectListType item) {
			item = Name(name);
			return item != null;
		}

		public ProjectListType TryGet(string name) {
			return Name(name);
		}

		/// <summary>
		/// Linear scan in enumeration order comparing upper-cased names, so "list" matches "LIST".
		/// The first match wins, members with a null Name are skipped, and a null argument returns
		/// null without scanning.
		/// </summary>
		private ProjectListType Name(String membername) {
			if(membername == null) return null;
			foreach(var m in this ) { 
				if(m != null && m.Name != null && m.Name.ToUpper().Equals(membername.ToUpper())) { 
					return m;
				} 
			} 
			return null;
		}

		public ProjectListType this[ZalneZa.Repository.Metadata.Objects.EProjectListType enumKey] {
			get {
				return base[enumKey.Id()];
			}
		}
		#endregion

		/// <summary>
		/// Always needed.
		/// </summary>        
		internal override ObjectDescriptor GetObjectType() {
			return ObjectDescriptors.ProjectListType;
		}

        internal override ProjectListType CreateMember(ArrayList data, DataLoadingType loadingType) {
            // The id slot of the raw row is converted through its string form into an ObjectId.
            var id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
            //MUST OVERWRITE your Constructor must have a (theObjectId, theTypeId) signature for this method to work.
            var theObj = this.Repository.Factory.CreateProjectListType(id);
            // Data is loaded only into an object that is not yet valid, so an already valid object
            // keeps its current data; the object, possibly null, is returned either way.
            if(theObj != null && !theObj.IsValid)  { 
                theObj.InitObjectData(data, loadingType);
            }
			return theObj;
        }




        internal override bool IsStandardRefresh {
            get { 
                return false;
            }
        }
        public ProjectListType Add( ) { 
			return Add(ObjectId.NewId());
		}

		/// <summary>
		/// Throws on a read-only collection; otherwise returns null when the factory returns null
		/// or an already valid object.
		/// </summary>
		public ProjectListType Add(ObjectId id ) { 
			ProjectListType result = null;
			if(!IsReadOnly) {
		        ProjectListType theObj = Repository.Factory.CreateProjectListType(id);
		        if(theObj != null && !theObj.IsValid) {
		             theObj.InitNewObject();

		            AddMemberToCollection(theObj,true);
		            result =  theObj;
		        }
	        }else {
	            throw new CollectionIsReadOnlyException(this.GetType(), GetObjectType());
	        }
	        return result;

        }

        internal override void OnObjectAdded(ObjectInsertedNotification notification) {
            // Insert notifications are ignored while the collection is read-only or a refresh is
            // pending.
            if(!IsReadOnly && !IsRefreshRequested) {
                    var objId = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
                    var theObj = this.Repository.Factory.CreateProjectListType(objId);
				    if(theObj != null && !theObj.IsValid)  { 
					    theObj.InitObjectData(notification);
					    AddMemberToCollection(theObj, true);
				    }
            }
        }


		/// <summary>
		/// Each access returns a new view factory bound to this collection.
		/// </summary>
		public ProjectListTypes.ProjectListTypesViewFactory ViewFactory {
			get { return new ProjectListTypes.ProjectListTypesViewFactory(this);}
		}


        public sealed class ProjectListTypesViewFactory : CollectionViewFactory<ProjectListTypes, ProjectListType> {
            internal ProjectListTypesViewFactory(ProjectListTypes collection) : base(collection){}

            /// <summary>
            /// This method will create an additional filter on top of any locked down selection settings in the collection.
            /// </summary>
            /// <param name="filter"></param>
            /// <returns></returns>
            public ProjectListTypes CreateFilteredView(SelectionFilter filter) {
                ZalneZa.Common.Validation.ArgumentValidator.IsNotNull("filter", filter);
                // The view is a new parentless collection initialized from this one; the filter's
                // string form is appended to its custom filters and the view is made read-only, so
                // Add on it throws.
                ProjectListTypes col = Collection.Repository.Factory.CreateProjectListTypes(null, true);
                if(col != null) {
                    col.Init(Collection);

                    col.SelectionSettings.CustomFilters.Add(filter.ToString());
                    col.IsReadOnly = true;
                }
                return col;
            }   
        }


    }
}
