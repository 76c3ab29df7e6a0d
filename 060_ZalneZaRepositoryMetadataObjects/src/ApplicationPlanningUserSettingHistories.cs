using ZalneZa.Common;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>History Collection Class.</summary>
	public class ApplicationPlanningUserSettingHistories : HistoryCollectionBase<ApplicationPlanningUserSettingHistory>
	{
		/// <summary>Create object History Class.</summary>
        protected override ApplicationPlanningUserSettingHistory CreateHistory() { return this.Repository.Factory.CreateApplicationPlanningUserSettingHistory(this.Repository, this.Parent); }
	}
		
} 
