/*
 * Declares metadata descriptors for reporting folders, folder prints, folder types, joined users,
 * and the role and user permission and setting records at folder and object level. Each descriptor
 * passes two identifier strings and two names to ObjectDescriptor and builds a properties object
 * that registers one PropertyDescriptor per field. All but ReportingFolderType then register a
 * parent property. The folder-level permission and setting descriptors name an object-level
 * descriptor as BaseDescriptor, reuse its identifier and name as their second pair, and widen
 * Equals so the pair compare equal. Dependency objects read the shared ObjectDescriptors
 * instances, so they are built in InitializeDependencies after construction, not in the
 * constructors.
 */
using System;
using ZalneZa.Repository.Common.Metadata.Generated;

namespace ZalneZa.Repository.Common.Metadata.Generated
{
public static partial class ObjectDescriptorClasses
{
	
	public sealed partial class ReportingFolder : ObjectDescriptor 
	{
		public sealed partial class ReportingFolderDependencies : ObjectDependencies
		{
			/// <summary>
			/// Each dependency pairs ObjectDescriptors.ReportingFolder and its Id property, as the
			/// source, with a target descriptor and the target's property that refers back to the
			/// folder. The result of each RegisterDependency call is kept in the field of the same
			/// name.
			/// </summary>
			internal ReportingFolderDependencies()
			{
				// Folder prints point back through IDReportingFolder, which ReportingFolderPrint
				// also registers as its parent property.
				ReportingFolderPrint                                            = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.ReportingFolder, ObjectDescriptors.ReportingFolder.Properties.Id, ObjectDescriptors.ReportingFolderPrint, ObjectDescriptors.ReportingFolderPrint.Properties.IDReportingFolder           ));
				ReportingPOV                                                    = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.ReportingFolder, ObjectDescriptors.ReportingFolder.Properties.Id, ObjectDescriptors.ReportingPOV,         ObjectDescriptors.ReportingPOV.Properties.IDReportingFolder                   ));
				// The permission and setting targets point back through a property named
				// IDFolderReport, not IDReportingFolder. The name used here must be a field that
				// the target's properties class actually declares.
				ReportingFolderUserPermission                                   = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.ReportingFolder, ObjectDescriptors.ReportingFolder.Properties.Id, ObjectDescriptors.ReportingFolderUserPermission,  ObjectDescriptors.ReportingFolderUserPermission.Properties.IDFolderReport       ));
				ReportingFolderRolePermission                                   = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.ReportingFolder, ObjectDescriptors.ReportingFolder.Properties.Id, ObjectDescriptors.ReportingFolderRolePermission,  ObjectDescriptors.ReportingFolderRolePermission.Properties.IDFolderReport       ));
				// Reports point back through IDReportingParentFolder, the same property name that
				// folders use for themselves on the next line.
				ReportingReport                                                 = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.ReportingFolder, ObjectDescriptors.ReportingFolder.Properties.Id, ObjectDescriptors.ReportingReport,          ObjectDescriptors.ReportingReport.Properties.IDReportingParentFolder          ));
				// ReportingFolder is both source and target here: one folder's Id is linked to the
				// IDReportingParentFolder of another folder record.
				ReportingFolder                                                 = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.ReportingFolder, ObjectDescriptors.ReportingFolder.Properties.Id, ObjectDescriptors.ReportingFolder,          ObjectDescriptors.ReportingFolder.Properties.IDReportingParentFolder          ));
				ReportingFolderRoleSetting                                      = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.ReportingFolder, ObjectDescriptors.ReportingFolder.Properties.Id, ObjectDescriptors.ReportingFolderRoleSetting,   ObjectDescriptors.ReportingFolderRoleSetting.Properties.IDFolderReport     ));
				ReportingFolderUserSetting                                      = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.ReportingFolder, ObjectDescriptors.ReportingFolder.Properties.Id, ObjectDescriptors.ReportingFolderUserSetting,   ObjectDescriptors.ReportingFolderUserSetting.Properties.IDFolderReport     ));
			}
		}
	}
	
	/// <summary>
	/// Serves as its own base descriptor and keeps the inherited Equals, unlike the folder
	/// permission and setting descriptors further down.
	/// </summary>
	public sealed class ReportingFolderPrint : ObjectDescriptor 
	{
		/// <summary>
		/// Both identifier arguments are the same string and both names are "ReportingFolderPrint",
		/// which matches BaseDescriptor returning a descriptor of this same type.
		/// </summary>
		internal ReportingFolderPrint()
			: base("6d665c32-e502-47f1-9769-c30b2cf48745", "6d665c32-e502-47f1-9769-c30b2cf48745", "ReportingFolderPrint", "ReportingFolderPrint")
		{
			// Properties must be assigned before the next line reads Properties.IDReportingFolder.
			// If the two lines were swapped, that read would go through a null reference and
			// throw.
			Properties = new ReportingFolderPrintProperties(PropertiesOwner);
			// Marks IDReportingFolder as the link to the parent record. It is the same property
			// that ReportingFolderDependencies uses as the target of its ReportingFolderPrint
			// link.
			RegisterParentProperty(Properties.IDReportingFolder);
		}

		/// <summary>
		/// Assigned once in the constructor. The private setter keeps callers from replacing it.
		/// </summary>
		public ReportingFolderPrintProperties Properties
		{
			get;
			private set;
		}
		
		/// <summary>
		/// Stays null until InitializeDependencies runs, because the constructor never assigns it.
		/// GetDependencies returns the same value, so it also yields null before that call.
		/// </summary>
		public ReportingFolderPrintDependencies Dependencies
		{
			get;
			private set;
		}
		
		/// <summary>
		/// Returns the shared instance held by ObjectDescriptors, not this. Every
		/// ReportingFolderPrint therefore reports the same base.
		/// </summary>
		public ObjectDescriptorClasses.ReportingFolderPrint BaseDescriptor
		{
			get { return ObjectDescriptors.ReportingFolderPrint; }
		}

		/// <summary>
		/// ReportingFolderPrint is the only descriptor in this file that overrides this, returning
		/// true. Its properties include the two XML layout fields, which carry by far the largest
		/// fifth constructor argument.
		/// </summary>
		public override bool HasLazyLoadingProperties
		{
			get { return true; }
		}

		/// <summary>
		/// The dependencies constructor reads ObjectDescriptors.ReportingFolderPrint, the very
		/// descriptor this class describes. It is therefore run here, after the descriptors exist,
		/// rather than in the constructor.
		/// </summary>
		internal override void InitializeDependencies()
		{
			Dependencies = new ReportingFolderPrintDependencies();
		}

		/// <summary>
		/// The three protected overrides hand the typed members to ObjectDescriptor as their base
		/// types, so code written against the base class reaches the same objects.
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

		/// <summary>
		/// The field names here are the ones other descriptors cite. For example,
		/// ReportingFolderDependencies relies on IDReportingFolder existing.
		/// </summary>
		public sealed class ReportingFolderPrintProperties : ObjectProperties
		{ 
			public readonly PropertyDescriptor IDReportingFolder;
			public readonly PropertyDescriptor Name;
			public readonly PropertyDescriptor Description;
			public readonly PropertyDescriptor IDXMLPrintLayoutDefinition;
			public readonly PropertyDescriptor IDXMLPageLayoutDefinition;
			public readonly PropertyDescriptor XMLPrintLayout;
			public readonly PropertyDescriptor XMLPageLayout;

			/// <summary>
			/// The second numeric argument runs 1 through 7 in registration order. The first
			/// matches it for the first five fields, then jumps to 14 and 15 for the two XML layout
			/// fields, so the two numbers are not interchangeable.
			/// </summary>
			internal ReportingFolderPrintProperties(PropertyOwnerDescriptor owner)
				: base(owner)
			{
				// The third argument is false for IDReportingFolder and Name and true for the five
				// fields after them. The fifth argument is 0 for every field whose name starts
				// with ID.
				IDReportingFolder          = RegisterProperty(new PropertyDescriptor("IDReportingFolder",          1,  1, false, 0,          true, owner));
				// A fifth argument of 50 for Name and 200 for Description is the same pair that
				// ReportingFolderTypeProperties uses.
				Name                       = RegisterProperty(new PropertyDescriptor("Name",                       2,  2, false, 50,         true, owner));
				Description                = RegisterProperty(new PropertyDescriptor("Description",                3,  3, true,  200,        true, owner));
				IDXMLPrintLayoutDefinition = RegisterProperty(new PropertyDescriptor("IDXMLPrintLayoutDefinition", 4,  4, true,  0,          true, owner));
				IDXMLPageLayoutDefinition  = RegisterProperty(new PropertyDescriptor("IDXMLPageLayoutDefinition",  5,  5, true,  0,          true, owner));
				// 1073741823 is the fifth argument for both XML layout fields, against at most 200
				// for the other fields of this class.
				XMLPrintLayout             = RegisterProperty(new PropertyDescriptor("XMLPrintLayout",             14, 6, true,  1073741823, true, owner));
				XMLPageLayout              = RegisterProperty(new PropertyDescriptor("XMLPageLayout",              15, 7, true,  1073741823, true, owner));
			}
		}

		/// <summary>
		/// The only dependencies class in this file, apart from ReportingFolder's, that registers
		/// anything.
		/// </summary>
		public sealed class ReportingFolderPrintDependencies : ObjectDependencies
		{
			/// <summary>
			/// Set once in the constructor below and never reassigned, since it is readonly.
			/// </summary>
			public readonly ObjectDependencyDescriptor         ReportingReportPrint                                            ;

			internal ReportingFolderPrintDependencies()
			{
				// Links the print's Id to ReportingReportPrint.IDReportingFolderPrint. Id is not
				// declared in ReportingFolderPrintProperties, so it must come from
				// ObjectProperties.
				ReportingReportPrint                                            = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.ReportingFolderPrint, ObjectDescriptors.ReportingFolderPrint.Properties.Id, ObjectDescriptors.ReportingReportPrint, ObjectDescriptors.ReportingReportPrint.Properties.IDReportingFolderPrint));
			}
		}
	}
	
	/// <summary>
	/// Folder-level counterpart of ReportingObjectRolePermission. It declares the same six fields
	/// with the same arguments, but keeps its own Properties instance.
	/// </summary>
	public sealed class ReportingFolderRolePermission : ObjectDescriptor 
	{
		/// <summary>
		/// The second identifier and the second name are exactly the first identifier and name
		/// passed by ReportingObjectRolePermission, which ties the two descriptors together. The
		/// first identifier is this descriptor's own.
		/// </summary>
		internal ReportingFolderRolePermission()
			: base("c881955e-e98c-5088-b9e7-53ba692626dd", "38bf718f-d1cb-4e1a-a935-4b598d448e12", "ReportingFolderRolePermission", "ReportingObjectRolePermission")
		{
			// Assigned first, because the next line reads Properties.IDFolderReport.
			Properties = new ReportingFolderRolePermissionProperties(PropertiesOwner);
			// IDFolderReport is the parent link here and also the property that
			// ReportingFolderDependencies targets for role permissions.
			RegisterParentProperty(Properties.IDFolderReport);
		}

		public ReportingFolderRolePermissionProperties Properties
		{
			get;
			private set;
		}
		
		public ReportingFolderRolePermissionDependencies Dependencies
		{
			get;
			private set;
		}
		
		/// <summary>
		/// Points at the object-level descriptor instead of this type, which is what the Equals
		/// override below compares against.
		/// </summary>
		public ObjectDescriptorClasses.ReportingObjectRolePermission BaseDescriptor
		{
			get { return ObjectDescriptors.ReportingObjectRolePermission; }
		}

		/// <summary>
		/// Widens equality in one direction: any descriptor whose Id equals the base descriptor's
		/// Id counts as equal. ReportingObjectRolePermission.Equals makes the matching check from
		/// its side, against other.BaseDescriptor.
		/// </summary>
		protected override bool Equals(ObjectDescriptor other)
		{
			// A null other skips the shortcut and goes straight to base.Equals, so other.Id is
			// never read on null.
			if (!ReferenceEquals(other, null) && BaseDescriptor.Id.Equals(other.Id))
				return true;
			// Every other comparison falls back to the inherited rule.
			return base.Equals(other);
		}

		/// <summary>
		/// Deferred for the same reason as in ReportingFolderPrint. Until it runs, Dependencies is
		/// null.
		/// </summary>
		internal override void InitializeDependencies()
		{
			Dependencies = new ReportingFolderRolePermissionDependencies();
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
		/// A change here is not carried over to ReportingObjectRolePermissionProperties. The two
		/// classes are separate code with identical fields.
		/// </summary>
		public sealed class ReportingFolderRolePermissionProperties : ObjectProperties
		{ 
			public readonly PropertyDescriptor IDFolderReport;
			public readonly PropertyDescriptor IDModelRole;
			public readonly PropertyDescriptor IDPermission;
			public readonly PropertyDescriptor IDProjectContent;
			public readonly PropertyDescriptor ProjectContentState;
			public readonly PropertyDescriptor IsProjectContentProtected;

			/// <summary>
			/// IDProjectContent is the only one of the six fields with a true third argument. The
			/// fifth argument is 0 throughout.
			/// </summary>
			internal ReportingFolderRolePermissionProperties(PropertyOwnerDescriptor owner)
				: base(owner)
			{
				IDFolderReport            = RegisterProperty(new PropertyDescriptor("IDFolderReport",            1, 1, false, 0, true, owner));
				IDModelRole               = RegisterProperty(new PropertyDescriptor("IDModelRole",               2, 2, false, 0, true, owner));
				IDPermission              = RegisterProperty(new PropertyDescriptor("IDPermission",              3, 3, false, 0, true, owner));
				IDProjectContent          = RegisterProperty(new PropertyDescriptor("IDProjectContent",          4, 4, true,  0, true, owner));
				ProjectContentState       = RegisterProperty(new PropertyDescriptor("ProjectContentState",       5, 5, false, 0, true, owner));
				IsProjectContentProtected = RegisterProperty(new PropertyDescriptor("IsProjectContentProtected", 6, 6, false, 0, true, owner));
			}
		}

		/// <summary>
		/// Registers nothing, so after InitializeDependencies, Dependencies is a non-null object
		/// with no dependencies.
		/// </summary>
		public sealed class ReportingFolderRolePermissionDependencies : ObjectDependencies
		{
			internal ReportingFolderRolePermissionDependencies()
			{
			}
		}
	}
	
	/// <summary>
	/// Folder-level counterpart of ReportingObjectRoleSetting, built the same way as
	/// ReportingFolderRolePermission.
	/// </summary>
	public sealed class ReportingFolderRoleSetting : ObjectDescriptor 
	{
		/// <summary>
		/// As with role permissions, the second identifier and name repeat the first pair given by
		/// ReportingObjectRoleSetting.
		/// </summary>
		internal ReportingFolderRoleSetting()
			: base("5404cb10-8258-5aa0-b6c4-883230494446", "65f305bf-deb3-45cd-98e6-aa2155195866", "ReportingFolderRoleSetting", "ReportingObjectRoleSetting")
		{
			// Must come before RegisterParentProperty, which reads Properties.IDFolderReport.
			Properties = new ReportingFolderRoleSettingProperties(PropertiesOwner);
			RegisterParentProperty(Properties.IDFolderReport);
		}

		public ReportingFolderRoleSettingProperties Properties
		{
			get;
			private set;
		}
		
		public ReportingFolderRoleSettingDependencies Dependencies
		{
			get;
			private set;
		}
		
		/// <summary>
		/// The object-level setting descriptor that Equals below matches against.
		/// </summary>
		public ObjectDescriptorClasses.ReportingObjectRoleSetting BaseDescriptor
		{
			get { return ObjectDescriptors.ReportingObjectRoleSetting; }
		}

		/// <summary>
		/// Returns true when other's Id equals ObjectDescriptors.ReportingObjectRoleSetting's Id.
		/// Otherwise, including when other is null, it defers to base.Equals.
		/// </summary>
		protected override bool Equals(ObjectDescriptor other)
		{
			if (!ReferenceEquals(other, null) && BaseDescriptor.Id.Equals(other.Id))
				return true;
			return base.Equals(other);
		}

		/// <summary>
		/// Called after construction. Before then, Dependencies and GetDependencies give null.
		/// </summary>
		internal override void InitializeDependencies()
		{
			Dependencies = new ReportingFolderRoleSettingDependencies();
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

		public sealed class ReportingFolderRoleSettingProperties : ObjectProperties
		{ 
			public readonly PropertyDescriptor IDFolderReport;
			public readonly PropertyDescriptor IDReportingRole;
			public readonly PropertyDescriptor IDSetting;
			public readonly PropertyDescriptor Value;
			public readonly PropertyDescriptor IDProjectContent;
			public readonly PropertyDescriptor ProjectContentState;
			public readonly PropertyDescriptor IsProjectContentProtected;

			/// <summary>
			/// Value takes 2000 as its fifth argument and true as its third. Apart from Value,
			/// IDProjectContent is the only field with a true third argument.
			/// </summary>
			internal ReportingFolderRoleSettingProperties(PropertyOwnerDescriptor owner)
				: base(owner)
			{
				IDFolderReport            = RegisterProperty(new PropertyDescriptor("IDFolderReport",            1, 1, false, 0,    true, owner));
				IDReportingRole           = RegisterProperty(new PropertyDescriptor("IDReportingRole",           2, 2, false, 0,    true, owner));
				IDSetting                 = RegisterProperty(new PropertyDescriptor("IDSetting",                 3, 3, false, 0,    true, owner));
				Value                     = RegisterProperty(new PropertyDescriptor("Value",                     4, 4, true,  2000, true, owner));
				IDProjectContent          = RegisterProperty(new PropertyDescriptor("IDProjectContent",          5, 5, true,  0,    true, owner));
				ProjectContentState       = RegisterProperty(new PropertyDescriptor("ProjectContentState",       6, 6, false, 0,    true, owner));
				IsProjectContentProtected = RegisterProperty(new PropertyDescriptor("IsProjectContentProtected", 7, 7, false, 0,    true, owner));
			}
		}

		/// <summary>
		/// Empty: role settings are not the source of any dependency.
		/// </summary>
		public sealed class ReportingFolderRoleSettingDependencies : ObjectDependencies
		{
			internal ReportingFolderRoleSettingDependencies()
			{
			}
		}
	}
	
	/// <summary>
	/// The only descriptor in this file that registers no parent property. It is its own base and
	/// keeps the inherited Equals.
	/// </summary>
	public sealed class ReportingFolderType : ObjectDescriptor 
	{
		/// <summary>
		/// Both identifiers are equal and both names are "ReportingFolderType".
		/// </summary>
		internal ReportingFolderType()
			: base("ceeb53db-562b-4b53-95cb-06fe3463a94a", "ceeb53db-562b-4b53-95cb-06fe3463a94a", "ReportingFolderType", "ReportingFolderType")
		{
			// No RegisterParentProperty follows, so the assignment order has no constraint here.
			Properties = new ReportingFolderTypeProperties(PropertiesOwner);
		}

		public ReportingFolderTypeProperties Properties
		{
			get;
			private set;
		}
		
		public ReportingFolderTypeDependencies Dependencies
		{
			get;
			private set;
		}
		
		/// <summary>
		/// Returns the shared ObjectDescriptors.ReportingFolderType instance.
		/// </summary>
		public ObjectDescriptorClasses.ReportingFolderType BaseDescriptor
		{
			get { return ObjectDescriptors.ReportingFolderType; }
		}

		/// <summary>
		/// Deferred like the others, leaving Dependencies null until called.
		/// </summary>
		internal override void InitializeDependencies()
		{
			Dependencies = new ReportingFolderTypeDependencies();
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

		public sealed class ReportingFolderTypeProperties : ObjectProperties
		{ 
			public readonly PropertyDescriptor Name;
			public readonly PropertyDescriptor Description;
			public readonly PropertyDescriptor Enum;

			/// <summary>
			/// Name and Description take 50 and 200, as in ReportingFolderPrintProperties. Enum
			/// takes 0 with a false third argument.
			/// </summary>
			internal ReportingFolderTypeProperties(PropertyOwnerDescriptor owner)
				: base(owner)
			{
				Name        = RegisterProperty(new PropertyDescriptor("Name",        1, 1, false, 50,  true, owner));
				Description = RegisterProperty(new PropertyDescriptor("Description", 2, 2, true,  200, true, owner));
				Enum        = RegisterProperty(new PropertyDescriptor("Enum",        3, 3, false, 0,   true, owner));
			}
		}

		/// <summary>
		/// Registers no dependencies.
		/// </summary>
		public sealed class ReportingFolderTypeDependencies : ObjectDependencies
		{
			internal ReportingFolderTypeDependencies()
			{
			}
		}
	}
	
	/// <summary>
	/// Folder-level counterpart of ReportingObjectUserPermission, with the same three fields.
	/// </summary>
	public sealed class ReportingFolderUserPermission : ObjectDescriptor 
	{
		/// <summary>
		/// The second identifier and name repeat the first pair passed by
		/// ReportingObjectUserPermission.
		/// </summary>
		internal ReportingFolderUserPermission()
			: base("bd185bae-2b73-512c-9479-3fcea381ea8c", "4805696f-426d-47c3-b516-c010132c0e7e", "ReportingFolderUserPermission", "ReportingObjectUserPermission")
		{
			Properties = new ReportingFolderUserPermissionProperties(PropertiesOwner);
			// IDFolderReport is registered as the parent link after Properties exists.
			RegisterParentProperty(Properties.IDFolderReport);
		}

		public ReportingFolderUserPermissionProperties Properties
		{
			get;
			private set;
		}
		
		public ReportingFolderUserPermissionDependencies Dependencies
		{
			get;
			private set;
		}
		
		/// <summary>
		/// Gives the object-level user permission descriptor that Equals compares with.
		/// </summary>
		public ObjectDescriptorClasses.ReportingObjectUserPermission BaseDescriptor
		{
			get { return ObjectDescriptors.ReportingObjectUserPermission; }
		}

		/// <summary>
		/// Equal to any descriptor whose Id matches
		/// ObjectDescriptors.ReportingObjectUserPermission's Id. Null or non-matching input goes to
		/// base.Equals.
		/// </summary>
		protected override bool Equals(ObjectDescriptor other)
		{
			if (!ReferenceEquals(other, null) && BaseDescriptor.Id.Equals(other.Id))
				return true;
			return base.Equals(other);
		}

		internal override void InitializeDependencies()
		{
			Dependencies = new ReportingFolderUserPermissionDependencies();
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

		public sealed class ReportingFolderUserPermissionProperties : ObjectProperties
		{ 
			public readonly PropertyDescriptor IDFolderReport;
			public readonly PropertyDescriptor IDAuthorizationObject;
			public readonly PropertyDescriptor IDPermission;

			/// <summary>
			/// All three fields take false and 0 for the third and fifth arguments.
			/// </summary>
			internal ReportingFolderUserPermissionProperties(PropertyOwnerDescriptor owner)
				: base(owner)
			{
				IDFolderReport        = RegisterProperty(new PropertyDescriptor("IDFolderReport",        1, 1, false, 0, true, owner));
				IDAuthorizationObject = RegisterProperty(new PropertyDescriptor("IDAuthorizationObject", 2, 2, false, 0, true, owner));
				IDPermission          = RegisterProperty(new PropertyDescriptor("IDPermission",          3, 3, false, 0, true, owner));
			}
		}

		/// <summary>
		/// No dependencies start from user permissions.
		/// </summary>
		public sealed class ReportingFolderUserPermissionDependencies : ObjectDependencies
		{
			internal ReportingFolderUserPermissionDependencies()
			{
			}
		}
	}
	
	/// <summary>
	/// Folder-level counterpart of ReportingObjectUserSetting. Unlike the role setting, it carries
	/// no project-content fields.
	/// </summary>
	public sealed class ReportingFolderUserSetting : ObjectDescriptor 
	{
		/// <summary>
		/// The second identifier and name repeat ReportingObjectUserSetting's first pair. The first
		/// identifier is its own.
		/// </summary>
		internal ReportingFolderUserSetting()
			: base("67b9f476-015b-586f-a4ca-66a5de3f97df", "2eeeaf27-b3fd-48b5-aedb-6341a3da2701", "ReportingFolderUserSetting", "ReportingObjectUserSetting")
		{
			Properties = new ReportingFolderUserSettingProperties(PropertiesOwner);
			// Runs after Properties is set, because it reads Properties.IDFolderReport.
			RegisterParentProperty(Properties.IDFolderReport);
		}

		public ReportingFolderUserSettingProperties Properties
		{
			get;
			private set;
		}
		
		public ReportingFolderUserSettingDependencies Dependencies
		{
			get;
			private set;
		}
		
		/// <summary>
		/// The object-level user setting descriptor that Equals below matches against.
		/// </summary>
		public ObjectDescriptorClasses.ReportingObjectUserSetting BaseDescriptor
		{
			get { return ObjectDescriptors.ReportingObjectUserSetting; }
		}

		/// <summary>
		/// Returns true when other's Id equals the base descriptor's Id, and otherwise uses
		/// base.Equals. A null other never reaches other.Id.
		/// </summary>
		protected override bool Equals(ObjectDescriptor other)
		{
			if (!ReferenceEquals(other, null) && BaseDescriptor.Id.Equals(other.Id))
				return true;
			return base.Equals(other);
		}

		internal override void InitializeDependencies()
		{
			Dependencies = new ReportingFolderUserSettingDependencies();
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

		public sealed class ReportingFolderUserSettingProperties : ObjectProperties
		{ 
			public readonly PropertyDescriptor IDFolderReport;
			public readonly PropertyDescriptor IDAuthorizationUser;
			public readonly PropertyDescriptor IDSetting;
			public readonly PropertyDescriptor Value;

			/// <summary>
			/// IDAuthorizationUser takes a true third argument, unlike IDAuthorizationObject in the
			/// permission classes, which takes false.
			/// </summary>
			internal ReportingFolderUserSettingProperties(PropertyOwnerDescriptor owner)
				: base(owner)
			{
				IDFolderReport      = RegisterProperty(new PropertyDescriptor("IDFolderReport",      1, 1, false, 0,    true, owner));
				IDAuthorizationUser = RegisterProperty(new PropertyDescriptor("IDAuthorizationUser", 2, 2, true,  0,    true, owner));
				IDSetting           = RegisterProperty(new PropertyDescriptor("IDSetting",           3, 3, false, 0,    true, owner));
				// Same fifth argument, 2000, as Value in the role setting classes.
				Value               = RegisterProperty(new PropertyDescriptor("Value",               4, 4, true,  2000, true, owner));
			}
		}

		/// <summary>
		/// Empty, like the other permission and setting dependency classes.
		/// </summary>
		public sealed class ReportingFolderUserSettingDependencies : ObjectDependencies
		{
			internal ReportingFolderUserSettingDependencies()
			{
			}
		}
	}
	
	/// <summary>
	/// Its parent link is IDReporting rather than a folder property. It is its own base descriptor.
	/// </summary>
	public sealed class ReportingJoinedUser : ObjectDescriptor 
	{
		/// <summary>
		/// Both identifier strings are equal and both names are "ReportingJoinedUser".
		/// </summary>
		internal ReportingJoinedUser()
			: base("eb5bf93b-019a-4a16-83c6-ad4c2255a9cf", "eb5bf93b-019a-4a16-83c6-ad4c2255a9cf", "ReportingJoinedUser", "ReportingJoinedUser")
		{
			Properties = new ReportingJoinedUserProperties(PropertiesOwner);
			// Requires Properties to be set on the line above.
			RegisterParentProperty(Properties.IDReporting);
		}

		public ReportingJoinedUserProperties Properties
		{
			get;
			private set;
		}
		
		public ReportingJoinedUserDependencies Dependencies
		{
			get;
			private set;
		}
		
		public ObjectDescriptorClasses.ReportingJoinedUser BaseDescriptor
		{
			get { return ObjectDescriptors.ReportingJoinedUser; }
		}

		/// <summary>
		/// Deferred so that Dependencies stays null until the descriptors have all been built.
		/// </summary>
		internal override void InitializeDependencies()
		{
			Dependencies = new ReportingJoinedUserDependencies();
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

		public sealed class ReportingJoinedUserProperties : ObjectProperties
		{ 
			public readonly PropertyDescriptor IDReporting;
			public readonly PropertyDescriptor IDOriginalUser;
			public readonly PropertyDescriptor IDMappedUser;

			/// <summary>
			/// All three fields take false and 0. Registration order matches the numbering 1, 2, 3.
			/// </summary>
			internal ReportingJoinedUserProperties(PropertyOwnerDescriptor owner)
				: base(owner)
			{
				IDReporting    = RegisterProperty(new PropertyDescriptor("IDReporting",    1, 1, false, 0, true, owner));
				IDOriginalUser = RegisterProperty(new PropertyDescriptor("IDOriginalUser", 2, 2, false, 0, true, owner));
				IDMappedUser   = RegisterProperty(new PropertyDescriptor("IDMappedUser",   3, 3, false, 0, true, owner));
			}
		}

		/// <summary>
		/// Registers no dependencies.
		/// </summary>
		public sealed class ReportingJoinedUserDependencies : ObjectDependencies
		{
			internal ReportingJoinedUserDependencies()
			{
			}
		}
	}
	
	/// <summary>
	/// Object-level descriptor that ReportingFolderRolePermission names as its BaseDescriptor, and
	/// whose identifier and name that class repeats.
	/// </summary>
	public sealed class ReportingObjectRolePermission : ObjectDescriptor 
	{
		/// <summary>
		/// Both identifiers are the same string. That string is also the second identifier passed
		/// by ReportingFolderRolePermission.
		/// </summary>
		internal ReportingObjectRolePermission()
			: base("38bf718f-d1cb-4e1a-a935-4b598d448e12", "38bf718f-d1cb-4e1a-a935-4b598d448e12", "ReportingObjectRolePermission", "ReportingObjectRolePermission")
		{
			Properties = new ReportingObjectRolePermissionProperties(PropertiesOwner);
			// Registers IDFolderReport as parent, matching the folder-level class.
			RegisterParentProperty(Properties.IDFolderReport);
		}

		public ReportingObjectRolePermissionProperties Properties
		{
			get;
			private set;
		}
		
		public ReportingObjectRolePermissionDependencies Dependencies
		{
			get;
			private set;
		}
		
		public ObjectDescriptorClasses.ReportingObjectRolePermission BaseDescriptor
		{
			get { return ObjectDescriptors.ReportingObjectRolePermission; }
		}

		/// <summary>
		/// The mirror of the folder-level check: true when this Id equals the Id of
		/// other.BaseDescriptor, read through the ObjectDescriptor type. A null other skips
		/// straight to base.Equals.
		/// </summary>
		protected override bool Equals(ObjectDescriptor other)
		{
			// Uses == on Id, where the folder-level classes call Id.Equals.
			if (!ReferenceEquals(other, null) && Id == other.BaseDescriptor.Id)
				return true;
			return base.Equals(other);
		}

		internal override void InitializeDependencies()
		{
			Dependencies = new ReportingObjectRolePermissionDependencies();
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

		public sealed class ReportingObjectRolePermissionProperties : ObjectProperties
		{ 
			public readonly PropertyDescriptor IDFolderReport;
			public readonly PropertyDescriptor IDModelRole;
			public readonly PropertyDescriptor IDPermission;
			public readonly PropertyDescriptor IDProjectContent;
			public readonly PropertyDescriptor ProjectContentState;
			public readonly PropertyDescriptor IsProjectContentProtected;

			/// <summary>
			/// Declares the same six fields with the same arguments as
			/// ReportingFolderRolePermissionProperties. A change here is not copied there.
			/// </summary>
			internal ReportingObjectRolePermissionProperties(PropertyOwnerDescriptor owner)
				: base(owner)
			{
				IDFolderReport            = RegisterProperty(new PropertyDescriptor("IDFolderReport",            1, 1, false, 0, true, owner));
				IDModelRole               = RegisterProperty(new PropertyDescriptor("IDModelRole",               2, 2, false, 0, true, owner));
				IDPermission              = RegisterProperty(new PropertyDescriptor("IDPermission",              3, 3, false, 0, true, owner));
				IDProjectContent          = RegisterProperty(new PropertyDescriptor("IDProjectContent",          4, 4, true,  0, true, owner));
				ProjectContentState       = RegisterProperty(new PropertyDescriptor("ProjectContentState",       5, 5, false, 0, true, owner));
				IsProjectContentProtected = RegisterProperty(new PropertyDescriptor("IsProjectContentProtected", 6, 6, false, 0, true, owner));
			}
		}

		/// <summary>
		/// Empty: no dependencies start here.
		/// </summary>
		public sealed class ReportingObjectRolePermissionDependencies : ObjectDependencies
		{
			internal ReportingObjectRolePermissionDependencies()
			{
			}
		}
	}
	
	/// <summary>
	/// Object-level descriptor that ReportingFolderRoleSetting names as its BaseDescriptor.
	/// </summary>
	public sealed class ReportingObjectRoleSetting : ObjectDescriptor 
	{
		/// <summary>
		/// This identifier and name are the second pair that ReportingFolderRoleSetting passes.
		/// </summary>
		internal ReportingObjectRoleSetting()
			: base("65f305bf-deb3-45cd-98e6-aa2155195866", "65f305bf-deb3-45cd-98e6-aa2155195866", "ReportingObjectRoleSetting", "ReportingObjectRoleSetting")
		{
			Properties = new ReportingObjectRoleSettingProperties(PropertiesOwner);
			RegisterParentProperty(Properties.IDFolderReport);
		}

		public ReportingObjectRoleSettingProperties Properties
		{
			get;
			private set;
		}
		
		public ReportingObjectRoleSettingDependencies Dependencies
		{
			get;
			private set;
		}
		
		public ObjectDescriptorClasses.ReportingObjectRoleSetting BaseDescriptor
		{
			get { return ObjectDescriptors.ReportingObjectRoleSetting; }
		}

		/// <summary>
		/// True when this Id equals other's BaseDescriptor Id, which covers comparing against
		/// ReportingFolderRoleSetting, whose BaseDescriptor property returns this shared instance.
		/// </summary>
		protected override bool Equals(ObjectDescriptor other)
		{
			if (!ReferenceEquals(other, null) && Id == other.BaseDescriptor.Id)
				return true;
			return base.Equals(other);
		}

		internal override void InitializeDependencies()
		{
			Dependencies = new ReportingObjectRoleSettingDependencies();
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

		public sealed class ReportingObjectRoleSettingProperties : ObjectProperties
		{ 
			public readonly PropertyDescriptor IDFolderReport;
			public readonly PropertyDescriptor IDReportingRole;
			public readonly PropertyDescriptor IDSetting;
			public readonly PropertyDescriptor Value;
			public readonly PropertyDescriptor IDProjectContent;
			public readonly PropertyDescriptor ProjectContentState;
			public readonly PropertyDescriptor IsProjectContentProtected;

			/// <summary>
			/// The same seven fields and arguments as the folder-level role setting properties,
			/// with Value at 2000.
			/// </summary>
			internal ReportingObjectRoleSettingProperties(PropertyOwnerDescriptor owner)
				: base(owner)
			{
				IDFolderReport            = RegisterProperty(new PropertyDescriptor("IDFolderReport",            1, 1, false, 0,    true, owner));
				IDReportingRole           = RegisterProperty(new PropertyDescriptor("IDReportingRole",           2, 2, false, 0,    true, owner));
				IDSetting                 = RegisterProperty(new PropertyDescriptor("IDSetting",                 3, 3, false, 0,    true, owner));
				Value                     = RegisterProperty(new PropertyDescriptor("Value",                     4, 4, true,  2000, true, owner));
				IDProjectContent          = RegisterProperty(new PropertyDescriptor("IDProjectContent",          5, 5, true,  0,    true, owner));
				ProjectContentState       = RegisterProperty(new PropertyDescriptor("ProjectContentState",       6, 6, false, 0,    true, owner));
				IsProjectContentProtected = RegisterProperty(new PropertyDescriptor("IsProjectContentProtected", 7, 7, false, 0,    true, owner));
			}
		}

		/// <summary>
		/// Registers no dependencies.
		/// </summary>
		public sealed class ReportingObjectRoleSettingDependencies : ObjectDependencies
		{
			internal ReportingObjectRoleSettingDependencies()
			{
			}
		}
	}
	
	/// <summary>
	/// Object-level descriptor that ReportingFolderUserPermission names as its BaseDescriptor.
	/// </summary>
	public sealed class ReportingObjectUserPermission : ObjectDescriptor 
	{
		/// <summary>
		/// Both identifiers are equal. The folder-level user permission passes this same string as
		/// its second identifier.
		/// </summary>
		internal ReportingObjectUserPermission()
			: base("4805696f-426d-47c3-b516-c010132c0e7e", "4805696f-426d-47c3-b516-c010132c0e7e", "ReportingObjectUserPermission", "ReportingObjectUserPermission")
		{
			Properties = new ReportingObjectUserPermissionProperties(PropertiesOwner);
			RegisterParentProperty(Properties.IDFolderReport);
		}

		public ReportingObjectUserPermissionProperties Properties
		{
			get;
			private set;
		}
		
		public ReportingObjectUserPermissionDependencies Dependencies
		{
			get;
			private set;
		}
		
		public ObjectDescriptorClasses.ReportingObjectUserPermission BaseDescriptor
		{
			get { return ObjectDescriptors.ReportingObjectUserPermission; }
		}

		/// <summary>
		/// Matches any descriptor whose BaseDescriptor Id equals this Id. Null and non-matching
		/// input fall through to base.Equals.
		/// </summary>
		protected override bool Equals(ObjectDescriptor other)
		{
			if (!ReferenceEquals(other, null) && Id == other.BaseDescriptor.Id)
				return true;
			return base.Equals(other);
		}

		internal override void InitializeDependencies()
		{
			Dependencies = new ReportingObjectUserPermissionDependencies();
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

		public sealed class ReportingObjectUserPermissionProperties : ObjectProperties
		{ 
			public readonly PropertyDescriptor IDFolderReport;
			public readonly PropertyDescriptor IDAuthorizationObject;
			public readonly PropertyDescriptor IDPermission;

			/// <summary>
			/// The same three fields as ReportingFolderUserPermissionProperties, all with false and
			/// 0.
			/// </summary>
			internal ReportingObjectUserPermissionProperties(PropertyOwnerDescriptor owner)
				: base(owner)
			{
				IDFolderReport        = RegisterProperty(new PropertyDescriptor("IDFolderReport",        1, 1, false, 0, true, owner));
				IDAuthorizationObject = RegisterProperty(new PropertyDescriptor("IDAuthorizationObject", 2, 2, false, 0, true, owner));
				IDPermission          = RegisterProperty(new PropertyDescriptor("IDPermission",          3, 3, false, 0, true, owner));
			}
		}

		/// <summary>
		/// Empty, so Dependencies holds an object with no entries once initialized.
		/// </summary>
		public sealed class ReportingObjectUserPermissionDependencies : ObjectDependencies
		{
			internal ReportingObjectUserPermissionDependencies()
			{
			}
		}
	}
	
}
}
