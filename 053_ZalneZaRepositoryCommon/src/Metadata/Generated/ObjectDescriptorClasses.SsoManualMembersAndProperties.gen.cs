/*
 * Defines the metadata for a family of persistent object types. Each nested ObjectDescriptor
 * subclass passes two GUIDs, its own name and a base name to the ObjectDescriptor constructor. It
 * then builds its Properties set from PropertiesOwner and marks key entries with
 * RegisterParentProperty. Dependencies are not built in the constructors. InitializeDependencies
 * creates them in a later call, and it must run only once every descriptor it reads through the
 * static ObjectDescriptors members, and their Properties, already exists; until then Dependencies
 * and GetDependencies give null. GetBaseDescriptor, GetProperties and GetDependencies hand the
 * typed members to the base class, while the role and property-value descriptors override Equals
 * so that they match their base descriptor by Id.
 */
namespace ZalneZa.Repository.Common.Metadata.Generated
{
    #region ObjectDescriptors

    public static partial class ObjectDescriptorClasses
    {
        public sealed partial class SsoManualGroupPropertyValue
            : ObjectDescriptor
        {
            public sealed partial class SsoManualGroupPropertyValueProperties
                : ObjectProperties
            {
                /// <summary>
                /// Registers the same five entries, with the same arguments in the same order, as
                /// SsoManualUserPropertyValueProperties and SsoPropertyValueProperties, so the
                /// three property-value layouts match argument for argument.
                /// </summary>
                internal SsoManualGroupPropertyValueProperties(PropertyOwnerDescriptor owner)
                    : base(owner)
                {
                    // The third argument counts registration order from 1. The second one can
                    // differ from it: both are 1 here, but StringValue below passes 11 and 3.
                    IDSsoPropertyDefinition = RegisterProperty(new PropertyDescriptor("IDSsoPropertyDefinition", 1, 1, false, 0, true, owner));
                    IDCombAuthObj = RegisterProperty(new PropertyDescriptor("IDCombAuthObj", 2, 2, false, 0, true, owner));
                    // The fifth argument is 2000 here. XmlValue passes 1073741823 (2^30 − 1) and
                    // BinaryValue passes 2147483647 (int.MaxValue).
                    StringValue = RegisterProperty(new PropertyDescriptor("StringValue", 11, 3, true, 2000, true, owner));
                    XmlValue = RegisterProperty(new PropertyDescriptor("XmlValue", 12, 4, true, 1073741823, true, owner));
                    BinaryValue = RegisterProperty(new PropertyDescriptor("BinaryValue", 13, 5, true, 2147483647, true, owner));
                }
            }

            /// <summary>
            /// Registers no dependency, so this set stays empty once created.
            /// </summary>
            public sealed class SsoManualGroupPropertyValueDependencies : ObjectDependencies
            {
                internal SsoManualGroupPropertyValueDependencies()
                    : base()
                {
                }
            }
        }

        /// <summary>
        /// Describes a link keyed by IDCombAuthObj and IDRole whose base descriptor is
        /// SsoRoleAuthenticationObj rather than itself. SsoManualUserRole passes the same second
        /// GUID and base name, so both role descriptors share that base.
        /// </summary>
        public sealed class SsoManualGroupRole
            : ObjectDescriptor
        {
            /// <summary>
            /// Unlike self-based descriptors such as SsoManualUser, the two GUIDs differ here and
            /// the last name refers to another descriptor.
            /// </summary>
            internal SsoManualGroupRole()
                : base("b47d9beb-6176-5d85-b251-84d2c14fe31f", "c5164007-2299-4b54-b074-886bce048726", "SsoManualGroupRole", "SsoRoleAuthenticationObj")
            {
                // Properties must be assigned before the RegisterParentProperty calls, because
                // they read its fields and would throw on a null Properties.
                Properties = new ObjectDescriptorClasses.SsoManualGroupRole.SsoManualGroupRoleProperties(PropertiesOwner);
                // Both key entries of the link become parent properties, IDCombAuthObj first and
                // then IDRole.
                RegisterParentProperty(Properties.IDCombAuthObj);
                RegisterParentProperty(Properties.IDRole);
            }

            /// <summary>
            /// Set once in the constructor. The private setter keeps outside code from replacing
            /// the set.
            /// </summary>
            public ObjectDescriptorClasses.SsoManualGroupRole.SsoManualGroupRoleProperties Properties { get; private set; }

            /// <summary>
            /// Stays null until InitializeDependencies runs.
            /// </summary>
            public ObjectDescriptorClasses.SsoManualGroupRole.SsoManualGroupRoleDependencies Dependencies { get; private set; }

            /// <summary>
            /// Reads the shared SsoRoleAuthenticationObj instance from ObjectDescriptors on every
            /// call instead of storing it, so constructing this descriptor does not need that
            /// instance to exist yet.
            /// </summary>
            public ObjectDescriptorClasses.SsoRoleAuthenticationObj BaseDescriptor { get { return ObjectDescriptors.SsoRoleAuthenticationObj; } }

            /// <summary>
            /// Treats any descriptor whose Id equals the base descriptor's Id as equal. For
            /// example, with other = ObjectDescriptors.SsoRoleAuthenticationObj the first test
            /// gives true, so this role descriptor compares equal to its base.
            /// </summary>
            protected override bool Equals(ObjectDescriptor other)
            {
                // The null test must come first, because reading other.Id on a null reference
                // would throw.
                if (!object.ReferenceEquals(other, null) && BaseDescriptor.Id.Equals(other.Id))
                    return true;

                // Every case the first test does not settle, null included, is decided by
                // ObjectDescriptor's own comparison.
                return base.Equals(other);
            }

            /// <summary>
            /// Runs separately from the constructor. This type registers no links, so after the
            /// call the set is empty but not null.
            /// </summary>
            internal override void InitializeDependencies()
            {
                Dependencies = new ObjectDescriptorClasses.SsoManualGroupRole.SsoManualGroupRoleDependencies();
            }

            /// <summary>
            /// Hands the base class the SsoRoleAuthenticationObj descriptor, not this one, so
            /// base-class logic that asks for the base sees the shared role descriptor.
            /// </summary>
            protected override ObjectDescriptor GetBaseDescriptor()
            {
                return BaseDescriptor;
            }

            protected override ObjectProperties GetProperties()
            {
                return Properties;
            }

            /// <summary>
            /// Returns null if called before InitializeDependencies.
            /// </summary>
            protected override ObjectDependencies GetDependencies()
            {
                return Dependencies;
            }

            /// <summary>
            /// Each field is readonly and filled once, in the constructor, from RegisterProperty's
            /// return value.
            /// </summary>
            public sealed class SsoManualGroupRoleProperties
                : ObjectProperties
            {
                public readonly PropertyDescriptor IDCombAuthObj;
                public readonly PropertyDescriptor IDRole;

                internal SsoManualGroupRoleProperties(PropertyOwnerDescriptor owner)
                    : base(owner)
                {
                    // Both keys pass false and 0 as the fourth and fifth arguments. The
                    // Description entries in this file pass true and 200 instead.
                    IDCombAuthObj = RegisterProperty(new PropertyDescriptor("IDCombAuthObj", 1, 1, false, 0, true, owner));
                    IDRole = RegisterProperty(new PropertyDescriptor("IDRole", 2, 2, false, 0, true, owner));
                }
            }

            /// <summary>
            /// Empty set: this type is never the parent side of a registered link.
            /// </summary>
            public sealed class SsoManualGroupRoleDependencies : ObjectDependencies
            {
                internal SsoManualGroupRoleDependencies()
                    : base()
                {
                }
            }
        }

        /// <summary>
        /// Self-based descriptor: both GUIDs and both names are its own. Its Dependencies link a
        /// user's Id to three child descriptors: property values, group memberships and roles.
        /// </summary>
        public sealed class SsoManualUser
            : ObjectDescriptor
        {
            internal SsoManualUser()
                : base("b4769ab8-6f13-42c6-a5c6-6ff40f17cd63", "b4769ab8-6f13-42c6-a5c6-6ff40f17cd63", "SsoManualUser", "SsoManualUser")
            {
                // No RegisterParentProperty call follows, so none of this type's entries is marked
                // as a parent key.
                Properties = new ObjectDescriptorClasses.SsoManualUser.SsoManualUserProperties(PropertiesOwner);
            }

            public ObjectDescriptorClasses.SsoManualUser.SsoManualUserProperties Properties { get; private set; }

            public ObjectDescriptorClasses.SsoManualUser.SsoManualUserDependencies Dependencies { get; private set; }

            /// <summary>
            /// Returns the instance held by ObjectDescriptors rather than this.
            /// </summary>
            public ObjectDescriptorClasses.SsoManualUser BaseDescriptor { get { return ObjectDescriptors.SsoManualUser; } }

            /// <summary>
            /// Always true for this type. Like the other descriptors here that return true, it
            /// registers an entry with a large fifth argument (PasswordHistory, 1073741823).
            /// </summary>
            public override bool HasLazyLoadingProperties { get { return true; } }

            /// <summary>
            /// Must run only after ObjectDescriptors exposes SsoManualUser,
            /// SsoManualUserPropertyValue, SsoManualUserManualGroup and SsoManualUserRole, because
            /// the dependency constructor reads all four and their Properties.
            /// </summary>
            internal override void InitializeDependencies()
            {
                Dependencies = new ObjectDescriptorClasses.SsoManualUser.SsoManualUserDependencies();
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

            /// <summary>
            /// Declares twelve entries, and the constructor registers them in field order with
            /// third arguments 1 to 12.
            /// </summary>
            public sealed class SsoManualUserProperties
                : ObjectProperties
            {
                public readonly PropertyDescriptor Name;
                public readonly PropertyDescriptor Description;
                public readonly PropertyDescriptor Password;
                public readonly PropertyDescriptor PasswordDate;
                public readonly PropertyDescriptor ForcePasswordChange;
                public readonly PropertyDescriptor PasswordLifetimeCheckDisabled;
                public readonly PropertyDescriptor AccountDisabled;
                public readonly PropertyDescriptor BadLoginCount;
                public readonly PropertyDescriptor Culture;
                public readonly PropertyDescriptor Validity;
                public readonly PropertyDescriptor UserSecurity;
                public readonly PropertyDescriptor PasswordHistory;

                internal SsoManualUserProperties(PropertyOwnerDescriptor owner)
                    : base(owner)
                {
                    // Every Name entry in this file passes false and 50. The Description entry on
                    // the next line passes true and 200, the same pair every Description here
                    // uses.
                    Name = RegisterProperty(new PropertyDescriptor("Name", 1, 1, false, 50, true, owner));
                    Description = RegisterProperty(new PropertyDescriptor("Description", 2, 2, true, 200, true, owner));
                    Password = RegisterProperty(new PropertyDescriptor("Password", 3, 3, true, 2000, true, owner));
                    // PasswordDate through BadLoginCount pass false and 0, the same pair the ID
                    // entries use.
                    PasswordDate = RegisterProperty(new PropertyDescriptor("PasswordDate", 4, 4, false, 0, true, owner));
                    ForcePasswordChange = RegisterProperty(new PropertyDescriptor("ForcePasswordChange", 5, 5, false, 0, true, owner));
                    PasswordLifetimeCheckDisabled = RegisterProperty(new PropertyDescriptor("PasswordLifetimeCheckDisabled", 6, 6, false, 0, true, owner));
                    AccountDisabled = RegisterProperty(new PropertyDescriptor("AccountDisabled", 7, 7, false, 0, true, owner));
                    BadLoginCount = RegisterProperty(new PropertyDescriptor("BadLoginCount", 8, 8, false, 0, true, owner));
                    // Culture, Validity and UserSecurity pass true with bounds of 20, 500 and 500.
                    Culture = RegisterProperty(new PropertyDescriptor("Culture", 9, 9, true, 20, true, owner));
                    Validity = RegisterProperty(new PropertyDescriptor("Validity", 10, 10, true, 500, true, owner));
                    UserSecurity = RegisterProperty(new PropertyDescriptor("UserSecurity", 11, 11, true, 500, true, owner));
                    // PasswordHistory breaks the pattern of equal second and third arguments. It
                    // passes 20 and 12, where every entry above passes the same number twice.
                    PasswordHistory = RegisterProperty(new PropertyDescriptor("PasswordHistory", 20, 12, true, 1073741823, true, owner));
                }
            }

            /// <summary>
            /// Holds the three links in which a user is the parent. Each is built from other
            /// descriptors, so this class can only be constructed through InitializeDependencies.
            /// </summary>
            public sealed class SsoManualUserDependencies : ObjectDependencies
            {
                public readonly ObjectDependencyDescriptor SsoManualUserPropertyValue;
                public readonly ObjectDependencyDescriptor SsoManualUserManualGroup;
                public readonly ObjectDependencyDescriptor SsoManualUserRole;

                /// <summary>
                /// Id is not among the fields SsoManualUserProperties declares, so it is inherited
                /// from ObjectProperties.
                /// </summary>
                internal SsoManualUserDependencies()
                    : base()
                {
                    // Each ObjectDependencyDescriptor pairs the parent descriptor and its Id entry
                    // with the child descriptor and the child entry that holds that Id. Here
                    // SsoManualUser.Id pairs with SsoManualUserPropertyValue.IDCombAuthObj, the
                    // entry that descriptor registers as its parent property.
                    SsoManualUserPropertyValue = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.SsoManualUser, ObjectDescriptors.SsoManualUser.Properties.Id, ObjectDescriptors.SsoManualUserPropertyValue, ObjectDescriptors.SsoManualUserPropertyValue.Properties.IDCombAuthObj));
                    // The membership link uses IDManualUser, the first of the two parent entries
                    // SsoManualUserManualGroup registers. IDManualGroup is not linked from this
                    // type.
                    SsoManualUserManualGroup = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.SsoManualUser, ObjectDescriptors.SsoManualUser.Properties.Id, ObjectDescriptors.SsoManualUserManualGroup, ObjectDescriptors.SsoManualUserManualGroup.Properties.IDManualUser));
                    // The role link uses an entry with the same name, IDCombAuthObj, but on
                    // SsoManualUserRole rather than on the property-value descriptor above.
                    SsoManualUserRole = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.SsoManualUser, ObjectDescriptors.SsoManualUser.Properties.Id, ObjectDescriptors.SsoManualUserRole, ObjectDescriptors.SsoManualUserRole.Properties.IDCombAuthObj));
                }
            }
        }

        /// <summary>
        /// Self-based link descriptor with a user key and a group key, both registered as parent
        /// properties. It has no Equals override, so it compares only through ObjectDescriptor's
        /// own rule.
        /// </summary>
        public sealed class SsoManualUserManualGroup
            : ObjectDescriptor
        {
            internal SsoManualUserManualGroup()
                : base("4219f15a-d834-444e-b6b1-7c28b2d34481", "4219f15a-d834-444e-b6b1-7c28b2d34481", "SsoManualUserManualGroup", "SsoManualUserManualGroup")
            {
                Properties = new ObjectDescriptorClasses.SsoManualUserManualGroup.SsoManualUserManualGroupProperties(PropertiesOwner);
                // The user key is registered before the group key. SsoManualUserDependencies
                // refers to IDManualUser as the child side of its membership link.
                RegisterParentProperty(Properties.IDManualUser);
                RegisterParentProperty(Properties.IDManualGroup);
            }

            public ObjectDescriptorClasses.SsoManualUserManualGroup.SsoManualUserManualGroupProperties Properties { get; private set; }

            public ObjectDescriptorClasses.SsoManualUserManualGroup.SsoManualUserManualGroupDependencies Dependencies { get; private set; }

            public ObjectDescriptorClasses.SsoManualUserManualGroup BaseDescriptor { get { return ObjectDescriptors.SsoManualUserManualGroup; } }

            internal override void InitializeDependencies()
            {
                // The set is empty: no descriptor depends on a membership row here.
                Dependencies = new ObjectDescriptorClasses.SsoManualUserManualGroup.SsoManualUserManualGroupDependencies();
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

            public sealed class SsoManualUserManualGroupProperties
                : ObjectProperties
            {
                public readonly PropertyDescriptor IDManualUser;
                public readonly PropertyDescriptor IDManualGroup;

                internal SsoManualUserManualGroupProperties(PropertyOwnerDescriptor owner)
                    : base(owner)
                {
                    // The two keys take ordinals 1 and 2 and pass 0 as the fifth argument.
                    IDManualUser = RegisterProperty(new PropertyDescriptor("IDManualUser", 1, 1, false, 0, true, owner));
                    IDManualGroup = RegisterProperty(new PropertyDescriptor("IDManualGroup", 2, 2, false, 0, true, owner));
                }
            }

            public sealed class SsoManualUserManualGroupDependencies : ObjectDependencies
            {
                internal SsoManualUserManualGroupDependencies()
                    : base()
                {
                }
            }
        }

        /// <summary>
        /// Per-user property value whose base is SsoPropertyValue. Its second GUID and last name
        /// are the ones SsoPropertyValue passes for itself, and its entries match
        /// SsoPropertyValueProperties argument for argument.
        /// </summary>
        public sealed class SsoManualUserPropertyValue
            : ObjectDescriptor
        {
            internal SsoManualUserPropertyValue()
                : base("815233b2-10f9-5503-a182-c277389a52a6", "a4a1d81b-38f6-48c9-b287-6db0dca25946", "SsoManualUserPropertyValue", "SsoPropertyValue")
            {
                Properties = new ObjectDescriptorClasses.SsoManualUserPropertyValue.SsoManualUserPropertyValueProperties(PropertiesOwner);
                // Only IDCombAuthObj becomes a parent entry; IDSsoPropertyDefinition is not
                // registered as one. That entry holds the SsoManualUser Id, as the first link in
                // SsoManualUserDependencies shows.
                RegisterParentProperty(Properties.IDCombAuthObj);
            }

            public ObjectDescriptorClasses.SsoManualUserPropertyValue.SsoManualUserPropertyValueProperties Properties { get; private set; }

            public ObjectDescriptorClasses.SsoManualUserPropertyValue.SsoManualUserPropertyValueDependencies Dependencies { get; private set; }

            /// <summary>
            /// Typed as SsoPropertyValue, so callers reach the base descriptor's Properties without
            /// a cast.
            /// </summary>
            public ObjectDescriptorClasses.SsoPropertyValue BaseDescriptor { get { return ObjectDescriptors.SsoPropertyValue; } }

            /// <summary>
            /// Pairs with SsoPropertyValue.Equals, which checks the other direction, so equality
            /// holds both ways. Here BaseDescriptor.Id matches other.Id when other is
            /// SsoPropertyValue; there, Id matches other.BaseDescriptor.Id when other is this type.
            /// </summary>
            protected override bool Equals(ObjectDescriptor other)
            {
                if (!object.ReferenceEquals(other, null) && BaseDescriptor.Id.Equals(other.Id))
                    return true;

                return base.Equals(other);
            }

            /// <summary>
            /// XmlValue and BinaryValue carry the large fifth arguments, as in the other
            /// descriptors that return true.
            /// </summary>
            public override bool HasLazyLoadingProperties { get { return true; } }

            internal override void InitializeDependencies()
            {
                // Empty set: a user property value is only ever the child side, through the link
                // in SsoManualUserDependencies.
                Dependencies = new ObjectDescriptorClasses.SsoManualUserPropertyValue.SsoManualUserPropertyValueDependencies();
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

            public sealed class SsoManualUserPropertyValueProperties
                : ObjectProperties
            {
                public readonly PropertyDescriptor IDSsoPropertyDefinition;
                public readonly PropertyDescriptor IDCombAuthObj;
                public readonly PropertyDescriptor StringValue;
                public readonly PropertyDescriptor XmlValue;
                public readonly PropertyDescriptor BinaryValue;

                internal SsoManualUserPropertyValueProperties(PropertyOwnerDescriptor owner)
                    : base(owner)
                {
                    IDSsoPropertyDefinition = RegisterProperty(new PropertyDescriptor("IDSsoPropertyDefinition", 1, 1, false, 0, true, owner));
                    IDCombAuthObj = RegisterProperty(new PropertyDescriptor("IDCombAuthObj", 2, 2, false, 0, true, owner));
                    // StringValue, XmlValue and BinaryValue jump to 11, 12 and 13 in the second
                    // argument, while the third argument continues with 3, 4 and 5.
                    StringValue = RegisterProperty(new PropertyDescriptor("StringValue", 11, 3, true, 2000, true, owner));
                    XmlValue = RegisterProperty(new PropertyDescriptor("XmlValue", 12, 4, true, 1073741823, true, owner));
                    BinaryValue = RegisterProperty(new PropertyDescriptor("BinaryValue", 13, 5, true, 2147483647, true, owner));
                }
            }

            public sealed class SsoManualUserPropertyValueDependencies : ObjectDependencies
            {
                internal SsoManualUserPropertyValueDependencies()
                    : base()
                {
                }
            }
        }

        /// <summary>
        /// Same shape as SsoManualGroupRole, down to the second GUID and base name; only the first
        /// GUID and its own name differ. SsoManualUserDependencies links a user to it through
        /// IDCombAuthObj.
        /// </summary>
        public sealed class SsoManualUserRole
            : ObjectDescriptor
        {
            internal SsoManualUserRole()
                : base("4456e9c3-75ac-5ed6-be10-f85286071a3e", "c5164007-2299-4b54-b074-886bce048726", "SsoManualUserRole", "SsoRoleAuthenticationObj")
            {
                Properties = new ObjectDescriptorClasses.SsoManualUserRole.SsoManualUserRoleProperties(PropertiesOwner);
                // IDCombAuthObj is the entry that receives SsoManualUser.Id in the role link of
                // SsoManualUserDependencies.
                RegisterParentProperty(Properties.IDCombAuthObj);
                RegisterParentProperty(Properties.IDRole);
            }

            public ObjectDescriptorClasses.SsoManualUserRole.SsoManualUserRoleProperties Properties { get; private set; }

            public ObjectDescriptorClasses.SsoManualUserRole.SsoManualUserRoleDependencies Dependencies { get; private set; }

            public ObjectDescriptorClasses.SsoRoleAuthenticationObj BaseDescriptor { get { return ObjectDescriptors.SsoRoleAuthenticationObj; } }

            /// <summary>
            /// Same rule as in SsoManualGroupRole, so this descriptor also compares equal to
            /// ObjectDescriptors.SsoRoleAuthenticationObj. A null other is still passed to
            /// base.Equals.
            /// </summary>
            protected override bool Equals(ObjectDescriptor other)
            {
                if (!object.ReferenceEquals(other, null) && BaseDescriptor.Id.Equals(other.Id))
                    return true;

                return base.Equals(other);
            }

            internal override void InitializeDependencies()
            {
                Dependencies = new ObjectDescriptorClasses.SsoManualUserRole.SsoManualUserRoleDependencies();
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

            /// <summary>
            /// Same two keys with the same arguments as SsoManualGroupRoleProperties.
            /// </summary>
            public sealed class SsoManualUserRoleProperties
                : ObjectProperties
            {
                public readonly PropertyDescriptor IDCombAuthObj;
                public readonly PropertyDescriptor IDRole;

                internal SsoManualUserRoleProperties(PropertyOwnerDescriptor owner)
                    : base(owner)
                {
                    IDCombAuthObj = RegisterProperty(new PropertyDescriptor("IDCombAuthObj", 1, 1, false, 0, true, owner));
                    IDRole = RegisterProperty(new PropertyDescriptor("IDRole", 2, 2, false, 0, true, owner));
                }
            }

            public sealed class SsoManualUserRoleDependencies : ObjectDependencies
            {
                internal SsoManualUserRoleDependencies()
                    : base()
                {
                }
            }
        }

        /// <summary>
        /// Self-based permission descriptor. Its one dependency links its Id to
        /// SsoRolePermission.IDPerm.
        /// </summary>
        public sealed class SsoPermission
            : ObjectDescriptor
        {
            internal SsoPermission()
                : base("aea1735f-916d-493e-b146-e12ee25f8353", "aea1735f-916d-493e-b146-e12ee25f8353", "SsoPermission", "SsoPermission")
            {
                Properties = new ObjectDescriptorClasses.SsoPermission.SsoPermissionProperties(PropertiesOwner);
            }

            public ObjectDescriptorClasses.SsoPermission.SsoPermissionProperties Properties { get; private set; }

            public ObjectDescriptorClasses.SsoPermission.SsoPermissionDependencies Dependencies { get; private set; }

            public ObjectDescriptorClasses.SsoPermission BaseDescriptor { get { return ObjectDescriptors.SsoPermission; } }

            /// <summary>
            /// Always true; XMLDefinition is the entry with the large fifth argument.
            /// </summary>
            public override bool HasLazyLoadingProperties { get { return true; } }

            internal override void InitializeDependencies()
            {
                Dependencies = new ObjectDescriptorClasses.SsoPermission.SsoPermissionDependencies();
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

            public sealed class SsoPermissionProperties
                : ObjectProperties
            {
                public readonly PropertyDescriptor Name;
                public readonly PropertyDescriptor Description;
                public readonly PropertyDescriptor IDXMLDefinition;
                public readonly PropertyDescriptor XMLDefinition;

                internal SsoPermissionProperties(PropertyOwnerDescriptor owner)
                    : base(owner)
                {
                    Name = RegisterProperty(new PropertyDescriptor("Name", 1, 1, false, 50, true, owner));
                    Description = RegisterProperty(new PropertyDescriptor("Description", 2, 2, true, 200, true, owner));
                    // IDXMLDefinition passes true and 0. Every other ID entry in this file passes
                    // false.
                    IDXMLDefinition = RegisterProperty(new PropertyDescriptor("IDXMLDefinition", 3, 3, true, 0, true, owner));
                    // XMLDefinition jumps to 12 in the second argument, the same value the
                    // XmlValue entries use, while its ordinal is 4.
                    XMLDefinition = RegisterProperty(new PropertyDescriptor("XMLDefinition", 12, 4, true, 1073741823, true, owner));
                }
            }

            public sealed class SsoPermissionDependencies : ObjectDependencies
            {
                public readonly ObjectDependencyDescriptor SsoRolePermission;

                internal SsoPermissionDependencies()
                    : base()
                {
                    // ObjectDescriptors.SsoRolePermission and its IDPerm entry must already exist
                    // when InitializeDependencies runs, or this line fails.
                    SsoRolePermission = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.SsoPermission, ObjectDescriptors.SsoPermission.Properties.Id, ObjectDescriptors.SsoRolePermission, ObjectDescriptors.SsoRolePermission.Properties.IDPerm));
                }
            }
        }

        /// <summary>
        /// Self-based descriptor with Name, Description and Enum, no parent entries and no
        /// dependencies. Nothing here links SsoPropertyDefinition.IDSsoPropertyDataType back to it.
        /// </summary>
        public sealed class SsoPropertyDataType
            : ObjectDescriptor
        {
            internal SsoPropertyDataType()
                : base("3655c07f-ab20-486c-9200-2414c84e1d42", "3655c07f-ab20-486c-9200-2414c84e1d42", "SsoPropertyDataType", "SsoPropertyDataType")
            {
                Properties = new ObjectDescriptorClasses.SsoPropertyDataType.SsoPropertyDataTypeProperties(PropertiesOwner);
            }

            public ObjectDescriptorClasses.SsoPropertyDataType.SsoPropertyDataTypeProperties Properties { get; private set; }

            public ObjectDescriptorClasses.SsoPropertyDataType.SsoPropertyDataTypeDependencies Dependencies { get; private set; }

            public ObjectDescriptorClasses.SsoPropertyDataType BaseDescriptor { get { return ObjectDescriptors.SsoPropertyDataType; } }

            internal override void InitializeDependencies()
            {
                Dependencies = new ObjectDescriptorClasses.SsoPropertyDataType.SsoPropertyDataTypeDependencies();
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

            public sealed class SsoPropertyDataTypeProperties
                : ObjectProperties
            {
                public readonly PropertyDescriptor Name;
                public readonly PropertyDescriptor Description;
                public readonly PropertyDescriptor Enum;

                internal SsoPropertyDataTypeProperties(PropertyOwnerDescriptor owner)
                    : base(owner)
                {
                    Name = RegisterProperty(new PropertyDescriptor("Name", 1, 1, false, 50, true, owner));
                    Description = RegisterProperty(new PropertyDescriptor("Description", 2, 2, true, 200, true, owner));
                    // Enum passes false and 0, the same pair the key entries use.
                    Enum = RegisterProperty(new PropertyDescriptor("Enum", 3, 3, false, 0, true, owner));
                }
            }

            public sealed class SsoPropertyDataTypeDependencies : ObjectDependencies
            {
                internal SsoPropertyDataTypeDependencies()
                    : base()
                {
                }
            }
        }

        /// <summary>
        /// Definition descriptor whose one parent entry is IDSsoPropertyDefinitionSet.
        /// SsoPropertyDefinitionSetDependencies links to that same entry.
        /// </summary>
        public sealed class SsoPropertyDefinition
            : ObjectDescriptor
        {
            internal SsoPropertyDefinition()
                : base("c026abb3-ccf0-4c71-a902-2db92267636f", "c026abb3-ccf0-4c71-a902-2db92267636f", "SsoPropertyDefinition", "SsoPropertyDefinition")
            {
                Properties = new ObjectDescriptorClasses.SsoPropertyDefinition.SsoPropertyDefinitionProperties(PropertiesOwner);
                // IDSsoPropertyDataType is not registered as a parent, even though it is declared
                // next to this entry.
                RegisterParentProperty(Properties.IDSsoPropertyDefinitionSet);
            }

            public ObjectDescriptorClasses.SsoPropertyDefinition.SsoPropertyDefinitionProperties Properties { get; private set; }

            public ObjectDescriptorClasses.SsoPropertyDefinition.SsoPropertyDefinitionDependencies Dependencies { get; private set; }

            public ObjectDescriptorClasses.SsoPropertyDefinition BaseDescriptor { get { return ObjectDescriptors.SsoPropertyDefinition; } }

            internal override void InitializeDependencies()
            {
                // Empty set: nothing depends on a definition here, though value descriptors carry
                // an IDSsoPropertyDefinition entry.
                Dependencies = new ObjectDescriptorClasses.SsoPropertyDefinition.SsoPropertyDefinitionDependencies();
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

            public sealed class SsoPropertyDefinitionProperties
                : ObjectProperties
            {
                public readonly PropertyDescriptor Name;
                public readonly PropertyDescriptor Description;
                public readonly PropertyDescriptor IDSsoPropertyDefinitionSet;
                public readonly PropertyDescriptor IDSsoPropertyDataType;

                internal SsoPropertyDefinitionProperties(PropertyOwnerDescriptor owner)
                    : base(owner)
                {
                    Name = RegisterProperty(new PropertyDescriptor("Name", 1, 1, false, 50, true, owner));
                    Description = RegisterProperty(new PropertyDescriptor("Description", 2, 2, true, 200, true, owner));
                    IDSsoPropertyDefinitionSet = RegisterProperty(new PropertyDescriptor("IDSsoPropertyDefinitionSet", 3, 3, false, 0, true, owner));
                    IDSsoPropertyDataType = RegisterProperty(new PropertyDescriptor("IDSsoPropertyDataType", 4, 4, false, 0, true, owner));
                }
            }

            public sealed class SsoPropertyDefinitionDependencies : ObjectDependencies
            {
                internal SsoPropertyDefinitionDependencies()
                    : base()
                {
                }
            }
        }

        /// <summary>
        /// Self-based descriptor with only Name and Description. It is the parent side of the link
        /// to SsoPropertyDefinition.
        /// </summary>
        public sealed class SsoPropertyDefinitionSet
            : ObjectDescriptor
        {
            internal SsoPropertyDefinitionSet()
                : base("de846b86-6114-4911-b3a6-6a6019722f5f", "de846b86-6114-4911-b3a6-6a6019722f5f", "SsoPropertyDefinitionSet", "SsoPropertyDefinitionSet")
            {
                Properties = new ObjectDescriptorClasses.SsoPropertyDefinitionSet.SsoPropertyDefinitionSetProperties(PropertiesOwner);
            }

            public ObjectDescriptorClasses.SsoPropertyDefinitionSet.SsoPropertyDefinitionSetProperties Properties { get; private set; }

            public ObjectDescriptorClasses.SsoPropertyDefinitionSet.SsoPropertyDefinitionSetDependencies Dependencies { get; private set; }

            public ObjectDescriptorClasses.SsoPropertyDefinitionSet BaseDescriptor { get { return ObjectDescriptors.SsoPropertyDefinitionSet; } }

            internal override void InitializeDependencies()
            {
                Dependencies = new ObjectDescriptorClasses.SsoPropertyDefinitionSet.SsoPropertyDefinitionSetDependencies();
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

            public sealed class SsoPropertyDefinitionSetProperties
                : ObjectProperties
            {
                public readonly PropertyDescriptor Name;
                public readonly PropertyDescriptor Description;

                internal SsoPropertyDefinitionSetProperties(PropertyOwnerDescriptor owner)
                    : base(owner)
                {
                    Name = RegisterProperty(new PropertyDescriptor("Name", 1, 1, false, 50, true, owner));
                    Description = RegisterProperty(new PropertyDescriptor("Description", 2, 2, true, 200, true, owner));
                }
            }

            public sealed class SsoPropertyDefinitionSetDependencies : ObjectDependencies
            {
                public readonly ObjectDependencyDescriptor SsoPropertyDefinition;

                internal SsoPropertyDefinitionSetDependencies()
                    : base()
                {
                    // Links SsoPropertyDefinitionSet.Id to
                    // SsoPropertyDefinition.IDSsoPropertyDefinitionSet, the entry
                    // SsoPropertyDefinition registers as its parent.
                    // ObjectDescriptors.SsoPropertyDefinition must already be set when
                    // InitializeDependencies runs.
                    SsoPropertyDefinition = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.SsoPropertyDefinitionSet, ObjectDescriptors.SsoPropertyDefinitionSet.Properties.Id, ObjectDescriptors.SsoPropertyDefinition, ObjectDescriptors.SsoPropertyDefinition.Properties.IDSsoPropertyDefinitionSet));
                }
            }
        }

        /// <summary>
        /// Base descriptor for property values: both GUIDs are its own. SsoManualUserPropertyValue
        /// passes this same GUID as its second one and this name as its base name.
        /// </summary>
        public sealed class SsoPropertyValue
            : ObjectDescriptor
        {
            internal SsoPropertyValue()
                : base("a4a1d81b-38f6-48c9-b287-6db0dca25946", "a4a1d81b-38f6-48c9-b287-6db0dca25946", "SsoPropertyValue", "SsoPropertyValue")
            {
                Properties = new ObjectDescriptorClasses.SsoPropertyValue.SsoPropertyValueProperties(PropertiesOwner);
                RegisterParentProperty(Properties.IDCombAuthObj);
            }

            public ObjectDescriptorClasses.SsoPropertyValue.SsoPropertyValueProperties Properties { get; private set; }

            public ObjectDescriptorClasses.SsoPropertyValue.SsoPropertyValueDependencies Dependencies { get; private set; }

            public ObjectDescriptorClasses.SsoPropertyValue BaseDescriptor { get { return ObjectDescriptors.SsoPropertyValue; } }

            /// <summary>
            /// Checks the reverse of the derived types' rule: it gives true when other's
            /// BaseDescriptor has this Id. For example, other =
            /// ObjectDescriptors.SsoManualUserPropertyValue has this descriptor as its base, so the
            /// first test holds.
            /// </summary>
            protected override bool Equals(ObjectDescriptor other)
            {
                // The null check short-circuits before other.BaseDescriptor is read, which would
                // throw on null.
                if (!object.ReferenceEquals(other, null) && Id == other.BaseDescriptor.Id)
                {
                    return true;
                }

                return base.Equals(other);
            }

            public override bool HasLazyLoadingProperties { get { return true; } }

            internal override void InitializeDependencies()
            {
                Dependencies = new ObjectDescriptorClasses.SsoPropertyValue.SsoPropertyValueDependencies();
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

            public sealed class SsoPropertyValueProperties
                : ObjectProperties
            {
                public readonly PropertyDescriptor IDSsoPropertyDefinition;
                public readonly PropertyDescriptor IDCombAuthObj;
                public readonly PropertyDescriptor StringValue;
                public readonly PropertyDescriptor XmlValue;
                public readonly PropertyDescriptor BinaryValue;

                internal SsoPropertyValueProperties(PropertyOwnerDescriptor owner)
                    : base(owner)
                {
                    IDSsoPropertyDefinition = RegisterProperty(new PropertyDescriptor("IDSsoPropertyDefinition", 1, 1, false, 0, true, owner));
                    IDCombAuthObj = RegisterProperty(new PropertyDescriptor("IDCombAuthObj", 2, 2, false, 0, true, owner));
                    StringValue = RegisterProperty(new PropertyDescriptor("StringValue", 11, 3, true, 2000, true, owner));
                    XmlValue = RegisterProperty(new PropertyDescriptor("XmlValue", 12, 4, true, 1073741823, true, owner));
                    BinaryValue = RegisterProperty(new PropertyDescriptor("BinaryValue", 13, 5, true, 2147483647, true, owner));
                }
            }

            /// <summary>
            /// No dependencies are registered, so value rows are never the parent side of a link.
            /// </summary>
            public sealed class SsoPropertyValueDependencies : ObjectDependencies
            {
                internal SsoPropertyValueDependencies()
                    : base()
                {
                }
            }
        }

        /// <summary>
        /// Self-based descriptor with six entries, no parent entries and no dependencies.
        /// </summary>
        public sealed class SsoProvider
            : ObjectDescriptor
        {
            internal SsoProvider()
                : base("7a21fade-3f2f-4ad2-b27b-7c7cd2ad3699", "7a21fade-3f2f-4ad2-b27b-7c7cd2ad3699", "SsoProvider", "SsoProvider")
            {
                Properties = new ObjectDescriptorClasses.SsoProvider.SsoProviderProperties(PropertiesOwner);
            }

            public ObjectDescriptorClasses.SsoProvider.SsoProviderProperties Properties { get; private set; }

            public ObjectDescriptorClasses.SsoProvider.SsoProviderDependencies Dependencies { get; private set; }

            public ObjectDescriptorClasses.SsoProvider BaseDescriptor { get { return ObjectDescriptors.SsoProvider; } }

            public override bool HasLazyLoadingProperties { get { return true; } }

            internal override void InitializeDependencies()
            {
                Dependencies = new ObjectDescriptorClasses.SsoProvider.SsoProviderDependencies();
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

            public sealed class SsoProviderProperties
                : ObjectProperties
            {
                public readonly PropertyDescriptor SSOType;
                public readonly PropertyDescriptor Path;
                public readonly PropertyDescriptor Version;
                public readonly PropertyDescriptor Parameter;
                public readonly PropertyDescriptor Information;
                public readonly PropertyDescriptor Assembly;

                internal SsoProviderProperties(PropertyOwnerDescriptor owner)
                    : base(owner)
                {
                    SSOType = RegisterProperty(new PropertyDescriptor("SSOType", 1, 1, false, 0, true, owner));
                    // Path and Version pass false with bounds of 500 and 30.
                    Path = RegisterProperty(new PropertyDescriptor("Path", 2, 2, false, 500, true, owner));
                    Version = RegisterProperty(new PropertyDescriptor("Version", 3, 3, false, 30, true, owner));
                    Parameter = RegisterProperty(new PropertyDescriptor("Parameter", 4, 4, true, 1073741823, true, owner));
                    // Information passes false with 2147483647, while Parameter above passes true
                    // with 1073741823.
                    Information = RegisterProperty(new PropertyDescriptor("Information", 5, 5, false, 2147483647, true, owner));
                    // Assembly passes 14 as its second argument against ordinal 6, and the same
                    // bound as Information.
                    Assembly = RegisterProperty(new PropertyDescriptor("Assembly", 14, 6, false, 2147483647, true, owner));
                }
            }

            public sealed class SsoProviderDependencies : ObjectDependencies
            {
                internal SsoProviderDependencies()
                    : base()
                {
                }
            }
        }

        public sealed partial class SsoProviderEntry
            : ObjectDescriptor
        {
            /// <summary>
            /// Self-based descriptor whose constructor only builds Properties from PropertiesOwner
            /// and registers no parent entries.
            /// </summary>
            internal SsoProviderEntry()
                : base("a64b59b6-8015-4f1d-a04c-7d0cb4a60fab", "a64b59b6-8015-4f1d-a04c-7d0cb4a60fab", "SsoProviderEntry", "SsoProviderEntry")
            {
                Properties = new ObjectDescriptorClasses.SsoProviderEntry.SsoProviderEntryProperties(PropertiesOwner);
            }

            public ObjectDescriptorClasses.SsoProviderEntry.SsoProviderEntryProperties Properties { get; private set; }
        }
    }

    #endregion
}
