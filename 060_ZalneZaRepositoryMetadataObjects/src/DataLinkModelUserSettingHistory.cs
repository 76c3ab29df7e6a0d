/*
 * Read-only snapshot of one historical DataLinkModelUserSetting record. Each property calls
 * OnAccess and then reads its value from RawData through the same property descriptors that the
 * live object uses. Unlike the live class, it exposes only raw ids and never resolves linked
 * objects, and it returns ProjectContentState as a plain int instead of the enum.
 */
using ZalneZa.Common;

namespace ZalneZa.Repository.Metadata.Objects
{
    public class DataLinkModelUserSettingHistory : HistoryBase
    {
        internal DataLinkModelUserSettingHistory(DataObjectBase parent) : base(parent)
        { }

                
        public ObjectId IDProjectOrModel
        {
            get
            {
                // OnAccess runs before every RawData read in these getters, including reads of the
                // id, value, state and flag properties.
                OnAccess();
                return RawData.GetValue<ObjectId>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.DataLinkModelUserSetting.Properties.IDProjectOrModel);
            }
        }

                
        public ObjectId IDAuthorizationObject
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.DataLinkModelUserSetting.Properties.IDAuthorizationObject);
            }
        }

                
        public ObjectId IDSetting
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.DataLinkModelUserSetting.Properties.IDSetting);
            }
        }

                
        public string Value
        {
            get
            {
                OnAccess();
                return RawData.GetValue<string>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.DataLinkModelUserSetting.Properties.Value);
            }
        }

                
        public ObjectId IDProjectContent
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.DataLinkModelUserSetting.Properties.IDProjectContent);
            }
        }


        public int ProjectContentState
        {
            get
            {
                OnAccess();
                return RawData.GetValue<int>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.DataLinkModelUserSetting.Properties.ProjectContentState);
            }
        }


        public bool IsProjectContentProtected
        {
            get
            {
                OnAccess();
                return RawData.GetValue<bool>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.DataLinkModelUserSetting.Properties.IsProjectContentProtected);
            }
        }

        }
}
