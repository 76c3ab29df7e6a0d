namespace ZalneZa.Repository.Metadata.Objects
{
    using ZalneZa.Common;
    using ZalneZa.Repository.Common.Metadata;

    /// <summary>
    /// Read-only snapshot of one past state of a data link model.
    /// </summary>
    public class DataLinkModelHistory : HistoryBase
    {
        internal DataLinkModelHistory(DataObjectBase parent)
            : base(parent)
        {
        }

        #region SimpleProperties

        /// <summary>
        /// Gets a Id value representing IDProject.
        /// </summary>
        public ObjectId IDProject { get { OnAccess(); return RawData.GetValue<ObjectId>(ObjectDescriptors.DataLinkModel.Properties.IDProject); } }

        /// <summary>
        /// Gets a string value representing Name.
        /// </summary>
        public string Name { get { OnAccess(); return RawData.GetValue<string>(ObjectDescriptors.DataLinkModel.Properties.Name); } }

        /// <summary>
        /// Gets a string value representing Description.
        /// </summary>
        public string Description { get { OnAccess(); return RawData.GetValue<string>(ObjectDescriptors.DataLinkModel.Properties.Description); } }

        /// <summary>
        /// Gets a Id value representing IDProjectContent.
        /// </summary>
        public ObjectId IDProjectContent { get { OnAccess(); return RawData.GetValue<ObjectId>(ObjectDescriptors.DataLinkModel.Properties.IDProjectContent); } }

        /// <summary>
        /// Gets a Int32 value representing ProjectContentState.
        /// </summary>
        public int ProjectContentState { get { OnAccess(); return RawData.GetValue<int>(ObjectDescriptors.DataLinkModel.Properties.ProjectContentState); } }

        /// <summary>
        /// Gets a Boolean value representing IsProjectContentProtected.
        /// </summary>
        public bool IsProjectContentProtected { get { OnAccess(); return RawData.GetValue<bool>(ObjectDescriptors.DataLinkModel.Properties.IsProjectContentProtected); } }

        #endregion

    }
}
