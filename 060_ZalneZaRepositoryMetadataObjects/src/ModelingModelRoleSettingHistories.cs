/*
 * Holds history entries for role settings. When the base collection needs a new entry,
 * CreateHistory asks the repository factory for a ModelingModelRoleSettingHistory bound to this
 * collection's Parent object.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
    using ZalneZa.Common;
    using ZalneZa.Repository.Common.Metadata;
    using ZalneZa.Repository.Contracts.DataContracts;
    using ZalneZa.Repository.Contracts.DataContracts.Notifications;

    public class ModelingModelRoleSettingHistories : HistoryCollectionBase<ModelingModelRoleSettingHistory>
    {

        protected override ModelingModelRoleSettingHistory CreateHistory()
        {
            return this.Repository.Factory.CreateModelingModelRoleSettingHistory(this.Repository, this.Parent);
        }

        public ModelingModelRoleSettingHistories()
        { }
    }
}
