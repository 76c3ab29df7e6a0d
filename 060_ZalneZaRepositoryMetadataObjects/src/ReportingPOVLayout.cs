/*
 * Represents one reporting POV layout record whose values sit in RawData, keyed by the properties
 * of the ObjectType descriptor. It links upward to a Reporting through IDReporting and downward to
 * a lazily created ReportingPOVLayoutMedias collection whose members point back through
 * IDReportingPOVLayout. The cleanup, invalidation, notification and update overrides act on the
 * children only when that collection field is already set. AddChildObject and LoadDataFromBulk can
 * create it by reading the ReportingPOVLayoutMedias property. Setting IDReporting stores the value
 * first and then re-runs the parent bookkeeping with it.
 */
using System;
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
    public class ReportingPOVLayout : DataObjectBase {
        /// <summary>
        /// Backing field for the child collection, set only by the ReportingPOVLayoutMedias getter
        /// and cleared by Cleanup; the null checks below skip all child work while it is unset.
        /// </summary>
        private ReportingPOVLayoutMedias _collReportingPOVLayoutMedias;
        protected internal ReportingPOVLayout() {
        }
    
        /// <summary>
        /// Descriptor whose Properties supply the keys for every GetValue and SetValue call in this
        /// class; the history and media types use the same descriptor properties through
        /// ObjectDescriptors.
        /// </summary>
        public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.ReportingPOVLayout ObjectType = ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ReportingPOVLayout;
    
        /// <summary>
        /// Identifies the object by its Name value, so an object with the default Name reports an
        /// empty string here.
        /// </summary>
        public override string IdentificationName {
            get { return this.GetValue<string>(ObjectType.Properties.Name); }
        }
    
        public override ZalneZa.Repository.Common.Metadata.ObjectDescriptor GetObjectType()
        {
            return ObjectType;
        }
    
        internal override int InitialCapacity {
            get { return 4; }
        }
    
        internal override int InitialLazyCapacity {
            get { return 1; }
        }
    
        internal override void Cleanup()
        {
            // The collection reference is dropped before the raw data is invalidated, so the next
            // read of ReportingPOVLayoutMedias builds a new collection instead of reusing the old
            // one.
            _collReportingPOVLayoutMedias = null;
            RawData.Invalidate();

        }
    
        /// <summary>
        /// Passes the caller's flags unchanged to the child collection; when the collection was
        /// never created there is nothing to invalidate.
        /// </summary>
        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType) {
            if (_collReportingPOVLayoutMedias != null)
            {
                _collReportingPOVLayoutMedias.Invalidate(recursive, keepPrivateData, invalidationType);
            }
        }
    
        protected override void FreeChildUnchangedLazyProperties()
        {
            if (_collReportingPOVLayoutMedias != null)
            {
                // Only the child members' lazy properties are unloaded, with true passed as the
                // flag; this object's own values are not touched here.
                _collReportingPOVLayoutMedias.UnloadLazyProperties(true);
            }
        }
    
        internal override void OnChildObjectAdded(ObjectInsertedNotification notification) 
        {
            ObjectDescriptor childType = notification.ObjectTypePacket.Unwrap();
            // The notification is forwarded only when the collection exists and the unwrapped
            // descriptor is ReportingPOVLayoutMedia; inserts of any other child type are ignored
            // by this object.
            if (_collReportingPOVLayoutMedias != null && childType.Equals(ObjectDescriptors.ReportingPOVLayoutMedia))
            {
                _collReportingPOVLayoutMedias.OnObjectAdded(notification);
            }
        }
    
        internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
        {
            if (_collReportingPOVLayoutMedias != null && childObjectType.Equals(ObjectDescriptors.ReportingPOVLayoutMedia))
            {
                // A bulk insert does not add members one by one; the collection is invalidated
                // non-recursively, keeping private data, with InvalidationType.Normal.
                _collReportingPOVLayoutMedias.Invalidate(false, true, InvalidationType.Normal);
            }
        }
    
        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection) {
            ObjectDescriptor objectType = dataObject.GetObjectType();
            // Short-circuit order matters: a wrong type returns false at once, and when the
            // collection is unset and initializeCollection is false the result is false without
            // the getter running. Only otherwise does the ReportingPOVLayoutMedias getter run,
            // possibly creating the collection, before Add stores the object.
            return objectType.Equals(ObjectDescriptors.ReportingPOVLayoutMedia) && (_collReportingPOVLayoutMedias != null || initializeCollection) && ReportingPOVLayoutMedias.Add(dataObject);

        }
    
        /// <summary>
        /// An object that is not valid reports success without writing anything. Its own data is
        /// saved only when it is checked out or new. A failed save returns false before any child
        /// is visited, and recursion reaches only a collection that has already been created.
        /// </summary>
        internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin) {
            if (IsValid)
            {
                if (IsCheckedout || IsNew)
                {
                    if (!UpdateData(throwException, immediateCheckin))
                        return false;
                }
                if (recursive && _collReportingPOVLayoutMedias != null && !_collReportingPOVLayoutMedias.UpdateChilds(recursive, throwException, immediateCheckin))
                    return false;
            }
            return true;
        }
    
        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject) {
            // A null parent is accepted as a match; otherwise the parent's Id is compared with
            // IDReporting as read for the given user.
            if(parentObject == null)
                return true;
            if (parentObject.Id == RawData.GetValue<ZalneZa.Common.ObjectId> (user, ObjectType.Properties.IDReporting))
            {
                return true;

            }

            return false;
        }
    
        internal override void OnObjectParentChanged(UserDescriptor user) {
            // Reads IDReporting as seen by the given user and hands it to ApplyParentChanges.
            ApplyParentChanges(RawData.GetValue<ZalneZa.Common.ObjectId> (user, ObjectType.Properties.IDReporting));
        }
    
        internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData) {
            // The child collection is touched only when the bulk dictionary holds an entry for the
            // media descriptor; reading the property may create it first.
            if (bulkData.ContainsKey(ReportingPOVLayoutMedia.ObjectType))
            {
                ReportingPOVLayoutMedias.LoadDataFromBulk(bulkData);
            }
        }
    
        public ReportingPOVLayoutHistories History {
            // Each read asks the factory for a new history collection bound to this object, so
            // callers should hold on to the result rather than read it repeatedly.
            get { return Repository.Factory.CreateReportingPOVLayoutHistories(Repository, this); }
        }
    
        	/// <summary>
        	/// Gets the value of Name.
        	/// </summary>
        	public string Name {
        		get {
        			return GetValue<string>(ObjectType.Properties.Name);
        		}
        		set {
        			// The value is validated against the descriptor before SetValue stores it.
        			ValidatePropertyValue(ObjectType.Properties.Name, value, @"Name");
        			SetValue<string>(ObjectType.Properties.Name, value);
        		}
        	
        	}
        	/// <summary>
        	/// Gets the value of Description.
        	/// </summary>
        	public string Description {
        		get {
        			return GetValue<string>(ObjectType.Properties.Description);
        		}
        		set {
        			ValidatePropertyValue(ObjectType.Properties.Description, value, @"Description");
        			SetValue<string>(ObjectType.Properties.Description, value);
        		}
        	
        	}
        	/// <summary>
        	/// Gets the value of IDReporting.
        	/// </summary>
        	public ZalneZa.Common.ObjectId IDReporting {
        		get {
        			return GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDReporting);
        		}
        		set {
        			ValidatePropertyValue(ObjectType.Properties.IDReporting, value, @"IDReporting");
        			SetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDReporting, value);
        			// This must come after SetValue, because OnObjectParentChanged reads
        			// IDReporting back from RawData for the current user.
        			OnObjectParentChanged(CurrentUser);
        		}
        	
    	    }
        	/// <summary>
        	/// Gets the Reporting associated with this ReportingPOVLayout through the IDReporting property.
        	/// </summary>
        	public Reporting Reporting {
        		get {
        			// The Reporting is looked up on every read from the stored IDReporting; unlike
        			// the object properties of ReportingPOVLayoutMedia, this getter does no empty
        			// check of its own.
        			return Reportings.GetOrSelect(Repository, GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDReporting));
        		}
        	}
        	/// <summary>
        	/// Gets the value of Stream.
        	/// </summary>
        	public byte[] Stream {
        		get {
        			return GetValue<byte[]>(ObjectType.Properties.Stream);
        		}
        		set {
        			ValidatePropertyValue(ObjectType.Properties.Stream, value, @"Stream");
        			SetValue<byte[]>(ObjectType.Properties.Stream, value);
        		}
        	
        	}
        	/// <summary>
        	/// Gets the ReportingPOVLayoutMedias available for this ReportingPOVLayout with respect to the IDReportingPOVLayout reference property.
        	/// </summary>
        	public ReportingPOVLayoutMedias ReportingPOVLayoutMedias {
        		get {
        			// The field is passed by reference together with a factory lambda, so the
        			// lambda builds the collection that is handed back as the property value.
        			return EnsureInitialized(ref _collReportingPOVLayoutMedias, () =>
        				{
        				    ReportingPOVLayoutMedias result = null;
        				
        				    // An object without an Id gets no collection: the lambda returns null.
        				    if(Id != null)
        				    {
        				    result = Repository.Factory.CreateReportingPOVLayoutMedias(this, false);
        				    // The child collection inherits this object's partial-load flag.
        				    result.IsPartiallyLoaded = IsPartiallyLoaded;
        				    // Members are selected by their IDReportingPOVLayout foreign key
        				    // against this Id in upper case; for example an Id whose ToString
        				    // gives "abc" is matched as "ABC".
        				    result.Init(ReportingPOVLayoutMedia.ObjectType.Properties.IDReportingPOVLayout, Id.ToString().ToUpper());
        				    }
        				    return result;
        				});
        		}
        	
        	}
    
        internal override void InitializeDefaultValues(ArrayList data)
        {
                        // Only the Name slot gets a default, an empty string; the other slots keep
                        // whatever the data list already holds.
                        data[ObjectType.Properties.Name.Index] = string.Empty;
        }
    
    }
}
