/*
 * Describes a group of reporting object types as static metadata. Each sealed ObjectDescriptor
 * subclass passes two identifiers and two names to the base constructor, builds a nested
 * ObjectProperties subclass that registers one PropertyDescriptor per field, and marks one of
 * those properties as its parent link. Dependencies are not built in the constructor. A separate
 * InitializeDependencies call creates the nested ObjectDependencies object, and some of those
 * reach through the shared ObjectDescriptors registry to tie a child type's parent property to
 * this type's Id property. The protected Get* overrides hand the typed members to the base class,
 * so GetDependencies returns null until InitializeDependencies has run.
 */
namespace ZalneZa.Repository.Common.Metadata.Generated
{
    public static partial class ObjectDescriptorClasses
    {
        /// <summary>
        ///  ReportingObjectUserSetting object descriptor.
        /// </summary>
        public sealed class ReportingObjectUserSetting : ObjectDescriptor
        {
            /// <summary>
            /// The constructor is internal, so instances can only be created inside this assembly.
            /// Both GUID arguments are the same value and both name arguments are the same name.
            /// The two role descriptors further down pass different values in those pairs.
            /// </summary>
            internal ReportingObjectUserSetting()
                : base("2eeeaf27-b3fd-48b5-aedb-6341a3da2701", "2eeeaf27-b3fd-48b5-aedb-6341a3da2701", "ReportingObjectUserSetting", "ReportingObjectUserSetting")
            {
                // Properties must be assigned before the next line, because RegisterParentProperty
                // receives a field read through Properties; with the two steps swapped that read
                // would throw a NullReferenceException. PropertiesOwner comes from the base class
                // and is handed on to every PropertyDescriptor the nested class creates.
                Properties = new ReportingObjectUserSettingProperties(PropertiesOwner);
                // IDFolderReport becomes the parent property of this type. Like every parent
                // property in this file, it is registered with false as the fourth
                // PropertyDescriptor argument.
                RegisterParentProperty(Properties.IDFolderReport);
            }

            /// <summary>
            ///  ReportingObjectUserSetting properties descriptors.
            /// </summary>
            public ReportingObjectUserSettingProperties Properties { get; private set; }

            /// <summary>
            ///  ReportingObjectUserSetting dependencies descriptors.
            /// </summary>
            public ReportingObjectUserSettingDependencies Dependencies { get; private set; }

            /// <inheritdoc/>
            public new ReportingObjectUserSetting BaseDescriptor => ObjectDescriptors.ReportingObjectUserSetting;

            /// <inheritdoc/>
            protected override bool Equals(ObjectDescriptor other) {
                // Matches when other is not null and other's BaseDescriptor carries this
                // descriptor's Id. This check reads other.BaseDescriptor, whereas the Equals
                // overrides of ReportingPreferredRole and ReportingRegisterredRolePermission read
                // other.Id, so the two kinds of override compare from opposite sides.
                if (!ReferenceEquals(other, null) && Id == other.BaseDescriptor.Id) {
                    return (true);
                }

                // Every other case, a null other included, falls through to the base class
                // comparison unchanged.
                return base.Equals(other);
            }

            /// <inheritdoc/>
            internal override void InitializeDependencies() {
                // Dependencies is assigned only here, so it stays null from construction until
                // this method is called. The empty ReportingObjectUserSettingDependencies still
                // gives GetDependencies a non-null object once it has run.
                Dependencies = new ReportingObjectUserSettingDependencies();
            }

            /// <inheritdoc/>
            protected override ObjectDescriptor GetBaseDescriptor() {
                // Returns the property that the new keyword hides from the base class. Code
                // holding only an ObjectDescriptor therefore gets
                // ObjectDescriptors.ReportingObjectUserSetting through this virtual call.
                return BaseDescriptor;
            }

            /// <inheritdoc/>
            protected override ObjectProperties GetProperties() {
                // Returns the typed set built in the constructor, so it is available as soon as
                // construction finishes.
                return Properties;
            }

            /// <inheritdoc/>
            protected override ObjectDependencies GetDependencies() {
                // Returns null if called before InitializeDependencies, because nothing else
                // assigns Dependencies.
                return Dependencies;
            }

            /// <summary>
            ///  ReportingObjectUserSetting properties descriptors.
            /// </summary>
            public sealed class ReportingObjectUserSettingProperties : ObjectProperties
            {
                /// <summary>
                /// These readonly fields can only be set in the constructor below. Each holds what
                /// RegisterProperty returned for the descriptor created in the same statement.
                /// </summary>
                public readonly PropertyDescriptor IDFolderReport;
                public readonly PropertyDescriptor IDAuthorizationUser;
                public readonly PropertyDescriptor IDSetting;
                public readonly PropertyDescriptor Value;

                /// <summary>
                /// Properties are registered in field order. The second and third numeric arguments
                /// run 1 to 4 in step, and the sixth is true throughout, as in every registration
                /// in this file.
                /// </summary>
                internal ReportingObjectUserSettingProperties(PropertyOwnerDescriptor owner)
                    : base(owner) {
                    IDFolderReport = RegisterProperty(new PropertyDescriptor("IDFolderReport", 1, 1, false, 0, true, owner));
                    IDAuthorizationUser = RegisterProperty(new PropertyDescriptor("IDAuthorizationUser", 2, 2, true, 0, true, owner));
                    IDSetting = RegisterProperty(new PropertyDescriptor("IDSetting", 3, 3, false, 0, true, owner));
                    // Value is the only property here with a nonzero fifth argument, 2000. The
                    // three ID properties all pass 0.
                    Value = RegisterProperty(new PropertyDescriptor("Value", 4, 4, true, 2000, true, owner));
                }
            }

            /// <summary>
            ///  ReportingObjectUserSetting dependencies descriptors.
            /// </summary>
            public sealed class ReportingObjectUserSettingDependencies : ObjectDependencies
            {
                /// <summary>
                /// This type declares no dependency descriptors. An instance is still created so
                /// that GetDependencies has an object to return after initialization.
                /// </summary>
                internal ReportingObjectUserSettingDependencies() {
                }
            }
        }

        /// <summary>
        ///  Placeholder for point of view settings. Used in report object settings.
        /// </summary>
        public sealed class ReportingPOV : ObjectDescriptor
        {
            /// <summary>
            /// Follows the same construction pattern as ReportingObjectUserSetting: identical GUID
            /// pair, identical name pair, then properties, then parent.
            /// </summary>
            internal ReportingPOV()
                : base("a8b5c96a-b57c-474d-8ae6-f488d7123934", "a8b5c96a-b57c-474d-8ae6-f488d7123934", "ReportingPOV", "ReportingPOV")
            {
                // Must run before RegisterParentProperty for the same reason as in the other
                // descriptors: the parent field is read through Properties.
                Properties = new ReportingPOVProperties(PropertiesOwner);
                // IDReportingFolder is the fourth property registered, not the first. Which
                // property becomes the parent does not depend on its registration position.
                RegisterParentProperty(Properties.IDReportingFolder);
            }

            /// <summary>
            ///  ReportingPOV properties descriptors.
            /// </summary>
            public ReportingPOVProperties Properties { get; private set; }

            /// <summary>
            ///  ReportingPOV dependencies descriptors.
            /// </summary>
            public ReportingPOVDependencies Dependencies { get; private set; }

            /// <inheritdoc/>
            public new ReportingPOV BaseDescriptor => ObjectDescriptors.ReportingPOV;

            /// <inheritdoc/>
            internal override void InitializeDependencies() {
                // Constructing ReportingPOVDependencies reads ObjectDescriptors.ReportingPOV and
                // ObjectDescriptors.ReportingPOVSetting, so this call needs both registry entries
                // to be reachable. Keeping it out of the constructor means it can run after both
                // descriptors exist.
                Dependencies = new ReportingPOVDependencies();
            }

            /// <inheritdoc/>
            protected override ObjectDescriptor GetBaseDescriptor() {
                // Returns ObjectDescriptors.ReportingPOV, the registry entry, through the
                // base-typed method.
                return BaseDescriptor;
            }

            /// <inheritdoc/>
            protected override ObjectProperties GetProperties() {
                return Properties;
            }

            /// <inheritdoc/>
            protected override ObjectDependencies GetDependencies() {
                // Returns null until InitializeDependencies has assigned the field.
                return Dependencies;
            }

            /// <summary>
            ///  ReportingPOV properties descriptors.
            /// </summary>
            public sealed class ReportingPOVProperties : ObjectProperties
            {
                /// <summary>
                /// These five fields mirror the registrations below one to one. Renaming a field
                /// does not change the string name passed to PropertyDescriptor.
                /// </summary>
                public readonly PropertyDescriptor IDProjectSharedString;
                public readonly PropertyDescriptor Name;
                public readonly PropertyDescriptor Description;
                public readonly PropertyDescriptor IDReportingFolder;
                public readonly PropertyDescriptor ChildOrder;

                /// <summary>
                /// Five registrations, numbered 1 to 5 in both numeric arguments. Name passes 50
                /// and Description 200 as the fifth argument, while the two ID properties and
                /// ChildOrder pass 0.
                /// </summary>
                internal ReportingPOVProperties(PropertyOwnerDescriptor owner)
                    : base(owner) {
                    IDProjectSharedString = RegisterProperty(new PropertyDescriptor("IDProjectSharedString", 1, 1, false, 0, true, owner));
                    Name = RegisterProperty(new PropertyDescriptor("Name", 2, 2, true, 50, true, owner));
                    Description = RegisterProperty(new PropertyDescriptor("Description", 3, 3, true, 200, true, owner));
                    IDReportingFolder = RegisterProperty(new PropertyDescriptor("IDReportingFolder", 4, 4, false, 0, true, owner));
                    // ChildOrder has false as fourth argument, as does every ChildOrder
                    // registration in this file.
                    ChildOrder = RegisterProperty(new PropertyDescriptor("ChildOrder", 5, 5, false, 0, true, owner));
                }
            }

            /// <summary>
            ///  ReportingPOV dependencies descriptors.
            /// </summary>
            public sealed class ReportingPOVDependencies : ObjectDependencies
            {
                /// <summary>
                /// This is the only dependency this type declares. It links ReportingPOV to
                /// ReportingPOVSetting objects.
                /// </summary>
                public readonly ObjectDependencyDescriptor ReportingPOVSetting;

                internal ReportingPOVDependencies() {
                    // Pairs ReportingPOV's Id property with
                    // ReportingPOVSetting.Properties.IDReportingPOV, the property that
                    // ReportingPOVSetting registers as its own parent, so this dependency and the
                    // setting's parent link use the same field. Id is not declared in
                    // ReportingPOVProperties and is reached through the ObjectProperties base
                    // class.
                    ReportingPOVSetting = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.ReportingPOV, ObjectDescriptors.ReportingPOV.Properties.Id, ObjectDescriptors.ReportingPOVSetting, ObjectDescriptors.ReportingPOVSetting.Properties.IDReportingPOV));
                }
            }
        }

        /// <summary>
        ///  Stores background data in a POV.
        /// </summary>
        public sealed class ReportingPOVAreaBackground : ObjectDescriptor
        {
            /// <summary>
            /// Uses the same constructor pattern with one GUID and one name repeated. This type
            /// also reports HasLazyLoadingProperties as true.
            /// </summary>
            internal ReportingPOVAreaBackground()
                : base("6da7b3d4-f5b1-4559-8a0a-b53cab8e3bce", "6da7b3d4-f5b1-4559-8a0a-b53cab8e3bce", "ReportingPOVAreaBackground", "ReportingPOVAreaBackground")
            {
                // Assigned first so that the following RegisterParentProperty call can read
                // IDReporting from it.
                Properties = new ReportingPOVAreaBackgroundProperties(PropertiesOwner);
                // IDReporting is both the parent link and the first property registered in this
                // type.
                RegisterParentProperty(Properties.IDReporting);
            }

            /// <summary>
            ///  ReportingPOVAreaBackground properties descriptors.
            /// </summary>
            public ReportingPOVAreaBackgroundProperties Properties { get; private set; }

            /// <summary>
            ///  ReportingPOVAreaBackground dependencies descriptors.
            /// </summary>
            public ReportingPOVAreaBackgroundDependencies Dependencies { get; private set; }

            /// <inheritdoc/>
            public new ReportingPOVAreaBackground BaseDescriptor => ObjectDescriptors.ReportingPOVAreaBackground;

            /// <inheritdoc/>
            public override bool HasLazyLoadingProperties => (true);

            /// <inheritdoc/>
            internal override void InitializeDependencies() {
                // Creates an empty dependency set. No registry lookups are involved here, unlike
                // ReportingPOV.
                Dependencies = new ReportingPOVAreaBackgroundDependencies();
            }

            /// <inheritdoc/>
            protected override ObjectDescriptor GetBaseDescriptor() {
                return BaseDescriptor;
            }

            /// <inheritdoc/>
            protected override ObjectProperties GetProperties() {
                return Properties;
            }

            /// <inheritdoc/>
            protected override ObjectDependencies GetDependencies() {
                return Dependencies;
            }

            /// <summary>
            ///  ReportingPOVAreaBackground properties descriptors.
            /// </summary>
            public sealed class ReportingPOVAreaBackgroundProperties : ObjectProperties
            {
                /// <summary>
                /// Four fields, filled in registration order by the constructor below.
                /// </summary>
                public readonly PropertyDescriptor IDReporting;
                public readonly PropertyDescriptor Name;
                public readonly PropertyDescriptor Description;
                public readonly PropertyDescriptor Stream;

                /// <summary>
                /// The first three registrations keep both numeric arguments equal, 1 to 3. The
                /// last registration breaks that pattern.
                /// </summary>
                internal ReportingPOVAreaBackgroundProperties(PropertyOwnerDescriptor owner)
                    : base(owner) {
                    IDReporting = RegisterProperty(new PropertyDescriptor("IDReporting", 1, 1, false, 0, true, owner));
                    // Name here passes false as fourth argument, whereas Name in ReportingPOV and
                    // ReportingPOVSetting passes true. The fifth argument is 50 in each of those.
                    Name = RegisterProperty(new PropertyDescriptor("Name", 2, 2, false, 50, true, owner));
                    Description = RegisterProperty(new PropertyDescriptor("Description", 3, 3, true, 200, true, owner));
                    // Stream passes 12 as second argument but 4 as third, so the two numeric
                    // sequences part here. Its fifth argument is int.MaxValue, and every type in
                    // this file with such a property also overrides HasLazyLoadingProperties to
                    // true.
                    Stream = RegisterProperty(new PropertyDescriptor("Stream", 12, 4, false, int.MaxValue, true, owner));
                }
            }

            /// <summary>
            ///  ReportingPOVAreaBackground dependencies descriptors.
            /// </summary>
            public sealed class ReportingPOVAreaBackgroundDependencies : ObjectDependencies
            {
                /// <summary>
                /// Empty: this type declares no dependency descriptors, but an instance still
                /// exists for GetDependencies.
                /// </summary>
                internal ReportingPOVAreaBackgroundDependencies() {
                }
            }
        }

        /// <summary>
        ///  Stores layout settings of a POV.
        /// </summary>
        public sealed class ReportingPOVLayout : ObjectDescriptor
        {
            /// <summary>
            /// Same construction pattern as the other reporting descriptors, and
            /// HasLazyLoadingProperties is also true here.
            /// </summary>
            internal ReportingPOVLayout()
                : base("895c1215-d6d2-45b2-8b9f-656c2b0bbaa5", "895c1215-d6d2-45b2-8b9f-656c2b0bbaa5", "ReportingPOVLayout", "ReportingPOVLayout")
            {
                // Must precede RegisterParentProperty, which reads IDReporting through Properties.
                Properties = new ReportingPOVLayoutProperties(PropertiesOwner);
                // IDReporting is registered third here but is still the parent. Unlike
                // ReportingPOVAreaBackground, Name and Description come before it.
                RegisterParentProperty(Properties.IDReporting);
            }

            /// <summary>
            ///  ReportingPOVLayout properties descriptors.
            /// </summary>
            public ReportingPOVLayoutProperties Properties { get; private set; }

            /// <summary>
            ///  ReportingPOVLayout dependencies descriptors.
            /// </summary>
            public ReportingPOVLayoutDependencies Dependencies { get; private set; }

            /// <inheritdoc/>
            public new ReportingPOVLayout BaseDescriptor => ObjectDescriptors.ReportingPOVLayout;

            /// <inheritdoc/>
            public override bool HasLazyLoadingProperties => (true);

            /// <inheritdoc/>
            internal override void InitializeDependencies() {
                // Building ReportingPOVLayoutDependencies reads
                // ObjectDescriptors.ReportingPOVLayout and
                // ObjectDescriptors.ReportingPOVLayoutMedia, so both registry entries must be
                // reachable when this runs.
                Dependencies = new ReportingPOVLayoutDependencies();
            }

            /// <inheritdoc/>
            protected override ObjectDescriptor GetBaseDescriptor() {
                return BaseDescriptor;
            }

            /// <inheritdoc/>
            protected override ObjectProperties GetProperties() {
                return Properties;
            }

            /// <inheritdoc/>
            protected override ObjectDependencies GetDependencies() {
                return Dependencies;
            }

            /// <summary>
            ///  ReportingPOVLayout properties descriptors.
            /// </summary>
            public sealed class ReportingPOVLayoutProperties : ObjectProperties
            {
                /// <summary>
                /// Field order matches registration order below, with Name first and IDReporting
                /// third.
                /// </summary>
                public readonly PropertyDescriptor Name;
                public readonly PropertyDescriptor Description;
                public readonly PropertyDescriptor IDReporting;
                public readonly PropertyDescriptor Stream;

                /// <summary>
                /// Numbering 1 to 3 stays in step for the first three properties. Stream then
                /// repeats the 12 and 4 pair used by ReportingPOVAreaBackground.
                /// </summary>
                internal ReportingPOVLayoutProperties(PropertyOwnerDescriptor owner)
                    : base(owner) {
                    Name = RegisterProperty(new PropertyDescriptor("Name", 1, 1, false, 50, true, owner));
                    Description = RegisterProperty(new PropertyDescriptor("Description", 2, 2, true, 200, true, owner));
                    IDReporting = RegisterProperty(new PropertyDescriptor("IDReporting", 3, 3, false, 0, true, owner));
                    // Like the Stream property of ReportingPOVAreaBackground: second argument 12,
                    // third argument 4, fifth argument int.MaxValue, fourth argument false.
                    Stream = RegisterProperty(new PropertyDescriptor("Stream", 12, 4, false, int.MaxValue, true, owner));
                }
            }

            /// <summary>
            ///  ReportingPOVLayout dependencies descriptors.
            /// </summary>
            public sealed class ReportingPOVLayoutDependencies : ObjectDependencies
            {
                /// <summary>
                /// This is the only dependency of ReportingPOVLayout. It points to
                /// ReportingPOVLayoutMedia objects.
                /// </summary>
                public readonly ObjectDependencyDescriptor ReportingPOVLayoutMedia;

                internal ReportingPOVLayoutDependencies() {
                    // Pairs this layout's Id property with
                    // ReportingPOVLayoutMedia.Properties.IDReportingPOVLayout, the property that
                    // ReportingPOVLayoutMedia registers as its parent. The dependency and the
                    // media's parent link therefore use the same field.
                    ReportingPOVLayoutMedia = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.ReportingPOVLayout, ObjectDescriptors.ReportingPOVLayout.Properties.Id, ObjectDescriptors.ReportingPOVLayoutMedia, ObjectDescriptors.ReportingPOVLayoutMedia.Properties.IDReportingPOVLayout));
                }
            }
        }

        /// <summary>
        ///  Stores shared media references for layouts.
        /// </summary>
        public sealed class ReportingPOVLayoutMedia : ObjectDescriptor
        {
            /// <summary>
            /// Same single-GUID, single-name constructor pattern as the descriptors above.
            /// </summary>
            internal ReportingPOVLayoutMedia()
                : base("f4ede416-6ca4-427c-9573-f00787ea3392", "f4ede416-6ca4-427c-9573-f00787ea3392", "ReportingPOVLayoutMedia", "ReportingPOVLayoutMedia")
            {
                // Assigned before RegisterParentProperty for the same null-avoidance reason as in
                // the other constructors.
                Properties = new ReportingPOVLayoutMediaProperties(PropertiesOwner);
                // IDReportingPOVLayout is the parent, and it is also the target field of
                // ReportingPOVLayout's dependency.
                RegisterParentProperty(Properties.IDReportingPOVLayout);
            }

            /// <summary>
            ///  ReportingPOVLayoutMedia properties descriptors.
            /// </summary>
            public ReportingPOVLayoutMediaProperties Properties { get; private set; }

            /// <summary>
            ///  ReportingPOVLayoutMedia dependencies descriptors.
            /// </summary>
            public ReportingPOVLayoutMediaDependencies Dependencies { get; private set; }

            /// <inheritdoc/>
            public new ReportingPOVLayoutMedia BaseDescriptor => ObjectDescriptors.ReportingPOVLayoutMedia;

            /// <inheritdoc/>
            internal override void InitializeDependencies() {
                // Creates an empty dependency set. This type declares no dependencies of its own.
                Dependencies = new ReportingPOVLayoutMediaDependencies();
            }

            /// <inheritdoc/>
            protected override ObjectDescriptor GetBaseDescriptor() {
                return BaseDescriptor;
            }

            /// <inheritdoc/>
            protected override ObjectProperties GetProperties() {
                return Properties;
            }

            /// <inheritdoc/>
            protected override ObjectDependencies GetDependencies() {
                return Dependencies;
            }

            /// <summary>
            ///  ReportingPOVLayoutMedia properties descriptors.
            /// </summary>
            public sealed class ReportingPOVLayoutMediaProperties : ObjectProperties
            {
                /// <summary>
                /// Two ID properties. Only the second is the parent link.
                /// </summary>
                public readonly PropertyDescriptor IDProjectSharedMedia;
                public readonly PropertyDescriptor IDReportingPOVLayout;

                /// <summary>
                /// Both registrations pass 0 as the fifth argument and false as the fourth, with
                /// numbering 1 and 2 in step.
                /// </summary>
                internal ReportingPOVLayoutMediaProperties(PropertyOwnerDescriptor owner)
                    : base(owner) {
                    IDProjectSharedMedia = RegisterProperty(new PropertyDescriptor("IDProjectSharedMedia", 1, 1, false, 0, true, owner));
                    IDReportingPOVLayout = RegisterProperty(new PropertyDescriptor("IDReportingPOVLayout", 2, 2, false, 0, true, owner));
                }
            }

            /// <summary>
            ///  ReportingPOVLayoutMedia dependencies descriptors.
            /// </summary>
            public sealed class ReportingPOVLayoutMediaDependencies : ObjectDependencies
            {
                /// <summary>
                /// Empty: no dependency descriptors are registered for ReportingPOVLayoutMedia.
                /// </summary>
                internal ReportingPOVLayoutMediaDependencies() {
                }
            }
        }

        /// <summary>
        ///  Stores settings in a POV.
        /// </summary>
        public sealed class ReportingPOVSetting : ObjectDescriptor
        {
            /// <summary>
            /// Same single-GUID, single-name constructor pattern. This type does not override
            /// Equals or HasLazyLoadingProperties.
            /// </summary>
            internal ReportingPOVSetting()
                : base("b769b267-e286-49ab-9fb9-fd4d327b0064", "b769b267-e286-49ab-9fb9-fd4d327b0064", "ReportingPOVSetting", "ReportingPOVSetting")
            {
                // Must come before the parent registration, which reads IDReportingPOV from it.
                Properties = new ReportingPOVSettingProperties(PropertiesOwner);
                // IDReportingPOV is the parent, and it is the field that ReportingPOV's dependency
                // descriptor targets.
                RegisterParentProperty(Properties.IDReportingPOV);
            }

            /// <summary>
            ///  ReportingPOVSetting properties descriptors.
            /// </summary>
            public ReportingPOVSettingProperties Properties { get; private set; }

            /// <summary>
            ///  ReportingPOVSetting dependencies descriptors.
            /// </summary>
            public ReportingPOVSettingDependencies Dependencies { get; private set; }

            /// <inheritdoc/>
            public new ReportingPOVSetting BaseDescriptor => ObjectDescriptors.ReportingPOVSetting;

            /// <inheritdoc/>
            internal override void InitializeDependencies() {
                // Creates an empty dependency set, so ReportingPOVSetting is only ever the target
                // side of a dependency here.
                Dependencies = new ReportingPOVSettingDependencies();
            }

            /// <inheritdoc/>
            protected override ObjectDescriptor GetBaseDescriptor() {
                return BaseDescriptor;
            }

            /// <inheritdoc/>
            protected override ObjectProperties GetProperties() {
                return Properties;
            }

            /// <inheritdoc/>
            protected override ObjectDependencies GetDependencies() {
                return Dependencies;
            }

            /// <summary>
            ///  ReportingPOVSetting properties descriptors.
            /// </summary>
            public sealed class ReportingPOVSettingProperties : ObjectProperties
            {
                /// <summary>
                /// Sixteen fields, declared in the same order as they are registered below.
                /// </summary>
                public readonly PropertyDescriptor Name;
                public readonly PropertyDescriptor IDReportingTreeItem;
                public readonly PropertyDescriptor IDReportingPOV;
                public readonly PropertyDescriptor IDProjectList;
                public readonly PropertyDescriptor IDProjectVariable;
                public readonly PropertyDescriptor IDReportingPOVLayout;
                public readonly PropertyDescriptor AliasValue;
                public readonly PropertyDescriptor Value;
                public readonly PropertyDescriptor List;
                public readonly PropertyDescriptor ListValue;
                public readonly PropertyDescriptor IsEmpty;
                public readonly PropertyDescriptor IsListEmpty;
                public readonly PropertyDescriptor IsHidden;
                public readonly PropertyDescriptor FormatType;
                public readonly PropertyDescriptor IDProjectNameSharedString;
                public readonly PropertyDescriptor ListType;

                /// <summary>
                /// All sixteen registrations keep both numeric arguments equal, 1 through 16.
                /// IDReportingPOV at position 3 is the parent. IDReportingPOVLayout at position 6
                /// is not registered as parent and passes true as fourth argument.
                /// </summary>
                internal ReportingPOVSettingProperties(PropertyOwnerDescriptor owner)
                    : base(owner) {
                    // Name passes true as fourth argument and 50 as fifth, the same pair that
                    // ReportingPOV uses for Name.
                    Name = RegisterProperty(new PropertyDescriptor("Name", 1, 1, true, 50, true, owner));
                    IDReportingTreeItem = RegisterProperty(new PropertyDescriptor("IDReportingTreeItem", 2, 2, false, 0, true, owner));
                    IDReportingPOV = RegisterProperty(new PropertyDescriptor("IDReportingPOV", 3, 3, false, 0, true, owner));
                    IDProjectList = RegisterProperty(new PropertyDescriptor("IDProjectList", 4, 4, true, 0, true, owner));
                    IDProjectVariable = RegisterProperty(new PropertyDescriptor("IDProjectVariable", 5, 5, true, 0, true, owner));
                    IDReportingPOVLayout = RegisterProperty(new PropertyDescriptor("IDReportingPOVLayout", 6, 6, true, 0, true, owner));
                    // AliasValue, Value, List and ListValue all pass 500 as the fifth argument and
                    // true as the fourth.
                    AliasValue = RegisterProperty(new PropertyDescriptor("AliasValue", 7, 7, true, 500, true, owner));
                    Value = RegisterProperty(new PropertyDescriptor("Value", 8, 8, true, 500, true, owner));
                    List = RegisterProperty(new PropertyDescriptor("List", 9, 9, true, 500, true, owner));
                    ListValue = RegisterProperty(new PropertyDescriptor("ListValue", 10, 10, true, 500, true, owner));
                    // IsEmpty, IsListEmpty and IsHidden all pass false as fourth argument and 0 as
                    // fifth.
                    IsEmpty = RegisterProperty(new PropertyDescriptor("IsEmpty", 11, 11, false, 0, true, owner));
                    IsListEmpty = RegisterProperty(new PropertyDescriptor("IsListEmpty", 12, 12, false, 0, true, owner));
                    IsHidden = RegisterProperty(new PropertyDescriptor("IsHidden", 13, 13, false, 0, true, owner));
                    // FormatType, IDProjectNameSharedString and ListType pass true as fourth
                    // argument and 0 as fifth.
                    FormatType = RegisterProperty(new PropertyDescriptor("FormatType", 14, 14, true, 0, true, owner));
                    IDProjectNameSharedString = RegisterProperty(new PropertyDescriptor("IDProjectNameSharedString", 15, 15, true, 0, true, owner));
                    ListType = RegisterProperty(new PropertyDescriptor("ListType", 16, 16, true, 0, true, owner));
                }
            }

            /// <summary>
            ///  ReportingPOVSetting dependencies descriptors.
            /// </summary>
            public sealed class ReportingPOVSettingDependencies : ObjectDependencies
            {
                /// <summary>
                /// Empty: ReportingPOVSetting declares no dependencies of its own.
                /// </summary>
                internal ReportingPOVSettingDependencies() {
                }
            }
        }

        /// <summary>
        ///  Repository class that identifies which role that is preferred for a registered application within a model or project.
        /// </summary>
        public sealed class ReportingPreferredRole : ObjectDescriptor
        {
            /// <summary>
            /// Unlike the descriptors above, the two GUIDs differ and the two names differ. The
            /// fourth argument names PreferredModelRoleAuthorizationObject, the same descriptor
            /// that BaseDescriptor returns.
            /// </summary>
            internal ReportingPreferredRole()
                : base("5ca016ce-f311-566e-9b19-fe3af70451fd", "de2ac5c8-8454-4436-839e-62c8541a12c7", "ReportingPreferredRole", "PreferredModelRoleAuthorizationObject")
            {
                // Must be assigned before RegisterParentProperty reads IDProjectOrModel from it.
                Properties = new ReportingPreferredRoleProperties(PropertiesOwner);
                // IDProjectOrModel, the first registered property, is the parent link.
                RegisterParentProperty(Properties.IDProjectOrModel);
            }

            /// <summary>
            ///  ReportingPreferredRole properties descriptors.
            /// </summary>
            public ReportingPreferredRoleProperties Properties { get; private set; }

            /// <summary>
            ///  ReportingPreferredRole dependencies descriptors.
            /// </summary>
            public ReportingPreferredRoleDependencies Dependencies { get; private set; }

            /// <inheritdoc/>
            public new PreferredModelRoleAuthorizationObject BaseDescriptor => ObjectDescriptors.PreferredModelRoleAuthorizationObject;

            /// <inheritdoc/>
            protected override bool Equals(ObjectDescriptor other) {
                // Takes the Id of ObjectDescriptors.PreferredModelRoleAuthorizationObject and
                // compares it with other.Id. So when other is that registry descriptor itself, the
                // check succeeds. This compares Id with Equals rather than ==.
                if (!ReferenceEquals(other, null) && BaseDescriptor.Id.Equals(other.Id)) {
                    return (true);
                }

                // A null other, or one whose Id differs from the base descriptor's Id, falls
                // through to the base comparison.
                return base.Equals(other);
            }

            /// <inheritdoc/>
            internal override void InitializeDependencies() {
                // Creates an empty dependency set. No registry lookups happen here.
                Dependencies = new ReportingPreferredRoleDependencies();
            }

            /// <inheritdoc/>
            protected override ObjectDescriptor GetBaseDescriptor() {
                // Returns PreferredModelRoleAuthorizationObject rather than a
                // ReportingPreferredRole. Base-class code asking for the base descriptor is
                // therefore redirected to that other type.
                return BaseDescriptor;
            }

            /// <inheritdoc/>
            protected override ObjectProperties GetProperties() {
                return Properties;
            }

            /// <inheritdoc/>
            protected override ObjectDependencies GetDependencies() {
                return Dependencies;
            }

            /// <summary>
            ///  ReportingPreferredRole properties descriptors.
            /// </summary>
            public sealed class ReportingPreferredRoleProperties : ObjectProperties
            {
                /// <summary>
                /// Three ID fields, all registered with false as fourth argument and 0 as fifth.
                /// </summary>
                public readonly PropertyDescriptor IDProjectOrModel;
                public readonly PropertyDescriptor IDAuthorizationObject;
                public readonly PropertyDescriptor IDRole;

                /// <summary>
                /// Numbering runs 1 to 3 in both numeric arguments.
                /// </summary>
                internal ReportingPreferredRoleProperties(PropertyOwnerDescriptor owner)
                    : base(owner) {
                    IDProjectOrModel = RegisterProperty(new PropertyDescriptor("IDProjectOrModel", 1, 1, false, 0, true, owner));
                    IDAuthorizationObject = RegisterProperty(new PropertyDescriptor("IDAuthorizationObject", 2, 2, false, 0, true, owner));
                    IDRole = RegisterProperty(new PropertyDescriptor("IDRole", 3, 3, false, 0, true, owner));
                }
            }

            /// <summary>
            ///  ReportingPreferredRole dependencies descriptors.
            /// </summary>
            public sealed class ReportingPreferredRoleDependencies : ObjectDependencies
            {
                /// <summary>
                /// Empty: this type declares no dependency descriptors.
                /// </summary>
                internal ReportingPreferredRoleDependencies() {
                }
            }
        }

        /// <summary>
        ///  Repository class to assign rights to use Discovery functionality and artifacts.
        ///  Used for administration of permissions when managing a Discovery model.
        /// </summary>
        public sealed class ReportingRegisterredRolePermission : ObjectDescriptor
        {
            /// <summary>
            /// Like ReportingPreferredRole, the GUID pair and name pair differ. The fourth argument
            /// names RegisterredModelRolePermission, which BaseDescriptor returns.
            /// </summary>
            internal ReportingRegisterredRolePermission()
                : base("47088924-69b0-5956-ae54-b7253414aab3", "dc2017c5-563a-4f42-85a9-b5d06e0008c0", "ReportingRegisterredRolePermission", "RegisterredModelRolePermission")
            {
                // Must precede the parent registration, which reads IDRolePerm through Properties.
                Properties = new ReportingRegisterredRolePermissionProperties(PropertiesOwner);
                // IDRolePerm, the first of the two properties, is the parent link.
                RegisterParentProperty(Properties.IDRolePerm);
            }

            /// <summary>
            ///  ReportingRegisterredRolePermission properties descriptors.
            /// </summary>
            public ReportingRegisterredRolePermissionProperties Properties { get; private set; }

            /// <summary>
            ///  ReportingRegisterredRolePermission dependencies descriptors.
            /// </summary>
            public ReportingRegisterredRolePermissionDependencies Dependencies { get; private set; }

            /// <inheritdoc/>
            public new RegisterredModelRolePermission BaseDescriptor => ObjectDescriptors.RegisterredModelRolePermission;

            /// <inheritdoc/>
            protected override bool Equals(ObjectDescriptor other) {
                // Same check as in ReportingPreferredRole: the Id of
                // ObjectDescriptors.RegisterredModelRolePermission is compared with other.Id.
                if (!ReferenceEquals(other, null) && BaseDescriptor.Id.Equals(other.Id)) {
                    return (true);
                }

                // Any other case, a null other included, is decided by the base comparison.
                return base.Equals(other);
            }

            /// <inheritdoc/>
            internal override void InitializeDependencies() {
                // Creates an empty dependency set.
                Dependencies = new ReportingRegisterredRolePermissionDependencies();
            }

            /// <inheritdoc/>
            protected override ObjectDescriptor GetBaseDescriptor() {
                // Redirects base-class code to RegisterredModelRolePermission instead of this
                // type.
                return BaseDescriptor;
            }

            /// <inheritdoc/>
            protected override ObjectProperties GetProperties() {
                return Properties;
            }

            /// <inheritdoc/>
            protected override ObjectDependencies GetDependencies() {
                return Dependencies;
            }

            /// <summary>
            ///  ReportingRegisterredRolePermission properties descriptors.
            /// </summary>
            public sealed class ReportingRegisterredRolePermissionProperties : ObjectProperties
            {
                /// <summary>
                /// Two ID fields. Only IDRolePerm is used as the parent.
                /// </summary>
                public readonly PropertyDescriptor IDRolePerm;
                public readonly PropertyDescriptor IDRegisterredApplication;

                /// <summary>
                /// Numbering 1 and 2 in step; both pass false as fourth argument and 0 as fifth.
                /// </summary>
                internal ReportingRegisterredRolePermissionProperties(PropertyOwnerDescriptor owner)
                    : base(owner) {
                    IDRolePerm = RegisterProperty(new PropertyDescriptor("IDRolePerm", 1, 1, false, 0, true, owner));
                    IDRegisterredApplication = RegisterProperty(new PropertyDescriptor("IDRegisterredApplication", 2, 2, false, 0, true, owner));
                }
            }

            /// <summary>
            ///  ReportingRegisterredRolePermission dependencies descriptors.
            /// </summary>
            public sealed class ReportingRegisterredRolePermissionDependencies : ObjectDependencies
            {
                /// <summary>
                /// Empty: no dependency descriptors for this type.
                /// </summary>
                internal ReportingRegisterredRolePermissionDependencies() {
                }
            }
        }

        /// <summary>
        ///  Handles reports in the repository.
        /// </summary>
        public sealed partial class ReportingReport : ObjectDescriptor
        {
            /// <summary>
            /// Uses a single GUID and a single name, like the POV descriptors, and reports
            /// HasLazyLoadingProperties as true. The class is declared partial.
            /// </summary>
            internal ReportingReport()
                : base("b37c49a4-da06-452d-9b76-4050c91de424", "b37c49a4-da06-452d-9b76-4050c91de424", "ReportingReport", "ReportingReport")
            {
                // Must be assigned before RegisterParentProperty reads IDReportingParentFolder.
                Properties = new ReportingReportProperties(PropertiesOwner);
                // IDReportingParentFolder, registered first, is the parent link.
                RegisterParentProperty(Properties.IDReportingParentFolder);
            }

            /// <summary>
            ///  ReportingReport properties descriptors.
            /// </summary>
            public ReportingReportProperties Properties { get; private set; }

            /// <summary>
            ///  ReportingReport dependencies descriptors.
            /// </summary>
            public ReportingReportDependencies Dependencies { get; private set; }

            /// <inheritdoc/>
            public new ReportingReport BaseDescriptor => ObjectDescriptors.ReportingReport;

            /// <inheritdoc/>
            public override bool HasLazyLoadingProperties => (true);

            /// <inheritdoc/>
            internal override void InitializeDependencies() {
                // Creates ReportingReportDependencies. Its ten declared fields are readonly, so
                // whatever values they receive must be set while that object is constructed.
                Dependencies = new ReportingReportDependencies();
            }

            /// <inheritdoc/>
            protected override ObjectDescriptor GetBaseDescriptor() {
                return BaseDescriptor;
            }

            /// <inheritdoc/>
            protected override ObjectProperties GetProperties() {
                return Properties;
            }

            /// <inheritdoc/>
            protected override ObjectDependencies GetDependencies() {
                return Dependencies;
            }

            /// <summary>
            ///  ReportingReport properties descriptors.
            /// </summary>
            public sealed class ReportingReportProperties : ObjectProperties
            {
                /// <summary>
                /// Twenty-nine fields, in the same order as the registrations below.
                /// </summary>
                public readonly PropertyDescriptor IDReportingParentFolder;
                public readonly PropertyDescriptor IDReportingReportType;
                public readonly PropertyDescriptor IDProjectLanguageDefault;
                public readonly PropertyDescriptor Name;
                public readonly PropertyDescriptor Description;
                public readonly PropertyDescriptor IDProjectNameSharedString;
                public readonly PropertyDescriptor IDProjectSharedMedia;
                public readonly PropertyDescriptor IDReportingPOVAreaBackground;
                public readonly PropertyDescriptor ReportStream;
                public readonly PropertyDescriptor ChildOrder;
                public readonly PropertyDescriptor IDXMLReportDefinition;
                public readonly PropertyDescriptor IDXMLObjectDefinition;
                public readonly PropertyDescriptor IDLinkedReport;
                public readonly PropertyDescriptor OldName;
                public readonly PropertyDescriptor IDReportTemplate;
                public readonly PropertyDescriptor IDXMLContextDefinition;
                public readonly PropertyDescriptor IDXMLTemplateDefinition;
                public readonly PropertyDescriptor IDXMLTemplateContextDef;
                public readonly PropertyDescriptor IDProjectContent;
                public readonly PropertyDescriptor ProjectContentState;
                public readonly PropertyDescriptor IDProjectDescSharedString;
                public readonly PropertyDescriptor IsProjectContentProtected;
                public readonly PropertyDescriptor FileStream;
                public readonly PropertyDescriptor XMLReport;
                public readonly PropertyDescriptor XMLObjectRef;
                public readonly PropertyDescriptor KeyStream;
                public readonly PropertyDescriptor XMLContext;
                public readonly PropertyDescriptor XMLTemplate;
                public readonly PropertyDescriptor XMLTemplateContext;

                /// <summary>
                /// For the first twenty-two properties both numeric arguments are equal, 1 through
                /// 22. From FileStream on, the second argument runs 31 to 37 and the third runs 23
                /// to 29, so the third sequence stays without gaps.
                /// </summary>
                internal ReportingReportProperties(PropertyOwnerDescriptor owner)
                    : base(owner) {
                    IDReportingParentFolder = RegisterProperty(new PropertyDescriptor("IDReportingParentFolder", 1, 1, false, 0, true, owner));
                    IDReportingReportType = RegisterProperty(new PropertyDescriptor("IDReportingReportType", 2, 2, false, 0, true, owner));
                    IDProjectLanguageDefault = RegisterProperty(new PropertyDescriptor("IDProjectLanguageDefault", 3, 3, false, 0, true, owner));
                    // Name passes 100 as fifth argument, while OldName below passes 50.
                    Name = RegisterProperty(new PropertyDescriptor("Name", 4, 4, true, 100, true, owner));
                    Description = RegisterProperty(new PropertyDescriptor("Description", 5, 5, true, 200, true, owner));
                    IDProjectNameSharedString = RegisterProperty(new PropertyDescriptor("IDProjectNameSharedString", 6, 6, true, 0, true, owner));
                    IDProjectSharedMedia = RegisterProperty(new PropertyDescriptor("IDProjectSharedMedia", 7, 7, true, 0, true, owner));
                    IDReportingPOVAreaBackground = RegisterProperty(new PropertyDescriptor("IDReportingPOVAreaBackground", 8, 8, true, 0, true, owner));
                    // ReportingPOVAreaBackground and ReportingPOVLayout each have one int.MaxValue
                    // property, a stream whose second argument is 12. ReportingReport's
                    // ReportStream keeps its second and third numbers equal at 9, so that pattern
                    // does not hold here.
                    ReportStream = RegisterProperty(new PropertyDescriptor("ReportStream", 9, 9, true, int.MaxValue, true, owner));
                    // ChildOrder passes false as fourth argument, as in ReportingPOV.
                    ChildOrder = RegisterProperty(new PropertyDescriptor("ChildOrder", 10, 10, false, 0, true, owner));
                    IDXMLReportDefinition = RegisterProperty(new PropertyDescriptor("IDXMLReportDefinition", 11, 11, true, 0, true, owner));
                    IDXMLObjectDefinition = RegisterProperty(new PropertyDescriptor("IDXMLObjectDefinition", 12, 12, true, 0, true, owner));
                    IDLinkedReport = RegisterProperty(new PropertyDescriptor("IDLinkedReport", 13, 13, true, 0, true, owner));
                    OldName = RegisterProperty(new PropertyDescriptor("OldName", 14, 14, true, 50, true, owner));
                    IDReportTemplate = RegisterProperty(new PropertyDescriptor("IDReportTemplate", 15, 15, true, 0, true, owner));
                    IDXMLContextDefinition = RegisterProperty(new PropertyDescriptor("IDXMLContextDefinition", 16, 16, true, 0, true, owner));
                    IDXMLTemplateDefinition = RegisterProperty(new PropertyDescriptor("IDXMLTemplateDefinition", 17, 17, true, 0, true, owner));
                    IDXMLTemplateContextDef = RegisterProperty(new PropertyDescriptor("IDXMLTemplateContextDef", 18, 18, true, 0, true, owner));
                    IDProjectContent = RegisterProperty(new PropertyDescriptor("IDProjectContent", 19, 19, true, 0, true, owner));
                    // ProjectContentState and IsProjectContentProtected pass false as fourth
                    // argument. The other properties between 11 and 21 pass true.
                    ProjectContentState = RegisterProperty(new PropertyDescriptor("ProjectContentState", 20, 20, false, 0, true, owner));
                    IDProjectDescSharedString = RegisterProperty(new PropertyDescriptor("IDProjectDescSharedString", 21, 21, true, 0, true, owner));
                    IsProjectContentProtected = RegisterProperty(new PropertyDescriptor("IsProjectContentProtected", 22, 22, false, 0, true, owner));
                    // This is where the numbering parts: second argument 31, third argument 23.
                    // Worked for the last one, XMLTemplateContext: 37 minus 29 gives 8, the same
                    // offset as here, 31 minus 23.
                    FileStream = RegisterProperty(new PropertyDescriptor("FileStream", 31, 23, true, int.MaxValue, true, owner));
                    // The five XML properties pass 1073741823 as fifth argument. FileStream and
                    // KeyStream pass int.MaxValue.
                    XMLReport = RegisterProperty(new PropertyDescriptor("XMLReport", 32, 24, true, 1073741823, true, owner));
                    XMLObjectRef = RegisterProperty(new PropertyDescriptor("XMLObjectRef", 33, 25, true, 1073741823, true, owner));
                    // KeyStream passes int.MaxValue like FileStream and ReportStream, and true as
                    // fourth argument.
                    KeyStream = RegisterProperty(new PropertyDescriptor("KeyStream", 34, 26, true, int.MaxValue, true, owner));
                    XMLContext = RegisterProperty(new PropertyDescriptor("XMLContext", 35, 27, true, 1073741823, true, owner));
                    XMLTemplate = RegisterProperty(new PropertyDescriptor("XMLTemplate", 36, 28, true, 1073741823, true, owner));
                    XMLTemplateContext = RegisterProperty(new PropertyDescriptor("XMLTemplateContext", 37, 29, true, 1073741823, true, owner));
                }
            }

            /// <summary>
            ///  ReportingReport dependencies descriptors.
            /// </summary>
            public sealed partial class ReportingReportDependencies : ObjectDependencies
            {
                /// <summary>
                /// Ten readonly dependency fields on a partial class. As readonly fields, they can
                /// be assigned only while a ReportingReportDependencies instance is being
                /// constructed.
                /// </summary>
                public readonly ObjectDependencyDescriptor ReportingSlice;
                public readonly ObjectDependencyDescriptor ReportingReportVariable;
                public readonly ObjectDependencyDescriptor ReportingReportPrint;
                public readonly ObjectDependencyDescriptor ReportingReportScript;
                public readonly ObjectDependencyDescriptor ReportingReportRolePermission;
                public readonly ObjectDependencyDescriptor ReportingReportUserPermission;
                public readonly ObjectDependencyDescriptor ReportingReportRoleSetting;
                public readonly ObjectDependencyDescriptor ReportingReportUserSetting;
                public readonly ObjectDependencyDescriptor ReportingBookReportAction;
                public readonly ObjectDependencyDescriptor ReportingBookReport;
            }
        }
    }
}
