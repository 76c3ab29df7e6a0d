/*
 * A raw data store derived from ObjectRawData that keeps its public and private lazy values in two
 * settable ArrayList properties.
 */
using System.Collections;
namespace ZalneZa.Repository.Metadata.Objects
{
    internal class ObjectRawLazyData : ObjectRawData
    {
        internal ObjectRawLazyData(DataObjectBase dataObject)
            : base(dataObject)
        {
        }

        protected override ArrayList PublicLazyData { get; set; }

        protected override ArrayList PrivateLazyData { get; set; }
    }
}
