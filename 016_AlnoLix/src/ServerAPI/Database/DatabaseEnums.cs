using AlnoLix.Global;

namespace AlnoLix.ServerAPI.Database
{
    public enum BlobAccess
    {
        Read,
        Write
    }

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
    /// Values are bit flags; checkedout equals 7, the union of inserted, updated and deleted.
    /// </summary>
    public enum ECheckoutType
    {
        none = 0,
        inserted = 1,
        updated = 2,
        deleted = 4,
        checkedout = 7
    }

    public enum EObjectStatus
    {
        normal,
        deleted,
        checkedout,
        inserted
    }

    /// <summary>
    /// Unknown is ordinal zero and the default for unset values.
    /// </summary>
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
