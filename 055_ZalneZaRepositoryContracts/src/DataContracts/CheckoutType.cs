#region Using

using System.Xml.Serialization;

using ZalneZa.Common;
using System.Xml.XPath;

#endregion

namespace ZalneZa.Repository.Contracts.DataContracts
{
    /// <summary>
    /// Enumeration of all possible checkout types.
    /// </summary>
    /// <remarks>Important: Please don't change the bit enumeration values!</remarks>
    public enum CheckoutType
    {
        /// <summary>
        /// State: no checkout.
        /// </summary>
        None = 0,
        /// <summary>
        /// State: checked-out (object inserted).
        /// </summary>
        Inserted = 1,
        /// <summary>
        /// State: checked-out (object updated).
        /// </summary>
        Updated = 2,
        /// <summary>
        /// State: checked-out (object deleted).
        /// </summary>
        Deleted = 4,
        /// <summary>
        /// State: checked-out (object deleted or updated or inserted).
        /// </summary>
        Checkedout = Inserted | Updated | Deleted
    }
}
