using ZalneZa.Common;
using ZalneZa.Common.Resources;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Repository.Resources;

namespace ZalneZa.Repository.Metadata.Objects
{
    #region CLASS: ProjectStorageAliasSettingHistory

    /// <summary>
    /// ProjectStorageAliasSettingHistory object
    /// This business object consists a part of the Repository Core API and it is generated automatically
    ///  based on object meta-descriptors.
    /// </summary>
    public class ProjectStorageAliasSettingHistory : HistoryBase
    {
        
        #region CONSTRUCTORS

        /// <summary>
        /// Initializes a new instance of the ProjectStorageAliasSettingHistory class
        /// </summary> 
        internal ProjectStorageAliasSettingHistory(DataObjectBase parent) : base(parent)
        {
        }
       
        #endregion //CONSTRUCTORS

        #region PROPERTIES
        #endregion //PROPERTIES
           #region MEMBERS MAPPING
        /// <summary>
        /// Mapping to property IDProjectStorageAlias
        /// Reference to project storage alias
        /// </summary> 
        public ZalneZa.Common.ObjectId IDProjectStorageAlias 
        {
            // Every getter calls OnAccess before reading RawData, so the object can record or
            // prepare the access first. Values are read with the ProjectStorageAliasSetting
            // descriptor, which means a history row shares its property layout with the live
            // setting.
            get { this.OnAccess(); return RawData.GetValue<ZalneZa.Common.ObjectId>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ProjectStorageAliasSetting.Properties.IDProjectStorageAlias); }
        }

        /// <summary>
        /// Mapping to property IDRoleOrAuthorization
        /// Reference to role or user
        /// </summary> 
        public ZalneZa.Common.ObjectId IDRoleOrAuthorization 
        {
            // Reads the role or user reference from the same descriptor slot that the live setting
            // uses.
            get { this.OnAccess(); return RawData.GetValue<ZalneZa.Common.ObjectId>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ProjectStorageAliasSetting.Properties.IDRoleOrAuthorization); }
        }

        /// <summary>
        /// Mapping to property IDDatabaseAuthenticationType
        /// Reference to database authentication type
        /// </summary> 
        public ZalneZa.Common.ObjectId IDDatabaseAuthenticationType 
        {
            get { this.OnAccess(); return RawData.GetValue<ZalneZa.Common.ObjectId>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ProjectStorageAliasSetting.Properties.IDDatabaseAuthenticationType); }
        }

        /// <summary>
        /// Mapping to property Enabled
        /// Enabled
        /// </summary> 
        public bool Enabled 
        {
            get { this.OnAccess(); return RawData.GetValue<bool>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ProjectStorageAliasSetting.Properties.Enabled); }
        }

        /// <summary>
        /// Mapping to property Username
        /// Username
        /// </summary> 
        public string Username 
        {
            // The value comes back exactly as stored in the history row. Whether it was kept
            // depends on the StoreUsername flag recorded next to it.
            get { this.OnAccess(); return RawData.GetValue<string>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ProjectStorageAliasSetting.Properties.Username); }
        }

        /// <summary>
        /// Mapping to property StoreUsername
        /// Store username
        /// </summary> 
        public bool StoreUsername 
        {
            get { this.OnAccess(); return RawData.GetValue<bool>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ProjectStorageAliasSetting.Properties.StoreUsername); }
        }

        /// <summary>
        /// Mapping to property Password
        /// Password
        /// </summary> 
        public string Password 
        {
            // Returned exactly as stored in the history row. StorePassword in the same row records
            // whether a password was kept.
            get { this.OnAccess(); return RawData.GetValue<string>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ProjectStorageAliasSetting.Properties.Password); }
        }

        /// <summary>
        /// Mapping to property StorePassword
        /// Store password
        /// </summary> 
        public bool StorePassword 
        {
            get { this.OnAccess(); return RawData.GetValue<bool>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ProjectStorageAliasSetting.Properties.StorePassword); }
        }

        /// <summary>
        /// Mapping to property IDProjectContent
        /// Reference to the content
        /// </summary> 
        public ZalneZa.Common.ObjectId IDProjectContent 
        {
            get { this.OnAccess(); return RawData.GetValue<ZalneZa.Common.ObjectId>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ProjectStorageAliasSetting.Properties.IDProjectContent); }
        }

        /// <summary>
        /// Mapping to property ProjectContentState
        /// State of the  project content
        /// </summary> 
        public int ProjectContentState 
        {
            // This is the raw integer state, not an enum. Callers have to map it themselves.
            get { this.OnAccess(); return RawData.GetValue<int>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ProjectStorageAliasSetting.Properties.ProjectContentState); }
        }

        /// <summary>
        /// Mapping to property IsProjectContentProtected
        /// Is project content protected
        /// </summary> 
        public bool IsProjectContentProtected 
        {
            get { this.OnAccess(); return RawData.GetValue<bool>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ProjectStorageAliasSetting.Properties.IsProjectContentProtected); }
        }

        /// <summary>
        /// Mapping to property Definition
        /// Xml part of the content
        /// </summary> 
        public string Definition 
        {
            // The XML part of the content is returned as a plain string without parsing.
            get { this.OnAccess(); return RawData.GetValue<string>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ProjectStorageAliasSetting.Properties.Definition); }
        }
        #endregion //MEMBERS MAPPING
  }
  #endregion //ProjectStorageAliasSettingHistory
}
