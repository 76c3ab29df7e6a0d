using System;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Represents a history of a ProjectRoleSetting object.
	/// </summary>
	public class ProjectRoleSettingHistory : HistoryBase
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="parent">Parent instance.</param>
		internal ProjectRoleSettingHistory( DataObjectBase parent )
			: base( parent )
		{
		}

		/// <summary>
		/// Gets the ProjectRole ID that is referenced by this ProjectRoleSetting object.
		/// </summary>
		public ObjectId IDRole
		{
			get
			{
				// Every property calls OnAccess before reading raw data, so access-time handling
				// runs on each read.
				this.OnAccess();

				return this.RawData.GetValue<ObjectId>( ObjectDescriptors.ProjectRoleSetting.Properties.IDRole );
			}
		}		

		/// <summary>
		/// Gets the Setting ID.
		/// </summary>
		public ObjectId IDSetting
		{
			get
			{
				this.OnAccess();

				return this.RawData.GetValue<ObjectId>( ObjectDescriptors.ProjectRoleSetting.Properties.IDSetting );
			}
		}

		/// <summary>
		/// Gets the setting value.
		/// </summary>
		public String Value
		{
			get
			{
				this.OnAccess();

				return this.RawData.GetValue<String>( ObjectDescriptors.ProjectRoleSetting.Properties.Value );
			}
		}

		/// <summary>
		/// Gets the project content object ID.
		/// </summary>
		public ObjectId IDProjectContent
		{
			get
			{
				this.OnAccess();

				return this.RawData.GetValue<ObjectId>( ObjectDescriptors.ProjectRoleSetting.Properties.IDProjectContent );
			}
		}

		/// <summary>
		/// Gets the project content state.
		/// </summary>
		public Int32 ProjectContentState
		{
			get
			{
				this.OnAccess();

				// The state is returned as its stored integer, not as the ProjectContentState enum
				// used by the setting.
				return this.RawData.GetValue<Int32>( ObjectDescriptors.ProjectRoleSetting.Properties.ProjectContentState );
			}
		}

		/// <summary>
		/// Gets a value indicating whether the project content state is protected or not.
		/// </summary>
		public Boolean IsProjectContentProtected
		{
			get
			{
				this.OnAccess();

				return this.RawData.GetValue<Boolean>( ObjectDescriptors.ProjectRoleSetting.Properties.IsProjectContentProtected );
			}
		}
	}
}
