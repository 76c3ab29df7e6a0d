/*
 * Describes the ProjectDataSource object for the repository metadata: its identifier and name
 * strings, the properties it registers, IDProject as its parent property, and two dependencies
 * that link its Id to properties of other descriptors. The constructor builds the property set and
 * then registers the parent. The dependency set is built only when InitializeDependencies is
 * called, and that builder reads other descriptors through ObjectDescriptors, so those entries
 * must exist by then. The protected Get overrides hand the base class the typed properties, the
 * dependencies and the shared ObjectDescriptors instance.
 */
#define CUSTOMIZED
using System.ComponentModel;

using ZalneZa.Common;

namespace ZalneZa.Repository.Common.Metadata.Generated
{
	public static partial class ObjectDescriptorClasses
	{
		/// <summary/>
		public sealed partial class ProjectDataSource : ObjectDescriptor
		{
			#region Constructor
			/// <summary>
			/// The same identifier string is passed as the first two base arguments, and the same
			/// name string as the last two.
			/// </summary>
			internal ProjectDataSource() : base("c415d608-92e5-49ce-a1a6-14fe5d8cf9f6", "c415d608-92e5-49ce-a1a6-14fe5d8cf9f6", "ProjectDataSource", "ProjectDataSource")
			{
				// Properties must be assigned before the next line reads Properties.IDProject;
				// swapping the two lines would dereference a null Properties.
				Properties = new ProjectDataSourceProperties(PropertiesOwner);
				// Makes IDProject this descriptor's parent property; the field comes from the
				// property set built just above.
				RegisterParentProperty(Properties.IDProject);
			}
			#endregion Constructor

			#region Children
			#endregion Children

			#region Properties
			/// <summary>
			/// Set only in the constructor; the private setter keeps outside code from replacing
			/// the property set.
			/// </summary>
			public ObjectDescriptorClasses.ProjectDataSource.ProjectDataSourceProperties Properties { get; private set; }
			#endregion Properties

			#region Dependencies
			/// <summary>
			/// Stays null until InitializeDependencies runs, so GetDependencies also returns null
			/// before that call.
			/// </summary>
			public ObjectDescriptorClasses.ProjectDataSource.ProjectDataSourceDependencies Dependencies { get; private set; }
			#endregion Dependencies

			#region BaseDescriptor
			/// <summary>
			/// Returns the shared ProjectDataSource entry held by ObjectDescriptors, not
			/// necessarily this object, so any other instance made with the internal constructor
			/// still reports that shared entry as its base.
			/// </summary>
			public ObjectDescriptorClasses.ProjectDataSource BaseDescriptor
			{
				get { return ObjectDescriptors.ProjectDataSource; }
			}
			#endregion BaseDescriptor

			/// <summary>
			/// Answers true with no condition; descriptors that do not override this keep whatever
			/// the base class returns.
			/// </summary>
			public override bool HasLazyLoadingProperties
			{
				get
				{
					return true;
				}
			}
			#region Methods
			/// <summary>
			/// Each call builds a new dependency set and replaces the one stored before.
			/// </summary>
			internal override void InitializeDependencies()
			{
				Dependencies = new ProjectDataSourceDependencies();
			}

			/// <summary>
			/// Gives base-class code access to the shared instance through the typed BaseDescriptor
			/// property.
			/// </summary>
			protected override ObjectDescriptor GetBaseDescriptor()
			{
				return BaseDescriptor;
			}

			/// <summary>
			/// Hands the typed property set to base-class code as a plain ObjectProperties.
			/// </summary>
			protected override ObjectProperties GetProperties()
			{
				return Properties;
			}

			protected override ObjectDependencies GetDependencies()
			{
				return Dependencies;
			}
			#endregion
			#region Properties
			/// <summary/>
			public sealed partial class ProjectDataSourceProperties : ObjectProperties
			{
				/// <summary>
				/// Each call passes the property name, two integers, a boolean, a fourth integer,
				/// true and the shared owner, and stores what RegisterProperty returns in the
				/// matching readonly field. The two integers run together from 1 to 20, one step
				/// per property, in the order the properties are registered here.
				/// </summary>
				internal ProjectDataSourceProperties(PropertyOwnerDescriptor owner) : base(owner)
				{
					IDDatabaseProvider = RegisterProperty(new PropertyDescriptor("IDDatabaseProvider", 1, 1, false, 0, true, owner));
					Name = RegisterProperty(new PropertyDescriptor("Name", 2, 2, false, 50, true, owner));
					Description = RegisterProperty(new PropertyDescriptor("Description", 3, 3, true, 200, true, owner));
					ConnectionString = RegisterProperty(new PropertyDescriptor("ConnectionString", 4, 4, true, 500, true, owner));
					ConnectionTimeout = RegisterProperty(new PropertyDescriptor("ConnectionTimeout", 5, 5, true, 0, true, owner));
					DatabasePath = RegisterProperty(new PropertyDescriptor("DatabasePath", 6, 6, true, 255, true, owner));
					ClusteringSlag = RegisterProperty(new PropertyDescriptor("ClusteringSlag", 7, 7, false, 0, true, owner));
					SchemaTSRequest = RegisterProperty(new PropertyDescriptor("SchemaTSRequest", 8, 8, true, 0, true, owner));
					UseLanguageOfUser = RegisterProperty(new PropertyDescriptor("UseLanguageOfUser", 9, 9, false, 0, true, owner));
					WebLocalTrans = RegisterProperty(new PropertyDescriptor("WebLocalTrans", 10, 10, false, 0, true, owner));
					WinLocalTrans = RegisterProperty(new PropertyDescriptor("WinLocalTrans", 11, 11, false, 0, true, owner));
					PlatoPlaceHolder = RegisterProperty(new PropertyDescriptor("PlatoPlaceHolder", 12, 12, true, 0, true, owner));
					PlatoUIDGeneration = RegisterProperty(new PropertyDescriptor("PlatoUIDGeneration", 13, 13, true, 0, true, owner));
					IDProject = RegisterProperty(new PropertyDescriptor("IDProject", 14, 14, false, 0, true, owner));
					IDXMLDefinition = RegisterProperty(new PropertyDescriptor("IDXMLDefinition", 15, 15, true, 0, true, owner));
					IDDatabaseAuthenticationType = RegisterProperty(new PropertyDescriptor("IDDatabaseAuthenticationType", 16, 16, true, 0, true, owner));
					IDDatabaseProviderType = RegisterProperty(new PropertyDescriptor("IDDatabaseProviderType", 17, 17, true, 0, true, owner));
					IDProjectContent = RegisterProperty(new PropertyDescriptor("IDProjectContent", 18, 18, true, 0, true, owner));
					ProjectContentState = RegisterProperty(new PropertyDescriptor("ProjectContentState", 19, 19, false, 0, true, owner));
					IsProjectContentProtected = RegisterProperty(new PropertyDescriptor("IsProjectContentProtected", 20, 20, false, 0, true, owner));
					// XML breaks that pattern: its first integer is 29 while its second is 21, and
					// its fourth argument, 1073741823, is the largest in this set.
					XML = RegisterProperty(new PropertyDescriptor("XML", 29, 21, true, 1073741823, true, owner));
				}

				/// <summary>
				/// Readonly and assigned only in the constructor, so each field keeps what
				/// RegisterProperty returned for as long as the properties object lives.
				/// </summary>
				public readonly PropertyDescriptor IDDatabaseProvider;
				public readonly PropertyDescriptor Name;
				public readonly PropertyDescriptor Description;
				public readonly PropertyDescriptor ConnectionString;
				public readonly PropertyDescriptor ConnectionTimeout;
				public readonly PropertyDescriptor DatabasePath;
				public readonly PropertyDescriptor ClusteringSlag;
				public readonly PropertyDescriptor SchemaTSRequest;
				public readonly PropertyDescriptor UseLanguageOfUser;
				public readonly PropertyDescriptor WebLocalTrans;
				public readonly PropertyDescriptor WinLocalTrans;
				public readonly PropertyDescriptor PlatoPlaceHolder;
				public readonly PropertyDescriptor PlatoUIDGeneration;
				/// <summary>
				/// IDProject is the field the outer constructor passes to RegisterParentProperty.
				/// </summary>
				public readonly PropertyDescriptor IDProject;
				public readonly PropertyDescriptor IDXMLDefinition;
				public readonly PropertyDescriptor IDDatabaseAuthenticationType;
				public readonly PropertyDescriptor IDDatabaseProviderType;
				public readonly PropertyDescriptor IDProjectContent;
				public readonly PropertyDescriptor ProjectContentState;
				public readonly PropertyDescriptor IsProjectContentProtected;
				public readonly PropertyDescriptor XML;
			}
			#endregion Properties
			#region Dependencies
			/// <summary/>
			public sealed partial class ProjectDataSourceDependencies : ObjectDependencies
			{
				/// <summary>
				/// Reads ObjectDescriptors.ProjectDataSource, ProjectDataSourceSetting and
				/// ProjectAlias together with their Properties, so all three entries and their
				/// property sets must already exist when this runs.
				/// </summary>
				internal ProjectDataSourceDependencies()
				{
					// Pairs ProjectDataSource and its Id with ProjectDataSourceSetting and that
					// descriptor's IDProjectDataSource; the next line pairs the same Id with
					// ProjectAlias.IDProjectDataSource.
					this.ProjectDataSourceSetting = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.ProjectDataSource, ObjectDescriptors.ProjectDataSource.Properties.Id, ObjectDescriptors.ProjectDataSourceSetting, ObjectDescriptors.ProjectDataSourceSetting.Properties.IDProjectDataSource));
					this.ProjectAlias = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.ProjectDataSource, ObjectDescriptors.ProjectDataSource.Properties.Id, ObjectDescriptors.ProjectAlias, ObjectDescriptors.ProjectAlias.Properties.IDProjectDataSource));
				}

				/// <summary>
				/// Hold the registered dependency descriptors, each named after the descriptor on
				/// the other side of the link.
				/// </summary>
				public readonly ObjectDependencyDescriptor ProjectDataSourceSetting;
				public readonly ObjectDependencyDescriptor ProjectAlias;
			}
			#endregion Dependencies
		}
	}
}
