/*
 * Represents one media link row that ties a ReportingPOVLayout, its parent through
 * IDReportingPOVLayout, to a ProjectSharedMedia through IDProjectSharedMedia. It owns no child
 * collections, so the invalidation, notification, bulk and lazy-unload hooks do nothing and
 * AddChildObject always returns false. Both object properties resolve their target from the stored
 * ID on each read and throw when that ID is null or empty. Only changing the layout link triggers
 * the parent bookkeeping. The ID properties have internal setters that store a raw ID without
 * validation.
 */
using System.Collections;
using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Log;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Metadata.Objects.View;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Threading.Tasks;
using ZalneZa.Service.Common;
namespace ZalneZa.Repository.Metadata.Objects {
    public class ReportingPOVLayoutMedia : DataObjectBase {
        protected internal ReportingPOVLayoutMedia() {
        }
    
        public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.ReportingPOVLayoutMedia ObjectType = ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ReportingPOVLayoutMedia;
    
    
        public override ZalneZa.Repository.Common.Metadata.ObjectDescriptor GetObjectType()
        {
            return ObjectType;
        }
    
        internal override int InitialCapacity {
            get { return 3; }
        }
    
        internal override void Cleanup()
        {
            // There is no child collection field to clear, so only the raw data is invalidated.
            RawData.Invalidate();

        }
    
        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType) {
        }
    
        protected override void FreeChildUnchangedLazyProperties()
        {
        }
    
        internal override void OnChildObjectAdded(ObjectInsertedNotification notification) 
        {
            ObjectDescriptor childType = notification.ObjectTypePacket.Unwrap();
        }
    
        internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
        {
        }
    
        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection) {
            ObjectDescriptor objectType = dataObject.GetObjectType();
            // Every child object is refused, whatever its type, since this type has no child
            // collections.
            return false;

        }
    
        /// <summary>
        /// The object's own data is saved only when it is valid and checked out or new; recursive
        /// is ignored because there are no children to update.
        /// </summary>
        internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin) {
            if (IsValid)
            {
                if (IsCheckedout || IsNew)
                {
                    if (!UpdateData(throwException, immediateCheckin))
                        return false;
                }

            }
            return true;
        }
    
        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject) {
            // A null parent is accepted; otherwise the parent's Id must equal IDReportingPOVLayout
            // as read for the given user.
            if(parentObject == null)
                return true;
            if (parentObject.Id == RawData.GetValue<ZalneZa.Common.ObjectId> (user, ObjectType.Properties.IDReportingPOVLayout))
            {
                return true;

            }

            return false;
        }
    
        internal override void OnObjectParentChanged(UserDescriptor user) {
            // Passes the stored layout ID, as seen by the given user, to ApplyParentChanges.
            ApplyParentChanges(RawData.GetValue<ZalneZa.Common.ObjectId> (user, ObjectType.Properties.IDReportingPOVLayout));
        }
    
        internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData) {
        }
    
        public ReportingPOVLayoutMediaHistories History {
            // Each read builds a new history collection through the repository factory.
            get { return Repository.Factory.CreateReportingPOVLayoutMediaHistories(Repository, this); }
        }
    
    
        	/// <summary>
        	/// Gets the value of IDProjectSharedMedia.
        	/// </summary>
        	public ZalneZa.Common.ObjectId ProjectSharedMediaID {
        		get {
        			return GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDProjectSharedMedia);
        		}
        		// The internal setter stores the raw ID with no validation and no parent handling,
        		// unlike the ProjectSharedMedia setter.
        		internal set {
        			SetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDProjectSharedMedia, value);
        		}
        	
    	    }
        	/// <summary>
        	/// Gets the ProjectSharedMedia associated with this ReportingPOVLayoutMedia through the IDProjectSharedMedia property.
        	/// </summary>
        	public ProjectSharedMedia ProjectSharedMedia {
        		get {
        			var value = GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDProjectSharedMedia);
        			// A missing link raises EmptyMemberPropertyException carrying this object's
        			// type, descriptor, Id and the property name, instead of returning null.
        			if (ZalneZa.Common.ObjectId.IsNullOrEmpty(value))
        				throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, @"ProjectSharedMedia");
        			return ProjectSharedMedias.GetOrSelect(Repository, value);
        		}
        		set {
        			// The object value is validated against the ID property before its Id is
        			// stored; the ProjectSharedMedia object itself is not kept, only its Id.
        			ValidateObjectPropertyValue(ObjectType.Properties.IDProjectSharedMedia, value, @"ProjectSharedMedia");
        			SetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDProjectSharedMedia, value.Id);
        		}
        	
        	}
        	/// <summary>
        	/// Gets the value of IDReportingPOVLayout.
        	/// </summary>
        	public ZalneZa.Common.ObjectId ReportingPOVLayoutID {
        		get {
        			return GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDReportingPOVLayout);
        		}
        		// Like the other ID setter, this stores the parent ID directly without calling
        		// OnObjectParentChanged.
        		internal set {
        			SetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDReportingPOVLayout, value);
        		}
        	
    	    }
        	/// <summary>
        	/// Gets the ReportingPOVLayout associated with this ReportingPOVLayoutMedia through the IDReportingPOVLayout property.
        	/// </summary>
        	public ReportingPOVLayout ReportingPOVLayout {
        		get {
        			var value = GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDReportingPOVLayout);
        			// Reading the parent of a row without a stored layout ID throws rather than
        			// returning null.
        			if (ZalneZa.Common.ObjectId.IsNullOrEmpty(value))
        				throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, @"ReportingPOVLayout");
        			return ReportingPOVLayouts.GetOrSelect(Repository, value);
        		}
        		set {
        			ValidateObjectPropertyValue(ObjectType.Properties.IDReportingPOVLayout, value, @"ReportingPOVLayout");
        			// Only the parent's Id is stored; OnObjectParentChanged then reads it back, so
        			// the two lines must stay in this order.
        			SetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDReportingPOVLayout, value.Id);
        			OnObjectParentChanged(CurrentUser);
        		}
        	
        	}
    
        /// <summary>
        /// No defaults are set; both ID slots stay as the data list holds them until they are
        /// assigned.
        /// </summary>
        internal override void InitializeDefaultValues(ArrayList data)
        {
        }
    
    }
}
