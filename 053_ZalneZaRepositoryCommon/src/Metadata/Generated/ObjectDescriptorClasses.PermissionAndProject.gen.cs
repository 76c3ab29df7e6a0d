/*
 * Declares the metadata descriptors for the permission and project record types, each a sealed
 * class nested in ObjectDescriptorClasses and derived from ObjectDescriptor. A descriptor
 * constructor passes a GUID string and a type name to the base, then builds a properties object
 * whose constructor registers one PropertyDescriptor per field, and for some types marks one ID
 * field with RegisterParentProperty. Dependencies are built in a separate step,
 * InitializeDependencies, because the non-empty dependency constructors read other descriptors and
 * their Properties from the ObjectDescriptors registry. Each dependency entry pairs this
 * descriptor and its Id property with another descriptor and the field on it that holds that Id.
 * BaseDescriptor returns the registry instance, and the protected Get overrides hand
 * BaseDescriptor, Properties and Dependencies to the base class through their base types.
 */
namespace ZalneZa.Repository.Common.Metadata.Generated
{
    #region ObjectDescriptors

    public static partial class ObjectDescriptorClasses
    {
        //
        // Permission
        //
        public sealed partial class Permission
            : ObjectDescriptor
        {
            #region Properties

            public sealed partial class PermissionProperties
                : ObjectProperties
            {
                /// <summary>
                /// Registers the Permission fields against the owner the descriptor passes in; each
                /// RegisterProperty result is kept in a member so callers reach a property by name,
                /// the same way the dependency constructors below reach
                /// ObjectDescriptors.ProjectAttachment.Properties.IDProject.
                /// </summary>
                internal PermissionProperties(
                    PropertyOwnerDescriptor owner)
                    : base(owner)
                {
                    // The third PropertyDescriptor argument runs 1 to 5 through this constructor
                    // in registration order, and every properties class in this document keeps
                    // such an unbroken run from 1; giving a new property the next number keeps
                    // that pattern.
                    Name = RegisterProperty(new PropertyDescriptor("Name", 1, 1, false, 50, true, owner));
                    Description = RegisterProperty(new PropertyDescriptor("Description", 2, 2, true, 200, true, owner));
                    Type = RegisterProperty(new PropertyDescriptor("Type", 3, 3, false, 0, true, owner));
                    IDXMLDefinition = RegisterProperty(new PropertyDescriptor("IDXMLDefinition", 4, 4, true, 0, true, owner));
                    // Here the second argument, 13, departs from the third, 5. In this document
                    // that split appears only on registrations whose fifth argument is 1073741823
                    // or int.MaxValue: XMLDefinition, Reference, ExtraData and Stream.
                    XMLDefinition = RegisterProperty(new PropertyDescriptor("XMLDefinition", 13, 5, true, 1073741823, true, owner));
                }
            }

            #endregion
            #region Dependencies

            /// <summary>
            /// The constructor registers no ObjectDependencyDescriptor, unlike ProjectDependencies
            /// further down, which registers one entry per type that refers back to Project.
            /// </summary>
            public sealed class PermissionDependencies
                : ObjectDependencies
            {
                internal PermissionDependencies()
                {
                }
            }

            #endregion
        }
        //
        // PermissionType
        //
        public sealed class PermissionType
            : ObjectDescriptor
        {
            #region Init

            /// <summary>
            /// The same GUID string fills the first two base arguments and the type name the last
            /// two; every descriptor constructor in this document has that shape.
            /// </summary>
            internal PermissionType()
                : base("6ba38182-e516-4635-a581-80ae97a66089", "6ba38182-e516-4635-a581-80ae97a66089", "PermissionType", "PermissionType")
            {
                // Only the properties are built here. PropertiesOwner comes from the base and is
                // handed to each PropertyDescriptor, so each registered field is tied to this
                // descriptor. Dependencies stays null until InitializeDependencies runs.
                Properties = new ObjectDescriptorClasses.PermissionType.PermissionTypeProperties(PropertiesOwner);
            }

            #endregion
            #region Properties

            /// <summary>
            /// Typed view for code that knows the concrete descriptor. The setter is private and
            /// the constructor is the only place that assigns it, so the properties object is fixed
            /// once construction finishes.
            /// </summary>
            public ObjectDescriptorClasses.PermissionType.PermissionTypeProperties Properties { get; private set; }

            public sealed class PermissionTypeProperties
                : ObjectProperties
            {
                public readonly PropertyDescriptor Name;
                public readonly PropertyDescriptor Description;
                public readonly PropertyDescriptor Enum;

                internal PermissionTypeProperties(
                    PropertyOwnerDescriptor owner)
                    : base(owner)
                {
                    // Name, Description and Enum take exactly the same arguments as in
                    // ProjectCacheTypeProperties further down; only the owner passed in differs
                    // between the two classes.
                    Name = RegisterProperty(new PropertyDescriptor("Name", 1, 1, false, 50, true, owner));
                    Description = RegisterProperty(new PropertyDescriptor("Description", 2, 2, true, 200, true, owner));
                    Enum = RegisterProperty(new PropertyDescriptor("Enum", 3, 3, false, 0, true, owner));
                }
            }

            #endregion
            #region Dependencies

            /// <summary>
            /// Null from construction until InitializeDependencies assigns it, so GetDependencies
            /// returns null if the base asks before that step.
            /// </summary>
            public ObjectDescriptorClasses.PermissionType.PermissionTypeDependencies Dependencies { get; private set; }

            public sealed class PermissionTypeDependencies
                : ObjectDependencies
            {
                internal PermissionTypeDependencies()
                {
                }
            }

            #endregion
            #region Base descriptor

            /// <summary>
            /// Returns the shared instance from ObjectDescriptors rather than this, so any
            /// PermissionType object reports the registry object as its base descriptor.
            /// </summary>
            public ObjectDescriptorClasses.PermissionType BaseDescriptor { get { return ObjectDescriptors.PermissionType; } }

            #endregion
            #region Private members

            /// <summary>
            /// Kept out of the constructor so dependency setup can run as its own step after the
            /// descriptors it refers to exist. For this type the set is empty, but the step still
            /// has to run for Dependencies to stop being null.
            /// </summary>
            internal override void InitializeDependencies()
            {
                Dependencies = new ObjectDescriptorClasses.PermissionType.PermissionTypeDependencies();
            }

            /// <summary>
            /// This override and the two below give the base class the typed members as
            /// ObjectDescriptor, ObjectProperties and ObjectDependencies. Base code can then work
            /// on any descriptor, while callers holding the concrete type keep the typed fields
            /// such as Properties.Enum.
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

            #endregion
        }
        //
        // PreferredModelRoleAuthorizationObject
        //
        public sealed class PreferredModelRoleAuthorizationObject
            : ObjectDescriptor
        {
            #region Init

            /// <summary>
            /// Same construction shape as PermissionType, plus a parent registration, which has to
            /// come after Properties is assigned.
            /// </summary>
            internal PreferredModelRoleAuthorizationObject()
                : base("de2ac5c8-8454-4436-839e-62c8541a12c7", "de2ac5c8-8454-4436-839e-62c8541a12c7", "PreferredModelRoleAuthorizationObject", "PreferredModelRoleAuthorizationObject")
            {
                Properties = new ObjectDescriptorClasses.PreferredModelRoleAuthorizationObject.PreferredModelRoleAuthorizationObjectProperties(PropertiesOwner);
                // Must follow the Properties assignment because it reads
                // Properties.IDProjectOrModel; with the two lines swapped, that read would hit a
                // null Properties and throw NullReferenceException.
                RegisterParentProperty(Properties.IDProjectOrModel);
            }

            #endregion
            #region Properties

            public ObjectDescriptorClasses.PreferredModelRoleAuthorizationObject.PreferredModelRoleAuthorizationObjectProperties Properties { get; private set; }

            public sealed class PreferredModelRoleAuthorizationObjectProperties
                : ObjectProperties
            {
                /// <summary>
                /// The three ID fields are public readonly, so they can only be set in the
                /// constructor below. IDProjectOrModel is the one the descriptor constructor marks
                /// as its parent link.
                /// </summary>
                public readonly PropertyDescriptor IDProjectOrModel;
                public readonly PropertyDescriptor IDAuthorizationObject;
                public readonly PropertyDescriptor IDRole;

                internal PreferredModelRoleAuthorizationObjectProperties(
                    PropertyOwnerDescriptor owner)
                    : base(owner)
                {
                    // All three registrations share one argument shape (fourth false, fifth 0,
                    // sixth true) and differ only in name and position, 1 to 3.
                    IDProjectOrModel = RegisterProperty(new PropertyDescriptor("IDProjectOrModel", 1, 1, false, 0, true, owner));
                    IDAuthorizationObject = RegisterProperty(new PropertyDescriptor("IDAuthorizationObject", 2, 2, false, 0, true, owner));
                    IDRole = RegisterProperty(new PropertyDescriptor("IDRole", 3, 3, false, 0, true, owner));
                }
            }

            #endregion
            #region Dependencies

            /// <summary>
            /// Null until InitializeDependencies runs, like the other descriptors' Dependencies.
            /// </summary>
            public ObjectDescriptorClasses.PreferredModelRoleAuthorizationObject.PreferredModelRoleAuthorizationObjectDependencies Dependencies { get; private set; }

            public sealed class PreferredModelRoleAuthorizationObjectDependencies
                : ObjectDependencies
            {
                internal PreferredModelRoleAuthorizationObjectDependencies()
                {
                }
            }

            #endregion
            #region Base descriptor

            /// <summary>
            /// Points at ObjectDescriptors.PreferredModelRoleAuthorizationObject, and the Equals
            /// override below compares against the Id reached through another descriptor's
            /// BaseDescriptor.
            /// </summary>
            public ObjectDescriptorClasses.PreferredModelRoleAuthorizationObject BaseDescriptor { get { return ObjectDescriptors.PreferredModelRoleAuthorizationObject; } }

            #endregion
            #region Equality

            /// <summary>
            /// Treats another descriptor as equal when the Id of its BaseDescriptor matches this
            /// descriptor's Id, so a descriptor of another class whose base descriptor carries this
            /// Id compares equal. Example: when this is the registry instance and other is any
            /// PreferredModelRoleAuthorizationObject, other.BaseDescriptor is this same object, the
            /// Ids match, and true is returned without reaching base.Equals.
            /// </summary>
            protected override bool Equals(
                ObjectDescriptor other)
            {
                // The null test comes first because other.BaseDescriptor would otherwise be
                // dereferenced on a null argument; a null other skips straight to base.Equals.
                if (!ReferenceEquals(other, null) &&
                    Id == other.BaseDescriptor.Id)
                {
                    return true;
                }

                // Reached when other is null or its base descriptor has a different Id; the
                // inherited comparison then decides.
                return base.Equals(other);
            }

            #endregion
            #region Private members

            /// <summary>
            /// Dependency set for this type is empty, but assigning it still replaces the null left
            /// by the constructor.
            /// </summary>
            internal override void InitializeDependencies()
            {
                Dependencies = new ObjectDescriptorClasses.PreferredModelRoleAuthorizationObject.PreferredModelRoleAuthorizationObjectDependencies();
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
        }
        //
        // Project
        //
        public sealed class Project
            : ObjectDescriptor
        {
            #region Init

            /// <summary>
            /// Project registers no parent property. Instead it is the parent side of every entry
            /// in ProjectDependencies below.
            /// </summary>
            internal Project()
                : base("db40315f-8f7a-474d-aafb-41c9dde2a258", "db40315f-8f7a-474d-aafb-41c9dde2a258", "Project", "Project")
            {
                // Properties must exist before InitializeDependencies runs, because
                // ProjectDependencies reads ObjectDescriptors.Project.Properties.Id for each of
                // its entries.
                Properties = new ObjectDescriptorClasses.Project.ProjectProperties(PropertiesOwner);
            }

            #endregion
            #region Properties

            /// <summary>
            /// Read as ObjectDescriptors.Project.Properties.Id in the dependency constructor below.
            /// Id is not one of the four fields declared in ProjectProperties, so that member comes
            /// from ObjectProperties.
            /// </summary>
            public ObjectDescriptorClasses.Project.ProjectProperties Properties { get; private set; }

            public sealed class ProjectProperties
                : ObjectProperties
            {
                public readonly PropertyDescriptor Name;
                public readonly PropertyDescriptor Description;
                public readonly PropertyDescriptor UpgradeVersion;
                public readonly PropertyDescriptor IDProjectStatusType;

                internal ProjectProperties(
                    PropertyOwnerDescriptor owner)
                    : base(owner)
                {
                    // Four fields numbered 1 to 4 in both the second and third arguments. Name and
                    // Description take the same argument values here as in the Permission,
                    // PermissionType and ProjectCacheType property classes.
                    Name = RegisterProperty(new PropertyDescriptor("Name", 1, 1, false, 50, true, owner));
                    Description = RegisterProperty(new PropertyDescriptor("Description", 2, 2, true, 200, true, owner));
                    UpgradeVersion = RegisterProperty(new PropertyDescriptor("UpgradeVersion", 3, 3, false, 0, true, owner));
                    // IDProjectStatusType is the only ID field in this class, and it passes true
                    // as the fourth argument, where the ID fields of
                    // PreferredModelRoleAuthorizationObject pass false.
                    IDProjectStatusType = RegisterProperty(new PropertyDescriptor("IDProjectStatusType", 4, 4, true, 0, true, owner));
                }
            }

            #endregion
            #region Dependencies

            /// <summary>
            /// Holds the 30 registrations once InitializeDependencies has run; before then it is
            /// null.
            /// </summary>
            public ObjectDescriptorClasses.Project.ProjectDependencies Dependencies { get; private set; }

            /// <summary>
            /// Lists the 30 descriptor types that refer back to Project. Each entry pairs
            /// ObjectDescriptors.Project and its Id property with another descriptor and the field
            /// on that descriptor that holds the Project Id.
            /// </summary>
            public sealed class ProjectDependencies
                : ObjectDependencies
            {
                /// <summary>
                /// One readonly field per registration, declared in the same order as the
                /// constructor's calls, so code can reach a single link by name, for example
                /// Project.Dependencies.ProjectAttachment.
                /// </summary>
                public readonly ObjectDependencyDescriptor ProjectLanguageSetting;
                public readonly ObjectDependencyDescriptor ProjectAttachmentData;
                public readonly ObjectDependencyDescriptor ProjectAttachment;
                public readonly ObjectDependencyDescriptor ProjectContent;
                public readonly ObjectDependencyDescriptor ApplicationAddin;
                public readonly ObjectDependencyDescriptor DataLinkModel;
                public readonly ObjectDependencyDescriptor ProjectStorageAlias;
                public readonly ObjectDependencyDescriptor ApplicationConfigurationValue;
                public readonly ObjectDependencyDescriptor DatabaseProviderType;
                public readonly ObjectDependencyDescriptor ApplicationBookingModule;
                public readonly ObjectDependencyDescriptor ProjectRole;
                public readonly ObjectDependencyDescriptor ProjectUserPermission;
                public readonly ObjectDependencyDescriptor ProjectSharedMedia;
                public readonly ObjectDependencyDescriptor ProjectVisualizationObject;
                public readonly ObjectDependencyDescriptor ProjectLanguage;
                public readonly ObjectDependencyDescriptor ProjectUserSetting;
                public readonly ObjectDependencyDescriptor ProjectSharedString;
                public readonly ObjectDependencyDescriptor ProjectContentConnection;
                public readonly ObjectDependencyDescriptor ProjectStringHierarchy;
                public readonly ObjectDependencyDescriptor ProjectList;
                public readonly ObjectDependencyDescriptor ProjectDataSource;
                public readonly ObjectDependencyDescriptor DashboardCatalog;
                public readonly ObjectDependencyDescriptor ModelingModel;
                public readonly ObjectDependencyDescriptor ApplicationProcess;
                public readonly ObjectDependencyDescriptor ApplicationBookingStore;
                public readonly ObjectDependencyDescriptor VisualFramework;
                public readonly ObjectDependencyDescriptor Reporting;
                public readonly ObjectDependencyDescriptor ProjectVariable;
                public readonly ObjectDependencyDescriptor Alea;
                public readonly ObjectDependencyDescriptor ProjectPreferredRole;

                /// <summary>
                /// Reads ObjectDescriptors.Project and 30 other registry entries together with
                /// their Properties, so all of those descriptors must already be constructed when
                /// this runs. That is why creation waits for InitializeDependencies instead of
                /// happening in the Project constructor.
                /// </summary>
                internal ProjectDependencies()
                {
                    // Every call has the same four arguments: parent descriptor, parent Id
                    // property, child descriptor, and the child field holding the parent Id. 26 of
                    // the 30 entries use a child field named IDProject, as ProjectLanguageSetting
                    // does here.
                    this.ProjectLanguageSetting = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.Project, ObjectDescriptors.Project.Properties.Id, ObjectDescriptors.ProjectLanguageSetting, ObjectDescriptors.ProjectLanguageSetting.Properties.IDProject));
                    // ProjectAttachmentData and the next entry, ProjectAttachment, link through
                    // IDProject, the same property each of those descriptors marks with
                    // RegisterParentProperty in its own constructor. The dependency entry and the
                    // parent marking therefore name the same key field.
                    this.ProjectAttachmentData = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.Project, ObjectDescriptors.Project.Properties.Id, ObjectDescriptors.ProjectAttachmentData, ObjectDescriptors.ProjectAttachmentData.Properties.IDProject));
                    this.ProjectAttachment = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.Project, ObjectDescriptors.Project.Properties.Id, ObjectDescriptors.ProjectAttachment, ObjectDescriptors.ProjectAttachment.Properties.IDProject));
                    this.ProjectContent = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.Project, ObjectDescriptors.Project.Properties.Id, ObjectDescriptors.ProjectContent, ObjectDescriptors.ProjectContent.Properties.IDProject));
                    this.ApplicationAddin = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.Project, ObjectDescriptors.Project.Properties.Id, ObjectDescriptors.ApplicationAddin, ObjectDescriptors.ApplicationAddin.Properties.IDProject));
                    this.DataLinkModel = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.Project, ObjectDescriptors.Project.Properties.Id, ObjectDescriptors.DataLinkModel, ObjectDescriptors.DataLinkModel.Properties.IDProject));
                    this.ProjectStorageAlias = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.Project, ObjectDescriptors.Project.Properties.Id, ObjectDescriptors.ProjectStorageAlias, ObjectDescriptors.ProjectStorageAlias.Properties.IDProject));
                    this.ApplicationConfigurationValue = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.Project, ObjectDescriptors.Project.Properties.Id, ObjectDescriptors.ApplicationConfigurationValue, ObjectDescriptors.ApplicationConfigurationValue.Properties.IDProject));
                    this.DatabaseProviderType = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.Project, ObjectDescriptors.Project.Properties.Id, ObjectDescriptors.DatabaseProviderType, ObjectDescriptors.DatabaseProviderType.Properties.IDProject));
                    this.ApplicationBookingModule = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.Project, ObjectDescriptors.Project.Properties.Id, ObjectDescriptors.ApplicationBookingModule, ObjectDescriptors.ApplicationBookingModule.Properties.IDProject));
                    // ProjectRole, ProjectUserPermission, ProjectUserSetting and
                    // ProjectPreferredRole are the four entries keyed on IDProjectOrModel instead
                    // of IDProject. A new entry must name the field the child's properties class
                    // actually declares, because these member accesses are checked at compile
                    // time.
                    this.ProjectRole = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.Project, ObjectDescriptors.Project.Properties.Id, ObjectDescriptors.ProjectRole, ObjectDescriptors.ProjectRole.Properties.IDProjectOrModel));
                    this.ProjectUserPermission = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.Project, ObjectDescriptors.Project.Properties.Id, ObjectDescriptors.ProjectUserPermission, ObjectDescriptors.ProjectUserPermission.Properties.IDProjectOrModel));
                    this.ProjectSharedMedia = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.Project, ObjectDescriptors.Project.Properties.Id, ObjectDescriptors.ProjectSharedMedia, ObjectDescriptors.ProjectSharedMedia.Properties.IDProject));
                    this.ProjectVisualizationObject = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.Project, ObjectDescriptors.Project.Properties.Id, ObjectDescriptors.ProjectVisualizationObject, ObjectDescriptors.ProjectVisualizationObject.Properties.IDProject));
                    this.ProjectLanguage = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.Project, ObjectDescriptors.Project.Properties.Id, ObjectDescriptors.ProjectLanguage, ObjectDescriptors.ProjectLanguage.Properties.IDProject));
                    this.ProjectUserSetting = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.Project, ObjectDescriptors.Project.Properties.Id, ObjectDescriptors.ProjectUserSetting, ObjectDescriptors.ProjectUserSetting.Properties.IDProjectOrModel));
                    this.ProjectSharedString = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.Project, ObjectDescriptors.Project.Properties.Id, ObjectDescriptors.ProjectSharedString, ObjectDescriptors.ProjectSharedString.Properties.IDProject));
                    this.ProjectContentConnection = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.Project, ObjectDescriptors.Project.Properties.Id, ObjectDescriptors.ProjectContentConnection, ObjectDescriptors.ProjectContentConnection.Properties.IDProject));
                    this.ProjectStringHierarchy = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.Project, ObjectDescriptors.Project.Properties.Id, ObjectDescriptors.ProjectStringHierarchy, ObjectDescriptors.ProjectStringHierarchy.Properties.IDProject));
                    this.ProjectList = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.Project, ObjectDescriptors.Project.Properties.Id, ObjectDescriptors.ProjectList, ObjectDescriptors.ProjectList.Properties.IDProject));
                    // ProjectDataSource refers to Project through IDProject, and ProjectAlias,
                    // defined below, in turn marks IDProjectDataSource as its parent property.
                    this.ProjectDataSource = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.Project, ObjectDescriptors.Project.Properties.Id, ObjectDescriptors.ProjectDataSource, ObjectDescriptors.ProjectDataSource.Properties.IDProject));
                    this.DashboardCatalog = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.Project, ObjectDescriptors.Project.Properties.Id, ObjectDescriptors.DashboardCatalog, ObjectDescriptors.DashboardCatalog.Properties.IDProject));
                    this.ModelingModel = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.Project, ObjectDescriptors.Project.Properties.Id, ObjectDescriptors.ModelingModel, ObjectDescriptors.ModelingModel.Properties.IDProject));
                    this.ApplicationProcess = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.Project, ObjectDescriptors.Project.Properties.Id, ObjectDescriptors.ApplicationProcess, ObjectDescriptors.ApplicationProcess.Properties.IDProject));
                    this.ApplicationBookingStore = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.Project, ObjectDescriptors.Project.Properties.Id, ObjectDescriptors.ApplicationBookingStore, ObjectDescriptors.ApplicationBookingStore.Properties.IDProject));
                    this.VisualFramework = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.Project, ObjectDescriptors.Project.Properties.Id, ObjectDescriptors.VisualFramework, ObjectDescriptors.VisualFramework.Properties.IDProject));
                    this.Reporting = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.Project, ObjectDescriptors.Project.Properties.Id, ObjectDescriptors.Reporting, ObjectDescriptors.Reporting.Properties.IDProject));
                    this.ProjectVariable = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.Project, ObjectDescriptors.Project.Properties.Id, ObjectDescriptors.ProjectVariable, ObjectDescriptors.ProjectVariable.Properties.IDProject));
                    this.Alea = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.Project, ObjectDescriptors.Project.Properties.Id, ObjectDescriptors.Alea, ObjectDescriptors.Alea.Properties.IDProject));
                    // The last registration. Adding a dependency takes both a readonly field above
                    // and a call in this constructor, because readonly fields can only be assigned
                    // during construction.
                    this.ProjectPreferredRole = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.Project, ObjectDescriptors.Project.Properties.Id, ObjectDescriptors.ProjectPreferredRole, ObjectDescriptors.ProjectPreferredRole.Properties.IDProjectOrModel));
                }
            }

            #endregion
            #region Base descriptor

            /// <summary>
            /// Returns the registry instance, the same object ProjectDependencies passes as the
            /// parent of every entry.
            /// </summary>
            public ObjectDescriptorClasses.Project BaseDescriptor { get { return ObjectDescriptors.Project; } }

            #endregion
            #region Private members

            internal override void InitializeDependencies()
            {
                // Runs the 30 registrations in one step. Each call reads another descriptor's
                // Properties, so this fails if any of those registry entries is not yet
                // constructed.
                Dependencies = new ObjectDescriptorClasses.Project.ProjectDependencies();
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
            /// Returns null until InitializeDependencies has run; afterwards it returns the
            /// ProjectDependencies instance typed as ObjectDependencies.
            /// </summary>
            protected override ObjectDependencies GetDependencies()
            {
                return Dependencies;
            }

            #endregion
        }
        //
        // ProjectAlias
        //
        public sealed class ProjectAlias
            : ObjectDescriptor
        {
            #region Init

            /// <summary>
            /// Same constructor shape as the others, with a parent registration that reads the
            /// properties object built on the next line.
            /// </summary>
            internal ProjectAlias()
                : base("f50e2d37-4e06-4aa8-90db-bfe39e89fa4e", "f50e2d37-4e06-4aa8-90db-bfe39e89fa4e", "ProjectAlias", "ProjectAlias")
            {
                Properties = new ObjectDescriptorClasses.ProjectAlias.ProjectAliasProperties(PropertiesOwner);
                // The parent link is IDProjectDataSource, the first registered property, not the
                // IDProject field this class also registers at position 5. Swapping this line
                // above the Properties assignment would read a null Properties.
                RegisterParentProperty(Properties.IDProjectDataSource);
            }

            #endregion
            #region Properties

            /// <summary>
            /// Also the source of ObjectDescriptors.ProjectAlias.Properties.Id, which
            /// ProjectAliasDependencies passes as the parent key for all three of its entries.
            /// </summary>
            public ObjectDescriptorClasses.ProjectAlias.ProjectAliasProperties Properties { get; private set; }

            public sealed class ProjectAliasProperties
                : ObjectProperties
            {
                public readonly PropertyDescriptor IDProjectDataSource;
                public readonly PropertyDescriptor Name;
                public readonly PropertyDescriptor Description;
                public readonly PropertyDescriptor DatabaseName;
                public readonly PropertyDescriptor IDProject;
                public readonly PropertyDescriptor OldName;
                public readonly PropertyDescriptor IDProjectContent;
                public readonly PropertyDescriptor ProjectContentState;
                public readonly PropertyDescriptor IsProjectContentProtected;

                internal ProjectAliasProperties(
                    PropertyOwnerDescriptor owner)
                    : base(owner)
                {
                    // Nine fields numbered 1 to 9 in both the second and third arguments, with no
                    // split like the one on XMLDefinition.
                    IDProjectDataSource = RegisterProperty(new PropertyDescriptor("IDProjectDataSource", 1, 1, false, 0, true, owner));
                    Name = RegisterProperty(new PropertyDescriptor("Name", 2, 2, false, 50, true, owner));
                    Description = RegisterProperty(new PropertyDescriptor("Description", 3, 3, true, 200, true, owner));
                    // DatabaseName takes 300 as the fifth argument, while Name and Description
                    // take the 50 and 200 used across this document.
                    DatabaseName = RegisterProperty(new PropertyDescriptor("DatabaseName", 4, 4, true, 300, true, owner));
                    IDProject = RegisterProperty(new PropertyDescriptor("IDProject", 5, 5, false, 0, true, owner));
                    // OldName takes the same fifth argument as Name, 50, but passes true as the
                    // fourth argument where Name passes false.
                    OldName = RegisterProperty(new PropertyDescriptor("OldName", 6, 6, true, 50, true, owner));
                    IDProjectContent = RegisterProperty(new PropertyDescriptor("IDProjectContent", 7, 7, true, 0, true, owner));
                    // ProjectContentState and IsProjectContentProtected close the run at positions
                    // 8 and 9, both with the fourth argument false and the fifth 0.
                    ProjectContentState = RegisterProperty(new PropertyDescriptor("ProjectContentState", 8, 8, false, 0, true, owner));
                    IsProjectContentProtected = RegisterProperty(new PropertyDescriptor("IsProjectContentProtected", 9, 9, false, 0, true, owner));
                }
            }

            #endregion
            #region Dependencies

            public ObjectDescriptorClasses.ProjectAlias.ProjectAliasDependencies Dependencies { get; private set; }

            /// <summary>
            /// Three descriptor types that refer back to ProjectAlias, each through its own
            /// IDProjectAlias field matched against ProjectAlias.Id.
            /// </summary>
            public sealed class ProjectAliasDependencies
                : ObjectDependencies
            {
                public readonly ObjectDependencyDescriptor ProjectCubeAttribute;
                public readonly ObjectDependencyDescriptor ProjectDimensionAttribute;
                public readonly ObjectDependencyDescriptor ProjectCalculation;

                /// <summary>
                /// Reads ObjectDescriptors.ProjectAlias and the three child descriptors from the
                /// registry, so it depends on them being constructed, just as ProjectDependencies
                /// does.
                /// </summary>
                internal ProjectAliasDependencies()
                {
                    this.ProjectCubeAttribute = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.ProjectAlias, ObjectDescriptors.ProjectAlias.Properties.Id, ObjectDescriptors.ProjectCubeAttribute, ObjectDescriptors.ProjectCubeAttribute.Properties.IDProjectAlias));
                    this.ProjectDimensionAttribute = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.ProjectAlias, ObjectDescriptors.ProjectAlias.Properties.Id, ObjectDescriptors.ProjectDimensionAttribute, ObjectDescriptors.ProjectDimensionAttribute.Properties.IDProjectAlias));
                    // The ProjectCalculation entry uses IDProjectAlias, the field
                    // ProjectCalculation marks as its parent property in its constructor below, so
                    // both sides name the same key.
                    this.ProjectCalculation = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.ProjectAlias, ObjectDescriptors.ProjectAlias.Properties.Id, ObjectDescriptors.ProjectCalculation, ObjectDescriptors.ProjectCalculation.Properties.IDProjectAlias));
                }
            }

            #endregion
            #region Base descriptor

            /// <summary>
            /// Registry instance, also passed as the parent descriptor in each
            /// ProjectAliasDependencies entry.
            /// </summary>
            public ObjectDescriptorClasses.ProjectAlias BaseDescriptor { get { return ObjectDescriptors.ProjectAlias; } }

            #endregion
            #region Private members

            internal override void InitializeDependencies()
            {
                // Builds the three registrations; like the Project version, it must run after
                // every descriptor it reads exists.
                Dependencies = new ObjectDescriptorClasses.ProjectAlias.ProjectAliasDependencies();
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
        }
        //
        // ProjectAttachment
        //
        public sealed class ProjectAttachment
            : ObjectDescriptor
        {
            #region Init

            /// <summary>
            /// Its IDProject field is the child key in the ProjectAttachment entry of
            /// ProjectDependencies.
            /// </summary>
            internal ProjectAttachment()
                : base("82a9fdda-2062-49f5-9011-58401dfd8e85", "82a9fdda-2062-49f5-9011-58401dfd8e85", "ProjectAttachment", "ProjectAttachment")
            {
                Properties = new ObjectDescriptorClasses.ProjectAttachment.ProjectAttachmentProperties(PropertiesOwner);
                // Marks IDProject as the parent link, the same property ProjectDependencies names
                // for this type; it reads Properties, so it stays after the assignment above.
                RegisterParentProperty(Properties.IDProject);
            }

            #endregion
            #region Properties

            public ObjectDescriptorClasses.ProjectAttachment.ProjectAttachmentProperties Properties { get; private set; }

            public sealed class ProjectAttachmentProperties
                : ObjectProperties
            {
                public readonly PropertyDescriptor IDProject;
                public readonly PropertyDescriptor IDProjectStorageAlias;
                public readonly PropertyDescriptor Name;
                public readonly PropertyDescriptor Address;
                public readonly PropertyDescriptor Reference;
                public readonly PropertyDescriptor ExtraData;

                internal ProjectAttachmentProperties(
                    PropertyOwnerDescriptor owner)
                    : base(owner)
                {
                    IDProject = RegisterProperty(new PropertyDescriptor("IDProject", 1, 1, false, 0, true, owner));
                    // IDProjectStorageAlias is registered at position 2, with the fourth argument
                    // false like IDProject.
                    IDProjectStorageAlias = RegisterProperty(new PropertyDescriptor("IDProjectStorageAlias", 2, 2, false, 0, true, owner));
                    Name = RegisterProperty(new PropertyDescriptor("Name", 3, 3, false, 50, true, owner));
                    // Address takes 2000 as the fifth argument, the largest value in this class
                    // apart from the two registrations below.
                    Address = RegisterProperty(new PropertyDescriptor("Address", 4, 4, false, 2000, true, owner));
                    // Reference and ExtraData carry second arguments 13 and 14 against third
                    // arguments 5 and 6, the split seen on XMLDefinition, and both take 1073741823
                    // as the fifth argument.
                    Reference = RegisterProperty(new PropertyDescriptor("Reference", 13, 5, true, 1073741823, true, owner));
                    ExtraData = RegisterProperty(new PropertyDescriptor("ExtraData", 14, 6, true, 1073741823, true, owner));
                }
            }

            #endregion
            #region Dependencies

            public ObjectDescriptorClasses.ProjectAttachment.ProjectAttachmentDependencies Dependencies { get; private set; }

            /// <summary>
            /// No dependency registrations, so once initialized this set holds nothing of its own.
            /// </summary>
            public sealed class ProjectAttachmentDependencies
                : ObjectDependencies
            {
                internal ProjectAttachmentDependencies()
                {
                }
            }

            #endregion
            #region Base descriptor

            public ObjectDescriptorClasses.ProjectAttachment BaseDescriptor { get { return ObjectDescriptors.ProjectAttachment; } }

            #endregion
            #region Private members

            /// <summary>
            /// Returns true for every instance, whatever properties are registered.
            /// ProjectAttachmentData and ProjectCalculation override it the same way; the other
            /// classes in this document do not override it.
            /// </summary>
            public override bool HasLazyLoadingProperties { get { return true; } }

            internal override void InitializeDependencies()
            {
                // Assigns the empty dependency set, replacing the null left by construction.
                Dependencies = new ObjectDescriptorClasses.ProjectAttachment.ProjectAttachmentDependencies();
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
        }
        //
        // ProjectAttachmentData
        //
        public sealed class ProjectAttachmentData
            : ObjectDescriptor
        {
            #region Init

            /// <summary>
            /// Its IDProject field is the child key for the ProjectAttachmentData entry in
            /// ProjectDependencies.
            /// </summary>
            internal ProjectAttachmentData()
                : base("f822f27a-18a6-466b-b9fe-ba71e30f45c2", "f822f27a-18a6-466b-b9fe-ba71e30f45c2", "ProjectAttachmentData", "ProjectAttachmentData")
            {
                Properties = new ObjectDescriptorClasses.ProjectAttachmentData.ProjectAttachmentDataProperties(PropertiesOwner);
                // Marks IDProject as the parent link, matching the key used for this type in
                // ProjectDependencies.
                RegisterParentProperty(Properties.IDProject);
            }

            #endregion
            #region Properties

            public ObjectDescriptorClasses.ProjectAttachmentData.ProjectAttachmentDataProperties Properties { get; private set; }

            public sealed class ProjectAttachmentDataProperties
                : ObjectProperties
            {
                public readonly PropertyDescriptor IDProject;
                public readonly PropertyDescriptor Identifier;
                public readonly PropertyDescriptor Created;
                public readonly PropertyDescriptor CreatedBy;
                public readonly PropertyDescriptor ModifiedBy;
                public readonly PropertyDescriptor DataSize;
                public readonly PropertyDescriptor Filename;
                public readonly PropertyDescriptor Stream;

                internal ProjectAttachmentDataProperties(
                    PropertyOwnerDescriptor owner)
                    : base(owner)
                {
                    // Registrations 1 to 7 keep the second and third arguments equal. Only Stream,
                    // the last one, departs from that.
                    IDProject = RegisterProperty(new PropertyDescriptor("IDProject", 1, 1, false, 0, true, owner));
                    Identifier = RegisterProperty(new PropertyDescriptor("Identifier", 2, 2, false, 50, true, owner));
                    Created = RegisterProperty(new PropertyDescriptor("Created", 3, 3, false, 0, true, owner));
                    // CreatedBy and ModifiedBy both take 255 as the fifth argument, but CreatedBy
                    // passes false as the fourth argument and ModifiedBy passes true.
                    CreatedBy = RegisterProperty(new PropertyDescriptor("CreatedBy", 4, 4, false, 255, true, owner));
                    ModifiedBy = RegisterProperty(new PropertyDescriptor("ModifiedBy", 5, 5, true, 255, true, owner));
                    DataSize = RegisterProperty(new PropertyDescriptor("DataSize", 6, 6, false, 0, true, owner));
                    Filename = RegisterProperty(new PropertyDescriptor("Filename", 7, 7, false, 255, true, owner));
                    // Stream is the only registration here with int.MaxValue as its fifth
                    // argument, and its second argument, 16, differs from its third, 8.
                    Stream = RegisterProperty(new PropertyDescriptor("Stream", 16, 8, false, int.MaxValue, true, owner));
                }
            }

            #endregion
            #region Dependencies

            public ObjectDescriptorClasses.ProjectAttachmentData.ProjectAttachmentDataDependencies Dependencies { get; private set; }

            /// <summary>
            /// Empty dependency set, built in InitializeDependencies like the others.
            /// </summary>
            public sealed class ProjectAttachmentDataDependencies
                : ObjectDependencies
            {
                internal ProjectAttachmentDataDependencies()
                {
                }
            }

            #endregion
            #region Base descriptor

            public ObjectDescriptorClasses.ProjectAttachmentData BaseDescriptor { get { return ObjectDescriptors.ProjectAttachmentData; } }

            #endregion
            #region Private members

            /// <summary>
            /// Fixed true for every instance, the same override as on ProjectAttachment and
            /// ProjectCalculation.
            /// </summary>
            public override bool HasLazyLoadingProperties { get { return true; } }

            internal override void InitializeDependencies()
            {
                // Assigns the empty set; until this runs GetDependencies below returns null.
                Dependencies = new ObjectDescriptorClasses.ProjectAttachmentData.ProjectAttachmentDataDependencies();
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
        }
        //
        // ProjectCacheType
        //
        public sealed class ProjectCacheType
            : ObjectDescriptor
        {
            #region Init

            /// <summary>
            /// Built without a parent registration, like PermissionType and Project.
            /// </summary>
            internal ProjectCacheType()
                : base("07485ef8-4a02-4a3b-beeb-804348ed819a", "07485ef8-4a02-4a3b-beeb-804348ed819a", "ProjectCacheType", "ProjectCacheType")
            {
                // Only Properties is set here. Dependencies waits for InitializeDependencies, as
                // in every descriptor in this document.
                Properties = new ObjectDescriptorClasses.ProjectCacheType.ProjectCacheTypeProperties(PropertiesOwner);
            }

            #endregion
            #region Properties

            public ObjectDescriptorClasses.ProjectCacheType.ProjectCacheTypeProperties Properties { get; private set; }

            public sealed class ProjectCacheTypeProperties
                : ObjectProperties
            {
                public readonly PropertyDescriptor Name;
                public readonly PropertyDescriptor Description;
                public readonly PropertyDescriptor Enum;

                internal ProjectCacheTypeProperties(
                    PropertyOwnerDescriptor owner)
                    : base(owner)
                {
                    // Name, Description and Enum take exactly the same arguments as in
                    // PermissionTypeProperties, at positions 1 to 3.
                    Name = RegisterProperty(new PropertyDescriptor("Name", 1, 1, false, 50, true, owner));
                    Description = RegisterProperty(new PropertyDescriptor("Description", 2, 2, true, 200, true, owner));
                    Enum = RegisterProperty(new PropertyDescriptor("Enum", 3, 3, false, 0, true, owner));
                }
            }

            #endregion
            #region Dependencies

            /// <summary>
            /// Null until InitializeDependencies runs.
            /// </summary>
            public ObjectDescriptorClasses.ProjectCacheType.ProjectCacheTypeDependencies Dependencies { get; private set; }

            public sealed class ProjectCacheTypeDependencies
                : ObjectDependencies
            {
                internal ProjectCacheTypeDependencies()
                {
                }
            }

            #endregion
            #region Base descriptor

            /// <summary>
            /// Returns ObjectDescriptors.ProjectCacheType rather than this.
            /// </summary>
            public ObjectDescriptorClasses.ProjectCacheType BaseDescriptor { get { return ObjectDescriptors.ProjectCacheType; } }

            #endregion
            #region Private members

            internal override void InitializeDependencies()
            {
                // The set is empty, but assigning it still replaces the null left by the
                // constructor.
                Dependencies = new ObjectDescriptorClasses.ProjectCacheType.ProjectCacheTypeDependencies();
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
        }
        //
        // ProjectCalculation
        //
        public sealed partial class ProjectCalculation
            : ObjectDescriptor
        {
            #region Init

            /// <summary>
            /// Its IDProjectAlias field is the child key in the ProjectCalculation entry of
            /// ProjectAliasDependencies.
            /// </summary>
            internal ProjectCalculation()
                : base("d530d8f3-69d0-4d7d-b472-d85df4846485", "d530d8f3-69d0-4d7d-b472-d85df4846485", "ProjectCalculation", "ProjectCalculation")
            {
                Properties = new ObjectDescriptorClasses.ProjectCalculation.ProjectCalculationProperties(PropertiesOwner);
                // Marks IDProjectAlias as the parent link, matching the key
                // ProjectAliasDependencies uses for this type. It has to follow the Properties
                // assignment, which it reads.
                RegisterParentProperty(Properties.IDProjectAlias);
            }

            #endregion
            #region Properties

            /// <summary>
            /// Set only by the constructor above, through the private setter.
            /// </summary>
            public ObjectDescriptorClasses.ProjectCalculation.ProjectCalculationProperties Properties { get; private set; }

            #endregion
            #region Dependencies

            /// <summary>
            /// Null until InitializeDependencies assigns it.
            /// </summary>
            public ObjectDescriptorClasses.ProjectCalculation.ProjectCalculationDependencies Dependencies { get; private set; }

            #endregion
            #region Base descriptor

            /// <summary>
            /// Registry instance returned through GetBaseDescriptor below.
            /// </summary>
            public ObjectDescriptorClasses.ProjectCalculation BaseDescriptor { get { return ObjectDescriptors.ProjectCalculation; } }

            #endregion
            #region Private members

            /// <summary>
            /// Fixed true for every instance, as on ProjectAttachment and ProjectAttachmentData.
            /// </summary>
            public override bool HasLazyLoadingProperties { get { return true; } }

            internal override void InitializeDependencies()
            {
                // Builds this type's dependency set in the same deferred step as every other
                // descriptor here, after construction.
                Dependencies = new ObjectDescriptorClasses.ProjectCalculation.ProjectCalculationDependencies();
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
            /// Returns null if the base reads it before InitializeDependencies has run, and the
            /// assigned set afterwards.
            /// </summary>
            protected override ObjectDependencies GetDependencies()
            {
                return Dependencies;
            }

            #endregion
        }
    }

    #endregion
}
