#pragma warning disable 1591

namespace ZalneZa.Repository.Common.Metadata.Generated
{
    public static partial class ObjectDescriptorClasses
    {
		/// <summary>
		/// Describes the <see cref="ZalneZa.Repository.Project.ProjectRolePermission">ProjectRolePermission class</see>.
		/// </summary>
		public sealed partial class ProjectRolePermission : ObjectDescriptor
		{
			/// <summary>
			/// Holds one readonly PropertyDescriptor per stored member, so the set is fixed once
			/// the constructor has run; every descriptor is created with the same owner passed in
			/// from the outer descriptor.
			/// </summary>
			public new sealed class ProjectRolePermissionProperties : ObjectProperties
			{
				/// <summary>
				/// Each field is the value returned by RegisterProperty, so code can refer to a
				/// property by field instead of looking it up by its string name.
				/// </summary>
				public readonly PropertyDescriptor IDRole;
				public readonly PropertyDescriptor IDPermission;
				public readonly PropertyDescriptor IDProjectContent;
				public readonly PropertyDescriptor ProjectContentState;
				public readonly PropertyDescriptor IsProjectContentProtected;

				internal ProjectRolePermissionProperties(PropertyOwnerDescriptor owner) : base(owner)
				{
					// The two numbers after the name run 1 to 5 in step with registration order,
					// and the sixth argument is true here as it is for every property in this
					// file.
					IDRole = RegisterProperty(new PropertyDescriptor("IDRole", 1, 1,  false,0,true,owner));
					IDPermission = RegisterProperty(new PropertyDescriptor("IDPermission", 2, 2,  false,0,true,owner));
					// IDProjectContent is the only property of this class whose fourth argument is
					// true; the IDs before it and the state flags after it pass false.
					IDProjectContent = RegisterProperty(new PropertyDescriptor("IDProjectContent", 3, 3,  true,0,true,owner));
					ProjectContentState = RegisterProperty(new PropertyDescriptor("ProjectContentState", 4, 4,  false,0,true,owner));
					IsProjectContentProtected = RegisterProperty(new PropertyDescriptor("IsProjectContentProtected", 5, 5,  false,0,true,owner));
				}
			} //ProjectRolePermissionProperties
			
			/// <summary>
			/// Lists the descriptors that point back at a ProjectRolePermission; there is one,
			/// ProjectRegisterredRolePermission, linked through its IDRolePerm property.
			/// </summary>
			public new sealed class ProjectRolePermissionDependencies : ObjectDependencies
			{
				public readonly ObjectDependencyDescriptor ProjectRegisterredRolePermission;

				internal ProjectRolePermissionDependencies() : base()
				{
					// The four arguments read as two pairs: the owning descriptor with its Id
					// property, then the dependent descriptor with the property that stores that
					// Id. Both ObjectDescriptors entries and their Properties must already be set
					// when this runs, or the member access throws a NullReferenceException.
					ProjectRegisterredRolePermission = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.ProjectRolePermission, ObjectDescriptors.ProjectRolePermission.Properties.Id, ObjectDescriptors.ProjectRegisterredRolePermission, ObjectDescriptors.ProjectRegisterredRolePermission.Properties.IDRolePerm));
				}
			} //ProjectRolePermissionDependencies
		} //class ProjectRolePermission
		
		/// <summary>
		/// Describes the <see cref="ZalneZa.Repository.Project.ProjectRoleSetting">ProjectRoleSetting class</see>.
		/// </summary>
		public sealed class ProjectRoleSetting : ObjectDescriptor
		{
			/// <summary>
			/// Six properties; IDRole, registered first, is also the one the constructor hands to
			/// RegisterParentProperty.
			/// </summary>
			public new sealed class ProjectRoleSettingProperties : ObjectProperties
			{
				public readonly PropertyDescriptor IDRole;
				public readonly PropertyDescriptor IDSetting;
				public readonly PropertyDescriptor Value;
				public readonly PropertyDescriptor IDProjectContent;
				public readonly PropertyDescriptor ProjectContentState;
				public readonly PropertyDescriptor IsProjectContentProtected;

				internal ProjectRoleSettingProperties(PropertyOwnerDescriptor owner) : base(owner)
				{
					// IDRole and IDSetting both pass false and 0 in the fourth and fifth
					// arguments, the same pair every other ID property that is not marked true
					// uses in this file.
					IDRole = RegisterProperty(new PropertyDescriptor("IDRole", 1, 1,  false,0,true,owner));
					IDSetting = RegisterProperty(new PropertyDescriptor("IDSetting", 2, 2,  false,0,true,owner));
					// Value carries 2000 in the slot where ID and state properties carry 0 and
					// Name carries 50 elsewhere in this file; its two order numbers still match (3
					// and 3), and this descriptor does not override HasLazyLoadingProperties.
					Value = RegisterProperty(new PropertyDescriptor("Value", 3, 3,  true,2000,true,owner));
					IDProjectContent = RegisterProperty(new PropertyDescriptor("IDProjectContent", 4, 4,  true,0,true,owner));
					ProjectContentState = RegisterProperty(new PropertyDescriptor("ProjectContentState", 5, 5,  false,0,true,owner));
					IsProjectContentProtected = RegisterProperty(new PropertyDescriptor("IsProjectContentProtected", 6, 6,  false,0,true,owner));
				}
			} //ProjectRoleSettingProperties
			
			/// <summary>
			/// Registers no dependency fields, so no other descriptor is linked back to a
			/// ProjectRoleSetting through this object.
			/// </summary>
			public new sealed class ProjectRoleSettingDependencies : ObjectDependencies
			{

				internal ProjectRoleSettingDependencies() : base()
				{
				}
			} //ProjectRoleSettingDependencies

			/// <summary>
			/// Here the two identifier strings differ, and the second name is
			/// ProjectOrModelRoleSetting, the descriptor that BaseDescriptor returns; every other
			/// constructor in this file passes one identifier twice and its own name twice.
			/// </summary>
			internal ProjectRoleSetting()
				: base("1059e28a-399a-582a-bf37-e6dfabd332c1", "d4eb130a-f810-480e-a86e-8a69b8d39642", "ProjectRoleSetting", "ProjectOrModelRoleSetting")
			{
				// Properties must be assigned before the next line, which hands one of its fields
				// to RegisterParentProperty; PropertiesOwner is read only after the base
				// constructor has finished.
				Properties = new ProjectRoleSettingProperties(PropertiesOwner);
				// Marks IDRole as the property that links a role setting to the object it hangs
				// under.
				RegisterParentProperty(Properties.IDRole);
			}

			/// <summary>
			/// The new modifier hides the base member with a typed one, and the private setter
			/// leaves the constructor as the only place this is assigned.
			/// </summary>
			public new ProjectRoleSettingProperties Properties { get; private set; }
			/// <summary>
			/// Stays null until InitializeDependencies is called, so GetDependencies also returns
			/// null before then.
			/// </summary>
			public new ProjectRoleSettingDependencies Dependencies { get; private set; }
			
			/// <summary>
			/// Points at a different descriptor, ProjectOrModelRoleSetting, instead of at its own
			/// type as the other descriptors here do, and returns that descriptor's class as its
			/// type.
			/// </summary>
			public new ProjectOrModelRoleSetting BaseDescriptor { get { return ObjectDescriptors.ProjectOrModelRoleSetting; } }
			/// <summary>
			/// Treats this descriptor as equal to any descriptor whose Id is the Id of
			/// ProjectOrModelRoleSetting before falling back to the base comparison. For example,
			/// comparing with ObjectDescriptors.ProjectOrModelRoleSetting returns true even though
			/// the two objects differ; a null other skips the shortcut and goes straight to
			/// base.Equals.
			/// </summary>
			protected override bool Equals(ObjectDescriptor other)
			{
				if (!ReferenceEquals(other, null) && BaseDescriptor.Id.Equals(other.Id)) return true;
				return base.Equals(other);
			}

			/// <summary>
			/// Builds the empty dependencies object; the base type reaches it only through
			/// GetDependencies, so this must run before anything reads dependencies.
			/// </summary>
			internal override void InitializeDependencies()
			{
				Dependencies = new ProjectRoleSettingDependencies();
			}

			/// <summary>
			/// Lets ObjectDescriptor reach the typed BaseDescriptor, which code typed as the base
			/// class cannot see through the hiding new member.
			/// </summary>
			protected override ObjectDescriptor GetBaseDescriptor()
			{
				return BaseDescriptor;
			}

			/// <summary>
			/// Returns the typed properties object as ObjectProperties, so base code works with the
			/// same instance built in the constructor.
			/// </summary>
			protected override ObjectProperties GetProperties()
			{
				return Properties;
			}

			/// <summary>
			/// Returns null until InitializeDependencies has assigned the dependencies object.
			/// </summary>
			protected override ObjectDependencies GetDependencies()
			{
				return Dependencies;
			}
		} // ProjectRoleSetting
	
		/// <summary>
		/// Describes the <see cref="ZalneZa.Repository.Project.ProjectSharedMedia">ProjectSharedMedia class</see>.
		/// </summary>
		public sealed class ProjectSharedMedia : ObjectDescriptor
		{
			/// <summary>
			/// Nine properties; the first eight carry matching order numbers 1 to 8, and
			/// MediaStream, registered last, carries 17 and 9.
			/// </summary>
			public new sealed class ProjectSharedMediaProperties : ObjectProperties
			{
				public readonly PropertyDescriptor Name;
				public readonly PropertyDescriptor Description;
				public readonly PropertyDescriptor IDProject;
				public readonly PropertyDescriptor IDProjectMediaType;
				public readonly PropertyDescriptor Filename;
				public readonly PropertyDescriptor IDProjectContent;
				public readonly PropertyDescriptor ProjectContentState;
				public readonly PropertyDescriptor IsProjectContentProtected;
				public readonly PropertyDescriptor MediaStream;

				internal ProjectSharedMediaProperties(PropertyOwnerDescriptor owner) : base(owner)
				{
					// Name passes 50 and Description 200 in the fifth argument, the same pair
					// every Name and Description in this file uses.
					Name = RegisterProperty(new PropertyDescriptor("Name", 1, 1,  false,50,true,owner));
					Description = RegisterProperty(new PropertyDescriptor("Description", 2, 2,  true,200,true,owner));
					IDProject = RegisterProperty(new PropertyDescriptor("IDProject", 3, 3,  false,0,true,owner));
					IDProjectMediaType = RegisterProperty(new PropertyDescriptor("IDProjectMediaType", 4, 4,  false,0,true,owner));
					Filename = RegisterProperty(new PropertyDescriptor("Filename", 5, 5,  true,255,true,owner));
					IDProjectContent = RegisterProperty(new PropertyDescriptor("IDProjectContent", 6, 6,  true,0,true,owner));
					ProjectContentState = RegisterProperty(new PropertyDescriptor("ProjectContentState", 7, 7,  false,0,true,owner));
					IsProjectContentProtected = RegisterProperty(new PropertyDescriptor("IsProjectContentProtected", 8, 8,  false,0,true,owner));
					// MediaStream passes System.Int32.MaxValue in the slot where Name passes 50
					// and Filename 255. Its first number, 17, breaks the matched pair; the same
					// break, with the first number 8 above the second, appears only on the last
					// property of each descriptor here that returns true from
					// HasLazyLoadingProperties.
					MediaStream = RegisterProperty(new PropertyDescriptor("MediaStream", 17, 9,  true,System.Int32.MaxValue,true,owner));
				}
			} //ProjectSharedMediaProperties
			
			/// <summary>
			/// Registers no dependencies, so nothing is linked back to shared media through this
			/// object.
			/// </summary>
			public new sealed class ProjectSharedMediaDependencies : ObjectDependencies
			{

				internal ProjectSharedMediaDependencies() : base()
				{
				}
			} //ProjectSharedMediaDependencies

			/// <summary>
			/// The identifier and the name are each passed twice, and BaseDescriptor below returns
			/// the ObjectDescriptors entry of this same type.
			/// </summary>
			internal ProjectSharedMedia()
				: base("ca19ea57-9400-454b-88e5-bc57ad791351", "ca19ea57-9400-454b-88e5-bc57ad791351", "ProjectSharedMedia", "ProjectSharedMedia")
			{
				Properties = new ProjectSharedMediaProperties(PropertiesOwner);
				// Shared media attach to a project through IDProject, registered as the parent
				// property.
				RegisterParentProperty(Properties.IDProject);
			}

			public new ProjectSharedMediaProperties Properties { get; private set; }
			public new ProjectSharedMediaDependencies Dependencies { get; private set; }
			
			public new ProjectSharedMedia BaseDescriptor { get { return ObjectDescriptors.ProjectSharedMedia; } }
			/// <summary>
			/// Always true for this descriptor, the one in this file whose last property passes
			/// System.Int32.MaxValue.
			/// </summary>
			public override bool HasLazyLoadingProperties { get { return true; } }
			internal override void InitializeDependencies()
			{
				Dependencies = new ProjectSharedMediaDependencies();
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
		} // ProjectSharedMedia
	
		/// <summary>
		/// Describes the <see cref="ZalneZa.Repository.Project.ProjectSharedString">ProjectSharedString class</see>.
		/// </summary>
		public sealed class ProjectSharedString : ObjectDescriptor
		{
			/// <summary>
			/// Nine properties with matching order numbers 1 to 9; none breaks the pattern, and
			/// this descriptor does not override HasLazyLoadingProperties.
			/// </summary>
			public new sealed class ProjectSharedStringProperties : ObjectProperties
			{
				public readonly PropertyDescriptor Name;
				public readonly PropertyDescriptor Description;
				public readonly PropertyDescriptor IDCreatorLanguage;
				public readonly PropertyDescriptor IDProject;
				public readonly PropertyDescriptor IDProjectSharedStringType;
				public readonly PropertyDescriptor UName;
				public readonly PropertyDescriptor IDProjectContent;
				public readonly PropertyDescriptor ProjectContentState;
				public readonly PropertyDescriptor IsProjectContentProtected;

				internal ProjectSharedStringProperties(PropertyOwnerDescriptor owner) : base(owner)
				{
					Name = RegisterProperty(new PropertyDescriptor("Name", 1, 1,  false,50,true,owner));
					Description = RegisterProperty(new PropertyDescriptor("Description", 2, 2,  true,200,true,owner));
					// IDCreatorLanguage and UName are marked true in the fourth argument, unlike
					// Name, IDProject and IDProjectSharedStringType.
					IDCreatorLanguage = RegisterProperty(new PropertyDescriptor("IDCreatorLanguage", 3, 3,  true,0,true,owner));
					IDProject = RegisterProperty(new PropertyDescriptor("IDProject", 4, 4,  false,0,true,owner));
					IDProjectSharedStringType = RegisterProperty(new PropertyDescriptor("IDProjectSharedStringType", 5, 5,  false,0,true,owner));
					UName = RegisterProperty(new PropertyDescriptor("UName", 6, 6,  true,50,true,owner));
					IDProjectContent = RegisterProperty(new PropertyDescriptor("IDProjectContent", 7, 7,  true,0,true,owner));
					ProjectContentState = RegisterProperty(new PropertyDescriptor("ProjectContentState", 8, 8,  false,0,true,owner));
					IsProjectContentProtected = RegisterProperty(new PropertyDescriptor("IsProjectContentProtected", 9, 9,  false,0,true,owner));
				}
			} //ProjectSharedStringProperties
			
			/// <summary>
			/// The Id used below is not among the fields of ProjectSharedStringProperties, so it is
			/// a member inherited from ObjectProperties.
			/// </summary>
			public new sealed class ProjectSharedStringDependencies : ObjectDependencies
			{
				public readonly ObjectDependencyDescriptor ProjectSharedStringValue;

				internal ProjectSharedStringDependencies() : base()
				{
					// Links each ProjectSharedString to its ProjectSharedStringValue entries by
					// IDProjectSharedString; that same property is the parent property
					// ProjectSharedStringValue registers, so both directions of the link use one
					// field.
					ProjectSharedStringValue = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.ProjectSharedString, ObjectDescriptors.ProjectSharedString.Properties.Id, ObjectDescriptors.ProjectSharedStringValue, ObjectDescriptors.ProjectSharedStringValue.Properties.IDProjectSharedString));
				}
			} //ProjectSharedStringDependencies

			/// <summary>
			/// Follows the single-identifier pattern: the same identifier and the same name each
			/// appear twice.
			/// </summary>
			internal ProjectSharedString()
				: base("cd7fa985-df45-418a-8079-9e9dbab9f58b", "cd7fa985-df45-418a-8079-9e9dbab9f58b", "ProjectSharedString", "ProjectSharedString")
			{
				Properties = new ProjectSharedStringProperties(PropertiesOwner);
				// Shared strings hang under a project through IDProject, like shared media and
				// storage aliases.
				RegisterParentProperty(Properties.IDProject);
			}

			public new ProjectSharedStringProperties Properties { get; private set; }
			public new ProjectSharedStringDependencies Dependencies { get; private set; }
			
			public new ProjectSharedString BaseDescriptor { get { return ObjectDescriptors.ProjectSharedString; } }
			/// <summary>
			/// Reads ObjectDescriptors.ProjectSharedStringValue through the dependencies
			/// constructor, so that descriptor and its Properties must exist before this is called.
			/// </summary>
			internal override void InitializeDependencies()
			{
				Dependencies = new ProjectSharedStringDependencies();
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
		} // ProjectSharedString
	
		/// <summary>
		/// Describes the <see cref="ZalneZa.Repository.Project.ProjectSharedStringType">ProjectSharedStringType class</see>.
		/// </summary>
		public sealed class ProjectSharedStringType : ObjectDescriptor
		{
			/// <summary>
			/// Only Name, Description and Enum, without the IDProjectContent, ProjectContentState
			/// and IsProjectContentProtected trio the other descriptors here carry.
			/// </summary>
			public new sealed class ProjectSharedStringTypeProperties : ObjectProperties
			{
				public readonly PropertyDescriptor Name;
				public readonly PropertyDescriptor Description;
				public readonly PropertyDescriptor Enum;

				internal ProjectSharedStringTypeProperties(PropertyOwnerDescriptor owner) : base(owner)
				{
					Name = RegisterProperty(new PropertyDescriptor("Name", 1, 1,  false,50,true,owner));
					Description = RegisterProperty(new PropertyDescriptor("Description", 2, 2,  true,200,true,owner));
					// Enum passes false and 0, the same arguments as the ID properties.
					Enum = RegisterProperty(new PropertyDescriptor("Enum", 3, 3,  false,0,true,owner));
				}
			} //ProjectSharedStringTypeProperties
			
			public new sealed class ProjectSharedStringTypeDependencies : ObjectDependencies
			{

				internal ProjectSharedStringTypeDependencies() : base()
				{
				}
			} //ProjectSharedStringTypeDependencies

			/// <summary>
			/// No parent property is registered, so a shared string type is not tied to any owning
			/// object through this descriptor.
			/// </summary>
			internal ProjectSharedStringType()
				: base("66d5240d-0a5f-4686-a0b1-8bd29bdc8b3b", "66d5240d-0a5f-4686-a0b1-8bd29bdc8b3b", "ProjectSharedStringType", "ProjectSharedStringType")
			{
				Properties = new ProjectSharedStringTypeProperties(PropertiesOwner);
			}

			public new ProjectSharedStringTypeProperties Properties { get; private set; }
			public new ProjectSharedStringTypeDependencies Dependencies { get; private set; }
			
			/// <summary>
			/// Returns the ObjectDescriptors entry for this type, so equality and base lookups go
			/// through the same instance.
			/// </summary>
			public new ProjectSharedStringType BaseDescriptor { get { return ObjectDescriptors.ProjectSharedStringType; } }
			internal override void InitializeDependencies()
			{
				Dependencies = new ProjectSharedStringTypeDependencies();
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
		} // ProjectSharedStringType
	
		/// <summary>
		/// Describes the <see cref="ZalneZa.Repository.Project.ProjectSharedStringValue">ProjectSharedStringValue class</see>.
		/// </summary>
		public sealed class ProjectSharedStringValue : ObjectDescriptor
		{
			/// <summary>
			/// Six properties; IDProjectSharedString comes first and is the parent property, while
			/// Content, registered last, carries mismatched order numbers.
			/// </summary>
			public new sealed class ProjectSharedStringValueProperties : ObjectProperties
			{
				public readonly PropertyDescriptor IDProjectSharedString;
				public readonly PropertyDescriptor IDProjectLanguage;
				public readonly PropertyDescriptor IDProjectContent;
				public readonly PropertyDescriptor ProjectContentState;
				public readonly PropertyDescriptor IsProjectContentProtected;
				public readonly PropertyDescriptor Content;

				internal ProjectSharedStringValueProperties(PropertyOwnerDescriptor owner) : base(owner)
				{
					IDProjectSharedString = RegisterProperty(new PropertyDescriptor("IDProjectSharedString", 1, 1,  false,0,true,owner));
					// IDProjectLanguage passes false in the fourth argument, so a value is
					// registered against both a shared string and a language.
					IDProjectLanguage = RegisterProperty(new PropertyDescriptor("IDProjectLanguage", 2, 2,  false,0,true,owner));
					IDProjectContent = RegisterProperty(new PropertyDescriptor("IDProjectContent", 3, 3,  true,0,true,owner));
					ProjectContentState = RegisterProperty(new PropertyDescriptor("ProjectContentState", 4, 4,  false,0,true,owner));
					IsProjectContentProtected = RegisterProperty(new PropertyDescriptor("IsProjectContentProtected", 5, 5,  false,0,true,owner));
					// Content carries 14 and 6, again 8 apart, and 255 in the slot where Name
					// elsewhere carries 50; it is the property that sets this descriptor apart
					// from ProjectSharedString.
					Content = RegisterProperty(new PropertyDescriptor("Content", 14, 6,  true,255,true,owner));
				}
			} //ProjectSharedStringValueProperties
			
			/// <summary>
			/// Registers no dependencies, so ProjectSharedStringValue ends the shared-string chain.
			/// </summary>
			public new sealed class ProjectSharedStringValueDependencies : ObjectDependencies
			{

				internal ProjectSharedStringValueDependencies() : base()
				{
				}
			} //ProjectSharedStringValueDependencies

			internal ProjectSharedStringValue()
				: base("7a7e71d4-80e9-4a1d-9815-5157c1af651b", "7a7e71d4-80e9-4a1d-9815-5157c1af651b", "ProjectSharedStringValue", "ProjectSharedStringValue")
			{
				Properties = new ProjectSharedStringValueProperties(PropertiesOwner);
				// The parent is the shared string, not the project, so values sit one level below
				// ProjectSharedString.
				RegisterParentProperty(Properties.IDProjectSharedString);
			}

			public new ProjectSharedStringValueProperties Properties { get; private set; }
			public new ProjectSharedStringValueDependencies Dependencies { get; private set; }
			
			public new ProjectSharedStringValue BaseDescriptor { get { return ObjectDescriptors.ProjectSharedStringValue; } }
			/// <summary>
			/// Always true here, matching Content's mismatched order numbers.
			/// </summary>
			public override bool HasLazyLoadingProperties { get { return true; } }
			internal override void InitializeDependencies()
			{
				Dependencies = new ProjectSharedStringValueDependencies();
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
		} // ProjectSharedStringValue
	
		/// <summary>
		/// Describes the <see cref="ZalneZa.Repository.Project.ProjectStatusType">ProjectStatusType class</see>.
		/// </summary>
		public sealed class ProjectStatusType : ObjectDescriptor
		{
			/// <summary>
			/// Same three properties and same arguments as ProjectSharedStringTypeProperties.
			/// </summary>
			public new sealed class ProjectStatusTypeProperties : ObjectProperties
			{
				public readonly PropertyDescriptor Name;
				public readonly PropertyDescriptor Description;
				public readonly PropertyDescriptor Enum;

				internal ProjectStatusTypeProperties(PropertyOwnerDescriptor owner) : base(owner)
				{
					Name = RegisterProperty(new PropertyDescriptor("Name", 1, 1,  false,50,true,owner));
					Description = RegisterProperty(new PropertyDescriptor("Description", 2, 2,  true,200,true,owner));
					Enum = RegisterProperty(new PropertyDescriptor("Enum", 3, 3,  false,0,true,owner));
				}
			} //ProjectStatusTypeProperties
			
			public new sealed class ProjectStatusTypeDependencies : ObjectDependencies
			{

				internal ProjectStatusTypeDependencies() : base()
				{
				}
			} //ProjectStatusTypeDependencies

			/// <summary>
			/// Registers no parent property, like the other descriptors in this file that carry
			/// only Name, Description and Enum.
			/// </summary>
			internal ProjectStatusType()
				: base("a171f9e0-9953-431a-997b-5365204affae", "a171f9e0-9953-431a-997b-5365204affae", "ProjectStatusType", "ProjectStatusType")
			{
				Properties = new ProjectStatusTypeProperties(PropertiesOwner);
			}

			public new ProjectStatusTypeProperties Properties { get; private set; }
			public new ProjectStatusTypeDependencies Dependencies { get; private set; }
			
			/// <summary>
			/// Returns the ObjectDescriptors entry for this type; GetBaseDescriptor hands it to the
			/// base class.
			/// </summary>
			public new ProjectStatusType BaseDescriptor { get { return ObjectDescriptors.ProjectStatusType; } }
			internal override void InitializeDependencies()
			{
				Dependencies = new ProjectStatusTypeDependencies();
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
		} // ProjectStatusType
	
		/// <summary>
		/// Describes the <see cref="ZalneZa.Repository.Project.ProjectStorageAlias">ProjectStorageAlias class</see>.
		/// </summary>
		public sealed class ProjectStorageAlias : ObjectDescriptor
		{
			/// <summary>
			/// IDProject is registered first here, ahead of Name and Description, with order
			/// numbers matching from 1 to 7 until Definition.
			/// </summary>
			public new sealed class ProjectStorageAliasProperties : ObjectProperties
			{
				public readonly PropertyDescriptor IDProject;
				public readonly PropertyDescriptor Name;
				public readonly PropertyDescriptor Description;
				public readonly PropertyDescriptor IDStorageType;
				public readonly PropertyDescriptor IDProjectContent;
				public readonly PropertyDescriptor ProjectContentState;
				public readonly PropertyDescriptor IsProjectContentProtected;
				public readonly PropertyDescriptor Definition;

				internal ProjectStorageAliasProperties(PropertyOwnerDescriptor owner) : base(owner)
				{
					IDProject = RegisterProperty(new PropertyDescriptor("IDProject", 1, 1,  false,0,true,owner));
					Name = RegisterProperty(new PropertyDescriptor("Name", 2, 2,  false,50,true,owner));
					Description = RegisterProperty(new PropertyDescriptor("Description", 3, 3,  true,200,true,owner));
					// IDStorageType passes false in the fourth argument, so every alias carries a
					// storage type alongside its project.
					IDStorageType = RegisterProperty(new PropertyDescriptor("IDStorageType", 4, 4,  false,0,true,owner));
					IDProjectContent = RegisterProperty(new PropertyDescriptor("IDProjectContent", 5, 5,  true,0,true,owner));
					ProjectContentState = RegisterProperty(new PropertyDescriptor("ProjectContentState", 6, 6,  false,0,true,owner));
					IsProjectContentProtected = RegisterProperty(new PropertyDescriptor("IsProjectContentProtected", 7, 7,  false,0,true,owner));
					// Definition carries 16 and 8 and passes false in the fourth argument, while
					// the Definition in ProjectStorageAliasSetting passes true; both use
					// 1073741823 in the fifth slot.
					Definition = RegisterProperty(new PropertyDescriptor("Definition", 16, 8,  false,1073741823,true,owner));
				}
			} //ProjectStorageAliasProperties
			
			/// <summary>
			/// Holds the one link from a storage alias to its settings.
			/// </summary>
			public new sealed class ProjectStorageAliasDependencies : ObjectDependencies
			{
				public readonly ObjectDependencyDescriptor ProjectStorageAliasSetting;

				internal ProjectStorageAliasDependencies() : base()
				{
					// Links an alias to its ProjectStorageAliasSetting entries by
					// IDProjectStorageAlias, which is also the parent property those settings
					// register.
					ProjectStorageAliasSetting = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.ProjectStorageAlias, ObjectDescriptors.ProjectStorageAlias.Properties.Id, ObjectDescriptors.ProjectStorageAliasSetting, ObjectDescriptors.ProjectStorageAliasSetting.Properties.IDProjectStorageAlias));
				}
			} //ProjectStorageAliasDependencies

			internal ProjectStorageAlias()
				: base("c1ac0d0c-c6bb-46bc-87c1-f42b62003191", "c1ac0d0c-c6bb-46bc-87c1-f42b62003191", "ProjectStorageAlias", "ProjectStorageAlias")
			{
				Properties = new ProjectStorageAliasProperties(PropertiesOwner);
				// Storage aliases hang under a project through IDProject.
				RegisterParentProperty(Properties.IDProject);
			}

			public new ProjectStorageAliasProperties Properties { get; private set; }
			public new ProjectStorageAliasDependencies Dependencies { get; private set; }
			
			public new ProjectStorageAlias BaseDescriptor { get { return ObjectDescriptors.ProjectStorageAlias; } }
			/// <summary>
			/// Always true for storage aliases, matching Definition's mismatched order numbers.
			/// </summary>
			public override bool HasLazyLoadingProperties { get { return true; } }
			internal override void InitializeDependencies()
			{
				// Reads ObjectDescriptors.ProjectStorageAliasSetting, so that descriptor must
				// already be built when this is called.
				Dependencies = new ProjectStorageAliasDependencies();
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
		} // ProjectStorageAlias
	
		/// <summary>
		/// Describes the <see cref="ZalneZa.Repository.Project.ProjectStorageAliasSetting">ProjectStorageAliasSetting class</see>.
		/// </summary>
		public sealed class ProjectStorageAliasSetting : ObjectDescriptor
		{
			/// <summary>
			/// Twelve properties, the most of any descriptor here; order numbers match from 1 to 11
			/// and only Definition breaks the pattern.
			/// </summary>
			public new sealed class ProjectStorageAliasSettingProperties : ObjectProperties
			{
				public readonly PropertyDescriptor IDProjectStorageAlias;
				public readonly PropertyDescriptor IDRoleOrAuthorization;
				public readonly PropertyDescriptor IDDatabaseAuthenticationType;
				public readonly PropertyDescriptor Enabled;
				public readonly PropertyDescriptor Username;
				public readonly PropertyDescriptor StoreUsername;
				public readonly PropertyDescriptor Password;
				public readonly PropertyDescriptor StorePassword;
				public readonly PropertyDescriptor IDProjectContent;
				public readonly PropertyDescriptor ProjectContentState;
				public readonly PropertyDescriptor IsProjectContentProtected;
				public readonly PropertyDescriptor Definition;

				internal ProjectStorageAliasSettingProperties(PropertyOwnerDescriptor owner) : base(owner)
				{
					IDProjectStorageAlias = RegisterProperty(new PropertyDescriptor("IDProjectStorageAlias", 1, 1,  false,0,true,owner));
					// IDRoleOrAuthorization is marked true in the fourth argument, unlike
					// IDProjectStorageAlias and IDDatabaseAuthenticationType.
					IDRoleOrAuthorization = RegisterProperty(new PropertyDescriptor("IDRoleOrAuthorization", 2, 2,  true,0,true,owner));
					IDDatabaseAuthenticationType = RegisterProperty(new PropertyDescriptor("IDDatabaseAuthenticationType", 3, 3,  false,0,true,owner));
					Enabled = RegisterProperty(new PropertyDescriptor("Enabled", 4, 4,  false,0,true,owner));
					// Username and Password each pass 500 in the fifth argument, and each is
					// followed by a StoreUsername or StorePassword property that passes false and
					// 0.
					Username = RegisterProperty(new PropertyDescriptor("Username", 5, 5,  true,500,true,owner));
					StoreUsername = RegisterProperty(new PropertyDescriptor("StoreUsername", 6, 6,  false,0,true,owner));
					Password = RegisterProperty(new PropertyDescriptor("Password", 7, 7,  true,500,true,owner));
					StorePassword = RegisterProperty(new PropertyDescriptor("StorePassword", 8, 8,  false,0,true,owner));
					IDProjectContent = RegisterProperty(new PropertyDescriptor("IDProjectContent", 9, 9,  true,0,true,owner));
					ProjectContentState = RegisterProperty(new PropertyDescriptor("ProjectContentState", 10, 10,  false,0,true,owner));
					IsProjectContentProtected = RegisterProperty(new PropertyDescriptor("IsProjectContentProtected", 11, 11,  false,0,true,owner));
					// Definition carries 20 and 12, again 8 apart, and is marked true in the
					// fourth argument.
					Definition = RegisterProperty(new PropertyDescriptor("Definition", 20, 12,  true,1073741823,true,owner));
				}
			} //ProjectStorageAliasSettingProperties
			
			/// <summary>
			/// Registers no dependencies, so settings are the last level below ProjectStorageAlias.
			/// </summary>
			public new sealed class ProjectStorageAliasSettingDependencies : ObjectDependencies
			{

				internal ProjectStorageAliasSettingDependencies() : base()
				{
				}
			} //ProjectStorageAliasSettingDependencies

			internal ProjectStorageAliasSetting()
				: base("ad6f1a9e-2fe0-4219-8e11-462a151c8ac2", "ad6f1a9e-2fe0-4219-8e11-462a151c8ac2", "ProjectStorageAliasSetting", "ProjectStorageAliasSetting")
			{
				Properties = new ProjectStorageAliasSettingProperties(PropertiesOwner);
				// Settings hang under their storage alias, not the project, through
				// IDProjectStorageAlias.
				RegisterParentProperty(Properties.IDProjectStorageAlias);
			}

			public new ProjectStorageAliasSettingProperties Properties { get; private set; }
			public new ProjectStorageAliasSettingDependencies Dependencies { get; private set; }
			
			public new ProjectStorageAliasSetting BaseDescriptor { get { return ObjectDescriptors.ProjectStorageAliasSetting; } }
			/// <summary>
			/// Always true here, matching Definition's mismatched order numbers.
			/// </summary>
			public override bool HasLazyLoadingProperties { get { return true; } }
			internal override void InitializeDependencies()
			{
				Dependencies = new ProjectStorageAliasSettingDependencies();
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
		} // ProjectStorageAliasSetting
	
		/// <summary>
		/// Describes the <see cref="ZalneZa.Repository.Project.ProjectStorageType">ProjectStorageType class</see>.
		/// </summary>
		public sealed class ProjectStorageType : ObjectDescriptor
		{
			/// <summary>
			/// Same three properties and same arguments as the other descriptors here that carry
			/// only Name, Description and Enum.
			/// </summary>
			public new sealed class ProjectStorageTypeProperties : ObjectProperties
			{
				public readonly PropertyDescriptor Name;
				public readonly PropertyDescriptor Description;
				public readonly PropertyDescriptor Enum;

				internal ProjectStorageTypeProperties(PropertyOwnerDescriptor owner) : base(owner)
				{
					Name = RegisterProperty(new PropertyDescriptor("Name", 1, 1,  false,50,true,owner));
					Description = RegisterProperty(new PropertyDescriptor("Description", 2, 2,  true,200,true,owner));
					Enum = RegisterProperty(new PropertyDescriptor("Enum", 3, 3,  false,0,true,owner));
				}
			} //ProjectStorageTypeProperties
			
			public new sealed class ProjectStorageTypeDependencies : ObjectDependencies
			{

				internal ProjectStorageTypeDependencies() : base()
				{
				}
			} //ProjectStorageTypeDependencies

			/// <summary>
			/// Registers no parent property, so storage types stand alone.
			/// </summary>
			internal ProjectStorageType()
				: base("42d1675d-fa30-45f5-9609-df165bb2e408", "42d1675d-fa30-45f5-9609-df165bb2e408", "ProjectStorageType", "ProjectStorageType")
			{
				Properties = new ProjectStorageTypeProperties(PropertiesOwner);
			}

			public new ProjectStorageTypeProperties Properties { get; private set; }
			public new ProjectStorageTypeDependencies Dependencies { get; private set; }
			
			/// <summary>
			/// Returns the ObjectDescriptors entry for this type through the hiding new member.
			/// </summary>
			public new ProjectStorageType BaseDescriptor { get { return ObjectDescriptors.ProjectStorageType; } }
			internal override void InitializeDependencies()
			{
				Dependencies = new ProjectStorageTypeDependencies();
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
		} // ProjectStorageType
	
		/// <summary>
		/// Describes the <see cref="ZalneZa.Repository.Project.ProjectStringHierarchy">ProjectStringHierarchy class</see>.
		/// </summary>
		public sealed class ProjectStringHierarchy : ObjectDescriptor
		{
			/// <summary>
			/// Eight properties; order numbers match from 1 to 7, and XML, registered last, carries
			/// 16 and 8.
			/// </summary>
			public new sealed class ProjectStringHierarchyProperties : ObjectProperties
			{
				public readonly PropertyDescriptor IDProject;
				public readonly PropertyDescriptor Name;
				public readonly PropertyDescriptor Description;
				public readonly PropertyDescriptor IDXMLDefinition;
				public readonly PropertyDescriptor ProjectContentState;
				public readonly PropertyDescriptor IDProjectContent;
				public readonly PropertyDescriptor IsProjectContentProtected;
				public readonly PropertyDescriptor XML;

				internal ProjectStringHierarchyProperties(PropertyOwnerDescriptor owner) : base(owner)
				{
					IDProject = RegisterProperty(new PropertyDescriptor("IDProject", 1, 1,  false,0,true,owner));
					Name = RegisterProperty(new PropertyDescriptor("Name", 2, 2,  false,50,true,owner));
					Description = RegisterProperty(new PropertyDescriptor("Description", 3, 3,  true,200,true,owner));
					// IDXMLDefinition is marked true in the fourth argument, unlike IDProject.
					IDXMLDefinition = RegisterProperty(new PropertyDescriptor("IDXMLDefinition", 4, 4,  true,0,true,owner));
					// ProjectContentState is registered before IDProjectContent here, the reverse
					// of every other descriptor in this file that has both, and the order numbers
					// follow registration order (5 then 6).
					ProjectContentState = RegisterProperty(new PropertyDescriptor("ProjectContentState", 5, 5,  false,0,true,owner));
					IDProjectContent = RegisterProperty(new PropertyDescriptor("IDProjectContent", 6, 6,  true,0,true,owner));
					IsProjectContentProtected = RegisterProperty(new PropertyDescriptor("IsProjectContentProtected", 7, 7,  false,0,true,owner));
					// XML passes 1073741823 in the fifth argument, the same value as the two
					// Definition properties, and its 16 against 8 matches
					// ProjectStorageAlias.Definition.
					XML = RegisterProperty(new PropertyDescriptor("XML", 16, 8,  true,1073741823,true,owner));
				}
			} //ProjectStringHierarchyProperties
			
			/// <summary>
			/// Members link back through IDProjectStringHierarchy, which is also the parent
			/// property registered by ProjectStringHierarchyMember.
			/// </summary>
			public new sealed class ProjectStringHierarchyDependencies : ObjectDependencies
			{
				public readonly ObjectDependencyDescriptor ProjectStringHierarchyMember;

				internal ProjectStringHierarchyDependencies() : base()
				{
					// Needs ObjectDescriptors.ProjectStringHierarchyMember and its Properties to
					// be set before this runs; a null entry throws a NullReferenceException here.
					ProjectStringHierarchyMember = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.ProjectStringHierarchy, ObjectDescriptors.ProjectStringHierarchy.Properties.Id, ObjectDescriptors.ProjectStringHierarchyMember, ObjectDescriptors.ProjectStringHierarchyMember.Properties.IDProjectStringHierarchy));
				}
			} //ProjectStringHierarchyDependencies

			internal ProjectStringHierarchy()
				: base("2837a39b-d625-4cf6-82d1-2b3b76d893f8", "2837a39b-d625-4cf6-82d1-2b3b76d893f8", "ProjectStringHierarchy", "ProjectStringHierarchy")
			{
				Properties = new ProjectStringHierarchyProperties(PropertiesOwner);
				// String hierarchies hang under a project through IDProject.
				RegisterParentProperty(Properties.IDProject);
			}

			public new ProjectStringHierarchyProperties Properties { get; private set; }
			public new ProjectStringHierarchyDependencies Dependencies { get; private set; }
			
			public new ProjectStringHierarchy BaseDescriptor { get { return ObjectDescriptors.ProjectStringHierarchy; } }
			/// <summary>
			/// Always true for string hierarchies, matching XML's mismatched order numbers.
			/// </summary>
			public override bool HasLazyLoadingProperties { get { return true; } }
			internal override void InitializeDependencies()
			{
				// Builds the one dependency link to ProjectStringHierarchyMember; until this runs,
				// Dependencies stays null.
				Dependencies = new ProjectStringHierarchyDependencies();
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
		} // ProjectStringHierarchy
	}
}
#pragma warning restore 1591
