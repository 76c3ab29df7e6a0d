/*
 * Describes the repository metadata for the data-link model role, setting and permission entities
 * and for four global entities. Each entity is a sealed ObjectDescriptor subclass nested in
 * ObjectDescriptorClasses. Each constructor hands ObjectDescriptor an Id, a BatchId, a name and a
 * base descriptor name, and then builds a Properties object that registers one PropertyDescriptor
 * per field; most of the data-link types also mark one field as the parent key. Dependencies are
 * built later, in InitializeDependencies, because their constructors read other descriptors
 * through ObjectDescriptors. Warning 1591 is off for the whole file and is restored at its end.
 */
#pragma warning disable 1591

namespace ZalneZa.Repository.Common.Metadata.Generated
{
	#region ObjectDescriptorClasses

	public static partial class ObjectDescriptorClasses
	{
		#region DataModelPreferredRole

		public sealed partial class DataLinkModelPreferredRole : ObjectDescriptor
		{
			/// <summary>
			/// Reads the shared PreferredModelRoleAuthorizationObject entry from ObjectDescriptors
			/// on every access instead of storing it. Equals and GetBaseDescriptor both go through
			/// this property.
			/// </summary>
			public ObjectDescriptorClasses.PreferredModelRoleAuthorizationObject BaseDescriptor
			{
				get
				{
					return ObjectDescriptors.PreferredModelRoleAuthorizationObject;
				}
			}

			/// <summary>
			/// Treats this descriptor as equal to its base descriptor. If other's Id matches
			/// BaseDescriptor.Id, the result is true at once; otherwise base.Equals decides. The
			/// null test comes first, so a null other never reaches other.Id and is left to
			/// base.Equals.
			/// </summary>
			protected override bool Equals(ObjectDescriptor other)
			{
				if(other != null &&
				   BaseDescriptor.Id.Equals(other.Id))
				{
					return true;
				}

				return base.Equals(other);
			}

			/// <summary>
			/// Replaces Dependencies with a new dependency set that registers nothing for preferred
			/// roles.
			/// </summary>
			internal override void InitializeDependencies()
			{
				Dependencies = new DataLinkModelPreferredRoleDependencies();
			}

			/// <summary>
			/// These three overrides give ObjectDescriptor the typed BaseDescriptor, Properties and
			/// Dependencies as their base types. Code working through the base class therefore sees
			/// the same objects as code using the typed members.
			/// </summary>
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

			#region Properties

			public sealed partial class DataLinkModelPreferredRoleProperties : ObjectProperties
			{
				/// <summary>
				/// Each field is a PropertyDescriptor assigned once by the constructor below; the
				/// trailing comment gives the column's value type.
				/// </summary>
				public readonly PropertyDescriptor IDProjectOrModel;			////Int
				public readonly PropertyDescriptor IDAuthorizationObject;			////Int
				public readonly PropertyDescriptor IDRole;			////Int

				/// <summary>
				/// Registers the fields in declaration order. The second and third constructor
				/// arguments both count 1, 2, 3, and the fifth is 0 for these Int fields, whereas
				/// string fields elsewhere in this file pass their length there.
				/// </summary>
				internal DataLinkModelPreferredRoleProperties(PropertyOwnerDescriptor owner) : base(owner)
				{
					IDProjectOrModel = RegisterProperty(new PropertyDescriptor( "IDProjectOrModel", 1, 1, false, 0, true, owner));
					IDAuthorizationObject = RegisterProperty(new PropertyDescriptor( "IDAuthorizationObject", 2, 2, false, 0, true, owner));
					IDRole = RegisterProperty(new PropertyDescriptor( "IDRole", 3, 3, false, 0, true, owner));
				}
			}

			#endregion

			#region Dependencies

			public sealed partial class DataLinkModelPreferredRoleDependencies : ObjectDependencies
			{
				/// <summary>
				/// Empty: preferred roles register no dependencies.
				/// </summary>
				internal DataLinkModelPreferredRoleDependencies()
				{
				}
			}

			#endregion
		}

		#endregion

		#region DataModelRegisterredRolePermission

		public sealed partial class DataLinkModelRegisterredRolePermission : ObjectDescriptor
		{
			/// <summary>
			/// The last name passed here matches the RegisterredModelRolePermission entry that
			/// BaseDescriptor returns; the Id and BatchId strings differ from each other.
			/// </summary>
			internal DataLinkModelRegisterredRolePermission() : base( 
				"2b40979f-9151-5415-8164-5d1278e5e800", //// Id
				"dc2017c5-563a-4f42-85a9-b5d06e0008c0", //// BatchId
				"DataLinkModelRegisterredRolePermission", //// Name
				"RegisterredModelRolePermission" //// BaseDescriptorName
				)
			{
				// Properties must be assigned before the next line, which reads
				// Properties.IDRolePerm; swapping the two lines would dereference a null
				// Properties.
				Properties = new DataLinkModelRegisterredRolePermissionProperties(PropertiesOwner);

				// Makes IDRolePerm the parent key. It is the same property that
				// DataLinkModelRolePermissionDependencies names as the child side of its link, so
				// the two must change together.
				RegisterParentProperty(Properties.IDRolePerm);
			}

			#region Properties
			/// <summary>
			/// Set only in the constructor and read-only from outside; callers use it to reach
			/// field descriptors by name, such as Properties.IDRolePerm.
			/// </summary>
			public DataLinkModelRegisterredRolePermissionProperties Properties { get; private set; }
			/// <summary>
			/// Stays null from construction until InitializeDependencies assigns it, so
			/// GetDependencies returns null before that call.
			/// </summary>
			public DataLinkModelRegisterredRolePermissionDependencies Dependencies { get; private set; }
			public ObjectDescriptorClasses.RegisterredModelRolePermission BaseDescriptor
			{
				get
				{
					return ObjectDescriptors.RegisterredModelRolePermission;
				}
			}

			/// <summary>
			/// Returns true for any descriptor whose Id equals RegisterredModelRolePermission's Id;
			/// otherwise base.Equals decides, and a null other goes straight to base.Equals.
			/// </summary>
			protected override bool Equals(ObjectDescriptor other)
			{
				if(other != null &&
				   BaseDescriptor.Id.Equals(other.Id))
				{
					return true;
				}

				return base.Equals(other);
			}

			/// <summary>
			/// Creates an empty dependency set, because nothing in this file depends on registered
			/// role permissions.
			/// </summary>
			internal override void InitializeDependencies()
			{
				Dependencies = new DataLinkModelRegisterredRolePermissionDependencies();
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

			public sealed partial class DataLinkModelRegisterredRolePermissionProperties : ObjectProperties
			{
				/// <summary>
				/// Both fields are Int keys, registered below at positions 1 and 2.
				/// </summary>
				public readonly PropertyDescriptor IDRolePerm;			////Int
				public readonly PropertyDescriptor IDRegisterredApplication;			////Int

				internal DataLinkModelRegisterredRolePermissionProperties(PropertyOwnerDescriptor owner) : base(owner)
				{
					// IDRolePerm comes first and is the property the constructor later marks as
					// the parent key.
					IDRolePerm = RegisterProperty(new PropertyDescriptor( "IDRolePerm", 1, 1, false, 0, true, owner));
					IDRegisterredApplication = RegisterProperty(new PropertyDescriptor( "IDRegisterredApplication", 2, 2, false, 0, true, owner));
				}
			}

			#endregion

			#region Dependencies

			public sealed partial class DataLinkModelRegisterredRolePermissionDependencies : ObjectDependencies
			{
				internal DataLinkModelRegisterredRolePermissionDependencies()
				{
				}
			}

			#endregion
		}

		#endregion

		#region DataModelRole

		public sealed partial class DataLinkModelRole : ObjectDescriptor
		{
			/// <summary>
			/// The role descriptor's base descriptor name is ProjectOrModelRole, which is the entry
			/// BaseDescriptor returns and Equals compares against.
			/// </summary>
			internal DataLinkModelRole() : base( 
				"0a7519f1-42e0-52f7-920b-9c676f90d39c", //// Id
				"cd60bf7e-4109-4131-a525-60a31e32f6e8", //// BatchId
				"DataLinkModelRole", //// Name
				"ProjectOrModelRole" //// BaseDescriptorName
				)
			{
				// Builds the field descriptors first, because the next line reads
				// Properties.IDProjectOrModel.
				Properties = new DataLinkModelRoleProperties(PropertiesOwner);

				// The role's parent link goes through IDProjectOrModel, while the role's own Id is
				// the property that the three dependencies below point from.
				RegisterParentProperty(Properties.IDProjectOrModel);
			}

			#region Properties
			public DataLinkModelRoleProperties Properties { get; private set; }
			public DataLinkModelRoleDependencies Dependencies { get; private set; }
			public ObjectDescriptorClasses.ProjectOrModelRole BaseDescriptor
			{
				get
				{
					return ObjectDescriptors.ProjectOrModelRole;
				}
			}

			/// <summary>
			/// Equal to itself and to the ProjectOrModelRole descriptor by Id; any other comparison
			/// is left to base.Equals.
			/// </summary>
			protected override bool Equals(ObjectDescriptor other)
			{
				if(other != null &&
				   BaseDescriptor.Id.Equals(other.Id))
				{
					return true;
				}

				return base.Equals(other);
			}

			/// <summary>
			/// Builds the three role dependencies. Their constructor reads this descriptor and
			/// three others through ObjectDescriptors, so all of them must exist before this runs.
			/// </summary>
			internal override void InitializeDependencies()
			{
				Dependencies = new DataLinkModelRoleDependencies();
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

			public sealed partial class DataLinkModelRoleProperties : ObjectProperties
			{
				/// <summary>
				/// Of the seven fields, only IDProjectOrModel is used as the parent key.
				/// </summary>
				public readonly PropertyDescriptor IDProjectOrModel;			////Int
				public readonly PropertyDescriptor Name;			////String (Length - 50)
				public readonly PropertyDescriptor Description;			////String (Length - 200)
				public readonly PropertyDescriptor ChildOrder;			////Int
				public readonly PropertyDescriptor IDProjectContent;			////Int
				public readonly PropertyDescriptor ProjectContentState;			////Int
				public readonly PropertyDescriptor IsProjectContentProtected;			////Boolean

				internal DataLinkModelRoleProperties(PropertyOwnerDescriptor owner) : base(owner)
				{
					IDProjectOrModel = RegisterProperty(new PropertyDescriptor( "IDProjectOrModel", 1, 1, false, 0, true, owner));
					// Name passes 50 as its fifth argument and Description passes 200, matching
					// the lengths in their trailing comments. Description also passes true as its
					// fourth argument, where Name passes false.
					Name = RegisterProperty(new PropertyDescriptor( "Name", 2, 2, false, 50, true, owner));
					Description = RegisterProperty(new PropertyDescriptor( "Description", 3, 3, true, 200, true, owner));
					// ChildOrder and IDProjectContent pass true as the fourth argument, unlike the
					// key field IDProjectOrModel.
					ChildOrder = RegisterProperty(new PropertyDescriptor( "ChildOrder", 4, 4, true, 0, true, owner));
					IDProjectContent = RegisterProperty(new PropertyDescriptor( "IDProjectContent", 5, 5, true, 0, true, owner));
					// ProjectContentState and IsProjectContentProtected close the list at
					// positions 6 and 7; the same trio of IDProjectContent, ProjectContentState
					// and IsProjectContentProtected appears at the end of several descriptors
					// here.
					ProjectContentState = RegisterProperty(new PropertyDescriptor( "ProjectContentState", 6, 6, false, 0, true, owner));
					IsProjectContentProtected = RegisterProperty(new PropertyDescriptor( "IsProjectContentProtected", 7, 7, false, 0, true, owner));
				}
			}

			#endregion

			#region Dependencies

			public sealed partial class DataLinkModelRoleDependencies : ObjectDependencies
			{
				/// <summary>
				/// Each field holds one registered link from a role to a child descriptor.
				/// </summary>
				public readonly ObjectDependencyDescriptor DataLinkModelRoleAuthorizationObject;
				public readonly ObjectDependencyDescriptor DataLinkModelRoleSetting;
				public readonly ObjectDependencyDescriptor DataLinkModelRolePermission;

				internal DataLinkModelRoleDependencies()
				{
					// Each registration passes this role's descriptor and its Id property, then a
					// child descriptor and that child's IDRole property. Each child registers the
					// same IDRole as its own parent property, so a setting whose IDRole equals a
					// role's Id matches that role on both sides.
					DataLinkModelRoleAuthorizationObject = RegisterDependency(new ObjectDependencyDescriptor(
						ObjectDescriptors.DataLinkModelRole,
						ObjectDescriptors.DataLinkModelRole.Properties.Id,
						ObjectDescriptors.DataLinkModelRoleAuthorizationObject,
						ObjectDescriptors.DataLinkModelRoleAuthorizationObject.Properties.IDRole
						));
					// The setting link is built the same way as the authorization object link,
					// with DataLinkModelRoleSetting as the child.
					DataLinkModelRoleSetting = RegisterDependency(new ObjectDependencyDescriptor(
						ObjectDescriptors.DataLinkModelRole,
						ObjectDescriptors.DataLinkModelRole.Properties.Id,
						ObjectDescriptors.DataLinkModelRoleSetting,
						ObjectDescriptors.DataLinkModelRoleSetting.Properties.IDRole
						));
					// The permission link targets DataLinkModelRolePermission, which in turn has
					// its own link on to DataLinkModelRegisterredRolePermission.
					DataLinkModelRolePermission = RegisterDependency(new ObjectDependencyDescriptor(
						ObjectDescriptors.DataLinkModelRole,
						ObjectDescriptors.DataLinkModelRole.Properties.Id,
						ObjectDescriptors.DataLinkModelRolePermission,
						ObjectDescriptors.DataLinkModelRolePermission.Properties.IDRole
						));
				}
			}

			#endregion
		}

		#endregion

		#region DataModelRoleAuthorizationObject

		public sealed partial class DataLinkModelRoleAuthorizationObject : ObjectDescriptor
		{
			/// <summary>
			/// The base descriptor name is ModelRoleAuthorizationObject, but BaseDescriptor below
			/// returns the ProjectOrModelRoleAuthorizationObject entry, so Equals compares against
			/// that entry's Id.
			/// </summary>
			internal DataLinkModelRoleAuthorizationObject() : base( 
				"7a761eb0-fbe0-5efb-b246-3361367a2d14", //// Id
				"176e7c16-e41d-4d65-be10-b1e68aaecb6f", //// BatchId
				"DataLinkModelRoleAuthorizationObject", //// Name
				"ModelRoleAuthorizationObject" //// BaseDescriptorName
				)
			{
				Properties = new DataLinkModelRoleAuthorizationObjectProperties(PropertiesOwner);

				// IDRole is the parent key here, and it is the child property named by
				// DataLinkModelRoleDependencies.DataLinkModelRoleAuthorizationObject.
				RegisterParentProperty(Properties.IDRole);
			}

			#region Properties
			public DataLinkModelRoleAuthorizationObjectProperties Properties { get; private set; }
			public DataLinkModelRoleAuthorizationObjectDependencies Dependencies { get; private set; }
			public ObjectDescriptorClasses.ProjectOrModelRoleAuthorizationObject BaseDescriptor
			{
				get
				{
					return ObjectDescriptors.ProjectOrModelRoleAuthorizationObject;
				}
			}

			/// <summary>
			/// Matches the ProjectOrModelRoleAuthorizationObject descriptor by Id, or defers to
			/// base.Equals.
			/// </summary>
			protected override bool Equals(ObjectDescriptor other)
			{
				if(other != null &&
				   BaseDescriptor.Id.Equals(other.Id))
				{
					return true;
				}

				return base.Equals(other);
			}

			/// <summary>
			/// Creates an empty dependency set; authorization objects link to nothing further.
			/// </summary>
			internal override void InitializeDependencies()
			{
				Dependencies = new DataLinkModelRoleAuthorizationObjectDependencies();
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

			public sealed partial class DataLinkModelRoleAuthorizationObjectProperties : ObjectProperties
			{
				/// <summary>
				/// Both fields are Int keys; IDRole ties the row to a role and comes first.
				/// </summary>
				public readonly PropertyDescriptor IDRole;			////Int
				public readonly PropertyDescriptor IDAuthorizationObject;			////Int

				internal DataLinkModelRoleAuthorizationObjectProperties(PropertyOwnerDescriptor owner) : base(owner)
				{
					IDRole = RegisterProperty(new PropertyDescriptor( "IDRole", 1, 1, false, 0, true, owner));
					IDAuthorizationObject = RegisterProperty(new PropertyDescriptor( "IDAuthorizationObject", 2, 2, false, 0, true, owner));
				}
			}

			#endregion

			#region Dependencies

			public sealed partial class DataLinkModelRoleAuthorizationObjectDependencies : ObjectDependencies
			{
				internal DataLinkModelRoleAuthorizationObjectDependencies()
				{
				}
			}

			#endregion
		}

		#endregion

		#region DataModelRolePermission

		public sealed partial class DataLinkModelRolePermission : ObjectDescriptor
		{
			/// <summary>
			/// The base descriptor name ProjectOrModelRolePermission matches the entry that
			/// BaseDescriptor returns.
			/// </summary>
			internal DataLinkModelRolePermission() : base( 
				"e26034c5-f03d-583e-b970-80d22fa1d9da", //// Id
				"f8678808-7175-4f3c-a150-788b97b51179", //// BatchId
				"DataLinkModelRolePermission", //// Name
				"ProjectOrModelRolePermission" //// BaseDescriptorName
				)
			{
				Properties = new DataLinkModelRolePermissionProperties(PropertiesOwner);

				// IDRole is the parent key, matching the child property in the role's
				// DataLinkModelRolePermission dependency.
				RegisterParentProperty(Properties.IDRole);
			}

			#region Properties
			public DataLinkModelRolePermissionProperties Properties { get; private set; }
			public DataLinkModelRolePermissionDependencies Dependencies { get; private set; }
			public ObjectDescriptorClasses.ProjectOrModelRolePermission BaseDescriptor
			{
				get
				{
					return ObjectDescriptors.ProjectOrModelRolePermission;
				}
			}

			/// <summary>
			/// Matches the ProjectOrModelRolePermission descriptor by Id, or defers to base.Equals.
			/// </summary>
			protected override bool Equals(ObjectDescriptor other)
			{
				if(other != null &&
				   BaseDescriptor.Id.Equals(other.Id))
				{
					return true;
				}

				return base.Equals(other);
			}

			/// <summary>
			/// Must run only after DataLinkModelRegisterredRolePermission has been constructed,
			/// because the dependency constructor reads that descriptor's Properties.
			/// </summary>
			internal override void InitializeDependencies()
			{
				Dependencies = new DataLinkModelRolePermissionDependencies();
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

			public sealed partial class DataLinkModelRolePermissionProperties : ObjectProperties
			{
				public readonly PropertyDescriptor IDRole;			////Int
				public readonly PropertyDescriptor IDPermission;			////Int
				public readonly PropertyDescriptor IDProjectContent;			////Int
				public readonly PropertyDescriptor ProjectContentState;			////Int
				public readonly PropertyDescriptor IsProjectContentProtected;			////Boolean

				internal DataLinkModelRolePermissionProperties(PropertyOwnerDescriptor owner) : base(owner)
				{
					// The IDProjectContent field at position 3 passes true as its fourth argument;
					// the other four fields pass false.
					IDRole = RegisterProperty(new PropertyDescriptor( "IDRole", 1, 1, false, 0, true, owner));
					IDPermission = RegisterProperty(new PropertyDescriptor( "IDPermission", 2, 2, false, 0, true, owner));
					IDProjectContent = RegisterProperty(new PropertyDescriptor( "IDProjectContent", 3, 3, true, 0, true, owner));
					ProjectContentState = RegisterProperty(new PropertyDescriptor( "ProjectContentState", 4, 4, false, 0, true, owner));
					IsProjectContentProtected = RegisterProperty(new PropertyDescriptor( "IsProjectContentProtected", 5, 5, false, 0, true, owner));
				}
			}

			#endregion

			#region Dependencies

			public sealed partial class DataLinkModelRolePermissionDependencies : ObjectDependencies
			{
				/// <summary>
				/// The one link from a role permission to registered role permissions.
				/// </summary>
				public readonly ObjectDependencyDescriptor DataLinkModelRegisterredRolePermission;

				internal DataLinkModelRolePermissionDependencies()
				{
					// Pairs this permission's Id with
					// DataLinkModelRegisterredRolePermission.IDRolePerm, the property that
					// descriptor registers as its parent key, so permissions are the second level
					// below a role.
					DataLinkModelRegisterredRolePermission = RegisterDependency(new ObjectDependencyDescriptor(
						ObjectDescriptors.DataLinkModelRolePermission,
						ObjectDescriptors.DataLinkModelRolePermission.Properties.Id,
						ObjectDescriptors.DataLinkModelRegisterredRolePermission,
						ObjectDescriptors.DataLinkModelRegisterredRolePermission.Properties.IDRolePerm
						));
				}
			}

			#endregion
		}

		#endregion

		#region DataModelRoleSetting

		public sealed partial class DataLinkModelRoleSetting : ObjectDescriptor
		{
			/// <summary>
			/// The base descriptor name ProjectOrModelRoleSetting matches the entry that
			/// BaseDescriptor returns.
			/// </summary>
			internal DataLinkModelRoleSetting() : base( 
				"75a4abb6-354d-514f-a3f6-31ccea9cefd1", //// Id
				"d4eb130a-f810-480e-a86e-8a69b8d39642", //// BatchId
				"DataLinkModelRoleSetting", //// Name
				"ProjectOrModelRoleSetting" //// BaseDescriptorName
				)
			{
				Properties = new DataLinkModelRoleSettingProperties(PropertiesOwner);

				// IDRole is the parent key, matching the child property of the role's
				// DataLinkModelRoleSetting dependency.
				RegisterParentProperty(Properties.IDRole);
			}

			#region Properties
			public DataLinkModelRoleSettingProperties Properties { get; private set; }
			public DataLinkModelRoleSettingDependencies Dependencies { get; private set; }
			public ObjectDescriptorClasses.ProjectOrModelRoleSetting BaseDescriptor
			{
				get
				{
					return ObjectDescriptors.ProjectOrModelRoleSetting;
				}
			}

			/// <summary>
			/// Matches the ProjectOrModelRoleSetting descriptor by Id, or defers to base.Equals.
			/// </summary>
			protected override bool Equals(ObjectDescriptor other)
			{
				if(other != null &&
				   BaseDescriptor.Id.Equals(other.Id))
				{
					return true;
				}

				return base.Equals(other);
			}

			/// <summary>
			/// Creates an empty dependency set; role settings have no children.
			/// </summary>
			internal override void InitializeDependencies()
			{
				Dependencies = new DataLinkModelRoleSettingDependencies();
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

			public sealed partial class DataLinkModelRoleSettingProperties : ObjectProperties
			{
				public readonly PropertyDescriptor IDRole;			////Int
				public readonly PropertyDescriptor IDSetting;			////Int
				/// <summary>
				/// Value is the only string field here, with a length of 2000.
				/// </summary>
				public readonly PropertyDescriptor Value;			////String (Length - 2000)
				public readonly PropertyDescriptor IDProjectContent;			////Int
				public readonly PropertyDescriptor ProjectContentState;			////Int
				public readonly PropertyDescriptor IsProjectContentProtected;			////Boolean

				internal DataLinkModelRoleSettingProperties(PropertyOwnerDescriptor owner) : base(owner)
				{
					IDRole = RegisterProperty(new PropertyDescriptor( "IDRole", 1, 1, false, 0, true, owner));
					IDSetting = RegisterProperty(new PropertyDescriptor( "IDSetting", 2, 2, false, 0, true, owner));
					// Value passes true as its fourth argument and 2000 as its fifth, so it is
					// registered like the other optional strings in this file.
					Value = RegisterProperty(new PropertyDescriptor( "Value", 3, 3, true, 2000, true, owner));
					IDProjectContent = RegisterProperty(new PropertyDescriptor( "IDProjectContent", 4, 4, true, 0, true, owner));
					ProjectContentState = RegisterProperty(new PropertyDescriptor( "ProjectContentState", 5, 5, false, 0, true, owner));
					IsProjectContentProtected = RegisterProperty(new PropertyDescriptor( "IsProjectContentProtected", 6, 6, false, 0, true, owner));
				}
			}

			#endregion

			#region Dependencies

			public sealed partial class DataLinkModelRoleSettingDependencies : ObjectDependencies
			{
				internal DataLinkModelRoleSettingDependencies()
				{
				}
			}

			#endregion
		}

		#endregion

		#region DataModelUserPermission

		public sealed partial class DataLinkModelUserPermission : ObjectDescriptor
		{
			/// <summary>
			/// This user permission descriptor hangs off IDProjectOrModel rather than IDRole, so no
			/// role dependency points to it.
			/// </summary>
			internal DataLinkModelUserPermission() : base( 
				"72b4cc3f-f2c7-50b7-aea3-f9c9ceee93e6", //// Id
				"a0501b9f-0cc7-421d-b9a9-3abf99f47f5a", //// BatchId
				"DataLinkModelUserPermission", //// Name
				"ProjectOrModelUserPermission" //// BaseDescriptorName
				)
			{
				Properties = new DataLinkModelUserPermissionProperties(PropertiesOwner);

				// Uses IDProjectOrModel as the parent key, even though it is the third field
				// registered; the parent key need not be the first property.
				RegisterParentProperty(Properties.IDProjectOrModel);
			}

			#region Properties
			public DataLinkModelUserPermissionProperties Properties { get; private set; }
			public DataLinkModelUserPermissionDependencies Dependencies { get; private set; }
			public ObjectDescriptorClasses.ProjectOrModelUserPermission BaseDescriptor
			{
				get
				{
					return ObjectDescriptors.ProjectOrModelUserPermission;
				}
			}

			/// <summary>
			/// Matches the ProjectOrModelUserPermission descriptor by Id, or defers to base.Equals.
			/// </summary>
			protected override bool Equals(ObjectDescriptor other)
			{
				if(other != null &&
				   BaseDescriptor.Id.Equals(other.Id))
				{
					return true;
				}

				return base.Equals(other);
			}

			/// <summary>
			/// Creates an empty dependency set for user permissions.
			/// </summary>
			internal override void InitializeDependencies()
			{
				Dependencies = new DataLinkModelUserPermissionDependencies();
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

			public sealed partial class DataLinkModelUserPermissionProperties : ObjectProperties
			{
				public readonly PropertyDescriptor IDPermission;			////Int
				public readonly PropertyDescriptor IDAuthorizationObject;			////Int
				public readonly PropertyDescriptor IDProjectOrModel;			////Int

				internal DataLinkModelUserPermissionProperties(PropertyOwnerDescriptor owner) : base(owner)
				{
					// All three fields are Int keys and pass false as the fourth argument.
					IDPermission = RegisterProperty(new PropertyDescriptor( "IDPermission", 1, 1, false, 0, true, owner));
					IDAuthorizationObject = RegisterProperty(new PropertyDescriptor( "IDAuthorizationObject", 2, 2, false, 0, true, owner));
					IDProjectOrModel = RegisterProperty(new PropertyDescriptor( "IDProjectOrModel", 3, 3, false, 0, true, owner));
				}
			}

			#endregion

			#region Dependencies

			public sealed partial class DataLinkModelUserPermissionDependencies : ObjectDependencies
			{
				internal DataLinkModelUserPermissionDependencies()
				{
				}
			}

			#endregion
		}

		#endregion

		#region DataModelUserSetting

		public sealed partial class DataLinkModelUserSetting : ObjectDescriptor
		{
			/// <summary>
			/// The user setting is the user-level counterpart to DataLinkModelRoleSetting, keyed by
			/// IDProjectOrModel and IDAuthorizationObject instead of IDRole.
			/// </summary>
			internal DataLinkModelUserSetting() : base( 
				"aca7e28d-b6c6-5446-8fbb-86951709bc68", //// Id
				"3e2aba6c-6ea6-4539-8145-0a63b96523a2", //// BatchId
				"DataLinkModelUserSetting", //// Name
				"ProjectOrModelUserSetting" //// BaseDescriptorName
				)
			{
				Properties = new DataLinkModelUserSettingProperties(PropertiesOwner);

				// IDProjectOrModel is the parent key, like the user permission's.
				RegisterParentProperty(Properties.IDProjectOrModel);
			}

			#region Properties
			public DataLinkModelUserSettingProperties Properties { get; private set; }
			public DataLinkModelUserSettingDependencies Dependencies { get; private set; }
			public ObjectDescriptorClasses.ProjectOrModelUserSetting BaseDescriptor
			{
				get
				{
					return ObjectDescriptors.ProjectOrModelUserSetting;
				}
			}

			/// <summary>
			/// Matches the ProjectOrModelUserSetting descriptor by Id, or defers to base.Equals.
			/// </summary>
			protected override bool Equals(ObjectDescriptor other)
			{
				if(other != null &&
				   BaseDescriptor.Id.Equals(other.Id))
				{
					return true;
				}

				return base.Equals(other);
			}

			/// <summary>
			/// Creates an empty dependency set for user settings.
			/// </summary>
			internal override void InitializeDependencies()
			{
				Dependencies = new DataLinkModelUserSettingDependencies();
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

			public sealed partial class DataLinkModelUserSettingProperties : ObjectProperties
			{
				public readonly PropertyDescriptor IDProjectOrModel;			////Int
				public readonly PropertyDescriptor IDAuthorizationObject;			////Int
				public readonly PropertyDescriptor IDSetting;			////Int
				public readonly PropertyDescriptor Value;			////String (Length - 2000)
				public readonly PropertyDescriptor IDProjectContent;			////Int
				public readonly PropertyDescriptor ProjectContentState;			////Int
				public readonly PropertyDescriptor IsProjectContentProtected;			////Boolean

				internal DataLinkModelUserSettingProperties(PropertyOwnerDescriptor owner) : base(owner)
				{
					IDProjectOrModel = RegisterProperty(new PropertyDescriptor( "IDProjectOrModel", 1, 1, false, 0, true, owner));
					// IDAuthorizationObject passes true as its fourth argument here, whereas the
					// user permission registers the same name with false.
					IDAuthorizationObject = RegisterProperty(new PropertyDescriptor( "IDAuthorizationObject", 2, 2, true, 0, true, owner));
					IDSetting = RegisterProperty(new PropertyDescriptor( "IDSetting", 3, 3, false, 0, true, owner));
					// Value has length 2000, the same as the role setting's Value.
					Value = RegisterProperty(new PropertyDescriptor( "Value", 4, 4, true, 2000, true, owner));
					IDProjectContent = RegisterProperty(new PropertyDescriptor( "IDProjectContent", 5, 5, true, 0, true, owner));
					ProjectContentState = RegisterProperty(new PropertyDescriptor( "ProjectContentState", 6, 6, false, 0, true, owner));
					IsProjectContentProtected = RegisterProperty(new PropertyDescriptor( "IsProjectContentProtected", 7, 7, false, 0, true, owner));
				}
			}

			#endregion

			#region Dependencies

			public sealed partial class DataLinkModelUserSettingDependencies : ObjectDependencies
			{
				internal DataLinkModelUserSettingDependencies()
				{
				}
			}

			#endregion
		}

		#endregion

		#region GlobalDataSource

		public sealed partial class GlobalDataSource : ObjectDescriptor
		{
			/// <summary>
			/// Id and BatchId are the same string, and the base descriptor name equals the
			/// descriptor's own name, so BaseDescriptor points at the GlobalDataSource entry of
			/// ObjectDescriptors.
			/// </summary>
			internal GlobalDataSource() : base( 
				"9865ee84-1013-4a7a-8ff1-8cbf4914de0d", //// Id
				"9865ee84-1013-4a7a-8ff1-8cbf4914de0d", //// BatchId
				"GlobalDataSource", //// Name
				"GlobalDataSource" //// BaseDescriptorName
				)
			{
				// No parent property is registered, so global data sources have no parent key.
				Properties = new GlobalDataSourceProperties(PropertiesOwner);

			}

			#region Properties
			public GlobalDataSourceProperties Properties { get; private set; }
			public GlobalDataSourceDependencies Dependencies { get; private set; }
			/// <summary>
			/// No Equals override follows, so comparisons use ObjectDescriptor's own Equals.
			/// </summary>
			public ObjectDescriptorClasses.GlobalDataSource BaseDescriptor
			{
				get
				{
					return ObjectDescriptors.GlobalDataSource;
				}
			}

			/// <summary>
			/// Returns true; of the descriptors here, only this one overrides
			/// HasLazyLoadingProperties.
			/// </summary>
			public override bool HasLazyLoadingProperties { get { return true; } }

			internal override void InitializeDependencies()
			{
				// Creates an empty dependency set for global data sources.
				Dependencies = new GlobalDataSourceDependencies();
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

			public sealed partial class GlobalDataSourceProperties : ObjectProperties
			{
				public readonly PropertyDescriptor Name;			////String (Length - 50)
				public readonly PropertyDescriptor Description;			////String (Length - 200)
				public readonly PropertyDescriptor SourceType;			////String (Length - 300)
				/// <summary>
				/// ConnectionString has length 1073741823, per its trailing comment.
				/// </summary>
				public readonly PropertyDescriptor ConnectionString;			////String (Length - 1073741823)

				internal GlobalDataSourceProperties(PropertyOwnerDescriptor owner) : base(owner)
				{
					Name = RegisterProperty(new PropertyDescriptor( "Name", 1, 1, false, 50, true, owner));
					Description = RegisterProperty(new PropertyDescriptor( "Description", 2, 2, true, 200, true, owner));
					SourceType = RegisterProperty(new PropertyDescriptor( "SourceType", 3, 3, false, 300, true, owner));
					// The second argument is 12 while the third continues the 1 to 4 sequence, so
					// code must not assume the two positions always match.
					ConnectionString = RegisterProperty(new PropertyDescriptor( "ConnectionString", 12, 4, false, 1073741823, true, owner));
				}
			}

			#endregion

			#region Dependencies

			public sealed partial class GlobalDataSourceDependencies : ObjectDependencies
			{
				internal GlobalDataSourceDependencies()
				{
				}
			}

			#endregion
		}

		#endregion

		#region GlobalSetting

		public sealed partial class GlobalSetting : ObjectDescriptor
		{
			/// <summary>
			/// Like GlobalDataSource, this descriptor uses one string for both Id and BatchId and
			/// is its own base descriptor.
			/// </summary>
			internal GlobalSetting() : base( 
				"ad5874d6-2bb8-4319-abf3-a3010324ea0e", //// Id
				"ad5874d6-2bb8-4319-abf3-a3010324ea0e", //// BatchId
				"GlobalSetting", //// Name
				"GlobalSetting" //// BaseDescriptorName
				)
			{
				// Registers no parent property, so settings stored here belong to no project or
				// model.
				Properties = new GlobalSettingProperties(PropertiesOwner);

			}

			#region Properties
			public GlobalSettingProperties Properties { get; private set; }
			public GlobalSettingDependencies Dependencies { get; private set; }
			/// <summary>
			/// Returns the GlobalSetting entry of ObjectDescriptors, which has this class's type.
			/// </summary>
			public ObjectDescriptorClasses.GlobalSetting BaseDescriptor
			{
				get
				{
					return ObjectDescriptors.GlobalSetting;
				}
			}

			/// <summary>
			/// Creates an empty dependency set for global settings.
			/// </summary>
			internal override void InitializeDependencies()
			{
				Dependencies = new GlobalSettingDependencies();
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

			public sealed partial class GlobalSettingProperties : ObjectProperties
			{
				public readonly PropertyDescriptor Name;			////String (Length - 50)
				public readonly PropertyDescriptor IDSettingType;			////Int
				public readonly PropertyDescriptor IDSettingDataType;			////Int
				/// <summary>
				/// Value has the same 1073741823 length as GlobalDataSource.ConnectionString, but
				/// this descriptor does not override HasLazyLoadingProperties.
				/// </summary>
				public readonly PropertyDescriptor Value;			////String (Length - 1073741823)

				internal GlobalSettingProperties(PropertyOwnerDescriptor owner) : base(owner)
				{
					Name = RegisterProperty(new PropertyDescriptor( "Name", 1, 1, false, 50, true, owner));
					// IDSettingType and IDSettingDataType are Int fields passing false as the
					// fourth argument; only Value passes true.
					IDSettingType = RegisterProperty(new PropertyDescriptor( "IDSettingType", 2, 2, false, 0, true, owner));
					IDSettingDataType = RegisterProperty(new PropertyDescriptor( "IDSettingDataType", 3, 3, false, 0, true, owner));
					Value = RegisterProperty(new PropertyDescriptor( "Value", 4, 4, true, 1073741823, true, owner));
				}
			}

			#endregion

			#region Dependencies

			public sealed partial class GlobalSettingDependencies : ObjectDependencies
			{
				internal GlobalSettingDependencies()
				{
				}
			}

			#endregion
		}

		#endregion

		#region MetaDataType

		public sealed partial class MetaDataType : ObjectDescriptor
		{
			/// <summary>
			/// Again one string serves as both Id and BatchId, and the descriptor names itself as
			/// its base.
			/// </summary>
			internal MetaDataType() : base( 
				"892a867c-dbbe-4760-8969-f55e2ddc3eab", //// Id
				"892a867c-dbbe-4760-8969-f55e2ddc3eab", //// BatchId
				"MetaDataType", //// Name
				"MetaDataType" //// BaseDescriptorName
				)
			{
				// Registers no parent property; metadata types stand alone.
				Properties = new MetaDataTypeProperties(PropertiesOwner);

			}

			#region Properties
			public MetaDataTypeProperties Properties { get; private set; }
			public MetaDataTypeDependencies Dependencies { get; private set; }
			public ObjectDescriptorClasses.MetaDataType BaseDescriptor
			{
				get
				{
					return ObjectDescriptors.MetaDataType;
				}
			}

			/// <summary>
			/// Creates an empty dependency set for metadata types.
			/// </summary>
			internal override void InitializeDependencies()
			{
				Dependencies = new MetaDataTypeDependencies();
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

			public sealed partial class MetaDataTypeProperties : ObjectProperties
			{
				public readonly PropertyDescriptor Name;			////String (Length - 50)
				public readonly PropertyDescriptor Description;			////String (Length - 200)
				/// <summary>
				/// Enum is an Int field; its name is used exactly as written.
				/// </summary>
				public readonly PropertyDescriptor Enum;			////Int

				internal MetaDataTypeProperties(PropertyOwnerDescriptor owner) : base(owner)
				{
					Name = RegisterProperty(new PropertyDescriptor( "Name", 1, 1, false, 50, true, owner));
					Description = RegisterProperty(new PropertyDescriptor( "Description", 2, 2, true, 200, true, owner));
					// Enum is registered at position 3 and passes false, like Name.
					Enum = RegisterProperty(new PropertyDescriptor( "Enum", 3, 3, false, 0, true, owner));
				}
			}

			#endregion

			#region Dependencies

			public sealed partial class MetaDataTypeDependencies : ObjectDependencies
			{
				internal MetaDataTypeDependencies()
				{
				}
			}

			#endregion
		}

		#endregion

		#region MetaTableType

		public sealed partial class MetaTableType : ObjectDescriptor
		{
			/// <summary>
			/// Same self-referencing pattern as the other three global descriptors: identical Id
			/// and BatchId, with its own name as the base descriptor name.
			/// </summary>
			internal MetaTableType() : base( 
				"f5f2eae6-88fe-44ed-a566-019cbb36a6cb", //// Id
				"f5f2eae6-88fe-44ed-a566-019cbb36a6cb", //// BatchId
				"MetaTableType", //// Name
				"MetaTableType" //// BaseDescriptorName
				)
			{
				// Builds the field descriptors from PropertiesOwner and registers no parent key.
				Properties = new MetaTableTypeProperties(PropertiesOwner);

			}

			#region Properties
			public MetaTableTypeProperties Properties { get; private set; }
			public MetaTableTypeDependencies Dependencies { get; private set; }
			/// <summary>
			/// Returns the MetaTableType entry of ObjectDescriptors, the same type as this class.
			/// </summary>
			public ObjectDescriptorClasses.MetaTableType BaseDescriptor
			{
				get
				{
					return ObjectDescriptors.MetaTableType;
				}
			}

			/// <summary>
			/// Creates an empty dependency set for metadata table types.
			/// </summary>
			internal override void InitializeDependencies()
			{
				Dependencies = new MetaTableTypeDependencies();
			}

			protected override ObjectDescriptor GetBaseDescriptor()
			{
				return BaseDescriptor;
			}
			protected override ObjectProperties GetProperties()
			{
				return Properties;
			}

			/// <summary>
			/// Returns null until InitializeDependencies has run, just like the other descriptors'
			/// GetDependencies.
			/// </summary>
			protected override ObjectDependencies GetDependencies()
			{
				return Dependencies;
			}

			#endregion
		}

		#endregion
	}

	#endregion
}

#pragma warning restore 1591
