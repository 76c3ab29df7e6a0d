/*
 * Describes the VisualFramework object type and, through its dependency set, the links from it to
 * eight other descriptors. Its properties are IDProject, which is registered as the parent
 * property, plus Name, Description and IDProjectSharedString. Every link in the set starts from
 * VisualFramework's Id. Those registrations read other entries of ObjectDescriptors and run only
 * when InitializeDependencies is called, so Dependencies stays null until then.
 */
namespace ZalneZa.Repository.Common.Metadata.Generated
{
    public static partial class ObjectDescriptorClasses
    {
        #region VisualFramework

        public sealed class VisualFramework : ObjectDescriptor
        {
            #region Public

            public ObjectDescriptorClasses.VisualFramework.VisualFrameworkProperties Properties { get; private set; }
            public ObjectDescriptorClasses.VisualFramework.VisualFrameworkDependencies Dependencies { get; private set; }

            #endregion

            #region ObjectDescriptor

            /// <summary>
            /// Reads ObjectDescriptors.VisualFramework on each access; the dependency constructor
            /// below uses that same static member as the source of every link.
            /// </summary>
            public ObjectDescriptorClasses.VisualFramework BaseDescriptor { get { return ObjectDescriptors.VisualFramework; } }

            #endregion

            #region Constructor

            /// <summary>
            /// The same identifier string twice and the same name twice.
            /// </summary>
            internal VisualFramework()
                : base("e28c9257-6eb1-44cb-81b9-917c34d42395", "e28c9257-6eb1-44cb-81b9-917c34d42395", "VisualFramework", "VisualFramework")
            {
                this.Properties = new ObjectDescriptorClasses.VisualFramework.VisualFrameworkProperties(this.PropertiesOwner);
                // IDProject is read from Properties, so this call must follow the line above;
                // Name, Description and IDProjectSharedString are not registered as parents.
                this.RegisterParentProperty(this.Properties.IDProject);
            }

            #endregion

            #region ObjectDescriptor

            internal override void InitializeDependencies()
            {
                Dependencies = new ObjectDescriptorClasses.VisualFramework.VisualFrameworkDependencies();
            }

            #endregion

            #region ObjectDescriptor

            protected override ObjectDescriptor GetBaseDescriptor()
            {
                return this.BaseDescriptor;
            }

            protected override ZalneZa.Repository.Common.Metadata.ObjectProperties GetProperties()
            {
                return this.Properties;
            }

            protected override ZalneZa.Repository.Common.Metadata.ObjectDependencies GetDependencies()
            {
                return this.Dependencies;
            }

            #endregion

            #region Inner classes

            public sealed class VisualFrameworkProperties : ZalneZa.Repository.Common.Metadata.ObjectProperties
            {
                #region Public

                public readonly PropertyDescriptor IDProject;
                public readonly PropertyDescriptor Name;
                public readonly PropertyDescriptor Description;
                public readonly PropertyDescriptor IDProjectSharedString;

                #endregion

                #region Constructor

                internal VisualFrameworkProperties(PropertyOwnerDescriptor owner)
                    : base(owner)
                {
                    // Only IDProject and Name pass false as the fourth argument; Description and
                    // IDProjectSharedString pass true.
                    this.IDProject = this.RegisterProperty(new PropertyDescriptor("IDProject", 1, 1, false, 0, true, owner));
                    this.Name = this.RegisterProperty(new PropertyDescriptor("Name", 2, 2, false, 50, true, owner));
                    // Description's limit of 200 matches the Description entries in the other
                    // descriptors here.
                    this.Description = this.RegisterProperty(new PropertyDescriptor("Description", 3, 3, true, 200, true, owner));
                    this.IDProjectSharedString = this.RegisterProperty(new PropertyDescriptor("IDProjectSharedString", 4, 4, true, 0, true, owner));
                }

                #endregion
            }

            public sealed class VisualFrameworkDependencies : ZalneZa.Repository.Common.Metadata.ObjectDependencies
            {
                #region Public

                public readonly ObjectDependencyDescriptor VisualFrameworkSubSystem;
                public readonly ObjectDependencyDescriptor VisualFrameworkMenu;
                public readonly ObjectDependencyDescriptor VisualFrameworkTreeNode;
                public readonly ObjectDependencyDescriptor VisualFrameworkMainMenu;
                public readonly ObjectDependencyDescriptor VisualFrameworkStatusBarItem;
                public readonly ObjectDependencyDescriptor VisualFrameworkToolBar;
                public readonly ObjectDependencyDescriptor VisualFrameworkRole;
                public readonly ObjectDependencyDescriptor VisualFrameworkUserSetting;
                public readonly ObjectDependencyDescriptor VisualFrameworkUserPermission;
                public readonly ObjectDependencyDescriptor VisualFrameworkPreferredRole;

                #endregion

                #region Constructor

                /// <summary>
                /// Runs on each InitializeDependencies call on VisualFramework and registers eight
                /// links in the order written.
                /// </summary>
                internal VisualFrameworkDependencies()
                {
                    // The first four links target a property named IDVisualFramework on Menu,
                    // MainMenu, StatusBarItem and ToolBar.
                    this.VisualFrameworkMenu = this.RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.VisualFramework, ObjectDescriptors.VisualFramework.Properties.Id, ObjectDescriptors.VisualFrameworkMenu, ObjectDescriptors.VisualFrameworkMenu.Properties.IDVisualFramework));
                    // For example, this pairs VisualFramework's Id with VisualFrameworkMainMenu's
                    // IDVisualFramework, the key that descriptor also registers as its parent
                    // property.
                    this.VisualFrameworkMainMenu = this.RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.VisualFramework, ObjectDescriptors.VisualFramework.Properties.Id, ObjectDescriptors.VisualFrameworkMainMenu, ObjectDescriptors.VisualFrameworkMainMenu.Properties.IDVisualFramework));
                    this.VisualFrameworkStatusBarItem = this.RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.VisualFramework, ObjectDescriptors.VisualFramework.Properties.Id, ObjectDescriptors.VisualFrameworkStatusBarItem, ObjectDescriptors.VisualFrameworkStatusBarItem.Properties.IDVisualFramework));
                    this.VisualFrameworkToolBar = this.RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.VisualFramework, ObjectDescriptors.VisualFramework.Properties.Id, ObjectDescriptors.VisualFrameworkToolBar, ObjectDescriptors.VisualFrameworkToolBar.Properties.IDVisualFramework));
                    // The remaining four, Role, UserSetting, UserPermission and PreferredRole,
                    // target a property named IDProjectOrModel instead of IDVisualFramework.
                    this.VisualFrameworkRole = this.RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.VisualFramework, ObjectDescriptors.VisualFramework.Properties.Id, ObjectDescriptors.VisualFrameworkRole, ObjectDescriptors.VisualFrameworkRole.Properties.IDProjectOrModel));
                    this.VisualFrameworkUserSetting = this.RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.VisualFramework, ObjectDescriptors.VisualFramework.Properties.Id, ObjectDescriptors.VisualFrameworkUserSetting, ObjectDescriptors.VisualFrameworkUserSetting.Properties.IDProjectOrModel));
                    this.VisualFrameworkUserPermission = this.RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.VisualFramework, ObjectDescriptors.VisualFramework.Properties.Id, ObjectDescriptors.VisualFrameworkUserPermission, ObjectDescriptors.VisualFrameworkUserPermission.Properties.IDProjectOrModel));
                    // Every target descriptor and its Properties must already exist in
                    // ObjectDescriptors, or the member access on these lines throws
                    // NullReferenceException.
                    this.VisualFrameworkPreferredRole = this.RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.VisualFramework, ObjectDescriptors.VisualFramework.Properties.Id, ObjectDescriptors.VisualFrameworkPreferredRole, ObjectDescriptors.VisualFrameworkPreferredRole.Properties.IDProjectOrModel));
                }

                #endregion
            }

            #endregion
        }

        #endregion
    }
}
