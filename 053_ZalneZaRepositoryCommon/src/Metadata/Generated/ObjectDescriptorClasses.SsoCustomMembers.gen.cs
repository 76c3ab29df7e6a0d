/*
 * Builds metadata for the Sso record types: custom groups, custom users, manual groups, their role
 * and manual-group link records, and per-owner and global property values. Each ObjectDescriptor
 * subclass creates its ObjectProperties in its constructor, registering one PropertyDescriptor per
 * column with a name, two numbers, two flags and a size, and then marks the columns that point at
 * other records as parent properties. Dependencies join a parent descriptor's Id to a child
 * descriptor's column and are built only in InitializeDependencies, because their constructors
 * read the shared instances from ObjectDescriptors, which therefore has to be filled first.
 * Variants whose BaseDescriptor is a different type (SsoPropertyValue or SsoRoleAuthenticationObj)
 * also compare equal to that base by Id. The typed Properties, Dependencies and BaseDescriptor
 * members hide the inherited ones, and the protected Get overrides pass those same objects to
 * base-class code.
 */
using System;
namespace ZalneZa.Repository.Common.Metadata.Generated
{
    public static partial class ObjectDescriptorClasses
    {
        public sealed partial class SsoCustomGroup : ObjectDescriptor
        {
            public sealed partial class SsoCustomGroupProperties : ObjectProperties
            {
                /// <summary>
                /// Registers the group's columns in a fixed order, and here both numbers run from 1
                /// to 7 in that order. Original sits at position 3, so Identifier, SSOType,
                /// AccountDisabled and Validity are each one place later than the same names in
                /// SsoCustomUserProperties. Do not assume that a column name has the same numbers
                /// in every class.
                /// </summary>
                internal SsoCustomGroupProperties(PropertyOwnerDescriptor owner)
                    : base(owner)
                {
                    // Name and Identifier pass false as the fourth argument and 255 as the fifth.
                    // Description, Original and Validity pass true, and SSOType and
                    // AccountDisabled pass 0 as the fifth argument.
                    this.Name = RegisterProperty(new PropertyDescriptor("Name", 1, 1, false, 255, true, owner));
                    this.Description = RegisterProperty(new PropertyDescriptor("Description", 2, 2, true, 200, true, owner));
                    this.Original = RegisterProperty(new PropertyDescriptor("Original", 3, 3, true, 200, true, owner));
                    this.Identifier = RegisterProperty(new PropertyDescriptor("Identifier", 4, 4, false, 255, true, owner));
                    this.SSOType = RegisterProperty(new PropertyDescriptor("SSOType", 5, 5, false, 0, true, owner));
                    this.AccountDisabled = RegisterProperty(new PropertyDescriptor("AccountDisabled", 6, 6, false, 0, true, owner));
                    this.Validity = RegisterProperty(new PropertyDescriptor("Validity", 7, 7, true, 500, true, owner));
                }
            }
            
            /// <summary>
            /// Lists the records that lead from a custom group to its child rows. Property values
            /// and role links are matched through their IDCombAuthObj column and manual-group links
            /// through IDCustomGroup, each against the group's Id.
            /// </summary>
            public sealed class SsoCustomGroupDependencies : ObjectDependencies
            {
                public readonly ObjectDependencyDescriptor SsoCustomGroupPropertyValue;
                
                public readonly ObjectDependencyDescriptor SsoCustomGroupManualGroup;
                
                public readonly ObjectDependencyDescriptor SsoCustomGroupRole;
                
                internal SsoCustomGroupDependencies()
                    : base()
                {
                    // The constructor takes the parent descriptor and its key property first, then
                    // the child descriptor and the child column that holds that key. Every
                    // argument is read from ObjectDescriptors, so this constructor works only
                    // after those registry entries are set.
                    this.SsoCustomGroupPropertyValue = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.SsoCustomGroup, ObjectDescriptors.SsoCustomGroup.Properties.Id, ObjectDescriptors.SsoCustomGroupPropertyValue, ObjectDescriptors.SsoCustomGroupPropertyValue.Properties.IDCombAuthObj));
                    // IDCustomGroup is the same column that SsoCustomGroupManualGroup registers as
                    // a parent property, so the link record and this dependency agree on which
                    // column holds the group's Id.
                    this.SsoCustomGroupManualGroup = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.SsoCustomGroup, ObjectDescriptors.SsoCustomGroup.Properties.Id, ObjectDescriptors.SsoCustomGroupManualGroup, ObjectDescriptors.SsoCustomGroupManualGroup.Properties.IDCustomGroup));
                    // Role links and property values both use a column named IDCombAuthObj. The
                    // child descriptor, SsoCustomGroupRole rather than SsoCustomUserRole, is what
                    // ties this column to custom groups.
                    this.SsoCustomGroupRole = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.SsoCustomGroup, ObjectDescriptors.SsoCustomGroup.Properties.Id, ObjectDescriptors.SsoCustomGroupRole, ObjectDescriptors.SsoCustomGroupRole.Properties.IDCombAuthObj));
                }
            }
        }

        /// <summary>
        /// Link record between a custom group and a manual group. It is its own base: the first two
        /// constructor strings are equal, the last two names are equal, and BaseDescriptor returns
        /// this type's registry entry. Unlike the role and property-value variants, it keeps the
        /// inherited Equals.
        /// </summary>
        public sealed class SsoCustomGroupManualGroup : ObjectDescriptor
        {
            /// <summary>
            /// Properties must be assigned before the RegisterParentProperty calls, because both
            /// calls read their descriptors from it. Both key columns are registered as parents.
            /// Dependencies elsewhere in this code join them to SsoCustomGroup.Id and
            /// SsoManualGroup.Id.
            /// </summary>
            internal SsoCustomGroupManualGroup()
                : base("db144d6c-68e9-46ef-88da-102fc9ee8ca3", "db144d6c-68e9-46ef-88da-102fc9ee8ca3", "SsoCustomGroupManualGroup", "SsoCustomGroupManualGroup")
            {
                this.Properties = new SsoCustomGroupManualGroup.SsoCustomGroupManualGroupProperties(PropertiesOwner);
                RegisterParentProperty(Properties.IDCustomGroup);
                RegisterParentProperty(Properties.IDManualGroup);
            }
            
            /// <summary>
            /// Hides the base Properties with the concrete type, so callers reach IDCustomGroup and
            /// IDManualGroup without a cast. The private setter limits assignment to this class,
            /// which sets it only in the constructor.
            /// </summary>
            public new SsoCustomGroupManualGroup.SsoCustomGroupManualGroupProperties Properties { get; private set; }
            
            /// <summary>
            /// Stays null until InitializeDependencies assigns it, so GetDependencies returns null
            /// before that call.
            /// </summary>
            public new SsoCustomGroupManualGroup.SsoCustomGroupManualGroupDependencies Dependencies { get; private set; }
            
            /// <summary>
            /// Reads ObjectDescriptors on every call instead of returning this, so it depends on
            /// the registry entry for this type already being set.
            /// </summary>
            public new SsoCustomGroupManualGroup BaseDescriptor
            {
                get
                {
                    return ObjectDescriptors.SsoCustomGroupManualGroup;
                }
            }
            
            /// <summary>
            /// Creates a dependency set that registers nothing, because no record here is declared
            /// as pointing at a custom-group/manual-group link. The object is still created, so
            /// Dependencies is not null once initialized.
            /// </summary>
            internal override void InitializeDependencies()
            {
                this.Dependencies = new SsoCustomGroupManualGroup.SsoCustomGroupManualGroupDependencies();
            }
            
            /// <summary>
            /// Hands the typed BaseDescriptor to base-class code that only knows ObjectDescriptor.
            /// </summary>
            protected override ObjectDescriptor GetBaseDescriptor()
            {
                return this.BaseDescriptor;
            }
            
            /// <summary>
            /// Returns the same object as the typed Properties, so the hidden member and the base
            /// view never differ.
            /// </summary>
            protected override ObjectProperties GetProperties()
            {
                return Properties;
            }
            
            protected override ObjectDependencies GetDependencies()
            {
                return Dependencies;
            }
            
            public sealed class SsoCustomGroupManualGroupProperties : ObjectProperties
            {
                public readonly PropertyDescriptor IDCustomGroup;
                
                public readonly PropertyDescriptor IDManualGroup;
                
                internal SsoCustomGroupManualGroupProperties(PropertyOwnerDescriptor owner)
                    : base(owner)
                {
                    // Both ID columns pass false and 0. Every ID column declared here does the
                    // same, except IDParentManualGroup, which passes true.
                    this.IDCustomGroup = RegisterProperty(new PropertyDescriptor("IDCustomGroup", 1, 1, false, 0, true, owner));
                    this.IDManualGroup = RegisterProperty(new PropertyDescriptor("IDManualGroup", 2, 2, false, 0, true, owner));
                }
            }
            
            /// <summary>
            /// Declares no dependency fields. It exists so InitializeDependencies has a typed,
            /// non-null object to assign.
            /// </summary>
            public sealed class SsoCustomGroupManualGroupDependencies : ObjectDependencies
            {
                internal SsoCustomGroupManualGroupDependencies()
                    : base()
                {
                }
            }
        }

        /// <summary>
        /// Custom-group variant of SsoPropertyValue. The first string is its own identifier and the
        /// second is shared with the custom-user and manual-group variants. The fourth string names
        /// the base type, and BaseDescriptor returns SsoPropertyValue instead of this type.
        /// </summary>
        public sealed class SsoCustomGroupPropertyValue : ObjectDescriptor
        {
            internal SsoCustomGroupPropertyValue()
                : base("72ba3b2b-8ef2-58b2-a69b-d1f33b8ba1d5", "a4a1d81b-38f6-48c9-b287-6db0dca25946", "SsoCustomGroupPropertyValue", "SsoPropertyValue")
            {
                this.Properties = new SsoCustomGroupPropertyValue.SsoCustomGroupPropertyValueProperties(PropertiesOwner);
                // Only the owner column IDCombAuthObj becomes a parent property.
                // IDSsoPropertyDefinition is registered only as an ordinary property.
                RegisterParentProperty(Properties.IDCombAuthObj);
            }
            
            public new SsoCustomGroupPropertyValue.SsoCustomGroupPropertyValueProperties Properties { get; private set; }
            
            public new SsoCustomGroupPropertyValue.SsoCustomGroupPropertyValueDependencies Dependencies { get; private set; }
            
            public new SsoPropertyValue BaseDescriptor
            {
                get
                {
                    return ObjectDescriptors.SsoPropertyValue;
                }
            }
            
            /// <summary>
            /// Treats this variant as equal to any descriptor whose Id matches the SsoPropertyValue
            /// Id. For example, comparing it with ObjectDescriptors.SsoPropertyValue returns true
            /// at the first check, because BaseDescriptor is that same instance. The null test
            /// comes first so that other.Id is never read on null, and every other case falls
            /// through to the inherited comparison.
            /// </summary>
            protected override bool Equals(ObjectDescriptor other)
            {
                if (!object.ReferenceEquals(other, null) && ((object)this.BaseDescriptor.Id).Equals((object)other.Id))
                {
                    return true;
                }
                return base.Equals(other);
            }
            
            /// <summary>
            /// Overridden to return true only on the four property-value descriptors, which are the
            /// ones carrying XmlValue and BinaryValue. The role, link and owner descriptors keep
            /// the inherited value.
            /// </summary>
            public override bool HasLazyLoadingProperties
            {
                get
                {
                    return true;
                }
            }
            
            internal override void InitializeDependencies()
            {
                // Creates the empty dependency set. Nothing points at a property-value row; the
                // row itself points at its owner through IDCombAuthObj.
                this.Dependencies = new SsoCustomGroupPropertyValue.SsoCustomGroupPropertyValueDependencies();
            }
            
            protected override ObjectDescriptor GetBaseDescriptor()
            {
                return this.BaseDescriptor;
            }
            
            protected override ObjectProperties GetProperties()
            {
                return Properties;
            }
            
            protected override ObjectDependencies GetDependencies()
            {
                return Dependencies;
            }
            
            /// <summary>
            /// The owner column comes second, after the property definition column, and is followed
            /// by three value columns.
            /// </summary>
            public sealed class SsoCustomGroupPropertyValueProperties : ObjectProperties
            {
                public readonly PropertyDescriptor IDSsoPropertyDefinition;
                
                public readonly PropertyDescriptor IDCombAuthObj;
                
                public readonly PropertyDescriptor StringValue;
                
                public readonly PropertyDescriptor XmlValue;
                
                public readonly PropertyDescriptor BinaryValue;
                
                internal SsoCustomGroupPropertyValueProperties(PropertyOwnerDescriptor owner)
                    : base(owner)
                {
                    this.IDSsoPropertyDefinition = RegisterProperty(new PropertyDescriptor("IDSsoPropertyDefinition", 1, 1, false, 0, true, owner));
                    this.IDCombAuthObj = RegisterProperty(new PropertyDescriptor("IDCombAuthObj", 2, 2, false, 0, true, owner));
                    // At StringValue the first number jumps from 2 to 11 while the second stays
                    // consecutive at 3, so the two numbers are not interchangeable here. The value
                    // columns pass true as the fourth argument, and their fifth argument grows
                    // from 2000 through 1073741823 to Int32.MaxValue.
                    this.StringValue = RegisterProperty(new PropertyDescriptor("StringValue", 11, 3, true, 2000, true, owner));
                    this.XmlValue = RegisterProperty(new PropertyDescriptor("XmlValue", 12, 4, true, 1073741823, true, owner));
                    this.BinaryValue = RegisterProperty(new PropertyDescriptor("BinaryValue", 13, 5, true, System.Int32.MaxValue, true, owner));
                }
            }
            
            /// <summary>
            /// Declares no dependency fields, like every link and value record in this code.
            /// </summary>
            public sealed class SsoCustomGroupPropertyValueDependencies : ObjectDependencies
            {
                internal SsoCustomGroupPropertyValueDependencies()
                    : base()
                {
                }
            }
        }

        /// <summary>
        /// Role link for custom groups and a variant of SsoRoleAuthenticationObj. Its second
        /// constructor string is the same as the one in SsoCustomUserRole, and its own first string
        /// differs from it.
        /// </summary>
        public sealed class SsoCustomGroupRole : ObjectDescriptor
        {
            internal SsoCustomGroupRole()
                : base("44410545-8126-5ebc-9c91-bb85a24a2845", "c5164007-2299-4b54-b074-886bce048726", "SsoCustomGroupRole", "SsoRoleAuthenticationObj")
            {
                this.Properties = new SsoCustomGroupRole.SsoCustomGroupRoleProperties(PropertiesOwner);
                // IDCombAuthObj is the column that SsoCustomGroupDependencies joins to the group's
                // Id. IDRole is registered as a parent as well, in that order after the owner
                // column.
                RegisterParentProperty(Properties.IDCombAuthObj);
                RegisterParentProperty(Properties.IDRole);
            }
            
            public new SsoCustomGroupRole.SsoCustomGroupRoleProperties Properties { get; private set; }
            
            public new SsoCustomGroupRole.SsoCustomGroupRoleDependencies Dependencies { get; private set; }
            
            public new SsoRoleAuthenticationObj BaseDescriptor
            {
                get
                {
                    return ObjectDescriptors.SsoRoleAuthenticationObj;
                }
            }
            
            /// <summary>
            /// Uses the same rule as the property-value variants, but against
            /// SsoRoleAuthenticationObj. Comparing with ObjectDescriptors.SsoRoleAuthenticationObj
            /// returns true without reaching base.Equals.
            /// </summary>
            protected override bool Equals(ObjectDescriptor other)
            {
                if (!object.ReferenceEquals(other, null) && ((object)this.BaseDescriptor.Id).Equals((object)other.Id))
                {
                    return true;
                }
                return base.Equals(other);
            }
            
            /// <summary>
            /// Role links have no dependency fields, so this set is empty once built.
            /// </summary>
            internal override void InitializeDependencies()
            {
                this.Dependencies = new SsoCustomGroupRole.SsoCustomGroupRoleDependencies();
            }
            
            protected override ObjectDescriptor GetBaseDescriptor()
            {
                return this.BaseDescriptor;
            }
            
            protected override ObjectProperties GetProperties()
            {
                return Properties;
            }
            
            protected override ObjectDependencies GetDependencies()
            {
                return Dependencies;
            }
            
            public sealed class SsoCustomGroupRoleProperties : ObjectProperties
            {
                public readonly PropertyDescriptor IDCombAuthObj;
                
                public readonly PropertyDescriptor IDRole;
                
                internal SsoCustomGroupRoleProperties(PropertyOwnerDescriptor owner)
                    : base(owner)
                {
                    // Here IDCombAuthObj comes first with numbers 1 and 1, whereas in the
                    // property-value records the same name is the second column.
                    this.IDCombAuthObj = RegisterProperty(new PropertyDescriptor("IDCombAuthObj", 1, 1, false, 0, true, owner));
                    this.IDRole = RegisterProperty(new PropertyDescriptor("IDRole", 2, 2, false, 0, true, owner));
                }
            }
            
            public sealed class SsoCustomGroupRoleDependencies : ObjectDependencies
            {
                internal SsoCustomGroupRoleDependencies()
                    : base()
                {
                }
            }
        }

        /// <summary>
        /// Custom user record. It is its own base and registers no parent property, so none of its
        /// columns is treated as a pointer to another record.
        /// </summary>
        public sealed class SsoCustomUser : ObjectDescriptor
        {
            internal SsoCustomUser()
                : base("abd8db1a-ecc4-449e-9c69-f21fae92644e", "abd8db1a-ecc4-449e-9c69-f21fae92644e", "SsoCustomUser", "SsoCustomUser")
            {
                // No RegisterParentProperty call follows, unlike the link and value descriptors,
                // because none of the user's columns refers to another descriptor in this code.
                this.Properties = new SsoCustomUser.SsoCustomUserProperties(PropertiesOwner);
            }
            
            public new SsoCustomUser.SsoCustomUserProperties Properties { get; private set; }
            
            public new SsoCustomUser.SsoCustomUserDependencies Dependencies { get; private set; }
            
            public new SsoCustomUser BaseDescriptor
            {
                get
                {
                    return ObjectDescriptors.SsoCustomUser;
                }
            }
            
            internal override void InitializeDependencies()
            {
                this.Dependencies = new SsoCustomUser.SsoCustomUserDependencies();
            }
            
            protected override ObjectDescriptor GetBaseDescriptor()
            {
                return this.BaseDescriptor;
            }
            
            protected override ObjectProperties GetProperties()
            {
                return Properties;
            }
            
            protected override ObjectDependencies GetDependencies()
            {
                return Dependencies;
            }
            
            public sealed class SsoCustomUserProperties : ObjectProperties
            {
                public readonly PropertyDescriptor Name;
                
                public readonly PropertyDescriptor Description;
                
                public readonly PropertyDescriptor Identifier;
                
                public readonly PropertyDescriptor SSOType;
                
                public readonly PropertyDescriptor AccountDisabled;
                
                public readonly PropertyDescriptor Validity;
                
                /// <summary>
                /// Has the same columns as the custom group without Original. As a result,
                /// Identifier gets 3 and 3 here but 4 and 4 in SsoCustomGroupProperties, and the
                /// later columns shift the same way.
                /// </summary>
                internal SsoCustomUserProperties(PropertyOwnerDescriptor owner)
                    : base(owner)
                {
                    this.Name = RegisterProperty(new PropertyDescriptor("Name", 1, 1, false, 255, true, owner));
                    this.Description = RegisterProperty(new PropertyDescriptor("Description", 2, 2, true, 200, true, owner));
                    this.Identifier = RegisterProperty(new PropertyDescriptor("Identifier", 3, 3, false, 255, true, owner));
                    this.SSOType = RegisterProperty(new PropertyDescriptor("SSOType", 4, 4, false, 0, true, owner));
                    this.AccountDisabled = RegisterProperty(new PropertyDescriptor("AccountDisabled", 5, 5, false, 0, true, owner));
                    this.Validity = RegisterProperty(new PropertyDescriptor("Validity", 6, 6, true, 500, true, owner));
                }
            }
            
            /// <summary>
            /// Mirrors SsoCustomGroupDependencies for users: value and role records are found
            /// through IDCombAuthObj, and manual-group links through IDCustomUser.
            /// </summary>
            public sealed class SsoCustomUserDependencies : ObjectDependencies
            {
                public readonly ObjectDependencyDescriptor SsoCustomUserPropertyValue;
                
                public readonly ObjectDependencyDescriptor SsoCustomUserManualGroup;
                
                public readonly ObjectDependencyDescriptor SsoCustomUserRole;
                
                internal SsoCustomUserDependencies()
                    : base()
                {
                    // The parent key is the inherited Id property, because SsoCustomUserProperties
                    // registers no Id of its own. The child column is the same IDCombAuthObj that
                    // SsoCustomUserPropertyValue registers as its parent property.
                    this.SsoCustomUserPropertyValue = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.SsoCustomUser, ObjectDescriptors.SsoCustomUser.Properties.Id, ObjectDescriptors.SsoCustomUserPropertyValue, ObjectDescriptors.SsoCustomUserPropertyValue.Properties.IDCombAuthObj));
                    this.SsoCustomUserManualGroup = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.SsoCustomUser, ObjectDescriptors.SsoCustomUser.Properties.Id, ObjectDescriptors.SsoCustomUserManualGroup, ObjectDescriptors.SsoCustomUserManualGroup.Properties.IDCustomUser));
                    // Pointing at SsoCustomUserRole rather than SsoCustomGroupRole keeps user and
                    // group role rows apart, even though both use an IDCombAuthObj column.
                    this.SsoCustomUserRole = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.SsoCustomUser, ObjectDescriptors.SsoCustomUser.Properties.Id, ObjectDescriptors.SsoCustomUserRole, ObjectDescriptors.SsoCustomUserRole.Properties.IDCombAuthObj));
                }
            }
        }

        /// <summary>
        /// Link between a custom user and a manual group. It is built like
        /// SsoCustomGroupManualGroup, with IDCustomUser in place of IDCustomGroup, and is likewise
        /// its own base.
        /// </summary>
        public sealed class SsoCustomUserManualGroup : ObjectDescriptor
        {
            internal SsoCustomUserManualGroup()
                : base("284f65ef-053e-40d5-94a3-09f9f190815a", "284f65ef-053e-40d5-94a3-09f9f190815a", "SsoCustomUserManualGroup", "SsoCustomUserManualGroup")
            {
                this.Properties = new SsoCustomUserManualGroup.SsoCustomUserManualGroupProperties(PropertiesOwner);
                // Both columns become parents. The dependencies that use them are
                // SsoCustomUserDependencies.SsoCustomUserManualGroup through IDCustomUser and
                // SsoManualGroupDependencies.SsoCustomUserManualGroup through IDManualGroup.
                RegisterParentProperty(Properties.IDCustomUser);
                RegisterParentProperty(Properties.IDManualGroup);
            }
            
            public new SsoCustomUserManualGroup.SsoCustomUserManualGroupProperties Properties { get; private set; }
            
            public new SsoCustomUserManualGroup.SsoCustomUserManualGroupDependencies Dependencies { get; private set; }
            
            public new SsoCustomUserManualGroup BaseDescriptor
            {
                get
                {
                    return ObjectDescriptors.SsoCustomUserManualGroup;
                }
            }
            
            internal override void InitializeDependencies()
            {
                this.Dependencies = new SsoCustomUserManualGroup.SsoCustomUserManualGroupDependencies();
            }
            
            protected override ObjectDescriptor GetBaseDescriptor()
            {
                return this.BaseDescriptor;
            }
            
            protected override ObjectProperties GetProperties()
            {
                return Properties;
            }
            
            protected override ObjectDependencies GetDependencies()
            {
                return Dependencies;
            }
            
            public sealed class SsoCustomUserManualGroupProperties : ObjectProperties
            {
                public readonly PropertyDescriptor IDCustomUser;
                
                public readonly PropertyDescriptor IDManualGroup;
                
                internal SsoCustomUserManualGroupProperties(PropertyOwnerDescriptor owner)
                    : base(owner)
                {
                    // The column names and arguments match the custom-group link, apart from the
                    // first column's name.
                    this.IDCustomUser = RegisterProperty(new PropertyDescriptor("IDCustomUser", 1, 1, false, 0, true, owner));
                    this.IDManualGroup = RegisterProperty(new PropertyDescriptor("IDManualGroup", 2, 2, false, 0, true, owner));
                }
            }
            
            public sealed class SsoCustomUserManualGroupDependencies : ObjectDependencies
            {
                internal SsoCustomUserManualGroupDependencies()
                    : base()
                {
                }
            }
        }

        /// <summary>
        /// Custom-user variant of SsoPropertyValue. Apart from its own identifier and names it has
        /// the same layout as SsoCustomGroupPropertyValue, including the shared second constructor
        /// string.
        /// </summary>
        public sealed class SsoCustomUserPropertyValue : ObjectDescriptor
        {
            internal SsoCustomUserPropertyValue()
                : base("7af6478d-fe3c-5697-aa98-1d24222fcb25", "a4a1d81b-38f6-48c9-b287-6db0dca25946", "SsoCustomUserPropertyValue", "SsoPropertyValue")
            {
                this.Properties = new SsoCustomUserPropertyValue.SsoCustomUserPropertyValueProperties(PropertiesOwner);
                // Properties has to exist before this call, which registers the owner column as
                // the only parent.
                RegisterParentProperty(Properties.IDCombAuthObj);
            }
            
            public new SsoCustomUserPropertyValue.SsoCustomUserPropertyValueProperties Properties { get; private set; }
            
            public new SsoCustomUserPropertyValue.SsoCustomUserPropertyValueDependencies Dependencies { get; private set; }
            
            public new SsoPropertyValue BaseDescriptor
            {
                get
                {
                    return ObjectDescriptors.SsoPropertyValue;
                }
            }
            
            /// <summary>
            /// Counts as equal to the SsoPropertyValue descriptor by Id; a null argument goes
            /// straight to the inherited comparison.
            /// </summary>
            protected override bool Equals(ObjectDescriptor other)
            {
                if (!object.ReferenceEquals(other, null) && ((object)this.BaseDescriptor.Id).Equals((object)other.Id))
                {
                    return true;
                }
                return base.Equals(other);
            }
            
            /// <summary>
            /// Returns true for the same reason as the other value descriptors: this record carries
            /// XmlValue and BinaryValue.
            /// </summary>
            public override bool HasLazyLoadingProperties
            {
                get
                {
                    return true;
                }
            }
            
            internal override void InitializeDependencies()
            {
                this.Dependencies = new SsoCustomUserPropertyValue.SsoCustomUserPropertyValueDependencies();
            }
            
            protected override ObjectDescriptor GetBaseDescriptor()
            {
                return this.BaseDescriptor;
            }
            
            protected override ObjectProperties GetProperties()
            {
                return Properties;
            }
            
            protected override ObjectDependencies GetDependencies()
            {
                return Dependencies;
            }
            
            public sealed class SsoCustomUserPropertyValueProperties : ObjectProperties
            {
                public readonly PropertyDescriptor IDSsoPropertyDefinition;
                
                public readonly PropertyDescriptor IDCombAuthObj;
                
                public readonly PropertyDescriptor StringValue;
                
                public readonly PropertyDescriptor XmlValue;
                
                public readonly PropertyDescriptor BinaryValue;
                
                internal SsoCustomUserPropertyValueProperties(PropertyOwnerDescriptor owner)
                    : base(owner)
                {
                    // The layout is identical to the custom-group variant: the definition column
                    // and the owner column first, then value columns numbered 11, 12, 13 in the
                    // first slot and 3, 4, 5 in the second.
                    this.IDSsoPropertyDefinition = RegisterProperty(new PropertyDescriptor("IDSsoPropertyDefinition", 1, 1, false, 0, true, owner));
                    this.IDCombAuthObj = RegisterProperty(new PropertyDescriptor("IDCombAuthObj", 2, 2, false, 0, true, owner));
                    this.StringValue = RegisterProperty(new PropertyDescriptor("StringValue", 11, 3, true, 2000, true, owner));
                    this.XmlValue = RegisterProperty(new PropertyDescriptor("XmlValue", 12, 4, true, 1073741823, true, owner));
                    this.BinaryValue = RegisterProperty(new PropertyDescriptor("BinaryValue", 13, 5, true, System.Int32.MaxValue, true, owner));
                }
            }
            
            public sealed class SsoCustomUserPropertyValueDependencies : ObjectDependencies
            {
                internal SsoCustomUserPropertyValueDependencies()
                    : base()
                {
                }
            }
        }

        /// <summary>
        /// Custom-user variant of SsoRoleAuthenticationObj. It shares its second constructor string
        /// and its column layout with SsoCustomGroupRole.
        /// </summary>
        public sealed class SsoCustomUserRole : ObjectDescriptor
        {
            internal SsoCustomUserRole()
                : base("04434906-d71f-5c06-8a0c-b0e071aa5cff", "c5164007-2299-4b54-b074-886bce048726", "SsoCustomUserRole", "SsoRoleAuthenticationObj")
            {
                this.Properties = new SsoCustomUserRole.SsoCustomUserRoleProperties(PropertiesOwner);
                // Registers the owner column first and the role column second, the same order as
                // their property numbers.
                RegisterParentProperty(Properties.IDCombAuthObj);
                RegisterParentProperty(Properties.IDRole);
            }
            
            public new SsoCustomUserRole.SsoCustomUserRoleProperties Properties { get; private set; }
            
            public new SsoCustomUserRole.SsoCustomUserRoleDependencies Dependencies { get; private set; }
            
            public new SsoRoleAuthenticationObj BaseDescriptor
            {
                get
                {
                    return ObjectDescriptors.SsoRoleAuthenticationObj;
                }
            }
            
            /// <summary>
            /// Matches ObjectDescriptors.SsoRoleAuthenticationObj by Id before deferring to the
            /// inherited Equals.
            /// </summary>
            protected override bool Equals(ObjectDescriptor other)
            {
                if (!object.ReferenceEquals(other, null) && ((object)this.BaseDescriptor.Id).Equals((object)other.Id))
                {
                    return true;
                }
                return base.Equals(other);
            }
            
            internal override void InitializeDependencies()
            {
                this.Dependencies = new SsoCustomUserRole.SsoCustomUserRoleDependencies();
            }
            
            protected override ObjectDescriptor GetBaseDescriptor()
            {
                return this.BaseDescriptor;
            }
            
            protected override ObjectProperties GetProperties()
            {
                return Properties;
            }
            
            protected override ObjectDependencies GetDependencies()
            {
                return Dependencies;
            }
            
            public sealed class SsoCustomUserRoleProperties : ObjectProperties
            {
                public readonly PropertyDescriptor IDCombAuthObj;
                
                public readonly PropertyDescriptor IDRole;
                
                internal SsoCustomUserRoleProperties(PropertyOwnerDescriptor owner)
                    : base(owner)
                {
                    // IDCombAuthObj here is the column that
                    // SsoCustomUserDependencies.SsoCustomUserRole joins to the user's Id.
                    this.IDCombAuthObj = RegisterProperty(new PropertyDescriptor("IDCombAuthObj", 1, 1, false, 0, true, owner));
                    this.IDRole = RegisterProperty(new PropertyDescriptor("IDRole", 2, 2, false, 0, true, owner));
                }
            }
            
            public sealed class SsoCustomUserRoleDependencies : ObjectDependencies
            {
                internal SsoCustomUserRoleDependencies()
                    : base()
                {
                }
            }
        }

        /// <summary>
        /// Property values that belong to no owner. It has no IDCombAuthObj column, registers no
        /// parent property and is its own base, so it keeps the inherited Equals.
        /// </summary>
        public sealed class SsoGlobalPropertyValue : ObjectDescriptor
        {
            internal SsoGlobalPropertyValue()
                : base("31aa0be1-6301-4313-91c6-7d0aafef0bc0", "31aa0be1-6301-4313-91c6-7d0aafef0bc0", "SsoGlobalPropertyValue", "SsoGlobalPropertyValue")
            {
                this.Properties = new SsoGlobalPropertyValue.SsoGlobalPropertyValueProperties(PropertiesOwner);
            }
            
            public new SsoGlobalPropertyValue.SsoGlobalPropertyValueProperties Properties { get; private set; }
            
            public new SsoGlobalPropertyValue.SsoGlobalPropertyValueDependencies Dependencies { get; private set; }
            
            public new SsoGlobalPropertyValue BaseDescriptor
            {
                get
                {
                    return ObjectDescriptors.SsoGlobalPropertyValue;
                }
            }
            
            /// <summary>
            /// Returns true like the owner-bound value descriptors, since this record also carries
            /// XmlValue and BinaryValue.
            /// </summary>
            public override bool HasLazyLoadingProperties
            {
                get
                {
                    return true;
                }
            }
            
            internal override void InitializeDependencies()
            {
                this.Dependencies = new SsoGlobalPropertyValue.SsoGlobalPropertyValueDependencies();
            }
            
            protected override ObjectDescriptor GetBaseDescriptor()
            {
                return this.BaseDescriptor;
            }
            
            protected override ObjectProperties GetProperties()
            {
                return Properties;
            }
            
            protected override ObjectDependencies GetDependencies()
            {
                return Dependencies;
            }
            
            public sealed class SsoGlobalPropertyValueProperties : ObjectProperties
            {
                public readonly PropertyDescriptor IDSsoPropertyDefinition;
                
                public readonly PropertyDescriptor StringValue;
                
                public readonly PropertyDescriptor XmlValue;
                
                public readonly PropertyDescriptor BinaryValue;
                
                internal SsoGlobalPropertyValueProperties(PropertyOwnerDescriptor owner)
                    : base(owner)
                {
                    // Without the owner column every value column moves up one place. StringValue
                    // is 2 and 2 here but 11 and 3 in the owner variants, and the jump to 11 in
                    // the first number happens at XmlValue instead.
                    this.IDSsoPropertyDefinition = RegisterProperty(new PropertyDescriptor("IDSsoPropertyDefinition", 1, 1, false, 0, true, owner));
                    this.StringValue = RegisterProperty(new PropertyDescriptor("StringValue", 2, 2, true, 2000, true, owner));
                    this.XmlValue = RegisterProperty(new PropertyDescriptor("XmlValue", 11, 3, true, 1073741823, true, owner));
                    this.BinaryValue = RegisterProperty(new PropertyDescriptor("BinaryValue", 12, 4, true, System.Int32.MaxValue, true, owner));
                }
            }
            
            public sealed class SsoGlobalPropertyValueDependencies : ObjectDependencies
            {
                internal SsoGlobalPropertyValueDependencies()
                    : base()
                {
                }
            }
        }

        /// <summary>
        /// Manual groups form a tree: IDParentManualGroup is registered as a parent property of the
        /// group itself, and a dependency below joins it back to SsoManualGroup.Id.
        /// </summary>
        public sealed class SsoManualGroup : ObjectDescriptor
        {
            internal SsoManualGroup()
                : base("f4a59fd6-62b6-4cc3-8ff6-1a05706fc17b", "f4a59fd6-62b6-4cc3-8ff6-1a05706fc17b", "SsoManualGroup", "SsoManualGroup")
            {
                this.Properties = new SsoManualGroup.SsoManualGroupProperties(PropertiesOwner);
                // Properties is assigned on the line before, so IDParentManualGroup exists when it
                // is registered as the only parent column.
                RegisterParentProperty(Properties.IDParentManualGroup);
            }
            
            public new SsoManualGroup.SsoManualGroupProperties Properties { get; private set; }
            
            public new SsoManualGroup.SsoManualGroupDependencies Dependencies { get; private set; }
            
            public new SsoManualGroup BaseDescriptor
            {
                get
                {
                    return ObjectDescriptors.SsoManualGroup;
                }
            }
            
            internal override void InitializeDependencies()
            {
                this.Dependencies = new SsoManualGroup.SsoManualGroupDependencies();
            }
            
            protected override ObjectDescriptor GetBaseDescriptor()
            {
                return this.BaseDescriptor;
            }
            
            protected override ObjectProperties GetProperties()
            {
                return Properties;
            }
            
            protected override ObjectDependencies GetDependencies()
            {
                return Dependencies;
            }
            
            public sealed class SsoManualGroupProperties : ObjectProperties
            {
                public readonly PropertyDescriptor Name;
                
                public readonly PropertyDescriptor Description;
                
                public readonly PropertyDescriptor IDParentManualGroup;
                
                public readonly PropertyDescriptor AccountDisabled;
                
                public readonly PropertyDescriptor Validity;
                
                internal SsoManualGroupProperties(PropertyOwnerDescriptor owner)
                    : base(owner)
                {
                    // Name passes 50 as the fifth argument, against 255 for custom users and
                    // groups. IDParentManualGroup is the only ID column here that passes true as
                    // the fourth argument.
                    this.Name = RegisterProperty(new PropertyDescriptor("Name", 1, 1, false, 50, true, owner));
                    this.Description = RegisterProperty(new PropertyDescriptor("Description", 2, 2, true, 200, true, owner));
                    this.IDParentManualGroup = RegisterProperty(new PropertyDescriptor("IDParentManualGroup", 3, 3, true, 0, true, owner));
                    this.AccountDisabled = RegisterProperty(new PropertyDescriptor("AccountDisabled", 4, 4, false, 0, true, owner));
                    this.Validity = RegisterProperty(new PropertyDescriptor("Validity", 5, 5, true, 500, true, owner));
                }
            }
            
            /// <summary>
            /// Collects every record that points at a manual group: its property values, both
            /// custom link types, its roles, manual-user links and child manual groups.
            /// </summary>
            public sealed class SsoManualGroupDependencies : ObjectDependencies
            {
                public readonly ObjectDependencyDescriptor SsoManualGroupPropertyValue;
                
                public readonly ObjectDependencyDescriptor SsoCustomGroupManualGroup;
                
                public readonly ObjectDependencyDescriptor SsoCustomUserManualGroup;
                
                public readonly ObjectDependencyDescriptor SsoManualGroupRole;
                
                public readonly ObjectDependencyDescriptor SsoManualUserManualGroup;
                
                public readonly ObjectDependencyDescriptor SsoManualGroup;
                
                internal SsoManualGroupDependencies()
                    : base()
                {
                    // The manual group's property values join through IDCombAuthObj, the same
                    // column name the custom user and group variants use.
                    this.SsoManualGroupPropertyValue = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.SsoManualGroup, ObjectDescriptors.SsoManualGroup.Properties.Id, ObjectDescriptors.SsoManualGroupPropertyValue, ObjectDescriptors.SsoManualGroupPropertyValue.Properties.IDCombAuthObj));
                    // Uses the IDManualGroup side of the custom-group link, whereas
                    // SsoCustomGroupDependencies uses the IDCustomGroup side of the same record.
                    this.SsoCustomGroupManualGroup = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.SsoManualGroup, ObjectDescriptors.SsoManualGroup.Properties.Id, ObjectDescriptors.SsoCustomGroupManualGroup, ObjectDescriptors.SsoCustomGroupManualGroup.Properties.IDManualGroup));
                    this.SsoCustomUserManualGroup = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.SsoManualGroup, ObjectDescriptors.SsoManualGroup.Properties.Id, ObjectDescriptors.SsoCustomUserManualGroup, ObjectDescriptors.SsoCustomUserManualGroup.Properties.IDManualGroup));
                    this.SsoManualGroupRole = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.SsoManualGroup, ObjectDescriptors.SsoManualGroup.Properties.Id, ObjectDescriptors.SsoManualGroupRole, ObjectDescriptors.SsoManualGroupRole.Properties.IDCombAuthObj));
                    this.SsoManualUserManualGroup = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.SsoManualGroup, ObjectDescriptors.SsoManualGroup.Properties.Id, ObjectDescriptors.SsoManualUserManualGroup, ObjectDescriptors.SsoManualUserManualGroup.Properties.IDManualGroup));
                    // Self-dependency: a group's Id is matched against IDParentManualGroup of
                    // other SsoManualGroup rows, so following it from one group reaches its direct
                    // children. Both the parent and the child descriptor here are the same
                    // registry entry.
                    this.SsoManualGroup = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.SsoManualGroup, ObjectDescriptors.SsoManualGroup.Properties.Id, ObjectDescriptors.SsoManualGroup, ObjectDescriptors.SsoManualGroup.Properties.IDParentManualGroup));
                }
            }
        }

        public sealed partial class SsoManualGroupPropertyValue : ObjectDescriptor
        {
            /// <summary>
            /// Manual-group variant of SsoPropertyValue, constructed like the custom user and group
            /// variants and sharing their second constructor string.
            /// </summary>
            internal SsoManualGroupPropertyValue()
                : base("6ca65121-cf4c-5be5-bf74-bb56e7ee1d16", "a4a1d81b-38f6-48c9-b287-6db0dca25946", "SsoManualGroupPropertyValue", "SsoPropertyValue")
            {
                this.Properties = new SsoManualGroupPropertyValue.SsoManualGroupPropertyValueProperties(PropertiesOwner);
                // This call reads IDCombAuthObj, so the properties object created on the line
                // before must already have set that field.
                RegisterParentProperty(Properties.IDCombAuthObj);
            }
            
            public new SsoManualGroupPropertyValue.SsoManualGroupPropertyValueProperties Properties { get; private set; }
            
            public new SsoManualGroupPropertyValue.SsoManualGroupPropertyValueDependencies Dependencies { get; private set; }
            
            public new SsoPropertyValue BaseDescriptor
            {
                get
                {
                    return ObjectDescriptors.SsoPropertyValue;
                }
            }
            
            /// <summary>
            /// Compares equal to the SsoPropertyValue descriptor by Id, as the other owner variants
            /// do.
            /// </summary>
            protected override bool Equals(ObjectDescriptor other)
            {
                if (!object.ReferenceEquals(other, null) && ((object)this.BaseDescriptor.Id).Equals((object)other.Id))
                {
                    return true;
                }
                return base.Equals(other);
            }
            
            /// <summary>
            /// Returns true like every descriptor here that carries XmlValue and BinaryValue.
            /// </summary>
            public override bool HasLazyLoadingProperties
            {
                get
                {
                    return true;
                }
            }
            
            /// <summary>
            /// Builds the empty dependency set; the link to the owning group is declared on
            /// SsoManualGroupDependencies instead.
            /// </summary>
            internal override void InitializeDependencies()
            {
                this.Dependencies = new SsoManualGroupPropertyValue.SsoManualGroupPropertyValueDependencies();
            }
            
            protected override ObjectDescriptor GetBaseDescriptor()
            {
                return this.BaseDescriptor;
            }
            
            protected override ObjectProperties GetProperties()
            {
                return Properties;
            }
            
            protected override ObjectDependencies GetDependencies()
            {
                return Dependencies;
            }
            
            public sealed partial class SsoManualGroupPropertyValueProperties : ObjectProperties
            {
                /// <summary>
                /// The same five column fields as the other owner variants. The constructor called
                /// from SsoManualGroupPropertyValue has to assign them before
                /// RegisterParentProperty reads IDCombAuthObj.
                /// </summary>
                public readonly PropertyDescriptor IDSsoPropertyDefinition;
                
                /// <summary>
                /// SsoManualGroupDependencies.SsoManualGroupPropertyValue joins this column to the
                /// manual group's Id.
                /// </summary>
                public readonly PropertyDescriptor IDCombAuthObj;
                
                public readonly PropertyDescriptor StringValue;
                
                public readonly PropertyDescriptor XmlValue;
                
                public readonly PropertyDescriptor BinaryValue;
            }
        }
    }
}
