/*
 * Describes reporting objects (reports, books, book folders, aliases and the permission and
 * setting records attached to folders) as metadata: their properties and the parent-to-child links
 * between them. Each descriptor class passes two identifier strings and two names to
 * ObjectDescriptor. It builds a typed Properties set and marks one or two properties as references
 * to a parent. A separate InitializeDependencies call then builds a Dependencies set, in which
 * each entry pairs the owner's Properties.Id with the child descriptor's foreign-key property.
 * Every descriptor and its Properties are reached through the shared ObjectDescriptors instances,
 * so these types depend on that registry being filled in.
 */
namespace ZalneZa.Repository.Common.Metadata.Generated
{
    public static partial class ObjectDescriptorClasses
    {
        #region Reporting 

        public sealed partial class Reporting : ObjectDescriptor
        {

            public sealed partial class ReportingDependencies : ObjectDependencies
            {
                /// <summary>
                /// Registers one link from Reporting to each of thirteen child descriptors. Each
                /// ObjectDependencyDescriptor takes four arguments: the owning descriptor, the
                /// owner's Properties.Id, the child descriptor, and the child property that holds
                /// the owner's id. The constructor reads Properties of other descriptors through
                /// ObjectDescriptors, so those instances and their Properties must already exist
                /// when it runs.
                /// </summary>
                internal ReportingDependencies()
                {
       		        // The first four children point back to Reporting through a property named
       		        // IDProjectOrModel rather than IDReporting, so a query built from these links
       		        // must use the child property given here and not assume one column name.
       		        this.ReportingPreferredRole = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.Reporting, ObjectDescriptors.Reporting.Properties.Id, ObjectDescriptors.ReportingPreferredRole, ObjectDescriptors.ReportingPreferredRole.Properties.IDProjectOrModel));
					this.ReportingRole = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.Reporting, ObjectDescriptors.Reporting.Properties.Id, ObjectDescriptors.ReportingRole, ObjectDescriptors.ReportingRole.Properties.IDProjectOrModel));
					this.ReportingUserSetting = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.Reporting, ObjectDescriptors.Reporting.Properties.Id, ObjectDescriptors.ReportingUserSetting, ObjectDescriptors.ReportingUserSetting.Properties.IDProjectOrModel));
					this.ReportingUserPermission = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.Reporting, ObjectDescriptors.Reporting.Properties.Id, ObjectDescriptors.ReportingUserPermission, ObjectDescriptors.ReportingUserPermission.Properties.IDProjectOrModel));
					// From here on, each child links through its own IDReporting property;
					// ReportingAlias further down registers the same IDReporting as its parent
					// property.
					this.ReportingPOVLayout = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.Reporting, ObjectDescriptors.Reporting.Properties.Id, ObjectDescriptors.ReportingPOVLayout, ObjectDescriptors.ReportingPOVLayout.Properties.IDReporting));
					this.ReportingPOVAreaBackground = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.Reporting, ObjectDescriptors.Reporting.Properties.Id, ObjectDescriptors.ReportingPOVAreaBackground, ObjectDescriptors.ReportingPOVAreaBackground.Properties.IDReporting));
					this.ReportingSlice = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.Reporting, ObjectDescriptors.Reporting.Properties.Id, ObjectDescriptors.ReportingSlice, ObjectDescriptors.ReportingSlice.Properties.IDReporting));
					this.ReportingFolder = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.Reporting, ObjectDescriptors.Reporting.Properties.Id, ObjectDescriptors.ReportingFolder, ObjectDescriptors.ReportingFolder.Properties.IDReporting));
					// ReportingBookFolder is a child of Reporting through IDReporting, and its own
					// constructor registers IDReporting as one of its two parent properties, so
					// both sides of this link are declared.
					this.ReportingBookFolder = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.Reporting, ObjectDescriptors.Reporting.Properties.Id, ObjectDescriptors.ReportingBookFolder, ObjectDescriptors.ReportingBookFolder.Properties.IDReporting));
					// ReportingSchedule is also registered under ReportingBook through
					// IDReportingBook, so a schedule row has a dependency link from two different
					// owners.
					this.ReportingSchedule = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.Reporting, ObjectDescriptors.Reporting.Properties.Id, ObjectDescriptors.ReportingSchedule, ObjectDescriptors.ReportingSchedule.Properties.IDReporting));
					this.ReportingJoinedUser = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.Reporting, ObjectDescriptors.Reporting.Properties.Id, ObjectDescriptors.ReportingJoinedUser, ObjectDescriptors.ReportingJoinedUser.Properties.IDReporting));
					this.ReportingScript = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.Reporting, ObjectDescriptors.Reporting.Properties.Id, ObjectDescriptors.ReportingScript, ObjectDescriptors.ReportingScript.Properties.IDReporting));
					this.ReportingAlias = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.Reporting, ObjectDescriptors.Reporting.Properties.Id, ObjectDescriptors.ReportingAlias, ObjectDescriptors.ReportingAlias.Properties.IDReporting));
                }
            
                /// <summary>
                /// The fields are declared in a different order from the one in which the
                /// constructor registers them; the registration order is the order of the
                /// RegisterDependency calls, not the order of these fields.
                /// </summary>
                public readonly ObjectDependencyDescriptor ReportingSlice;
                public readonly ObjectDependencyDescriptor ReportingPreferredRole;
                public readonly ObjectDependencyDescriptor ReportingRole;
                public readonly ObjectDependencyDescriptor ReportingUserSetting;
                public readonly ObjectDependencyDescriptor ReportingUserPermission;
                public readonly ObjectDependencyDescriptor ReportingPOVLayout;
                public readonly ObjectDependencyDescriptor ReportingPOVAreaBackground;
                public readonly ObjectDependencyDescriptor ReportingFolder;
                public readonly ObjectDependencyDescriptor ReportingBookFolder;
                public readonly ObjectDependencyDescriptor ReportingSchedule;
                public readonly ObjectDependencyDescriptor ReportingJoinedUser;
                public readonly ObjectDependencyDescriptor ReportingScript;
                public readonly ObjectDependencyDescriptor ReportingAlias;
            }
        }
        #endregion

        #region ReportingAlias 

        public sealed partial class ReportingAlias : ObjectDescriptor
        {
            /// <summary>
            /// For this plain descriptor the two identifier strings are the same, and so are the
            /// two names. The permission and setting descriptors below pass a different second
            /// identifier and a base-type name as the fourth argument.
            /// </summary>
            internal ReportingAlias() : base("7013fbd7-eff7-4c00-9e5f-3754dba436e0", "7013fbd7-eff7-4c00-9e5f-3754dba436e0", "ReportingAlias", "ReportingAlias")
            {
                // Properties must be built before RegisterParentProperty runs, because the next
                // line reads Properties.IDReporting; swapping the two lines would read a null
                // Properties. PropertiesOwner comes from the base class and is handed to every
                // PropertyDescriptor as its owner.
                Properties = new ObjectDescriptorClasses.ReportingAlias.ReportingAliasProperties(PropertiesOwner);
                // IDReporting is the property that Reporting's dependency list names for
                // ReportingAlias, so the parent property and the parent's dependency entry refer
                // to the same property.
                RegisterParentProperty(Properties.IDReporting);
            }

            /// <summary>
            /// The new modifier hides the base Properties with the typed set, so callers holding a
            /// ReportingAlias see IDProjectAlias and IDReporting directly. Code working through
            /// ObjectDescriptor reaches the same object through GetProperties.
            /// </summary>
            public new ReportingAliasProperties Properties { get; private set; }

            /// <summary>
            /// This is set only by InitializeDependencies and not in the constructor, so it holds
            /// no value until that method has run.
            /// </summary>
            public ReportingAliasDependencies Dependencies { get; private set; }

            /// <summary>
            /// Returns the ReportingAlias instance held by ObjectDescriptors. For this type the
            /// base descriptor is its own type, unlike the permission and setting descriptors,
            /// whose base is a shared ReportingObject descriptor.
            /// </summary>
            public new ObjectDescriptorClasses.ReportingAlias BaseDescriptor
            {
                get
                {
                    return ObjectDescriptors.ReportingAlias;
                }
            }

            /// <summary>
            /// Dependency construction is kept out of the constructor because
            /// ReportingAliasDependencies, like the other dependency classes, may read other
            /// descriptors through ObjectDescriptors, which need to exist first. Calling it again
            /// replaces the set with a new instance.
            /// </summary>
            internal override void InitializeDependencies()
            {
                Dependencies = new ObjectDescriptorClasses.ReportingAlias.ReportingAliasDependencies();
            }

            /// <summary>
            /// Exposes the typed BaseDescriptor to base-class code through the untyped
            /// ObjectDescriptor return type.
            /// </summary>
            protected override ObjectDescriptor GetBaseDescriptor()
            {
                return BaseDescriptor;
            }

            /// <summary>
            /// Returns the same typed set as the hiding Properties property, so base-class and
            /// typed callers share one instance.
            /// </summary>
            protected override ObjectProperties GetProperties()
            {
                return Properties;
            }

            protected override ObjectDependencies GetDependencies()
            {
                return Dependencies;
            }

            public sealed partial class ReportingAliasProperties : ObjectProperties
            {
                /// <summary>
                /// Each PropertyDescriptor gets a name, two integers, a flag, a further integer, a
                /// second flag and the owner. Here both integers count up from 1 in registration
                /// order.
                /// </summary>
                internal ReportingAliasProperties(PropertyOwnerDescriptor owner) : base(owner)
                {
                    IDProjectAlias = RegisterProperty(new PropertyDescriptor("IDProjectAlias", 1, 1, false, 0 ,true, owner));  
					IDReporting = RegisterProperty(new PropertyDescriptor("IDReporting", 2, 2, false, 0 ,true, owner));                    
                }
                        
                public readonly PropertyDescriptor IDProjectAlias;
                public readonly PropertyDescriptor IDReporting;
            }

            public sealed partial class ReportingAliasDependencies : ObjectDependencies
            {
                /// <summary>
                /// No dependency is registered, so ReportingAlias has no children in this metadata.
                /// </summary>
                internal ReportingAliasDependencies()
                {
                }
            }
        }
        #endregion

        #region ReportingBook 

        public sealed partial class ReportingBook : ObjectDescriptor
        {
            /// <summary>
            /// The identifier is repeated and the name is repeated, as for the other descriptors
            /// whose BaseDescriptor is themselves.
            /// </summary>
            internal ReportingBook() : base("6b908fc1-5694-4b16-aa8b-48be7385df81", "6b908fc1-5694-4b16-aa8b-48be7385df81", "ReportingBook", "ReportingBook")
            {
                Properties = new ObjectDescriptorClasses.ReportingBook.ReportingBookProperties(PropertiesOwner);
                // A book's parent is the folder it sits in, through IDReportingParentBookFolder.
                // This matches the ReportingBook entry in ReportingBookFolderDependencies.
                RegisterParentProperty(Properties.IDReportingParentBookFolder);
            }

            public new ReportingBookProperties Properties { get; private set; }

            public ReportingBookDependencies Dependencies { get; private set; }

            public new ObjectDescriptorClasses.ReportingBook BaseDescriptor
            {
                get
                {
                    return ObjectDescriptors.ReportingBook;
                }
            }

            /// <summary>
            /// Among the descriptors shown, only ReportingBook overrides this to return true. The
            /// XML properties at the end of its list are the ones whose two integers diverge.
            /// </summary>
            public override bool HasLazyLoadingProperties { get { return true; } }

            internal override void InitializeDependencies()
            {
                Dependencies = new ObjectDescriptorClasses.ReportingBook.ReportingBookDependencies();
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

            public sealed partial class ReportingBookProperties : ObjectProperties
            {
                internal ReportingBookProperties(PropertyOwnerDescriptor owner) : base(owner)
                {
                    // The fourth argument is false here, while ReportingBookFolder passes true for
                    // its property of the same name, so the two descriptors differ on this flag
                    // for their parent-folder property.
                    IDReportingParentBookFolder = RegisterProperty(new PropertyDescriptor("IDReportingParentBookFolder", 1, 1, false, 0 ,true, owner));  
					Name = RegisterProperty(new PropertyDescriptor("Name", 2, 2, false, 50 ,true, owner));  
					Description = RegisterProperty(new PropertyDescriptor("Description", 3, 3, true, 200 ,true, owner));  
					IDProjectNameSharedString = RegisterProperty(new PropertyDescriptor("IDProjectNameSharedString", 4, 4, true, 0 ,true, owner));  
					ChildOrder = RegisterProperty(new PropertyDescriptor("ChildOrder", 5, 5, false, 0 ,true, owner));  
					IsPrintable = RegisterProperty(new PropertyDescriptor("IsPrintable", 6, 6, false, 0 ,true, owner));  
					IsSchedulable = RegisterProperty(new PropertyDescriptor("IsSchedulable", 7, 7, false, 0 ,true, owner));  
					EditMode = RegisterProperty(new PropertyDescriptor("EditMode", 8, 8, false, 0 ,true, owner));  
					IDXMLSettingsDefinition = RegisterProperty(new PropertyDescriptor("IDXMLSettingsDefinition", 9, 9, true, 0 ,true, owner));  
					IDXMLTocDefinition = RegisterProperty(new PropertyDescriptor("IDXMLTocDefinition", 10, 10, true, 0 ,true, owner));  
					IDXMLPageSettingsDefinition = RegisterProperty(new PropertyDescriptor("IDXMLPageSettingsDefinition", 11, 11, true, 0 ,true, owner));  
					IsDynamic = RegisterProperty(new PropertyDescriptor("IsDynamic", 12, 12, false, 0 ,true, owner));  
					ReportLayoutMode = RegisterProperty(new PropertyDescriptor("ReportLayoutMode", 13, 13, false, 0 ,true, owner));  
					IDReportingBookType = RegisterProperty(new PropertyDescriptor("IDReportingBookType", 14, 14, false, 0 ,true, owner));  
					IDProjectDescSharedString = RegisterProperty(new PropertyDescriptor("IDProjectDescSharedString", 15, 15, true, 0 ,true, owner));  
					IDProjectContent = RegisterProperty(new PropertyDescriptor("IDProjectContent", 16, 16, true, 0 ,true, owner));  
					ProjectContentState = RegisterProperty(new PropertyDescriptor("ProjectContentState", 17, 17, false, 0 ,true, owner));  
					IsProjectContentProtected = RegisterProperty(new PropertyDescriptor("IsProjectContentProtected", 18, 18, false, 0 ,true, owner));  
					// The first integer jumps from 18 to 27, while the second continues from 18 to
					// 19. For XMLSettings, XMLToc and XMLPageSettings the two integers therefore
					// differ (27/19, 28/20, 29/21), whereas for every earlier property they are
					// equal.
					XMLSettings = RegisterProperty(new PropertyDescriptor("XMLSettings", 27, 19, true, 1073741823 ,true, owner));  
					XMLToc = RegisterProperty(new PropertyDescriptor("XMLToc", 28, 20, true, 1073741823 ,true, owner));  
					XMLPageSettings = RegisterProperty(new PropertyDescriptor("XMLPageSettings", 29, 21, true, 1073741823 ,true, owner));                    
                }
                        
                public readonly PropertyDescriptor IDReportingParentBookFolder;
                public readonly PropertyDescriptor Name;
                public readonly PropertyDescriptor Description;
                public readonly PropertyDescriptor IDProjectNameSharedString;
                public readonly PropertyDescriptor ChildOrder;
                public readonly PropertyDescriptor IsPrintable;
                public readonly PropertyDescriptor IsSchedulable;
                public readonly PropertyDescriptor EditMode;
                public readonly PropertyDescriptor IDXMLSettingsDefinition;
                public readonly PropertyDescriptor IDXMLTocDefinition;
                public readonly PropertyDescriptor IDXMLPageSettingsDefinition;
                public readonly PropertyDescriptor IsDynamic;
                public readonly PropertyDescriptor ReportLayoutMode;
                public readonly PropertyDescriptor IDReportingBookType;
                public readonly PropertyDescriptor IDProjectDescSharedString;
                public readonly PropertyDescriptor IDProjectContent;
                public readonly PropertyDescriptor ProjectContentState;
                public readonly PropertyDescriptor IsProjectContentProtected;
                public readonly PropertyDescriptor XMLSettings;
                public readonly PropertyDescriptor XMLToc;
                public readonly PropertyDescriptor XMLPageSettings;
            }

            public sealed partial class ReportingBookDependencies : ObjectDependencies
            {
                /// <summary>
                /// Registers seven children of ReportingBook, each linked from
                /// ReportingBook.Properties.Id to a foreign-key property on the child.
                /// </summary>
                internal ReportingBookDependencies()
                {
       		        this.ReportingBookReport = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.ReportingBook, ObjectDescriptors.ReportingBook.Properties.Id, ObjectDescriptors.ReportingBookReport, ObjectDescriptors.ReportingBookReport.Properties.IDReportingBook));
					this.ReportingBookReportAction = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.ReportingBook, ObjectDescriptors.ReportingBook.Properties.Id, ObjectDescriptors.ReportingBookReportAction, ObjectDescriptors.ReportingBookReportAction.Properties.IDReportingBook));
					// The role and user permission and setting children point back through
					// IDFolderReport, the same property name that the folder-level permission and
					// setting descriptors use for their parent folder.
					this.ReportingBookRolePermission = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.ReportingBook, ObjectDescriptors.ReportingBook.Properties.Id, ObjectDescriptors.ReportingBookRolePermission, ObjectDescriptors.ReportingBookRolePermission.Properties.IDFolderReport));
					this.ReportingBookUserPermission = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.ReportingBook, ObjectDescriptors.ReportingBook.Properties.Id, ObjectDescriptors.ReportingBookUserPermission, ObjectDescriptors.ReportingBookUserPermission.Properties.IDFolderReport));
					this.ReportingBookRoleSetting = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.ReportingBook, ObjectDescriptors.ReportingBook.Properties.Id, ObjectDescriptors.ReportingBookRoleSetting, ObjectDescriptors.ReportingBookRoleSetting.Properties.IDFolderReport));
					this.ReportingBookUserSetting = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.ReportingBook, ObjectDescriptors.ReportingBook.Properties.Id, ObjectDescriptors.ReportingBookUserSetting, ObjectDescriptors.ReportingBookUserSetting.Properties.IDFolderReport));
					// The child property here is IDReportingBook, unlike the Reporting-level
					// schedule link, which uses IDReporting on the same child descriptor.
					this.ReportingSchedule = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.ReportingBook, ObjectDescriptors.ReportingBook.Properties.Id, ObjectDescriptors.ReportingSchedule, ObjectDescriptors.ReportingSchedule.Properties.IDReportingBook));
                }
            
                public readonly ObjectDependencyDescriptor ReportingBookReport;
                public readonly ObjectDependencyDescriptor ReportingBookReportAction;
                public readonly ObjectDependencyDescriptor ReportingBookRolePermission;
                public readonly ObjectDependencyDescriptor ReportingBookUserPermission;
                public readonly ObjectDependencyDescriptor ReportingBookRoleSetting;
                public readonly ObjectDependencyDescriptor ReportingBookUserSetting;
                public readonly ObjectDependencyDescriptor ReportingSchedule;
            }
        }
        #endregion

        #region ReportingBookFolder 

        public sealed partial class ReportingBookFolder : ObjectDescriptor
        {
            /// <summary>
            /// Unlike ReportingBook, a folder registers two parent properties, so it has a parent
            /// folder and also a parent Reporting.
            /// </summary>
            internal ReportingBookFolder() : base("0aea1dfd-56cc-4365-b31d-d1abbe2ada84", "0aea1dfd-56cc-4365-b31d-d1abbe2ada84", "ReportingBookFolder", "ReportingBookFolder")
            {
                Properties = new ObjectDescriptorClasses.ReportingBookFolder.ReportingBookFolderProperties(PropertiesOwner);
                // The order of the two RegisterParentProperty calls is the order in which the
                // parents are registered, parent folder first and Reporting second.
                RegisterParentProperty(Properties.IDReportingParentBookFolder);
				RegisterParentProperty(Properties.IDReporting);
            }

            public new ReportingBookFolderProperties Properties { get; private set; }

            public ReportingBookFolderDependencies Dependencies { get; private set; }

            public new ObjectDescriptorClasses.ReportingBookFolder BaseDescriptor
            {
                get
                {
                    return ObjectDescriptors.ReportingBookFolder;
                }
            }

            internal override void InitializeDependencies()
            {
                Dependencies = new ObjectDescriptorClasses.ReportingBookFolder.ReportingBookFolderDependencies();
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

            public sealed partial class ReportingBookFolderProperties : ObjectProperties
            {
                internal ReportingBookFolderProperties(PropertyOwnerDescriptor owner) : base(owner)
                {
                    // Here the fourth argument is true, while ReportingBook passes false for its
                    // own IDReportingParentBookFolder.
                    IDReportingParentBookFolder = RegisterProperty(new PropertyDescriptor("IDReportingParentBookFolder", 1, 1, true, 0 ,true, owner));  
					IDReporting = RegisterProperty(new PropertyDescriptor("IDReporting", 2, 2, false, 0 ,true, owner));  
					IDProjectNameSharedString = RegisterProperty(new PropertyDescriptor("IDProjectNameSharedString", 3, 3, true, 0 ,true, owner));  
					Description = RegisterProperty(new PropertyDescriptor("Description", 4, 4, true, 200 ,true, owner));  
					ChildOrder = RegisterProperty(new PropertyDescriptor("ChildOrder", 5, 5, false, 0 ,true, owner));  
					IDReportingBookFolderType = RegisterProperty(new PropertyDescriptor("IDReportingBookFolderType", 6, 6, false, 0 ,true, owner));  
					// Name also passes true for the fourth argument here, while ReportingBook and
					// ReportingBookFolderType pass false for Name. It is registered seventh, after
					// the type property, not second as in ReportingBook.
					Name = RegisterProperty(new PropertyDescriptor("Name", 7, 7, true, 50 ,true, owner));  
					IDProjectDescSharedString = RegisterProperty(new PropertyDescriptor("IDProjectDescSharedString", 8, 8, true, 0 ,true, owner));  
					IDProjectContent = RegisterProperty(new PropertyDescriptor("IDProjectContent", 9, 9, true, 0 ,true, owner));  
					ProjectContentState = RegisterProperty(new PropertyDescriptor("ProjectContentState", 10, 10, false, 0 ,true, owner));  
					IsProjectContentProtected = RegisterProperty(new PropertyDescriptor("IsProjectContentProtected", 11, 11, false, 0 ,true, owner));                    
                }
                        
                public readonly PropertyDescriptor IDReportingParentBookFolder;
                public readonly PropertyDescriptor IDReporting;
                public readonly PropertyDescriptor IDProjectNameSharedString;
                public readonly PropertyDescriptor Description;
                public readonly PropertyDescriptor ChildOrder;
                public readonly PropertyDescriptor IDReportingBookFolderType;
                public readonly PropertyDescriptor Name;
                public readonly PropertyDescriptor IDProjectDescSharedString;
                public readonly PropertyDescriptor IDProjectContent;
                public readonly PropertyDescriptor ProjectContentState;
                public readonly PropertyDescriptor IsProjectContentProtected;
            }

            public sealed partial class ReportingBookFolderDependencies : ObjectDependencies
            {
                internal ReportingBookFolderDependencies()
                {
       		        // Books in this folder are children through
       		        // ReportingBook.IDReportingParentBookFolder, the same property ReportingBook
       		        // registers as its parent.
       		        this.ReportingBook = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.ReportingBookFolder, ObjectDescriptors.ReportingBookFolder.Properties.Id, ObjectDescriptors.ReportingBook, ObjectDescriptors.ReportingBook.Properties.IDReportingParentBookFolder));
					// The owner and the child are the same descriptor, so folders nest inside
					// folders through IDReportingParentBookFolder; a walk over these links can
					// revisit the ReportingBookFolder type at every level.
					this.ReportingBookFolder = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.ReportingBookFolder, ObjectDescriptors.ReportingBookFolder.Properties.Id, ObjectDescriptors.ReportingBookFolder, ObjectDescriptors.ReportingBookFolder.Properties.IDReportingParentBookFolder));
					// The four folder permission and setting children each point back through
					// IDFolderReport, the same property each of them registers as its parent.
					this.ReportingBookFolderRolePermission = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.ReportingBookFolder, ObjectDescriptors.ReportingBookFolder.Properties.Id, ObjectDescriptors.ReportingBookFolderRolePermission, ObjectDescriptors.ReportingBookFolderRolePermission.Properties.IDFolderReport));
					this.ReportingBookFolderUserPermission = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.ReportingBookFolder, ObjectDescriptors.ReportingBookFolder.Properties.Id, ObjectDescriptors.ReportingBookFolderUserPermission, ObjectDescriptors.ReportingBookFolderUserPermission.Properties.IDFolderReport));
					this.ReportingBookFolderUserSetting = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.ReportingBookFolder, ObjectDescriptors.ReportingBookFolder.Properties.Id, ObjectDescriptors.ReportingBookFolderUserSetting, ObjectDescriptors.ReportingBookFolderUserSetting.Properties.IDFolderReport));
					this.ReportingBookFolderRoleSetting = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.ReportingBookFolder, ObjectDescriptors.ReportingBookFolder.Properties.Id, ObjectDescriptors.ReportingBookFolderRoleSetting, ObjectDescriptors.ReportingBookFolderRoleSetting.Properties.IDFolderReport));
                }
            
                public readonly ObjectDependencyDescriptor ReportingBook;
                public readonly ObjectDependencyDescriptor ReportingBookFolder;
                public readonly ObjectDependencyDescriptor ReportingBookFolderRolePermission;
                public readonly ObjectDependencyDescriptor ReportingBookFolderUserPermission;
                public readonly ObjectDependencyDescriptor ReportingBookFolderUserSetting;
                public readonly ObjectDependencyDescriptor ReportingBookFolderRoleSetting;
            }
        }
        #endregion

        #region ReportingBookFolderRolePermission 

        public sealed partial class ReportingBookFolderRolePermission : ObjectDescriptor
        {
            /// <summary>
            /// Both identifier strings and both names differ here. The fourth argument,
            /// ReportingObjectRolePermission, names the shared descriptor that BaseDescriptor
            /// returns, while the third names this specific descriptor.
            /// </summary>
            internal ReportingBookFolderRolePermission() : base("ac781986-62c5-5df1-ac95-1ec9d6eadb8c", "38bf718f-d1cb-4e1a-a935-4b598d448e12", "ReportingBookFolderRolePermission", "ReportingObjectRolePermission")
            {
                Properties = new ObjectDescriptorClasses.ReportingBookFolderRolePermission.ReportingBookFolderRolePermissionProperties(PropertiesOwner);
                RegisterParentProperty(Properties.IDFolderReport);
            }

            public new ReportingBookFolderRolePermissionProperties Properties { get; private set; }

            public ReportingBookFolderRolePermissionDependencies Dependencies { get; private set; }

            /// <summary>
            /// Returns the shared ReportingObjectRolePermission descriptor rather than this type,
            /// so GetBaseDescriptor reports a different descriptor from the one being called.
            /// </summary>
            public new ObjectDescriptorClasses.ReportingObjectRolePermission BaseDescriptor
            {
                get
                {
                    return ObjectDescriptors.ReportingObjectRolePermission;
                }
            }

            /// <summary>
            /// Treats this descriptor as equal to any descriptor whose Id matches the Id of the
            /// shared ReportingObjectRolePermission descriptor. For example, comparing it with
            /// ObjectDescriptors.ReportingObjectRolePermission returns true on the first test. Any
            /// other descriptor falls through to the base comparison.
            /// </summary>
            protected override bool Equals(ObjectDescriptor other)
            {
                // The ReferenceEquals test keeps other.Id from being read on a null argument; a
                // null other goes straight to base.Equals.
                if (!ReferenceEquals(other, null) && BaseDescriptor.Id.Equals(other.Id)) 
                    return true;
                // If other does not match the base descriptor's Id, the result is whatever the
                // base ObjectDescriptor comparison decides.
                return base.Equals(other);
            }

            internal override void InitializeDependencies()
            {
                Dependencies = new ObjectDescriptorClasses.ReportingBookFolderRolePermission.ReportingBookFolderRolePermissionDependencies();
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

            public sealed partial class ReportingBookFolderRolePermissionProperties : ObjectProperties
            {
                internal ReportingBookFolderRolePermissionProperties(PropertyOwnerDescriptor owner) : base(owner)
                {
                    // The parent folder, role and permission properties pass false as the fourth
                    // argument, and IDProjectContent passes true, following the same pattern as
                    // the project-content properties on the book and folder.
                    IDFolderReport = RegisterProperty(new PropertyDescriptor("IDFolderReport", 1, 1, false, 0 ,true, owner));  
					IDModelRole = RegisterProperty(new PropertyDescriptor("IDModelRole", 2, 2, false, 0 ,true, owner));  
					IDPermission = RegisterProperty(new PropertyDescriptor("IDPermission", 3, 3, false, 0 ,true, owner));  
					IDProjectContent = RegisterProperty(new PropertyDescriptor("IDProjectContent", 4, 4, true, 0 ,true, owner));  
					ProjectContentState = RegisterProperty(new PropertyDescriptor("ProjectContentState", 5, 5, false, 0 ,true, owner));  
					IsProjectContentProtected = RegisterProperty(new PropertyDescriptor("IsProjectContentProtected", 6, 6, false, 0 ,true, owner));                    
                }
                        
                public readonly PropertyDescriptor IDFolderReport;
                public readonly PropertyDescriptor IDModelRole;
                public readonly PropertyDescriptor IDPermission;
                public readonly PropertyDescriptor IDProjectContent;
                public readonly PropertyDescriptor ProjectContentState;
                public readonly PropertyDescriptor IsProjectContentProtected;
            }

            public sealed partial class ReportingBookFolderRolePermissionDependencies : ObjectDependencies
            {
                internal ReportingBookFolderRolePermissionDependencies()
                {
                }
            }
        }
        #endregion

        #region ReportingBookFolderRoleSetting 

        public sealed partial class ReportingBookFolderRoleSetting : ObjectDescriptor
        {
            /// <summary>
            /// Follows the role-permission pattern: a specific third name and a shared fourth name,
            /// ReportingObjectRoleSetting, which BaseDescriptor returns.
            /// </summary>
            internal ReportingBookFolderRoleSetting() : base("ac3cab58-a56c-5fa2-8ba2-a2e65f84ad5d", "65f305bf-deb3-45cd-98e6-aa2155195866", "ReportingBookFolderRoleSetting", "ReportingObjectRoleSetting")
            {
                Properties = new ObjectDescriptorClasses.ReportingBookFolderRoleSetting.ReportingBookFolderRoleSettingProperties(PropertiesOwner);
                RegisterParentProperty(Properties.IDFolderReport);
            }

            public new ReportingBookFolderRoleSettingProperties Properties { get; private set; }

            public ReportingBookFolderRoleSettingDependencies Dependencies { get; private set; }

            public new ObjectDescriptorClasses.ReportingObjectRoleSetting BaseDescriptor
            {
                get
                {
                    return ObjectDescriptors.ReportingObjectRoleSetting;
                }
            }

            /// <summary>
            /// Same rule as in the role-permission descriptor: a descriptor whose Id equals
            /// ReportingObjectRoleSetting's Id counts as equal, and anything else, including null,
            /// goes to base.Equals.
            /// </summary>
            protected override bool Equals(ObjectDescriptor other)
            {
                if (!ReferenceEquals(other, null) && BaseDescriptor.Id.Equals(other.Id)) 
                    return true;
                return base.Equals(other);
            }

            internal override void InitializeDependencies()
            {
                Dependencies = new ObjectDescriptorClasses.ReportingBookFolderRoleSetting.ReportingBookFolderRoleSettingDependencies();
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

            public sealed partial class ReportingBookFolderRoleSettingProperties : ObjectProperties
            {
                internal ReportingBookFolderRoleSettingProperties(PropertyOwnerDescriptor owner) : base(owner)
                {
                    IDFolderReport = RegisterProperty(new PropertyDescriptor("IDFolderReport", 1, 1, false, 0 ,true, owner));  
					// The role property here is IDReportingRole, whereas the role-permission
					// descriptor uses IDModelRole, so code shared between the two cannot read one
					// fixed role property name.
					IDReportingRole = RegisterProperty(new PropertyDescriptor("IDReportingRole", 2, 2, false, 0 ,true, owner));  
					IDSetting = RegisterProperty(new PropertyDescriptor("IDSetting", 3, 3, false, 0 ,true, owner));  
					// Value takes 2000 for its second integer, where the identifier properties
					// take 0, and it passes true for the fourth argument.
					Value = RegisterProperty(new PropertyDescriptor("Value", 4, 4, true, 2000 ,true, owner));  
					IDProjectContent = RegisterProperty(new PropertyDescriptor("IDProjectContent", 5, 5, true, 0 ,true, owner));  
					ProjectContentState = RegisterProperty(new PropertyDescriptor("ProjectContentState", 6, 6, false, 0 ,true, owner));  
					IsProjectContentProtected = RegisterProperty(new PropertyDescriptor("IsProjectContentProtected", 7, 7, false, 0 ,true, owner));                    
                }
                        
                public readonly PropertyDescriptor IDFolderReport;
                public readonly PropertyDescriptor IDReportingRole;
                public readonly PropertyDescriptor IDSetting;
                public readonly PropertyDescriptor Value;
                public readonly PropertyDescriptor IDProjectContent;
                public readonly PropertyDescriptor ProjectContentState;
                public readonly PropertyDescriptor IsProjectContentProtected;
            }

            public sealed partial class ReportingBookFolderRoleSettingDependencies : ObjectDependencies
            {
                internal ReportingBookFolderRoleSettingDependencies()
                {
                }
            }
        }
        #endregion

        #region ReportingBookFolderType 

        public sealed partial class ReportingBookFolderType : ObjectDescriptor
        {
            /// <summary>
            /// No RegisterParentProperty call is made, so this descriptor has no parent, unlike
            /// every other descriptor constructed in this document.
            /// </summary>
            internal ReportingBookFolderType() : base("9b47d4e3-ccf2-4808-abcf-ac92f92ea781", "9b47d4e3-ccf2-4808-abcf-ac92f92ea781", "ReportingBookFolderType", "ReportingBookFolderType")
            {
                Properties = new ObjectDescriptorClasses.ReportingBookFolderType.ReportingBookFolderTypeProperties(PropertiesOwner);
            }

            public new ReportingBookFolderTypeProperties Properties { get; private set; }

            public ReportingBookFolderTypeDependencies Dependencies { get; private set; }

            public new ObjectDescriptorClasses.ReportingBookFolderType BaseDescriptor
            {
                get
                {
                    return ObjectDescriptors.ReportingBookFolderType;
                }
            }

            internal override void InitializeDependencies()
            {
                Dependencies = new ObjectDescriptorClasses.ReportingBookFolderType.ReportingBookFolderTypeDependencies();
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

            public sealed partial class ReportingBookFolderTypeProperties : ObjectProperties
            {
                internal ReportingBookFolderTypeProperties(PropertyOwnerDescriptor owner) : base(owner)
                {
                    // Name and Enum pass false for the fourth argument and Description passes
                    // true, the same combination ReportingBook uses for its Name and Description.
                    Name = RegisterProperty(new PropertyDescriptor("Name", 1, 1, false, 50 ,true, owner));  
					Description = RegisterProperty(new PropertyDescriptor("Description", 2, 2, true, 200 ,true, owner));  
					Enum = RegisterProperty(new PropertyDescriptor("Enum", 3, 3, false, 0 ,true, owner));                    
                }
                        
                public readonly PropertyDescriptor Name;
                public readonly PropertyDescriptor Description;
                public readonly PropertyDescriptor Enum;
            }

            public sealed partial class ReportingBookFolderTypeDependencies : ObjectDependencies
            {
                /// <summary>
                /// No dependencies are registered, so in this metadata ReportingBookFolderType has
                /// no children, even though ReportingBookFolder carries an
                /// IDReportingBookFolderType property.
                /// </summary>
                internal ReportingBookFolderTypeDependencies()
                {
                }
            }
        }
        #endregion

        #region ReportingBookFolderUserPermission 

        public sealed partial class ReportingBookFolderUserPermission : ObjectDescriptor
        {
            /// <summary>
            /// Same pattern as the other permission descriptors: a specific third name and a shared
            /// fourth name, ReportingObjectUserPermission, which BaseDescriptor returns.
            /// </summary>
            internal ReportingBookFolderUserPermission() : base("ce139acb-de12-5f56-ae50-610b7eea93e2", "4805696f-426d-47c3-b516-c010132c0e7e", "ReportingBookFolderUserPermission", "ReportingObjectUserPermission")
            {
                Properties = new ObjectDescriptorClasses.ReportingBookFolderUserPermission.ReportingBookFolderUserPermissionProperties(PropertiesOwner);
                RegisterParentProperty(Properties.IDFolderReport);
            }

            public new ReportingBookFolderUserPermissionProperties Properties { get; private set; }

            public ReportingBookFolderUserPermissionDependencies Dependencies { get; private set; }

            /// <summary>
            /// Returns the shared ReportingObjectUserPermission descriptor, which the Equals
            /// override below compares against.
            /// </summary>
            public new ObjectDescriptorClasses.ReportingObjectUserPermission BaseDescriptor
            {
                get
                {
                    return ObjectDescriptors.ReportingObjectUserPermission;
                }
            }

            /// <summary>
            /// Any descriptor whose Id matches ReportingObjectUserPermission's Id compares equal. A
            /// null argument or a different Id falls through to base.Equals.
            /// </summary>
            protected override bool Equals(ObjectDescriptor other)
            {
                if (!ReferenceEquals(other, null) && BaseDescriptor.Id.Equals(other.Id)) 
                    return true;
                return base.Equals(other);
            }

            internal override void InitializeDependencies()
            {
                Dependencies = new ObjectDescriptorClasses.ReportingBookFolderUserPermission.ReportingBookFolderUserPermissionDependencies();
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

            public sealed partial class ReportingBookFolderUserPermissionProperties : ObjectProperties
            {
                /// <summary>
                /// IDFolderReport is the property the constructor registers as the parent and the
                /// one ReportingBookFolderDependencies names for this child. IDAuthorizationObject
                /// stands where the role descriptors have a role property.
                /// </summary>
                public readonly PropertyDescriptor IDFolderReport;
                public readonly PropertyDescriptor IDAuthorizationObject;
                public readonly PropertyDescriptor IDPermission;
            }
        }
        #endregion
    }
}
