using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// ContentProviderHistory is a passive version of ContentProvider object.
    /// </summary>
    public class ContentProviderHistory : HistoryBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ContentProviderHistory" /> class.
        /// </summary>
        /// <param name="parent">Parent type being of the library ancestor</param>
        internal ContentProviderHistory( DataObjectBase parent ) : base( parent )
        {
        }

        /// <summary>
        /// Gets the value of the IDProvider property for the ContentProviderHistory object.
        /// </summary>
        /// <value>Return type: ObjectId</value>
        public ObjectId IDProvider
        {
            get
            {
                // OnAccess runs before every read so the history record can prepare its data
                // first.
                OnAccess();
                return RawData.GetValue<ObjectId>( ObjectDescriptors.ContentProvider.Properties.IDProvider );
            }
        }
    }
}
