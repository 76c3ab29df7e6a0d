namespace ZalneZa.Repository.Metadata.Objects
{
	using ZalneZa.Common;
	using ZalneZa.Repository.Common.Metadata;
	using ZalneZa.Repository.Metadata.Objects;

	/// <summary>
	/// History object class containing Repository related ProjectDataSourceSetting properties and methods.
	/// </summary>
	public class ProjectDataSourceSettingHistory : HistoryBase 
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="ProjectDataSourceSettingHistory"/> class.
		/// </summary>
		/// <param name="parent">Parent object.</param>
		internal ProjectDataSourceSettingHistory(DataObjectBase parent)
			: base(parent)
		{
		}

		#endregion Constructors

		/// <summary>
		/// Gets the value for the ProjectDataSourceID.
		/// </summary>
		public ObjectId IDProjectDataSource 
		{
			get
			{
				// Each getter calls OnAccess first, then reads RawData by ProjectDataSourceSetting
				// descriptors.
				this.OnAccess(); 
				// This holds the id of the data source the setting belonged to when the snapshot
				// was taken.
				return this.RawData.GetValue<ObjectId>(ObjectDescriptors.ProjectDataSourceSetting.Properties.IDProjectDataSource); 
			}
		}
			
		/// <summary>
		/// Gets the value for the RoleOrAuthorizationID.
		/// </summary>
		public ObjectId IDRoleOrAuthorization 
		{
			get
			{
				this.OnAccess(); 
				// The role-or-authorization id is stored as a single value.
				return this.RawData.GetValue<ObjectId>(ObjectDescriptors.ProjectDataSourceSetting.Properties.IDRoleOrAuthorization); 
			}
		}
			
		/// <summary>
		/// Gets the value for the UserName.
		/// </summary>
		public string UserName 
		{
			get
			{
				this.OnAccess(); 
				return this.RawData.GetValue<string>(ObjectDescriptors.ProjectDataSourceSetting.Properties.UserName); 
			}
		}
			
		/// <summary>
		/// Gets the value for the Password.
		/// </summary>
		public string Password 
		{
			get
			{
				this.OnAccess(); 
				// The snapshot returns the stored value exactly as held in RawData.
				return this.RawData.GetValue<string>(ObjectDescriptors.ProjectDataSourceSetting.Properties.Password); 
			}
		}
			
		/// <summary>
		/// Gets the value for the UseNTAuthent.
		/// </summary>
		public bool UseNTAuthent 
		{
			get
			{
				this.OnAccess(); 
				return this.RawData.GetValue<bool>(ObjectDescriptors.ProjectDataSourceSetting.Properties.UseNTAuthent); 
			}
		}
			
		/// <summary>
		/// Gets the value for the StorePassword.
		/// </summary>
		public bool StorePassword 
		{
			get
			{
				this.OnAccess(); 
				// StorePassword is kept as its own flag, separate from the Password value.
				return this.RawData.GetValue<bool>(ObjectDescriptors.ProjectDataSourceSetting.Properties.StorePassword); 
			}
		}
			
		/// <summary>
		/// Gets the value for the StoreUserName.
		/// </summary>
		public bool StoreUserName 
		{
			get
			{
				this.OnAccess(); 
				return this.RawData.GetValue<bool>(ObjectDescriptors.ProjectDataSourceSetting.Properties.StoreUserName); 
			}
		}
			
		/// <summary>
		/// Gets the value for the DoConnect.
		/// </summary>
		public bool DoConnect 
		{
			get
			{
				this.OnAccess(); 
				return this.RawData.GetValue<bool>(ObjectDescriptors.ProjectDataSourceSetting.Properties.DoConnect); 
			}
		}
			
		/// <summary>
		/// Gets the value for the UseSAPClient.
		/// </summary>
		public bool UseSAPClient 
		{
			get
			{
				this.OnAccess(); 
				return this.RawData.GetValue<bool>(ObjectDescriptors.ProjectDataSourceSetting.Properties.UseSAPClient); 
			}
		}
			
		/// <summary>
		/// Gets the value for the UseSAPLanguage.
		/// </summary>
		public bool UseSAPLanguage 
		{
			get
			{
				this.OnAccess(); 
				return this.RawData.GetValue<bool>(ObjectDescriptors.ProjectDataSourceSetting.Properties.UseSAPLanguage); 
			}
		}
			
		/// <summary>
		/// Gets the value for the SAPClient.
		/// </summary>
		public string SAPClient 
		{
			get
			{
				this.OnAccess(); 
				// SAPClient and SAPLanguage are strings, separate from the UseSAPClient and
				// UseSAPLanguage flags.
				return this.RawData.GetValue<string>(ObjectDescriptors.ProjectDataSourceSetting.Properties.SAPClient); 
			}
		}
			
		/// <summary>
		/// Gets the value for the SAPLanguage.
		/// </summary>
		public string SAPLanguage 
		{
			get
			{
				this.OnAccess(); 
				return this.RawData.GetValue<string>(ObjectDescriptors.ProjectDataSourceSetting.Properties.SAPLanguage); 
			}
		}
			
		/// <summary>
		/// Gets the value for the XMLDefinitionID.
		/// </summary>
		public ObjectId IDXMLDefinition 
		{
			get
			{
				this.OnAccess(); 
				return this.RawData.GetValue<ObjectId>(ObjectDescriptors.ProjectDataSourceSetting.Properties.IDXMLDefinition); 
			}
		}
			
		/// <summary>
		/// Gets the value for the SAPConnectionString.
		/// </summary>
		public string SAPConnectionString 
		{
			get
			{
				this.OnAccess(); 
				return this.RawData.GetValue<string>(ObjectDescriptors.ProjectDataSourceSetting.Properties.SAPConnectionString); 
			}
		}
			
		/// <summary>
		/// Gets the value for the DatabaseAuthenticationTypeID.
		/// </summary>
		public ObjectId IDDatabaseAuthenticationType 
		{
			get
			{
				this.OnAccess(); 
				return this.RawData.GetValue<ObjectId>(ObjectDescriptors.ProjectDataSourceSetting.Properties.IDDatabaseAuthenticationType); 
			}
		}
			
		/// <summary>
		/// Gets the value for the ProjectContentID.
		/// </summary>
		public ObjectId IDProjectContent 
		{
			get
			{
				this.OnAccess(); 
				return this.RawData.GetValue<ObjectId>(ObjectDescriptors.ProjectDataSourceSetting.Properties.IDProjectContent); 
			}
		}
			
		/// <summary>
		/// Gets the value for the ProjectContentState.
		/// </summary>
		public int ProjectContentState 
		{
			get
			{
				this.OnAccess(); 
				// This value is a non-nullable int.
				return this.RawData.GetValue<int>(ObjectDescriptors.ProjectDataSourceSetting.Properties.ProjectContentState); 
			}
		}
			
		/// <summary>
		/// Gets the value for the IsProjectContentProtected.
		/// </summary>
		public bool IsProjectContentProtected 
		{
			get
			{
				this.OnAccess(); 
				return this.RawData.GetValue<bool>(ObjectDescriptors.ProjectDataSourceSetting.Properties.IsProjectContentProtected); 
			}
		}
			
		/// <summary>
		/// Gets the value for the XML.
		/// </summary>
		public string XML 
		{
			get
			{
				this.OnAccess(); 
				// Only getters are exposed; a setting snapshot cannot be changed through this
				// class.
				return this.RawData.GetValue<string>(ObjectDescriptors.ProjectDataSourceSetting.Properties.XML); 
			}
		}
	} 
} 
