using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
namespace ZalneZa.Repository.Metadata.Objects {
    //-------------------------------------------------------------------------
    /// <summary>
    /// Class that contains the data of a object in a certain moment of the time.
    /// </summary>
    //-------------------------------------------------------------------------
    public class SsoManualUserManualGroupHistory : HistoryBase
    {
        //-------------------------------------------------------------------------
        /// <summary>
        /// Initializes a new instance of the SsoManualUserManualGroupHistory class.
        /// </summary>
        /// <param name="parent">The parent.</param>
        //-------------------------------------------------------------------------
        internal SsoManualUserManualGroupHistory( DataObjectBase parent )
            : base( parent )
        {}
        //-------------------------------------------------------------------------
        /// <summary>
        /// Gets IDManualUser.
        /// </summary>
        /// <value>
        /// IDManualUser.
        /// </value>
        //-------------------------------------------------------------------------
        public ObjectId IDManualUser
        {
            get
            {
                // OnAccess must run before RawData is read so the snapshot's values are in place.
                OnAccess();
                // Ids are read with the live SsoManualUserManualGroup descriptors; the user id is
                // returned as stored and is not resolved to a user object.
                return RawData.GetValue<ObjectId>( ObjectDescriptors.SsoManualUserManualGroup.Properties.IDManualUser );
            }
        }
        //-------------------------------------------------------------------------
        /// <summary>
        /// Gets IDManualGroup.
        /// </summary>
        /// <value>
        /// IDManualGroup.
        /// </value>
        //-------------------------------------------------------------------------
        public ObjectId IDManualGroup
        {
            get
            {
                OnAccess();
                // Returns the group id the membership pointed to at that moment, which may differ
                // from the current link.
                return RawData.GetValue<ObjectId>( ObjectDescriptors.SsoManualUserManualGroup.Properties.IDManualGroup );
            }
        }
    }
}
