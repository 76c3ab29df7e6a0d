namespace ZalneZa.Repository.Metadata.Objects
{
	using ZalneZa.Common;
	using ZalneZa.Repository.Common.Metadata;
	using ZalneZa.Repository.Metadata.Objects;

	/// <summary>
	/// History object class containing Repository related ProjectDataSource properties and methods.
	/// </summary>
	public class ProjectDataSourceHistory : HistoryBase 
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="ProjectDataSourceHistory"/> class.
		/// </summary>
		/// <param name="parent">Parent object.</param>
		internal ProjectDataSourceHistory(DataObjectBase parent)
			: base(parent)
		{
		}

		#endregion Constructors

		/// <summary>
		/// Gets the value for the DatabaseProviderID.
		/// </summary>
		public ObjectId IDDatabaseProvider 
		{
			// Every getter calls OnAccess before reading, so the base class can act before RawData
			// is read.
			get
			{
				this.OnAccess(); 
				// All values are read by ProjectDataSource property descriptors, so this snapshot
				// shares the live data-source layout.
				return this.RawData.GetValue<ObjectId>(ObjectDescriptors.ProjectDataSource.Properties.IDDatabaseProvider); 
			}
		}
			
		/// <summary>
		/// Gets the value for the Name.
		/// </summary>
		public string Name 
		{
			get
			{
				this.OnAccess(); 
				return this.RawData.GetValue<string>(ObjectDescriptors.ProjectDataSource.Properties.Name); 
			}
		}
			
		/// <summary>
		/// Gets the value for the Description.
		/// </summary>
		public string Description 
		{
			get
			{
				this.OnAccess(); 
				return this.RawData.GetValue<string>(ObjectDescriptors.ProjectDataSource.Properties.Description); 
			}
		}
			
		/// <summary>
		/// Gets the value for the ConnectionString.
		/// </summary>
		public string ConnectionString 
		{
			get
			{
				this.OnAccess(); 
				return this.RawData.GetValue<string>(ObjectDescriptors.ProjectDataSource.Properties.ConnectionString); 
			}
		}
			
		/// <summary>
		/// Gets the value for the ConnectionTimeout.
		/// </summary>
		public int? ConnectionTimeout 
		{
			get
			{
				this.OnAccess(); 
				// This value is nullable, so an absent value comes back as null rather than zero.
				return this.RawData.GetValue<int?>(ObjectDescriptors.ProjectDataSource.Properties.ConnectionTimeout); 
			}
		}
			
		/// <summary>
		/// Gets the value for the DatabasePath.
		/// </summary>
		public string DatabasePath 
		{
			get
			{
				this.OnAccess(); 
				return this.RawData.GetValue<string>(ObjectDescriptors.ProjectDataSource.Properties.DatabasePath); 
			}
		}
			
		/// <summary>
		/// Gets the value for the ClusteringSlag.
		/// </summary>
		public int ClusteringSlag 
		{
			get
			{
				this.OnAccess(); 
				// This value is a non-nullable int, unlike the nullable integer values above and
				// below it.
				return this.RawData.GetValue<int>(ObjectDescriptors.ProjectDataSource.Properties.ClusteringSlag); 
			}
		}
			
		/// <summary>
		/// Gets the value for the SchemaTSRequest.
		/// </summary>
		public int? SchemaTSRequest 
		{
			get
			{
				this.OnAccess(); 
				// A null result means no value is stored for this setting.
				return this.RawData.GetValue<int?>(ObjectDescriptors.ProjectDataSource.Properties.SchemaTSRequest); 
			}
		}
			
		/// <summary>
		/// Gets the value for the UseLanguageOfUser.
		/// </summary>
		public bool UseLanguageOfUser 
		{
			get
			{
				this.OnAccess(); 
				return this.RawData.GetValue<bool>(ObjectDescriptors.ProjectDataSource.Properties.UseLanguageOfUser); 
			}
		}
			
		/// <summary>
		/// Gets the value for the WebLocalTrans.
		/// </summary>
		public int WebLocalTrans 
		{
			get
			{
				this.OnAccess(); 
				return this.RawData.GetValue<int>(ObjectDescriptors.ProjectDataSource.Properties.WebLocalTrans); 
			}
		}
			
		/// <summary>
		/// Gets the value for the WinLocalTrans.
		/// </summary>
		public int WinLocalTrans 
		{
			get
			{
				this.OnAccess(); 
				return this.RawData.GetValue<int>(ObjectDescriptors.ProjectDataSource.Properties.WinLocalTrans); 
			}
		}
			
		/// <summary>
		/// Gets the value for the PlatoPlaceHolder.
		/// </summary>
		public int? PlatoPlaceHolder 
		{
			get
			{
				this.OnAccess(); 
				// This value is nullable; callers must handle null.
				return this.RawData.GetValue<int?>(ObjectDescriptors.ProjectDataSource.Properties.PlatoPlaceHolder); 
			}
		}
			
		/// <summary>
		/// Gets the value for the PlatoUIDGeneration.
		/// </summary>
		public int? PlatoUIDGeneration 
		{
			get
			{
				this.OnAccess(); 
				return this.RawData.GetValue<int?>(ObjectDescriptors.ProjectDataSource.Properties.PlatoUIDGeneration); 
			}
		}
			
		/// <summary>
		/// Gets the value for the ProjectID.
		/// </summary>
		public ObjectId IDProject 
		{
			get
			{
				this.OnAccess(); 
				// This holds the id of the project that owned the data source when the snapshot
				// was taken.
				return this.RawData.GetValue<ObjectId>(ObjectDescriptors.ProjectDataSource.Properties.IDProject); 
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
				return this.RawData.GetValue<ObjectId>(ObjectDescriptors.ProjectDataSource.Properties.IDXMLDefinition); 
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
				return this.RawData.GetValue<ObjectId>(ObjectDescriptors.ProjectDataSource.Properties.IDDatabaseAuthenticationType); 
			}
		}
			
		/// <summary>
		/// Gets the value for the DatabaseProviderTypeID.
		/// </summary>
		public ObjectId IDDatabaseProviderType 
		{
			get
			{
				this.OnAccess(); 
				return this.RawData.GetValue<ObjectId>(ObjectDescriptors.ProjectDataSource.Properties.IDDatabaseProviderType); 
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
				return this.RawData.GetValue<ObjectId>(ObjectDescriptors.ProjectDataSource.Properties.IDProjectContent); 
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
				return this.RawData.GetValue<int>(ObjectDescriptors.ProjectDataSource.Properties.ProjectContentState); 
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
				return this.RawData.GetValue<bool>(ObjectDescriptors.ProjectDataSource.Properties.IsProjectContentProtected); 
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
				// Only getters are exposed; a history snapshot is read-only.
				return this.RawData.GetValue<string>(ObjectDescriptors.ProjectDataSource.Properties.XML); 
			}
		}
	} 
} 
