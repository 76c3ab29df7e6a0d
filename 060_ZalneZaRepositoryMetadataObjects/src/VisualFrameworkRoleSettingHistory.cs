using System;

using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// VisualFrameworkRoleSettingHistory class. This type supports the Dorveren BI infrastructure and is not intended to be used directly from your code.
	/// </summary>
	public class VisualFrameworkRoleSettingHistories : HistoryCollectionBase<VisualFrameworkRoleSettingHistory>
	{
		/// <summary>
		/// Internal method.
		/// <para>This type supports the Dorveren BI framework and is not intended to be used directly from your code.</para>
		/// </summary>
		protected override VisualFrameworkRoleSettingHistory CreateHistory()
		{
			// Each history entry is tied to the object that owns this collection.
			return this.Repository.Factory.CreateVisualFrameworkRoleSettingHistory(this.Repository, this.Parent);
		}
	}
	
	/// <summary>
	/// VisualFrameworkRoleSettingHistory class. This type supports the Dorveren BI infrastructure and is not intended to be used directly from your code.
	/// </summary>
	public class VisualFrameworkRoleSettingHistory : HistoryBase
	{
		/// <summary>
		/// A read-only snapshot of one VisualFrameworkRoleSetting state, read from raw data through
		/// the same descriptor as the live object.
		/// </summary>
		internal VisualFrameworkRoleSettingHistory(DataObjectBase parent) : base(parent)
		{
		}

		#region IDRole

		/// <summary>
        /// Gets the Uid value referenced by the IDRole property.
		/// <para>Checks Completeness.</para>
		/// </summary>
		public ObjectId IDRole
		{
			get {
				
				// OnAccess runs before every read so the completeness check takes place before any
				// raw value is returned.
				this.OnAccess();
				return this.RawData.GetValue<ObjectId>(ObjectDescriptors.VisualFrameworkRoleSetting.Properties.IDRole);
			}
		}
		#endregion

		#region IDSetting

		/// <summary>
        /// Gets the Uid value referenced by the IDSetting property.
		/// <para>Checks Completeness.</para>
		/// </summary>
		public ObjectId IDSetting
		{
			get {
				
				this.OnAccess();
				return this.RawData.GetValue<ObjectId>(ObjectDescriptors.VisualFrameworkRoleSetting.Properties.IDSetting);
			}
		}
		#endregion

		#region Value

		/// <summary>
        /// Gets the String value referenced by the Value property.
		/// <para>Checks Completeness.</para>
		/// </summary>
		public string Value
		{
			get {
				
				this.OnAccess();
				return this.RawData.GetValue<string>(ObjectDescriptors.VisualFrameworkRoleSetting.Properties.Value);
			}
		}
		#endregion

		#region IDProjectContent

		/// <summary>
        /// Gets the Uid value referenced by the IDProjectContent property.
		/// <para>Checks Completeness.</para>
		/// </summary>
		public ObjectId IDProjectContent
		{
			get {
				
				this.OnAccess();
				return this.RawData.GetValue<ObjectId>(ObjectDescriptors.VisualFrameworkRoleSetting.Properties.IDProjectContent);
			}
		}
		#endregion

		#region ProjectContentState

		/// <summary>
        /// Gets the Integer value referenced by the ProjectContentState property.
		/// <para>Checks Completeness.</para>
		/// </summary>
		public int ProjectContentState
		{
			get {
				
				this.OnAccess();
				// Returned as the raw int, not as the ProjectContentState enum that the live
				// object uses.
				return this.RawData.GetValue<int>(ObjectDescriptors.VisualFrameworkRoleSetting.Properties.ProjectContentState);
			}
		}
		#endregion

		#region IsProjectContentProtected

		/// <summary>
        /// Gets the Boolean value referenced by the IsProjectContentProtected property.
		/// <para>Checks Completeness.</para>
		/// </summary>
		public bool IsProjectContentProtected
		{
			get {
				
				this.OnAccess();
				return this.RawData.GetValue<bool>(ObjectDescriptors.VisualFrameworkRoleSetting.Properties.IsProjectContentProtected);
			}
		}
		#endregion
	}
}
