/*
 * Collects preferred-role bulk rows. The new AddData hides the base version so callers get a typed
 * DataLinkModelPreferredRoleBulkData, built with this bulk's parent index and getter and already
 * appended.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
    using ZalneZa.Repository.Metadata.Objects.Bulk;

    public sealed class DataLinkModelPreferredRoleBulk : BulkCollection
    {
        internal DataLinkModelPreferredRoleBulk(int parentIndex, System.Func<ZalneZa.Common.ObjectId> parentGetter) : base(parentIndex, parentGetter)
        {
        }

        /// <summary>
        /// Starts set of data
        /// </summary>
        public new DataLinkModelPreferredRoleBulkData AddData()
        {
            var data = new DataLinkModelPreferredRoleBulkData(ParentIndex, ParentGetter);
            Append(data);
            return data; ;
        }
    }
}
