/*
 * Gives read-only, typed access to the stored field values of one historic version of an
 * ApplicationBookingData object, and defines a collection type that produces those versions. The
 * collection's CreateHistory hands creation to the repository factory, passing its own Repository
 * and Parent. Every property on the history object follows one pattern: call OnAccess, then read a
 * single field from RawData. The field is chosen by its descriptor in
 * ObjectDescriptors.ApplicationBookingData.Properties, and the value is returned as the property's
 * declared type. No property has a setter, so a history object never changes the values it
 * reports.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
    using System;
    using ZalneZa.Repository.Metadata;
    using ZalneZa.Repository.Common.Metadata;
    using ZalneZa.Repository.Contracts.DataContracts;
    using ZalneZa.Common.Validation;
    using ZalneZa.Common;
    using ZalneZa.Common.Security;
    using ZalneZa.Repository.Metadata.Objects.Bulk;
    using ZalneZa.Repository.Common.Metadata.Selection;
    using ZalneZa.Log;
    using ZalneZa.Repository.Common.Metadata.Generated;

    #region History

    /// <summary>
	/// Collection of history for ApplicationBookingData.
    /// </summary>
    public class ApplicationBookingDataHistories : HistoryCollectionBase<ApplicationBookingDataHistory>
    {
        /// <summary>
        /// Creates an ApplicationBookingData history object.
        /// </summary>
        /// <returns>A new history object.</returns>
        protected override ApplicationBookingDataHistory CreateHistory()
        {
            // Creation goes through Repository.Factory, not through the internal constructor
            // below, so the factory decides how each history object is built. Repository and
            // Parent are both taken from the base collection's state.
            return Repository.Factory.CreateApplicationBookingDataHistory(Repository, Parent);
        }

        /// <summary>
        /// The public parameterless constructor leaves all setup to HistoryCollectionBase.
        /// </summary>
        public ApplicationBookingDataHistories() : base() { }
    }

    /// <summary>
    /// Class that gives access to a historic version of a ApplicationBookingData object.
    /// </summary>
    public class ApplicationBookingDataHistory : HistoryBase
    {
        /// <summary>
        /// The constructor is internal, so code outside this assembly gets instances only through
        /// the factory path above. The parent is passed unchanged to the base class, and RawData
        /// and OnAccess are inherited from there.
        /// </summary>
        internal ApplicationBookingDataHistory(DataObjectBase parent) : base(parent) { }

        /// <summary>
        /// Gets IDApplicationBookingStore - 
        /// </summary>
        public ObjectId IDApplicationBookingStore
        {
            // Each getter computes its value on every call and nothing is cached in this class.
            // Two reads of the same property both go through OnAccess and RawData.
            get
            {
                // OnAccess runs before the field is read. If it throws, the read never happens,
                // and any change it makes to RawData is seen by the read that follows.
                OnAccess();
                // The descriptor picks which stored field is read, and the type argument fixes the
                // returned type. An identifier field comes back as ObjectId with no null or empty
                // check in this class.
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ApplicationBookingData.Properties.IDApplicationBookingStore);
            }
        }

        /// <summary>
        /// Gets IDBookingType - 
        /// </summary>
        public ObjectId IDBookingType
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ApplicationBookingData.Properties.IDBookingType);
            }
        }

        /// <summary>
        /// Gets IDApplicationBookingModule - 
        /// </summary>
        public ObjectId IDApplicationBookingModule
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ApplicationBookingData.Properties.IDApplicationBookingModule);
            }
        }

        /// <summary>
        /// Gets BookingNumber - 
        /// </summary>
        public int BookingNumber
        {
            get
            {
                OnAccess();
                // BookingNumber and Year are read as plain int. Unlike StartYear, EndYear and
                // CancelYear, they have no way to report a missing value.
                return RawData.GetValue<int>(ObjectDescriptors.ApplicationBookingData.Properties.BookingNumber);
            }
        }

        /// <summary>
        /// Gets Year - 
        /// </summary>
        public int Year
        {
            get
            {
                OnAccess();
                return RawData.GetValue<int>(ObjectDescriptors.ApplicationBookingData.Properties.Year);
            }
        }

        /// <summary>
        /// Gets Period - 
        /// </summary>
        public string Period
        {
            get
            {
                OnAccess();
                // Period is returned as the stored string, with no parsing or range check in this
                // class.
                return RawData.GetValue<string>(ObjectDescriptors.ApplicationBookingData.Properties.Period);
            }
        }

        /// <summary>
        /// Gets Scenario - 
        /// </summary>
        public string Scenario
        {
            get
            {
                OnAccess();
                return RawData.GetValue<string>(ObjectDescriptors.ApplicationBookingData.Properties.Scenario);
            }
        }

        /// <summary>
        /// Gets Currency - 
        /// </summary>
        public string Currency
        {
            get
            {
                OnAccess();
                // Currency is returned as the stored string; no code or format check is applied
                // here.
                return RawData.GetValue<string>(ObjectDescriptors.ApplicationBookingData.Properties.Currency);
            }
        }

        /// <summary>
        /// Gets LevelInfo - 
        /// </summary>
        public string LevelInfo
        {
            get
            {
                OnAccess();
                return RawData.GetValue<string>(ObjectDescriptors.ApplicationBookingData.Properties.LevelInfo);
            }
        }

        /// <summary>
        /// Gets GroupInfo - 
        /// </summary>
        public string GroupInfo
        {
            get
            {
                OnAccess();
                return RawData.GetValue<string>(ObjectDescriptors.ApplicationBookingData.Properties.GroupInfo);
            }
        }

        /// <summary>
        /// Gets Category - 
        /// </summary>
        public string Category
        {
            get
            {
                OnAccess();
                return RawData.GetValue<string>(ObjectDescriptors.ApplicationBookingData.Properties.Category);
            }
        }

        /// <summary>
        /// Gets Description - 
        /// </summary>
        public string Description
        {
            get
            {
                OnAccess();
                return RawData.GetValue<string>(ObjectDescriptors.ApplicationBookingData.Properties.Description);
            }
        }

        /// <summary>
        /// Gets BookingDate - 
        /// </summary>
        public DateTime BookingDate
        {
            get
            {
                OnAccess();
                // BookingDate is a non-nullable DateTime, while CancelDate below is DateTime?.
                // Only the cancel date can be reported as absent.
                return RawData.GetValue<DateTime>(ObjectDescriptors.ApplicationBookingData.Properties.BookingDate);
            }
        }

        /// <summary>
        /// Gets CancelDate - 
        /// </summary>
        public DateTime? CancelDate
        {
            get
            {
                OnAccess();
                // Because the type argument is nullable, this getter can return null for an unset
                // cancel date.
                return RawData.GetValue<DateTime?>(ObjectDescriptors.ApplicationBookingData.Properties.CancelDate);
            }
        }

        /// <summary>
        /// Gets BookingUser - 
        /// </summary>
        public string BookingUser
        {
            get
            {
                OnAccess();
                return RawData.GetValue<string>(ObjectDescriptors.ApplicationBookingData.Properties.BookingUser);
            }
        }

        /// <summary>
        /// Gets CancelUser - 
        /// </summary>
        public string CancelUser
        {
            get
            {
                OnAccess();
                return RawData.GetValue<string>(ObjectDescriptors.ApplicationBookingData.Properties.CancelUser);
            }
        }

        /// <summary>
        /// Gets Cancelled - 
        /// </summary>
        public bool Cancelled
        {
            get
            {
                OnAccess();
                // Cancelled is its own bool field. This class does not check it against
                // CancelDate, CancelUser, CancelYear or CancelPeriod, so each value is reported
                // independently even if they disagree.
                return RawData.GetValue<bool>(ObjectDescriptors.ApplicationBookingData.Properties.Cancelled);
            }
        }

        /// <summary>
        /// Gets AutoBooking - 
        /// </summary>
        public bool AutoBooking
        {
            get
            {
                OnAccess();
                return RawData.GetValue<bool>(ObjectDescriptors.ApplicationBookingData.Properties.AutoBooking);
            }
        }

        /// <summary>
        /// Gets TemplateName - 
        /// </summary>
        public string TemplateName
        {
            get
            {
                OnAccess();
                return RawData.GetValue<string>(ObjectDescriptors.ApplicationBookingData.Properties.TemplateName);
            }
        }

        /// <summary>
        /// Gets PublicTemplate - 
        /// </summary>
        public bool? PublicTemplate
        {
            get
            {
                OnAccess();
                // PublicTemplate is bool?, so it has three possible states: true, false or null.
                // Callers testing it must handle null as well.
                return RawData.GetValue<bool?>(ObjectDescriptors.ApplicationBookingData.Properties.PublicTemplate);
            }
        }

        /// <summary>
        /// Gets Stage - 
        /// </summary>
        public string Stage
        {
            get
            {
                OnAccess();
                return RawData.GetValue<string>(ObjectDescriptors.ApplicationBookingData.Properties.Stage);
            }
        }

        /// <summary>
        /// Gets ReferenceBooking - 
        /// </summary>
        public ObjectId ReferenceBooking
        {
            get
            {
                OnAccess();
                // ReferenceBooking, ReferenceOperationJournal, RecurringReference and
                // ParticipationReference return only ObjectId values. Turning them into objects is
                // left to the caller.
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ApplicationBookingData.Properties.ReferenceBooking);
            }
        }

        /// <summary>
        /// Gets ReferenceOperationJournal - 
        /// </summary>
        public ObjectId ReferenceOperationJournal
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ApplicationBookingData.Properties.ReferenceOperationJournal);
            }
        }

        /// <summary>
        /// Gets OperationCode - 
        /// </summary>
        public string OperationCode
        {
            get
            {
                OnAccess();
                return RawData.GetValue<string>(ObjectDescriptors.ApplicationBookingData.Properties.OperationCode);
            }
        }

        /// <summary>
        /// Gets Simulation - 
        /// </summary>
        public bool Simulation
        {
            get
            {
                OnAccess();
                return RawData.GetValue<bool>(ObjectDescriptors.ApplicationBookingData.Properties.Simulation);
            }
        }

        /// <summary>
        /// Gets OriginalCategory - 
        /// </summary>
        public string OriginalCategory
        {
            get
            {
                OnAccess();
                // OriginalCategory is read from its own field, separate from Category above.
                // Nothing here derives one from the other.
                return RawData.GetValue<string>(ObjectDescriptors.ApplicationBookingData.Properties.OriginalCategory);
            }
        }

        /// <summary>
        /// Gets StartYear - 
        /// </summary>
        public int? StartYear
        {
            get
            {
                OnAccess();
                // StartYear pairs with StartPeriod below. The year is int? and the period is a
                // string, and the two are read as separate fields with no combination or
                // validation here.
                return RawData.GetValue<int?>(ObjectDescriptors.ApplicationBookingData.Properties.StartYear);
            }
        }

        /// <summary>
        /// Gets StartPeriod - 
        /// </summary>
        public string StartPeriod
        {
            get
            {
                OnAccess();
                return RawData.GetValue<string>(ObjectDescriptors.ApplicationBookingData.Properties.StartPeriod);
            }
        }

        /// <summary>
        /// Gets EndYear - 
        /// </summary>
        public int? EndYear
        {
            get
            {
                OnAccess();
                return RawData.GetValue<int?>(ObjectDescriptors.ApplicationBookingData.Properties.EndYear);
            }
        }

        /// <summary>
        /// Gets EndPeriod - 
        /// </summary>
        public string EndPeriod
        {
            get
            {
                OnAccess();
                return RawData.GetValue<string>(ObjectDescriptors.ApplicationBookingData.Properties.EndPeriod);
            }
        }

        /// <summary>
        /// Gets CancelYear - 
        /// </summary>
        public int? CancelYear
        {
            get
            {
                OnAccess();
                return RawData.GetValue<int?>(ObjectDescriptors.ApplicationBookingData.Properties.CancelYear);
            }
        }

        /// <summary>
        /// Gets CancelPeriod - 
        /// </summary>
        public string CancelPeriod
        {
            get
            {
                OnAccess();
                return RawData.GetValue<string>(ObjectDescriptors.ApplicationBookingData.Properties.CancelPeriod);
            }
        }

        /// <summary>
        /// Gets CarryForward - 
        /// </summary>
        public bool? CarryForward
        {
            get
            {
                OnAccess();
                // CarryForward, like PublicTemplate, is a nullable bool, so null is a possible
                // result.
                return RawData.GetValue<bool?>(ObjectDescriptors.ApplicationBookingData.Properties.CarryForward);
            }
        }

        /// <summary>
        /// Gets RecurringReference - 
        /// </summary>
        public ObjectId RecurringReference
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ApplicationBookingData.Properties.RecurringReference);
            }
        }

        /// <summary>
        /// Gets ParticipationReference - 
        /// </summary>
        public ObjectId ParticipationReference
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ApplicationBookingData.Properties.ParticipationReference);
            }
        }

        /// <summary>
        /// Gets AuditChecksum - 
        /// </summary>
        public string AuditChecksum
        {
            get
            {
                OnAccess();
                // AuditChecksum is returned as the stored string. Nothing in this class computes
                // it from the other fields or verifies it against them.
                return RawData.GetValue<string>(ObjectDescriptors.ApplicationBookingData.Properties.AuditChecksum);
            }
        }
    }

    #endregion
}
