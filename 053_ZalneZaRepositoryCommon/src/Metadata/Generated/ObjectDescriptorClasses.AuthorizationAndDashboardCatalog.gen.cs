/*
 * Declares metadata descriptors for authorization, report and dashboard records. Each one is a
 * sealed nested ObjectDescriptor that passes two identifiers, a name and a base name to its base
 * class, then builds a typed ObjectProperties set that lists its fields in a fixed order. Several
 * constructors also register one property as the parent link. Dependency sets are built later in
 * InitializeDependencies, and some of them read other descriptors through the shared
 * ObjectDescriptors registry. The base class reaches each nested set only through
 * GetBaseDescriptor, GetProperties and GetDependencies. Descriptors whose base name differs from
 * their own name override Equals, so a match on the base descriptor's Id also counts as equality.
 */
using System;

using ZalneZa.Common;
using ZalneZa.Common.Application;
using ZalneZa.Repository.Resources;

namespace ZalneZa.Repository.Common.Metadata.Generated
{
    public static partial class ObjectDescriptorClasses
    {

#region ApplicationReport

        public sealed partial class ApplicationReport : ObjectDescriptor
        {
            /// <summary>
            /// Passes one identifier twice and one name twice. That pattern marks a descriptor
            /// whose base name equals its own name. Compare DashboardCatalogPreferredRole, where
            /// both the identifier pair and the name pair differ.
            /// </summary>
            internal ApplicationReport()
                : base("7580d83d-d5b8-472c-afa2-acf83ed2e734", "7580d83d-d5b8-472c-afa2-acf83ed2e734", "ApplicationReport", "ApplicationReport")
            {
                // Properties has to be assigned before the next line, because that line reads
                // Properties.IDApplicationBookingStore. Swapping the two lines would dereference a
                // null Properties and throw.
                Properties = new ApplicationReportProperties(PropertiesOwner);
                // Registers IDApplicationBookingStore, the first property in the set, as this
                // descriptor's parent property. It is the only ApplicationReport property handed
                // to RegisterParentProperty.
                RegisterParentProperty(Properties.IDApplicationBookingStore);
            }

            /// <summary>
            /// Assigned once in the constructor. The private setter stops outside code from
            /// replacing the set after RegisterParentProperty has bound one of its descriptors.
            /// </summary>
            public ApplicationReportProperties Properties { get; private set; }
            /// <summary>
            /// Stays null until InitializeDependencies runs. Until then GetDependencies hands the
            /// base class null, so dependency lookups must wait for that call.
            /// </summary>
            public ApplicationReportDependencies Dependencies { get; private set; }
            /// <summary>
            /// Reads the ObjectDescriptors registry on every access instead of caching a reference.
            /// For this type it yields the registry's ApplicationReport entry, which
            /// GetBaseDescriptor passes on.
            /// </summary>
            public ApplicationReport BaseDescriptor { get { return ObjectDescriptors.ApplicationReport; } }

            /// <summary>
            /// ApplicationReport is the only descriptor in this file that overrides this flag, and
            /// it returns a constant true. The other descriptors here keep whatever the base class
            /// reports.
            /// </summary>
            public override bool HasLazyLoadingProperties { get { return true; } }

            

            /// <summary>
            /// Runs after construction, not in the constructor. ApplicationReportDependencies
            /// registers nothing, so once this has run Dependencies is an empty set rather than
            /// null.
            /// </summary>
            internal override void InitializeDependencies()
            { 
                Dependencies = new ApplicationReportDependencies(); 
    
            }

            /// <summary>
            /// Lets the base class reach the typed BaseDescriptor through the general
            /// ObjectDescriptor type without knowing this nested class.
            /// </summary>
            protected override ObjectDescriptor GetBaseDescriptor()
            {
                return BaseDescriptor;
            }

            /// <summary>
            /// Hands the base class the set built in the constructor. Any generic code that walks
            /// properties through the base sees the same ten registered descriptors as Properties.
            /// </summary>
            protected override ObjectProperties GetProperties()
            {
                return Properties;
            }

            /// <summary>
            /// Returns null if InitializeDependencies has not been called yet, because Dependencies
            /// is only assigned there.
            /// </summary>
            protected override ObjectDependencies GetDependencies()
            {
                return Dependencies;
            }
            
            /// <summary>
            /// Holds one readonly field per registered property. Callers can name a property
            /// directly, for example Properties.Year, instead of searching the registered set by
            /// name.
            /// </summary>
            public sealed class ApplicationReportProperties : ObjectProperties 
            {
                public readonly PropertyDescriptor IDApplicationBookingStore;
                public readonly PropertyDescriptor Year;
                public readonly PropertyDescriptor Period;
                public readonly PropertyDescriptor Version;
                public readonly PropertyDescriptor Entity;
                public readonly PropertyDescriptor ReportType;
                public readonly PropertyDescriptor IDXMLReportDefinition;
                public readonly PropertyDescriptor Caption;
                public readonly PropertyDescriptor Description;
                /// <summary>
                /// XMLReport is the last field and the only one registered with differing integers
                /// and the largest length in this file.
                /// </summary>
                public readonly PropertyDescriptor XMLReport;
                
                /// <summary>
                /// Registers the fields in declaration order. For the first nine properties the two
                /// integers after the name are equal (1,1 through 9,9). XMLReport breaks that
                /// pattern with 18 and 10, so code that reads either number must not assume the two
                /// agree.
                /// </summary>
                internal ApplicationReportProperties(PropertyOwnerDescriptor owner)
                    : base(owner)
                {
                    // The boolean before the length is false here and for ReportType and
                    // XMLReport, and true for the other seven. The length is 0 for
                    // IDApplicationBookingStore, ReportType and IDXMLReportDefinition, and nonzero
                    // for the rest.
                    IDApplicationBookingStore = RegisterProperty(new PropertyDescriptor("IDApplicationBookingStore", 
                        1, 
                        1, 
                        false, 
                        0, 
                        true,
                        owner));
                    // Year, Period, Version and Entity share the same pattern: true, then 72, with
                    // integers equal to their place in the sequence (2 to 5).
                    Year = RegisterProperty(new PropertyDescriptor("Year", 
                        2, 
                        2, 
                        true, 
                        72, 
                        true,
                        owner));
                    Period = RegisterProperty(new PropertyDescriptor("Period", 
                        3, 
                        3, 
                        true, 
                        72, 
                        true,
                        owner));
                    Version = RegisterProperty(new PropertyDescriptor("Version", 
                        4, 
                        4, 
                        true, 
                        72, 
                        true,
                        owner));
                    Entity = RegisterProperty(new PropertyDescriptor("Entity", 
                        5, 
                        5, 
                        true, 
                        72, 
                        true,
                        owner));
                    // ReportType is the second property here registered with false and length 0,
                    // the same pattern as IDApplicationBookingStore.
                    ReportType = RegisterProperty(new PropertyDescriptor("ReportType", 
                        6, 
                        6, 
                        false, 
                        0, 
                        true,
                        owner));
                    // IDXMLReportDefinition passes true with length 0. It is the only ID-named
                    // property in ApplicationReport that takes true.
                    IDXMLReportDefinition = RegisterProperty(new PropertyDescriptor("IDXMLReportDefinition", 
                        7, 
                        7, 
                        true, 
                        0, 
                        true,
                        owner));
                    // Caption and Description both use true with length 200. The same pair of
                    // values recurs for every Description property in this file.
                    Caption = RegisterProperty(new PropertyDescriptor("Caption", 
                        8, 
                        8, 
                        true, 
                        200, 
                        true,
                        owner));
                    Description = RegisterProperty(new PropertyDescriptor("Description", 
                        9, 
                        9, 
                        true, 
                        200, 
                        true,
                        owner));
                    // The first integer jumps to 18 while the second continues the sequence at 10.
                    // The length 1073741823 is far above any other length in this file.
                    XMLReport = RegisterProperty(new PropertyDescriptor("XMLReport",
                        18,
                        10,
                        false,
                        1073741823,
                        true,
                        owner));
                }
            }
    
    
            /// <summary>
            /// Declares no dependency fields, so the set registers nothing and stays empty once
            /// InitializeDependencies builds it.
            /// </summary>
            public sealed class ApplicationReportDependencies : ObjectDependencies 
            {
    
                internal ApplicationReportDependencies()
                {}
            }
        }
#endregion
#region AuthorizationObject

        public sealed partial class AuthorizationObject : ObjectDescriptor
        {
            /// <summary>
            /// Unlike ApplicationReport, this constructor makes no RegisterParentProperty call, so
            /// AuthorizationObject declares no parent property here. It also leaves
            /// HasLazyLoadingProperties to the base class.
            /// </summary>
            internal AuthorizationObject()
                : base("52c8b414-3572-4bf3-b6f0-072eb6435907", "52c8b414-3572-4bf3-b6f0-072eb6435907", "AuthorizationObject", "AuthorizationObject")
            {
                // PropertiesOwner comes from the ObjectDescriptor base. The same owner object is
                // passed to every PropertyDescriptor created in the nested constructor.
                Properties = new AuthorizationObjectProperties(PropertiesOwner);
            }

            public AuthorizationObjectProperties Properties { get; private set; }
            public AuthorizationObjectDependencies Dependencies { get; private set; }
            /// <summary>
            /// Returns the registry's own AuthorizationObject entry, matching the identical name
            /// pair passed to the base constructor.
            /// </summary>
            public AuthorizationObject BaseDescriptor { get { return ObjectDescriptors.AuthorizationObject; } }

            

            

            /// <summary>
            /// Builds an empty dependency set. No other descriptor's dependency set in this file
            /// points at AuthorizationObject.
            /// </summary>
            internal override void InitializeDependencies()
            { 
                Dependencies = new AuthorizationObjectDependencies(); 
    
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
            /// Six properties in sequence 1 to 6. Name and Identity use false with 255, Description
            /// uses true with 200, and the other three use false with 0.
            /// </summary>
            public sealed class AuthorizationObjectProperties : ObjectProperties 
            {
                public readonly PropertyDescriptor IDAuthorizationObjectType;
                public readonly PropertyDescriptor Name;
                public readonly PropertyDescriptor Description;
                public readonly PropertyDescriptor Identity;
                public readonly PropertyDescriptor Active;
                public readonly PropertyDescriptor AddedByLogon;
                
                internal AuthorizationObjectProperties(PropertyOwnerDescriptor owner)
                    : base(owner)
                {
                    // IDAuthorizationObjectType is the first property, but unlike the parent
                    // properties elsewhere it is not passed to RegisterParentProperty.
                    IDAuthorizationObjectType = RegisterProperty(new PropertyDescriptor("IDAuthorizationObjectType", 
                        1, 
                        1, 
                        false, 
                        0, 
                        true,
                        owner));
                    Name = RegisterProperty(new PropertyDescriptor("Name", 
                        2, 
                        2, 
                        false, 
                        255, 
                        true,
                        owner));
                    Description = RegisterProperty(new PropertyDescriptor("Description", 
                        3, 
                        3, 
                        true, 
                        200, 
                        true,
                        owner));
                    // Identity repeats Name's values (false, 255) in the next slot, 4.
                    Identity = RegisterProperty(new PropertyDescriptor("Identity", 
                        4, 
                        4, 
                        false, 
                        255, 
                        true,
                        owner));
                    // Active and AddedByLogon both use false with length 0 and close the sequence
                    // at 5 and 6.
                    Active = RegisterProperty(new PropertyDescriptor("Active", 
                        5, 
                        5, 
                        false, 
                        0, 
                        true,
                        owner));
                    AddedByLogon = RegisterProperty(new PropertyDescriptor("AddedByLogon", 
                        6, 
                        6, 
                        false, 
                        0, 
                        true,
                        owner));
                }
            }
    
    
            public sealed class AuthorizationObjectDependencies : ObjectDependencies 
            {
    
                internal AuthorizationObjectDependencies()
                {}
            }
        }
#endregion
#region AuthorizationObjectRepositoryRole

        public sealed partial class AuthorizationObjectRepositoryRole : ObjectDescriptor
        {
            /// <summary>
            /// Another self-based descriptor, with identical identifier and name pairs. Its two
            /// properties both hold IDs.
            /// </summary>
            internal AuthorizationObjectRepositoryRole()
                : base("fbff8f7a-70fd-4adf-ba8e-68da88696777", "fbff8f7a-70fd-4adf-ba8e-68da88696777", "AuthorizationObjectRepositoryRole", "AuthorizationObjectRepositoryRole")
            {
                Properties = new AuthorizationObjectRepositoryRoleProperties(PropertiesOwner);
                // IDRepositoryRole is the parent link. IDAuthorizationObject, registered second,
                // is left as an ordinary property.
                RegisterParentProperty(Properties.IDRepositoryRole);
            }

            public AuthorizationObjectRepositoryRoleProperties Properties { get; private set; }
            public AuthorizationObjectRepositoryRoleDependencies Dependencies { get; private set; }
            /// <summary>
            /// Returns the registry's AuthorizationObjectRepositoryRole entry, which
            /// GetBaseDescriptor forwards to the base class.
            /// </summary>
            public AuthorizationObjectRepositoryRole BaseDescriptor { get { return ObjectDescriptors.AuthorizationObjectRepositoryRole; } }

            

            

            /// <summary>
            /// Builds an empty dependency set. The nested class declares no dependency fields.
            /// </summary>
            internal override void InitializeDependencies()
            { 
                Dependencies = new AuthorizationObjectRepositoryRoleDependencies(); 
    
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
            /// Two ID properties, each with false and length 0, in slots 1 and 2.
            /// </summary>
            public sealed class AuthorizationObjectRepositoryRoleProperties : ObjectProperties 
            {
                public readonly PropertyDescriptor IDRepositoryRole;
                public readonly PropertyDescriptor IDAuthorizationObject;
                
                internal AuthorizationObjectRepositoryRoleProperties(PropertyOwnerDescriptor owner)
                    : base(owner)
                {
                    // Must be registered before the outer constructor reads
                    // Properties.IDRepositoryRole. That is why the field is assigned in this
                    // nested constructor, which runs first.
                    IDRepositoryRole = RegisterProperty(new PropertyDescriptor("IDRepositoryRole", 
                        1, 
                        1, 
                        false, 
                        0, 
                        true,
                        owner));
                    IDAuthorizationObject = RegisterProperty(new PropertyDescriptor("IDAuthorizationObject", 
                        2, 
                        2, 
                        false, 
                        0, 
                        true,
                        owner));
                }
            }
    
    
            public sealed class AuthorizationObjectRepositoryRoleDependencies : ObjectDependencies 
            {
    
                internal AuthorizationObjectRepositoryRoleDependencies()
                {}
            }
        }
#endregion
#region AuthorizationObjectType

        public sealed partial class AuthorizationObjectType : ObjectDescriptor
        {
            /// <summary>
            /// Self-based descriptor with no parent property. Its five properties describe the type
            /// itself, and none of them is registered as a link.
            /// </summary>
            internal AuthorizationObjectType()
                : base("ab602114-3ab3-4001-8088-3c4f1954d78b", "ab602114-3ab3-4001-8088-3c4f1954d78b", "AuthorizationObjectType", "AuthorizationObjectType")
            {
                Properties = new AuthorizationObjectTypeProperties(PropertiesOwner);
            }

            public AuthorizationObjectTypeProperties Properties { get; private set; }
            public AuthorizationObjectTypeDependencies Dependencies { get; private set; }
            /// <summary>
            /// Returns the registry's AuthorizationObjectType entry.
            /// </summary>
            public AuthorizationObjectType BaseDescriptor { get { return ObjectDescriptors.AuthorizationObjectType; } }

            

            

            /// <summary>
            /// Builds an empty dependency set for this descriptor.
            /// </summary>
            internal override void InitializeDependencies()
            { 
                Dependencies = new AuthorizationObjectTypeDependencies(); 
    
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
            /// Name uses false with 50, and Description uses true with 200. Enum, SsoType and Type
            /// use length 0, and only SsoType among them passes true.
            /// </summary>
            public sealed class AuthorizationObjectTypeProperties : ObjectProperties 
            {
                public readonly PropertyDescriptor Name;
                public readonly PropertyDescriptor Description;
                public readonly PropertyDescriptor Enum;
                public readonly PropertyDescriptor SsoType;
                public readonly PropertyDescriptor Type;
                
                internal AuthorizationObjectTypeProperties(PropertyOwnerDescriptor owner)
                    : base(owner)
                {
                    // Name's length here is 50, not the 255 used for AuthorizationObject.Name, so
                    // the two Name descriptors are not interchangeable.
                    Name = RegisterProperty(new PropertyDescriptor("Name", 
                        1, 
                        1, 
                        false, 
                        50, 
                        true,
                        owner));
                    Description = RegisterProperty(new PropertyDescriptor("Description", 
                        2, 
                        2, 
                        true, 
                        200, 
                        true,
                        owner));
                    Enum = RegisterProperty(new PropertyDescriptor("Enum", 
                        3, 
                        3, 
                        false, 
                        0, 
                        true,
                        owner));
                    // SsoType is the one length-0 property in this set that passes true.
                    SsoType = RegisterProperty(new PropertyDescriptor("SsoType", 
                        4, 
                        4, 
                        true, 
                        0, 
                        true,
                        owner));
                    Type = RegisterProperty(new PropertyDescriptor("Type", 
                        5, 
                        5, 
                        false, 
                        0, 
                        true,
                        owner));
                }
            }
    
    
            public sealed class AuthorizationObjectTypeDependencies : ObjectDependencies 
            {
    
                internal AuthorizationObjectTypeDependencies()
                {}
            }
        }
#endregion
#region AuthorizationSettingValue

        public sealed partial class AuthorizationSettingValue : ObjectDescriptor
        {
            /// <summary>
            /// Self-based descriptor holding a value keyed by two IDs. No parent property is
            /// registered.
            /// </summary>
            internal AuthorizationSettingValue()
                : base("2cca8820-345c-48ca-8d5c-d39dadb38458", "2cca8820-345c-48ca-8d5c-d39dadb38458", "AuthorizationSettingValue", "AuthorizationSettingValue")
            {
                Properties = new AuthorizationSettingValueProperties(PropertiesOwner);
            }

            public AuthorizationSettingValueProperties Properties { get; private set; }
            public AuthorizationSettingValueDependencies Dependencies { get; private set; }
            /// <summary>
            /// Returns the registry's AuthorizationSettingValue entry.
            /// </summary>
            public AuthorizationSettingValue BaseDescriptor { get { return ObjectDescriptors.AuthorizationSettingValue; } }

            

            

            /// <summary>
            /// Builds an empty dependency set.
            /// </summary>
            internal override void InitializeDependencies()
            { 
                Dependencies = new AuthorizationSettingValueDependencies(); 
    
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
            /// Three properties: two ID keys with false and length 0, followed by Value.
            /// </summary>
            public sealed class AuthorizationSettingValueProperties : ObjectProperties 
            {
                public readonly PropertyDescriptor IDSetting;
                public readonly PropertyDescriptor IDAuthorizationObject;
                public readonly PropertyDescriptor Value;
                
                internal AuthorizationSettingValueProperties(PropertyOwnerDescriptor owner)
                    : base(owner)
                {
                    IDSetting = RegisterProperty(new PropertyDescriptor("IDSetting", 
                        1, 
                        1, 
                        false, 
                        0, 
                        true,
                        owner));
                    IDAuthorizationObject = RegisterProperty(new PropertyDescriptor("IDAuthorizationObject", 
                        2, 
                        2, 
                        false, 
                        0, 
                        true,
                        owner));
                    // Value passes true with length 2000. That is the second-largest length in
                    // this file, after ApplicationReport.XMLReport.
                    Value = RegisterProperty(new PropertyDescriptor("Value", 
                        3, 
                        3, 
                        true, 
                        2000, 
                        true,
                        owner));
                }
            }
    
    
            public sealed class AuthorizationSettingValueDependencies : ObjectDependencies 
            {
    
                internal AuthorizationSettingValueDependencies()
                {}
            }
        }
#endregion
#region ContentProvider

        public sealed partial class ContentProvider : ObjectDescriptor
        {
            /// <summary>
            /// Self-based descriptor with a single property and no parent registration.
            /// </summary>
            internal ContentProvider()
                : base("7529f3c0-f2d5-4a25-b11a-646e7b855fdd", "7529f3c0-f2d5-4a25-b11a-646e7b855fdd", "ContentProvider", "ContentProvider")
            {
                Properties = new ContentProviderProperties(PropertiesOwner);
            }

            public ContentProviderProperties Properties { get; private set; }
            public ContentProviderDependencies Dependencies { get; private set; }
            /// <summary>
            /// Returns the registry's ContentProvider entry.
            /// </summary>
            public ContentProvider BaseDescriptor { get { return ObjectDescriptors.ContentProvider; } }

            

            

            /// <summary>
            /// Builds an empty dependency set.
            /// </summary>
            internal override void InitializeDependencies()
            { 
                Dependencies = new ContentProviderDependencies(); 
    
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
            /// Registers only IDProvider, with false and length 0 in slot 1.
            /// </summary>
            public sealed class ContentProviderProperties : ObjectProperties 
            {
                public readonly PropertyDescriptor IDProvider;
                
                internal ContentProviderProperties(PropertyOwnerDescriptor owner)
                    : base(owner)
                {
                    IDProvider = RegisterProperty(new PropertyDescriptor("IDProvider", 
                        1, 
                        1, 
                        false, 
                        0, 
                        true,
                        owner));
                }
            }
    
    
            public sealed class ContentProviderDependencies : ObjectDependencies 
            {
    
                internal ContentProviderDependencies()
                {}
            }
        }
#endregion
#region DashboardCatalog

        public sealed partial class DashboardCatalog : ObjectDescriptor
        {
            /// <summary>
            /// Self-based descriptor. It is the first descriptor here whose dependency set actually
            /// registers links to other descriptors.
            /// </summary>
            internal DashboardCatalog()
                : base("a0dbd1b8-79ea-4383-bd7f-6466ba27d719", "a0dbd1b8-79ea-4383-bd7f-6466ba27d719", "DashboardCatalog", "DashboardCatalog")
            {
                Properties = new DashboardCatalogProperties(PropertiesOwner);
                // IDProject is the parent link. The constructor must assign Properties first,
                // because this call reads Properties.IDProject.
                RegisterParentProperty(Properties.IDProject);
            }

            public DashboardCatalogProperties Properties { get; private set; }
            public DashboardCatalogDependencies Dependencies { get; private set; }
            /// <summary>
            /// Returns the registry's DashboardCatalog entry. The dependency set also reads that
            /// entry when it is built.
            /// </summary>
            public DashboardCatalog BaseDescriptor { get { return ObjectDescriptors.DashboardCatalog; } }

            

            

            /// <summary>
            /// The new DashboardCatalogDependencies reads ObjectDescriptors.DashboardCatalog and
            /// six child descriptors, along with their Properties. Doing this after construction
            /// means those registry entries and their property sets can already be read, which the
            /// constructor could not guarantee for itself before returning.
            /// </summary>
            internal override void InitializeDependencies()
            { 
                Dependencies = new DashboardCatalogDependencies(); 
    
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
            /// Seven properties. Name uses false with 50, Description uses true with 200, and
            /// IDProjectContent is the only other one passing true.
            /// </summary>
            public sealed class DashboardCatalogProperties : ObjectProperties 
            {
                public readonly PropertyDescriptor IDProject;
                public readonly PropertyDescriptor Name;
                public readonly PropertyDescriptor Description;
                public readonly PropertyDescriptor UpgradeVersion;
                public readonly PropertyDescriptor IDProjectContent;
                public readonly PropertyDescriptor ProjectContentState;
                public readonly PropertyDescriptor IsProjectContentProtected;
                
                internal DashboardCatalogProperties(PropertyOwnerDescriptor owner)
                    : base(owner)
                {
                    IDProject = RegisterProperty(new PropertyDescriptor("IDProject", 
                        1, 
                        1, 
                        false, 
                        0, 
                        true,
                        owner));
                    Name = RegisterProperty(new PropertyDescriptor("Name", 
                        2, 
                        2, 
                        false, 
                        50, 
                        true,
                        owner));
                    Description = RegisterProperty(new PropertyDescriptor("Description", 
                        3, 
                        3, 
                        true, 
                        200, 
                        true,
                        owner));
                    // UpgradeVersion uses false with length 0, unlike ApplicationReport.Version,
                    // which passes true with 72.
                    UpgradeVersion = RegisterProperty(new PropertyDescriptor("UpgradeVersion", 
                        4, 
                        4, 
                        false, 
                        0, 
                        true,
                        owner));
                    // IDProjectContent, ProjectContentState and IsProjectContentProtected follow
                    // the same sequence as the last three Dashboard properties, and the boolean
                    // and length values match too.
                    IDProjectContent = RegisterProperty(new PropertyDescriptor("IDProjectContent", 
                        5, 
                        5, 
                        true, 
                        0, 
                        true,
                        owner));
                    ProjectContentState = RegisterProperty(new PropertyDescriptor("ProjectContentState", 
                        6, 
                        6, 
                        false, 
                        0, 
                        true,
                        owner));
                    IsProjectContentProtected = RegisterProperty(new PropertyDescriptor("IsProjectContentProtected", 
                        7, 
                        7, 
                        false, 
                        0, 
                        true,
                        owner));
                }
            }
    
    
            /// <summary>
            /// Each entry pairs DashboardCatalog.Properties.Id with a key property on a child
            /// descriptor. Id is not declared in the sealed DashboardCatalogProperties, so it must
            /// come from the ObjectProperties base class.
            /// </summary>
            public sealed class DashboardCatalogDependencies : ObjectDependencies 
            {
                public readonly ObjectDependencyDescriptor DashboardCatalogPreferredRole;
                public readonly ObjectDependencyDescriptor DashboardCatalogRole;
                public readonly ObjectDependencyDescriptor DashboardCatalogUserSetting;
                public readonly ObjectDependencyDescriptor DashboardCatalogUserPermission;
                public readonly ObjectDependencyDescriptor DashboardTheme;
                public readonly ObjectDependencyDescriptor DashboardFolder;
    
                internal DashboardCatalogDependencies()
                {
                    // Links DashboardCatalog.Id to DashboardCatalogPreferredRole.IDProjectOrModel.
                    // A preferred-role entry whose IDProjectOrModel equals a catalog's Id
                    // therefore depends on that catalog.
                    DashboardCatalogPreferredRole = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.DashboardCatalog,
                        ObjectDescriptors.DashboardCatalog.Properties.Id,
                        ObjectDescriptors.DashboardCatalogPreferredRole,
                        ObjectDescriptors.DashboardCatalogPreferredRole.Properties.IDProjectOrModel));
                    // Uses IDProjectOrModel, the same property that DashboardCatalogRole's
                    // constructor registers as its parent. The dependency and the parent link
                    // therefore agree on the key.
                    DashboardCatalogRole = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.DashboardCatalog,
                        ObjectDescriptors.DashboardCatalog.Properties.Id,
                        ObjectDescriptors.DashboardCatalogRole,
                        ObjectDescriptors.DashboardCatalogRole.Properties.IDProjectOrModel));
                    // The first four entries all key on a property named IDProjectOrModel, each
                    // read from its own child descriptor.
                    DashboardCatalogUserSetting = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.DashboardCatalog,
                        ObjectDescriptors.DashboardCatalog.Properties.Id,
                        ObjectDescriptors.DashboardCatalogUserSetting,
                        ObjectDescriptors.DashboardCatalogUserSetting.Properties.IDProjectOrModel));
                    DashboardCatalogUserPermission = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.DashboardCatalog,
                        ObjectDescriptors.DashboardCatalog.Properties.Id,
                        ObjectDescriptors.DashboardCatalogUserPermission,
                        ObjectDescriptors.DashboardCatalogUserPermission.Properties.IDProjectOrModel));
                    // The last two entries switch to IDDashboardCatalog as the child key. Any new
                    // child must name whichever property actually holds the catalog's Id on that
                    // child.
                    DashboardTheme = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.DashboardCatalog,
                        ObjectDescriptors.DashboardCatalog.Properties.Id,
                        ObjectDescriptors.DashboardTheme,
                        ObjectDescriptors.DashboardTheme.Properties.IDDashboardCatalog));
                    // Registration order follows the field order: six fields and six
                    // RegisterDependency calls.
                    DashboardFolder = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.DashboardCatalog,
                        ObjectDescriptors.DashboardCatalog.Properties.Id,
                        ObjectDescriptors.DashboardFolder,
                        ObjectDescriptors.DashboardFolder.Properties.IDDashboardCatalog));
                }
            }
        }
#endregion
#region DashboardCatalogPreferredRole

        public sealed partial class DashboardCatalogPreferredRole : ObjectDescriptor
        {
            /// <summary>
            /// The identifier pair differs, and the base name PreferredModelRoleAuthorizationObject
            /// names the type that BaseDescriptor returns. This descriptor is therefore paired with
            /// a different base descriptor, not with itself.
            /// </summary>
            internal DashboardCatalogPreferredRole()
                : base("e54ad5ec-43d2-5a6b-8b5e-1b6db36d9e04", "de2ac5c8-8454-4436-839e-62c8541a12c7", "DashboardCatalogPreferredRole", "PreferredModelRoleAuthorizationObject")
            {
                Properties = new DashboardCatalogPreferredRoleProperties(PropertiesOwner);
                // IDProjectOrModel is the parent link. It matches the child key that
                // DashboardCatalogDependencies uses for this descriptor.
                RegisterParentProperty(Properties.IDProjectOrModel);
            }

            public DashboardCatalogPreferredRoleProperties Properties { get; private set; }
            public DashboardCatalogPreferredRoleDependencies Dependencies { get; private set; }
            /// <summary>
            /// Unlike the self-based descriptors, this returns another type's registry entry.
            /// GetBaseDescriptor therefore hands the base class
            /// ObjectDescriptors.PreferredModelRoleAuthorizationObject.
            /// </summary>
            public PreferredModelRoleAuthorizationObject BaseDescriptor { get { return ObjectDescriptors.PreferredModelRoleAuthorizationObject; } }
    
            #region Equals functions

            /// <summary>
            /// Any non-null descriptor whose Id equals the base descriptor's Id counts as equal, so
            /// comparing with ObjectDescriptors.PreferredModelRoleAuthorizationObject returns true.
            /// If the Ids differ, or other is null, base.Equals decides.
            /// </summary>
            protected override bool Equals(ObjectDescriptor other)
            {
                // The null test comes first so that other.Id is never read on a null reference.
                if (!ReferenceEquals(other, null) &&
                    BaseDescriptor.Id.Equals(other.Id))
                {
                    return true;
                }
                return base.Equals(other);
            }
            #endregion
            /// <summary>
            /// Builds an empty dependency set. This descriptor's dependency class declares no
            /// links.
            /// </summary>
            internal override void InitializeDependencies()
            { 
                Dependencies = new DashboardCatalogPreferredRoleDependencies(); 
    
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
            /// Three ID properties, all using false with length 0, in slots 1 to 3.
            /// </summary>
            public sealed class DashboardCatalogPreferredRoleProperties : ObjectProperties 
            {
                public readonly PropertyDescriptor IDProjectOrModel;
                public readonly PropertyDescriptor IDAuthorizationObject;
                public readonly PropertyDescriptor IDRole;
                
                internal DashboardCatalogPreferredRoleProperties(PropertyOwnerDescriptor owner)
                    : base(owner)
                {
                    IDProjectOrModel = RegisterProperty(new PropertyDescriptor("IDProjectOrModel", 
                        1, 
                        1, 
                        false, 
                        0, 
                        true,
                        owner));
                    IDAuthorizationObject = RegisterProperty(new PropertyDescriptor("IDAuthorizationObject", 
                        2, 
                        2, 
                        false, 
                        0, 
                        true,
                        owner));
                    IDRole = RegisterProperty(new PropertyDescriptor("IDRole", 
                        3, 
                        3, 
                        false, 
                        0, 
                        true,
                        owner));
                }
            }
    
    
            public sealed class DashboardCatalogPreferredRoleDependencies : ObjectDependencies 
            {
    
                internal DashboardCatalogPreferredRoleDependencies()
                {}
            }
        }
#endregion
#region DashboardCatalogRegisterredRolePermission

        public sealed partial class DashboardCatalogRegisterredRolePermission : ObjectDescriptor
        {
            /// <summary>
            /// Uses a different identifier pair, with base name RegisterredModelRolePermission,
            /// which is the type BaseDescriptor returns. Names such as Registerred are kept exactly
            /// as registered, because they are matched as strings.
            /// </summary>
            internal DashboardCatalogRegisterredRolePermission()
                : base("b9e96be7-8de5-5e28-8a90-46c75d53a20c", "dc2017c5-563a-4f42-85a9-b5d06e0008c0", "DashboardCatalogRegisterredRolePermission", "RegisterredModelRolePermission")
            {
                Properties = new DashboardCatalogRegisterredRolePermissionProperties(PropertiesOwner);
                // IDRolePerm is the parent link. IDRegisterredApplication stays an ordinary
                // property.
                RegisterParentProperty(Properties.IDRolePerm);
            }

            public DashboardCatalogRegisterredRolePermissionProperties Properties { get; private set; }
            public DashboardCatalogRegisterredRolePermissionDependencies Dependencies { get; private set; }
            /// <summary>
            /// Returns ObjectDescriptors.RegisterredModelRolePermission, so the base class sees
            /// that descriptor as the base rather than this one.
            /// </summary>
            public RegisterredModelRolePermission BaseDescriptor { get { return ObjectDescriptors.RegisterredModelRolePermission; } }
    
            #region Equals functions

            /// <summary>
            /// Same rule as DashboardCatalogPreferredRole. A non-null descriptor with the base
            /// descriptor's Id counts as equal, and anything else falls through to base.Equals.
            /// </summary>
            protected override bool Equals(ObjectDescriptor other)
            {
                if (!ReferenceEquals(other, null) &&
                    BaseDescriptor.Id.Equals(other.Id))
                {
                    return true;
                }
                return base.Equals(other);
            }
            #endregion
            /// <summary>
            /// Builds an empty dependency set.
            /// </summary>
            internal override void InitializeDependencies()
            { 
                Dependencies = new DashboardCatalogRegisterredRolePermissionDependencies(); 
    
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
            /// Two ID properties, both using false with length 0.
            /// </summary>
            public sealed class DashboardCatalogRegisterredRolePermissionProperties : ObjectProperties 
            {
                public readonly PropertyDescriptor IDRolePerm;
                public readonly PropertyDescriptor IDRegisterredApplication;
                
                internal DashboardCatalogRegisterredRolePermissionProperties(PropertyOwnerDescriptor owner)
                    : base(owner)
                {
                    IDRolePerm = RegisterProperty(new PropertyDescriptor("IDRolePerm", 
                        1, 
                        1, 
                        false, 
                        0, 
                        true,
                        owner));
                    IDRegisterredApplication = RegisterProperty(new PropertyDescriptor("IDRegisterredApplication", 
                        2, 
                        2, 
                        false, 
                        0, 
                        true,
                        owner));
                }
            }
    
    
            public sealed class DashboardCatalogRegisterredRolePermissionDependencies : ObjectDependencies 
            {
    
                internal DashboardCatalogRegisterredRolePermissionDependencies()
                {}
            }
        }
#endregion
#region DashboardCatalogRole

        public sealed partial class DashboardCatalogRole : ObjectDescriptor
        {
            /// <summary>
            /// Uses a different identifier pair, with base name ProjectOrModelRole. Like the other
            /// derived descriptors, it overrides Equals using BaseDescriptor.
            /// </summary>
            internal DashboardCatalogRole()
                : base("112b3274-1852-556c-9762-aa4ec52ce859", "cd60bf7e-4109-4131-a525-60a31e32f6e8", "DashboardCatalogRole", "ProjectOrModelRole")
            {
                Properties = new DashboardCatalogRoleProperties(PropertiesOwner);
                // IDProjectOrModel is the parent link, the same key DashboardCatalogDependencies
                // reads from ObjectDescriptors.DashboardCatalogRole.
                RegisterParentProperty(Properties.IDProjectOrModel);
            }

            /// <summary>
            /// Assigned in the constructor before the parent registration reads it.
            /// </summary>
            public DashboardCatalogRoleProperties Properties { get; private set; }
            public DashboardCatalogRoleDependencies Dependencies { get; private set; }
    
            #region Equals functions

            /// <summary>
            /// Returns true for any non-null descriptor whose Id equals BaseDescriptor.Id.
            /// Otherwise it defers to base.Equals, so null and non-matching descriptors get the
            /// base comparison.
            /// </summary>
            protected override bool Equals(ObjectDescriptor other)
            {
                if (!ReferenceEquals(other, null) &&
                    BaseDescriptor.Id.Equals(other.Id))
                {
                    return true;
                }
                return base.Equals(other);
            }
            #endregion
        }
#endregion
#region Dashboard

        public sealed partial class Dashboard : ObjectDescriptor
        {
            /// <summary>
            /// Self-based descriptor with thirteen properties and five dependency links.
            /// </summary>
            internal Dashboard()
                : base("5bb36069-a972-4eea-9ce2-dbfa199b2e61", "5bb36069-a972-4eea-9ce2-dbfa199b2e61", "Dashboard", "Dashboard")
            {
                Properties = new DashboardProperties(PropertiesOwner);
                // IDDashboardParentFolder is the parent link, and it is the first of the thirteen
                // registered properties.
                RegisterParentProperty(Properties.IDDashboardParentFolder);
            }

            public DashboardProperties Properties { get; private set; }
            public DashboardDependencies Dependencies { get; private set; }
            /// <summary>
            /// Returns the registry's Dashboard entry, which the dependency set also reads as its
            /// parent side.
            /// </summary>
            public Dashboard BaseDescriptor { get { return ObjectDescriptors.Dashboard; } }

            

            /// <summary>
            /// DashboardDependencies reads ObjectDescriptors.Dashboard and five child descriptors.
            /// Like DashboardCatalog, it is therefore built after construction rather than in the
            /// constructor.
            /// </summary>
            internal override void InitializeDependencies()
            { 
                Dependencies = new DashboardDependencies(); 
    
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
            /// Properties 1 to 13 in declaration order, with both integers equal for each. Only
            /// Name (50), Creator (255) and LastModifier (255) have nonzero lengths.
            /// </summary>
            public sealed class DashboardProperties : ObjectProperties 
            {
                public readonly PropertyDescriptor IDDashboardParentFolder;
                public readonly PropertyDescriptor Name;
                public readonly PropertyDescriptor IDNameProjectSharedString;
                public readonly PropertyDescriptor IDDescProjectSharedString;
                public readonly PropertyDescriptor ChildOrder;
                public readonly PropertyDescriptor Creator;
                public readonly PropertyDescriptor CreationTime;
                public readonly PropertyDescriptor LastModifiedTime;
                public readonly PropertyDescriptor LastModifier;
                public readonly PropertyDescriptor NetworkAutoDetection;
                public readonly PropertyDescriptor IDProjectContent;
                public readonly PropertyDescriptor ProjectContentState;
                public readonly PropertyDescriptor IsProjectContentProtected;
                
                internal DashboardProperties(PropertyOwnerDescriptor owner)
                    : base(owner)
                {
                    IDDashboardParentFolder = RegisterProperty(new PropertyDescriptor("IDDashboardParentFolder", 
                        1, 
                        1, 
                        false, 
                        0, 
                        true,
                        owner));
                    Name = RegisterProperty(new PropertyDescriptor("Name", 
                        2, 
                        2, 
                        false, 
                        50, 
                        true,
                        owner));
                    // IDNameProjectSharedString passes false, while IDDescProjectSharedString on
                    // the next line passes true. The name reference and the description reference
                    // therefore differ in that flag.
                    IDNameProjectSharedString = RegisterProperty(new PropertyDescriptor("IDNameProjectSharedString", 
                        3, 
                        3, 
                        false, 
                        0, 
                        true,
                        owner));
                    IDDescProjectSharedString = RegisterProperty(new PropertyDescriptor("IDDescProjectSharedString", 
                        4, 
                        4, 
                        true, 
                        0, 
                        true,
                        owner));
                    // ChildOrder uses false with length 0 and sits in slot 5, between the
                    // shared-string IDs and Creator.
                    ChildOrder = RegisterProperty(new PropertyDescriptor("ChildOrder", 
                        5, 
                        5, 
                        false, 
                        0, 
                        true,
                        owner));
                    // Creator uses false while LastModifier uses true, even though both have
                    // length 255.
                    Creator = RegisterProperty(new PropertyDescriptor("Creator", 
                        6, 
                        6, 
                        false, 
                        255, 
                        true,
                        owner));
                    // CreationTime and LastModifiedTime both use false with length 0 in slots 7
                    // and 8.
                    CreationTime = RegisterProperty(new PropertyDescriptor("CreationTime", 
                        7, 
                        7, 
                        false, 
                        0, 
                        true,
                        owner));
                    LastModifiedTime = RegisterProperty(new PropertyDescriptor("LastModifiedTime", 
                        8, 
                        8, 
                        false, 
                        0, 
                        true,
                        owner));
                    LastModifier = RegisterProperty(new PropertyDescriptor("LastModifier", 
                        9, 
                        9, 
                        true, 
                        255, 
                        true,
                        owner));
                    NetworkAutoDetection = RegisterProperty(new PropertyDescriptor("NetworkAutoDetection", 
                        10, 
                        10, 
                        false, 
                        0, 
                        true,
                        owner));
                    // The last three properties mirror DashboardCatalog's final three, shifted
                    // from slots 5 to 7 up to slots 11 to 13.
                    IDProjectContent = RegisterProperty(new PropertyDescriptor("IDProjectContent", 
                        11, 
                        11, 
                        true, 
                        0, 
                        true,
                        owner));
                    ProjectContentState = RegisterProperty(new PropertyDescriptor("ProjectContentState", 
                        12, 
                        12, 
                        false, 
                        0, 
                        true,
                        owner));
                    IsProjectContentProtected = RegisterProperty(new PropertyDescriptor("IsProjectContentProtected", 
                        13, 
                        13, 
                        false, 
                        0, 
                        true,
                        owner));
                }
            }
    
    
            /// <summary>
            /// Each entry pairs Dashboard.Properties.Id, inherited from ObjectProperties, with a
            /// key on a child descriptor. The two permission children use IDFolderOrDashboard, and
            /// the other three use IDDashboard.
            /// </summary>
            public sealed class DashboardDependencies : ObjectDependencies 
            {
                public readonly ObjectDependencyDescriptor DashboardRolePermission;
                public readonly ObjectDependencyDescriptor DashboardUserPermission;
                public readonly ObjectDependencyDescriptor DashboardWidget;
                public readonly ObjectDependencyDescriptor DashboardWidgetNetwork;
                public readonly ObjectDependencyDescriptor DashboardLayout;
    
                internal DashboardDependencies()
                {
                    // A DashboardRolePermission entry whose IDFolderOrDashboard equals a
                    // dashboard's Id depends on that dashboard.
                    DashboardRolePermission = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.Dashboard,
                        ObjectDescriptors.Dashboard.Properties.Id,
                        ObjectDescriptors.DashboardRolePermission,
                        ObjectDescriptors.DashboardRolePermission.Properties.IDFolderOrDashboard));
                    DashboardUserPermission = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.Dashboard,
                        ObjectDescriptors.Dashboard.Properties.Id,
                        ObjectDescriptors.DashboardUserPermission,
                        ObjectDescriptors.DashboardUserPermission.Properties.IDFolderOrDashboard));
                    // DashboardWidget, DashboardWidgetNetwork and DashboardLayout all key on
                    // IDDashboard, each read from its own descriptor.
                    DashboardWidget = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.Dashboard,
                        ObjectDescriptors.Dashboard.Properties.Id,
                        ObjectDescriptors.DashboardWidget,
                        ObjectDescriptors.DashboardWidget.Properties.IDDashboard));
                    DashboardWidgetNetwork = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.Dashboard,
                        ObjectDescriptors.Dashboard.Properties.Id,
                        ObjectDescriptors.DashboardWidgetNetwork,
                        ObjectDescriptors.DashboardWidgetNetwork.Properties.IDDashboard));
                    // Last of five registrations, matching the five declared fields in the same
                    // order.
                    DashboardLayout = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.Dashboard,
                        ObjectDescriptors.Dashboard.Properties.Id,
                        ObjectDescriptors.DashboardLayout,
                        ObjectDescriptors.DashboardLayout.Properties.IDDashboard));
                }
            }
        }
#endregion
    }
}
