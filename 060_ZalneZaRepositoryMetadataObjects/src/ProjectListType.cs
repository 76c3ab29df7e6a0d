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
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;

    /// <summary>
    /// Editable lookup object for a project list type, identified by its Name.
    /// </summary>
    public class ProjectListType : DataObjectBase {

        protected internal ProjectListType() { }


        /// <summary>
        /// Gets the value of the Name property
        /// </summary>
        public String Name {
	        get { return GetValue<String>(ObjectType.Properties.Name); }
		    set {
		        // Each setter validates against the property descriptor before storing, so an
		        // invalid value is never written.
		        ValidatePropertyValue(ObjectType.Properties.Name, value);
                SetValue<String>(ObjectType.Properties.Name, value);
            }
        }

        /// <summary>
        /// Gets the value of the Description property
        /// </summary>
        public String Description {
	        get { return GetValue<String>(ObjectType.Properties.Description); }
		    set {
		        ValidatePropertyValue(ObjectType.Properties.Description, value);
                SetValue<String>(ObjectType.Properties.Description, value);
            }
        }

        /// <summary>
        /// Gets the value of the Enum property
        /// </summary>
        public Int32 Enum {
	        get { return GetValue<Int32>(ObjectType.Properties.Enum); }
		    set {
		        ValidatePropertyValue(ObjectType.Properties.Enum, value);
                SetValue<Int32>(ObjectType.Properties.Enum, value);
            }
        }
		/// <summary>
		/// Static ObjectDescriptor for meta information about the class.
		/// This is a simple cast from ObjectDescriptors.Singleton
		/// </summary>		
		public static new readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.ProjectListType ObjectType = ObjectDescriptors.ProjectListType;

		/// <summary>
		/// Always needed.
		/// </summary>        
		public override ObjectDescriptor GetObjectType() {
			return ObjectType;
		} 

        /// <summary>
        /// As a side effect this will default undefined property values.
        /// </summary>
        /// <param name="data"></param>
        internal override void InitializeDefaultValues(ArrayList data) {
			// New objects start with an empty Name and an Enum of 0; Description is not given a
			// default here.
			data[ObjectType.Properties.Name.Index] = string.Empty;
			data[ObjectType.Properties.Enum.Index] = 0;
        }

		/// <summary>
		/// By default the only id property is id. 
		/// Override this method for classes with unique indexes (en) and with keys (ok).
		/// </summary>
		public override string IdentificationName {
			get {
				// The identifying name is the Name value, which is also what the collection's name
				// lookup matches.
				return GetValue<string>(ObjectType.Properties.Name);
			}
		}

        /// <summary>
        /// Returns the initial byte capacity of the object and its children given its data is already loaded in to the object.
        /// This is a static indicator based on experimentation (mostly through unit tests). There is no guarantee that this is accurate. 
        /// </summary>
        internal override int InitialCapacity {
            get { return 4; }
        }

        #region Lifecycle specific methods

        internal override void Cleanup() {
            // Cleanup only invalidates the raw data; this type has no child collections to
            // release.
            RawData.Invalidate();     
        }

        internal override void InvalidateCollections(bool recursive,bool keepPrivateData, InvalidationType invalidationType) {

        }

        protected override void FreeChildUnchangedLazyProperties() {
        }

        internal override void OnChildObjectAdded(ObjectInsertedNotification notification) {
            // The packet is unwrapped but nothing is added, since this type has no child
            // collections.
            notification.ObjectTypePacket.Unwrap();   
        }

        internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType) {
        }

        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection) { 
            var ct = dataObject.GetObjectType();  
            // Always false: no child object type is accepted.
            return false;
        }
        internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin) {
            if(IsValid) {
                // Only a valid object that is checked out or new is written; otherwise the update
                // counts as a success with nothing done.
                if(IsCheckedout || IsNew) {
                    if(! UpdateData(throwException, immediateCheckin)) return false;
                }
            }
            return true;
        }

        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject) {
            var ret = false;
            // Only a null parent counts, so these objects sit at the top level and belong to no
            // parent.
            if(parentObject == null) ret= true;
            return ret;
        }

        internal override void OnObjectParentChanged(UserDescriptor user) {

        }

        internal override void LoadDataFromBulk(System.Collections.Generic.Dictionary<ObjectDescriptor, global::ZalneZa.Repository.Metadata.Objects.Bulk.BulkLoadData> bulkData) {

        }
        #endregion
    }
}
