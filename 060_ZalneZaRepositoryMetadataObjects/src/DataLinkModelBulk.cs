/*
 * Collects DataLinkModel bulk rows. AddData creates each row with this bulk's parent index and
 * parent getter, appends it and returns it for the caller to fill.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
    using ZalneZa.Repository.Metadata.Objects.Bulk;

    public sealed class DataLinkModelBulk : BulkCollection
    {
        internal DataLinkModelBulk(int parentIndex, System.Func<ZalneZa.Common.ObjectId> parentGetter) : base(parentIndex, parentGetter)
        {
        }

        /// <summary>
        /// Starts set of data
        /// </summary>
        public new DataLinkModelBulkData AddData()
        {
            var data = new DataLinkModelBulkData(ParentIndex, ParentGetter);
            Append(data);
            return data; ;
        }
    }
}
