/*
 * Exposes one stored revision of a project variable as read-only values. ProjectVariableHistories
 * gets each instance from the repository factory with the variable as parent. Each getter runs
 * OnAccess first and then reads the matching ProjectVariable column from RawData, so revision data
 * is indexed exactly like the live object's data. Nothing here resolves IDs into objects or writes
 * values back.
 */
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;

namespace ZalneZa.Repository.Metadata.Objects
{
    #region class ProjectVariableHistory
    /// <summary>
    /// Represents the history of ProjectVariable object of AWRepository.
    /// </summary>
    public class ProjectVariableHistory : HistoryBase
    {
        /// <summary>
        /// Internal constructor; outside this assembly, instances come only from the factory call
        /// in ProjectVariableHistories.CreateHistory.
        /// </summary>
        internal ProjectVariableHistory(DataObjectBase parent) : base(parent) { }

        public string Name
        {
            get
            {
                OnAccess();
                return RawData.GetValue<string>(ObjectDescriptors.ProjectVariable.Properties.Name);
            }
        }

        public string Description
        {
            get
            {
                OnAccess();
                return RawData.GetValue<string>(ObjectDescriptors.ProjectVariable.Properties.Description);
            }
        }

        public ObjectId IDProject
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ProjectVariable.Properties.IDProject);
            }
        }

        public string OldName
        {
            get
            {
                OnAccess();
                return RawData.GetValue<string>(ObjectDescriptors.ProjectVariable.Properties.OldName);
            }
        }

        /// <summary>
        /// Returned as the raw stored int with no enum conversion, so its meaning depends on how
        /// ProjectVariable defines this column.
        /// </summary>
        public int Persistency
        {
            get
            {
                OnAccess();
                return RawData.GetValue<int>(ObjectDescriptors.ProjectVariable.Properties.Persistency);
            }
        }

        public ObjectId IDProjectContent
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ProjectVariable.Properties.IDProjectContent);
            }
        }

        /// <summary>
        /// Raw int from the shared ProjectContentState column; cast it to the enum if a typed value
        /// is needed.
        /// </summary>
        public int ProjectContentState
        {
            get
            {
                OnAccess();
                return RawData.GetValue<int>(ObjectDescriptors.ProjectVariable.Properties.ProjectContentState);
            }
        }

        public bool IsProjectContentProtected
        {
            get
            {
                OnAccess();
                return RawData.GetValue<bool>(ObjectDescriptors.ProjectVariable.Properties.IsProjectContentProtected);
            }
        }
    }
    #endregion
}
