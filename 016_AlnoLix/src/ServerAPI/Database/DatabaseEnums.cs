/*
 * Plain value enums for the database layer. Only ExtendedPropertyDataType members carry EnumMember
 * attributes, each with the member's name as the second argument.
 */
using AlnoLix.Global;

namespace AlnoLix.ServerAPI.Database
{
    public enum BlobAccess
    {
        Read,
        Write
    }

    /// <summary>
    /// CASSettings stores this as its int value (CasBroker 0, TicketReceptor 1) in serialized text,
    /// so reordering members changes the meaning of stored data.
    /// </summary>
    public enum BrokerTypeEnum
    {
        CasBroker,
        TicketReceptor
    }

    public enum DatabaseInterfaceActionStyle
    {
        Activate,
        Deactivate
    }

    /// <summary>
    /// Checkedout is 7, which is Inserted | Updated | Deleted (1 | 2 | 4), and
    /// CheckinPrivateObjects 8 is a separate bit.
    /// </summary>
    public enum ECheckoutType
    {
        None = 0,
        Inserted = 1,
        Updated = 2,
        Deleted = 4,
        Checkedout = 7,
        CheckinPrivateObjects = 8,
    }

    public enum EObjectStatus
    {
        Normal,
        Deleted,
        Checkedout,
        Inserted,
        Created,
        Modified,
        NotExists,
    }

    public enum ExtendedPropertyDataType
    {
        [EnumMember("", "Unknown", "")]
        Unknown,
        [EnumMember("", "Datetime", "")]
        Datetime,
        [EnumMember("", "Float", "")]
        Float,
        [EnumMember("", "Integer", "")]
        Integer,
        [EnumMember("", "String", "")]
        String
    }
}
