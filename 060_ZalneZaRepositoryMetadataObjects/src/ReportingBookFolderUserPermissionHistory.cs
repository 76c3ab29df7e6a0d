namespace ZalneZa.Repository.Metadata.Objects
{
    #region Using Directives

    using ZalneZa.Common;
    using ZalneZa.Repository.Common.Metadata;

    #endregion

    /// <summary>
    /// Contains history values for metadata object of type ReportingBookFolderUserPermission.
    /// </summary>
    public class ReportingBookFolderUserPermissionHistory : HistoryBase
    {
        internal ReportingBookFolderUserPermissionHistory(DataObjectBase parent)
            : base(parent)
        {
        }

        /// <summary>
        /// Gets the value of the property that describes 
        /// </summary>
        public ObjectId IDFolderReport 
        { 
            // OnAccess runs before each read. Each value comes from this history entry's own raw
            // data, not from the live object.
            get { OnAccess(); return RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingBookFolderUserPermission.Properties.IDFolderReport); } 
        }
        
        /// <summary>
        /// Gets the value of the property that describes 
        /// </summary>
        public ObjectId IDAuthorizationObject 
        { 
            get { OnAccess(); return RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingBookFolderUserPermission.Properties.IDAuthorizationObject); } 
        }
        
        /// <summary>
        /// Gets the value of the property that describes 
        /// </summary>
        public ObjectId IDPermission 
        { 
            get { OnAccess(); return RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingBookFolderUserPermission.Properties.IDPermission); } 
        }
    }
}
