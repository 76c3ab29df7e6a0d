/*
 * Declares metadata for a group of reporting entities, one nested ObjectDescriptor subclass per
 * entity. Each constructor passes two identifier strings and two names to the base class, builds a
 * typed property table, and hands selected ID properties to RegisterParentProperty. Dependency
 * tables are built separately, in InitializeDependencies, and they read other descriptors through
 * the shared ObjectDescriptors instances. Typed Properties, Dependencies and BaseDescriptor
 * members hide the base ones, and the protected Get overrides return those same objects to
 * ObjectDescriptor. Descriptors whose two names differ point BaseDescriptor at a shared descriptor
 * and also compare equal to anything carrying that descriptor's Id.
 */
namespace ZalneZa.Repository.Common.Metadata.Generated
{
    public static partial class ObjectDescriptorClasses
    {
        /// <summary>
        /// Descriptor of the entity ReportingReport
        /// </summary>
        public sealed partial class ReportingReport : ObjectDescriptor
        {
            public sealed partial class ReportingReportDependencies : ObjectDependencies
            {
    
                /// <summary>
                /// Registers ten dependencies, each pairing ReportingReport's Id property with a
                /// column on another descriptor. Every argument is read from the shared
                /// ObjectDescriptors instances, so ReportingReport and all ten other descriptors
                /// must already exist, with Properties assigned, before this constructor runs.
                /// Otherwise reading a null Properties would throw.
                /// </summary>
                internal ReportingReportDependencies()
                {
                    // Arguments run in this order: this descriptor, its Id property, the other
                    // descriptor, and the column on that descriptor that is paired with the Id.
                    // ReportingSlice is paired through its IDReportingReport column.
                    this.ReportingSlice = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.ReportingReport, ObjectDescriptors.ReportingReport.Properties.Id, ObjectDescriptors.ReportingSlice, ObjectDescriptors.ReportingSlice.Properties.IDReportingReport));
                    // ReportingReportVariable pairs with the Id through IDReportingReport. That
                    // descriptor carries its own dependency on ReportingReportVariableVar, which
                    // forms a three-level chain.
                    this.ReportingReportVariable = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.ReportingReport, ObjectDescriptors.ReportingReport.Properties.Id, ObjectDescriptors.ReportingReportVariable, ObjectDescriptors.ReportingReportVariable.Properties.IDReportingReport));
                    // The column used here, IDReportingReport, is one of the two properties that
                    // ReportingReportPrint passes to RegisterParentProperty.
                    this.ReportingReportPrint = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.ReportingReport, ObjectDescriptors.ReportingReport.Properties.Id, ObjectDescriptors.ReportingReportPrint, ObjectDescriptors.ReportingReportPrint.Properties.IDReportingReport));
                    this.ReportingReportScript = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.ReportingReport, ObjectDescriptors.ReportingReport.Properties.Id, ObjectDescriptors.ReportingReportScript, ObjectDescriptors.ReportingReportScript.Properties.IDReportingReport));
                    // The four permission and setting descriptors, starting here, pair on
                    // IDFolderReport instead of IDReportingReport. IDFolderReport is also the
                    // property each of those four passes to RegisterParentProperty, so renaming it
                    // means changing both places.
                    this.ReportingReportRolePermission = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.ReportingReport, ObjectDescriptors.ReportingReport.Properties.Id, ObjectDescriptors.ReportingReportRolePermission, ObjectDescriptors.ReportingReportRolePermission.Properties.IDFolderReport));
                    this.ReportingReportUserPermission = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.ReportingReport, ObjectDescriptors.ReportingReport.Properties.Id, ObjectDescriptors.ReportingReportUserPermission, ObjectDescriptors.ReportingReportUserPermission.Properties.IDFolderReport));
                    this.ReportingReportRoleSetting = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.ReportingReport, ObjectDescriptors.ReportingReport.Properties.Id, ObjectDescriptors.ReportingReportRoleSetting, ObjectDescriptors.ReportingReportRoleSetting.Properties.IDFolderReport));
                    this.ReportingReportUserSetting = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.ReportingReport, ObjectDescriptors.ReportingReport.Properties.Id, ObjectDescriptors.ReportingReportUserSetting, ObjectDescriptors.ReportingReportUserSetting.Properties.IDFolderReport));
                    // Both the ReportingBookReportAction and ReportingBookReport dependencies pair
                    // through a column named IDReportingReport, as the slice, variable, print and
                    // script ones do.
                    this.ReportingBookReportAction = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.ReportingReport, ObjectDescriptors.ReportingReport.Properties.Id, ObjectDescriptors.ReportingBookReportAction, ObjectDescriptors.ReportingBookReportAction.Properties.IDReportingReport));
                    this.ReportingBookReport = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.ReportingReport, ObjectDescriptors.ReportingReport.Properties.Id, ObjectDescriptors.ReportingBookReport, ObjectDescriptors.ReportingBookReport.Properties.IDReportingReport));
                }
            }
        }

        /// <summary>
        /// Descriptor of the entity ReportingReportPrint
        /// </summary>
        public sealed partial class ReportingReportPrint : ObjectDescriptor
        {
            /// <summary>
            /// Both identifier strings are equal, and so are both names. That is the pattern for
            /// descriptors that act as their own base: BaseDescriptor returns
            /// ObjectDescriptors.ReportingReportPrint, and there is no Equals override.
            /// </summary>
            internal ReportingReportPrint() : base(@"0e1f6629-e5c3-4810-b59a-259f6eac2c9a", @"0e1f6629-e5c3-4810-b59a-259f6eac2c9a", "ReportingReportPrint", "ReportingReportPrint")
            {
                // Properties must be assigned before the RegisterParentProperty calls below,
                // because those calls read fields from it. Swapping the order would dereference a
                // null Properties and throw a NullReferenceException during construction.
                Properties = new ObjectDescriptorClasses.ReportingReportPrint.ReportingReportPrintProperties(PropertiesOwner);
                // Two parent properties are registered here, IDReportingFolderPrint and then
                // IDReportingReport. The folder one is registered with true as its boolean fourth
                // argument, and the report one with false.
                RegisterParentProperty(Properties.IDReportingFolderPrint);
                RegisterParentProperty(Properties.IDReportingReport);
            }

            /// <summary>
            /// Hides the base Properties with the concrete type, so callers can reach fields such
            /// as XMLContent without a cast. The private setter leaves the constructor as the only
            /// place that assigns it. GetProperties returns this same object to base-class code.
            /// </summary>
            public new ObjectDescriptorClasses.ReportingReportPrint.ReportingReportPrintProperties Properties { get; private set; }
            /// <summary>
            /// Stays null until InitializeDependencies runs. Any read before then, typed here or
            /// through GetDependencies, gets null.
            /// </summary>
            public new ObjectDescriptorClasses.ReportingReportPrint.ReportingReportPrintDependencies Dependencies { get; private set; }

            /// <summary>
            /// Returns the instance held in ObjectDescriptors rather than this. For a descriptor
            /// that is its own base, that is an object of this same class.
            /// </summary>
            public new ObjectDescriptorClasses.ReportingReportPrint BaseDescriptor
            {
                get { return ObjectDescriptors.ReportingReportPrint; }
            }

            /// <summary>
            /// Returns true here. ReportingReportVariableVar is the only other descriptor in this
            /// group that overrides it. Both of them register one property whose first number
            /// differs from its position and whose fifth argument is 1073741823.
            /// </summary>
            public override bool HasLazyLoadingProperties { get { return true; } }


            public sealed partial class ReportingReportPrintProperties : ObjectProperties
            {
                /// <summary>
                /// Each of these readonly fields is assigned once, by the RegisterProperty call in
                /// the constructor below, and is not reassigned afterwards.
                /// </summary>
                public readonly PropertyDescriptor IDReportingFolderPrint;
                public readonly PropertyDescriptor IDReportingReport;
                public readonly PropertyDescriptor IDXMLContentDefinition;
                public readonly PropertyDescriptor XMLContent;
    
                /// <summary>
                /// The second number counts up from 1 in registration order (1 to 4 here). The
                /// first number matches it for every property except XMLContent. The sixth argument
                /// is true in every registration shown in this group.
                /// </summary>
                internal ReportingReportPrintProperties(PropertyOwnerDescriptor owner) : base(owner)
                {
                    // ID properties such as this one pass 0 as the fifth argument. Only name,
                    // description, value and content properties pass a positive number there.
                    IDReportingFolderPrint = RegisterProperty(new PropertyDescriptor("IDReportingFolderPrint", 1, 1, true, 0, true, owner));
                    IDReportingReport = RegisterProperty(new PropertyDescriptor("IDReportingReport", 2, 2, false, 0, true, owner));
                    IDXMLContentDefinition = RegisterProperty(new PropertyDescriptor("IDXMLContentDefinition", 3, 3, true, 0, true, owner));
                    // XMLContent passes 12 as its first number while sitting at position 4, and
                    // passes 1073741823 as its fifth argument. Content in
                    // ReportingReportVariableVar shows the same pair of traits.
                    XMLContent = RegisterProperty(new PropertyDescriptor("XMLContent", 12, 4, true, 1073741823, true, owner));
                }
            }

            public sealed partial class ReportingReportPrintDependencies : ObjectDependencies
            {
    
                /// <summary>
                /// Registers nothing, so no dependency entries are listed for ReportingReportPrint.
                /// </summary>
                internal ReportingReportPrintDependencies()
                {
                }
            }

            /// <summary>
            /// Builds the dependency table outside the constructor. Dependency constructors, such
            /// as ReportingReportVariable's, read other descriptors from ObjectDescriptors, and
            /// those other descriptors must already be constructed.
            /// </summary>
            internal override void InitializeDependencies()
            {
                Dependencies = new ObjectDescriptorClasses.ReportingReportPrint.ReportingReportPrintDependencies();
            }

            /// <summary>
            /// Lets ObjectDescriptor code obtain the typed BaseDescriptor through the untyped base
            /// signature.
            /// </summary>
            protected override ObjectDescriptor GetBaseDescriptor()
            {
                return BaseDescriptor;
            }

            /// <summary>
            /// Returns the object assigned in the constructor, so base-class lookups and typed
            /// field access share one property table.
            /// </summary>
            protected override ObjectProperties GetProperties()
            {
                return Properties;
            }

            /// <summary>
            /// Returns null if called before InitializeDependencies has assigned Dependencies.
            /// </summary>
            protected override ObjectDependencies GetDependencies()
            {
                return Dependencies;
            }
        }


        /// <summary>
        /// Descriptor of the entity ReportingReportRolePermission
        /// </summary>
        public sealed partial class ReportingReportRolePermission : ObjectDescriptor
        {
            /// <summary>
            /// The identifier strings differ, and the second name, ReportingObjectRolePermission,
            /// is the descriptor returned by BaseDescriptor. Each descriptor in this group whose
            /// two names differ also overrides Equals.
            /// </summary>
            internal ReportingReportRolePermission() : base(@"80f7f6f9-136e-572c-ba53-22be827c4688", @"38bf718f-d1cb-4e1a-a935-4b598d448e12", "ReportingReportRolePermission", "ReportingObjectRolePermission")
            {
                Properties = new ObjectDescriptorClasses.ReportingReportRolePermission.ReportingReportRolePermissionProperties(PropertiesOwner);
                // IDFolderReport is the column that ReportingReportDependencies pairs with
                // ReportingReport's Id for this descriptor.
                RegisterParentProperty(Properties.IDFolderReport);
            }

            public new ObjectDescriptorClasses.ReportingReportRolePermission.ReportingReportRolePermissionProperties Properties { get; private set; }
            public new ObjectDescriptorClasses.ReportingReportRolePermission.ReportingReportRolePermissionDependencies Dependencies { get; private set; }

            /// <summary>
            /// Returns a shared descriptor of a different class. The Equals override below compares
            /// against its Id.
            /// </summary>
            public new ObjectDescriptorClasses.ReportingObjectRolePermission BaseDescriptor
            {
                get { return ObjectDescriptors.ReportingObjectRolePermission; }
            }

            /// <summary>
            /// Answers true as soon as other is non-null and other.Id equals the shared base
            /// descriptor's Id. For example, passing
            /// ObjectDescriptors.ReportingObjectRolePermission returns true without consulting
            /// base.Equals. Every other case, null included, is left to base.Equals.
            /// </summary>
            protected override bool Equals(ObjectDescriptor other)
            {
                // ReferenceEquals checks for null without invoking any equality operator the type
                // may define, and it runs before other.Id is read, so a null argument never
                // reaches that dereference.
                if (!ReferenceEquals(other, null) && BaseDescriptor.Id.Equals(other.Id)) return true;
                // Reached when other is null or carries a different Id. The base comparison then
                // decides, presumably against this descriptor's own identity.
                return base.Equals(other);
            }

            public sealed partial class ReportingReportRolePermissionProperties : ObjectProperties
            {
                public readonly PropertyDescriptor IDFolderReport;
                public readonly PropertyDescriptor IDModelRole;
                public readonly PropertyDescriptor IDPermission;
                public readonly PropertyDescriptor IDProjectContent;
                public readonly PropertyDescriptor ProjectContentState;
                public readonly PropertyDescriptor IsProjectContentProtected;
    
                /// <summary>
                /// Registers six properties at positions 1 to 6, with first and second numbers
                /// equal throughout and 0 as every fifth argument.
                /// </summary>
                internal ReportingReportRolePermissionProperties(PropertyOwnerDescriptor owner) : base(owner)
                {
                    IDFolderReport = RegisterProperty(new PropertyDescriptor("IDFolderReport", 1, 1, false, 0, true, owner));
                    IDModelRole = RegisterProperty(new PropertyDescriptor("IDModelRole", 2, 2, false, 0, true, owner));
                    IDPermission = RegisterProperty(new PropertyDescriptor("IDPermission", 3, 3, false, 0, true, owner));
                    // IDProjectContent is the only property in this table registered with true as
                    // the boolean fourth argument. The same holds for the project-content trio in
                    // the other descriptors that have it.
                    IDProjectContent = RegisterProperty(new PropertyDescriptor("IDProjectContent", 4, 4, true, 0, true, owner));
                    ProjectContentState = RegisterProperty(new PropertyDescriptor("ProjectContentState", 5, 5, false, 0, true, owner));
                    IsProjectContentProtected = RegisterProperty(new PropertyDescriptor("IsProjectContentProtected", 6, 6, false, 0, true, owner));
                }
            }

            public sealed partial class ReportingReportRolePermissionDependencies : ObjectDependencies
            {
    
                /// <summary>
                /// Registers nothing, so ReportingReportRolePermission has no dependency entries.
                /// </summary>
                internal ReportingReportRolePermissionDependencies()
                {
                }
            }

            /// <summary>
            /// Assigns an empty dependency table. Base code that calls GetDependencies before this
            /// runs gets null.
            /// </summary>
            internal override void InitializeDependencies()
            {
                Dependencies = new ObjectDescriptorClasses.ReportingReportRolePermission.ReportingReportRolePermissionDependencies();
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
        }


        /// <summary>
        /// Descriptor of the entity ReportingReportRoleSetting
        /// </summary>
        public sealed partial class ReportingReportRoleSetting : ObjectDescriptor
        {
            /// <summary>
            /// The second name, ReportingObjectRoleSetting, matches the shared descriptor returned
            /// by BaseDescriptor, and the identifier strings differ, as with the other shared-base
            /// descriptors.
            /// </summary>
            internal ReportingReportRoleSetting() : base(@"034cad7f-0bfc-5962-99de-1a9a33c53fa2", @"65f305bf-deb3-45cd-98e6-aa2155195866", "ReportingReportRoleSetting", "ReportingObjectRoleSetting")
            {
                Properties = new ObjectDescriptorClasses.ReportingReportRoleSetting.ReportingReportRoleSettingProperties(PropertiesOwner);
                // Uses IDFolderReport as the parent property, the same column that
                // ReportingReportDependencies pairs with ReportingReport's Id for this descriptor.
                RegisterParentProperty(Properties.IDFolderReport);
            }

            public new ObjectDescriptorClasses.ReportingReportRoleSetting.ReportingReportRoleSettingProperties Properties { get; private set; }
            public new ObjectDescriptorClasses.ReportingReportRoleSetting.ReportingReportRoleSettingDependencies Dependencies { get; private set; }

            public new ObjectDescriptorClasses.ReportingObjectRoleSetting BaseDescriptor
            {
                get { return ObjectDescriptors.ReportingObjectRoleSetting; }
            }

            /// <summary>
            /// Uses the same rule as the other shared-base descriptors: a non-null argument whose
            /// Id equals ReportingObjectRoleSetting's Id compares equal, and anything else goes to
            /// base.Equals.
            /// </summary>
            protected override bool Equals(ObjectDescriptor other)
            {
                if (!ReferenceEquals(other, null) && BaseDescriptor.Id.Equals(other.Id)) return true;
                return base.Equals(other);
            }

            public sealed partial class ReportingReportRoleSettingProperties : ObjectProperties
            {
                public readonly PropertyDescriptor IDFolderReport;
                public readonly PropertyDescriptor IDReportingRole;
                public readonly PropertyDescriptor IDSetting;
                public readonly PropertyDescriptor Value;
                public readonly PropertyDescriptor IDProjectContent;
                public readonly PropertyDescriptor ProjectContentState;
                public readonly PropertyDescriptor IsProjectContentProtected;
    
                /// <summary>
                /// Seven properties, numbered 1 to 7 in order. Value sits between the key columns
                /// and the three project-content properties.
                /// </summary>
                internal ReportingReportRoleSettingProperties(PropertyOwnerDescriptor owner) : base(owner)
                {
                    IDFolderReport = RegisterProperty(new PropertyDescriptor("IDFolderReport", 1, 1, false, 0, true, owner));
                    IDReportingRole = RegisterProperty(new PropertyDescriptor("IDReportingRole", 2, 2, false, 0, true, owner));
                    IDSetting = RegisterProperty(new PropertyDescriptor("IDSetting", 3, 3, false, 0, true, owner));
                    // Value is the one property here with a positive fifth argument, 2000, and it
                    // is flagged true. ReportingReportUserSetting registers its Value with the
                    // same two arguments.
                    Value = RegisterProperty(new PropertyDescriptor("Value", 4, 4, true, 2000, true, owner));
                    IDProjectContent = RegisterProperty(new PropertyDescriptor("IDProjectContent", 5, 5, true, 0, true, owner));
                    ProjectContentState = RegisterProperty(new PropertyDescriptor("ProjectContentState", 6, 6, false, 0, true, owner));
                    IsProjectContentProtected = RegisterProperty(new PropertyDescriptor("IsProjectContentProtected", 7, 7, false, 0, true, owner));
                }
            }

            public sealed partial class ReportingReportRoleSettingDependencies : ObjectDependencies
            {
    
                internal ReportingReportRoleSettingDependencies()
                {
                }
            }

            /// <summary>
            /// Creates the empty dependency table. It is kept out of the constructor in the same
            /// way as for every other descriptor in this group.
            /// </summary>
            internal override void InitializeDependencies()
            {
                Dependencies = new ObjectDescriptorClasses.ReportingReportRoleSetting.ReportingReportRoleSettingDependencies();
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
        }


        /// <summary>
        /// Descriptor of the entity ReportingReportScript
        /// </summary>
        public sealed partial class ReportingReportScript : ObjectDescriptor
        {
            /// <summary>
            /// Identifier strings and names are equal, so this descriptor is its own base and has
            /// no Equals override. No HasLazyLoadingProperties override appears here either.
            /// </summary>
            internal ReportingReportScript() : base(@"cfb02533-861b-4872-baec-e965191179fc", @"cfb02533-861b-4872-baec-e965191179fc", "ReportingReportScript", "ReportingReportScript")
            {
                Properties = new ObjectDescriptorClasses.ReportingReportScript.ReportingReportScriptProperties(PropertiesOwner);
                // Only IDReportingReport is registered as a parent property. IDReportingScript is
                // registered as an ordinary property and not passed to RegisterParentProperty.
                RegisterParentProperty(Properties.IDReportingReport);
            }

            public new ObjectDescriptorClasses.ReportingReportScript.ReportingReportScriptProperties Properties { get; private set; }
            public new ObjectDescriptorClasses.ReportingReportScript.ReportingReportScriptDependencies Dependencies { get; private set; }

            public new ObjectDescriptorClasses.ReportingReportScript BaseDescriptor
            {
                get { return ObjectDescriptors.ReportingReportScript; }
            }



            public sealed partial class ReportingReportScriptProperties : ObjectProperties
            {
                public readonly PropertyDescriptor IDReportingReport;
                public readonly PropertyDescriptor IDReportingScript;
                public readonly PropertyDescriptor IDProjectContent;
                public readonly PropertyDescriptor ProjectContentState;
                public readonly PropertyDescriptor IsProjectContentProtected;
    
                /// <summary>
                /// Five properties at positions 1 to 5. The three project-content properties follow
                /// the two ID columns, in the same relative order as in the other descriptors that
                /// carry them.
                /// </summary>
                internal ReportingReportScriptProperties(PropertyOwnerDescriptor owner) : base(owner)
                {
                    IDReportingReport = RegisterProperty(new PropertyDescriptor("IDReportingReport", 1, 1, false, 0, true, owner));
                    IDReportingScript = RegisterProperty(new PropertyDescriptor("IDReportingScript", 2, 2, false, 0, true, owner));
                    IDProjectContent = RegisterProperty(new PropertyDescriptor("IDProjectContent", 3, 3, true, 0, true, owner));
                    ProjectContentState = RegisterProperty(new PropertyDescriptor("ProjectContentState", 4, 4, false, 0, true, owner));
                    IsProjectContentProtected = RegisterProperty(new PropertyDescriptor("IsProjectContentProtected", 5, 5, false, 0, true, owner));
                }
            }

            public sealed partial class ReportingReportScriptDependencies : ObjectDependencies
            {
    
                internal ReportingReportScriptDependencies()
                {
                }
            }

            /// <summary>
            /// Assigns an empty dependency table. GetDependencies returns null until this call.
            /// </summary>
            internal override void InitializeDependencies()
            {
                Dependencies = new ObjectDescriptorClasses.ReportingReportScript.ReportingReportScriptDependencies();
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
        }


        /// <summary>
        /// Descriptor of the entity ReportingReportType
        /// </summary>
        public sealed partial class ReportingReportType : ObjectDescriptor
        {
            /// <summary>
            /// Makes no RegisterParentProperty call, so no property of this descriptor is
            /// registered as a parent. It is also its own base, with equal identifier strings and
            /// names.
            /// </summary>
            internal ReportingReportType() : base(@"cf42cc06-b743-41fe-87ef-796657378f98", @"cf42cc06-b743-41fe-87ef-796657378f98", "ReportingReportType", "ReportingReportType")
            {
                Properties = new ObjectDescriptorClasses.ReportingReportType.ReportingReportTypeProperties(PropertiesOwner);
            }

            public new ObjectDescriptorClasses.ReportingReportType.ReportingReportTypeProperties Properties { get; private set; }
            public new ObjectDescriptorClasses.ReportingReportType.ReportingReportTypeDependencies Dependencies { get; private set; }

            public new ObjectDescriptorClasses.ReportingReportType BaseDescriptor
            {
                get { return ObjectDescriptors.ReportingReportType; }
            }

            public sealed partial class ReportingReportTypeProperties : ObjectProperties
            {
                public readonly PropertyDescriptor Name;
                public readonly PropertyDescriptor Description;
                public readonly PropertyDescriptor Enum;
    
                /// <summary>
                /// Name passes 50 and Description passes 200 as the fifth argument. Description is
                /// flagged true and Name false, and the same 200/true pairing recurs for
                /// Description in ReportingReportVariable and ReportingRole.
                /// </summary>
                internal ReportingReportTypeProperties(PropertyOwnerDescriptor owner) : base(owner)
                {
                    Name = RegisterProperty(new PropertyDescriptor("Name", 1, 1, false, 50, true, owner));
                    Description = RegisterProperty(new PropertyDescriptor("Description", 2, 2, true, 200, true, owner));
                    Enum = RegisterProperty(new PropertyDescriptor("Enum", 3, 3, false, 0, true, owner));
                }
            }

            public sealed partial class ReportingReportTypeDependencies : ObjectDependencies
            {
    
                internal ReportingReportTypeDependencies()
                {
                }
            }

            /// <summary>
            /// Creates the empty dependency table for ReportingReportType after construction.
            /// </summary>
            internal override void InitializeDependencies()
            {
                Dependencies = new ObjectDescriptorClasses.ReportingReportType.ReportingReportTypeDependencies();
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
        }


        /// <summary>
        /// Descriptor of the entity ReportingReportUserPermission
        /// </summary>
        public sealed partial class ReportingReportUserPermission : ObjectDescriptor
        {
            /// <summary>
            /// Its second name, ReportingObjectUserPermission, is the shared descriptor that
            /// BaseDescriptor returns.
            /// </summary>
            internal ReportingReportUserPermission() : base(@"f5e11ffa-2bf0-5b66-b343-9e2656f4d264", @"4805696f-426d-47c3-b516-c010132c0e7e", "ReportingReportUserPermission", "ReportingObjectUserPermission")
            {
                Properties = new ObjectDescriptorClasses.ReportingReportUserPermission.ReportingReportUserPermissionProperties(PropertiesOwner);
                // IDFolderReport again serves as the parent property, matching the column named
                // for this descriptor in ReportingReportDependencies.
                RegisterParentProperty(Properties.IDFolderReport);
            }

            public new ObjectDescriptorClasses.ReportingReportUserPermission.ReportingReportUserPermissionProperties Properties { get; private set; }
            public new ObjectDescriptorClasses.ReportingReportUserPermission.ReportingReportUserPermissionDependencies Dependencies { get; private set; }

            public new ObjectDescriptorClasses.ReportingObjectUserPermission BaseDescriptor
            {
                get { return ObjectDescriptors.ReportingObjectUserPermission; }
            }

            /// <summary>
            /// Compares equal to any non-null descriptor whose Id is
            /// ReportingObjectUserPermission's Id. Otherwise the result comes from base.Equals.
            /// </summary>
            protected override bool Equals(ObjectDescriptor other)
            {
                if (!ReferenceEquals(other, null) && BaseDescriptor.Id.Equals(other.Id)) return true;
                return base.Equals(other);
            }

            public sealed partial class ReportingReportUserPermissionProperties : ObjectProperties
            {
                public readonly PropertyDescriptor IDFolderReport;
                public readonly PropertyDescriptor IDAuthorizationObject;
                public readonly PropertyDescriptor IDPermission;
    
                /// <summary>
                /// Registers only three properties, with no project-content properties, unlike
                /// ReportingReportRolePermission. IDAuthorizationObject sits where the role variant
                /// has IDModelRole.
                /// </summary>
                internal ReportingReportUserPermissionProperties(PropertyOwnerDescriptor owner) : base(owner)
                {
                    IDFolderReport = RegisterProperty(new PropertyDescriptor("IDFolderReport", 1, 1, false, 0, true, owner));
                    IDAuthorizationObject = RegisterProperty(new PropertyDescriptor("IDAuthorizationObject", 2, 2, false, 0, true, owner));
                    IDPermission = RegisterProperty(new PropertyDescriptor("IDPermission", 3, 3, false, 0, true, owner));
                }
            }

            public sealed partial class ReportingReportUserPermissionDependencies : ObjectDependencies
            {
    
                internal ReportingReportUserPermissionDependencies()
                {
                }
            }

            /// <summary>
            /// Assigns an empty dependency table. Because it is separate from the constructor,
            /// every descriptor can be built before any dependency reads another one.
            /// </summary>
            internal override void InitializeDependencies()
            {
                Dependencies = new ObjectDescriptorClasses.ReportingReportUserPermission.ReportingReportUserPermissionDependencies();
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
        }


        /// <summary>
        /// Descriptor of the entity ReportingReportUserSetting
        /// </summary>
        public sealed partial class ReportingReportUserSetting : ObjectDescriptor
        {
            /// <summary>
            /// Shares its base with ReportingObjectUserSetting, named as the second name and
            /// returned by BaseDescriptor.
            /// </summary>
            internal ReportingReportUserSetting() : base(@"3c1142eb-6e29-58a2-8322-8d6d75600664", @"2eeeaf27-b3fd-48b5-aedb-6341a3da2701", "ReportingReportUserSetting", "ReportingObjectUserSetting")
            {
                Properties = new ObjectDescriptorClasses.ReportingReportUserSetting.ReportingReportUserSettingProperties(PropertiesOwner);
                RegisterParentProperty(Properties.IDFolderReport);
            }

            public new ObjectDescriptorClasses.ReportingReportUserSetting.ReportingReportUserSettingProperties Properties { get; private set; }
            public new ObjectDescriptorClasses.ReportingReportUserSetting.ReportingReportUserSettingDependencies Dependencies { get; private set; }

            public new ObjectDescriptorClasses.ReportingObjectUserSetting BaseDescriptor
            {
                get { return ObjectDescriptors.ReportingObjectUserSetting; }
            }

            /// <summary>
            /// Non-null descriptors carrying ReportingObjectUserSetting's Id compare equal here.
            /// All others fall back to base.Equals.
            /// </summary>
            protected override bool Equals(ObjectDescriptor other)
            {
                if (!ReferenceEquals(other, null) && BaseDescriptor.Id.Equals(other.Id)) return true;
                return base.Equals(other);
            }

            public sealed partial class ReportingReportUserSettingProperties : ObjectProperties
            {
                public readonly PropertyDescriptor IDFolderReport;
                public readonly PropertyDescriptor IDAuthorizationUser;
                public readonly PropertyDescriptor IDSetting;
                public readonly PropertyDescriptor Value;
    
                /// <summary>
                /// Four properties. IDAuthorizationUser is flagged true here, whereas the matching
                /// second column in ReportingReportRoleSetting, IDReportingRole, is flagged false.
                /// </summary>
                internal ReportingReportUserSettingProperties(PropertyOwnerDescriptor owner) : base(owner)
                {
                    IDFolderReport = RegisterProperty(new PropertyDescriptor("IDFolderReport", 1, 1, false, 0, true, owner));
                    IDAuthorizationUser = RegisterProperty(new PropertyDescriptor("IDAuthorizationUser", 2, 2, true, 0, true, owner));
                    IDSetting = RegisterProperty(new PropertyDescriptor("IDSetting", 3, 3, false, 0, true, owner));
                    Value = RegisterProperty(new PropertyDescriptor("Value", 4, 4, true, 2000, true, owner));
                }
            }

            public sealed partial class ReportingReportUserSettingDependencies : ObjectDependencies
            {
    
                internal ReportingReportUserSettingDependencies()
                {
                }
            }

            /// <summary>
            /// Assigns an empty dependency table for ReportingReportUserSetting.
            /// </summary>
            internal override void InitializeDependencies()
            {
                Dependencies = new ObjectDescriptorClasses.ReportingReportUserSetting.ReportingReportUserSettingDependencies();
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
        }


        /// <summary>
        /// Descriptor of the entity ReportingReportVariable
        /// </summary>
        public sealed partial class ReportingReportVariable : ObjectDescriptor
        {
            /// <summary>
            /// Identifier strings and names are equal, so ReportingReportVariable is its own base.
            /// Unlike the other own-base descriptors shown, it registers a dependency of its own.
            /// </summary>
            internal ReportingReportVariable() : base(@"8b3be7cf-d724-45e9-88b0-a995a0cce879", @"8b3be7cf-d724-45e9-88b0-a995a0cce879", "ReportingReportVariable", "ReportingReportVariable")
            {
                Properties = new ObjectDescriptorClasses.ReportingReportVariable.ReportingReportVariableProperties(PropertiesOwner);
                RegisterParentProperty(Properties.IDReportingReport);
            }

            public new ObjectDescriptorClasses.ReportingReportVariable.ReportingReportVariableProperties Properties { get; private set; }
            public new ObjectDescriptorClasses.ReportingReportVariable.ReportingReportVariableDependencies Dependencies { get; private set; }

            public new ObjectDescriptorClasses.ReportingReportVariable BaseDescriptor
            {
                get { return ObjectDescriptors.ReportingReportVariable; }
            }



            public sealed partial class ReportingReportVariableProperties : ObjectProperties
            {
                public readonly PropertyDescriptor IDReportingReport;
                public readonly PropertyDescriptor Name;
                public readonly PropertyDescriptor Description;
                public readonly PropertyDescriptor Persistency;
                public readonly PropertyDescriptor IDProjectContent;
                public readonly PropertyDescriptor ProjectContentState;
                public readonly PropertyDescriptor IsProjectContentProtected;
    
                /// <summary>
                /// Seven properties. Name passes 100 and Description 200 as the fifth argument, and
                /// the project-content trio occupies positions 5 to 7.
                /// </summary>
                internal ReportingReportVariableProperties(PropertyOwnerDescriptor owner) : base(owner)
                {
                    IDReportingReport = RegisterProperty(new PropertyDescriptor("IDReportingReport", 1, 1, false, 0, true, owner));
                    Name = RegisterProperty(new PropertyDescriptor("Name", 2, 2, false, 100, true, owner));
                    Description = RegisterProperty(new PropertyDescriptor("Description", 3, 3, true, 200, true, owner));
                    Persistency = RegisterProperty(new PropertyDescriptor("Persistency", 4, 4, false, 0, true, owner));
                    IDProjectContent = RegisterProperty(new PropertyDescriptor("IDProjectContent", 5, 5, true, 0, true, owner));
                    ProjectContentState = RegisterProperty(new PropertyDescriptor("ProjectContentState", 6, 6, false, 0, true, owner));
                    IsProjectContentProtected = RegisterProperty(new PropertyDescriptor("IsProjectContentProtected", 7, 7, false, 0, true, owner));
                }
            }

            public sealed partial class ReportingReportVariableDependencies : ObjectDependencies
            {
    
                /// <summary>
                /// Assigned once, in the constructor below, when InitializeDependencies creates
                /// this table.
                /// </summary>
                public readonly ObjectDependencyDescriptor ReportingReportVariableVar;
    
                internal ReportingReportVariableDependencies()
                {
                    // Pairs this descriptor's Id with ReportingReportVariableVar's
                    // IDReportingReportVariable, the same property that ReportingReportVariableVar
                    // passes to RegisterParentProperty. This forms the last link of the
                    // ReportingReport, ReportingReportVariable, ReportingReportVariableVar chain.
                    this.ReportingReportVariableVar = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.ReportingReportVariable, ObjectDescriptors.ReportingReportVariable.Properties.Id, ObjectDescriptors.ReportingReportVariableVar, ObjectDescriptors.ReportingReportVariableVar.Properties.IDReportingReportVariable));
                }
            }

            /// <summary>
            /// Must run only after ObjectDescriptors.ReportingReportVariableVar exists with its
            /// Properties set, because the dependency constructor reads that instance.
            /// </summary>
            internal override void InitializeDependencies()
            {
                Dependencies = new ObjectDescriptorClasses.ReportingReportVariable.ReportingReportVariableDependencies();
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
        }


        /// <summary>
        /// Descriptor of the entity ReportingReportVariableVar
        /// </summary>
        public sealed partial class ReportingReportVariableVar : ObjectDescriptor
        {
            /// <summary>
            /// Identifier strings and names are equal, so this descriptor is its own base. It is
            /// the only one in this group whose parent property is IDReportingReportVariable.
            /// </summary>
            internal ReportingReportVariableVar() : base(@"f97cc7ac-849b-4dc6-9a07-144358ddaf97", @"f97cc7ac-849b-4dc6-9a07-144358ddaf97", "ReportingReportVariableVar", "ReportingReportVariableVar")
            {
                Properties = new ObjectDescriptorClasses.ReportingReportVariableVar.ReportingReportVariableVarProperties(PropertiesOwner);
                RegisterParentProperty(Properties.IDReportingReportVariable);
            }

            public new ObjectDescriptorClasses.ReportingReportVariableVar.ReportingReportVariableVarProperties Properties { get; private set; }
            public new ObjectDescriptorClasses.ReportingReportVariableVar.ReportingReportVariableVarDependencies Dependencies { get; private set; }

            public new ObjectDescriptorClasses.ReportingReportVariableVar BaseDescriptor
            {
                get { return ObjectDescriptors.ReportingReportVariableVar; }
            }

            /// <summary>
            /// Returns true. Content, registered below, has the same pair of traits (first number
            /// differing from its position, fifth argument 1073741823) as XMLContent in
            /// ReportingReportPrint, the other descriptor here that returns true.
            /// </summary>
            public override bool HasLazyLoadingProperties { get { return true; } }


            public sealed partial class ReportingReportVariableVarProperties : ObjectProperties
            {
                public readonly PropertyDescriptor IDReportingReportVariable;
                public readonly PropertyDescriptor IDRoleOrAuthorization;
                public readonly PropertyDescriptor IDProjectContent;
                public readonly PropertyDescriptor ProjectContentState;
                public readonly PropertyDescriptor IsProjectContentProtected;
                public readonly PropertyDescriptor Content;
    
                internal ReportingReportVariableVarProperties(PropertyOwnerDescriptor owner) : base(owner)
                {
                    IDReportingReportVariable = RegisterProperty(new PropertyDescriptor("IDReportingReportVariable", 1, 1, false, 0, true, owner));
                    // IDRoleOrAuthorization is flagged true, unlike the other non-project ID
                    // columns in this table.
                    IDRoleOrAuthorization = RegisterProperty(new PropertyDescriptor("IDRoleOrAuthorization", 2, 2, true, 0, true, owner));
                    IDProjectContent = RegisterProperty(new PropertyDescriptor("IDProjectContent", 3, 3, true, 0, true, owner));
                    ProjectContentState = RegisterProperty(new PropertyDescriptor("ProjectContentState", 4, 4, false, 0, true, owner));
                    IsProjectContentProtected = RegisterProperty(new PropertyDescriptor("IsProjectContentProtected", 5, 5, false, 0, true, owner));
                    // Content passes 14 as its first number while sitting at position 6, and
                    // 1073741823 as its fifth argument. It is the last property registered here.
                    Content = RegisterProperty(new PropertyDescriptor("Content", 14, 6, true, 1073741823, true, owner));
                }
            }

            public sealed partial class ReportingReportVariableVarDependencies : ObjectDependencies
            {
    
                internal ReportingReportVariableVarDependencies()
                {
                }
            }

            /// <summary>
            /// Assigns an empty dependency table, so ReportingReportVariableVar ends the dependency
            /// chain started by ReportingReport.
            /// </summary>
            internal override void InitializeDependencies()
            {
                Dependencies = new ObjectDescriptorClasses.ReportingReportVariableVar.ReportingReportVariableVarDependencies();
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
        }


        /// <summary>
        /// Descriptor of the entity ReportingRole
        /// </summary>
        public sealed partial class ReportingRole : ObjectDescriptor
        {
            /// <summary>
            /// The second name is ProjectOrModelRole, the shared descriptor returned by
            /// BaseDescriptor, so ReportingRole compares equal to anything carrying that
            /// descriptor's Id.
            /// </summary>
            internal ReportingRole() : base(@"e1a3d2c6-3921-5bd8-8c63-d4b8702ab3f9", @"cd60bf7e-4109-4131-a525-60a31e32f6e8", "ReportingRole", "ProjectOrModelRole")
            {
                Properties = new ObjectDescriptorClasses.ReportingRole.ReportingRoleProperties(PropertiesOwner);
                // Registers IDProjectOrModel as the parent property. Properties must already be
                // assigned for this read to succeed.
                RegisterParentProperty(Properties.IDProjectOrModel);
            }

            public new ObjectDescriptorClasses.ReportingRole.ReportingRoleProperties Properties { get; private set; }
            public new ObjectDescriptorClasses.ReportingRole.ReportingRoleDependencies Dependencies { get; private set; }

            public new ObjectDescriptorClasses.ProjectOrModelRole BaseDescriptor
            {
                get { return ObjectDescriptors.ProjectOrModelRole; }
            }

            /// <summary>
            /// A non-null argument whose Id matches ProjectOrModelRole's Id returns true.
            /// Everything else is decided by base.Equals.
            /// </summary>
            protected override bool Equals(ObjectDescriptor other)
            {
                if (!ReferenceEquals(other, null) && BaseDescriptor.Id.Equals(other.Id)) return true;
                return base.Equals(other);
            }

            public sealed partial class ReportingRoleProperties : ObjectProperties
            {
                public readonly PropertyDescriptor IDProjectOrModel;
                public readonly PropertyDescriptor Name;
                public readonly PropertyDescriptor Description;
                public readonly PropertyDescriptor ChildOrder;
                public readonly PropertyDescriptor IDProjectContent;
                public readonly PropertyDescriptor ProjectContentState;
                public readonly PropertyDescriptor IsProjectContentProtected;
    
                /// <summary>
                /// Seven properties numbered 1 to 7. ChildOrder and Description are flagged true,
                /// Name passes 50, and Description passes 200.
                /// </summary>
                internal ReportingRoleProperties(PropertyOwnerDescriptor owner) : base(owner)
                {
                    IDProjectOrModel = RegisterProperty(new PropertyDescriptor("IDProjectOrModel", 1, 1, false, 0, true, owner));
                    Name = RegisterProperty(new PropertyDescriptor("Name", 2, 2, false, 50, true, owner));
                    Description = RegisterProperty(new PropertyDescriptor("Description", 3, 3, true, 200, true, owner));
                    ChildOrder = RegisterProperty(new PropertyDescriptor("ChildOrder", 4, 4, true, 0, true, owner));
                    IDProjectContent = RegisterProperty(new PropertyDescriptor("IDProjectContent", 5, 5, true, 0, true, owner));
                    ProjectContentState = RegisterProperty(new PropertyDescriptor("ProjectContentState", 6, 6, false, 0, true, owner));
                    IsProjectContentProtected = RegisterProperty(new PropertyDescriptor("IsProjectContentProtected", 7, 7, false, 0, true, owner));
                }
            }

            public sealed partial class ReportingRoleDependencies : ObjectDependencies
            {
    
                public readonly ObjectDependencyDescriptor ReportingRoleAuthorizationObject;
                public readonly ObjectDependencyDescriptor ReportingRoleSetting;
                public readonly ObjectDependencyDescriptor ReportingRolePermission;
            }

            /// <summary>
            /// Creates ReportingRoleDependencies through its parameterless constructor. As with the
            /// other descriptors, this happens only when InitializeDependencies is called.
            /// </summary>
            internal override void InitializeDependencies()
            {
                Dependencies = new ObjectDescriptorClasses.ReportingRole.ReportingRoleDependencies();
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
            /// Returns whatever InitializeDependencies assigned, or null if that method has not run
            /// yet.
            /// </summary>
            protected override ObjectDependencies GetDependencies()
            {
                return Dependencies;
            }
        }
    }
}
