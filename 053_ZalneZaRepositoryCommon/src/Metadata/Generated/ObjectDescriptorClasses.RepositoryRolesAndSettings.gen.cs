/*
 * Defines metadata descriptors for reporting, repository role and setting records as nested
 * classes of ObjectDescriptorClasses, each deriving from ObjectDescriptor. Each descriptor's
 * constructor passes two identifier strings and two names to the base, builds its Properties
 * object against the base-provided PropertiesOwner, and registers any parent properties. Its
 * Dependencies object is built later, in InitializeDependencies, because dependency constructors
 * read other descriptors through the static ObjectDescriptors holder. The protected
 * GetBaseDescriptor, GetProperties and GetDependencies overrides hand these objects to the
 * ObjectDescriptor base. Two descriptors point at shared ProjectOrModel base descriptors and widen
 * equality to match them.
 */
namespace ZalneZa.Repository.Common.Metadata.Generated
{
	public static partial class ObjectDescriptorClasses
	{
		/// <summary>
		/// Has only Name, Description and Enum properties, no parent property and no dependency
		/// links; SettingAuthenticationLevel, SettingDataType and SettingType below repeat the same
		/// shape.
		/// </summary>
		public sealed class ReportingScheduleResultType : ObjectDescriptor
		{
			/// <summary>
			/// Both identifier strings match and both names match, unlike ReportingUserPermission
			/// and ReportingUserSetting, where the second identifier and name differ from the
			/// first.
			/// </summary>
			internal ReportingScheduleResultType() : base("806f9a8b-579b-49a0-9d24-8b6d8346c79c", "806f9a8b-579b-49a0-9d24-8b6d8346c79c", "ReportingScheduleResultType", "ReportingScheduleResultType")
			{
				// Must be assigned in the constructor because PropertiesOwner comes from the base,
				// and every PropertyDescriptor the properties class builds is bound to that owner.
				Properties = new ReportingScheduleResultTypeProperties(PropertiesOwner);
			}

			public ReportingScheduleResultTypeProperties Properties { get; private set; }
			/// <summary>
			/// Stays null from construction until InitializeDependencies runs, so GetDependencies
			/// returns null if it is called before then.
			/// </summary>
			public ReportingScheduleResultTypeDependencies Dependencies { get; private set; }
			/// <summary>
			/// Returns the shared instance held in ObjectDescriptors rather than this, so any other
			/// instance of the class still reports that registered instance as its base.
			/// </summary>
			public ObjectDescriptorClasses.ReportingScheduleResultType BaseDescriptor { get { return ObjectDescriptors.ReportingScheduleResultType; } }

			/// <summary>
			/// Kept out of the constructor so that dependency objects, which may read other
			/// descriptors through ObjectDescriptors, are built only when this is called; this
			/// type's dependencies register nothing.
			/// </summary>
			internal override void InitializeDependencies()
			{
				Dependencies = new ReportingScheduleResultTypeDependencies();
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

			public sealed class ReportingScheduleResultTypeProperties : ObjectProperties
			{
				/// <summary>
				/// Readonly, so each field is assigned once in the constructor below and cannot be
				/// replaced afterwards.
				/// </summary>
				public readonly PropertyDescriptor Name;
				public readonly PropertyDescriptor Description;
				public readonly PropertyDescriptor Enum;

				internal ReportingScheduleResultTypeProperties(PropertyOwnerDescriptor owner) : base(owner)
				{
					// After the name, each call passes two integers that here both count 1, 2, 3
					// in registration order, then a flag, a number, true, and the owner; Name
					// passes false and 50, Description true and 200, Enum false and 0.
					Name = RegisterProperty(new PropertyDescriptor("Name", 1, 1, false, 50, true, owner));
					Description = RegisterProperty(new PropertyDescriptor("Description", 2, 2, true, 200, true, owner));
					Enum = RegisterProperty(new PropertyDescriptor("Enum", 3, 3, false, 0, true, owner));
				}
			}

			public sealed class ReportingScheduleResultTypeDependencies : ObjectDependencies
			{
				/// <summary>
				/// Registers nothing, so once InitializeDependencies has run the descriptor holds
				/// an empty dependency object rather than null.
				/// </summary>
				internal ReportingScheduleResultTypeDependencies()
				{
				}
			}
		}

		/// <summary>
		/// Has two parent properties and lazy loading switched on; its Definition property is the
		/// one place in this class where the two integer arguments differ.
		/// </summary>
		public sealed class ReportingSlice : ObjectDescriptor
		{
			internal ReportingSlice() : base("cd9a9ecb-61dd-4294-81aa-8032ad66871c", "cd9a9ecb-61dd-4294-81aa-8032ad66871c", "ReportingSlice", "ReportingSlice")
			{
				// Properties has to be built before the RegisterParentProperty calls, which read
				// its fields; swapping the order would throw a NullReferenceException.
				Properties = new ReportingSliceProperties(PropertiesOwner);
				RegisterParentProperty(Properties.IDReporting);
				// Registered after IDReporting; of the two parent properties, only
				// IDReportingReport passes true as its flag argument.
				RegisterParentProperty(Properties.IDReportingReport);
			}

			public ReportingSliceProperties Properties { get; private set; }
			public ReportingSliceDependencies Dependencies { get; private set; }
			public ObjectDescriptorClasses.ReportingSlice BaseDescriptor { get { return ObjectDescriptors.ReportingSlice; } }
			/// <summary>
			/// Overridden to true only here and in Setting among these descriptors; in both, the
			/// last properties registered have a first integer that jumps past the running
			/// sequence.
			/// </summary>
			public override bool HasLazyLoadingProperties { get { return true; } }

			internal override void InitializeDependencies()
			{
				Dependencies = new ReportingSliceDependencies();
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

			public sealed class ReportingSliceProperties : ObjectProperties
			{
				public readonly PropertyDescriptor IDReporting;
				public readonly PropertyDescriptor IDReportingReport;
				public readonly PropertyDescriptor Name;
				public readonly PropertyDescriptor Description;
				public readonly PropertyDescriptor IDProjectContent;
				public readonly PropertyDescriptor ProjectContentState;
				public readonly PropertyDescriptor IsProjectContentProtected;
				public readonly PropertyDescriptor Definition;

				internal ReportingSliceProperties(PropertyOwnerDescriptor owner) : base(owner)
				{
					// IDReporting and IDReportingReport are registered first, in the same order
					// the constructor registers them as parent properties.
					IDReporting = RegisterProperty(new PropertyDescriptor("IDReporting", 1, 1, false, 0, true, owner));
					IDReportingReport = RegisterProperty(new PropertyDescriptor("IDReportingReport", 2, 2, true, 0, true, owner));
					Name = RegisterProperty(new PropertyDescriptor("Name", 3, 3, false, 50, true, owner));
					Description = RegisterProperty(new PropertyDescriptor("Description", 4, 4, true, 200, true, owner));
					// IDProjectContent, ProjectContentState and IsProjectContentProtected appear
					// with the same names and numbering 5 to 7 in ReportingUserSettingProperties.
					IDProjectContent = RegisterProperty(new PropertyDescriptor("IDProjectContent", 5, 5, true, 0, true, owner));
					ProjectContentState = RegisterProperty(new PropertyDescriptor("ProjectContentState", 6, 6, false, 0, true, owner));
					IsProjectContentProtected = RegisterProperty(new PropertyDescriptor("IsProjectContentProtected", 7, 7, false, 0, true, owner));
					// Definition's first integer is 16 while its second continues the 1 to 8
					// sequence; its number argument, 1073741823, is far above the 50 and 200 used
					// for Name and Description.
					Definition = RegisterProperty(new PropertyDescriptor("Definition", 16, 8, false, 1073741823, true, owner));
				}
			}

			public sealed class ReportingSliceDependencies : ObjectDependencies
			{
				internal ReportingSliceDependencies()
				{
				}
			}
		}

		/// <summary>
		/// Shares the Name, Description and Enum shape of ReportingScheduleResultType and adds a
		/// fourth property, EnableUniqueName.
		/// </summary>
		public sealed class ReportingType : ObjectDescriptor
		{
			internal ReportingType() : base("e590ba33-a87c-43ec-b35f-298ae2f68d67", "e590ba33-a87c-43ec-b35f-298ae2f68d67", "ReportingType", "ReportingType")
			{
				Properties = new ReportingTypeProperties(PropertiesOwner);
			}

			public ReportingTypeProperties Properties { get; private set; }
			public ReportingTypeDependencies Dependencies { get; private set; }
			public ObjectDescriptorClasses.ReportingType BaseDescriptor { get { return ObjectDescriptors.ReportingType; } }

			/// <summary>
			/// Dependencies for this type register nothing; the call only replaces the null
			/// Dependencies with an empty object.
			/// </summary>
			internal override void InitializeDependencies()
			{
				Dependencies = new ReportingTypeDependencies();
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

			public sealed class ReportingTypeProperties : ObjectProperties
			{
				public readonly PropertyDescriptor Name;
				public readonly PropertyDescriptor Description;
				public readonly PropertyDescriptor Enum;
				public readonly PropertyDescriptor EnableUniqueName;

				internal ReportingTypeProperties(PropertyOwnerDescriptor owner) : base(owner)
				{
					// The integers run 1 to 4 in registration order, with the same pairs and flags
					// as the three-property descriptors plus EnableUniqueName.
					Name = RegisterProperty(new PropertyDescriptor("Name", 1, 1, false, 50, true, owner));
					Description = RegisterProperty(new PropertyDescriptor("Description", 2, 2, true, 200, true, owner));
					Enum = RegisterProperty(new PropertyDescriptor("Enum", 3, 3, false, 0, true, owner));
					// Passes false and 0, the same as Enum.
					EnableUniqueName = RegisterProperty(new PropertyDescriptor("EnableUniqueName", 4, 4, false, 0, true, owner));
				}
			}

			public sealed class ReportingTypeDependencies : ObjectDependencies
			{
				internal ReportingTypeDependencies()
				{
				}
			}
		}

		/// <summary>
		/// Its own identifier and name come first, a different identifier and name second, and
		/// BaseDescriptor returns ProjectOrModelUserPermission rather than an instance of this
		/// class.
		/// </summary>
		public sealed class ReportingUserPermission : ObjectDescriptor
		{
			/// <summary>
			/// The first identifier and name belong to this descriptor; the second pair differs,
			/// and the class's Equals and BaseDescriptor both refer to
			/// ProjectOrModelUserPermission.
			/// </summary>
			internal ReportingUserPermission() : base("eaa698c2-8e50-5370-8047-87ec5ebc3359", "a0501b9f-0cc7-421d-b9a9-3abf99f47f5a", "ReportingUserPermission", "ProjectOrModelUserPermission")
			{
				Properties = new ReportingUserPermissionProperties(PropertiesOwner);
				// Of the three properties, only IDProjectOrModel is registered as a parent
				// property, so it has to be assigned before this call runs.
				RegisterParentProperty(Properties.IDProjectOrModel);
			}

			public ReportingUserPermissionProperties Properties { get; private set; }
			public ReportingUserPermissionDependencies Dependencies { get; private set; }
			/// <summary>
			/// The property type is ObjectDescriptorClasses.ProjectOrModelUserPermission, so
			/// GetBaseDescriptor hands the base class a different descriptor type from this one.
			/// </summary>
			public ObjectDescriptorClasses.ProjectOrModelUserPermission BaseDescriptor { get { return ObjectDescriptors.ProjectOrModelUserPermission; } }
			/// <summary>
			/// Returns true for any non-null descriptor whose Id equals the Id of
			/// ProjectOrModelUserPermission; otherwise defers to base.Equals. Example: comparing
			/// this with ObjectDescriptors.ProjectOrModelUserPermission takes the first branch and
			/// gives true. The override exists only on this side, so the reverse comparison depends
			/// on the base descriptor's own Equals.
			/// </summary>
			protected override bool Equals(ObjectDescriptor other) { if(!ReferenceEquals(other, null) && BaseDescriptor.Id.Equals(other.Id)) return true; return base.Equals(other); }

			internal override void InitializeDependencies()
			{
				Dependencies = new ReportingUserPermissionDependencies();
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

			public sealed class ReportingUserPermissionProperties : ObjectProperties
			{
				/// <summary>
				/// The three fields are declared and registered in the same order, so
				/// IDProjectOrModel takes integers 3 and 3.
				/// </summary>
				public readonly PropertyDescriptor IDPermission;
				public readonly PropertyDescriptor IDAuthorizationObject;
				public readonly PropertyDescriptor IDProjectOrModel;

				internal ReportingUserPermissionProperties(PropertyOwnerDescriptor owner) : base(owner)
				{
					// All three pass false as the flag and 0 as the number.
					IDPermission = RegisterProperty(new PropertyDescriptor("IDPermission", 1, 1, false, 0, true, owner));
					IDAuthorizationObject = RegisterProperty(new PropertyDescriptor("IDAuthorizationObject", 2, 2, false, 0, true, owner));
					IDProjectOrModel = RegisterProperty(new PropertyDescriptor("IDProjectOrModel", 3, 3, false, 0, true, owner));
				}
			}

			public sealed class ReportingUserPermissionDependencies : ObjectDependencies
			{
				internal ReportingUserPermissionDependencies()
				{
				}
			}
		}

		/// <summary>
		/// Built the same way as ReportingUserPermission, but maps onto ProjectOrModelUserSetting
		/// and carries a setting value plus project-content fields.
		/// </summary>
		public sealed class ReportingUserSetting : ObjectDescriptor
		{
			internal ReportingUserSetting() : base("84990c2a-896f-560b-91f4-a95875277b8c", "3e2aba6c-6ea6-4539-8145-0a63b96523a2", "ReportingUserSetting", "ProjectOrModelUserSetting")
			{
				Properties = new ReportingUserSettingProperties(PropertiesOwner);
				// IDProjectOrModel is again the only parent property, though here it is registered
				// first among the properties rather than last.
				RegisterParentProperty(Properties.IDProjectOrModel);
			}

			public ReportingUserSettingProperties Properties { get; private set; }
			public ReportingUserSettingDependencies Dependencies { get; private set; }
			/// <summary>
			/// Points at ProjectOrModelUserSetting, so GetBaseDescriptor returns a descriptor of
			/// another class.
			/// </summary>
			public ObjectDescriptorClasses.ProjectOrModelUserSetting BaseDescriptor { get { return ObjectDescriptors.ProjectOrModelUserSetting; } }
			/// <summary>
			/// Same widening as in ReportingUserPermission: any non-null descriptor with the Id of
			/// ProjectOrModelUserSetting compares equal to this one, and everything else falls back
			/// to base.Equals.
			/// </summary>
			protected override bool Equals(ObjectDescriptor other) { if(!ReferenceEquals(other, null) && BaseDescriptor.Id.Equals(other.Id)) return true; return base.Equals(other); }

			internal override void InitializeDependencies()
			{
				Dependencies = new ReportingUserSettingDependencies();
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

			public sealed class ReportingUserSettingProperties : ObjectProperties
			{
				public readonly PropertyDescriptor IDProjectOrModel;
				public readonly PropertyDescriptor IDAuthorizationObject;
				public readonly PropertyDescriptor IDSetting;
				public readonly PropertyDescriptor Value;
				public readonly PropertyDescriptor IDProjectContent;
				public readonly PropertyDescriptor ProjectContentState;
				public readonly PropertyDescriptor IsProjectContentProtected;

				internal ReportingUserSettingProperties(PropertyOwnerDescriptor owner) : base(owner)
				{
					// IDProjectOrModel takes integers 1 and 1 here, while in
					// ReportingUserPermissionProperties it takes 3 and 3, because each class
					// numbers its properties in its own registration order.
					IDProjectOrModel = RegisterProperty(new PropertyDescriptor("IDProjectOrModel", 1, 1, false, 0, true, owner));
					// Passes true as the flag, while ReportingUserPermissionProperties registers
					// IDAuthorizationObject with false.
					IDAuthorizationObject = RegisterProperty(new PropertyDescriptor("IDAuthorizationObject", 2, 2, true, 0, true, owner));
					IDSetting = RegisterProperty(new PropertyDescriptor("IDSetting", 3, 3, false, 0, true, owner));
					// Passes true and 2000, the same pair as SettingValue's Value and the same
					// number as Setting's DefaultValue.
					Value = RegisterProperty(new PropertyDescriptor("Value", 4, 4, true, 2000, true, owner));
					IDProjectContent = RegisterProperty(new PropertyDescriptor("IDProjectContent", 5, 5, true, 0, true, owner));
					ProjectContentState = RegisterProperty(new PropertyDescriptor("ProjectContentState", 6, 6, false, 0, true, owner));
					IsProjectContentProtected = RegisterProperty(new PropertyDescriptor("IsProjectContentProtected", 7, 7, false, 0, true, owner));
				}
			}

			public sealed class ReportingUserSettingDependencies : ObjectDependencies
			{
				internal ReportingUserSettingDependencies()
				{
				}
			}
		}

		/// <summary>
		/// Has Name and Description, no parent property, and two dependency links from its Id to
		/// records that carry an IDRepositoryRole property.
		/// </summary>
		public sealed class RepositoryRole : ObjectDescriptor
		{
			internal RepositoryRole() : base("1334256a-6c76-4052-a9dc-d2acffa89767", "1334256a-6c76-4052-a9dc-d2acffa89767", "RepositoryRole", "RepositoryRole")
			{
				Properties = new RepositoryRoleProperties(PropertiesOwner);
			}

			/// <summary>
			/// Assigned in the constructor; the dependency links below read
			/// RepositoryRole.Properties.Id through ObjectDescriptors, so those links depend on
			/// this property.
			/// </summary>
			public RepositoryRoleProperties Properties { get; private set; }
			public RepositoryRoleDependencies Dependencies { get; private set; }
			public ObjectDescriptorClasses.RepositoryRole BaseDescriptor { get { return ObjectDescriptors.RepositoryRole; } }

			internal override void InitializeDependencies()
			{
				Dependencies = new RepositoryRoleDependencies();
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

			public sealed class RepositoryRoleProperties : ObjectProperties
			{
				public readonly PropertyDescriptor Name;
				public readonly PropertyDescriptor Description;

				internal RepositoryRoleProperties(PropertyOwnerDescriptor owner) : base(owner)
				{
					Name = RegisterProperty(new PropertyDescriptor("Name", 1, 1, false, 50, true, owner));
					Description = RegisterProperty(new PropertyDescriptor("Description", 2, 2, true, 200, true, owner));
				}
			}

			public sealed class RepositoryRoleDependencies : ObjectDependencies
			{
				/// <summary>
				/// Each field holds the registered link returned by RegisterDependency, so callers
				/// can reach a specific link by name.
				/// </summary>
				public readonly ObjectDependencyDescriptor RepositoryRolePermission;
				public readonly ObjectDependencyDescriptor AuthorizationObjectRepositoryRole;

				internal RepositoryRoleDependencies()
				{
					// Each link takes four parts: the source descriptor, its Id property, the
					// dependent descriptor, and the dependent's IDRepositoryRole property; reading
					// ObjectDescriptors.RepositoryRolePermission here needs that descriptor to
					// exist already.
					RepositoryRolePermission = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.RepositoryRole, ObjectDescriptors.RepositoryRole.Properties.Id, ObjectDescriptors.RepositoryRolePermission, ObjectDescriptors.RepositoryRolePermission.Properties.IDRepositoryRole));
					// Same form as the previous link, with AuthorizationObjectRepositoryRole as
					// the dependent; the two are registered in this order.
					AuthorizationObjectRepositoryRole = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.RepositoryRole, ObjectDescriptors.RepositoryRole.Properties.Id, ObjectDescriptors.AuthorizationObjectRepositoryRole, ObjectDescriptors.AuthorizationObjectRepositoryRole.Properties.IDRepositoryRole));
				}
			}
		}

		/// <summary>
		/// Has IDRepositoryRole and IDPermission properties, with IDRepositoryRole registered as
		/// its parent, which is the property RepositoryRoleDependencies links back to.
		/// </summary>
		public sealed class RepositoryRolePermission : ObjectDescriptor
		{
			internal RepositoryRolePermission() : base("697d9915-639e-445e-8e79-d900806297b7", "697d9915-639e-445e-8e79-d900806297b7", "RepositoryRolePermission", "RepositoryRolePermission")
			{
				Properties = new RepositoryRolePermissionProperties(PropertiesOwner);
				// The registered parent is the same IDRepositoryRole property that
				// RepositoryRole's RepositoryRolePermission link targets.
				RegisterParentProperty(Properties.IDRepositoryRole);
			}

			public RepositoryRolePermissionProperties Properties { get; private set; }
			public RepositoryRolePermissionDependencies Dependencies { get; private set; }
			public ObjectDescriptorClasses.RepositoryRolePermission BaseDescriptor { get { return ObjectDescriptors.RepositoryRolePermission; } }

			internal override void InitializeDependencies()
			{
				Dependencies = new RepositoryRolePermissionDependencies();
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

			public sealed class RepositoryRolePermissionProperties : ObjectProperties
			{
				public readonly PropertyDescriptor IDRepositoryRole;
				public readonly PropertyDescriptor IDPermission;

				internal RepositoryRolePermissionProperties(PropertyOwnerDescriptor owner) : base(owner)
				{
					IDRepositoryRole = RegisterProperty(new PropertyDescriptor("IDRepositoryRole", 1, 1, false, 0, true, owner));
					IDPermission = RegisterProperty(new PropertyDescriptor("IDPermission", 2, 2, false, 0, true, owner));
				}
			}

			public sealed class RepositoryRolePermissionDependencies : ObjectDependencies
			{
				/// <summary>
				/// The name is kept as spelled, because it has to match
				/// ObjectDescriptors.RegisterredRolePermission used below.
				/// </summary>
				public readonly ObjectDependencyDescriptor RegisterredRolePermission;

				internal RepositoryRolePermissionDependencies()
				{
					// Links this descriptor's Id to
					// RegisterredRolePermission.IDRepositoryRolePermission, extending the chain
					// RepositoryRole to RepositoryRolePermission to RegisterredRolePermission.
					RegisterredRolePermission = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.RepositoryRolePermission, ObjectDescriptors.RepositoryRolePermission.Properties.Id, ObjectDescriptors.RegisterredRolePermission, ObjectDescriptors.RegisterredRolePermission.Properties.IDRepositoryRolePermission));
				}
			}
		}

		/// <summary>
		/// Forms a hierarchy: IDParentSetting is its parent property, and its only dependency links
		/// Setting to itself.
		/// </summary>
		public sealed class Setting : ObjectDescriptor
		{
			internal Setting() : base("4be58340-b162-4bc5-b2dc-a09e51dde499", "4be58340-b162-4bc5-b2dc-a09e51dde499", "Setting", "Setting")
			{
				Properties = new SettingProperties(PropertiesOwner);
				// IDParentSetting is registered with a true flag, unlike the parent properties of
				// the other descriptors here, which all pass false.
				RegisterParentProperty(Properties.IDParentSetting);
			}

			public SettingProperties Properties { get; private set; }
			public SettingDependencies Dependencies { get; private set; }
			public ObjectDescriptorClasses.Setting BaseDescriptor { get { return ObjectDescriptors.Setting; } }
			/// <summary>
			/// True here as in ReportingSlice; DefaultValue and XMLDefinition are the properties
			/// whose first integer leaves the sequence.
			/// </summary>
			public override bool HasLazyLoadingProperties { get { return true; } }

			internal override void InitializeDependencies()
			{
				Dependencies = new SettingDependencies();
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

			public sealed class SettingProperties : ObjectProperties
			{
				public readonly PropertyDescriptor Name;
				public readonly PropertyDescriptor Description;
				/// <summary>
				/// IDSettingType, IDSettingDataType and IDSettingAuthenticationLevel share their
				/// suffixes with the SettingType, SettingDataType and SettingAuthenticationLevel
				/// descriptors below, but SettingDependencies declares no link to any of them.
				/// </summary>
				public readonly PropertyDescriptor IDSettingType;
				public readonly PropertyDescriptor IDSettingDataType;
				public readonly PropertyDescriptor FromVersion;
				public readonly PropertyDescriptor ToVersion;
				public readonly PropertyDescriptor IDXMLDefinition;
				public readonly PropertyDescriptor IDParentSetting;
				public readonly PropertyDescriptor IDSettingAuthenticationLevel;
				public readonly PropertyDescriptor DefaultValue;
				public readonly PropertyDescriptor XMLDefinition;

				internal SettingProperties(PropertyOwnerDescriptor owner) : base(owner)
				{
					Name = RegisterProperty(new PropertyDescriptor("Name", 1, 1, false, 50, true, owner));
					Description = RegisterProperty(new PropertyDescriptor("Description", 2, 2, true, 200, true, owner));
					IDSettingType = RegisterProperty(new PropertyDescriptor("IDSettingType", 3, 3, false, 0, true, owner));
					IDSettingDataType = RegisterProperty(new PropertyDescriptor("IDSettingDataType", 4, 4, false, 0, true, owner));
					// FromVersion and ToVersion both pass true and 14, a number used nowhere else
					// in this file.
					FromVersion = RegisterProperty(new PropertyDescriptor("FromVersion", 5, 5, true, 14, true, owner));
					ToVersion = RegisterProperty(new PropertyDescriptor("ToVersion", 6, 6, true, 14, true, owner));
					IDXMLDefinition = RegisterProperty(new PropertyDescriptor("IDXMLDefinition", 7, 7, true, 0, true, owner));
					IDParentSetting = RegisterProperty(new PropertyDescriptor("IDParentSetting", 8, 8, true, 0, true, owner));
					IDSettingAuthenticationLevel = RegisterProperty(new PropertyDescriptor("IDSettingAuthenticationLevel", 9, 9, false, 0, true, owner));
					// DefaultValue takes 18 and 10, and XMLDefinition takes 19 and 11; the second
					// integer keeps counting 1 to 11 while the first jumps after 9.
					DefaultValue = RegisterProperty(new PropertyDescriptor("DefaultValue", 18, 10, true, 2000, true, owner));
					XMLDefinition = RegisterProperty(new PropertyDescriptor("XMLDefinition", 19, 11, true, 1073741823, true, owner));
				}
			}

			public sealed class SettingDependencies : ObjectDependencies
			{
				/// <summary>
				/// Only one link is declared, and it points back at this same descriptor type.
				/// </summary>
				public readonly ObjectDependencyDescriptor Setting;

				internal SettingDependencies()
				{
					// Both ends are Setting: a setting whose IDParentSetting holds another
					// setting's Id depends on that setting. ObjectDescriptors.Setting is read
					// while building Setting's own dependencies, so its instance must already be
					// assigned when InitializeDependencies runs.
					Setting = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.Setting, ObjectDescriptors.Setting.Properties.Id, ObjectDescriptors.Setting, ObjectDescriptors.Setting.Properties.IDParentSetting));
				}
			}
		}

		/// <summary>
		/// Same Name, Description and Enum shape as ReportingScheduleResultType, with no parent
		/// property and no links.
		/// </summary>
		public sealed class SettingAuthenticationLevel : ObjectDescriptor
		{
			internal SettingAuthenticationLevel() : base("50922943-2b19-4b41-883b-30c0a8bef9ca", "50922943-2b19-4b41-883b-30c0a8bef9ca", "SettingAuthenticationLevel", "SettingAuthenticationLevel")
			{
				Properties = new SettingAuthenticationLevelProperties(PropertiesOwner);
			}

			public SettingAuthenticationLevelProperties Properties { get; private set; }
			public SettingAuthenticationLevelDependencies Dependencies { get; private set; }
			public ObjectDescriptorClasses.SettingAuthenticationLevel BaseDescriptor { get { return ObjectDescriptors.SettingAuthenticationLevel; } }

			internal override void InitializeDependencies()
			{
				Dependencies = new SettingAuthenticationLevelDependencies();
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

			public sealed class SettingAuthenticationLevelProperties : ObjectProperties
			{
				public readonly PropertyDescriptor Name;
				public readonly PropertyDescriptor Description;
				public readonly PropertyDescriptor Enum;

				internal SettingAuthenticationLevelProperties(PropertyOwnerDescriptor owner) : base(owner)
				{
					// Numbering and arguments are identical to those of the other three-property
					// descriptors in this file.
					Name = RegisterProperty(new PropertyDescriptor("Name", 1, 1, false, 50, true, owner));
					Description = RegisterProperty(new PropertyDescriptor("Description", 2, 2, true, 200, true, owner));
					Enum = RegisterProperty(new PropertyDescriptor("Enum", 3, 3, false, 0, true, owner));
				}
			}

			public sealed class SettingAuthenticationLevelDependencies : ObjectDependencies
			{
				internal SettingAuthenticationLevelDependencies()
				{
				}
			}
		}

		/// <summary>
		/// Same three-property shape, with no parent property and an empty dependency object.
		/// </summary>
		public sealed class SettingDataType : ObjectDescriptor
		{
			internal SettingDataType() : base("1221a23d-f7aa-4092-8f6e-5589a84c2cf8", "1221a23d-f7aa-4092-8f6e-5589a84c2cf8", "SettingDataType", "SettingDataType")
			{
				Properties = new SettingDataTypeProperties(PropertiesOwner);
			}

			public SettingDataTypeProperties Properties { get; private set; }
			public SettingDataTypeDependencies Dependencies { get; private set; }
			public ObjectDescriptorClasses.SettingDataType BaseDescriptor { get { return ObjectDescriptors.SettingDataType; } }

			internal override void InitializeDependencies()
			{
				Dependencies = new SettingDataTypeDependencies();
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

			public sealed class SettingDataTypeProperties : ObjectProperties
			{
				public readonly PropertyDescriptor Name;
				public readonly PropertyDescriptor Description;
				public readonly PropertyDescriptor Enum;

				internal SettingDataTypeProperties(PropertyOwnerDescriptor owner) : base(owner)
				{
					Name = RegisterProperty(new PropertyDescriptor("Name", 1, 1, false, 50, true, owner));
					Description = RegisterProperty(new PropertyDescriptor("Description", 2, 2, true, 200, true, owner));
					Enum = RegisterProperty(new PropertyDescriptor("Enum", 3, 3, false, 0, true, owner));
				}
			}

			public sealed class SettingDataTypeDependencies : ObjectDependencies
			{
				internal SettingDataTypeDependencies()
				{
				}
			}
		}

		/// <summary>
		/// Same three-property shape, with no parent property and an empty dependency object.
		/// </summary>
		public sealed class SettingType : ObjectDescriptor
		{
			internal SettingType() : base("97d7d4bc-db6f-4b92-a777-eadd663752b4", "97d7d4bc-db6f-4b92-a777-eadd663752b4", "SettingType", "SettingType")
			{
				Properties = new SettingTypeProperties(PropertiesOwner);
			}

			public SettingTypeProperties Properties { get; private set; }
			public SettingTypeDependencies Dependencies { get; private set; }
			public ObjectDescriptorClasses.SettingType BaseDescriptor { get { return ObjectDescriptors.SettingType; } }

			internal override void InitializeDependencies()
			{
				Dependencies = new SettingTypeDependencies();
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

			public sealed class SettingTypeProperties : ObjectProperties
			{
				public readonly PropertyDescriptor Name;
				public readonly PropertyDescriptor Description;
				public readonly PropertyDescriptor Enum;

				internal SettingTypeProperties(PropertyOwnerDescriptor owner) : base(owner)
				{
					Name = RegisterProperty(new PropertyDescriptor("Name", 1, 1, false, 50, true, owner));
					Description = RegisterProperty(new PropertyDescriptor("Description", 2, 2, true, 200, true, owner));
					Enum = RegisterProperty(new PropertyDescriptor("Enum", 3, 3, false, 0, true, owner));
				}
			}

			public sealed class SettingTypeDependencies : ObjectDependencies
			{
				internal SettingTypeDependencies()
				{
				}
			}
		}

		/// <summary>
		/// Has IDSetting and Value; IDSetting is not registered as a parent property, and Setting's
		/// dependencies link only through IDParentSetting, so no link to Setting is declared for
		/// it.
		/// </summary>
		public sealed class SettingValue : ObjectDescriptor
		{
			internal SettingValue() : base("db9ccf7a-7609-4330-8ac9-215a122efc06", "db9ccf7a-7609-4330-8ac9-215a122efc06", "SettingValue", "SettingValue")
			{
				Properties = new SettingValueProperties(PropertiesOwner);
			}

			public SettingValueProperties Properties { get; private set; }
			public SettingValueDependencies Dependencies { get; private set; }
			public ObjectDescriptorClasses.SettingValue BaseDescriptor { get { return ObjectDescriptors.SettingValue; } }

			internal override void InitializeDependencies()
			{
				Dependencies = new SettingValueDependencies();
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

			public sealed class SettingValueProperties : ObjectProperties
			{
				public readonly PropertyDescriptor IDSetting;
				public readonly PropertyDescriptor Value;

				internal SettingValueProperties(PropertyOwnerDescriptor owner) : base(owner)
				{
					// IDSetting passes false and 0, while Value passes true and 2000.
					IDSetting = RegisterProperty(new PropertyDescriptor("IDSetting", 1, 1, false, 0, true, owner));
					Value = RegisterProperty(new PropertyDescriptor("Value", 2, 2, true, 2000, true, owner));
				}
			}

			public sealed class SettingValueDependencies : ObjectDependencies
			{
				internal SettingValueDependencies()
				{
				}
			}
		}

		public sealed partial class SsoCustomGroup : ObjectDescriptor
		{
			/// <summary>
			/// Declared partial, like its properties class; the constructor registers no parent
			/// property.
			/// </summary>
			internal SsoCustomGroup() : base("9e4e2da6-7621-450e-b9f7-5b9d80b3b266", "9e4e2da6-7621-450e-b9f7-5b9d80b3b266", "SsoCustomGroup", "SsoCustomGroup")
			{
				Properties = new SsoCustomGroupProperties(PropertiesOwner);
			}

			public SsoCustomGroupProperties Properties { get; private set; }
			public SsoCustomGroupDependencies Dependencies { get; private set; }
			/// <summary>
			/// Follows the same pattern as the other descriptors and returns the shared instance
			/// from ObjectDescriptors.
			/// </summary>
			public ObjectDescriptorClasses.SsoCustomGroup BaseDescriptor { get { return ObjectDescriptors.SsoCustomGroup; } }

			internal override void InitializeDependencies()
			{
				// Dependencies for this type are an empty object once this has run.
				Dependencies = new SsoCustomGroupDependencies();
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

			public sealed partial class SsoCustomGroupProperties : ObjectProperties
			{
				/// <summary>
				/// These fields are readonly, so only a constructor of this partial class can set
				/// them, and each reads as null until one does.
				/// </summary>
				public readonly PropertyDescriptor Name;
				public readonly PropertyDescriptor Description;
				public readonly PropertyDescriptor Original;
				public readonly PropertyDescriptor Identifier;
				public readonly PropertyDescriptor SSOType;
				public readonly PropertyDescriptor AccountDisabled;
				public readonly PropertyDescriptor Validity;
			}
		}
	}
}
