using ZalneZa.Common;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Metadata.Objects;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Read-only view of a history record.
    /// </summary>
    public class ApplicationAttachmentHistory : HistoryBase
    {
        /// <summary>
        /// Only code in this assembly can create a history record, and each one is bound to the
        /// given parent object.
        /// </summary>
        internal ApplicationAttachmentHistory(DataObjectBase parent)
            : base(parent)
        {
        }

        /// <summary>
        /// The id of the application object for which this attachment is created
        /// </summary>
        public ObjectId IDApplicationObject
        {
            get 
            { 
                // OnAccess runs before every read, so the raw data is handled by the base class
                // before any value is returned.
                OnAccess(); 
                // Values are read with the ApplicationAttachment descriptor, so the history shares
                // the property layout of the live attachment.
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ApplicationAttachment.Properties.IDApplicationObject); 
            }
        }
        /// <summary>
        /// The attachment description
        /// </summary>
        public string Description
        {
            get 
            { 
                OnAccess(); 
                return RawData.GetValue<string>(ObjectDescriptors.ApplicationAttachment.Properties.Description); 
            }
        }
        /// <summary>
        /// The attachment definition
        /// </summary>
        public string Definition
        {
            get 
            { 
                OnAccess(); 
                return RawData.GetValue<string>(ObjectDescriptors.ApplicationAttachment.Properties.Definition); 
            }
        }
        /// <summary>
        /// The id of the associated BookingFormDataStore object.
        /// </summary>
        public ObjectId IDApplicationBookingStore
        {
            get 
            { 
                OnAccess(); 
                // There is no setter, so the record stays read-only for callers.
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ApplicationAttachment.Properties.IDApplicationBookingStore); 
            }
        }
    }
}
