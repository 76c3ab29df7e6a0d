/*
 * Represents one activity log entry whose fields live in RawData and are read and written by typed
 * GetValue and SetValue calls keyed by the property descriptors of ObjectType. Every setter
 * validates the value before storing it. The IDApplicationBookingStore setter then also passes the
 * new parent id on through OnObjectParentChanged. The entry holds no child collections: the child
 * and bulk hooks are empty and AddChildObject returns false. PerformUpdate writes the entry only
 * when it is checked out or new, and InitializeDefaultValues seeds Time, Action and ResultValue in
 * a data row.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
    using System;
    using System.Collections.Generic;
    using System.Collections;
    using ZalneZa.Common;
    using ZalneZa.Common.Validation;
    using ZalneZa.Repository.Common.Metadata;
    using ZalneZa.Repository.Common.Metadata.Selection;
    using ZalneZa.Repository.Metadata.Exceptions;
    using ZalneZa.Repository.Contracts.DataContracts.Notifications;
    using ZalneZa.Repository.Contracts.DataContracts;
    using ZalneZa.Repository.Metadata.Objects.Bulk;
    using ZalneZa.Repository.Contracts;
    using ZalneZa.Log;

    
    /// <summary>
    /// This is a domain class for ApplicationActivityLog instances
    ///  This item has single mandatory parents [IDApplicationBookingStore].
    /// </summary>
    public class ApplicationActivityLog : DataObjectBase
    {
        /// <summary>
        /// ApplicationActivityLog object type descriptor.
        /// </summary>
        public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.ApplicationActivityLog ObjectType = ObjectDescriptors.ApplicationActivityLog;

        /// <summary>
        /// Initializes a new instance of the <see cref="ApplicationActivityLog"/> class.
        /// </summary>
        protected internal ApplicationActivityLog()
        {
        }
        

        /// <summary>
        /// Gets type of object.
        /// <returns>
        /// ObjectDescriptor instance.
        /// </returns>
        /// </summary>
        public override ObjectDescriptor GetObjectType()
        {
            // Returns the shared static descriptor, whose Properties supply the keys used by every
            // getter and setter below.
            return ObjectType;
        }
        
        internal override int InitialCapacity
        {
            get { return 16; }
        }
        
        internal override void Cleanup()
        {
            // With no child collections to release, cleanup only invalidates the raw field data.
            RawData.Invalidate();
        }

        /// <summary>
        /// Empty because the entry owns no collections to invalidate.
        /// </summary>
        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
        }
        
        protected override void FreeChildUnchangedLazyProperties()
        {
        }
        
        /// <summary>
        /// Called when [child object added].
        /// </summary>
        /// <param name="notification">The notification.</param>
        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
            // Unwrapping the object-type packet is the only step taken; no child collection
            // receives anything.
            notification.ObjectTypePacket.Unwrap();
        }
        
        /// <summary>
        /// Called when [child objects in bulk added]
        /// </summary>
        /// <param name="childObjectType">Type of the child object.</param>
        internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
        {
        }
        
        /// <summary>
        /// Adds the child object.
        /// </summary>
        /// <param name="dataObject">The data object.</param>
        /// <returns>Returns true, if success</returns>
        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            // No child type is accepted, so false is returned for any data object.
            ObjectDescriptor childObjectType = dataObject.GetObjectType();
            return false;
        }

        /// <summary>
        /// Performs the actual update.For inner use only.
        /// </summary>
        /// <param name="recursive">if set to <c>true</c> [recursive].</param>
        /// <param name="throwException">if set to <c>true</c> exception will be thrown in case of error otherwise false will be returned.</param>
        /// <param name="immediateCheckin">The immediate checkin.</param>
        internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
        {
            // An invalid object, or a valid one that is neither checked out nor new, is reported
            // as success with no write. False comes back only when UpdateData returns false, which
            // depends on throwException.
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
        
        /// <summary>
        /// Determine if specified object is parent of current object.
        /// </summary>
        /// <param name="user">Current user.</param>
        /// <param name="parentObject">Parent object.</param>
        /// <returns></returns>
        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            // A null parent always matches. Otherwise the parent's Id must equal the
            // IDApplicationBookingStore read for the given user. For example, a parent with Id X
            // matches only while the stored value is also X.
            if (parentObject == null) return true;
            if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDApplicationBookingStore)) return true;
            return false;
        }

        internal override void OnObjectParentChanged(UserDescriptor user)
        {
            // Reads the parent id as seen by the given user and hands it to ApplyParentChanges.
            // The IDApplicationBookingStore setter calls this with CurrentUser right after storing
            // the new id.
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDApplicationBookingStore));
        }
        
        /// <summary>
        /// Empty because there are no child types whose bulk data this entry would take.
        /// </summary>
        internal override void LoadDataFromBulk(System.Collections.Generic.Dictionary<Common.Metadata.ObjectDescriptor, Bulk.BulkLoadData> bulkData)
        {
        }

        
        /// <summary>
        /// UserID.
        /// </summary>
        public ObjectId UserID
        {
            get
            {
                // Each property below follows one pattern: the getter reads the typed value by its
                // descriptor, and the setter runs ValidatePropertyValue with the descriptor and
                // property name before SetValue stores the value.
                return GetValue<ObjectId>(ObjectType.Properties.UserID);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.UserID, value, nameof(UserID));
                SetValue<ObjectId>(ObjectType.Properties.UserID, value);
            }
        }
        
        /// <summary>
        /// Time.
        /// </summary>
        public DateTime Time
        {
            get
            {
                // InitializeDefaultValues seeds this with DateTime.Now, which is local time, not
                // UTC.
                return GetValue<DateTime>(ObjectType.Properties.Time);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.Time, value, nameof(Time));
                SetValue<DateTime>(ObjectType.Properties.Time, value);
            }
        }
        
        /// <summary>
        /// Action.
        /// </summary>
        public Int32 Action
        {
            get
            {
                // Seeded with 0 by InitializeDefaultValues.
                return GetValue<Int32>(ObjectType.Properties.Action);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.Action, value, nameof(Action));
                SetValue<Int32>(ObjectType.Properties.Action, value);
            }
        }
        
        /// <summary>
        /// ResultValue.
        /// </summary>
        public Int32 ResultValue
        {
            get
            {
                // Also seeded with 0 by InitializeDefaultValues.
                return GetValue<Int32>(ObjectType.Properties.ResultValue);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.ResultValue, value, nameof(ResultValue));
                SetValue<Int32>(ObjectType.Properties.ResultValue, value);
            }
        }
        
        /// <summary>
        /// Reference.
        /// </summary>
        public ObjectId Reference
        {
            get
            {
                return GetValue<ObjectId>(ObjectType.Properties.Reference);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.Reference, value, nameof(Reference));
                SetValue<ObjectId>(ObjectType.Properties.Reference, value);
            }
        }
        
        /// <summary>
        /// Module.
        /// </summary>
        public String Module
        {
            get
            {
                return GetValue<String>(ObjectType.Properties.Module);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.Module, value, nameof(Module));
                SetValue<String>(ObjectType.Properties.Module, value);
            }
        }
        
        /// <summary>
        /// Year.
        /// </summary>
        public String Year
        {
            get
            {
                return GetValue<String>(ObjectType.Properties.Year);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.Year, value, nameof(Year));
                SetValue<String>(ObjectType.Properties.Year, value);
            }
        }
        
        /// <summary>
        /// Period.
        /// </summary>
        public String Period
        {
            get
            {
                return GetValue<String>(ObjectType.Properties.Period);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.Period, value, nameof(Period));
                SetValue<String>(ObjectType.Properties.Period, value);
            }
        }
        
        /// <summary>
        /// Scenario.
        /// </summary>
        public String Scenario
        {
            get
            {
                return GetValue<String>(ObjectType.Properties.Scenario);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.Scenario, value, nameof(Scenario));
                SetValue<String>(ObjectType.Properties.Scenario, value);
            }
        }
        
        /// <summary>
        /// GroupInfo.
        /// </summary>
        public String GroupInfo
        {
            get
            {
                return GetValue<String>(ObjectType.Properties.GroupInfo);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.GroupInfo, value, nameof(GroupInfo));
                SetValue<String>(ObjectType.Properties.GroupInfo, value);
            }
        }
        
        /// <summary>
        /// ExtendedInfo.
        /// </summary>
        public String ExtendedInfo
        {
            get
            {
                return GetValue<String>(ObjectType.Properties.ExtendedInfo);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.ExtendedInfo, value, nameof(ExtendedInfo));
                SetValue<String>(ObjectType.Properties.ExtendedInfo, value);
            }
        }
        
        /// <summary>
        /// Computer.
        /// </summary>
        public String Computer
        {
            get
            {
                return GetValue<String>(ObjectType.Properties.Computer);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.Computer, value, nameof(Computer));
                SetValue<String>(ObjectType.Properties.Computer, value);
            }
        }
        
        /// <summary>
        /// IPAdress.
        /// </summary>
        public String IPAdress
        {
            get
            {
                return GetValue<String>(ObjectType.Properties.IPAdress);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.IPAdress, value, nameof(IPAdress));
                SetValue<String>(ObjectType.Properties.IPAdress, value);
            }
        }
        
        /// <summary>
        /// IDProject.
        /// </summary>
        public ObjectId IDProject
        {
            get
            {
                return GetValue<ObjectId>(ObjectType.Properties.IDProject);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.IDProject, value, nameof(IDProject));
                SetValue<ObjectId>(ObjectType.Properties.IDProject, value);
            }
        }
        

                
        /// <summary>
        /// IDApplicationBookingStore.It is mandatory parent property.
        /// </summary>
        public ObjectId IDApplicationBookingStore
        {
            get
            {
                return GetValue<ObjectId>(ObjectType.Properties.IDApplicationBookingStore);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.IDApplicationBookingStore, value, nameof(IDApplicationBookingStore));
                SetValue<ObjectId>(ObjectType.Properties.IDApplicationBookingStore, value);
                // Must come after SetValue, because OnObjectParentChanged reads the stored id
                // rather than the incoming value. Without this call the new parent id would not
                // reach ApplyParentChanges.
                OnObjectParentChanged(CurrentUser);
            }
        }
        
        /// <summary>
        /// Parent in collection called ApplicationBookingStores
        /// </summary>
        public ApplicationBookingStore ApplicationBookingStore 
        {
            get
            {
                // The parent object is not kept in a field. Each access looks it up by the stored
                // id through ApplicationBookingStores.GetOrSelect with the default type check.
                return ApplicationBookingStores.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDApplicationBookingStore));
            }
        }
        
        
        internal override void InitializeDefaultValues(System.Collections.ArrayList data)
        {
            // Defaults are written straight into the row by descriptor index. Time gets the
            // current local time, and Action and ResultValue get 0, since Int32.Parse("0") yields
            // 0. Other columns are left as the row holds them.
            data[ObjectType.Properties.Time.Index] = DateTime.Now;
            data[ObjectType.Properties.Action.Index] = Int32.Parse("0");
            data[ObjectType.Properties.ResultValue.Index] = Int32.Parse("0");
        }

    }
}
