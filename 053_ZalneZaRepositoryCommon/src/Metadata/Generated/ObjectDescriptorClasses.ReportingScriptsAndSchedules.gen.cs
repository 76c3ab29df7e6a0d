/*
 * Declares metadata descriptors for reporting roles, role links, scripts, schedules, schedule
 * activity and four small lookup types, as nested classes of ObjectDescriptorClasses. Each
 * descriptor defined in full here passes two identifier strings and two names to ObjectDescriptor.
 * Its constructor builds an ObjectProperties subclass by registering PropertyDescriptor entries
 * and may mark up to two of them as parent properties. Its ObjectDependencies subclass is built
 * later, in InitializeDependencies, and where it registers links, each one joins a descriptor's Id
 * property to a property of another descriptor taken from ObjectDescriptors. The Get... overrides
 * hand these objects and the base descriptor to ObjectDescriptor, and the three role-link
 * descriptors also override Equals so that they match their base descriptor's Id.
 */
#pragma warning disable 0169, 1591 // disable the warning for unused private field and missing xml doc

using System;
using ZalneZa.Common.Security;
using ZalneZa.Repository.Resources;

namespace ZalneZa.Repository.Common.Metadata.Generated
{
  public static partial class ObjectDescriptorClasses
  {
    public sealed partial class ReportingRole : ObjectDescriptor
    {
      public sealed partial class ReportingRoleDependencies : ObjectDependencies
      {
        /// <summary>
        /// Registers three dependencies that all start from ReportingRole and its Id property and
        /// end at the IDRole property of ReportingRoleAuthorizationObject, ReportingRoleSetting and
        /// ReportingRolePermission. Every argument is read from ObjectDescriptors, including each
        /// entry's Properties, so this constructor throws a null reference if any of those four
        /// entries or their Properties is not yet assigned when it runs.
        /// </summary>
        internal ReportingRoleDependencies() 
        {
          // Arguments go as source descriptor, source key, target descriptor, target property;
          // every dependency in this file keeps that order, so swapping a pair changes which
          // descriptor is treated as the source.
          ReportingRoleAuthorizationObject = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.ReportingRole, ObjectDescriptors.ReportingRole.Properties.Id, ObjectDescriptors.ReportingRoleAuthorizationObject, ObjectDescriptors.ReportingRoleAuthorizationObject.Properties.IDRole));
          ReportingRoleSetting = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.ReportingRole, ObjectDescriptors.ReportingRole.Properties.Id, ObjectDescriptors.ReportingRoleSetting, ObjectDescriptors.ReportingRoleSetting.Properties.IDRole));
          ReportingRolePermission = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.ReportingRole, ObjectDescriptors.ReportingRole.Properties.Id, ObjectDescriptors.ReportingRolePermission, ObjectDescriptors.ReportingRolePermission.Properties.IDRole));
        }
      }
    }

    /// <summary>
    /// Descriptor with two properties, IDRole and IDAuthorizationObject, that names
    /// ProjectOrModelRoleAuthorizationObject as its base descriptor and registers no dependencies
    /// of its own.
    /// </summary>
    public sealed class ReportingRoleAuthorizationObject : ObjectDescriptor
    {
      /// <summary>
      /// Assigned once, in the constructor, and the private setter keeps it from being replaced
      /// outside this class.
      /// </summary>
      public ReportingRoleAuthorizationObjectProperties Properties  { get; private set; }
      /// <summary>
      /// Stays null until InitializeDependencies runs, and GetDependencies returns this field as
      /// is, so a caller that reaches GetDependencies earlier gets null.
      /// </summary>
      public ReportingRoleAuthorizationObjectDependencies Dependencies  { get; private set; }
      /// <summary>
      /// Read from ObjectDescriptors on each access; both GetBaseDescriptor and Equals go through
      /// this property rather than a stored copy.
      /// </summary>
      public ObjectDescriptorClasses.ProjectOrModelRoleAuthorizationObject BaseDescriptor
      {
        get { return Repository.Common.Metadata.ObjectDescriptors.ProjectOrModelRoleAuthorizationObject; }
      }
      /// <summary>
      /// Counts any non-null descriptor whose Id equals the base descriptor's Id as equal before
      /// falling back to ObjectDescriptor's own comparison. For example, passing
      /// ObjectDescriptors.ProjectOrModelRoleAuthorizationObject itself makes the Id test succeed
      /// and returns true without calling base.Equals.
      /// </summary>
      protected override bool Equals(ObjectDescriptor other)
      {
        // The null test runs first so other.Id is never read through a null reference; a null
        // argument goes straight to base.Equals.
        if (!ReferenceEquals(other, null) && BaseDescriptor.Id.Equals(other.Id))
        {
          return true;
        }
        return base.Equals(other);
      }
      /// <summary>
      /// Builds a new, empty dependencies object; a second call replaces the first one rather than
      /// adding to it.
      /// </summary>
      internal override void InitializeDependencies()
      {
        Dependencies = new ReportingRoleAuthorizationObjectDependencies();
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
      /// Unlike the descriptors below that are their own base and pass one identifier twice, this
      /// call passes two different identifier strings and two different names.
      /// </summary>
      internal ReportingRoleAuthorizationObject() : base("d36701a3-0304-5fb2-b707-0c9e12d4395a", "176e7c16-e41d-4d65-be10-b1e68aaecb6f", "ReportingRoleAuthorizationObject", "ModelRoleAuthorizationObject")
      {
        // PropertiesOwner is inherited and is handed to every PropertyDescriptor the properties
        // class creates, so all of them share one owner.
        Properties = new ReportingRoleAuthorizationObjectProperties(PropertiesOwner);
        // Must follow the assignment above, because it reads Properties.IDRole; in the other order
        // Properties would still be null.
        RegisterParentProperty(Properties.IDRole);
      }
      public sealed class ReportingRoleAuthorizationObjectProperties : ObjectProperties
      {
        public readonly PropertyDescriptor IDRole;
        public readonly PropertyDescriptor IDAuthorizationObject;

        /// <summary>
        /// Both numeric arguments run 1 and 2 in registration order here, and the two properties
        /// share the same remaining arguments.
        /// </summary>
        internal ReportingRoleAuthorizationObjectProperties(PropertyOwnerDescriptor owner) : base(owner)
        {
          IDRole = RegisterProperty(new PropertyDescriptor("IDRole", 1, 1, false, 0, true, owner));
          IDAuthorizationObject = RegisterProperty(new PropertyDescriptor("IDAuthorizationObject", 2, 2, false, 0, true, owner));
        }
      }
      /// <summary>
      /// Registers nothing, so this descriptor has no outgoing dependency links.
      /// </summary>
      public sealed class ReportingRoleAuthorizationObjectDependencies : ObjectDependencies
      {
        internal ReportingRoleAuthorizationObjectDependencies() 
        {
        }
      }
    }

    /// <summary>
    /// Descriptor for a role-permission row with five properties, based on
    /// ProjectOrModelRolePermission, and the only role-link descriptor here whose dependencies
    /// class registers a link.
    /// </summary>
    public sealed class ReportingRolePermission : ObjectDescriptor
    {
      public ReportingRolePermissionProperties Properties  { get; private set; }
      public ReportingRolePermissionDependencies Dependencies  { get; private set; }
      public ObjectDescriptorClasses.ProjectOrModelRolePermission BaseDescriptor
      {
        get { return Repository.Common.Metadata.ObjectDescriptors.ProjectOrModelRolePermission; }
      }
      /// <summary>
      /// Same base-Id rule as ReportingRoleAuthorizationObject: passing
      /// ObjectDescriptors.ProjectOrModelRolePermission, or any descriptor with its Id, returns
      /// true here.
      /// </summary>
      protected override bool Equals(ObjectDescriptor other)
      {
        if (!ReferenceEquals(other, null) && BaseDescriptor.Id.Equals(other.Id))
        {
          return true;
        }
        return base.Equals(other);
      }
      /// <summary>
      /// Called after construction; until then Dependencies and GetDependencies both give null.
      /// </summary>
      internal override void InitializeDependencies()
      {
        Dependencies = new ReportingRolePermissionDependencies();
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
      /// Passes two different identifier strings, and its second name matches the type
      /// BaseDescriptor returns.
      /// </summary>
      internal ReportingRolePermission() : base("58dce489-2ddb-5ddf-bcbe-26e06c0335ab", "f8678808-7175-4f3c-a150-788b97b51179", "ReportingRolePermission", "ProjectOrModelRolePermission")
      {
        Properties = new ReportingRolePermissionProperties(PropertiesOwner);
        // Only IDRole is marked as a parent property; IDPermission is registered as an ordinary
        // property.
        RegisterParentProperty(Properties.IDRole);
      }
      public sealed class ReportingRolePermissionProperties : ObjectProperties
      {
        public readonly PropertyDescriptor IDRole;
        public readonly PropertyDescriptor IDPermission;
        public readonly PropertyDescriptor IDProjectContent;
        public readonly PropertyDescriptor ProjectContentState;
        public readonly PropertyDescriptor IsProjectContentProtected;

        /// <summary>
        /// The five properties are numbered 1 to 5 in both numeric positions; IDProjectContent is
        /// the only one here whose fourth argument is true.
        /// </summary>
        internal ReportingRolePermissionProperties(PropertyOwnerDescriptor owner) : base(owner)
        {
          IDRole = RegisterProperty(new PropertyDescriptor("IDRole", 1, 1, false, 0, true, owner));
          IDPermission = RegisterProperty(new PropertyDescriptor("IDPermission", 2, 2, false, 0, true, owner));
          IDProjectContent = RegisterProperty(new PropertyDescriptor("IDProjectContent", 3, 3, true, 0, true, owner));
          ProjectContentState = RegisterProperty(new PropertyDescriptor("ProjectContentState", 4, 4, false, 0, true, owner));
          IsProjectContentProtected = RegisterProperty(new PropertyDescriptor("IsProjectContentProtected", 5, 5, false, 0, true, owner));
        }
      }
      public sealed class ReportingRolePermissionDependencies : ObjectDependencies
      {
        /// <summary>
        /// Name used as it stands; it also names the ObjectDescriptors entry the link points to.
        /// </summary>
        public readonly ObjectDependencyDescriptor ReportingRegisterredRolePermission;

        internal ReportingRolePermissionDependencies() 
        {
          // Joins this descriptor's Id to the IDRolePerm property of
          // ReportingRegisterredRolePermission. It reads ObjectDescriptors.ReportingRolePermission
          // and its Properties, so it throws if run before that entry is assigned; building it in
          // InitializeDependencies rather than in the descriptor constructor leaves room for the
          // entry to be set first.
          ReportingRegisterredRolePermission = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.ReportingRolePermission, ObjectDescriptors.ReportingRolePermission.Properties.Id, ObjectDescriptors.ReportingRegisterredRolePermission, ObjectDescriptors.ReportingRegisterredRolePermission.Properties.IDRolePerm));
        }
      }
    }

    /// <summary>
    /// Descriptor for a role-setting row with six properties, based on ProjectOrModelRoleSetting,
    /// with an empty dependencies class.
    /// </summary>
    public sealed class ReportingRoleSetting : ObjectDescriptor
    {
      public ReportingRoleSettingProperties Properties  { get; private set; }
      public ReportingRoleSettingDependencies Dependencies  { get; private set; }
      public ObjectDescriptorClasses.ProjectOrModelRoleSetting BaseDescriptor
      {
        get { return Repository.Common.Metadata.ObjectDescriptors.ProjectOrModelRoleSetting; }
      }
      /// <summary>
      /// Same base-Id rule as the other role-link descriptors: a descriptor with
      /// ProjectOrModelRoleSetting's Id is reported equal here.
      /// </summary>
      protected override bool Equals(ObjectDescriptor other)
      {
        if (!ReferenceEquals(other, null) && BaseDescriptor.Id.Equals(other.Id))
        {
          return true;
        }
        return base.Equals(other);
      }
      internal override void InitializeDependencies()
      {
        Dependencies = new ReportingRoleSettingDependencies();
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
      /// Two different identifier strings again; the second name matches the type BaseDescriptor
      /// returns.
      /// </summary>
      internal ReportingRoleSetting() : base("1e4eecd9-a01b-5ac0-8b5a-c8fc8e773852", "d4eb130a-f810-480e-a86e-8a69b8d39642", "ReportingRoleSetting", "ProjectOrModelRoleSetting")
      {
        Properties = new ReportingRoleSettingProperties(PropertiesOwner);
        // IDRole is the single parent property, as for the other two role-link descriptors.
        RegisterParentProperty(Properties.IDRole);
      }
      public sealed class ReportingRoleSettingProperties : ObjectProperties
      {
        public readonly PropertyDescriptor IDRole;
        public readonly PropertyDescriptor IDSetting;
        public readonly PropertyDescriptor Value;
        public readonly PropertyDescriptor IDProjectContent;
        public readonly PropertyDescriptor ProjectContentState;
        public readonly PropertyDescriptor IsProjectContentProtected;

        /// <summary>
        /// Both numeric arguments run 1 to 6 in registration order.
        /// </summary>
        internal ReportingRoleSettingProperties(PropertyOwnerDescriptor owner) : base(owner)
        {
          IDRole = RegisterProperty(new PropertyDescriptor("IDRole", 1, 1, false, 0, true, owner));
          IDSetting = RegisterProperty(new PropertyDescriptor("IDSetting", 2, 2, false, 0, true, owner));
          // Value is the only property of this class with a non-zero fifth argument (2000), and
          // one of two with a true fourth argument.
          Value = RegisterProperty(new PropertyDescriptor("Value", 3, 3, true, 2000, true, owner));
          IDProjectContent = RegisterProperty(new PropertyDescriptor("IDProjectContent", 4, 4, true, 0, true, owner));
          ProjectContentState = RegisterProperty(new PropertyDescriptor("ProjectContentState", 5, 5, false, 0, true, owner));
          IsProjectContentProtected = RegisterProperty(new PropertyDescriptor("IsProjectContentProtected", 6, 6, false, 0, true, owner));
        }
      }
      public sealed class ReportingRoleSettingDependencies : ObjectDependencies
      {
        internal ReportingRoleSettingDependencies() 
        {
        }
      }
    }

    /// <summary>
    /// Descriptor for a reporting script, whose base is its own ObjectDescriptors entry. It has one
    /// parent property, no dependency links, and reports lazy-loading properties.
    /// </summary>
    public sealed class ReportingScript : ObjectDescriptor
    {
      public ReportingScriptProperties Properties  { get; private set; }
      /// <summary>
      /// Always true for this type. In this file only ReportingScript, ReportingSchedule and
      /// ReportingScheduleActivity override it, and those three are also the only ones whose last
      /// properties carry a first number ahead of the second, such as Script with 17 and 9.
      /// </summary>
      public override bool HasLazyLoadingProperties 
      {
        get { return true; }
      }
      public ReportingScriptDependencies Dependencies  { get; private set; }
      /// <summary>
      /// Returns the ObjectDescriptors entry of this same class type; this class does not override
      /// Equals, so comparisons use ObjectDescriptor's rule only.
      /// </summary>
      public ObjectDescriptorClasses.ReportingScript BaseDescriptor
      {
        get { return Repository.Common.Metadata.ObjectDescriptors.ReportingScript; }
      }
      internal override void InitializeDependencies()
      {
        Dependencies = new ReportingScriptDependencies();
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
      /// The same identifier string is passed twice and the same name twice, the pattern every
      /// self-based descriptor in this file follows.
      /// </summary>
      internal ReportingScript() : base("6f914f28-886b-4284-9b58-d7623812ea2a", "6f914f28-886b-4284-9b58-d7623812ea2a", "ReportingScript", "ReportingScript")
      {
        Properties = new ReportingScriptProperties(PropertiesOwner);
        // IDReporting is the parent property, and it must be registered after Properties is
        // assigned on the line above.
        RegisterParentProperty(Properties.IDReporting);
      }
      public sealed class ReportingScriptProperties : ObjectProperties
      {
        public readonly PropertyDescriptor IDReporting;
        public readonly PropertyDescriptor Name;
        public readonly PropertyDescriptor Description;
        public readonly PropertyDescriptor IDReportingScriptLanguage;
        public readonly PropertyDescriptor IDReportingScriptEvent;
        public readonly PropertyDescriptor IDProjectContent;
        public readonly PropertyDescriptor ProjectContentState;
        public readonly PropertyDescriptor IsProjectContentProtected;
        public readonly PropertyDescriptor Script;

        /// <summary>
        /// The first eight properties are numbered 1 to 8 in both positions. Script is registered
        /// last with a first number of 17 but a second of 9, so code that reads either number must
        /// not assume the two are equal. Its fifth argument, 1073741823, is the largest value in
        /// this file.
        /// </summary>
        internal ReportingScriptProperties(PropertyOwnerDescriptor owner) : base(owner)
        {
          IDReporting = RegisterProperty(new PropertyDescriptor("IDReporting", 1, 1, false, 0, true, owner));
          // Name and Description take fifth arguments of 50 and 200, the same values the lookup
          // descriptors below use for their Name and Description.
          Name = RegisterProperty(new PropertyDescriptor("Name", 2, 2, false, 50, true, owner));
          Description = RegisterProperty(new PropertyDescriptor("Description", 3, 3, true, 200, true, owner));
          IDReportingScriptLanguage = RegisterProperty(new PropertyDescriptor("IDReportingScriptLanguage", 4, 4, false, 0, true, owner));
          IDReportingScriptEvent = RegisterProperty(new PropertyDescriptor("IDReportingScriptEvent", 5, 5, false, 0, true, owner));
          IDProjectContent = RegisterProperty(new PropertyDescriptor("IDProjectContent", 6, 6, true, 0, true, owner));
          ProjectContentState = RegisterProperty(new PropertyDescriptor("ProjectContentState", 7, 7, false, 0, true, owner));
          IsProjectContentProtected = RegisterProperty(new PropertyDescriptor("IsProjectContentProtected", 8, 8, false, 0, true, owner));
          Script = RegisterProperty(new PropertyDescriptor("Script", 17, 9, true, 1073741823, true, owner));
        }
      }
      public sealed class ReportingScriptDependencies : ObjectDependencies
      {
        internal ReportingScriptDependencies() 
        {
        }
      }
    }

    /// <summary>
    /// Lookup descriptor with exactly three properties, Name, Description and Enum, no parent
    /// property and no dependency links; ReportingScriptLanguage, ReportingScheduleDeliveryType and
    /// ReportingScheduleFormatType have the same shape.
    /// </summary>
    public sealed class ReportingScriptEvent : ObjectDescriptor
    {
      public ReportingScriptEventProperties Properties  { get; private set; }
      public ReportingScriptEventDependencies Dependencies  { get; private set; }
      public ObjectDescriptorClasses.ReportingScriptEvent BaseDescriptor
      {
        get { return Repository.Common.Metadata.ObjectDescriptors.ReportingScriptEvent; }
      }
      internal override void InitializeDependencies()
      {
        Dependencies = new ReportingScriptEventDependencies();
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
      /// Self-based, so the identifier and name are each passed twice.
      /// </summary>
      internal ReportingScriptEvent() : base("fc409e04-9748-474c-a557-ffa768ac2320", "fc409e04-9748-474c-a557-ffa768ac2320", "ReportingScriptEvent", "ReportingScriptEvent")
      {
        // No RegisterParentProperty call follows, so this descriptor has no parent property.
        Properties = new ReportingScriptEventProperties(PropertiesOwner);
      }
      public sealed class ReportingScriptEventProperties : ObjectProperties
      {
        public readonly PropertyDescriptor Name;
        public readonly PropertyDescriptor Description;
        public readonly PropertyDescriptor Enum;

        /// <summary>
        /// Enum's fourth argument is false and its fifth is 0, while Description is the only one of
        /// the three with a true fourth argument.
        /// </summary>
        internal ReportingScriptEventProperties(PropertyOwnerDescriptor owner) : base(owner)
        {
          Name = RegisterProperty(new PropertyDescriptor("Name", 1, 1, false, 50, true, owner));
          Description = RegisterProperty(new PropertyDescriptor("Description", 2, 2, true, 200, true, owner));
          Enum = RegisterProperty(new PropertyDescriptor("Enum", 3, 3, false, 0, true, owner));
        }
      }
      public sealed class ReportingScriptEventDependencies : ObjectDependencies
      {
        internal ReportingScriptEventDependencies() 
        {
        }
      }
    }

    /// <summary>
    /// Lookup descriptor with the same three-property shape as ReportingScriptEvent.
    /// </summary>
    public sealed class ReportingScriptLanguage : ObjectDescriptor
    {
      public ReportingScriptLanguageProperties Properties  { get; private set; }
      public ReportingScriptLanguageDependencies Dependencies  { get; private set; }
      public ObjectDescriptorClasses.ReportingScriptLanguage BaseDescriptor
      {
        get { return Repository.Common.Metadata.ObjectDescriptors.ReportingScriptLanguage; }
      }
      internal override void InitializeDependencies()
      {
        Dependencies = new ReportingScriptLanguageDependencies();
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
      /// Self-based, with the identifier and name each passed twice.
      /// </summary>
      internal ReportingScriptLanguage() : base("389bf369-01f0-4c4c-a6e2-15cc0803c989", "389bf369-01f0-4c4c-a6e2-15cc0803c989", "ReportingScriptLanguage", "ReportingScriptLanguage")
      {
        // Like the other lookup types, it registers no parent property.
        Properties = new ReportingScriptLanguageProperties(PropertiesOwner);
      }
      public sealed class ReportingScriptLanguageProperties : ObjectProperties
      {
        public readonly PropertyDescriptor Name;
        public readonly PropertyDescriptor Description;
        public readonly PropertyDescriptor Enum;

        /// <summary>
        /// Arguments match those of ReportingScriptEventProperties position by position.
        /// </summary>
        internal ReportingScriptLanguageProperties(PropertyOwnerDescriptor owner) : base(owner)
        {
          Name = RegisterProperty(new PropertyDescriptor("Name", 1, 1, false, 50, true, owner));
          Description = RegisterProperty(new PropertyDescriptor("Description", 2, 2, true, 200, true, owner));
          Enum = RegisterProperty(new PropertyDescriptor("Enum", 3, 3, false, 0, true, owner));
        }
      }
      public sealed class ReportingScriptLanguageDependencies : ObjectDependencies
      {
        internal ReportingScriptLanguageDependencies() 
        {
        }
      }
    }

    /// <summary>
    /// Descriptor for a reporting schedule with twenty-four properties, two parent properties and
    /// one dependency link to ReportingScheduleActivity; it also reports lazy-loading properties.
    /// </summary>
    public sealed class ReportingSchedule : ObjectDescriptor
    {
      public ReportingScheduleProperties Properties  { get; private set; }
      /// <summary>
      /// Always true for this type, one of the three descriptors in this file that override it.
      /// </summary>
      public override bool HasLazyLoadingProperties 
      {
        get { return true; }
      }
      public ReportingScheduleDependencies Dependencies  { get; private set; }
      public ObjectDescriptorClasses.ReportingSchedule BaseDescriptor
      {
        get { return Repository.Common.Metadata.ObjectDescriptors.ReportingSchedule; }
      }
      internal override void InitializeDependencies()
      {
        Dependencies = new ReportingScheduleDependencies();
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
      /// Self-based, with the identifier and name each passed twice.
      /// </summary>
      internal ReportingSchedule() : base("6fa359ad-b81c-4d92-b973-44df4e17f543", "6fa359ad-b81c-4d92-b973-44df4e17f543", "ReportingSchedule", "ReportingSchedule")
      {
        Properties = new ReportingScheduleProperties(PropertiesOwner);
        // This is the only descriptor here with two parent properties, and they are registered in
        // this order: IDReporting first, then IDReportingBook.
        RegisterParentProperty(Properties.IDReporting);
        // IDReportingBook is registered with a true fourth argument, while IDReporting above has
        // false.
        RegisterParentProperty(Properties.IDReportingBook);
      }
      public sealed class ReportingScheduleProperties : ObjectProperties
      {
        public readonly PropertyDescriptor IDReporting;
        public readonly PropertyDescriptor IDAuthorizationObject;
        public readonly PropertyDescriptor IDProjectNameSharedString;
        public readonly PropertyDescriptor Description;
        public readonly PropertyDescriptor IsEnabled;
        public readonly PropertyDescriptor LoggingLevel;
        public readonly PropertyDescriptor IDScheduleDeliveryType;
        public readonly PropertyDescriptor IDScheduleFormatType;
        public readonly PropertyDescriptor IDReportingBook;
        public readonly PropertyDescriptor RunAsSSOType;
        public readonly PropertyDescriptor RunAsUserName;
        public readonly PropertyDescriptor RunAsUserPassword;
        public readonly PropertyDescriptor Schedule;
        public readonly PropertyDescriptor StartTime;
        public readonly PropertyDescriptor EndTime;
        public readonly PropertyDescriptor IDXMLDeliveryDefinition;
        public readonly PropertyDescriptor IDXMLNotificationDefinition;
        public readonly PropertyDescriptor TimeZone;
        public readonly PropertyDescriptor IDProjectDescSharedString;
        public readonly PropertyDescriptor IDProjectContent;
        public readonly PropertyDescriptor ProjectContentState;
        public readonly PropertyDescriptor IsProjectContentProtected;
        public readonly PropertyDescriptor XMLDelivery;
        public readonly PropertyDescriptor XMLNotification;

        /// <summary>
        /// Second numbers run 1 to 24 in registration order. First numbers match them up to 22,
        /// then jump to 31 and 32 for XMLDelivery and XMLNotification.
        /// </summary>
        internal ReportingScheduleProperties(PropertyOwnerDescriptor owner) : base(owner)
        {
          IDReporting = RegisterProperty(new PropertyDescriptor("IDReporting", 1, 1, false, 0, true, owner));
          IDAuthorizationObject = RegisterProperty(new PropertyDescriptor("IDAuthorizationObject", 2, 2, false, 0, true, owner));
          IDProjectNameSharedString = RegisterProperty(new PropertyDescriptor("IDProjectNameSharedString", 3, 3, true, 0, true, owner));
          Description = RegisterProperty(new PropertyDescriptor("Description", 4, 4, true, 200, true, owner));
          IsEnabled = RegisterProperty(new PropertyDescriptor("IsEnabled", 5, 5, false, 0, true, owner));
          LoggingLevel = RegisterProperty(new PropertyDescriptor("LoggingLevel", 6, 6, false, 0, true, owner));
          IDScheduleDeliveryType = RegisterProperty(new PropertyDescriptor("IDScheduleDeliveryType", 7, 7, false, 0, true, owner));
          IDScheduleFormatType = RegisterProperty(new PropertyDescriptor("IDScheduleFormatType", 8, 8, false, 0, true, owner));
          IDReportingBook = RegisterProperty(new PropertyDescriptor("IDReportingBook", 9, 9, true, 0, true, owner));
          RunAsSSOType = RegisterProperty(new PropertyDescriptor("RunAsSSOType", 10, 10, true, 0, true, owner));
          // RunAsUserName and RunAsUserPassword both take 500 as fifth argument and true as
          // fourth.
          RunAsUserName = RegisterProperty(new PropertyDescriptor("RunAsUserName", 11, 11, true, 500, true, owner));
          RunAsUserPassword = RegisterProperty(new PropertyDescriptor("RunAsUserPassword", 12, 12, true, 500, true, owner));
          // Schedule takes 2000 as fifth argument, the same value as ReportingRoleSetting.Value
          // and ReportingScheduleActivity.Message.
          Schedule = RegisterProperty(new PropertyDescriptor("Schedule", 13, 13, true, 2000, true, owner));
          StartTime = RegisterProperty(new PropertyDescriptor("StartTime", 14, 14, true, 0, true, owner));
          EndTime = RegisterProperty(new PropertyDescriptor("EndTime", 15, 15, true, 0, true, owner));
          IDXMLDeliveryDefinition = RegisterProperty(new PropertyDescriptor("IDXMLDeliveryDefinition", 16, 16, true, 0, true, owner));
          IDXMLNotificationDefinition = RegisterProperty(new PropertyDescriptor("IDXMLNotificationDefinition", 17, 17, true, 0, true, owner));
          TimeZone = RegisterProperty(new PropertyDescriptor("TimeZone", 18, 18, true, 0, true, owner));
          IDProjectDescSharedString = RegisterProperty(new PropertyDescriptor("IDProjectDescSharedString", 19, 19, true, 0, true, owner));
          IDProjectContent = RegisterProperty(new PropertyDescriptor("IDProjectContent", 20, 20, true, 0, true, owner));
          ProjectContentState = RegisterProperty(new PropertyDescriptor("ProjectContentState", 21, 21, false, 0, true, owner));
          IsProjectContentProtected = RegisterProperty(new PropertyDescriptor("IsProjectContentProtected", 22, 22, false, 0, true, owner));
          // XMLDelivery is 31 and 23 and XMLNotification is 32 and 24; both take 1073741823 as
          // fifth argument.
          XMLDelivery = RegisterProperty(new PropertyDescriptor("XMLDelivery", 31, 23, true, 1073741823, true, owner));
          XMLNotification = RegisterProperty(new PropertyDescriptor("XMLNotification", 32, 24, true, 1073741823, true, owner));
        }
      }
      public sealed class ReportingScheduleDependencies : ObjectDependencies
      {
        /// <summary>
        /// The single link of this descriptor, filled in by the constructor below.
        /// </summary>
        public readonly ObjectDependencyDescriptor ReportingScheduleActivity;

        internal ReportingScheduleDependencies() 
        {
          // Joins ReportingSchedule's Id to ReportingScheduleActivity's IDReportingSchedule; the
          // activity descriptor also marks that same property as its parent property, so one
          // property ties both sides. Both entries must be assigned in ObjectDescriptors before
          // this runs.
          ReportingScheduleActivity = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.ReportingSchedule, ObjectDescriptors.ReportingSchedule.Properties.Id, ObjectDescriptors.ReportingScheduleActivity, ObjectDescriptors.ReportingScheduleActivity.Properties.IDReportingSchedule));
        }
      }
    }

    /// <summary>
    /// Descriptor for one schedule activity record with seven properties, whose parent property is
    /// IDReportingSchedule. It has no dependency links and reports lazy-loading properties.
    /// </summary>
    public sealed class ReportingScheduleActivity : ObjectDescriptor
    {
      public ReportingScheduleActivityProperties Properties  { get; private set; }
      /// <summary>
      /// Always true for this type, one of the three descriptors in this file that override it.
      /// </summary>
      public override bool HasLazyLoadingProperties 
      {
        get { return true; }
      }
      public ReportingScheduleActivityDependencies Dependencies  { get; private set; }
      public ObjectDescriptorClasses.ReportingScheduleActivity BaseDescriptor
      {
        get { return Repository.Common.Metadata.ObjectDescriptors.ReportingScheduleActivity; }
      }
      internal override void InitializeDependencies()
      {
        Dependencies = new ReportingScheduleActivityDependencies();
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
      /// Self-based, with the identifier and name each passed twice.
      /// </summary>
      internal ReportingScheduleActivity() : base("c0220935-77c0-428d-ac89-ef1629e46311", "c0220935-77c0-428d-ac89-ef1629e46311", "ReportingScheduleActivity", "ReportingScheduleActivity")
      {
        Properties = new ReportingScheduleActivityProperties(PropertiesOwner);
        // The parent property is the target property of ReportingScheduleDependencies' link.
        RegisterParentProperty(Properties.IDReportingSchedule);
      }
      public sealed class ReportingScheduleActivityProperties : ObjectProperties
      {
        public readonly PropertyDescriptor IDReportingSchedule;
        public readonly PropertyDescriptor ExecutionTime;
        public readonly PropertyDescriptor Duration;
        public readonly PropertyDescriptor IDScheduleResultType;
        public readonly PropertyDescriptor Message;
        public readonly PropertyDescriptor IDXMLResultDefinition;
        public readonly PropertyDescriptor XMLResult;

        /// <summary>
        /// Second numbers run 1 to 7; the first six properties match, and XMLResult jumps to 15 for
        /// its first number.
        /// </summary>
        internal ReportingScheduleActivityProperties(PropertyOwnerDescriptor owner) : base(owner)
        {
          IDReportingSchedule = RegisterProperty(new PropertyDescriptor("IDReportingSchedule", 1, 1, false, 0, true, owner));
          ExecutionTime = RegisterProperty(new PropertyDescriptor("ExecutionTime", 2, 2, false, 0, true, owner));
          Duration = RegisterProperty(new PropertyDescriptor("Duration", 3, 3, false, 0, true, owner));
          IDScheduleResultType = RegisterProperty(new PropertyDescriptor("IDScheduleResultType", 4, 4, false, 0, true, owner));
          // Message takes 2000 as fifth argument, like ReportingSchedule.Schedule.
          Message = RegisterProperty(new PropertyDescriptor("Message", 5, 5, true, 2000, true, owner));
          IDXMLResultDefinition = RegisterProperty(new PropertyDescriptor("IDXMLResultDefinition", 6, 6, true, 0, true, owner));
          // Third of the properties registered with 1073741823, together with Script and the two
          // schedule XML properties.
          XMLResult = RegisterProperty(new PropertyDescriptor("XMLResult", 15, 7, true, 1073741823, true, owner));
        }
      }
      public sealed class ReportingScheduleActivityDependencies : ObjectDependencies
      {
        internal ReportingScheduleActivityDependencies() 
        {
        }
      }
    }

    /// <summary>
    /// Lookup descriptor with the same three-property shape as ReportingScriptEvent.
    /// </summary>
    public sealed class ReportingScheduleDeliveryType : ObjectDescriptor
    {
      public ReportingScheduleDeliveryTypeProperties Properties  { get; private set; }
      public ReportingScheduleDeliveryTypeDependencies Dependencies  { get; private set; }
      public ObjectDescriptorClasses.ReportingScheduleDeliveryType BaseDescriptor
      {
        get { return Repository.Common.Metadata.ObjectDescriptors.ReportingScheduleDeliveryType; }
      }
      internal override void InitializeDependencies()
      {
        Dependencies = new ReportingScheduleDeliveryTypeDependencies();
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
      /// Self-based, with the identifier and name each passed twice.
      /// </summary>
      internal ReportingScheduleDeliveryType() : base("0ef2d579-a380-4c50-b3dd-97e0767b6ef7", "0ef2d579-a380-4c50-b3dd-97e0767b6ef7", "ReportingScheduleDeliveryType", "ReportingScheduleDeliveryType")
      {
        // No parent property is registered for this lookup type.
        Properties = new ReportingScheduleDeliveryTypeProperties(PropertiesOwner);
      }
      public sealed class ReportingScheduleDeliveryTypeProperties : ObjectProperties
      {
        public readonly PropertyDescriptor Name;
        public readonly PropertyDescriptor Description;
        public readonly PropertyDescriptor Enum;

        /// <summary>
        /// Arguments match those of the other lookup descriptors position by position.
        /// </summary>
        internal ReportingScheduleDeliveryTypeProperties(PropertyOwnerDescriptor owner) : base(owner)
        {
          Name = RegisterProperty(new PropertyDescriptor("Name", 1, 1, false, 50, true, owner));
          Description = RegisterProperty(new PropertyDescriptor("Description", 2, 2, true, 200, true, owner));
          Enum = RegisterProperty(new PropertyDescriptor("Enum", 3, 3, false, 0, true, owner));
        }
      }
      public sealed class ReportingScheduleDeliveryTypeDependencies : ObjectDependencies
      {
        internal ReportingScheduleDeliveryTypeDependencies() 
        {
        }
      }
    }

    /// <summary>
    /// Lookup descriptor with the same three-property shape as ReportingScriptEvent.
    /// </summary>
    public sealed class ReportingScheduleFormatType : ObjectDescriptor
    {
      public ReportingScheduleFormatTypeProperties Properties  { get; private set; }
      public ReportingScheduleFormatTypeDependencies Dependencies  { get; private set; }
      public ObjectDescriptorClasses.ReportingScheduleFormatType BaseDescriptor
      {
        get { return Repository.Common.Metadata.ObjectDescriptors.ReportingScheduleFormatType; }
      }
      internal override void InitializeDependencies()
      {
        Dependencies = new ReportingScheduleFormatTypeDependencies();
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
      /// Self-based, with the identifier and name each passed twice.
      /// </summary>
      internal ReportingScheduleFormatType() : base("86412a1b-c90a-4ceb-9afe-ac803629ab71", "86412a1b-c90a-4ceb-9afe-ac803629ab71", "ReportingScheduleFormatType", "ReportingScheduleFormatType")
      {
        // No parent property is registered for this lookup type.
        Properties = new ReportingScheduleFormatTypeProperties(PropertiesOwner);
      }
      public sealed class ReportingScheduleFormatTypeProperties : ObjectProperties
      {
        public readonly PropertyDescriptor Name;
        public readonly PropertyDescriptor Description;
        public readonly PropertyDescriptor Enum;

        /// <summary>
        /// Arguments match those of the other lookup descriptors position by position.
        /// </summary>
        internal ReportingScheduleFormatTypeProperties(PropertyOwnerDescriptor owner) : base(owner)
        {
          Name = RegisterProperty(new PropertyDescriptor("Name", 1, 1, false, 50, true, owner));
          Description = RegisterProperty(new PropertyDescriptor("Description", 2, 2, true, 200, true, owner));
          Enum = RegisterProperty(new PropertyDescriptor("Enum", 3, 3, false, 0, true, owner));
        }
      }
      /// <summary>
      /// Registers nothing, like the other lookup types, so InitializeDependencies only supplies an
      /// empty dependencies object.
      /// </summary>
      public sealed class ReportingScheduleFormatTypeDependencies : ObjectDependencies
      {
        internal ReportingScheduleFormatTypeDependencies() 
        {
        }
      }
    }
  }
}
