/*
 * Represents one booking record as a repository data object whose typed properties read and write
 * slots in the base class's storage, keyed by entries of the static ObjectType descriptor, with
 * most setters validating before storing. Related objects such as the owning store, booking type
 * and module are resolved on demand from stored ids through GetOrSelect. Two child collections,
 * attachments and booking accountings, are built lazily on first access and filtered by this
 * object's id. The remaining overrides let the base class invalidate, unload, route notifications
 * to, add to, update and bulk-load those collections, check the parent link and seed default
 * values.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
    using ZalneZa.Common;
    using ZalneZa.Repository.Common.Exceptions;
    using ZalneZa.Repository.Common.Metadata;
    using ZalneZa.Repository.Contracts.DataContracts;
    using ZalneZa.Repository.Contracts.DataContracts.Notifications;
    using ZalneZa.Repository.Metadata;
    using ZalneZa.Repository.Metadata.Objects;
    using ZalneZa.Repository.Metadata.Objects.Bulk;
    using ZalneZa.Repository.Resources;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;

    public class ApplicationBookingData : DataObjectBase
    {
        /// <summary>
        /// GetObjectType returns this descriptor, and every property accessor below uses one of its
        /// Properties entries as the key, so the descriptor decides which storage slots and
        /// validation rules exist.
        /// </summary>
        public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.ApplicationBookingData ObjectType = ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingData;
    
        // Standard Action
        public void Cancel()
        {
            // Resolves the owning store from the stored IDApplicationBookingStore and asks it to
            // cancel by this object's Id. This method itself writes none of Cancelled, CancelDate,
            // CancelUser, CancelYear or CancelPeriod.
            this.ApplicationBookingStore.CancelBooking(this.Id);
        }

        /// <summary>
        /// Construction is limited to this assembly and derived types, and the constructor sets no
        /// state of its own.
        /// </summary>
        protected internal ApplicationBookingData()
        {
        }

        public override Common.Metadata.ObjectDescriptor GetObjectType()
        {
            return ObjectType;
        }

        internal override int InitialCapacity
        {
            get
            {
                // A fixed capacity hint supplied to the base class; it does not change with the
                // number of properties declared here.
                return 37;
            }
        }

        public ApplicationBookingDataHistories History
        {
            get
            {
                // Not cached: each read of History calls the factory again and returns a new
                // histories object for this record.
                return this.Repository.Factory.CreateApplicationBookingDataHistories(this.Repository, this);
            }
        }

        public ZalneZa.Common.ObjectId IDApplicationBookingStore
        {
            get
            {
                return this.GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDApplicationBookingStore);
            }
            set
            {
                // Validates against the property metadata before anything is stored, so a rejected
                // value leaves the old parent id in place.
                ValidatePropertyValue(ObjectType.Properties.IDApplicationBookingStore, value, nameof(IDApplicationBookingStore));
                this.SetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDApplicationBookingStore, value);
                // Must run after SetValue, because OnObjectParentChanged reads the id back from
                // RawData for the current user and hands it to ApplyParentChanges; calling it
                // first would apply the old parent.
                OnObjectParentChanged(CurrentUser);
            }
        }

        public ApplicationBookingStore ApplicationBookingStore
        {
            get
            {
                // Read-only view of the parent; the parent can only be changed through
                // IDApplicationBookingStore, which also triggers the parent-change step.
                return ApplicationBookingStores.GetOrSelect(this.Repository, this.GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDApplicationBookingStore), true);
            }
        }

        public EApplicationBookingType BookingTypeEnum
        {
            get
            {
                // BookingTypeEnum, BookingTypeID and BookingType are three views of the same
                // IDBookingType slot, so writing any one of them changes the other two.
                ZalneZa.Common.ObjectId id = this.GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDBookingType);
                // Only a null id maps to Unknown here; an empty id still goes to Convert, whereas
                // BookingType treats both null and empty as missing.
                if (id != null)
                    return ExtenderEApplicationBookingType.Convert(id);
                else
                    return EApplicationBookingType.Unknown;
            }
            set
            {
                // Stores the id mapped from the enum value directly, without the
                // ValidatePropertyValue call that the BookingType setter makes.
                this.SetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDBookingType, ExtenderEApplicationBookingType.Id(value));
            }
        }

        public ZalneZa.Common.ObjectId BookingTypeID
        {
            get
            {
                return this.GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDBookingType);
            }
            // Internal writes go straight to the slot with no validation step.
            internal set
            {
                this.SetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDBookingType, value);
            }
        }

        public ApplicationBookingType BookingType
        {
            get
            {
                ZalneZa.Common.ObjectId id = this.GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDBookingType);
                // An unset booking type is reported by throwing EmptyMemberPropertyException with
                // this object's type, descriptor, Id and the property name, instead of returning
                // null.
                if (ObjectId.IsNullOrEmpty(id))
                    throw new EmptyMemberPropertyException(this.GetType(), ObjectType, this.Id, nameof(BookingType));
                return ApplicationBookingTypes.GetOrSelect(this.Repository, id, true);
            }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDBookingType, value, nameof(BookingType));
                // Only the referenced object's Id is kept; the object itself is looked up again on
                // each read of the getter.
                this.SetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDBookingType, value.Id);
            }
        }

        public ZalneZa.Common.ObjectId ApplicationBookingModuleID
        {
            get
            {
                return this.GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDApplicationBookingModule);
            }
            internal set
            {
                this.SetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDApplicationBookingModule, value);
            }
        }

        public ApplicationBookingModule ApplicationBookingModule
        {
            get
            {
                // The stored module id is passed through unchecked, so an unset reference goes to
                // GetOrSelect as it is, unlike BookingType, which throws first.
                return ApplicationBookingModules.GetOrSelect(this.Repository, this.GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDApplicationBookingModule), true);
            }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDApplicationBookingModule, value, nameof(ApplicationBookingModule));
                // Assigning null clears the link by storing default(ObjectId) rather than reading
                // Id from a null object.
                ZalneZa.Common.ObjectId idValue = value != null ? value.Id : default(ZalneZa.Common.ObjectId);
                this.SetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDApplicationBookingModule, idValue);
            }
        }

        public Int32 BookingNumber
        {
            get
            {
                return this.GetValue<Int32>(ObjectType.Properties.BookingNumber);
            }
            set
            {
                // Value-type properties use the generic ValidatePropertyValue overload, while
                // string and ObjectId properties use the non-generic one.
                this.ValidatePropertyValue<Int32>(ObjectType.Properties.BookingNumber, value, nameof(BookingNumber));
                this.SetValue<Int32>(ObjectType.Properties.BookingNumber, value);
            }
        }

        public Int32 Year
        {
            get
            {
                return this.GetValue<Int32>(ObjectType.Properties.Year);
            }
            set
            {
                this.ValidatePropertyValue<Int32>(ObjectType.Properties.Year, value, nameof(Year));
                this.SetValue<Int32>(ObjectType.Properties.Year, value);
            }
        }

        public System.String Period
        {
            get
            {
                return this.GetValue<System.String>(ObjectType.Properties.Period);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.Period, value, nameof(Period));
                this.SetValue<System.String>(ObjectType.Properties.Period, value);
            }
        }

        public System.String Scenario
        {
            get
            {
                return this.GetValue<System.String>(ObjectType.Properties.Scenario);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.Scenario, value, nameof(Scenario));
                this.SetValue<System.String>(ObjectType.Properties.Scenario, value);
            }
        }

        public System.String Currency
        {
            get
            {
                return this.GetValue<System.String>(ObjectType.Properties.Currency);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.Currency, value, nameof(Currency));
                this.SetValue<System.String>(ObjectType.Properties.Currency, value);
            }
        }

        public System.String LevelInfo
        {
            get
            {
                return this.GetValue<System.String>(ObjectType.Properties.LevelInfo);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.LevelInfo, value, nameof(LevelInfo));
                this.SetValue<System.String>(ObjectType.Properties.LevelInfo, value);
            }
        }

        public System.String GroupInfo
        {
            get
            {
                return this.GetValue<System.String>(ObjectType.Properties.GroupInfo);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.GroupInfo, value, nameof(GroupInfo));
                this.SetValue<System.String>(ObjectType.Properties.GroupInfo, value);
            }
        }

        public System.String Category
        {
            get
            {
                return this.GetValue<System.String>(ObjectType.Properties.Category);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.Category, value, nameof(Category));
                this.SetValue<System.String>(ObjectType.Properties.Category, value);
            }
        }

        public System.String Description
        {
            get
            {
                return this.GetValue<System.String>(ObjectType.Properties.Description);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.Description, value, nameof(Description));
                this.SetValue<System.String>(ObjectType.Properties.Description, value);
            }
        }

        public DateTime BookingDate
        {
            get
            {
                return this.GetValue<DateTime>(ObjectType.Properties.BookingDate);
            }
            set
            {
                this.ValidatePropertyValue<DateTime>(ObjectType.Properties.BookingDate, value, nameof(BookingDate));
                this.SetValue<DateTime>(ObjectType.Properties.BookingDate, value);
            }
        }

        public DateTime? CancelDate
        {
            get
            {
                return this.GetValue<DateTime?>(ObjectType.Properties.CancelDate);
            }
            set
            {
                // Validation uses the non-nullable DateTime type argument while the slot stores
                // DateTime?; PublicTemplate, StartYear, EndYear, CancelYear and CarryForward
                // follow the same pattern.
                this.ValidatePropertyValue<DateTime>(ObjectType.Properties.CancelDate, value, nameof(CancelDate));
                this.SetValue<DateTime?>(ObjectType.Properties.CancelDate, value);
            }
        }

        public System.String BookingUser
        {
            get
            {
                return this.GetValue<System.String>(ObjectType.Properties.BookingUser);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.BookingUser, value, nameof(BookingUser));
                this.SetValue<System.String>(ObjectType.Properties.BookingUser, value);
            }
        }

        public System.String CancelUser
        {
            get
            {
                return this.GetValue<System.String>(ObjectType.Properties.CancelUser);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.CancelUser, value, nameof(CancelUser));
                this.SetValue<System.String>(ObjectType.Properties.CancelUser, value);
            }
        }

        public Boolean Cancelled
        {
            get
            {
                // A plain stored flag: reading it does not consult the store, and setting it does
                // not call Cancel.
                return this.GetValue<Boolean>(ObjectType.Properties.Cancelled);
            }
            set
            {
                this.ValidatePropertyValue<Boolean>(ObjectType.Properties.Cancelled, value, nameof(Cancelled));
                this.SetValue<Boolean>(ObjectType.Properties.Cancelled, value);
            }
        }

        public Boolean AutoBooking
        {
            get
            {
                return this.GetValue<Boolean>(ObjectType.Properties.AutoBooking);
            }
            set
            {
                this.ValidatePropertyValue<Boolean>(ObjectType.Properties.AutoBooking, value, nameof(AutoBooking));
                this.SetValue<Boolean>(ObjectType.Properties.AutoBooking, value);
            }
        }

        public System.String TemplateName
        {
            get
            {
                return this.GetValue<System.String>(ObjectType.Properties.TemplateName);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.TemplateName, value, nameof(TemplateName));
                this.SetValue<System.String>(ObjectType.Properties.TemplateName, value);
            }
        }

        public Boolean? PublicTemplate
        {
            get
            {
                return this.GetValue<Boolean?>(ObjectType.Properties.PublicTemplate);
            }
            set
            {
                this.ValidatePropertyValue<Boolean>(ObjectType.Properties.PublicTemplate, value, nameof(PublicTemplate));
                this.SetValue<Boolean?>(ObjectType.Properties.PublicTemplate, value);
            }
        }

        public System.String Stage
        {
            get
            {
                return this.GetValue<System.String>(ObjectType.Properties.Stage);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.Stage, value, nameof(Stage));
                this.SetValue<System.String>(ObjectType.Properties.Stage, value);
            }
        }

        public ZalneZa.Common.ObjectId ReferenceBooking
        {
            get
            {
                // Kept only as a raw id; unlike the store, type and module links, there is no
                // accessor here that resolves it to an object.
                return this.GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.ReferenceBooking);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.ReferenceBooking, value, nameof(ReferenceBooking));
                this.SetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.ReferenceBooking, value);
            }
        }

        public ZalneZa.Common.ObjectId ReferenceOperationJournal
        {
            get
            {
                return this.GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.ReferenceOperationJournal);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.ReferenceOperationJournal, value, nameof(ReferenceOperationJournal));
                this.SetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.ReferenceOperationJournal, value);
            }
        }

        public System.String OperationCode
        {
            get
            {
                return this.GetValue<System.String>(ObjectType.Properties.OperationCode);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.OperationCode, value, nameof(OperationCode));
                this.SetValue<System.String>(ObjectType.Properties.OperationCode, value);
            }
        }

        public Boolean Simulation
        {
            get
            {
                return this.GetValue<Boolean>(ObjectType.Properties.Simulation);
            }
            set
            {
                this.ValidatePropertyValue<Boolean>(ObjectType.Properties.Simulation, value, nameof(Simulation));
                this.SetValue<Boolean>(ObjectType.Properties.Simulation, value);
            }
        }

        public System.String OriginalCategory
        {
            get
            {
                return this.GetValue<System.String>(ObjectType.Properties.OriginalCategory);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.OriginalCategory, value, nameof(OriginalCategory));
                this.SetValue<System.String>(ObjectType.Properties.OriginalCategory, value);
            }
        }

        public Int32? StartYear
        {
            get
            {
                return this.GetValue<Int32?>(ObjectType.Properties.StartYear);
            }
            set
            {
                this.ValidatePropertyValue<Int32>(ObjectType.Properties.StartYear, value, nameof(StartYear));
                this.SetValue<Int32?>(ObjectType.Properties.StartYear, value);
            }
        }

        public System.String StartPeriod
        {
            get
            {
                return this.GetValue<System.String>(ObjectType.Properties.StartPeriod);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.StartPeriod, value, nameof(StartPeriod));
                this.SetValue<System.String>(ObjectType.Properties.StartPeriod, value);
            }
        }

        public Int32? EndYear
        {
            get
            {
                return this.GetValue<Int32?>(ObjectType.Properties.EndYear);
            }
            set
            {
                this.ValidatePropertyValue<Int32>(ObjectType.Properties.EndYear, value, nameof(EndYear));
                this.SetValue<Int32?>(ObjectType.Properties.EndYear, value);
            }
        }

        public System.String EndPeriod
        {
            get
            {
                return this.GetValue<System.String>(ObjectType.Properties.EndPeriod);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.EndPeriod, value, nameof(EndPeriod));
                this.SetValue<System.String>(ObjectType.Properties.EndPeriod, value);
            }
        }

        public Int32? CancelYear
        {
            get
            {
                return this.GetValue<Int32?>(ObjectType.Properties.CancelYear);
            }
            set
            {
                this.ValidatePropertyValue<Int32>(ObjectType.Properties.CancelYear, value, nameof(CancelYear));
                this.SetValue<Int32?>(ObjectType.Properties.CancelYear, value);
            }
        }

        public System.String CancelPeriod
        {
            get
            {
                return this.GetValue<System.String>(ObjectType.Properties.CancelPeriod);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.CancelPeriod, value, nameof(CancelPeriod));
                this.SetValue<System.String>(ObjectType.Properties.CancelPeriod, value);
            }
        }

        public Boolean? CarryForward
        {
            get
            {
                return this.GetValue<Boolean?>(ObjectType.Properties.CarryForward);
            }
            set
            {
                this.ValidatePropertyValue<Boolean>(ObjectType.Properties.CarryForward, value, nameof(CarryForward));
                this.SetValue<Boolean?>(ObjectType.Properties.CarryForward, value);
            }
        }

        public ZalneZa.Common.ObjectId RecurringReference
        {
            get
            {
                return this.GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.RecurringReference);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.RecurringReference, value, nameof(RecurringReference));
                this.SetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.RecurringReference, value);
            }
        }

        public ZalneZa.Common.ObjectId ParticipationReference
        {
            get
            {
                return this.GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.ParticipationReference);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.ParticipationReference, value, nameof(ParticipationReference));
                this.SetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.ParticipationReference, value);
            }
        }

        public System.String AuditChecksum
        {
            get
            {
                return this.GetValue<System.String>(ObjectType.Properties.AuditChecksum);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.AuditChecksum, value, nameof(AuditChecksum));
                this.SetValue<System.String>(ObjectType.Properties.AuditChecksum, value);
            }
        }
    
        /// <summary>
        /// Stays null until ApplicationAttachments is first read; the invalidation, unload,
        /// notification and update overrides test this field for null so that they never force the
        /// collection to be built.
        /// </summary>
        private ApplicationAttachments _collApplicationAttachments = null;
        public ApplicationAttachments ApplicationAttachments
        {
            get
            {
                // EnsureInitialized fills the field from the lambda; the lambda returns null when
                // this object has no Id yet, so a record without an Id has no attachments
                // collection.
                return this.EnsureInitialized(ref _collApplicationAttachments,
                    () =>
                    {
                        ApplicationAttachments obj = null;
                        if (this.Id != null)
                        {
                            obj = this.Repository.Factory.CreateApplicationAttachments(this, false);
                            // Copies this object's partial-load state so the child collection
                            // starts in the same loading mode as its parent.
                            obj.IsPartiallyLoaded = this.IsPartiallyLoaded;
                            // Attachments are matched through their IDApplicationObject property
                            // against this object's Id text in upper case, so an Id whose ToString
                            // gives "ab12" filters on "AB12".
                            obj.Init(ApplicationAttachment.ObjectType.Properties.IDApplicationObject, this.Id.ToString().ToUpper());
                        }
                        return obj;
                    });
            }
        }
    
        /// <summary>
        /// Stays null until ApplicationBookingAccountings is first read, following the same lazy
        /// pattern as the attachments field.
        /// </summary>
        private ApplicationBookingAccountings _collApplicationBookingAccountings = null;
        public ApplicationBookingAccountings ApplicationBookingAccountings
        {
            get
            {
                return this.EnsureInitialized(ref _collApplicationBookingAccountings,
                    () =>
                    {
                        ApplicationBookingAccountings obj = null;
                        if (this.Id != null)
                        {
                            obj = this.Repository.Factory.CreateApplicationBookingAccountings(this, false);
                            obj.IsPartiallyLoaded = this.IsPartiallyLoaded;
                            // Booking accountings are matched through IDApplicationBookingData
                            // instead of the IDApplicationObject link used for attachments, with
                            // the same upper-cased Id text.
                            obj.Init(ApplicationBookingAccounting.ObjectType.Properties.IDApplicationBookingData, this.Id.ToString().ToUpper());
                        }
                        return obj;
                    });
            }
        }

        internal override void Cleanup()
        {
            // Dropping both cached collections means the next property read rebuilds them through
            // the lambdas above, with this object's current Id and IsPartiallyLoaded.
            this._collApplicationAttachments = null;
            this._collApplicationBookingAccountings = null;
            // The raw property data is invalidated only after the collection references are
            // released.
            this.RawData.Invalidate();
        }

        // Retrieve Data
        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
            // Only collections that were already built are forwarded the invalidation; an unbuilt
            // collection holds nothing to invalidate.
            if (this._collApplicationAttachments != null)
                this._collApplicationAttachments.Invalidate(recursive, keepPrivateData, invalidationType);
            if (this._collApplicationBookingAccountings != null)
                this._collApplicationBookingAccountings.Invalidate(recursive, keepPrivateData, invalidationType);
        }

        protected override void FreeChildUnchangedLazyProperties()
        {
            // Passes true to UnloadLazyProperties for each built collection; collections that were
            // never built are skipped.
            if (this._collApplicationAttachments != null)
                this._collApplicationAttachments.UnloadLazyProperties(true);
            if (this._collApplicationBookingAccountings != null)
                this._collApplicationBookingAccountings.UnloadLazyProperties(true);
        }
        
        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
            // Call Childs OnObjectAdded
            Common.Metadata.ObjectDescriptor descriptor = notification.ObjectTypePacket.Unwrap();

            // The child type is unwrapped from the notification packet and compared with each
            // child descriptor, so a notification reaches at most one collection, and it is
            // ignored when that collection has not been built.
            if (this._collApplicationAttachments != null && descriptor.Equals(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationAttachment))
                this._collApplicationAttachments.OnObjectAdded(notification);
            if (this._collApplicationBookingAccountings != null && descriptor.Equals(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingAccounting))
                this._collApplicationBookingAccountings.OnObjectAdded(notification);
        }

        internal override void OnChildObjectsInBulkAdded(Common.Metadata.ObjectDescriptor childObjectType)
        {
            // After a bulk insert the matching collection is invalidated rather than given each
            // object: non-recursively, with private data kept, using InvalidationType.Normal.
            if (this._collApplicationAttachments != null && childObjectType.Equals(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationAttachment))
                this._collApplicationAttachments.Invalidate(false, true, InvalidationType.Normal);
                
            if (this._collApplicationBookingAccountings != null && childObjectType.Equals(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingAccounting))
                this._collApplicationBookingAccountings.Invalidate(false, true, InvalidationType.Normal);
        }

        internal override bool AddChildObject(DataObjectBase dataObject, Boolean initializeCollection)
        {
            // Routing is by the child's descriptor; a child of any other type falls through to the
            // final return false.
            Common.Metadata.ObjectDescriptor objectTypeChild = dataObject.GetObjectType();

            if (objectTypeChild.Equals(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationAttachment))
            {
                // With initializeCollection false and no built collection, the short-circuit skips
                // the property, so nothing is built and false is returned; with it true, reading
                // the property builds the collection before Add runs.
                if ((this._collApplicationAttachments != null || initializeCollection) && this.ApplicationAttachments.Add(dataObject))
                    return true;
            }
            else if (objectTypeChild.Equals(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ApplicationBookingAccounting))
            {
                if ((this._collApplicationBookingAccountings != null || initializeCollection) && this.ApplicationBookingAccountings.Add(dataObject))
                    return true;
            }
            return false;
        }

        // Update Data
        internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
        {
            // An object that is not valid is skipped entirely and still reports success, so
            // neither its own data nor its children are written.
            if (this.IsValid)
            {
                // Own data is written first, and only for checked-out or new objects; a failed
                // write returns false before any child is touched.
                if ((this.IsCheckedout || this.IsNew) && !this.UpdateData(throwException, immediateCheckin))
                    return false;
                // Attachments are updated only when recursive is true.
                if (recursive && this._collApplicationAttachments != null && !this._collApplicationAttachments.UpdateChilds(recursive, throwException, immediateCheckin))
                    return false;
                // Booking accountings are updated whenever their collection exists, regardless of
                // recursive, which is passed on unchanged; a failure here returns false without
                // undoing the writes already made above.
                if (this._collApplicationBookingAccountings != null && !this._collApplicationBookingAccountings.UpdateChilds(recursive, throwException, immediateCheckin))
                    return false;
            }
            return true;
        }
        
        internal override bool IsMyParent(Contracts.DataContracts.UserDescriptor user, DataObjectBase parentObject)
        {
           // A null parent is treated as a match.
           if (parentObject == null)
               return true;
           // The comparison uses the store id as RawData returns it for the given user, which is
           // the same per-user read that OnObjectParentChanged performs.
           if (parentObject.Id == this.RawData.GetValue<ZalneZa.Common.ObjectId>(user, ObjectType.Properties.IDApplicationBookingStore))
               return true;
           return false;
        }

        internal override void OnObjectParentChanged(UserDescriptor user)
        {
            // Hands the per-user store id to ApplyParentChanges; the IDApplicationBookingStore
            // setter calls this right after storing a new id.
            this.ApplyParentChanges(this.RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDApplicationBookingStore));
        }

        internal override void LoadDataFromBulk(Dictionary<Common.Metadata.ObjectDescriptor, BulkLoadData> bulkData)
        {
            // Unlike the other child overrides, this reads the collection properties, so a
            // collection is built here when the bulk data holds entries of its type and it did not
            // exist yet.
            if (bulkData.ContainsKey(ApplicationAttachment.ObjectType))
                this.ApplicationAttachments.LoadDataFromBulk(bulkData);
            if (bulkData.ContainsKey(ApplicationBookingAccounting.ObjectType))
                this.ApplicationBookingAccountings.LoadDataFromBulk(bulkData);
        }
        // Initialize Default Data
        internal override void InitializeDefaultValues(ArrayList data)
        {
            // Writes by each property's Index, so the list must already reach the highest of these
            // indexes; ids, nullable fields, CancelDate, GroupInfo, Category, Description and the
            // other unlisted slots are left as the list holds them.
            data[ObjectType.Properties.BookingNumber.Index] = 0;
            data[ObjectType.Properties.Year.Index] = 0;
            // Text fields such as Period, Scenario, Currency, LevelInfo and BookingUser start as
            // empty strings rather than null.
            data[ObjectType.Properties.Period.Index] = String.Empty;
            data[ObjectType.Properties.Scenario.Index] = String.Empty;
            data[ObjectType.Properties.Currency.Index] = String.Empty;
            data[ObjectType.Properties.LevelInfo.Index] = String.Empty;
            // The booking date defaults to the local clock time at the moment defaults are seeded,
            // not at the moment the record is saved.
            data[ObjectType.Properties.BookingDate.Index] = DateTime.Now;
            data[ObjectType.Properties.BookingUser.Index] = String.Empty;
            // The three flags start as false.
            data[ObjectType.Properties.Cancelled.Index] = false;
            data[ObjectType.Properties.AutoBooking.Index] = false;
            data[ObjectType.Properties.Simulation.Index] = false;
        }
    }
}
