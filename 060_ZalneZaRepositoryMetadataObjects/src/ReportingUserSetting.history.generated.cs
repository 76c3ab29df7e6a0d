/*
 * Exposes stored history entries of a ReportingUserSetting as read-only values. The collection
 * creates each entry through the repository factory, binding it to the collection's parent. Every
 * getter calls OnAccess before reading, then takes the value from raw data using the
 * ReportingUserSetting descriptor's property keys. The live object uses the same keys, so each
 * history getter mirrors the live property of the same name, with ids in place of resolved
 * objects.
 */
using ZalneZa.Common;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Generated;
using ZalneZa.Repository.Resources;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Common.Exceptions;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// A collection of ReportingUserSetting history objects.
    /// </summary>
    public class ReportingUserSettingHistories : HistoryCollectionBase<ReportingUserSettingHistory>
    {
        /// <summary>
        /// Called by the base collection to make each entry, which is always tied to this
        /// collection's Parent.
        /// </summary>
        protected override ReportingUserSettingHistory CreateHistory()
        {            
            return this.Repository.Factory.CreateReportingUserSettingHistory(this.Repository, Parent);            
        }
    }

    /// <summary>
    /// Setting value stored for a reporting project or model.
    /// </summary>
    public class ReportingUserSettingHistory : HistoryBase
    {
    
        /// <summary>
        /// Internal, so entries are created only from inside the assembly, such as through the
        /// factory.
        /// </summary>
        internal ReportingUserSettingHistory(DataObjectBase parent) : base(parent) {}
        
        /// <summary>
        /// Returns the stored id only; unlike the live object, no Reporting lookup is made.
        /// </summary>
        public ObjectId IDProjectOrModel 
        {
            get 
            {   
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingUserSetting.Properties.IDProjectOrModel);
            }
        }
                   
        public ObjectId IDAuthorizationObject 
        {
            get 
            {   
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingUserSetting.Properties.IDAuthorizationObject);
            }
        }
                   
        public ObjectId IDSetting 
        {
            get 
            {   
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingUserSetting.Properties.IDSetting);
            }
        }
                   
        public string Value 
        {
            get 
            {   
                OnAccess();
                return RawData.GetValue<string>(ObjectDescriptors.ReportingUserSetting.Properties.Value);
            }
        }
                   
        public ObjectId IDProjectContent 
        {
            get 
            {   
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingUserSetting.Properties.IDProjectContent);
            }
        }
                   
        /// <summary>
        /// Returned as the raw int rather than cast to the ProjectContentState enum, as the live
        /// property does.
        /// </summary>
        public int ProjectContentState 
        {
            get 
            {   
                OnAccess();
                return RawData.GetValue<int>(ObjectDescriptors.ReportingUserSetting.Properties.ProjectContentState);
            }
        }
                   
        public bool IsProjectContentProtected 
        {
            get 
            {   
                OnAccess();
                return RawData.GetValue<bool>(ObjectDescriptors.ReportingUserSetting.Properties.IsProjectContentProtected);
            }
        }
    }
}
