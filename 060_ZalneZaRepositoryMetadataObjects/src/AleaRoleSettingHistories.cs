using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;

#pragma warning disable 649

namespace ZalneZa.Repository.Metadata.Objects
{
	#region Class AleaRoleSettingHistories
    /// <summary>
    /// Represents role-based settings of the specified alea, such as font, text size and navigation depth.
    /// </summary>
    public  class AleaRoleSettingHistories : HistoryCollectionBase<AleaRoleSettingHistory>
    {

        #region Overriden methods

        /// <summary>
        /// Each history entry is created for this collection's parent setting.
        /// </summary>
        protected override AleaRoleSettingHistory CreateHistory()
        {
            return this.Repository.Factory.CreateAleaRoleSettingHistory(this.Repository, this.Parent);
        }
        #endregion Overriden methods

	}
    #endregion Class AleaRoleSettingHistories
    
}
