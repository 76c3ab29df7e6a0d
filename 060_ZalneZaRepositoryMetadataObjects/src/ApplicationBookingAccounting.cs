/*
 * Exposes one booking accounting record as a repository data object, where every property reads or
 * writes a slot in the base class's RawData keyed by the static ObjectType descriptor, and setters
 * validate before storing. The record belongs to a parent through IDApplicationBookingData:
 * setting that id re-links the parent through OnObjectParentChanged, and IsMyParent compares a
 * candidate parent against it. The child-object hooks do no work for this type, so PerformUpdate
 * saves only this object itself. Navigator properties resolve related records by id on each read,
 * History builds a fresh history collection, and InitializeDefaultValues seeds five slots of a new
 * record's raw row.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using ZalneZa.Common;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Generated;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Metadata.Exceptions;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// ApplicationBookingAccounting
    /// </summary>
    public class ApplicationBookingAccounting:DataObjectBase
    {
        /// <summary>
        /// Shared by every instance. Its Properties members are the keys passed to each GetValue
        /// and SetValue call below, and their Index values are the row positions that
        /// InitializeDefaultValues writes.
        /// </summary>
        public static readonly ObjectDescriptorClasses.ApplicationBookingAccounting ObjectType = ObjectDescriptors.ApplicationBookingAccounting;

        /// <summary>
        /// Not public: the shown callers obtain instances through
        /// Repository.Factory.CreateApplicationBookingAccounting, keyed by object id.
        /// </summary>
        protected internal ApplicationBookingAccounting()
        {
        }

        public override ObjectDescriptor GetObjectType()
        {
            return ObjectType;
        }

        /// <summary>
        /// Returns the constant 32 whatever the object's state, for the base class to use.
        /// </summary>
        internal override int InitialCapacity
        {
            get
            {
                return 32;
            }
        }

        /// <summary>
        /// Only the raw property store is invalidated, because the class keeps no per-instance
        /// fields of its own.
        /// </summary>
        internal override void Cleanup()
        {
            RawData.Invalidate();
        }

        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
        }

        protected override void FreeChildUnchangedLazyProperties()
        {
        }

        /// <summary>
        /// Unwraps the type packet carried by the notification; no member of this class is changed
        /// here.
        /// </summary>
        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
            ObjectDescriptorPacket objectType = notification.ObjectTypePacket;			
            objectType.Unwrap();
        }

        internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
        {
        }

        /// <summary>
        /// Returns false for every child object passed in, whatever its type, so nothing is ever
        /// attached as a child of this record.
        /// </summary>
        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            ObjectDescriptor childObjectType = dataObject.GetObjectType();

            return false;
        }

        /// <summary>
        /// Saves only this object; the recursive flag is not consulted. Returns false in one case
        /// only: the object is valid, checked out or new, and UpdateData reports failure. An
        /// invalid object, or a valid one that is neither new nor checked out, returns true without
        /// calling UpdateData.
        /// </summary>
        internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
        {
            if(IsValid)
            {
                if (IsCheckedout || IsNew)
                {
                    if (!UpdateData(throwException, immediateCheckin))
                    {
						return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// A null parent counts as a match. Otherwise the parent's Id is compared with the
        /// IDApplicationBookingData slot, read for the given user. For example, a parent with Id X
        /// matches only when that slot holds X, and any other parent returns false.
        /// </summary>
        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            if(parentObject == null)
            {
                return true;
            }

            if(parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDApplicationBookingData))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Reads the parent id for the given user and hands it to the base class's
        /// ApplyParentChanges. For this to see a new value, the id must already be stored.
        /// </summary>
        internal override void OnObjectParentChanged(UserDescriptor user)
        {
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDApplicationBookingData));
        }

        internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
        {
        }

        /// <summary>History for ApplicationBookingAccouting</summary>
        public ApplicationBookingAccountingHistories History
        {
            get
            {
                // Each read builds a new history collection through the factory, with this record
                // as its parent, so callers should keep the result instead of reading the property
                // repeatedly.
                return Repository.Factory.CreateApplicationBookingAccountingHistories(Repository, this);
            }
        }


        /// <summary>
        /// IDApplicationBookingData
        /// </summary>
        public ObjectId IDApplicationBookingData
        {
            get
            {
                // Raw id of the owning booking data record; it is the value IsMyParent and
                // OnObjectParentChanged compare and apply.
                return GetValue<ObjectId>(ObjectType.Properties.IDApplicationBookingData);
            }
            set
            {
                // Validation comes first, so a rejected value never reaches the store and the
                // parent link stays unchanged.
                ValidatePropertyValue(ObjectType.Properties.IDApplicationBookingData,value,"IDApplicationBookingData");
                SetValue<ObjectId>(ObjectType.Properties.IDApplicationBookingData, value);
                // Runs after SetValue because OnObjectParentChanged reads the id back from
                // RawData. Called in the opposite order, it would re-link the record to the old
                // parent.
                OnObjectParentChanged(CurrentUser);
            }
        }

        public ApplicationBookingData ApplicationBookingData
        {
            get
            {
                // Resolved from the stored id on every read through
                // ApplicationBookingDatas.GetOrSelect; this object keeps no reference to the
                // parent.
                return ApplicationBookingDatas.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDApplicationBookingData), true);
            }
        }

        /// <summary>
        /// RecordNumber
        /// </summary>
        public int RecordNumber
        {
            get
            {
                // Non-nullable int; a new record reads 0 here because InitializeDefaultValues
                // seeds this slot.
                return GetValue<int>(ObjectType.Properties.RecordNumber);
            }
            set
            {
                // Value-type properties go through the generic ValidatePropertyValue overload,
                // while the string properties below use the non-generic one.
                ValidatePropertyValue<int>(ObjectType.Properties.RecordNumber,value,"RecordNumber");
                SetValue<int>(ObjectType.Properties.RecordNumber, value);
            }
        }

        /// <summary>
        /// Company
        /// </summary>
        public string Company
        {
            get
            {
                return GetValue<string>(ObjectType.Properties.Company);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.Company,value,"Company");
                SetValue<string>(ObjectType.Properties.Company, value);
            }
        }

        /// <summary>
        /// InterCompany
        /// </summary>
        public string InterCompany
        {
            get
            {
                return GetValue<string>(ObjectType.Properties.InterCompany);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.InterCompany,value,"InterCompany");
                SetValue<string>(ObjectType.Properties.InterCompany, value);
            }
        }

        /// <summary>
        /// Account
        /// </summary>
        public string Account
        {
            get
            {
                // A new record reads an empty string here, not null, because
                // InitializeDefaultValues seeds this slot with string.Empty; the other string
                // slots get no seed there.
                return GetValue<string>(ObjectType.Properties.Account);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.Account,value,"Account");
                SetValue<string>(ObjectType.Properties.Account, value);
            }
        }

        /// <summary>
        /// Debit
        /// </summary>
        public double Debit
        {
            get
            {
                // A new record starts at 0.0, as does Credit below.
                return GetValue<double>(ObjectType.Properties.Debit);
            }
            set
            {
                ValidatePropertyValue<double>(ObjectType.Properties.Debit,value,"Debit");
                SetValue<double>(ObjectType.Properties.Debit, value);
            }
        }

        /// <summary>
        /// Credit
        /// </summary>
        public double Credit
        {
            get
            {
                return GetValue<double>(ObjectType.Properties.Credit);
            }
            set
            {
                ValidatePropertyValue<double>(ObjectType.Properties.Credit,value,"Credit");
                SetValue<double>(ObjectType.Properties.Credit, value);
            }
        }

        /// <summary>
        /// ApplicationAccountPropertyEnum
        /// </summary>
        public EApplicationAccountProperty ApplicationAccountPropertyEnum
        {
            get
            {
                // Three properties share the IDApplicationAccountProperty slot: this enum view,
                // ApplicationAccountPropertyID and the ApplicationAccountProperty navigator, so a
                // write through any one of them changes what the others return.
                ObjectId enumMemberId = GetValue<ObjectId>(ObjectType.Properties.IDApplicationAccountProperty);
                // Only a null id yields Unknown. Any other id, including an empty one, is passed
                // to Convert.
                return enumMemberId == null ? EApplicationAccountProperty.Unknown : ExtenderEApplicationAccountProperty.Convert(enumMemberId);
            }
            set
            {
                // Stores the id that ExtenderEApplicationAccountProperty.Id maps the enum member
                // to. No ValidatePropertyValue call is made on this path.
                SetValue<ObjectId>(ObjectType.Properties.IDApplicationAccountProperty, ExtenderEApplicationAccountProperty.Id(value));
            }
        }

        /// <summary>
        /// ApplicationAccountProperty
        /// </summary>
        public ObjectId ApplicationAccountPropertyID
        {
            get
            {
                // Returns the raw id with no conversion and no empty check, so it can be null or
                // empty where the navigator below would throw.
                return GetValue<ObjectId>(ObjectType.Properties.IDApplicationAccountProperty);
            }
            internal set
            {
                // Writable only inside the assembly, and stored without validation.
                SetValue<ObjectId>(ObjectType.Properties.IDApplicationAccountProperty, value);
            }
        }

        /// <summary>
        /// ApplicationAccountProperty navigator
        /// </summary>
        public ApplicationAccountProperty ApplicationAccountProperty
        {
            get
            {
                ObjectId objectId = GetValue<ObjectId>(ObjectType.Properties.IDApplicationAccountProperty);

		        // A null or empty id raises EmptyMemberPropertyException, which names this
		        // object's type, descriptor, Id and the property, instead of returning null.
		        if (ObjectId.IsNullOrEmpty(objectId))
		        {
                    throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "ApplicationAccountProperty");                       
		        }
                
                // Looked up by id on each read; nothing is cached in this object.
                return ApplicationAccountPropertys.GetOrSelect(Repository, objectId, true);
            }
            set
            {
                // The whole object is validated, but only its Id is stored, so the navigator
                // returns a freshly resolved instance on later reads.
                ValidateObjectPropertyValue(ObjectType.Properties.IDApplicationAccountProperty,value,"ApplicationAccountProperty");
                SetValue<ObjectId>(ObjectType.Properties.IDApplicationAccountProperty, value.Id);
            }
        }


        /// <summary>
        /// Inner
        /// </summary>
        public bool Inner
        {
            get
            {
                // A new record reads false here because InitializeDefaultValues seeds this slot.
                return GetValue<bool>(ObjectType.Properties.Inner);
            }
            set
            {
                ValidatePropertyValue<bool>(ObjectType.Properties.Inner,value,"Inner");
                SetValue<bool>(ObjectType.Properties.Inner, value);
            }
        }

        /// <summary>
        /// Schedule
        /// </summary>
        public string Schedule
        {
            get
            {
                return GetValue<string>(ObjectType.Properties.Schedule);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.Schedule,value,"Schedule");
                SetValue<string>(ObjectType.Properties.Schedule, value);
            }
        }

        /// <summary>
        /// Detail
        /// </summary>
        public string Detail
        {
            get
            {
                return GetValue<string>(ObjectType.Properties.Detail);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.Detail,value,"Detail");
                SetValue<string>(ObjectType.Properties.Detail, value);
            }
        }

        /// <summary>
        /// Segment1
        /// </summary>
        public string Segment1
        {
            get
            {
                return GetValue<string>(ObjectType.Properties.Segment1);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.Segment1,value,"Segment1");
                SetValue<string>(ObjectType.Properties.Segment1, value);
            }
        }

        /// <summary>
        /// PartnerSegment1
        /// </summary>
        public string PartnerSegment1
        {
            get
            {
                return GetValue<string>(ObjectType.Properties.PartnerSegment1);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.PartnerSegment1,value,"PartnerSegment1");
                SetValue<string>(ObjectType.Properties.PartnerSegment1, value);
            }
        }

        /// <summary>
        /// Segment2
        /// </summary>
        public string Segment2
        {
            get
            {
                return GetValue<string>(ObjectType.Properties.Segment2);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.Segment2,value,"Segment2");
                SetValue<string>(ObjectType.Properties.Segment2, value);
            }
        }

        /// <summary>
        /// PartnerSegment2
        /// </summary>
        public string PartnerSegment2
        {
            get
            {
                return GetValue<string>(ObjectType.Properties.PartnerSegment2);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.PartnerSegment2,value,"PartnerSegment2");
                SetValue<string>(ObjectType.Properties.PartnerSegment2, value);
            }
        }

        /// <summary>
        /// Segment3
        /// </summary>
        public string Segment3
        {
            get
            {
                return GetValue<string>(ObjectType.Properties.Segment3);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.Segment3,value,"Segment3");
                SetValue<string>(ObjectType.Properties.Segment3, value);
            }
        }

        /// <summary>
        /// PartnerSegment3
        /// </summary>
        public string PartnerSegment3
        {
            get
            {
                return GetValue<string>(ObjectType.Properties.PartnerSegment3);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.PartnerSegment3,value,"PartnerSegment3");
                SetValue<string>(ObjectType.Properties.PartnerSegment3, value);
            }
        }

        /// <summary>
        /// Description
        /// </summary>
        public string Description
        {
            get
            {
                return GetValue<string>(ObjectType.Properties.Description);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.Description,value,"Description");
                SetValue<string>(ObjectType.Properties.Description, value);
            }
        }

        /// <summary>
        /// TaxIndex
        /// </summary>
        public Nullable<double> TaxIndex
        {
            get
            {
                // Nullable, with no default seeded in InitializeDefaultValues, so the getter
                // returns whatever value the row holds for this slot.
                return GetValue<Nullable<double>>(ObjectType.Properties.TaxIndex);
            }
            set
            {
                ValidatePropertyValue<double>(ObjectType.Properties.TaxIndex,value,"TaxIndex");
                SetValue<Nullable<double>>(ObjectType.Properties.TaxIndex, value);
            }
        }

        /// <summary>
        /// TaxRate
        /// </summary>
        public Nullable<double> TaxRate
        {
            get
            {
                return GetValue<Nullable<double>>(ObjectType.Properties.TaxRate);
            }
            set
            {
                ValidatePropertyValue<double>(ObjectType.Properties.TaxRate,value,"TaxRate");
                SetValue<Nullable<double>>(ObjectType.Properties.TaxRate, value);
            }
        }

        /// <summary>
        /// Assignment
        /// </summary>
        public string Assignment
        {
            get
            {
                return GetValue<string>(ObjectType.Properties.Assignment);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.Assignment,value,"Assignment");
                SetValue<string>(ObjectType.Properties.Assignment, value);
            }
        }

        /// <summary>
        /// RecType
        /// </summary>
        public Nullable<int> RecType
        {
            get
            {
                return GetValue<Nullable<int>>(ObjectType.Properties.RecType);
            }
            set
            {
                // Validated through the int overload, while SetValue stores it as Nullable<int>;
                // SystemIndex follows the same pattern.
                ValidatePropertyValue<int>(ObjectType.Properties.RecType,value,"RecType");
                SetValue<Nullable<int>>(ObjectType.Properties.RecType, value);
            }
        }

        /// <summary>
        /// SystemIndex
        /// </summary>
        public Nullable<int> SystemIndex
        {
            get
            {
                return GetValue<Nullable<int>>(ObjectType.Properties.SystemIndex);
            }
            set
            {
                ValidatePropertyValue<int>(ObjectType.Properties.SystemIndex,value,"SystemIndex");
                SetValue<Nullable<int>>(ObjectType.Properties.SystemIndex, value);
            }
        }

        /// <summary>
        /// TranslatedValue
        /// </summary>
        public Nullable<double> TranslatedValue
        {
            get
            {
                return GetValue<Nullable<double>>(ObjectType.Properties.TranslatedValue);
            }
            set
            {
                ValidatePropertyValue<double>(ObjectType.Properties.TranslatedValue,value,"TranslatedValue");
                SetValue<Nullable<double>>(ObjectType.Properties.TranslatedValue, value);
            }
        }

        /// <summary>
        /// CurrencyRate
        /// </summary>
        public Nullable<double> CurrencyRate
        {
            get
            {
                return GetValue<Nullable<double>>(ObjectType.Properties.CurrencyRate);
            }
            set
            {
                ValidatePropertyValue<double>(ObjectType.Properties.CurrencyRate,value,"CurrencyRate");
                SetValue<Nullable<double>>(ObjectType.Properties.CurrencyRate, value);
            }
        }

        /// <summary>
        /// CurrencyCode
        /// </summary>
        public string CurrencyCode
        {
            get
            {
                return GetValue<string>(ObjectType.Properties.CurrencyCode);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.CurrencyCode,value,"CurrencyCode");
                SetValue<string>(ObjectType.Properties.CurrencyCode, value);
            }
        }

        /// <summary>
        /// Detail1
        /// </summary>
        public string Detail1
        {
            get
            {
                return GetValue<string>(ObjectType.Properties.Detail1);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.Detail1,value,"Detail1");
                SetValue<string>(ObjectType.Properties.Detail1, value);
            }
        }

        /// <summary>
        /// ExtendedSegment1
        /// </summary>
        public string ExtendedSegment1
        {
            get
            {
                return GetValue<string>(ObjectType.Properties.ExtendedSegment1);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.ExtendedSegment1,value,"ExtendedSegment1");
                SetValue<string>(ObjectType.Properties.ExtendedSegment1, value);
            }
        }

        /// <summary>
        /// ExtendedSegment2
        /// </summary>
        public string ExtendedSegment2
        {
            get
            {
                return GetValue<string>(ObjectType.Properties.ExtendedSegment2);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.ExtendedSegment2,value,"ExtendedSegment2");
                SetValue<string>(ObjectType.Properties.ExtendedSegment2, value);
            }
        }

        /// <summary>
        /// ExtendedSegment3
        /// </summary>
        public string ExtendedSegment3
        {
            get
            {
                return GetValue<string>(ObjectType.Properties.ExtendedSegment3);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.ExtendedSegment3,value,"ExtendedSegment3");
                SetValue<string>(ObjectType.Properties.ExtendedSegment3, value);
            }
        }

        /// <summary>
        /// ExtendedSegment4
        /// </summary>
        public string ExtendedSegment4
        {
            get
            {
                return GetValue<string>(ObjectType.Properties.ExtendedSegment4);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.ExtendedSegment4,value,"ExtendedSegment4");
                SetValue<string>(ObjectType.Properties.ExtendedSegment4, value);
            }
        }


        /// <summary>
        /// Initializes new record default property values in ArrayList
        /// </summary>
        internal override void InitializeDefaultValues(ArrayList data)
        {
            // Seeds only RecordNumber, Account, Debit, Credit and Inner, each at the row position
            // given by its descriptor's Index. For example, a new record then reads RecordNumber
            // 0, Account "", Debit 0.0, Credit 0.0 and Inner false, and the slots not written here
            // keep whatever the row already held.
            data[ObjectType.Properties.RecordNumber.Index] = 0;
            data[ObjectType.Properties.Account.Index] = string.Empty;
            data[ObjectType.Properties.Debit.Index] = 0.0;
            data[ObjectType.Properties.Credit.Index] = 0.0;
            data[ObjectType.Properties.Inner.Index] = false;
        }
    }
}
