/*
 * Describes the ProjectDataSourceSetting object: its identifier and name strings, the properties
 * it registers, IDProjectDataSource as its parent property, and an empty dependency set. The
 * constructor builds the properties and then registers the parent. InitializeDependencies builds
 * the dependency set later, and the protected Get overrides pass the properties, the dependencies
 * and the shared ObjectDescriptors instance to the base class. A ProjectDataSource dependency
 * reads this descriptor's IDProjectDataSource property, so renaming or removing that property also
 * breaks that dependency.
 */
#define CUSTOMIZED
using System.ComponentModel;

using ZalneZa.Common;

namespace ZalneZa.Repository.Common.Metadata.Generated
{
	public static partial class ObjectDescriptorClasses
	{
		/// <summary/>
		public sealed partial class ProjectDataSourceSetting : ObjectDescriptor
		{
			#region Constructor
			/// <summary>
			/// The same identifier string fills the first two base arguments, and the same name
			/// string fills the last two.
			/// </summary>
			internal ProjectDataSourceSetting() : base("bd124ff2-a08c-40f7-b896-fb866bd59b17", "bd124ff2-a08c-40f7-b896-fb866bd59b17", "ProjectDataSourceSetting", "ProjectDataSourceSetting")
			{
				// Assigned before the next line, which reads Properties.IDProjectDataSource and
				// would otherwise find Properties null.
				Properties = new ProjectDataSourceSettingProperties(PropertiesOwner);
				// This parent property is the same IDProjectDataSource that the ProjectDataSource
				// dependency points at.
				RegisterParentProperty(Properties.IDProjectDataSource);
			}
			#endregion Constructor

			#region Children
			#endregion Children

			#region Properties
			public ObjectDescriptorClasses.ProjectDataSourceSetting.ProjectDataSourceSettingProperties Properties { get; private set; }
			#endregion Properties

			#region Dependencies
			/// <summary>
			/// Null until InitializeDependencies assigns it, so GetDependencies returns null before
			/// that call.
			/// </summary>
			public ObjectDescriptorClasses.ProjectDataSourceSetting.ProjectDataSourceSettingDependencies Dependencies { get; private set; }
			#endregion Dependencies

			#region BaseDescriptor
			/// <summary>
			/// Returns the shared ObjectDescriptors entry, not necessarily this instance.
			/// </summary>
			public ObjectDescriptorClasses.ProjectDataSourceSetting BaseDescriptor
			{
				get { return ObjectDescriptors.ProjectDataSourceSetting; }
			}
			#endregion BaseDescriptor

			/// <summary>
			/// Always true for this descriptor; there is no condition to change the answer.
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
			/// Each call replaces any earlier dependency set with a new, empty one.
			/// </summary>
			internal override void InitializeDependencies()
			{
				Dependencies = new ProjectDataSourceSettingDependencies();
			}

			protected override ObjectDescriptor GetBaseDescriptor()
			{
				return BaseDescriptor;
			}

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
			public sealed partial class ProjectDataSourceSettingProperties : ObjectProperties
			{
				/// <summary>
				/// The two integer arguments advance together from 1 to 18 in registration order.
				/// Each returned descriptor is stored in the readonly field of the same name.
				/// </summary>
				internal ProjectDataSourceSettingProperties(PropertyOwnerDescriptor owner) : base(owner)
				{
					IDProjectDataSource = RegisterProperty(new PropertyDescriptor("IDProjectDataSource", 1, 1, false, 0, true, owner));
					IDRoleOrAuthorization = RegisterProperty(new PropertyDescriptor("IDRoleOrAuthorization", 2, 2, true, 0, true, owner));
					UserName = RegisterProperty(new PropertyDescriptor("UserName", 3, 3, true, 500, true, owner));
					Password = RegisterProperty(new PropertyDescriptor("Password", 4, 4, true, 500, true, owner));
					UseNTAuthent = RegisterProperty(new PropertyDescriptor("UseNTAuthent", 5, 5, false, 0, true, owner));
					StorePassword = RegisterProperty(new PropertyDescriptor("StorePassword", 6, 6, false, 0, true, owner));
					StoreUserName = RegisterProperty(new PropertyDescriptor("StoreUserName", 7, 7, false, 0, true, owner));
					DoConnect = RegisterProperty(new PropertyDescriptor("DoConnect", 8, 8, false, 0, true, owner));
					UseSAPClient = RegisterProperty(new PropertyDescriptor("UseSAPClient", 9, 9, false, 0, true, owner));
					UseSAPLanguage = RegisterProperty(new PropertyDescriptor("UseSAPLanguage", 10, 10, false, 0, true, owner));
					SAPClient = RegisterProperty(new PropertyDescriptor("SAPClient", 11, 11, true, 50, true, owner));
					SAPLanguage = RegisterProperty(new PropertyDescriptor("SAPLanguage", 12, 12, true, 50, true, owner));
					IDXMLDefinition = RegisterProperty(new PropertyDescriptor("IDXMLDefinition", 13, 13, true, 0, true, owner));
					// SAPConnectionString has 2000 as its fourth argument, the largest here apart
					// from XML.
					SAPConnectionString = RegisterProperty(new PropertyDescriptor("SAPConnectionString", 14, 14, true, 2000, true, owner));
					IDDatabaseAuthenticationType = RegisterProperty(new PropertyDescriptor("IDDatabaseAuthenticationType", 15, 15, true, 0, true, owner));
					IDProjectContent = RegisterProperty(new PropertyDescriptor("IDProjectContent", 16, 16, true, 0, true, owner));
					ProjectContentState = RegisterProperty(new PropertyDescriptor("ProjectContentState", 17, 17, false, 0, true, owner));
					IsProjectContentProtected = RegisterProperty(new PropertyDescriptor("IsProjectContentProtected", 18, 18, false, 0, true, owner));
					// XML is registered last and breaks the paired-integer pattern with 27 and 19,
					// along with a fourth argument of 1073741823.
					XML = RegisterProperty(new PropertyDescriptor("XML", 27, 19, true, 1073741823, true, owner));
				}

				/// <summary>
				/// Each field is assigned once in the constructor from RegisterProperty's return
				/// value and cannot be reassigned afterwards.
				/// </summary>
				public readonly PropertyDescriptor IDProjectDataSource;
				public readonly PropertyDescriptor IDRoleOrAuthorization;
				/// <summary>
				/// UserName and Password are registered with identical arguments except for their
				/// names and positions: true, 500 and true.
				/// </summary>
				public readonly PropertyDescriptor UserName;
				public readonly PropertyDescriptor Password;
				public readonly PropertyDescriptor UseNTAuthent;
				public readonly PropertyDescriptor StorePassword;
				public readonly PropertyDescriptor StoreUserName;
				public readonly PropertyDescriptor DoConnect;
				public readonly PropertyDescriptor UseSAPClient;
				public readonly PropertyDescriptor UseSAPLanguage;
				public readonly PropertyDescriptor SAPClient;
				public readonly PropertyDescriptor SAPLanguage;
				public readonly PropertyDescriptor IDXMLDefinition;
				public readonly PropertyDescriptor SAPConnectionString;
				public readonly PropertyDescriptor IDDatabaseAuthenticationType;
				public readonly PropertyDescriptor IDProjectContent;
				public readonly PropertyDescriptor ProjectContentState;
				public readonly PropertyDescriptor IsProjectContentProtected;
				public readonly PropertyDescriptor XML;
			}
			#endregion Properties
			#region Dependencies
			/// <summary/>
			public sealed partial class ProjectDataSourceSettingDependencies : ObjectDependencies
			{
				/// <summary>
				/// Registers nothing, so this descriptor has no outgoing dependencies.
				/// </summary>
				internal ProjectDataSourceSettingDependencies()
				{
				}
			}
			#endregion Dependencies
		}
	}
}
