using ZalneZa.Common;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;

#pragma warning disable 649

namespace ZalneZa.Repository.Metadata.Objects
{
	#region Class AleaRoleSettingHistory
    /// <summary>
    /// Represents role-based settings of the specified alea, such as font, text size and navigation depth.
    /// </summary>
    public  class AleaRoleSettingHistory : HistoryBase
    {
        #region Constructors

        /// <summary>
        /// A read-only snapshot of an AleaRoleSetting. Values come from the raw data, using the
        /// AleaRoleSetting property descriptors.
        /// </summary>
        internal AleaRoleSettingHistory(DataObjectBase parent)
            : base(parent)
        {
        }
        #endregion Constructors

        #region Properties
		/// <summary>
		/// GUID of the appropriate role.
		/// </summary> 
		public ObjectId IDRole
		{
			get 
			{
				// OnAccess is called before every raw read in this class, so keep that order in
				// any new getter.
				OnAccess();
                return this.RawData.GetValue<ObjectId>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.AleaRoleSetting.Properties.IDRole); 
			}
		}

		/// <summary>
		/// GUID of the appropriate setting.
		/// </summary> 
		public ObjectId IDSetting
		{
			get 
			{
				OnAccess();
                return this.RawData.GetValue<ObjectId>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.AleaRoleSetting.Properties.IDSetting); 
			}
		}

		/// <summary>
		/// Role-based setting value.
		/// </summary> 
		public string Value
		{
			get 
			{
				OnAccess();
                return this.RawData.GetValue<string>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.AleaRoleSetting.Properties.Value); 
			}
		}

		/// <summary>
		/// GUID of the associated item with setting.
		/// </summary> 
		public ObjectId IDProjectContent
		{
			get 
			{
				OnAccess();
                return this.RawData.GetValue<ObjectId>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.AleaRoleSetting.Properties.IDProjectContent); 
			}
		}

		/// <summary>
		/// Project content state.
		/// </summary> 
		public int ProjectContentState
		{
			get 
			{
				OnAccess();
                // The state is returned as a raw int, not as the ProjectContentState enum used by
                // AleaRoleSetting.
                return this.RawData.GetValue<int>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.AleaRoleSetting.Properties.ProjectContentState);
			}
		}

		/// <summary>
		/// Sets whether the associated item with setting can be changed by project administrator after project content update or not.
		/// </summary> 
		public bool IsProjectContentProtected
		{
			get 
			{
				OnAccess();
                return this.RawData.GetValue<bool>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.AleaRoleSetting.Properties.IsProjectContentProtected); 
			}
		}
	#endregion Properties

	}
    #endregion Class AleaRoleSettingHistory
    
}
