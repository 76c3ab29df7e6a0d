#region Using

using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;

#endregion

namespace ZalneZa.Repository.Contracts.DataContracts.Notifications
{
    /// <summary>
    /// The operation for handling the object status.
    /// </summary>
    [DataContract]
    public enum StatusChangeOperation
    {
        /// <summary>
        /// Object checkin operation.
        /// </summary>
        [EnumMember]
        Checkin,

        /// <summary>
        /// Object checkout operation.
        /// </summary>
        [EnumMember]
        Checkout,

        /// <summary>
        /// Object undo-checkout operation.
        /// </summary>
        [EnumMember]
        UndoCheckout,

        /// <summary>
        /// Object delete operation.
        /// </summary>
        [EnumMember]
        Delete,

        /// <summary>
        /// Object undelete operation.
        /// </summary>
        [EnumMember]
        Undelete,

        // Other names the engine (056) gives the same operations.
        CheckedOut = Checkout,
        Deleted = Delete,
        NotCheckedOut = Checkin
    }
}
