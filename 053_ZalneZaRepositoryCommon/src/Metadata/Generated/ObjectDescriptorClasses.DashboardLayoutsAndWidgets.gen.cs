//------------------------------------------------------------------------------
//
//                                 Important
//
// T4 generated - If you edit this file any changes you make will be lost
//
//------------------------------------------------------------------------------

using System;
using ZalneZa.Repository.Common.Metadata;

namespace ZalneZa.Repository.Common.Metadata.Generated
{
	/// <summary>
	/// ObjectDescriptors
	/// </summary>
	public static partial class ObjectDescriptorClasses
	{
		/// <summary>
		///	Descriptor for the DashboardLayout object
		/// </summary>	
		public sealed class DashboardLayout : ObjectDescriptor
		{
			/// <summary>
			/// The base constructor gets two GUID strings and then two names. For DashboardLayout
			/// both pairs are the same. DashboardRolePermission and DashboardUserPermission instead
			/// pass their own GUID and name first and another descriptor's pair second.
			/// </summary>
			internal DashboardLayout() : base("b72a2fde-bd3d-4e6e-ad33-97c347d95444", "b72a2fde-bd3d-4e6e-ad33-97c347d95444", "DashboardLayout", "DashboardLayout")
			{
				// The constructor reads this.PropertiesOwner after the base constructor has run.
				// Every PropertyDescriptor that DashboardLayoutProperties creates is handed that
				// same owner.
				this.Properties = new ObjectDescriptorClasses.DashboardLayout.DashboardLayoutProperties(this.PropertiesOwner);
				// This line must come after the assignment above. While Properties is still null,
				// reading IDDashboard would throw a NullReferenceException. IDDashboard is the
				// only parent property this descriptor registers.
				this.RegisterParentProperty(this.Properties.IDDashboard);
			}
		
			/// <summary>
			///	ObjectProperties for the DashboardLayout object
			/// </summary>
			public ObjectDescriptorClasses.DashboardLayout.DashboardLayoutProperties Properties { get; private set; }

			/// <summary>
			///	ObjectDependencies for the DashboardLayout object
			/// </summary>
			public ObjectDescriptorClasses.DashboardLayout.DashboardLayoutDependencies Dependencies { get; private set; }
			
			/// <summary>
			///	ObjectDescriptor of the underlying table
			/// </summary>
			public ObjectDescriptorClasses.DashboardLayout BaseDescriptor
			{
				// The getter returns the shared instance held by ObjectDescriptors, not this.
				// Every DashboardLayout descriptor therefore reports the same base object. Its
				// declared type is this class, unlike DashboardRolePermission, whose
				// BaseDescriptor is typed as DashboardObjectRolePermission.
				get { return ObjectDescriptors.DashboardLayout; }
			}

			/// <summary>
			///	Functionality for whether lazy loading is supported
			/// </summary>
			public override bool HasLazyLoadingProperties
			{
				// The getter returns true unconditionally. DashboardLayout, DashboardTheme,
				// DashboardWidget and DashboardWidgetLayout override it to true. Each of them
				// registers at least one property whose fifth argument is 1073741823; here that
				// property is XMLTheme.
				get { return true; }
			}	
	
			/// <summary>
			///	Initialize the dependencies
			/// </summary>
			internal override void InitializeDependencies()
			{
				// Dependencies stays null from construction until this method runs, and calling it
				// again replaces the instance. The dependency constructor reads
				// ObjectDescriptors.DashboardLayout and ObjectDescriptors.DashboardWidgetLayout,
				// so this can only succeed once both of those can be read.
				this.Dependencies = new ObjectDescriptorClasses.DashboardLayout.DashboardLayoutDependencies();
			}
			
			/// <summary>
			///	Return base descriptor
			/// </summary>
			protected override ObjectDescriptor GetBaseDescriptor()
			{
				// The method hands the shared ObjectDescriptors instance to base-class code
				// through the untyped ObjectDescriptor return. Base-class callers and callers of
				// the typed BaseDescriptor property both get that same object.
				return this.BaseDescriptor;
			}
			
			/// <summary>
			///	Return object properties
			/// </summary>
			protected override ObjectProperties GetProperties()
			{
				// The method returns the typed set built in the constructor, upcast to
				// ObjectProperties. It is non-null once the constructor has finished.
				return this.Properties;
			}
			
			/// <summary>
			///	Return base dependencies
			/// </summary>
			protected override ObjectDependencies GetDependencies()
			{
				// Unlike GetProperties, this can return null, because Dependencies is assigned
				// only in InitializeDependencies.
				return this.Dependencies;
			}
		
			/// <summary>
			///	Describes the properties and all sub properties of DashboardLayout
			/// </summary>
			public sealed class DashboardLayoutProperties : ObjectProperties
			{
				/// <summary>
				/// Each readonly field holds what RegisterProperty returned in the constructor
				/// below. These fields are the typed handles callers use, as with
				/// Properties.IDDashboard in the parent registration above.
				/// </summary>
				public readonly PropertyDescriptor IDDashboard;
				/// <summary>
				/// Inside this class the field named Type hides System.Type from the using
				/// directive. Any code added here that needs the system type must write System.Type
				/// in full.
				/// </summary>
				public readonly PropertyDescriptor Type;
				public readonly PropertyDescriptor Width;
				public readonly PropertyDescriptor Height;
				public readonly PropertyDescriptor ShowHeaders;
				public readonly PropertyDescriptor ShowBorders;
				public readonly PropertyDescriptor WidgetSpacing;
				public readonly PropertyDescriptor IDDashboardTheme;
				public readonly PropertyDescriptor IDXMLThemeDefinition;
				public readonly PropertyDescriptor IDProjectContent;
				public readonly PropertyDescriptor ProjectContentState;
				public readonly PropertyDescriptor IsProjectContentProtected;
				public readonly PropertyDescriptor ShowTitle;
				public readonly PropertyDescriptor MaximumWidth;
				public readonly PropertyDescriptor MaximumHeight;
				public readonly PropertyDescriptor PercentageWidth;
				public readonly PropertyDescriptor PercentageHeight;
				/// <summary>
				/// XMLTheme is the one row in this class whose second and third constructor
				/// arguments differ, 26 against 18.
				/// </summary>
				public readonly PropertyDescriptor XMLTheme;
				
				/// <summary>
				/// This runs from the DashboardLayout constructor with that descriptor's
				/// PropertiesOwner. Each of the 18 descriptors created below receives the same
				/// owner object.
				/// </summary>
				internal DashboardLayoutProperties(PropertyOwnerDescriptor owner) : base(owner)
				{		
					// Registrations run in field order, and the third argument counts from 1 to 18
					// without gaps. In every row except XMLTheme, the second argument equals the
					// third.
					this.IDDashboard = this.RegisterProperty(new PropertyDescriptor("IDDashboard", 1, 1, false, 0, true, owner));
					this.Type = this.RegisterProperty(new PropertyDescriptor("Type", 2, 2, false, (int)255, true, owner));
					this.Width = this.RegisterProperty(new PropertyDescriptor("Width", 3, 3, false, 0, true, owner));
					this.Height = this.RegisterProperty(new PropertyDescriptor("Height", 4, 4, false, 0, true, owner));
					this.ShowHeaders = this.RegisterProperty(new PropertyDescriptor("ShowHeaders", 5, 5, false, 0, true, owner));
					this.ShowBorders = this.RegisterProperty(new PropertyDescriptor("ShowBorders", 6, 6, false, 0, true, owner));
					this.WidgetSpacing = this.RegisterProperty(new PropertyDescriptor("WidgetSpacing", 7, 7, false, 0, true, owner));
					// The fourth argument is true here and for IDXMLThemeDefinition and
					// IDProjectContent, while IDDashboard passes false. IDProjectContent passes
					// true in every class of this file that registers it.
					this.IDDashboardTheme = this.RegisterProperty(new PropertyDescriptor("IDDashboardTheme", 8, 8, true, 0, true, owner));
					this.IDXMLThemeDefinition = this.RegisterProperty(new PropertyDescriptor("IDXMLThemeDefinition", 9, 9, true, 0, true, owner));
					this.IDProjectContent = this.RegisterProperty(new PropertyDescriptor("IDProjectContent", 10, 10, true, 0, true, owner));
					this.ProjectContentState = this.RegisterProperty(new PropertyDescriptor("ProjectContentState", 11, 11, false, 0, true, owner));
					this.IsProjectContentProtected = this.RegisterProperty(new PropertyDescriptor("IsProjectContentProtected", 12, 12, false, 0, true, owner));
					this.ShowTitle = this.RegisterProperty(new PropertyDescriptor("ShowTitle", 13, 13, false, 0, true, owner));
					this.MaximumWidth = this.RegisterProperty(new PropertyDescriptor("MaximumWidth", 14, 14, true, 0, true, owner));
					this.MaximumHeight = this.RegisterProperty(new PropertyDescriptor("MaximumHeight", 15, 15, true, 0, true, owner));
					this.PercentageWidth = this.RegisterProperty(new PropertyDescriptor("PercentageWidth", 16, 16, true, 0, true, owner));
					this.PercentageHeight = this.RegisterProperty(new PropertyDescriptor("PercentageHeight", 17, 17, true, 0, true, owner));
					// As a worked example, the second argument is 26 and the third is 18, a gap of
					// 8. The late rows of the other classes show the same gap: XMLConfiguration is
					// 18/10 in DashboardTheme and Properties is 24/16 in DashboardWidgetLayout.
					this.XMLTheme = this.RegisterProperty(new PropertyDescriptor("XMLTheme", 26, 18, true, (int)1073741823, true, owner));
				}
			}
				
			/// <summary>
			///	Describes the dependencies
			/// </summary>
			public sealed class DashboardLayoutDependencies : ObjectDependencies
			{
				/// <summary>
				/// This is the layout's only dependency, a readonly field set from
				/// RegisterDependency's return value.
				/// </summary>
				public readonly ObjectDependencyDescriptor DashboardWidgetLayout;
				
				/// <summary>
				/// The constructor is invoked by InitializeDependencies above, after the descriptor
				/// has been built rather than inside its constructor.
				/// </summary>
				internal DashboardLayoutDependencies()
				{
					// This links DashboardLayout's Id to DashboardWidgetLayout.IDDashboardLayout.
					// The dependencies object holds no reference to its owner, so both ends are
					// reached through ObjectDescriptors. Id is not declared in
					// DashboardLayoutProperties, so it comes from ObjectProperties.
					this.DashboardWidgetLayout = this.RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.DashboardLayout, ObjectDescriptors.DashboardLayout.Properties.Id, ObjectDescriptors.DashboardWidgetLayout, ObjectDescriptors.DashboardWidgetLayout.Properties.IDDashboardLayout));
				}
			}
		}

		/// <summary>
		///	Descriptor for the DashboardObjectRolePermission object
		/// </summary>	
		public sealed class DashboardObjectRolePermission : ObjectDescriptor
		{
			/// <summary>
			/// The GUID and name pairs are identical here. The same GUID and name reappear as the
			/// second pair passed by DashboardRolePermission.
			/// </summary>
			internal DashboardObjectRolePermission() : base("6c1df479-e1e1-4d69-a381-5a65941cf56a", "6c1df479-e1e1-4d69-a381-5a65941cf56a", "DashboardObjectRolePermission", "DashboardObjectRolePermission")
			{
				// As in the other descriptors, Properties has to be assigned before the parent
				// registration on the next line reads it.
				this.Properties = new ObjectDescriptorClasses.DashboardObjectRolePermission.DashboardObjectRolePermissionProperties(this.PropertiesOwner);
				// IDFolderOrDashboard is the parent property of this descriptor and of
				// DashboardRolePermission alike.
				this.RegisterParentProperty(this.Properties.IDFolderOrDashboard);
			}
		
			/// <summary>
			///	ObjectProperties for the DashboardObjectRolePermission object
			/// </summary>
			public ObjectDescriptorClasses.DashboardObjectRolePermission.DashboardObjectRolePermissionProperties Properties { get; private set; }

			/// <summary>
			///	ObjectDependencies for the DashboardObjectRolePermission object
			/// </summary>
			public ObjectDescriptorClasses.DashboardObjectRolePermission.DashboardObjectRolePermissionDependencies Dependencies { get; private set; }
			
			/// <summary>
			///	ObjectDescriptor of the underlying table
			/// </summary>
			public ObjectDescriptorClasses.DashboardObjectRolePermission BaseDescriptor
			{
				// The property is typed as this class. DashboardRolePermission returns this same
				// ObjectDescriptors entry from its own BaseDescriptor, and both Equals overrides
				// rely on that link.
				get { return ObjectDescriptors.DashboardObjectRolePermission; }
			}

			/// <summary>
			///	Used to compare the ids of the base and derived object
			/// </summary>
			protected override bool Equals(ObjectDescriptor other)
			{ 
				// This guard keeps other from being dereferenced when it is null; a null argument
				// falls through to base.Equals.
				if (!object.ReferenceEquals(other, null))
				{
					// The check compares this Id with the base Id of the argument. For a
					// DashboardRolePermission argument, other.BaseDescriptor is
					// ObjectDescriptors.DashboardObjectRolePermission, so two
					// DashboardObjectRolePermission Ids are compared rather than the derived
					// descriptor's own Id.
					if (this.Id == other.BaseDescriptor.Id)
						return true;
				}
					 
				// Execution reaches here when other is null or the Ids differ, and the base class
				// then decides the result.
				return base.Equals(other);
			}
	
			/// <summary>
			///	Initialize the dependencies
			/// </summary>
			internal override void InitializeDependencies()
			{
				// This class registers no dependencies, but the object is still created. After
				// this runs, GetDependencies returns it rather than null.
				this.Dependencies = new ObjectDescriptorClasses.DashboardObjectRolePermission.DashboardObjectRolePermissionDependencies();
			}
			
			/// <summary>
			///	Return base descriptor
			/// </summary>
			protected override ObjectDescriptor GetBaseDescriptor()
			{
				// The method returns the shared DashboardObjectRolePermission instance, which may
				// not be this object.
				return this.BaseDescriptor;
			}
			
			/// <summary>
			///	Return object properties
			/// </summary>
			protected override ObjectProperties GetProperties()
			{
				// The method returns the six-property set built in the constructor.
				return this.Properties;
			}
			
			/// <summary>
			///	Return base dependencies
			/// </summary>
			protected override ObjectDependencies GetDependencies()
			{
				// The method returns null until InitializeDependencies has run.
				return this.Dependencies;
			}
		
			/// <summary>
			///	Describes the properties and all sub properties of DashboardObjectRolePermission
			/// </summary>
			public sealed class DashboardObjectRolePermissionProperties : ObjectProperties
			{
				/// <summary>
				/// These six fields are registered in the same order and with the same arguments as
				/// in DashboardRolePermissionProperties.
				/// </summary>
				public readonly PropertyDescriptor IDFolderOrDashboard;
				public readonly PropertyDescriptor IDModelRole;
				public readonly PropertyDescriptor IDPermission;
				public readonly PropertyDescriptor IDProjectContent;
				public readonly PropertyDescriptor ProjectContentState;
				public readonly PropertyDescriptor IsProjectContentProtected;
				
				/// <summary>
				/// The owner comes from this descriptor's PropertiesOwner and is shared by all six
				/// descriptors.
				/// </summary>
				internal DashboardObjectRolePermissionProperties(PropertyOwnerDescriptor owner) : base(owner)
				{		
					this.IDFolderOrDashboard = this.RegisterProperty(new PropertyDescriptor("IDFolderOrDashboard", 1, 1, false, 0, true, owner));
					this.IDModelRole = this.RegisterProperty(new PropertyDescriptor("IDModelRole", 2, 2, false, 0, true, owner));
					this.IDPermission = this.RegisterProperty(new PropertyDescriptor("IDPermission", 3, 3, false, 0, true, owner));
					// IDProjectContent passes true as the fourth argument, while
					// IDFolderOrDashboard, IDModelRole and IDPermission pass false.
					this.IDProjectContent = this.RegisterProperty(new PropertyDescriptor("IDProjectContent", 4, 4, true, 0, true, owner));
					this.ProjectContentState = this.RegisterProperty(new PropertyDescriptor("ProjectContentState", 5, 5, false, 0, true, owner));
					this.IsProjectContentProtected = this.RegisterProperty(new PropertyDescriptor("IsProjectContentProtected", 6, 6, false, 0, true, owner));
				}
			}
				
			/// <summary>
			///	Describes the dependencies
			/// </summary>
			public sealed class DashboardObjectRolePermissionDependencies : ObjectDependencies
			{				
				/// <summary>
				/// The constructor registers nothing, so the Dependencies of this descriptor hold
				/// no ObjectDependencyDescriptor fields.
				/// </summary>
				internal DashboardObjectRolePermissionDependencies()
				{
				}
			}
		}

		/// <summary>
		///	Descriptor for the DashboardObjectUserPermission object
		/// </summary>	
		public sealed class DashboardObjectUserPermission : ObjectDescriptor
		{
			/// <summary>
			/// The two pairs are identical here. DashboardUserPermission reuses this GUID and name
			/// as its second pair.
			/// </summary>
			internal DashboardObjectUserPermission() : base("19268966-2d87-4a36-b2b3-cf45e4eae22a", "19268966-2d87-4a36-b2b3-cf45e4eae22a", "DashboardObjectUserPermission", "DashboardObjectUserPermission")
			{
				this.Properties = new ObjectDescriptorClasses.DashboardObjectUserPermission.DashboardObjectUserPermissionProperties(this.PropertiesOwner);
				// IDFolderOrDashboard is the parent here, the same as in the role permission
				// descriptors.
				this.RegisterParentProperty(this.Properties.IDFolderOrDashboard);
			}
		
			/// <summary>
			///	ObjectProperties for the DashboardObjectUserPermission object
			/// </summary>
			public ObjectDescriptorClasses.DashboardObjectUserPermission.DashboardObjectUserPermissionProperties Properties { get; private set; }

			/// <summary>
			///	ObjectDependencies for the DashboardObjectUserPermission object
			/// </summary>
			public ObjectDescriptorClasses.DashboardObjectUserPermission.DashboardObjectUserPermissionDependencies Dependencies { get; private set; }
			
			/// <summary>
			///	ObjectDescriptor of the underlying table
			/// </summary>
			public ObjectDescriptorClasses.DashboardObjectUserPermission BaseDescriptor
			{
				// The base is the shared ObjectDescriptors entry. DashboardUserPermission points
				// its BaseDescriptor at this same entry.
				get { return ObjectDescriptors.DashboardObjectUserPermission; }
			}

			/// <summary>
			///	Used to compare the ids of the base and derived object
			/// </summary>
			protected override bool Equals(ObjectDescriptor other)
			{ 
				// A null argument skips the Id test and goes to base.Equals.
				if (!object.ReferenceEquals(other, null))
				{
					// The check uses ==, whereas the derived DashboardUserPermission compares with
					// Id.Equals. A DashboardUserPermission argument matches because its
					// BaseDescriptor is this class's shared instance.
					if (this.Id == other.BaseDescriptor.Id)
						return true;
				}
					 
				// The base class decides when the Ids differ or other is null.
				return base.Equals(other);
			}
	
			/// <summary>
			///	Initialize the dependencies
			/// </summary>
			internal override void InitializeDependencies()
			{
				// The instance registers nothing, but it replaces the initial null.
				this.Dependencies = new ObjectDescriptorClasses.DashboardObjectUserPermission.DashboardObjectUserPermissionDependencies();
			}
			
			/// <summary>
			///	Return base descriptor
			/// </summary>
			protected override ObjectDescriptor GetBaseDescriptor()
			{
				return this.BaseDescriptor;
			}
			
			/// <summary>
			///	Return object properties
			/// </summary>
			protected override ObjectProperties GetProperties()
			{
				return this.Properties;
			}
			
			/// <summary>
			///	Return base dependencies
			/// </summary>
			protected override ObjectDependencies GetDependencies()
			{
				return this.Dependencies;
			}
		
			/// <summary>
			///	Describes the properties and all sub properties of DashboardObjectUserPermission
			/// </summary>
			public sealed class DashboardObjectUserPermissionProperties : ObjectProperties
			{
				/// <summary>
				/// Only three properties are listed, with no project content fields, unlike the
				/// role permission classes. The same three appear in
				/// DashboardUserPermissionProperties.
				/// </summary>
				public readonly PropertyDescriptor IDFolderOrDashboard;
				public readonly PropertyDescriptor IDAuthorizationObject;
				public readonly PropertyDescriptor IDPermission;
				
				/// <summary>
				/// IDAuthorizationObject takes the second position where the role classes register
				/// IDModelRole; all three rows pass false as the fourth argument.
				/// </summary>
				internal DashboardObjectUserPermissionProperties(PropertyOwnerDescriptor owner) : base(owner)
				{		
					this.IDFolderOrDashboard = this.RegisterProperty(new PropertyDescriptor("IDFolderOrDashboard", 1, 1, false, 0, true, owner));
					this.IDAuthorizationObject = this.RegisterProperty(new PropertyDescriptor("IDAuthorizationObject", 2, 2, false, 0, true, owner));
					this.IDPermission = this.RegisterProperty(new PropertyDescriptor("IDPermission", 3, 3, false, 0, true, owner));
				}
			}
				
			/// <summary>
			///	Describes the dependencies
			/// </summary>
			public sealed class DashboardObjectUserPermissionDependencies : ObjectDependencies
			{				
				/// <summary>
				/// The constructor is empty, so this descriptor declares no dependencies.
				/// </summary>
				internal DashboardObjectUserPermissionDependencies()
				{
				}
			}
		}

		/// <summary>
		///	Descriptor for the DashboardRolePermission object
		/// </summary>	
		public sealed class DashboardRolePermission : ObjectDescriptor
		{
			/// <summary>
			/// The first pair is this descriptor's own GUID and name. The second pair repeats
			/// DashboardObjectRolePermission's GUID and name, matching the BaseDescriptor below.
			/// </summary>
			internal DashboardRolePermission() : base("443661b9-2201-534c-bca2-a71d323bbcce", "6c1df479-e1e1-4d69-a381-5a65941cf56a", "DashboardRolePermission", "DashboardObjectRolePermission")
			{
				// Properties is built from this descriptor's own PropertiesOwner, not from that of
				// the base descriptor.
				this.Properties = new ObjectDescriptorClasses.DashboardRolePermission.DashboardRolePermissionProperties(this.PropertiesOwner);
				// Same as in the base descriptor, IDFolderOrDashboard is registered as the parent.
				this.RegisterParentProperty(this.Properties.IDFolderOrDashboard);
			}
		
			/// <summary>
			///	ObjectProperties for the DashboardRolePermission object
			/// </summary>
			public ObjectDescriptorClasses.DashboardRolePermission.DashboardRolePermissionProperties Properties { get; private set; }

			/// <summary>
			///	ObjectDependencies for the DashboardRolePermission object
			/// </summary>
			public ObjectDescriptorClasses.DashboardRolePermission.DashboardRolePermissionDependencies Dependencies { get; private set; }
			
			/// <summary>
			///	ObjectDescriptor of the underlying table
			/// </summary>
			public ObjectDescriptorClasses.DashboardObjectRolePermission BaseDescriptor
			{
				// The getter returns the DashboardObjectRolePermission shared instance rather than
				// a DashboardRolePermission. GetBaseDescriptor passes it on, so base-class code
				// sees the object role permission as this descriptor's base.
				get { return ObjectDescriptors.DashboardObjectRolePermission; }
			}
	
			/// <summary>
			///	Used to compare the ids of the base and derived object
			/// </summary>
			protected override bool Equals(ObjectDescriptor other)
			{ 
				// The null test keeps other.Id from being read on a null argument.
				if (!object.ReferenceEquals(other, null))
				{
					// This mirrors DashboardObjectRolePermission.Equals with the roles reversed:
					// here this side's base Id is compared to the other side's own Id. Worked
					// through, this.Equals(ObjectDescriptors.DashboardObjectRolePermission)
					// compares that instance's Id with itself. The reverse call compares the same
					// instance's Id with this.BaseDescriptor.Id, so both directions agree.
					if (this.BaseDescriptor.Id.Equals(other.Id))
						return true;
				}
					 
				// When other is null or the base Ids differ, the base class then decides.
				return base.Equals(other);
			}
	
			/// <summary>
			///	Initialize the dependencies
			/// </summary>
			internal override void InitializeDependencies()
			{
				// This descriptor registers no dependencies, but after this call Dependencies is
				// no longer null.
				this.Dependencies = new ObjectDescriptorClasses.DashboardRolePermission.DashboardRolePermissionDependencies();
			}
			
			/// <summary>
			///	Return base descriptor
			/// </summary>
			protected override ObjectDescriptor GetBaseDescriptor()
			{
				// The method returns the object role permission descriptor, not this one.
				return this.BaseDescriptor;
			}
			
			/// <summary>
			///	Return object properties
			/// </summary>
			protected override ObjectProperties GetProperties()
			{
				return this.Properties;
			}
			
			/// <summary>
			///	Return base dependencies
			/// </summary>
			protected override ObjectDependencies GetDependencies()
			{
				return this.Dependencies;
			}
		
			/// <summary>
			///	Describes the properties and all sub properties of DashboardRolePermission
			/// </summary>
			public sealed class DashboardRolePermissionProperties : ObjectProperties
			{
				public readonly PropertyDescriptor IDFolderOrDashboard;
				public readonly PropertyDescriptor IDModelRole;
				public readonly PropertyDescriptor IDPermission;
				public readonly PropertyDescriptor IDProjectContent;
				public readonly PropertyDescriptor ProjectContentState;
				public readonly PropertyDescriptor IsProjectContentProtected;
				
				/// <summary>
				/// The arguments match DashboardObjectRolePermissionProperties row for row. Each
				/// property here and the same-named one in the base descriptor carry the same
				/// numbers and flags.
				/// </summary>
				internal DashboardRolePermissionProperties(PropertyOwnerDescriptor owner) : base(owner)
				{		
					this.IDFolderOrDashboard = this.RegisterProperty(new PropertyDescriptor("IDFolderOrDashboard", 1, 1, false, 0, true, owner));
					this.IDModelRole = this.RegisterProperty(new PropertyDescriptor("IDModelRole", 2, 2, false, 0, true, owner));
					this.IDPermission = this.RegisterProperty(new PropertyDescriptor("IDPermission", 3, 3, false, 0, true, owner));
					this.IDProjectContent = this.RegisterProperty(new PropertyDescriptor("IDProjectContent", 4, 4, true, 0, true, owner));
					this.ProjectContentState = this.RegisterProperty(new PropertyDescriptor("ProjectContentState", 5, 5, false, 0, true, owner));
					this.IsProjectContentProtected = this.RegisterProperty(new PropertyDescriptor("IsProjectContentProtected", 6, 6, false, 0, true, owner));
				}
			}
				
			/// <summary>
			///	Describes the dependencies
			/// </summary>
			public sealed class DashboardRolePermissionDependencies : ObjectDependencies
			{				
				/// <summary>
				/// The constructor is empty, so no dependencies are registered.
				/// </summary>
				internal DashboardRolePermissionDependencies()
				{
				}
			}
		}

		/// <summary>
		///	Descriptor for the DashboardTheme object
		/// </summary>	
		public sealed class DashboardTheme : ObjectDescriptor
		{
			/// <summary>
			/// The GUID and name pairs are identical, so this descriptor is its own base, like
			/// DashboardLayout.
			/// </summary>
			internal DashboardTheme() : base("c4c1233d-8973-45a4-8447-7f86b45be456", "c4c1233d-8973-45a4-8447-7f86b45be456", "DashboardTheme", "DashboardTheme")
			{
				this.Properties = new ObjectDescriptorClasses.DashboardTheme.DashboardThemeProperties(this.PropertiesOwner);
				// The parent is IDDashboardCatalog rather than a dashboard id.
				// IDDashboardParentTheme is registered as an ordinary property only.
				this.RegisterParentProperty(this.Properties.IDDashboardCatalog);
			}
		
			/// <summary>
			///	ObjectProperties for the DashboardTheme object
			/// </summary>
			public ObjectDescriptorClasses.DashboardTheme.DashboardThemeProperties Properties { get; private set; }

			/// <summary>
			///	ObjectDependencies for the DashboardTheme object
			/// </summary>
			public ObjectDescriptorClasses.DashboardTheme.DashboardThemeDependencies Dependencies { get; private set; }
			
			/// <summary>
			///	ObjectDescriptor of the underlying table
			/// </summary>
			public ObjectDescriptorClasses.DashboardTheme BaseDescriptor
			{
				// The getter returns the shared DashboardTheme entry from ObjectDescriptors.
				get { return ObjectDescriptors.DashboardTheme; }
			}

			/// <summary>
			///	Functionality for whether lazy loading is supported
			/// </summary>
			public override bool HasLazyLoadingProperties
			{
				// The getter returns true; XMLConfiguration in this class is registered with fifth
				// argument 1073741823.
				get { return true; }
			}	
	
			/// <summary>
			///	Initialize the dependencies
			/// </summary>
			internal override void InitializeDependencies()
			{
				// The instance registers nothing, but it replaces the initial null.
				this.Dependencies = new ObjectDescriptorClasses.DashboardTheme.DashboardThemeDependencies();
			}
			
			/// <summary>
			///	Return base descriptor
			/// </summary>
			protected override ObjectDescriptor GetBaseDescriptor()
			{
				return this.BaseDescriptor;
			}
			
			/// <summary>
			///	Return object properties
			/// </summary>
			protected override ObjectProperties GetProperties()
			{
				return this.Properties;
			}
			
			/// <summary>
			///	Return base dependencies
			/// </summary>
			protected override ObjectDependencies GetDependencies()
			{
				return this.Dependencies;
			}
		
			/// <summary>
			///	Describes the properties and all sub properties of DashboardTheme
			/// </summary>
			public sealed class DashboardThemeProperties : ObjectProperties
			{
				/// <summary>
				/// IDDashboardCatalog is the field used for the parent registration in the
				/// DashboardTheme constructor.
				/// </summary>
				public readonly PropertyDescriptor IDDashboardCatalog;
				/// <summary>
				/// This field is registered with fourth argument true, unlike IDDashboardCatalog.
				/// </summary>
				public readonly PropertyDescriptor IDDashboardParentTheme;
				public readonly PropertyDescriptor Name;
				public readonly PropertyDescriptor IDNameProjectSharedString;
				public readonly PropertyDescriptor IDDescProjectSharedString;
				public readonly PropertyDescriptor IDXMLConfigurationDefinition;
				public readonly PropertyDescriptor IDProjectContent;
				public readonly PropertyDescriptor ProjectContentState;
				public readonly PropertyDescriptor IsProjectContentProtected;
				public readonly PropertyDescriptor XMLConfiguration;
				
				/// <summary>
				/// The 10 descriptors created here share the owner passed in from the
				/// DashboardTheme constructor.
				/// </summary>
				internal DashboardThemeProperties(PropertyOwnerDescriptor owner) : base(owner)
				{		
					this.IDDashboardCatalog = this.RegisterProperty(new PropertyDescriptor("IDDashboardCatalog", 1, 1, false, 0, true, owner));
					this.IDDashboardParentTheme = this.RegisterProperty(new PropertyDescriptor("IDDashboardParentTheme", 2, 2, true, 0, true, owner));
					// Name passes 50 as the fifth argument where most rows pass 0; Type and
					// WidgetType elsewhere in this file pass 255.
					this.Name = this.RegisterProperty(new PropertyDescriptor("Name", 3, 3, false, (int)50, true, owner));
					this.IDNameProjectSharedString = this.RegisterProperty(new PropertyDescriptor("IDNameProjectSharedString", 4, 4, false, 0, true, owner));
					this.IDDescProjectSharedString = this.RegisterProperty(new PropertyDescriptor("IDDescProjectSharedString", 5, 5, true, 0, true, owner));
					this.IDXMLConfigurationDefinition = this.RegisterProperty(new PropertyDescriptor("IDXMLConfigurationDefinition", 6, 6, true, 0, true, owner));
					this.IDProjectContent = this.RegisterProperty(new PropertyDescriptor("IDProjectContent", 7, 7, true, 0, true, owner));
					this.ProjectContentState = this.RegisterProperty(new PropertyDescriptor("ProjectContentState", 8, 8, false, 0, true, owner));
					this.IsProjectContentProtected = this.RegisterProperty(new PropertyDescriptor("IsProjectContentProtected", 9, 9, false, 0, true, owner));
					// The second and third arguments are 18 and 10, a gap of 8. The fourth
					// argument is false here, while XMLTheme in DashboardLayout passes true.
					this.XMLConfiguration = this.RegisterProperty(new PropertyDescriptor("XMLConfiguration", 18, 10, false, (int)1073741823, true, owner));
				}
			}
				
			/// <summary>
			///	Describes the dependencies
			/// </summary>
			public sealed class DashboardThemeDependencies : ObjectDependencies
			{				
				/// <summary>
				/// The constructor is empty, so DashboardTheme declares no dependencies.
				/// </summary>
				internal DashboardThemeDependencies()
				{
				}
			}
		}

		/// <summary>
		///	Descriptor for the DashboardUserPermission object
		/// </summary>	
		public sealed class DashboardUserPermission : ObjectDescriptor
		{
			/// <summary>
			/// The first pair is this descriptor's own GUID and name. The second pair repeats
			/// DashboardObjectUserPermission's, which is also what BaseDescriptor returns.
			/// </summary>
			internal DashboardUserPermission() : base("8fb5b12a-e33a-5a4b-9c87-34f3c407ca23", "19268966-2d87-4a36-b2b3-cf45e4eae22a", "DashboardUserPermission", "DashboardObjectUserPermission")
			{
				this.Properties = new ObjectDescriptorClasses.DashboardUserPermission.DashboardUserPermissionProperties(this.PropertiesOwner);
				this.RegisterParentProperty(this.Properties.IDFolderOrDashboard);
			}
		
			/// <summary>
			///	ObjectProperties for the DashboardUserPermission object
			/// </summary>
			public ObjectDescriptorClasses.DashboardUserPermission.DashboardUserPermissionProperties Properties { get; private set; }

			/// <summary>
			///	ObjectDependencies for the DashboardUserPermission object
			/// </summary>
			public ObjectDescriptorClasses.DashboardUserPermission.DashboardUserPermissionDependencies Dependencies { get; private set; }
			
			/// <summary>
			///	ObjectDescriptor of the underlying table
			/// </summary>
			public ObjectDescriptorClasses.DashboardObjectUserPermission BaseDescriptor
			{
				// The getter returns the DashboardObjectUserPermission shared instance, so this
				// descriptor's base is a different class from itself.
				get { return ObjectDescriptors.DashboardObjectUserPermission; }
			}
	
			/// <summary>
			///	Used to compare the ids of the base and derived object
			/// </summary>
			protected override bool Equals(ObjectDescriptor other)
			{ 
				// A null argument skips the Id test and is handed to base.Equals.
				if (!object.ReferenceEquals(other, null))
				{
					// This is the mirror of DashboardObjectUserPermission.Equals. Called with the
					// shared DashboardObjectUserPermission, it compares that instance's Id with
					// itself, and the reverse call reaches the same comparison.
					if (this.BaseDescriptor.Id.Equals(other.Id))
						return true;
				}
					 
				return base.Equals(other);
			}
	
			/// <summary>
			///	Initialize the dependencies
			/// </summary>
			internal override void InitializeDependencies()
			{
				// The instance registers nothing, but it replaces the initial null.
				this.Dependencies = new ObjectDescriptorClasses.DashboardUserPermission.DashboardUserPermissionDependencies();
			}
			
			/// <summary>
			///	Return base descriptor
			/// </summary>
			protected override ObjectDescriptor GetBaseDescriptor()
			{
				return this.BaseDescriptor;
			}
			
			/// <summary>
			///	Return object properties
			/// </summary>
			protected override ObjectProperties GetProperties()
			{
				return this.Properties;
			}
			
			/// <summary>
			///	Return base dependencies
			/// </summary>
			protected override ObjectDependencies GetDependencies()
			{
				return this.Dependencies;
			}
		
			/// <summary>
			///	Describes the properties and all sub properties of DashboardUserPermission
			/// </summary>
			public sealed class DashboardUserPermissionProperties : ObjectProperties
			{
				public readonly PropertyDescriptor IDFolderOrDashboard;
				public readonly PropertyDescriptor IDAuthorizationObject;
				public readonly PropertyDescriptor IDPermission;
				
				internal DashboardUserPermissionProperties(PropertyOwnerDescriptor owner) : base(owner)
				{		
					this.IDFolderOrDashboard = this.RegisterProperty(new PropertyDescriptor("IDFolderOrDashboard", 1, 1, false, 0, true, owner));
					this.IDAuthorizationObject = this.RegisterProperty(new PropertyDescriptor("IDAuthorizationObject", 2, 2, false, 0, true, owner));
					this.IDPermission = this.RegisterProperty(new PropertyDescriptor("IDPermission", 3, 3, false, 0, true, owner));
				}
			}
				
			/// <summary>
			///	Describes the dependencies
			/// </summary>
			public sealed class DashboardUserPermissionDependencies : ObjectDependencies
			{				
				internal DashboardUserPermissionDependencies()
				{
				}
			}
		}

		/// <summary>
		///	Descriptor for the DashboardWidget object
		/// </summary>	
		public sealed class DashboardWidget : ObjectDescriptor
		{
			/// <summary>
			/// The GUID and name pairs are identical, so this descriptor is its own base.
			/// </summary>
			internal DashboardWidget() : base("8a6ac28c-0ef3-4830-95c2-962bef120fc0", "8a6ac28c-0ef3-4830-95c2-962bef120fc0", "DashboardWidget", "DashboardWidget")
			{
				this.Properties = new ObjectDescriptorClasses.DashboardWidget.DashboardWidgetProperties(this.PropertiesOwner);
				// Properties is assigned on the line above, so reading IDDashboard here is valid;
				// IDDashboard is the only parent property.
				this.RegisterParentProperty(this.Properties.IDDashboard);
			}
		
			/// <summary>
			///	ObjectProperties for the DashboardWidget object
			/// </summary>
			public ObjectDescriptorClasses.DashboardWidget.DashboardWidgetProperties Properties { get; private set; }

			/// <summary>
			///	ObjectDependencies for the DashboardWidget object
			/// </summary>
			public ObjectDescriptorClasses.DashboardWidget.DashboardWidgetDependencies Dependencies { get; private set; }
			
			/// <summary>
			///	ObjectDescriptor of the underlying table
			/// </summary>
			public ObjectDescriptorClasses.DashboardWidget BaseDescriptor
			{
				// The getter returns the shared DashboardWidget entry, which the dependency
				// constructor below also reads.
				get { return ObjectDescriptors.DashboardWidget; }
			}

			/// <summary>
			///	Functionality for whether lazy loading is supported
			/// </summary>
			public override bool HasLazyLoadingProperties
			{
				// The getter returns true; this class registers two properties with fifth argument
				// 1073741823, XMLConfiguration and XMLParameters.
				get { return true; }
			}	
	
			/// <summary>
			///	Initialize the dependencies
			/// </summary>
			internal override void InitializeDependencies()
			{
				// The dependency constructor reads ObjectDescriptors.DashboardWidget,
				// DashboardWidgetLayout and DashboardWidgetNetworkNode, so all three must be
				// readable when this runs.
				this.Dependencies = new ObjectDescriptorClasses.DashboardWidget.DashboardWidgetDependencies();
			}
			
			/// <summary>
			///	Return base descriptor
			/// </summary>
			protected override ObjectDescriptor GetBaseDescriptor()
			{
				return this.BaseDescriptor;
			}
			
			/// <summary>
			///	Return object properties
			/// </summary>
			protected override ObjectProperties GetProperties()
			{
				return this.Properties;
			}
			
			/// <summary>
			///	Return base dependencies
			/// </summary>
			protected override ObjectDependencies GetDependencies()
			{
				return this.Dependencies;
			}
		
			/// <summary>
			///	Describes the properties and all sub properties of DashboardWidget
			/// </summary>
			public sealed class DashboardWidgetProperties : ObjectProperties
			{
				/// <summary>
				/// IDDashboard is the field used for the parent registration in the DashboardWidget
				/// constructor.
				/// </summary>
				public readonly PropertyDescriptor IDDashboard;
				public readonly PropertyDescriptor WidgetType;
				public readonly PropertyDescriptor IDCaptionProjectSharedString;
				public readonly PropertyDescriptor IDProjectContentConnection;
				public readonly PropertyDescriptor IDXMLConfigurationDefinition;
				public readonly PropertyDescriptor IDDescProjectSharedString;
				public readonly PropertyDescriptor IDXMLParametersDefinition;
				public readonly PropertyDescriptor IDProjectContent;
				public readonly PropertyDescriptor ProjectContentState;
				public readonly PropertyDescriptor IsProjectContentProtected;
				public readonly PropertyDescriptor XMLConfiguration;
				public readonly PropertyDescriptor XMLParameters;
				
				/// <summary>
				/// The 12 descriptors created here share the owner from the DashboardWidget
				/// constructor, and their third argument runs from 1 to 12.
				/// </summary>
				internal DashboardWidgetProperties(PropertyOwnerDescriptor owner) : base(owner)
				{		
					this.IDDashboard = this.RegisterProperty(new PropertyDescriptor("IDDashboard", 1, 1, false, 0, true, owner));
					// WidgetType passes 255 as the fifth argument, the same value as Type in
					// DashboardLayoutProperties.
					this.WidgetType = this.RegisterProperty(new PropertyDescriptor("WidgetType", 2, 2, false, (int)255, true, owner));
					this.IDCaptionProjectSharedString = this.RegisterProperty(new PropertyDescriptor("IDCaptionProjectSharedString", 3, 3, true, 0, true, owner));
					// IDProjectContentConnection passes false as the fourth argument, unlike the
					// other ID references in this class apart from IDDashboard.
					this.IDProjectContentConnection = this.RegisterProperty(new PropertyDescriptor("IDProjectContentConnection", 4, 4, false, 0, true, owner));
					this.IDXMLConfigurationDefinition = this.RegisterProperty(new PropertyDescriptor("IDXMLConfigurationDefinition", 5, 5, true, 0, true, owner));
					this.IDDescProjectSharedString = this.RegisterProperty(new PropertyDescriptor("IDDescProjectSharedString", 6, 6, true, 0, true, owner));
					this.IDXMLParametersDefinition = this.RegisterProperty(new PropertyDescriptor("IDXMLParametersDefinition", 7, 7, true, 0, true, owner));
					this.IDProjectContent = this.RegisterProperty(new PropertyDescriptor("IDProjectContent", 8, 8, true, 0, true, owner));
					this.ProjectContentState = this.RegisterProperty(new PropertyDescriptor("ProjectContentState", 9, 9, false, 0, true, owner));
					this.IsProjectContentProtected = this.RegisterProperty(new PropertyDescriptor("IsProjectContentProtected", 10, 10, false, 0, true, owner));
					// The second and third arguments are 19 and 11, a gap of 8, and the fourth
					// argument is false.
					this.XMLConfiguration = this.RegisterProperty(new PropertyDescriptor("XMLConfiguration", 19, 11, false, (int)1073741823, true, owner));
					// The second and third arguments are 20 and 12, continuing from
					// XMLConfiguration. The fourth argument is true here, unlike XMLConfiguration.
					this.XMLParameters = this.RegisterProperty(new PropertyDescriptor("XMLParameters", 20, 12, true, (int)1073741823, true, owner));
				}
			}
				
			/// <summary>
			///	Describes the dependencies
			/// </summary>
			public sealed class DashboardWidgetDependencies : ObjectDependencies
			{
				/// <summary>
				/// This is one of two dependencies of a widget, both keyed on the widget's Id.
				/// </summary>
				public readonly ObjectDependencyDescriptor DashboardWidgetLayout;
				public readonly ObjectDependencyDescriptor DashboardWidgetNetworkNode;
				
				/// <summary>
				/// The constructor is invoked from InitializeDependencies; both registrations below
				/// run in this order.
				/// </summary>
				internal DashboardWidgetDependencies()
				{
					// This links DashboardWidget's Id to DashboardWidgetLayout.IDDashboardWidget.
					// Together with the DashboardLayout dependency on IDDashboardLayout, the
					// DashboardWidgetLayout descriptor is the target of two such links, one per
					// parent property.
					this.DashboardWidgetLayout = this.RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.DashboardWidget, ObjectDescriptors.DashboardWidget.Properties.Id, ObjectDescriptors.DashboardWidgetLayout, ObjectDescriptors.DashboardWidgetLayout.Properties.IDDashboardWidget));
					// The same source Id is linked to
					// DashboardWidgetNetworkNode.IDDashboardWidget, reached through
					// ObjectDescriptors.
					this.DashboardWidgetNetworkNode = this.RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.DashboardWidget, ObjectDescriptors.DashboardWidget.Properties.Id, ObjectDescriptors.DashboardWidgetNetworkNode, ObjectDescriptors.DashboardWidgetNetworkNode.Properties.IDDashboardWidget));
				}
			}
		}

		/// <summary>
		///	Descriptor for the DashboardWidgetLayout object
		/// </summary>	
		public sealed class DashboardWidgetLayout : ObjectDescriptor
		{
			/// <summary>
			/// The GUID and name pairs are identical, so this descriptor is its own base.
			/// </summary>
			internal DashboardWidgetLayout() : base("cd786bb1-3bfd-4a02-8884-8722903a415f", "cd786bb1-3bfd-4a02-8884-8722903a415f", "DashboardWidgetLayout", "DashboardWidgetLayout")
			{
				// Properties has to exist before the two parent registrations below read from it.
				this.Properties = new ObjectDescriptorClasses.DashboardWidgetLayout.DashboardWidgetLayoutProperties(this.PropertiesOwner);
				// This is the first of two parent properties, and it is the field that
				// DashboardLayoutDependencies targets.
				this.RegisterParentProperty(this.Properties.IDDashboardLayout);
				// This is the second parent property, the field that DashboardWidgetDependencies
				// targets.
				this.RegisterParentProperty(this.Properties.IDDashboardWidget);
			}
		
			/// <summary>
			///	ObjectProperties for the DashboardWidgetLayout object
			/// </summary>
			public ObjectDescriptorClasses.DashboardWidgetLayout.DashboardWidgetLayoutProperties Properties { get; private set; }

			/// <summary>
			///	ObjectDependencies for the DashboardWidgetLayout object
			/// </summary>
			public ObjectDescriptorClasses.DashboardWidgetLayout.DashboardWidgetLayoutDependencies Dependencies { get; private set; }
			
			/// <summary>
			///	ObjectDescriptor of the underlying table
			/// </summary>
			public ObjectDescriptorClasses.DashboardWidgetLayout BaseDescriptor
			{
				// The getter returns the shared DashboardWidgetLayout entry, which DashboardLayout
				// and DashboardWidget also use as the target of their dependencies.
				get { return ObjectDescriptors.DashboardWidgetLayout; }
			}

			/// <summary>
			///	Functionality for whether lazy loading is supported
			/// </summary>
			public override bool HasLazyLoadingProperties
			{
				// The getter returns true; the Properties row in this class passes 1073741823 as
				// its fifth argument.
				get { return true; }
			}	
	
			/// <summary>
			///	Initialize the dependencies
			/// </summary>
			internal override void InitializeDependencies()
			{
				// DashboardWidgetLayout registers no dependencies of its own, but after this call
				// Dependencies is not null.
				this.Dependencies = new ObjectDescriptorClasses.DashboardWidgetLayout.DashboardWidgetLayoutDependencies();
			}
			
			/// <summary>
			///	Return base descriptor
			/// </summary>
			protected override ObjectDescriptor GetBaseDescriptor()
			{
				return this.BaseDescriptor;
			}
			
			/// <summary>
			///	Return object properties
			/// </summary>
			protected override ObjectProperties GetProperties()
			{
				return this.Properties;
			}
			
			/// <summary>
			///	Return base dependencies
			/// </summary>
			protected override ObjectDependencies GetDependencies()
			{
				return this.Dependencies;
			}
		
			/// <summary>
			///	Describes the properties and all sub properties of DashboardWidgetLayout
			/// </summary>
			public sealed class DashboardWidgetLayoutProperties : ObjectProperties
			{
				/// <summary>
				/// This field is used as a parent property and as the dependency target from
				/// DashboardLayout.
				/// </summary>
				public readonly PropertyDescriptor IDDashboardLayout;
				public readonly PropertyDescriptor IDDashboardWidget;
				public readonly PropertyDescriptor Left;
				public readonly PropertyDescriptor Top;
				public readonly PropertyDescriptor Width;
				public readonly PropertyDescriptor Height;
				public readonly PropertyDescriptor FillHorizontally;
				public readonly PropertyDescriptor FillVertically;
				public readonly PropertyDescriptor IDProjectContent;
				public readonly PropertyDescriptor ProjectContentState;
				public readonly PropertyDescriptor IsProjectContentProtected;
				public readonly PropertyDescriptor Margins;
				public readonly PropertyDescriptor IDDashboardCollapseDirection;
				public readonly PropertyDescriptor Collapsed;
				public readonly PropertyDescriptor ShowTitle;
				/// <summary>
				/// This field is named Properties, like the descriptor's own Properties property.
				/// Inside DashboardWidgetLayout, this.Properties is the property set and
				/// this.Properties.Properties is this field.
				/// </summary>
				public readonly PropertyDescriptor Properties;
				
				/// <summary>
				/// The 16 descriptors share the owner from the DashboardWidgetLayout constructor,
				/// and their third argument counts from 1 to 16.
				/// </summary>
				internal DashboardWidgetLayoutProperties(PropertyOwnerDescriptor owner) : base(owner)
				{		
					this.IDDashboardLayout = this.RegisterProperty(new PropertyDescriptor("IDDashboardLayout", 1, 1, false, 0, true, owner));
					this.IDDashboardWidget = this.RegisterProperty(new PropertyDescriptor("IDDashboardWidget", 2, 2, false, 0, true, owner));
					this.Left = this.RegisterProperty(new PropertyDescriptor("Left", 3, 3, false, 0, true, owner));
					this.Top = this.RegisterProperty(new PropertyDescriptor("Top", 4, 4, false, 0, true, owner));
					this.Width = this.RegisterProperty(new PropertyDescriptor("Width", 5, 5, false, 0, true, owner));
					this.Height = this.RegisterProperty(new PropertyDescriptor("Height", 6, 6, false, 0, true, owner));
					this.FillHorizontally = this.RegisterProperty(new PropertyDescriptor("FillHorizontally", 7, 7, false, 0, true, owner));
					this.FillVertically = this.RegisterProperty(new PropertyDescriptor("FillVertically", 8, 8, false, 0, true, owner));
					this.IDProjectContent = this.RegisterProperty(new PropertyDescriptor("IDProjectContent", 9, 9, true, 0, true, owner));
					this.ProjectContentState = this.RegisterProperty(new PropertyDescriptor("ProjectContentState", 10, 10, false, 0, true, owner));
					this.IsProjectContentProtected = this.RegisterProperty(new PropertyDescriptor("IsProjectContentProtected", 11, 11, false, 0, true, owner));
					this.Margins = this.RegisterProperty(new PropertyDescriptor("Margins", 12, 12, true, 0, true, owner));
					this.IDDashboardCollapseDirection = this.RegisterProperty(new PropertyDescriptor("IDDashboardCollapseDirection", 13, 13, true, 0, true, owner));
					this.Collapsed = this.RegisterProperty(new PropertyDescriptor("Collapsed", 14, 14, true, 0, true, owner));
					this.ShowTitle = this.RegisterProperty(new PropertyDescriptor("ShowTitle", 15, 15, true, 0, true, owner));
					// The second and third arguments are 24 and 16, again a gap of 8. The fourth
					// argument is false.
					this.Properties = this.RegisterProperty(new PropertyDescriptor("Properties", 24, 16, false, (int)1073741823, true, owner));
				}
			}
				
			/// <summary>
			///	Describes the dependencies
			/// </summary>
			public sealed class DashboardWidgetLayoutDependencies : ObjectDependencies
			{				
				/// <summary>
				/// The constructor is empty, so no dependencies are registered for widget layouts.
				/// </summary>
				internal DashboardWidgetLayoutDependencies()
				{
				}
			}
		}

		/// <summary>
		///	Descriptor for the DashboardWidgetNetwork object
		/// </summary>	
		public sealed partial class DashboardWidgetNetwork : ObjectDescriptor
		{
			/// <summary>
			/// The GUID and name pairs are identical. Unlike the other classes here, this one does
			/// not override HasLazyLoadingProperties or Equals.
			/// </summary>
			internal DashboardWidgetNetwork() : base("5a1053c1-5f5e-4470-b8b0-4423d7da8dc4", "5a1053c1-5f5e-4470-b8b0-4423d7da8dc4", "DashboardWidgetNetwork", "DashboardWidgetNetwork")
			{
				this.Properties = new ObjectDescriptorClasses.DashboardWidgetNetwork.DashboardWidgetNetworkProperties(this.PropertiesOwner);
				// Properties is assigned on the line above, so reading IDDashboard here is valid;
				// IDDashboard is the only parent property.
				this.RegisterParentProperty(this.Properties.IDDashboard);
			}
		
			/// <summary>
			///	ObjectProperties for the DashboardWidgetNetwork object
			/// </summary>
			public ObjectDescriptorClasses.DashboardWidgetNetwork.DashboardWidgetNetworkProperties Properties { get; private set; }

			/// <summary>
			///	ObjectDependencies for the DashboardWidgetNetwork object
			/// </summary>
			public ObjectDescriptorClasses.DashboardWidgetNetwork.DashboardWidgetNetworkDependencies Dependencies { get; private set; }
			
			/// <summary>
			///	ObjectDescriptor of the underlying table
			/// </summary>
			public ObjectDescriptorClasses.DashboardWidgetNetwork BaseDescriptor
			{
				// The getter returns the shared DashboardWidgetNetwork entry from
				// ObjectDescriptors.
				get { return ObjectDescriptors.DashboardWidgetNetwork; }
			}
	
			/// <summary>
			///	Initialize the dependencies
			/// </summary>
			internal override void InitializeDependencies()
			{
				// Dependencies is null until this runs, and a repeated call replaces it.
				this.Dependencies = new ObjectDescriptorClasses.DashboardWidgetNetwork.DashboardWidgetNetworkDependencies();
			}
			
			/// <summary>
			///	Return base descriptor
			/// </summary>
			protected override ObjectDescriptor GetBaseDescriptor()
			{
				// The method exposes the shared DashboardWidgetNetwork entry to base-class code.
				return this.BaseDescriptor;
			}
			
			/// <summary>
			///	Return object properties
			/// </summary>
			protected override ObjectProperties GetProperties()
			{
				// The method returns the set built in the constructor, non-null once construction
				// has finished.
				return this.Properties;
			}
			
			/// <summary>
			///	Return base dependencies
			/// </summary>
			protected override ObjectDependencies GetDependencies()
			{
				// The method returns null before InitializeDependencies has been called.
				return this.Dependencies;
			}
		}
	}
}
