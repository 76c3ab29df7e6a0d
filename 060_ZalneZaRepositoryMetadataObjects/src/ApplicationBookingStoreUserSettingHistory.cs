using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
/// Represents HFApplicationBookingStoreUserSetting object history in the repository.
/// </summary>
/// <remarks>
/// <see cref="T:ZalneZa.Repository.Metadata.ApplicationBookingStoreUserSettingHistory" /> represents HFApplicationBookingStoreUserSetting object history in the repository.
/// </remarks>
	public class ApplicationBookingStoreUserSettingHistory : HistoryBase
	{
		/// <summary>
		/// History entries are read-only snapshots of one setting's values; all getters call
		/// OnAccess before reading raw data.
		/// </summary>
		internal ApplicationBookingStoreUserSettingHistory(DataObjectBase parent) : base(parent)
		{
		}
	
		/// <summary>
		/// Gets Id of project or model to which content belongs to.
		/// </summary>
		/// <value>
		/// Id of project or model to which content belongs to.
		/// </value>
		public ObjectId IDProjectOrModel
		{
			get
			{
				// OnAccess must run before RawData is read so the snapshot is loaded first; the
				// same order holds in every getter below.
				OnAccess();
				return RawData.GetValue<ObjectId>(ObjectDescriptors.ApplicationBookingStoreUserSetting.Properties.IDProjectOrModel);
			}
		}
		/// <summary>
		/// Gets Id of Authorization object.
		/// </summary>
		/// <value>
		/// Id of Authorization object.
		/// </value>
		public ObjectId IDAuthorizationObject
		{
			get
			{
				OnAccess();
				return RawData.GetValue<ObjectId>(ObjectDescriptors.ApplicationBookingStoreUserSetting.Properties.IDAuthorizationObject);
			}
		}
		/// <summary>
		/// Gets Id of setting.
		/// </summary>
		/// <value>
		/// Id of setting.
		/// </value>
		public ObjectId IDSetting
		{
			get
			{
				OnAccess();
				return RawData.GetValue<ObjectId>(ObjectDescriptors.ApplicationBookingStoreUserSetting.Properties.IDSetting);
			}
		}
		/// <summary>
		/// Gets Setting value in string representation.
		/// </summary>
		/// <value>
		/// Setting value in string representation.
		/// </value>
		public string Value
		{
			get
			{
				OnAccess();
				return RawData.GetValue<string>(ObjectDescriptors.ApplicationBookingStoreUserSetting.Properties.Value);
			}
		}
		/// <summary>
		/// Gets Id of cube or dimension to which the setting belongs to.
		/// </summary>
		/// <value>
		/// Id of cube or dimension to which the setting belongs to.
		/// </value>
		public ObjectId IDProjectContent
		{
			get
			{
				OnAccess();
				return RawData.GetValue<ObjectId>(ObjectDescriptors.ApplicationBookingStoreUserSetting.Properties.IDProjectContent);
			}
		}
		/// <summary>
		/// Gets State used to determine whether the object is system, standard or custom.
		/// </summary>
		/// <value>
		/// State used to determine whether the object is system, standard or custom.
		/// </value>
		public int ProjectContentState
		{
			get
			{
				OnAccess();
				// Returned as the raw int, not as the ProjectContentState enum used on the live
				// object.
				return RawData.GetValue<int>(ObjectDescriptors.ApplicationBookingStoreUserSetting.Properties.ProjectContentState);
			}
		}
		/// <summary>
		/// Gets Determins whether an object cube state can be changed.
		/// </summary>
		/// <value>
		/// A flag if an object cube state can not be changed.
		/// </value>
		public bool IsProjectContentProtected
		{
			get
			{
				OnAccess();
				return RawData.GetValue<bool>(ObjectDescriptors.ApplicationBookingStoreUserSetting.Properties.IsProjectContentProtected);
			}
		}
    }
}
