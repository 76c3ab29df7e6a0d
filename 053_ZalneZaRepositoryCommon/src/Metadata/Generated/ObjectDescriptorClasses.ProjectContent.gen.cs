/*
 * Declares metadata descriptors for project-content record types: ProjectCalculation's property
 * set, and full descriptors for ProjectConsolidation, ProjectContent and its connection, setting,
 * task, update and widget-template types, and ProjectCubeAttribute. Each descriptor constructor
 * passes a GUID string and a name (each given twice) to ObjectDescriptor. It then builds a nested
 * Properties object, whose constructor registers PropertyDescriptors in a fixed order, and marks
 * one of those properties as the parent. Dependencies are built later, in InitializeDependencies,
 * because their constructors read other descriptors through ObjectDescriptors. ProjectContent and
 * ProjectContentConnection declare child links whose foreign-key properties are the same ones the
 * child descriptors register as their parent property.
 */
using System;

using ZalneZa.Common;

namespace ZalneZa.Repository.Common.Metadata.Generated
{
    public static partial class ObjectDescriptorClasses
    {
        public sealed partial class ProjectCalculation
        : ObjectDescriptor
        {
            /// <summary>
            /// Holds one PropertyDescriptor per ProjectCalculation field. Every readonly field is
            /// set exactly once in the constructor below, so the set of descriptors is fixed once
            /// an instance exists.
            /// </summary>
            public sealed class ProjectCalculationProperties
            : ObjectProperties
            {
                public readonly PropertyDescriptor IDProjectAlias;
                public readonly PropertyDescriptor Name;
                public readonly PropertyDescriptor Description;
                public readonly PropertyDescriptor IDXMLDefinition;
                public readonly PropertyDescriptor OwnerID;
                public readonly PropertyDescriptor IDProject;
                public readonly PropertyDescriptor OldName;
                public readonly PropertyDescriptor IDProjectContent;
                /// <summary>
                /// ProjectContentState and IsProjectContentProtected also appear, with the same
                /// flag values, on ProjectContentConnection and ProjectContentConnectionSetting.
                /// </summary>
                public readonly PropertyDescriptor ProjectContentState;
                public readonly PropertyDescriptor IsProjectContentProtected;
                public readonly PropertyDescriptor XML;

                /// <summary>
                /// Stores in each field whatever RegisterProperty returns for a new
                /// PropertyDescriptor, so the fields and the base class's registered list are
                /// filled in the same pass. Registration follows the second numeric argument in
                /// sequence, here 1 through 11.
                /// </summary>
                internal ProjectCalculationProperties(PropertyOwnerDescriptor owner) 
                    : base(owner)
                {
                    // The same owner passed to the base constructor is given to every
                    // PropertyDescriptor, so all entries here share one PropertyOwnerDescriptor.
                    IDProjectAlias = RegisterProperty(new PropertyDescriptor(@"IDProjectAlias", 1, 1, false, 0, true, owner));
                    Name = RegisterProperty(new PropertyDescriptor(@"Name", 2, 2, false, 80, true, owner));
                    Description = RegisterProperty(new PropertyDescriptor(@"Description", 3, 3, true, 200, true, owner));
                    IDXMLDefinition = RegisterProperty(new PropertyDescriptor(@"IDXMLDefinition", 4, 4, true, 0, true, owner));
                    OwnerID = RegisterProperty(new PropertyDescriptor(@"OwnerID", 5, 5, true, 255, true, owner));
                    IDProject = RegisterProperty(new PropertyDescriptor(@"IDProject", 6, 6, false, 0, true, owner));
                    OldName = RegisterProperty(new PropertyDescriptor(@"OldName", 7, 7, true, 80, true, owner));
                    IDProjectContent = RegisterProperty(new PropertyDescriptor(@"IDProjectContent", 8, 8, true, 0, true, owner));
                    ProjectContentState = RegisterProperty(new PropertyDescriptor(@"ProjectContentState", 9, 9, false, 0, true, owner));
                    IsProjectContentProtected = RegisterProperty(new PropertyDescriptor(@"IsProjectContentProtected", 10, 10, false, 0, true, owner));
                    // Breaks the pattern of the earlier entries, where the first and second
                    // numbers are equal. The first number jumps to 19 while the second continues
                    // the sequence at 11. Its length argument, 1073741823, is the value shared by
                    // every XML, XMLConfiguration, XMLDefaultView and Properties entry in this
                    // file.
                    XML = RegisterProperty(new PropertyDescriptor(@"XML", 19, 11, true, 1073741823, true, owner));
                }

            } // class ProjectCalculationProperties

            /// <summary>
            /// Registers nothing, so ProjectCalculation has no child links declared here.
            /// </summary>
            public sealed class ProjectCalculationDependencies
            : ObjectDependencies
            {
                internal ProjectCalculationDependencies() { }

            } // class ProjectCalculationDependencies

        } // class ProjectCalculation

        /// <summary>
        /// Describes ProjectConsolidation records. Unlike most descriptors in this file, its parent
        /// is IDApplicationBookingStore, not an IDProject or IDProjectContent property.
        /// </summary>
        public sealed class ProjectConsolidation
        : ObjectDescriptor
        {
            /// <summary>
            /// The base receives the same GUID string for both of its first two arguments and the
            /// same name for the last two. Every descriptor in this file follows this shape.
            /// </summary>
            internal ProjectConsolidation() 
                : base(@"f5fae168-8511-4fdb-86dd-140e9cb5faa5", @"f5fae168-8511-4fdb-86dd-140e9cb5faa5", @"ProjectConsolidation", @"ProjectConsolidation") 
            {
                // Must come before RegisterParentProperty, because the next line reads a member of
                // Properties. Swapping the two lines would dereference a null Properties.
                // PropertiesOwner is already usable here because the base constructor has run.
                Properties = new ProjectConsolidationProperties(PropertiesOwner);
                // The parent property is registered with false as the fourth argument, while
                // IDProject on this type is registered with true.
                RegisterParentProperty(Properties.IDApplicationBookingStore);
            }

            public ProjectConsolidationProperties Properties { get; private set; }
            /// <summary>
            /// Stays null until InitializeDependencies runs. GetDependencies therefore returns null
            /// if it is called before that.
            /// </summary>
            public ProjectConsolidationDependencies Dependencies { get; private set; }

            /// <summary>
            /// Returns the shared instance held by ObjectDescriptors rather than this object.
            /// GetBaseDescriptor passes that instance on to the base class.
            /// </summary>
            public ProjectConsolidation BaseDescriptor { get { return ObjectDescriptors.ProjectConsolidation; } }

            /// <summary>
            /// Hard-coded to true. Every descriptor in this file overrides it this way except
            /// ProjectContentUpdate.
            /// </summary>
            public override bool HasLazyLoadingProperties { get { return true; } }

            /// <summary>
            /// Kept out of the constructor so the dependency object can be built after the
            /// descriptors it refers to exist. For this type the dependency constructor registers
            /// nothing.
            /// </summary>
            internal override void InitializeDependencies()
            {
                Dependencies = new ProjectConsolidationDependencies();
            }

            /// <summary>
            /// Together with the next two overrides, exposes the strongly typed BaseDescriptor,
            /// Properties and Dependencies to ObjectDescriptor code through their base types.
            /// </summary>
            protected override ObjectDescriptor GetBaseDescriptor() { return BaseDescriptor; }
            protected override ObjectProperties GetProperties() { return Properties; }
            protected override ObjectDependencies GetDependencies() { return Dependencies; }

            /// <summary>
            /// Property descriptors for ProjectConsolidation, registered in order 1 to 7 by the
            /// constructor below.
            /// </summary>
            public sealed class ProjectConsolidationProperties
            : ObjectProperties
            {
                public readonly PropertyDescriptor IDProject;
                public readonly PropertyDescriptor Name;
                public readonly PropertyDescriptor Description;
                public readonly PropertyDescriptor IDProjectNameSharedString;
                public readonly PropertyDescriptor IDXMLObjectDefinition;
                public readonly PropertyDescriptor IDApplicationBookingStore;
                public readonly PropertyDescriptor XML;

                internal ProjectConsolidationProperties(PropertyOwnerDescriptor owner) 
                    : base(owner)
                {
                    // IDProject gets true as the fourth argument here. In ProjectContent and
                    // ProjectContentConnection, where IDProject is the parent, it gets false.
                    IDProject = RegisterProperty(new PropertyDescriptor(@"IDProject", 1, 1, true, 0, true, owner));
                    Name = RegisterProperty(new PropertyDescriptor(@"Name", 2, 2, false, 50, true, owner));
                    Description = RegisterProperty(new PropertyDescriptor(@"Description", 3, 3, true, 200, true, owner));
                    IDProjectNameSharedString = RegisterProperty(new PropertyDescriptor(@"IDProjectNameSharedString", 4, 4, true, 0, true, owner));
                    IDXMLObjectDefinition = RegisterProperty(new PropertyDescriptor(@"IDXMLObjectDefinition", 5, 5, true, 0, true, owner));
                    IDApplicationBookingStore = RegisterProperty(new PropertyDescriptor(@"IDApplicationBookingStore", 6, 6, false, 0, true, owner));
                    // The first number is 15 and the second is 7, continuing the sequence after
                    // IDApplicationBookingStore at 6.
                    XML = RegisterProperty(new PropertyDescriptor(@"XML", 15, 7, true, 1073741823, true, owner));
                }

            } // class ProjectConsolidationProperties

            /// <summary>
            /// No links are registered, so ProjectConsolidation declares no children here.
            /// </summary>
            public sealed class ProjectConsolidationDependencies
            : ObjectDependencies
            {
                internal ProjectConsolidationDependencies() { }
            
            } // class ProjectConsolidationDependencies

        } // class ProjectConsolidation

        /// <summary>
        /// Describes ProjectContent records, whose parent is IDProject. It is one of two
        /// descriptors in this file whose dependencies object registers child links, here to
        /// ProjectContentTask and ProjectContentUpdate.
        /// </summary>
        public sealed class ProjectContent
        : ObjectDescriptor
        {
            internal ProjectContent() 
                : base(@"597414c1-7a83-49bb-bb3b-875f4cc26578", @"597414c1-7a83-49bb-bb3b-875f4cc26578", @"ProjectContent", @"ProjectContent") 
            {
                // Assigned first so the next line can read Properties.IDProject without hitting
                // null.
                Properties = new ProjectContentProperties(PropertiesOwner);
                RegisterParentProperty(Properties.IDProject);
            }

            public ProjectContentProperties Properties { get; private set; }
            public ProjectContentDependencies Dependencies { get; private set; }

            /// <summary>
            /// Resolved through ObjectDescriptors on every read. The dependency constructor below
            /// also reaches this type's properties through that same static instance.
            /// </summary>
            public ProjectContent BaseDescriptor { get { return ObjectDescriptors.ProjectContent; } }

            public override bool HasLazyLoadingProperties { get { return true; } }

            /// <summary>
            /// Should run only once ObjectDescriptors can return ProjectContent, ProjectContentTask
            /// and ProjectContentUpdate with their Properties built. ProjectContentDependencies
            /// reads all three while it is being constructed.
            /// </summary>
            internal override void InitializeDependencies()
            {
                Dependencies = new ProjectContentDependencies();
            }

            protected override ObjectDescriptor GetBaseDescriptor() { return BaseDescriptor; }
            protected override ObjectProperties GetProperties() { return Properties; }
            protected override ObjectDependencies GetDependencies() { return Dependencies; }

            /// <summary>
            /// Ten property descriptors for ProjectContent. The entries numbered 1 to 9 have equal
            /// first and second numbers, and XML breaks that pattern.
            /// </summary>
            public sealed class ProjectContentProperties
            : ObjectProperties
            {
                public readonly PropertyDescriptor IDProject;
                public readonly PropertyDescriptor Name;
                public readonly PropertyDescriptor Caption;
                public readonly PropertyDescriptor Description;
                public readonly PropertyDescriptor ContentVersion;
                public readonly PropertyDescriptor Type;
                public readonly PropertyDescriptor Signature;
                public readonly PropertyDescriptor IDXMLDefinition;
                public readonly PropertyDescriptor LogicalIdentifer;
                public readonly PropertyDescriptor XML;

                internal ProjectContentProperties(PropertyOwnerDescriptor owner) 
                    : base(owner)
                {
                    IDProject = RegisterProperty(new PropertyDescriptor(@"IDProject", 1, 1, false, 0, true, owner));
                    Name = RegisterProperty(new PropertyDescriptor(@"Name", 2, 2, false, 50, true, owner));
                    Caption = RegisterProperty(new PropertyDescriptor(@"Caption", 3, 3, false, 200, true, owner));
                    Description = RegisterProperty(new PropertyDescriptor(@"Description", 4, 4, true, 200, true, owner));
                    // ContentVersion uses length 30, the same value ProjectContentUpdate gives its
                    // own ContentVersion property.
                    ContentVersion = RegisterProperty(new PropertyDescriptor(@"ContentVersion", 5, 5, false, 30, true, owner));
                    Type = RegisterProperty(new PropertyDescriptor(@"Type", 6, 6, false, 0, true, owner));
                    // Signature has the largest fixed length among this type's non-XML entries,
                    // 2000.
                    Signature = RegisterProperty(new PropertyDescriptor(@"Signature", 7, 7, true, 2000, true, owner));
                    IDXMLDefinition = RegisterProperty(new PropertyDescriptor(@"IDXMLDefinition", 8, 8, true, 0, true, owner));
                    LogicalIdentifer = RegisterProperty(new PropertyDescriptor(@"LogicalIdentifer", 9, 9, true, 255, true, owner));
                    // The first number is 18 while the second continues the sequence at 10.
                    XML = RegisterProperty(new PropertyDescriptor(@"XML", 18, 10, true, 1073741823, true, owner));
                }

            } // class ProjectContentProperties

            /// <summary>
            /// Declares the child links of ProjectContent. Each field holds what RegisterDependency
            /// returns for one ObjectDependencyDescriptor.
            /// </summary>
            public sealed class ProjectContentDependencies
            : ObjectDependencies
            {
                public readonly ObjectDependencyDescriptor ProjectContentTask;
                public readonly ObjectDependencyDescriptor ProjectContentUpdate;

                /// <summary>
                /// Each link names the parent descriptor and its Id property, then the child
                /// descriptor and the child property that points back. Id is not declared on
                /// ProjectContentProperties, so it comes from the ObjectProperties base.
                /// </summary>
                internal ProjectContentDependencies()
                {                
                    // For example, ProjectContentTask registers IDProjectContent as its parent
                    // property in its own constructor. This entry links
                    // ProjectContent.Properties.Id to that same IDProjectContent descriptor, so
                    // both sides name one property object.
                    ProjectContentTask = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.ProjectContent, ObjectDescriptors.ProjectContent.Properties.Id, ObjectDescriptors.ProjectContentTask, ObjectDescriptors.ProjectContentTask.Properties.IDProjectContent));
                    // Same shape as the task link: ProjectContentUpdate also registers
                    // IDProjectContent as its parent property.
                    ProjectContentUpdate = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.ProjectContent, ObjectDescriptors.ProjectContent.Properties.Id, ObjectDescriptors.ProjectContentUpdate, ObjectDescriptors.ProjectContentUpdate.Properties.IDProjectContent));
                }
        
            } // class ProjectContentDependencies

        } // class ProjectContent

        /// <summary>
        /// Describes ProjectContentConnection records, whose parent is IDProject. Its dependencies
        /// link it to ProjectContentConnectionSetting and ProjectContentWidgetTemplate.
        /// </summary>
        public sealed class ProjectContentConnection
        : ObjectDescriptor
        {
            internal ProjectContentConnection() 
                : base(@"7bc9157d-5f5a-4b3c-aee2-6c0ddbff0a00", @"7bc9157d-5f5a-4b3c-aee2-6c0ddbff0a00", @"ProjectContentConnection", @"ProjectContentConnection") 
            {
                // Must precede RegisterParentProperty, which reads Properties.IDProject.
                Properties = new ProjectContentConnectionProperties(PropertiesOwner);
                RegisterParentProperty(Properties.IDProject); 
            }

            public ProjectContentConnectionProperties Properties { get; private set; }
            public ProjectContentConnectionDependencies Dependencies { get; private set; }

            public ProjectContentConnection BaseDescriptor { get { return ObjectDescriptors.ProjectContentConnection; } }

            public override bool HasLazyLoadingProperties { get { return true; } }

            /// <summary>
            /// The dependency constructor reads ProjectContentConnectionSetting and
            /// ProjectContentWidgetTemplate through ObjectDescriptors, so both must already be
            /// available when this runs.
            /// </summary>
            internal override void InitializeDependencies()
            {
                Dependencies = new ProjectContentConnectionDependencies();
            }

            protected override ObjectDescriptor GetBaseDescriptor() { return BaseDescriptor; }
            protected override ObjectProperties GetProperties() { return Properties; }
            protected override ObjectDependencies GetDependencies() { return Dependencies; }

            /// <summary>
            /// Twelve property descriptors for ProjectContentConnection, registered with second
            /// numbers 1 to 12.
            /// </summary>
            public sealed class ProjectContentConnectionProperties
            : ObjectProperties
            {
                public readonly PropertyDescriptor IDProject;
                public readonly PropertyDescriptor IDContentProvider;
                public readonly PropertyDescriptor ConnectionType;
                public readonly PropertyDescriptor IDNameProjectSharedString;
                public readonly PropertyDescriptor IDDescProjectSharedString;
                public readonly PropertyDescriptor IDIconProjectSharedMedium;
                public readonly PropertyDescriptor IDXMLConfigurationDefinition;
                public readonly PropertyDescriptor Name;
                public readonly PropertyDescriptor IDProjectContent;
                public readonly PropertyDescriptor ProjectContentState;
                public readonly PropertyDescriptor IsProjectContentProtected;
                public readonly PropertyDescriptor XMLConfiguration;

                internal ProjectContentConnectionProperties(PropertyOwnerDescriptor owner) 
                    : base(owner)
                {
                    IDProject = RegisterProperty(new PropertyDescriptor(@"IDProject", 1, 1, false, 0, true, owner));
                    IDContentProvider = RegisterProperty(new PropertyDescriptor(@"IDContentProvider", 2, 2, false, 0, true, owner));
                    // ConnectionType is registered with a length of 255 rather than 0, unlike the
                    // ID-style entries around it.
                    ConnectionType = RegisterProperty(new PropertyDescriptor(@"ConnectionType", 3, 3, false, 255, true, owner));
                    IDNameProjectSharedString = RegisterProperty(new PropertyDescriptor(@"IDNameProjectSharedString", 4, 4, false, 0, true, owner));
                    IDDescProjectSharedString = RegisterProperty(new PropertyDescriptor(@"IDDescProjectSharedString", 5, 5, true, 0, true, owner));
                    IDIconProjectSharedMedium = RegisterProperty(new PropertyDescriptor(@"IDIconProjectSharedMedium", 6, 6, true, 0, true, owner));
                    IDXMLConfigurationDefinition = RegisterProperty(new PropertyDescriptor(@"IDXMLConfigurationDefinition", 7, 7, true, 0, true, owner));
                    Name = RegisterProperty(new PropertyDescriptor(@"Name", 8, 8, false, 50, true, owner));
                    IDProjectContent = RegisterProperty(new PropertyDescriptor(@"IDProjectContent", 9, 9, true, 0, true, owner));
                    ProjectContentState = RegisterProperty(new PropertyDescriptor(@"ProjectContentState", 10, 10, false, 0, true, owner));
                    IsProjectContentProtected = RegisterProperty(new PropertyDescriptor(@"IsProjectContentProtected", 11, 11, false, 0, true, owner));
                    // XMLConfiguration gets false as its fourth argument. The XML and
                    // XMLConfiguration entries on the other types here get true, except the two
                    // large entries on ProjectContentWidgetTemplate. The first number is 20 while
                    // the second continues at 12.
                    XMLConfiguration = RegisterProperty(new PropertyDescriptor(@"XMLConfiguration", 20, 12, false, 1073741823, true, owner));
                }

            } // class ProjectContentConnectionProperties

            /// <summary>
            /// Declares the two child links of ProjectContentConnection.
            /// </summary>
            public sealed class ProjectContentConnectionDependencies
            : ObjectDependencies
            {
                public readonly ObjectDependencyDescriptor ProjectContentConnectionSetting;
                public readonly ObjectDependencyDescriptor ProjectContentWidgetTemplate;

                internal ProjectContentConnectionDependencies()
                {                
                    // Links ProjectContentConnection.Id to
                    // ProjectContentConnectionSetting.IDProjectContentConnection, the property
                    // that descriptor registers as its parent.
                    ProjectContentConnectionSetting = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.ProjectContentConnection, ObjectDescriptors.ProjectContentConnection.Properties.Id, ObjectDescriptors.ProjectContentConnectionSetting, ObjectDescriptors.ProjectContentConnectionSetting.Properties.IDProjectContentConnection));
                    // Links ProjectContentConnection.Id to
                    // ProjectContentWidgetTemplate.IDProjectContentConnection, which is also that
                    // descriptor's registered parent property.
                    ProjectContentWidgetTemplate = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.ProjectContentConnection, ObjectDescriptors.ProjectContentConnection.Properties.Id, ObjectDescriptors.ProjectContentWidgetTemplate, ObjectDescriptors.ProjectContentWidgetTemplate.Properties.IDProjectContentConnection));
                }
        
            } // class ProjectContentConnectionDependencies

        } // class ProjectContentConnection

        /// <summary>
        /// Describes ProjectContentConnectionSetting records, children of a
        /// ProjectContentConnection.
        /// </summary>
        public sealed class ProjectContentConnectionSetting
        : ObjectDescriptor
        {
            internal ProjectContentConnectionSetting() 
                : base(@"8477f212-4dba-4702-86d1-38ca1fc869aa", @"8477f212-4dba-4702-86d1-38ca1fc869aa", @"ProjectContentConnectionSetting", @"ProjectContentConnectionSetting") 
            {
                Properties = new ProjectContentConnectionSettingProperties(PropertiesOwner);
                // The parent property registered here is the same descriptor that
                // ProjectContentConnectionDependencies uses as the child end of its link.
                RegisterParentProperty(Properties.IDProjectContentConnection);
            }

            public ProjectContentConnectionSettingProperties Properties { get; private set; }
            public ProjectContentConnectionSettingDependencies Dependencies { get; private set; }

            public ProjectContentConnectionSetting BaseDescriptor { get { return ObjectDescriptors.ProjectContentConnectionSetting; } }

            public override bool HasLazyLoadingProperties { get { return true; } }

            internal override void InitializeDependencies()
            {
                Dependencies = new ProjectContentConnectionSettingDependencies();
            }

            protected override ObjectDescriptor GetBaseDescriptor() { return BaseDescriptor; }
            protected override ObjectProperties GetProperties() { return Properties; }
            protected override ObjectDependencies GetDependencies() { return Dependencies; }

            /// <summary>
            /// Thirteen property descriptors, registered with second numbers 1 to 13. Only
            /// XMLConfiguration has a first number that differs, at 21.
            /// </summary>
            public sealed class ProjectContentConnectionSettingProperties
            : ObjectProperties
            {
                public readonly PropertyDescriptor IDProjectContentConnection;
                public readonly PropertyDescriptor IDRoleOrAuthorization;
                public readonly PropertyDescriptor AutoConnect;
                public readonly PropertyDescriptor LanguageID;
                public readonly PropertyDescriptor ChildOrder;
                public readonly PropertyDescriptor UserName;
                public readonly PropertyDescriptor Password;
                public readonly PropertyDescriptor IDDatabaseAuthenticationType;
                public readonly PropertyDescriptor IDXMLConfigurationDefinition;
                public readonly PropertyDescriptor IDProjectContent;
                public readonly PropertyDescriptor ProjectContentState;
                public readonly PropertyDescriptor IsProjectContentProtected;
                public readonly PropertyDescriptor XMLConfiguration;

                internal ProjectContentConnectionSettingProperties(PropertyOwnerDescriptor owner) 
                    : base(owner)
                {
                    IDProjectContentConnection = RegisterProperty(new PropertyDescriptor(@"IDProjectContentConnection", 1, 1, false, 0, true, owner));
                    IDRoleOrAuthorization = RegisterProperty(new PropertyDescriptor(@"IDRoleOrAuthorization", 2, 2, true, 0, true, owner));
                    AutoConnect = RegisterProperty(new PropertyDescriptor(@"AutoConnect", 3, 3, false, 0, true, owner));
                    LanguageID = RegisterProperty(new PropertyDescriptor(@"LanguageID", 4, 4, false, 0, true, owner));
                    ChildOrder = RegisterProperty(new PropertyDescriptor(@"ChildOrder", 5, 5, false, 0, true, owner));
                    // UserName and Password on the next line are registered with the same
                    // arguments apart from name and position: flag true and length 500.
                    UserName = RegisterProperty(new PropertyDescriptor(@"UserName", 6, 6, true, 500, true, owner));
                    Password = RegisterProperty(new PropertyDescriptor(@"Password", 7, 7, true, 500, true, owner));
                    IDDatabaseAuthenticationType = RegisterProperty(new PropertyDescriptor(@"IDDatabaseAuthenticationType", 8, 8, false, 0, true, owner));
                    IDXMLConfigurationDefinition = RegisterProperty(new PropertyDescriptor(@"IDXMLConfigurationDefinition", 9, 9, true, 0, true, owner));
                    IDProjectContent = RegisterProperty(new PropertyDescriptor(@"IDProjectContent", 10, 10, true, 0, true, owner));
                    ProjectContentState = RegisterProperty(new PropertyDescriptor(@"ProjectContentState", 11, 11, false, 0, true, owner));
                    IsProjectContentProtected = RegisterProperty(new PropertyDescriptor(@"IsProjectContentProtected", 12, 12, false, 0, true, owner));
                    // XMLConfiguration: the first number is 21 while the second continues at 13.
                    XMLConfiguration = RegisterProperty(new PropertyDescriptor(@"XMLConfiguration", 21, 13, true, 1073741823, true, owner));
                }

            } // class ProjectContentConnectionSettingProperties

            public sealed class ProjectContentConnectionSettingDependencies
            : ObjectDependencies
            {
                /// <summary>
                /// Registers no links, so this type has no children declared here.
                /// </summary>
                internal ProjectContentConnectionSettingDependencies() { }

            } // class ProjectContentConnectionSettingDependencies

        } // class ProjectContentConnectionSetting

        /// <summary>
        /// Describes ProjectContentTask records, children of ProjectContent.
        /// </summary>
        public sealed class ProjectContentTask
        : ObjectDescriptor
        {
            internal ProjectContentTask() 
                : base(@"4093fa39-2772-4e3e-b1ef-504a41b4b59c", @"4093fa39-2772-4e3e-b1ef-504a41b4b59c", @"ProjectContentTask", @"ProjectContentTask") 
            {
                Properties = new ProjectContentTaskProperties(PropertiesOwner);
                // IDProjectContent becomes the parent property. ProjectContentDependencies points
                // its task link at this same descriptor.
                RegisterParentProperty(Properties.IDProjectContent);
            }

            public ProjectContentTaskProperties Properties { get; private set; }
            public ProjectContentTaskDependencies Dependencies { get; private set; }

            public ProjectContentTask BaseDescriptor { get { return ObjectDescriptors.ProjectContentTask; } }

            public override bool HasLazyLoadingProperties { get { return true; } }

            internal override void InitializeDependencies()
            {
                Dependencies = new ProjectContentTaskDependencies();
            }

            protected override ObjectDescriptor GetBaseDescriptor() { return BaseDescriptor; }
            protected override ObjectProperties GetProperties() { return Properties; }
            protected override ObjectDependencies GetDependencies() { return Dependencies; }

            /// <summary>
            /// Nine property descriptors for tasks. The first eight have equal first and second
            /// numbers.
            /// </summary>
            public sealed class ProjectContentTaskProperties
            : ObjectProperties
            {
                public readonly PropertyDescriptor IDProjectContent;
                public readonly PropertyDescriptor IDPlugin;
                public readonly PropertyDescriptor IDTaskType;
                public readonly PropertyDescriptor TaskKind;
                public readonly PropertyDescriptor TargetName;
                public readonly PropertyDescriptor TargetType;
                public readonly PropertyDescriptor IDXMLDefinition;
                public readonly PropertyDescriptor TaskStatus;
                public readonly PropertyDescriptor XML;

                internal ProjectContentTaskProperties(PropertyOwnerDescriptor owner) 
                    : base(owner)
                {
                    IDProjectContent = RegisterProperty(new PropertyDescriptor(@"IDProjectContent", 1, 1, false, 0, true, owner));
                    IDPlugin = RegisterProperty(new PropertyDescriptor(@"IDPlugin", 2, 2, false, 0, true, owner));
                    IDTaskType = RegisterProperty(new PropertyDescriptor(@"IDTaskType", 3, 3, false, 0, true, owner));
                    TaskKind = RegisterProperty(new PropertyDescriptor(@"TaskKind", 4, 4, false, 0, true, owner));
                    TargetName = RegisterProperty(new PropertyDescriptor(@"TargetName", 5, 5, true, 50, true, owner));
                    TargetType = RegisterProperty(new PropertyDescriptor(@"TargetType", 6, 6, true, 200, true, owner));
                    IDXMLDefinition = RegisterProperty(new PropertyDescriptor(@"IDXMLDefinition", 7, 7, true, 0, true, owner));
                    TaskStatus = RegisterProperty(new PropertyDescriptor(@"TaskStatus", 8, 8, false, 0, true, owner));
                    // XML: the first number is 17 while the second continues at 9.
                    XML = RegisterProperty(new PropertyDescriptor(@"XML", 17, 9, true, 1073741823, true, owner));
                }

            } // class ProjectContentTaskProperties

            public sealed class ProjectContentTaskDependencies
            : ObjectDependencies
            {
                internal ProjectContentTaskDependencies() { }

            } // class ProjectContentTaskDependencies

        } // class ProjectContentTask

        /// <summary>
        /// Describes ProjectContentUpdate records, children of ProjectContent. Unlike the other
        /// descriptors here, it does not override HasLazyLoadingProperties and has no property with
        /// the 1073741823 length.
        /// </summary>
        public sealed class ProjectContentUpdate
        : ObjectDescriptor
        {
            internal ProjectContentUpdate() 
                : base(@"1605f0b3-f3c0-4eea-b154-a19ce703264f", @"1605f0b3-f3c0-4eea-b154-a19ce703264f", @"ProjectContentUpdate", @"ProjectContentUpdate") 
            {
                Properties = new ProjectContentUpdateProperties(PropertiesOwner);
                // Registers the IDProjectContent descriptor that ProjectContentDependencies uses
                // as the child end of its update link.
                RegisterParentProperty(Properties.IDProjectContent);
            }

            public ProjectContentUpdateProperties Properties { get; private set; }
            public ProjectContentUpdateDependencies Dependencies { get; private set; }

            public ProjectContentUpdate BaseDescriptor { get { return ObjectDescriptors.ProjectContentUpdate; } }

            /// <summary>
            /// The dependency constructor registers nothing, but this still assigns Dependencies so
            /// that GetDependencies stops returning null.
            /// </summary>
            internal override void InitializeDependencies()
            {
                Dependencies = new ProjectContentUpdateDependencies();
            }

            protected override ObjectDescriptor GetBaseDescriptor() { return BaseDescriptor; }
            protected override ObjectProperties GetProperties() { return Properties; }
            protected override ObjectDependencies GetDependencies() { return Dependencies; }

            /// <summary>
            /// Six property descriptors. Every entry's first and second numbers are equal, 1 to 6,
            /// and no entry breaks the pattern.
            /// </summary>
            public sealed class ProjectContentUpdateProperties
            : ObjectProperties
            {
                public readonly PropertyDescriptor IDProjectContent;
                public readonly PropertyDescriptor UpdateTime;
                public readonly PropertyDescriptor ContentVersion;
                public readonly PropertyDescriptor UpdateType;
                public readonly PropertyDescriptor Description;
                public readonly PropertyDescriptor CreatedBy;

                internal ProjectContentUpdateProperties(PropertyOwnerDescriptor owner) 
                    : base(owner)
                {
                    IDProjectContent = RegisterProperty(new PropertyDescriptor(@"IDProjectContent", 1, 1, false, 0, true, owner));
                    UpdateTime = RegisterProperty(new PropertyDescriptor(@"UpdateTime", 2, 2, false, 0, true, owner));
                    // Length 30, matching ContentVersion on ProjectContent.
                    ContentVersion = RegisterProperty(new PropertyDescriptor(@"ContentVersion", 3, 3, false, 30, true, owner));
                    UpdateType = RegisterProperty(new PropertyDescriptor(@"UpdateType", 4, 4, false, 0, true, owner));
                    Description = RegisterProperty(new PropertyDescriptor(@"Description", 5, 5, true, 200, true, owner));
                    CreatedBy = RegisterProperty(new PropertyDescriptor(@"CreatedBy", 6, 6, true, 255, true, owner));
                }

            } // class ProjectContentUpdateProperties

            public sealed class ProjectContentUpdateDependencies
            : ObjectDependencies
            {
                internal ProjectContentUpdateDependencies() { }

            } // class ProjectContentUpdateDependencies

        } // class ProjectContentUpdate

        /// <summary>
        /// Describes ProjectContentWidgetTemplate records, children of ProjectContentConnection.
        /// </summary>
        public sealed class ProjectContentWidgetTemplate
        : ObjectDescriptor
        {
            internal ProjectContentWidgetTemplate() 
                : base(@"a25bfb73-79ba-4aec-9e52-869b17a2ad4a", @"a25bfb73-79ba-4aec-9e52-869b17a2ad4a", @"ProjectContentWidgetTemplate", @"ProjectContentWidgetTemplate") 
            {
                Properties = new ProjectContentWidgetTemplateProperties(PropertiesOwner);
                // Reads the descriptor's own Properties property, not the field of the same name
                // inside the nested properties class.
                RegisterParentProperty(Properties.IDProjectContentConnection);
            }

            public ProjectContentWidgetTemplateProperties Properties { get; private set; }
            public ProjectContentWidgetTemplateDependencies Dependencies { get; private set; }

            public ProjectContentWidgetTemplate BaseDescriptor { get { return ObjectDescriptors.ProjectContentWidgetTemplate; } }

            public override bool HasLazyLoadingProperties { get { return true; } }

            internal override void InitializeDependencies()
            {
                Dependencies = new ProjectContentWidgetTemplateDependencies();
            }

            protected override ObjectDescriptor GetBaseDescriptor() { return BaseDescriptor; }
            protected override ObjectProperties GetProperties() { return Properties; }
            protected override ObjectDependencies GetDependencies() { return Dependencies; }

            /// <summary>
            /// Seven property descriptors. The last two both carry the 1073741823 length.
            /// </summary>
            public sealed class ProjectContentWidgetTemplateProperties
            : ObjectProperties
            {
                public readonly PropertyDescriptor IDProjectContentConnection;
                public readonly PropertyDescriptor WidgetType;
                public readonly PropertyDescriptor IDCaptionProjectSharedString;
                public readonly PropertyDescriptor IDDescProjectSharedString;
                public readonly PropertyDescriptor IDXMLConfigurationDefinition;
                /// <summary>
                /// Inside this nested class the name Properties means this field. From outside, it
                /// is reached as
                /// ObjectDescriptors.ProjectContentWidgetTemplate.Properties.Properties.
                /// </summary>
                public readonly PropertyDescriptor Properties;
                public readonly PropertyDescriptor XMLConfiguration;

                internal ProjectContentWidgetTemplateProperties(PropertyOwnerDescriptor owner) 
                    : base(owner)
                {
                    IDProjectContentConnection = RegisterProperty(new PropertyDescriptor(@"IDProjectContentConnection", 1, 1, false, 0, true, owner));
                    WidgetType = RegisterProperty(new PropertyDescriptor(@"WidgetType", 2, 2, false, 255, true, owner));
                    IDCaptionProjectSharedString = RegisterProperty(new PropertyDescriptor(@"IDCaptionProjectSharedString", 3, 3, true, 0, true, owner));
                    IDDescProjectSharedString = RegisterProperty(new PropertyDescriptor(@"IDDescProjectSharedString", 4, 4, true, 0, true, owner));
                    IDXMLConfigurationDefinition = RegisterProperty(new PropertyDescriptor(@"IDXMLConfigurationDefinition", 5, 5, true, 0, true, owner));
                    // The first number jumps to 14 while the second continues at 6. This entry and
                    // the next both get false as the fourth argument.
                    Properties = RegisterProperty(new PropertyDescriptor(@"Properties", 14, 6, false, 1073741823, true, owner));
                    // The first number is 15, one past the previous entry, and the second is 7.
                    XMLConfiguration = RegisterProperty(new PropertyDescriptor(@"XMLConfiguration", 15, 7, false, 1073741823, true, owner));
                }

            } // class ProjectContentWidgetTemplateProperties

            public sealed class ProjectContentWidgetTemplateDependencies
            : ObjectDependencies
            {
                internal ProjectContentWidgetTemplateDependencies() { }

            } // class ProjectContentWidgetTemplateDependencies

        } // class ProjectContentWidgetTemplate

        public sealed partial class ProjectCubeAttribute
        : ObjectDescriptor
        {
            /// <summary>
            /// Describes ProjectCubeAttribute records. Its parent is IDProjectAlias, which is
            /// registered eighth in the properties list rather than first.
            /// </summary>
            internal ProjectCubeAttribute() 
                : base(@"a8c4115e-f90f-4dc2-9893-f57052c1de5e", @"a8c4115e-f90f-4dc2-9893-f57052c1de5e", @"ProjectCubeAttribute", @"ProjectCubeAttribute") 
            {
                Properties = new ProjectCubeAttributeProperties(PropertiesOwner);
                // Properties is assigned on the line above, so reading IDProjectAlias here does
                // not hit null.
                RegisterParentProperty(Properties.IDProjectAlias);
            }

            public ProjectCubeAttributeProperties Properties { get; private set; }
            public ProjectCubeAttributeDependencies Dependencies { get; private set; }

            public ProjectCubeAttribute BaseDescriptor { get { return ObjectDescriptors.ProjectCubeAttribute; } }

            public override bool HasLazyLoadingProperties { get { return true; } }

            /// <summary>
            /// Assigns Dependencies outside the constructor, like the other descriptors, so it is
            /// null until this runs.
            /// </summary>
            internal override void InitializeDependencies()
            {
                Dependencies = new ProjectCubeAttributeDependencies();
            }

            protected override ObjectDescriptor GetBaseDescriptor() { return BaseDescriptor; }
            protected override ObjectProperties GetProperties() { return Properties; }
            protected override ObjectDependencies GetDependencies() { return Dependencies; }

            /// <summary>
            /// Eleven property descriptors. The last two break the pattern of equal first and
            /// second numbers.
            /// </summary>
            public sealed class ProjectCubeAttributeProperties
            : ObjectProperties
            {
                public readonly PropertyDescriptor IDCube;
                public readonly PropertyDescriptor CubeName;
                public readonly PropertyDescriptor LastAccess;
                public readonly PropertyDescriptor DisplayLevel;
                public readonly PropertyDescriptor IsListResultCache;
                public readonly PropertyDescriptor IDProjectCacheType;
                public readonly PropertyDescriptor RefreshDefinition;
                public readonly PropertyDescriptor IDProjectAlias;
                public readonly PropertyDescriptor IsAttributeCache;
                public readonly PropertyDescriptor XMLDefaultView;
                public readonly PropertyDescriptor DefaultViewStream;

                internal ProjectCubeAttributeProperties(PropertyOwnerDescriptor owner) 
                    : base(owner)
                {
                    // IDCube and CubeName both get true as the fourth argument, while the
                    // remaining non-stream entries through IsAttributeCache get false.
                    IDCube = RegisterProperty(new PropertyDescriptor(@"IDCube", 1, 1, true, 0, true, owner));
                    CubeName = RegisterProperty(new PropertyDescriptor(@"CubeName", 2, 2, true, 255, true, owner));
                    LastAccess = RegisterProperty(new PropertyDescriptor(@"LastAccess", 3, 3, false, 0, true, owner));
                    DisplayLevel = RegisterProperty(new PropertyDescriptor(@"DisplayLevel", 4, 4, false, 0, true, owner));
                    IsListResultCache = RegisterProperty(new PropertyDescriptor(@"IsListResultCache", 5, 5, false, 0, true, owner));
                    IDProjectCacheType = RegisterProperty(new PropertyDescriptor(@"IDProjectCacheType", 6, 6, false, 0, true, owner));
                    RefreshDefinition = RegisterProperty(new PropertyDescriptor(@"RefreshDefinition", 7, 7, false, 255, true, owner));
                    IDProjectAlias = RegisterProperty(new PropertyDescriptor(@"IDProjectAlias", 8, 8, false, 0, true, owner));
                    IsAttributeCache = RegisterProperty(new PropertyDescriptor(@"IsAttributeCache", 9, 9, false, 0, true, owner));
                    // XMLDefaultView: the first number is 18 while the second continues at 10.
                    XMLDefaultView = RegisterProperty(new PropertyDescriptor(@"XMLDefaultView", 18, 10, true, 1073741823, true, owner));
                    // The only property in this file whose length argument is int.MaxValue
                    // (2147483647) instead of 1073741823. The first number is 19 and the second is
                    // 11.
                    DefaultViewStream = RegisterProperty(new PropertyDescriptor(@"DefaultViewStream", 19, 11, true, int.MaxValue, true, owner));
                }

            } // class ProjectCubeAttributeProperties

        } // class ProjectCubeAttribute

    } // class ObjectDescriptorClasses
} // namespace ZalneZa.Repository.Common.Metadata.Generated
