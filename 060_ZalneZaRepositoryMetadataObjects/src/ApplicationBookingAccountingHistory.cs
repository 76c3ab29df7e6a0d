/*
 * Read-only view of one history entry of a booking accounting record. Each getter first calls the
 * base class's OnAccess and then reads one slot from RawData. The slot keys are the same
 * ObjectDescriptors.ApplicationBookingAccounting properties used by the live
 * ApplicationBookingAccounting class, so both classes address the same fields. There are no
 * setters. The account property is exposed only as its raw id, with no enum or navigator view.
 */
using System;
using ZalneZa.Common;
using ZalneZa.Repository.Common;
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
    /// ApplicationBookingAccouting History
    /// </summary>
    public class ApplicationBookingAccountingHistory : HistoryBase
    {

        /// <summary>
        /// Only the parent object is handed to the base class; this class keeps no state of its
        /// own, and every value comes from the base's RawData.
        /// </summary>
        internal ApplicationBookingAccountingHistory(DataObjectBase parent): base(parent)
        {
        }


        /// <summary>
        /// IDApplicationBookingData
        /// </summary>
        public ObjectId IDApplicationBookingData
        {
            get
            {
                // OnAccess runs before the read on every getter, so whatever the base class does
                // on access happens before RawData is consulted.
                OnAccess();
                // Reads the parent id stored in this history entry; it is not re-linked or checked
                // against any parent here.
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ApplicationBookingAccounting.Properties.IDApplicationBookingData);
            }
        }

        /// <summary>
        /// RecordNumber
        /// </summary>
        public int RecordNumber
        {
            get
            {
                OnAccess();
                // Read as a non-nullable int, the same type the live class uses for RecordNumber.
                return RawData.GetValue<int>(ObjectDescriptors.ApplicationBookingAccounting.Properties.RecordNumber);
            }
        }

        /// <summary>
        /// Company
        /// </summary>
        public string Company
        {
            get
            {
                OnAccess();
                // Same descriptor key as the live Company property, so a history entry and a live
                // record are read through one slot definition.
                return RawData.GetValue<string>(ObjectDescriptors.ApplicationBookingAccounting.Properties.Company);
            }
        }

        /// <summary>
        /// InterCompany
        /// </summary>
        public string InterCompany
        {
            get
            {
                OnAccess();
                return RawData.GetValue<string>(ObjectDescriptors.ApplicationBookingAccounting.Properties.InterCompany);
            }
        }

        /// <summary>
        /// Account
        /// </summary>
        public string Account
        {
            get
            {
                OnAccess();
                // Same key as the live Account property, which InitializeDefaultValues seeds as an
                // empty string on new records.
                return RawData.GetValue<string>(ObjectDescriptors.ApplicationBookingAccounting.Properties.Account);
            }
        }

        /// <summary>
        /// Debit
        /// </summary>
        public double Debit
        {
            get
            {
                OnAccess();
                // Non-nullable double, like the live Debit; Credit below is read the same way.
                return RawData.GetValue<double>(ObjectDescriptors.ApplicationBookingAccounting.Properties.Debit);
            }
        }

        /// <summary>
        /// Credit
        /// </summary>
        public double Credit
        {
            get
            {
                OnAccess();
                return RawData.GetValue<double>(ObjectDescriptors.ApplicationBookingAccounting.Properties.Credit);
            }
        }

        /// <summary>
        /// IDApplicationAccountProperty
        /// </summary>
        public ObjectId IDApplicationAccountProperty
        {
            get
            {
                OnAccess();
                // Raw id only. Unlike the live class, there is no empty check here and no
                // conversion to EApplicationAccountProperty, so a null or empty id is returned as
                // it is.
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ApplicationBookingAccounting.Properties.IDApplicationAccountProperty);
            }
        }

        /// <summary>
        /// Inner
        /// </summary>
        public bool Inner
        {
            get
            {
                OnAccess();
                // Non-nullable bool, matching the live Inner property.
                return RawData.GetValue<bool>(ObjectDescriptors.ApplicationBookingAccounting.Properties.Inner);
            }
        }

        /// <summary>
        /// Schedule
        /// </summary>
        public string Schedule
        {
            get
            {
                OnAccess();
                return RawData.GetValue<string>(ObjectDescriptors.ApplicationBookingAccounting.Properties.Schedule);
            }
        }

        /// <summary>
        /// Detail
        /// </summary>
        public string Detail
        {
            get
            {
                OnAccess();
                return RawData.GetValue<string>(ObjectDescriptors.ApplicationBookingAccounting.Properties.Detail);
            }
        }

        /// <summary>
        /// Segment1
        /// </summary>
        public string Segment1
        {
            get
            {
                OnAccess();
                // Segment1 through Segment3 and their PartnerSegment counterparts are six separate
                // slots, each read through its own descriptor key.
                return RawData.GetValue<string>(ObjectDescriptors.ApplicationBookingAccounting.Properties.Segment1);
            }
        }

        /// <summary>
        /// PartnerSegment1
        /// </summary>
        public string PartnerSegment1
        {
            get
            {
                OnAccess();
                return RawData.GetValue<string>(ObjectDescriptors.ApplicationBookingAccounting.Properties.PartnerSegment1);
            }
        }

        /// <summary>
        /// Segment2
        /// </summary>
        public string Segment2
        {
            get
            {
                OnAccess();
                return RawData.GetValue<string>(ObjectDescriptors.ApplicationBookingAccounting.Properties.Segment2);
            }
        }

        /// <summary>
        /// PartnerSegment2
        /// </summary>
        public string PartnerSegment2
        {
            get
            {
                OnAccess();
                return RawData.GetValue<string>(ObjectDescriptors.ApplicationBookingAccounting.Properties.PartnerSegment2);
            }
        }

        /// <summary>
        /// Segment3
        /// </summary>
        public string Segment3
        {
            get
            {
                OnAccess();
                return RawData.GetValue<string>(ObjectDescriptors.ApplicationBookingAccounting.Properties.Segment3);
            }
        }

        /// <summary>
        /// PartnerSegment3
        /// </summary>
        public string PartnerSegment3
        {
            get
            {
                OnAccess();
                return RawData.GetValue<string>(ObjectDescriptors.ApplicationBookingAccounting.Properties.PartnerSegment3);
            }
        }

        /// <summary>
        /// Description
        /// </summary>
        public string Description
        {
            get
            {
                OnAccess();
                return RawData.GetValue<string>(ObjectDescriptors.ApplicationBookingAccounting.Properties.Description);
            }
        }

        /// <summary>
        /// TaxIndex
        /// </summary>
        public Nullable<double> TaxIndex
        {
            get
            {
                OnAccess();
                // Nullable double, so an absent value comes back as null rather than 0.0. TaxRate,
                // TranslatedValue and CurrencyRate are read the same way.
                return RawData.GetValue<Nullable<double>>(ObjectDescriptors.ApplicationBookingAccounting.Properties.TaxIndex);
            }
        }

        /// <summary>
        /// TaxRate
        /// </summary>
        public Nullable<double> TaxRate
        {
            get
            {
                OnAccess();
                return RawData.GetValue<Nullable<double>>(ObjectDescriptors.ApplicationBookingAccounting.Properties.TaxRate);
            }
        }

        /// <summary>
        /// Assignment
        /// </summary>
        public string Assignment
        {
            get
            {
                OnAccess();
                return RawData.GetValue<string>(ObjectDescriptors.ApplicationBookingAccounting.Properties.Assignment);
            }
        }

        /// <summary>
        /// RecType
        /// </summary>
        public Nullable<int> RecType
        {
            get
            {
                OnAccess();
                // Nullable int, matching the live RecType; SystemIndex below uses the same type.
                return RawData.GetValue<Nullable<int>>(ObjectDescriptors.ApplicationBookingAccounting.Properties.RecType);
            }
        }

        /// <summary>
        /// SystemIndex
        /// </summary>
        public Nullable<int> SystemIndex
        {
            get
            {
                OnAccess();
                return RawData.GetValue<Nullable<int>>(ObjectDescriptors.ApplicationBookingAccounting.Properties.SystemIndex);
            }
        }

        /// <summary>
        /// TranslatedValue
        /// </summary>
        public Nullable<double> TranslatedValue
        {
            get
            {
                OnAccess();
                return RawData.GetValue<Nullable<double>>(ObjectDescriptors.ApplicationBookingAccounting.Properties.TranslatedValue);
            }
        }

        /// <summary>
        /// CurrencyRate
        /// </summary>
        public Nullable<double> CurrencyRate
        {
            get
            {
                OnAccess();
                return RawData.GetValue<Nullable<double>>(ObjectDescriptors.ApplicationBookingAccounting.Properties.CurrencyRate);
            }
        }

        /// <summary>
        /// CurrencyCode
        /// </summary>
        public string CurrencyCode
        {
            get
            {
                OnAccess();
                // String slot read with no conversion, so whatever the history entry stored is
                // returned.
                return RawData.GetValue<string>(ObjectDescriptors.ApplicationBookingAccounting.Properties.CurrencyCode);
            }
        }

        /// <summary>
        /// Detail1
        /// </summary>
        public string Detail1
        {
            get
            {
                OnAccess();
                return RawData.GetValue<string>(ObjectDescriptors.ApplicationBookingAccounting.Properties.Detail1);
            }
        }

        /// <summary>
        /// ExtendedSegment1
        /// </summary>
        public string ExtendedSegment1
        {
            get
            {
                OnAccess();
                // ExtendedSegment1 through ExtendedSegment4 are four distinct slots, each read
                // through its own key on the shared descriptor.
                return RawData.GetValue<string>(ObjectDescriptors.ApplicationBookingAccounting.Properties.ExtendedSegment1);
            }
        }

        /// <summary>
        /// ExtendedSegment2
        /// </summary>
        public string ExtendedSegment2
        {
            get
            {
                OnAccess();
                return RawData.GetValue<string>(ObjectDescriptors.ApplicationBookingAccounting.Properties.ExtendedSegment2);
            }
        }

        /// <summary>
        /// ExtendedSegment3
        /// </summary>
        public string ExtendedSegment3
        {
            get
            {
                OnAccess();
                return RawData.GetValue<string>(ObjectDescriptors.ApplicationBookingAccounting.Properties.ExtendedSegment3);
            }
        }

        /// <summary>
        /// ExtendedSegment4
        /// </summary>
        public string ExtendedSegment4
        {
            get
            {
                OnAccess();
                return RawData.GetValue<string>(ObjectDescriptors.ApplicationBookingAccounting.Properties.ExtendedSegment4);
            }
        }
    }
}
