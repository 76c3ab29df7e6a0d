/*
 * Holds one participation change record as a data object whose values are read and written through
 * per-property descriptors. Its three child collections (attachments, reserves and equities) are
 * built on first access through their properties and kept in private fields. The methods that
 * handle notifications, invalidation, unloading and cleanup check those fields for null, so they
 * only touch collections that already exist. PerformUpdate saves the record's own data before
 * walking the child collections in a fixed order. The IDParticipation value links the record to
 * its parent participation for parent checks and parent-change handling.
 */
using System.Collections;
using System.Collections.Generic;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;

namespace ZalneZa.Repository.Metadata.Objects
{
    public class ApplicationParticipationChange : DataObjectBase
    {
        /// <summary>
        /// Object metadata
        /// </summary>
        public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.ApplicationParticipationChange ObjectType = ObjectDescriptors.ApplicationParticipationChange;

        #region Private fields

        /// ApplicationAttachments object for current ApplicationParticipationChange.
        private ApplicationAttachments _collApplicationAttachments;

        /// ApplicationParticipationReserves object for current ApplicationParticipationChange.
        private ApplicationParticipationReserves _collApplicationParticipationReserves;

        /// ApplicationParticipationEquitys object for current ApplicationParticipationChange.
        private ApplicationParticipationEquitys _collApplicationParticipationEquitys;
        #endregion

        #region Constructors

        /// <summary>
        /// Internal constructor.
        /// Inherited constructor from DataObjectBase.
        /// </summary>
        protected internal ApplicationParticipationChange()
        {
        }
        #endregion

        #region Metadata

        /// <summary>
        /// Application data object metadata.
        /// </summary>
        /// <returns>ObjectDescriptor. Application data object metadata</returns>
        public override ObjectDescriptor GetObjectType()
        {
            // Every instance returns the same static descriptor, which also supplies the property
            // descriptors used by the getters and setters below.
            return ObjectType;
        }

        /// <summary>
        /// Initial list capacity
        /// </summary>
        /// <returns>int. Initial list capacity</returns>
        internal override int InitialCapacity
        {
            get
            {
                return 31;
            }
        }
        #endregion

        #region Clean Up

        /// <summary>
        /// Removes the data of this object.
        /// </summary>
        internal override void Cleanup()
        {
            // Dropping the field references means the next read of a collection property runs its
            // builder again, and methods such as InvalidateCollections and PerformUpdate skip the
            // collections until then.
            _collApplicationAttachments = null;
            _collApplicationParticipationReserves = null;
            _collApplicationParticipationEquitys = null;
            // The record's own row values are invalidated too, so Cleanup discards both the values
            // and the children.
            RawData.Invalidate();
        }
        #endregion

        #region Invalidate/Reload

        /// <summary>
        /// Invalidates currently loaded collections.
        /// </summary>
        /// <params name="recursive">bool. Indicates if child collection should be invalidated.</params>
        /// <params name="keepPrivateData">bool. Indicates if private data should be kept.</params>
        /// <params name="invalidationType">InvalidationType. Indicates invalidation type.</params>
        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
            // Only collections that already exist are invalidated. Reading the fields instead of
            // the properties keeps this call from creating and loading a collection just to
            // discard it. All three flags are passed on unchanged.
            if (_collApplicationAttachments != null)
            {
                _collApplicationAttachments.Invalidate(recursive, keepPrivateData, invalidationType);
            }

            if (_collApplicationParticipationReserves != null)
            {
                _collApplicationParticipationReserves.Invalidate(recursive, keepPrivateData, invalidationType);
            }

            if (_collApplicationParticipationEquitys != null)
            {
                _collApplicationParticipationEquitys.Invalidate(recursive, keepPrivateData, invalidationType);
            }

        }

        /// <summary>
        /// Lazy properties unloading - for memory optimization.
        /// </summary>
        protected override void FreeChildUnchangedLazyProperties()
        {
            // The fields are read directly so that unloading never runs the lazy builders. A
            // collection that was never built has nothing loaded and is skipped.
            if (_collApplicationAttachments != null)
            {
                _collApplicationAttachments.UnloadLazyProperties(true);
            }

            if (_collApplicationParticipationReserves != null)
            {
                _collApplicationParticipationReserves.UnloadLazyProperties(true);
            }

            if (_collApplicationParticipationEquitys != null)
            {
                _collApplicationParticipationEquitys.UnloadLazyProperties(true);
            }

        }
        #endregion

        #region Notification Handling And Update Methods

        /// <summary>
        /// Indicates if this member is valid and what has changed.
        /// </summary>
        /// <params name="notification">ObjectInsertedNotification. Metadata for this notification.</params>
        internal override void OnChildObjectAdded(ZalneZa.Repository.Contracts.DataContracts.Notifications.ObjectInsertedNotification notification)
        {
            // The descriptor is unwrapped once from the notification packet and compared with the
            // three child types in turn. The first match handles the notification and returns, so
            // a notification reaches at most one collection.
            ObjectDescriptor objectType = notification.ObjectTypePacket.Unwrap();
            // If the matching collection hasn't been built, the notification is dropped because
            // there is no in-memory list to add to. The later checks can't match, since the type
            // equals only one child descriptor.
            if (_collApplicationAttachments != null && objectType.Equals(ObjectDescriptors.ApplicationAttachment))
            {
                _collApplicationAttachments.OnObjectAdded(notification);
                return;
            }

            if (_collApplicationParticipationReserves != null && objectType.Equals(ObjectDescriptors.ApplicationParticipationReserve))
            {
                _collApplicationParticipationReserves.OnObjectAdded(notification);
                return;
            }

            if (_collApplicationParticipationEquitys != null && objectType.Equals(ObjectDescriptors.ApplicationParticipationEquity))
            {
                _collApplicationParticipationEquitys.OnObjectAdded(notification);
                return;
            }
        }

        /// <summary>
        /// Invalidates child collection on notification on bulk insertion.
        /// </summary>
        /// <params name="childObjectType">ObjectDescriptor. Object type.</params>
        internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
        {
            // A bulk insert arrives with only the child type and no row data, so the matching
            // collection is invalidated through the two-argument overload instead of gaining
            // members. A collection that hasn't been built is left alone.
            if (_collApplicationAttachments != null && childObjectType.Equals(ObjectDescriptors.ApplicationAttachment))
            {
                _collApplicationAttachments.Invalidate(false, true);
                return;
            }

            if (_collApplicationParticipationReserves != null && childObjectType.Equals(ObjectDescriptors.ApplicationParticipationReserve))
            {
                _collApplicationParticipationReserves.Invalidate(false, true);
                return;
            }

            if (_collApplicationParticipationEquitys != null && childObjectType.Equals(ObjectDescriptors.ApplicationParticipationEquity))
            {
                _collApplicationParticipationEquitys.Invalidate(false, true);
                return;
            }

        }

        /// <summary>
        /// Adds child object to collection.
        /// During collection loading adds an item to the temporary collection which was loaded from the server;
        /// During validity check in IsValid property, indirectly adds an item to the existing collection.
        /// </summary>
        /// <params name="dataObject">DataObjectBase. Child object to be added.</params>
        /// <params name="initializeCollection">bool. Indicates if child objects should be initialized.</params>
        /// <returns>Indicates if value has been changed</returns>
        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            // Dispatch goes by the child's descriptor. Example: a reserve arrives while
            // _collApplicationParticipationReserves is null and initializeCollection is false, so
            // false is returned and nothing is created. With initializeCollection true, the
            // ApplicationParticipationReserves property builds the collection first and Add's
            // result is returned.
            ObjectDescriptor objectType = dataObject.GetObjectType();
            if (objectType.Equals(ObjectDescriptors.ApplicationAttachment))
            {
                // Going through the property rather than the field is what creates the collection
                // on demand when initializeCollection is true.
                if (_collApplicationAttachments != null || initializeCollection)
                    return ApplicationAttachments.Add(dataObject);

                return false;
            }

            if (objectType.Equals(ObjectDescriptors.ApplicationParticipationReserve))
            {
                if (_collApplicationParticipationReserves != null || initializeCollection)
                    return ApplicationParticipationReserves.Add(dataObject);

                return false;
            }

            if (objectType.Equals(ObjectDescriptors.ApplicationParticipationEquity))
            {
                if (_collApplicationParticipationEquitys != null || initializeCollection)
                    return ApplicationParticipationEquitys.Add(dataObject);

                return false;
            }

            // Child types other than these three are ignored and reported as unchanged.
            return false;
        }

        /// <summary>
        /// Method used to update the object from within perform update methods
        /// </summary>
        /// <params name="recursive">Invoke update accross child collections</params>
        /// <params name="throwException">Throw exception on error</params>
        /// <params name="immediateCheckin">Immediate checkin. Method cannot check out objects from within.</params>
        /// <returns>True - if save succeeded</returns>
        internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
        {
            // A record that isn't valid is skipped entirely, and the method still returns true for
            // it.
            if (IsValid)
            {
                // Own data is written only when the record is checked out or new. A record that is
                // neither goes straight to the child collections.
                if (IsCheckedout || IsNew)
                {
                    if (!UpdateData(throwException, immediateCheckin))
                        return false;
                }

                // Children are saved in a fixed order (attachments, reserves, then equities), and
                // only when recursive is true and the collection is already built. The first
                // failure returns false at once, so later collections aren't updated and earlier
                // saves aren't undone here.
                if (recursive && _collApplicationAttachments != null)
                {
                    if (!_collApplicationAttachments.UpdateChilds(recursive, throwException, immediateCheckin))
                        return false;
                }

                if (recursive && _collApplicationParticipationReserves != null)
                {
                    if (!_collApplicationParticipationReserves.UpdateChilds(recursive, throwException, immediateCheckin))
                        return false;
                }

                if (recursive && _collApplicationParticipationEquitys != null)
                {
                    if (!_collApplicationParticipationEquitys.UpdateChilds(recursive, throwException, immediateCheckin))
                        return false;
                }

            }

            // Reached when nothing failed, including the invalid case where nothing was attempted.
            return true;
        }
        #endregion

        #region Parent Object Handling

        /// <summary>
        /// Indicates if this member is valid and what has changed.
        /// </summary>
        /// <params name="user">UserDescriptor. User instance.</params>
        /// <params name="parentObject">DataObjectBase. Requesting object.</params>
        internal override bool IsMyParent(ZalneZa.Repository.Contracts.DataContracts.UserDescriptor user, DataObjectBase parentObject)
        {
            // A null parent counts as a match, so a check without a requesting object passes.
            if (parentObject == null)
                return true;

            // Otherwise the parent's Id is compared with IDParticipation read from raw data for
            // the given user, rather than through the IDParticipation property.
            if (parentObject.Id == RawData.GetValue<ZalneZa.Common.ObjectId>(user, ObjectType.Properties.IDParticipation))
                return true;

            return false;
        }

        /// <summary>
        /// Handler for change in ObjectId of parent object.
        /// </summary>
        /// <params name="user">UserDescriptor. User instance.</params>
        internal override void OnObjectParentChanged(ZalneZa.Repository.Contracts.DataContracts.UserDescriptor user)
        {
            // The parent Id is read for the supplied user and passed to ApplyParentChanges. The
            // IDParticipation setter calls this only after storing the new value, so the new value
            // is what gets read here.
            ApplyParentChanges(RawData.GetValue<ZalneZa.Common.ObjectId>(user, ObjectType.Properties.IDParticipation));
        }
        #endregion

        #region Caching Handling

        /// <summary>
        /// Loads object from cached data.
        /// </summary>
        /// <params name="bulkData">Raw data bulk</params>
        internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, ZalneZa.Repository.Metadata.Objects.Bulk.BulkLoadData> bulkData)
        {
            // Only child types present as keys in the bulk dictionary are loaded, and reading the
            // collection property here may build the collection first. The whole dictionary is
            // passed down, not only the matching entry.
            if (bulkData.ContainsKey(ApplicationAttachment.ObjectType))
            {
                ApplicationAttachments.LoadDataFromBulk(bulkData);
            }

            if (bulkData.ContainsKey(ApplicationParticipationReserve.ObjectType))
            {
                ApplicationParticipationReserves.LoadDataFromBulk(bulkData);
            }

            if (bulkData.ContainsKey(ApplicationParticipationEquity.ObjectType))
            {
                ApplicationParticipationEquitys.LoadDataFromBulk(bulkData);
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets the ApplicationParticipationChangeHistories object for the current ApplicationParticipationChange object.
        /// </summary>
        /// <returns>ApplicationParticipationChangeHistories object of this object.</returns>
        public ApplicationParticipationChangeHistories History
        {
            get
            {
                // Each read asks the factory for a new history object for this record. The
                // property keeps no field of its own, so hold a local reference when using it more
                // than once.
                return Repository.Factory.CreateApplicationParticipationChangeHistories(Repository, this);
            }
        }

        /// <summary>
        /// Change Number
        /// </summary>
        public int ChangeNumber
        {
            get
            {
                // Getters read the descriptor's slot through GetValue with the property's own
                // type. The string, double, bool, int?, DateTime and ObjectId properties below use
                // the same call with their own type argument.
                return GetValue<int>(ObjectType.Properties.ChangeNumber);
            }
            set
            {
                // Each setter checks the value against the descriptor with ValidatePropertyValue
                // before SetValue stores it. The same order repeats in the setters that follow.
                ValidatePropertyValue(ObjectType.Properties.ChangeNumber, value);
                SetValue(ObjectType.Properties.ChangeNumber, value);
            }
        }

        /// <summary>
        /// Holding
        /// </summary>
        public string Holding
        {
            get
            {
                return GetValue<string>(ObjectType.Properties.Holding);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.Holding, value);
                SetValue(ObjectType.Properties.Holding, value);
            }
        }

        /// <summary>
        /// Purchased/Sold
        /// </summary>
        public System.DateTime Purchased
        {
            get
            {
                // A new record starts with DateTime.Now, the local time when
                // InitializeDefaultValues ran.
                return GetValue<System.DateTime>(ObjectType.Properties.Purchased);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.Purchased, value);
                SetValue(ObjectType.Properties.Purchased, value);
            }
        }

        /// <summary>
        /// Control
        /// </summary>
        public double Control
        {
            get
            {
                return GetValue<double>(ObjectType.Properties.Control);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.Control, value);
                SetValue(ObjectType.Properties.Control, value);
            }
        }

        /// <summary>
        /// Investment/Book Value
        /// </summary>
        public double InvestmentBookValue
        {
            get
            {
                return GetValue<double>(ObjectType.Properties.InvestmentBookValue);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.InvestmentBookValue, value);
                SetValue(ObjectType.Properties.InvestmentBookValue, value);
            }
        }

        /// <summary>
        /// Year
        /// </summary>
        public int Year
        {
            get
            {
                return GetValue<int>(ObjectType.Properties.Year);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.Year, value);
                SetValue(ObjectType.Properties.Year, value);
            }
        }

        /// <summary>
        /// Period
        /// </summary>
        public string Period
        {
            get
            {
                return GetValue<string>(ObjectType.Properties.Period);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.Period, value);
                SetValue(ObjectType.Properties.Period, value);
            }
        }

        /// <summary>
        /// Scenario
        /// </summary>
        public string Scenario
        {
            get
            {
                return GetValue<string>(ObjectType.Properties.Scenario);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.Scenario, value);
                SetValue(ObjectType.Properties.Scenario, value);
            }
        }

        /// <summary>
        /// Initial Conslidate
        /// </summary>
        public bool InitialConsolidate
        {
            get
            {
                return GetValue<bool>(ObjectType.Properties.InitialConsolidate);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.InitialConsolidate, value);
                SetValue(ObjectType.Properties.InitialConsolidate, value);
            }
        }

        /// <summary>
        /// Change Type
        /// </summary>
        public int ChangeType
        {
            get
            {
                return GetValue<int>(ObjectType.Properties.ChangeType);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.ChangeType, value);
                SetValue(ObjectType.Properties.ChangeType, value);
            }
        }

        /// <summary>
        /// Depreciate
        /// </summary>
        public bool Depreciate
        {
            get
            {
                return GetValue<bool>(ObjectType.Properties.Depreciate);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.Depreciate, value);
                SetValue(ObjectType.Properties.Depreciate, value);
            }
        }

        /// <summary>
        /// Goodwill
        /// </summary>
        public double Goodwill
        {
            get
            {
                return GetValue<double>(ObjectType.Properties.Goodwill);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.Goodwill, value);
                SetValue(ObjectType.Properties.Goodwill, value);
            }
        }

        /// <summary>
        /// Amortization Type
        /// </summary>
        public int AmortizationType
        {
            get
            {
                return GetValue<int>(ObjectType.Properties.AmortizationType);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.AmortizationType, value);
                SetValue(ObjectType.Properties.AmortizationType, value);
            }
        }

        /// <summary>
        /// Amortization Start Year
        /// </summary>
        public int? AmortizationStartYear
        {
            get
            {
                // This value is nullable and gets no default in InitializeDefaultValues, so a new
                // record's slot keeps whatever the data list held when it was passed in.
                return GetValue<int?>(ObjectType.Properties.AmortizationStartYear);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.AmortizationStartYear, value);
                SetValue(ObjectType.Properties.AmortizationStartYear, value);
            }
        }

        /// <summary>
        /// Amortization Start Period
        /// </summary>
        public string AmortizationStartPeriod
        {
            get
            {
                return GetValue<string>(ObjectType.Properties.AmortizationStartPeriod);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.AmortizationStartPeriod, value);
                SetValue(ObjectType.Properties.AmortizationStartPeriod, value);
            }
        }

        /// <summary>
        /// Amortization End Year
        /// </summary>
        public int? AmortizationEndYear
        {
            get
            {
                return GetValue<int?>(ObjectType.Properties.AmortizationEndYear);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.AmortizationEndYear, value);
                SetValue(ObjectType.Properties.AmortizationEndYear, value);
            }
        }

        /// <summary>
        /// Amortization End Period
        /// </summary>
        public string AmortizationEndPeriod
        {
            get
            {
                return GetValue<string>(ObjectType.Properties.AmortizationEndPeriod);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.AmortizationEndPeriod, value);
                SetValue(ObjectType.Properties.AmortizationEndPeriod, value);
            }
        }

        /// <summary>
        /// Detail Account
        /// </summary>
        public string DetailAccount
        {
            get
            {
                return GetValue<string>(ObjectType.Properties.DetailAccount);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.DetailAccount, value);
                SetValue(ObjectType.Properties.DetailAccount, value);
            }
        }

        /// <summary>
        /// Detail Contra Account
        /// </summary>
        public string DetailContraAccount
        {
            get
            {
                return GetValue<string>(ObjectType.Properties.DetailContraAccount);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.DetailContraAccount, value);
                SetValue(ObjectType.Properties.DetailContraAccount, value);
            }
        }

        /// <summary>
        /// Segment 1
        /// </summary>
        public string Segment1
        {
            get
            {
                return GetValue<string>(ObjectType.Properties.Segment1);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.Segment1, value);
                SetValue(ObjectType.Properties.Segment1, value);
            }
        }

        /// <summary>
        /// Partner Segment 1
        /// </summary>
        public string PartnerSegment1
        {
            get
            {
                return GetValue<string>(ObjectType.Properties.PartnerSegment1);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.PartnerSegment1, value);
                SetValue(ObjectType.Properties.PartnerSegment1, value);
            }
        }

        /// <summary>
        /// Segment 2
        /// </summary>
        public string Segment2
        {
            get
            {
                return GetValue<string>(ObjectType.Properties.Segment2);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.Segment2, value);
                SetValue(ObjectType.Properties.Segment2, value);
            }
        }

        /// <summary>
        /// Partner Segment 2
        /// </summary>
        public string PartnerSegment2
        {
            get
            {
                return GetValue<string>(ObjectType.Properties.PartnerSegment2);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.PartnerSegment2, value);
                SetValue(ObjectType.Properties.PartnerSegment2, value);
            }
        }

        /// <summary>
        /// ID Participation
        /// </summary>
        public ZalneZa.Common.ObjectId IDParticipation
        {
            get
            {
                return GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDParticipation);
            }
            set
            {
                // Order matters: the value is validated and stored before OnObjectParentChanged
                // runs, because that handler reads IDParticipation back from raw data to apply the
                // parent change.
                ValidatePropertyValue(ObjectType.Properties.IDParticipation, value);
                SetValue(ObjectType.Properties.IDParticipation, value);
                OnObjectParentChanged(CurrentUser);
            }
        }

        /// <summary>
        /// Gets Participation object.
        /// </summary>
        public ApplicationParticipation Participation
        {
            get
            {
                // The parent is looked up from the stored IDParticipation on every read rather
                // than kept in a field, so a changed IDParticipation shows up at once.
                return ApplicationParticipations.GetOrSelect(Repository, GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDParticipation));
            }
        }

        /// <summary>
        /// Segment 3
        /// </summary>
        public string Segment3
        {
            get
            {
                return GetValue<string>(ObjectType.Properties.Segment3);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.Segment3, value);
                SetValue(ObjectType.Properties.Segment3, value);
            }
        }

        /// <summary>
        /// Partner Segment 3
        /// </summary>
        public string PartnerSegment3
        {
            get
            {
                return GetValue<string>(ObjectType.Properties.PartnerSegment3);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.PartnerSegment3, value);
                SetValue(ObjectType.Properties.PartnerSegment3, value);
            }
        }

        /// <summary>
        /// Amortisation Level
        /// </summary>
        public string AmortizationLevel
        {
            get
            {
                return GetValue<string>(ObjectType.Properties.AmortizationLevel);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.AmortizationLevel, value);
                SetValue(ObjectType.Properties.AmortizationLevel, value);
            }
        }

        /// <summary>
        /// Change Comment
        /// </summary>
        public string ChangeComment
        {
            get
            {
                return GetValue<string>(ObjectType.Properties.ChangeComment);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.ChangeComment, value);
                SetValue(ObjectType.Properties.ChangeComment, value);
            }
        }

        /// <summary>
        /// Participation Value
        /// </summary>
        public double ParticipationValue
        {
            get
            {
                return GetValue<double>(ObjectType.Properties.ParticipationValue);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.ParticipationValue, value);
                SetValue(ObjectType.Properties.ParticipationValue, value);
            }
        }

        /// <summary>
        /// Investment/Book Value Translated
        /// </summary>
        public double InvestmentBookValueTranslated
        {
            get
            {
                return GetValue<double>(ObjectType.Properties.InvestmentBookValueTranslated);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.InvestmentBookValueTranslated, value);
                SetValue(ObjectType.Properties.InvestmentBookValueTranslated, value);
            }
        }

        /// <summary>
        /// Gets ApplicationAttachments collection.
        /// </summary>
        public ApplicationAttachments ApplicationAttachments
        {
            get
            {
                // The builder returns null while this record has no Id, because there is no key to
                // match children against. Otherwise it creates the collection through the factory,
                // copies IsPartiallyLoaded, and calls Init with the child's IDApplicationObject
                // property and this record's Id in upper case as the value to match. The field is
                // passed by ref so EnsureInitialized can store the result there, and the null
                // checks elsewhere in the class look at that field.
                return EnsureInitialized(ref _collApplicationAttachments,
delegate
{
    ApplicationAttachments collection = null;
    // Id is checked first because the Init call below dereferences it.
    if (Id != null)
    {
        collection = Repository.Factory.CreateApplicationAttachments(this, false);
        collection.IsPartiallyLoaded = IsPartiallyLoaded;
        collection.Init(ApplicationAttachment.ObjectType.Properties.IDApplicationObject, Id.ToString().ToUpper());
    }
    return collection;
});
            }
        }

        /// <summary>
        /// Gets ApplicationParticipationReserves collection.
        /// </summary>
        public ApplicationParticipationReserves ApplicationParticipationReserves
        {
            get
            {
                // Built the same way as the attachments collection, except that reserves are
                // matched on IDPartChange rather than IDApplicationObject.
                return EnsureInitialized(ref _collApplicationParticipationReserves,
delegate
{
    ApplicationParticipationReserves collection = null;
    if (Id != null)
    {
        collection = Repository.Factory.CreateApplicationParticipationReserves(this, false);
        collection.IsPartiallyLoaded = IsPartiallyLoaded;
        collection.Init(ApplicationParticipationReserve.ObjectType.Properties.IDPartChange, Id.ToString().ToUpper());
    }
    return collection;
});
            }
        }

        /// <summary>
        /// Gets ApplicationParticipationEquitys collection.
        /// </summary>
        public ApplicationParticipationEquitys ApplicationParticipationEquitys
        {
            get
            {
                // Built the same way as the reserves collection, matching equities on IDPartChange
                // against this record's upper-cased Id.
                return EnsureInitialized(ref _collApplicationParticipationEquitys,
delegate
{
    ApplicationParticipationEquitys collection = null;
    if (Id != null)
    {
        collection = Repository.Factory.CreateApplicationParticipationEquitys(this, false);
        collection.IsPartiallyLoaded = IsPartiallyLoaded;
        collection.Init(ApplicationParticipationEquity.ObjectType.Properties.IDPartChange, Id.ToString().ToUpper());
    }
    return collection;
});
            }
        }
        #endregion

        #region Template Methods

        /// <summary>
        /// Initialises the default values for a new object.
        /// </summary>
        internal override void InitializeDefaultValues(ArrayList data)
        {
            // Each default goes into the slot given by its descriptor's Index, so data must
            // already hold enough elements, since ArrayList's indexer throws
            // ArgumentOutOfRangeException rather than growing. Properties not listed keep whatever
            // the list held: the segments, accounts, amortization years, periods and level,
            // IDParticipation and ChangeComment.
            data[ObjectType.Properties.ChangeNumber.Index] = 0;
            data[ObjectType.Properties.Holding.Index] = string.Empty;
            data[ObjectType.Properties.Purchased.Index] = System.DateTime.Now;
            // The numeric defaults are double literals, so the boxed value in the list is a double
            // that matches the double getters. The int defaults are likewise boxed as int for the
            // int properties.
            data[ObjectType.Properties.Control.Index] = 0.00000;
            data[ObjectType.Properties.InvestmentBookValue.Index] = 0.00000;
            data[ObjectType.Properties.Year.Index] = 0;
            // Holding, Period and Scenario are the only strings given a default, the empty string.
            // Every non-nullable value-type property also gets one, so its getter finds a value of
            // its type on a new record.
            data[ObjectType.Properties.Period.Index] = string.Empty;
            data[ObjectType.Properties.Scenario.Index] = string.Empty;
            data[ObjectType.Properties.InitialConsolidate.Index] = false;
            data[ObjectType.Properties.ChangeType.Index] = 0;
            data[ObjectType.Properties.Depreciate.Index] = false;
            data[ObjectType.Properties.Goodwill.Index] = 0.00000;
            data[ObjectType.Properties.AmortizationType.Index] = 0;
            data[ObjectType.Properties.ParticipationValue.Index] = 0.00000;
            data[ObjectType.Properties.InvestmentBookValueTranslated.Index] = 0.00000;
        }
        #endregion
    }
}
