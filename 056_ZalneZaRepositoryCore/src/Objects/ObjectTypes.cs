using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Connector;
using ZalneZa.Repository.Contracts;

namespace ZalneZa.Repository.Core.Objects
{
    internal sealed partial class ObjectTypes : IObjectTypeAccessor
    {
        #region Private fields

        private const int NumberOfColumnsInWriteSpCallResult = 3;
        private const int NumberOfColumnsInRefreshSpCallResult = 4;
        /// <summary>
        /// Keyed by ObjectId, so each id maps to exactly one type; adding a duplicate id throws
        /// rather than keeping two entries.
        /// </summary>
        private Dictionary<ObjectId, ObjectType> _types;
        /// <summary>
        /// Holds each id at most once, so membership is a plain lookup.
        /// </summary>
        private HashSet<ObjectId> _ssoTypes;

        #endregion

    }
}
