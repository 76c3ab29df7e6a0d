/*
 * A repository data object that records where one widget sits on a dashboard layout. It stores an
 * integer position and size, fill flags, optional margins, collapse and title settings, and a
 * free-form properties string. Each value is read and written through the inherited
 * GetValue/SetValue, keyed by descriptors from ObjectType.Properties, and most public setters
 * validate the value before storing it. The widget and layout references are held as ids, and
 * setting either through its object property calls OnObjectParentChanged, which passes both stored
 * ids to ApplyParentChanges. PerformUpdate writes data only when the object is valid and is either
 * checked out or new.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
	using System;
	using System.ServiceModel;
	using System.Collections;
	using System.Collections.Generic;

	using ZalneZa.Common;
	using ZalneZa.Common.Utils;
	using ZalneZa.Common.Validation;
	using ZalneZa.Common.Application;
	
	using ZalneZa.Repository.Common;
	using ZalneZa.Repository.Common.Exceptions;
	using ZalneZa.Repository.Common.Metadata;

	using ZalneZa.Repository.Contracts;
	using ZalneZa.Repository.Contracts.DataContracts;	
	
	using ZalneZa.Repository.Metadata;
	using ZalneZa.Repository.Metadata.Objects.Bulk;
	using ZalneZa.Repository.Metadata.Exceptions;
	using ZalneZa.Repository.Metadata.ContentPackages;

	
	/// <summary>
	/// This type keeps no child collections: AddChildObject returns false, and the hooks for
	/// invalidating collections and bulk loading do nothing.
	/// </summary>
	public class DashboardWidgetLayout : DataObjectBase
	{ 
		protected internal DashboardWidgetLayout()
			: base()
		{
		}

		/// <summary>
		/// One descriptor is shared by every instance, and its Properties entries are the keys for
		/// all values stored here. DashboardWidgetLayoutHistory reads its values with the same
		/// keys.
		/// </summary>
		public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.DashboardWidgetLayout ObjectType = ObjectDescriptors.DashboardWidgetLayout;
		
		public override ObjectDescriptor GetObjectType()
		{
			return ObjectType;
		}
		
		
		public DashboardWidgetLayoutHistories History
		{
			get 
			{ 
				// The repository factory builds a new history collection, with this object as
				// parent, on every read of this property.
				return Repository.Factory.CreateDashboardWidgetLayoutHistories(Repository, this); 
			}
		}
		
				
		#region Properties
		
		#region AccessMode Properties
		/// <summary>
		/// Gets or sets the DashboardLayout ID.
		/// </summary>
		public ObjectId DashboardLayoutID
		{
			get
			{
				return GetValue<ObjectId>(ObjectType.Properties.IDDashboardLayout);
			}
			// The internal setter writes the raw id without validation and without calling
			// OnObjectParentChanged, unlike the DashboardLayout setter.
			internal set
			{
				SetValue(ObjectType.Properties.IDDashboardLayout, value);
			}
		}				
				
		/// <summary>
		/// Gets or sets the DashboardLayout.
		/// </summary>
		public DashboardLayout DashboardLayout
		{
			get
			{
				ObjectId IDDashboardLayout = GetValue<ObjectId>(ObjectType.Properties.IDDashboardLayout);
				// The layout reference is required: a null or empty id throws
				// EmptyMemberPropertyException instead of returning null, unlike the
				// ProjectContent getter.
				if(ObjectId.IsNullOrEmpty(IDDashboardLayout))
					throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "DashboardLayout");
				        return DashboardLayouts.GetOrSelect(Repository, IDDashboardLayout);
				    }
			set
			{
				ValidateObjectPropertyValue(ObjectType.Properties.IDDashboardLayout, value, "DashboardLayout");
				// Steps run in this order: validate the object, store its id, then notify.
				// OnObjectParentChanged therefore sees the new id.
				SetValue(ObjectType.Properties.IDDashboardLayout, value.Id);
				OnObjectParentChanged(CurrentUser);
			}
		}
		/// <summary>
		/// Gets or sets the DashboardWidget ID.
		/// </summary>
		public ObjectId DashboardWidgetID
		{
			get
			{
				return GetValue<ObjectId>(ObjectType.Properties.IDDashboardWidget);
			}
			// Like DashboardLayoutID, this skips validation and parent-change handling.
			internal set
			{
				SetValue(ObjectType.Properties.IDDashboardWidget, value);
			}
		}				
				
		/// <summary>
		/// Gets or sets the DashboardWidget.
		/// </summary>
		public DashboardWidget DashboardWidget
		{
			get
			{
				ObjectId IDDashboardWidget = GetValue<ObjectId>(ObjectType.Properties.IDDashboardWidget);
				// The widget reference is required in the same way as the layout reference, so a
				// null or empty id throws.
				if(ObjectId.IsNullOrEmpty(IDDashboardWidget))
					throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "DashboardWidget");
				        return DashboardWidgets.GetOrSelect(Repository, IDDashboardWidget);
				    }
			set
			{
				ValidateObjectPropertyValue(ObjectType.Properties.IDDashboardWidget, value, "DashboardWidget");
				SetValue(ObjectType.Properties.IDDashboardWidget, value.Id);
				// IsMyParent treats both the layout and the widget as parents, so changing either
				// one goes through the same parent-change path.
				OnObjectParentChanged(CurrentUser);
			}
		}
		#endregion

		#region LeftProperty
		/// <summary>
		/// Gets or sets the Left property.
		/// </summary>
		public int Left 
		{ 
			get 
			{ 
				// Left, Top, Width and Height are plain ints set to 0 by InitializeDefaultValues.
				// This class checks no range itself beyond what ValidatePropertyValue applies for
				// each descriptor.
				return GetValue<int>(ObjectType.Properties.Left); 
			}
			set 
			{
				ValidatePropertyValue(ObjectType.Properties.Left, value, "Left");
				SetValue(ObjectType.Properties.Left, value); 
			}
		}
		#endregion

		#region TopProperty
		/// <summary>
		/// Gets or sets the Top property.
		/// </summary>
		public int Top 
		{ 
			get 
			{ 
				return GetValue<int>(ObjectType.Properties.Top); 
			}
			set 
			{
				ValidatePropertyValue(ObjectType.Properties.Top, value, "Top");
				SetValue(ObjectType.Properties.Top, value); 
			}
		}
		#endregion

		#region WidthProperty
		/// <summary>
		/// Gets or sets the Width property.
		/// </summary>
		public int Width 
		{ 
			get 
			{ 
				return GetValue<int>(ObjectType.Properties.Width); 
			}
			set 
			{
				ValidatePropertyValue(ObjectType.Properties.Width, value, "Width");
				SetValue(ObjectType.Properties.Width, value); 
			}
		}
		#endregion

		#region HeightProperty
		/// <summary>
		/// Gets or sets the Height property.
		/// </summary>
		public int Height 
		{ 
			get 
			{ 
				return GetValue<int>(ObjectType.Properties.Height); 
			}
			set 
			{
				ValidatePropertyValue(ObjectType.Properties.Height, value, "Height");
				SetValue(ObjectType.Properties.Height, value); 
			}
		}
		#endregion

		#region FillHorizontallyProperty
		/// <summary>
		/// Gets or sets the FillHorizontally property.
		/// </summary>
		public bool FillHorizontally 
		{ 
			get 
			{ 
				// FillHorizontally and FillVertically default to false through
				// InitializeDefaultValues.
				return GetValue<bool>(ObjectType.Properties.FillHorizontally); 
			}
			set 
			{
				ValidatePropertyValue(ObjectType.Properties.FillHorizontally, value, "FillHorizontally");
				SetValue(ObjectType.Properties.FillHorizontally, value); 
			}
		}
		#endregion

		#region FillVerticallyProperty
		/// <summary>
		/// Gets or sets the FillVertically property.
		/// </summary>
		public bool FillVertically 
		{ 
			get 
			{ 
				return GetValue<bool>(ObjectType.Properties.FillVertically); 
			}
			set 
			{
				ValidatePropertyValue(ObjectType.Properties.FillVertically, value, "FillVertically");
				SetValue(ObjectType.Properties.FillVertically, value); 
			}
		}
		#endregion
				
		#region AccessMode Properties
		/// <summary>
		/// Gets or sets the ProjectContent ID.
		/// </summary>
		public ObjectId ProjectContentID
		{
			get
			{
				return GetValue<ObjectId>(ObjectType.Properties.IDProjectContent);
			}
			internal set
			{
				SetValue(ObjectType.Properties.IDProjectContent, value);
			}
		}				
				
		/// <summary>
		/// Gets or sets the ProjectContent.
		/// </summary>
		public ProjectContent ProjectContent
		{
			get
			{
				// This getter has no empty-id check. What an unset id yields is decided by
				// ProjectContents.GetOrSelect.
				return ProjectContents.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDProjectContent));
			}
			set
			{
				ValidateObjectPropertyValue(ObjectType.Properties.IDProjectContent, value, "ProjectContent");
				// Assigning null stores a null id, which clears the reference. No parent
				// notification follows, because project content is not one of the ids IsMyParent
				// checks.
				ObjectId IDProjectContent = (value != null) ? value.Id : null;
				SetValue(ObjectType.Properties.IDProjectContent, IDProjectContent);
			}
		}

		/// <summary>
		/// Gets or sets the ProjectContentState.
		/// </summary>
		public ProjectContentState ProjectContentState
		{
			get
			{
				// The state is stored as an int and cast to the enum, so the default 0 from
				// InitializeDefaultValues reads back as enum value 0.
				return (ProjectContentState)GetValue<int>(ObjectType.Properties.ProjectContentState);
			}
			set
			{
				ValidatePropertyValue(ObjectType.Properties.ProjectContentState, (int)value, "ProjectContentState");
				SetValue(ObjectType.Properties.ProjectContentState, (int)value);
			}
		}
		#endregion

		#region IsProjectContentProtectedProperty
		/// <summary>
		/// Gets or sets the IsProjectContentProtected property.
		/// </summary>
		public bool IsProjectContentProtected 
		{ 
			get 
			{ 
				return GetValue<bool>(ObjectType.Properties.IsProjectContentProtected); 
			}
			set 
			{
				ValidatePropertyValue(ObjectType.Properties.IsProjectContentProtected, value, "IsProjectContentProtected");
				SetValue(ObjectType.Properties.IsProjectContentProtected, value); 
			}
		}
		#endregion

		#region MarginsProperty
		/// <summary>
		/// Gets or sets the Margins property.
		/// </summary>
		public int? Margins 
		{ 
			get 
			{ 
				// Margins, Collapsed, ShowTitle and Properties get no default in
				// InitializeDefaultValues.
				return GetValue<int?>(ObjectType.Properties.Margins); 
			}
			set 
			{
				ValidatePropertyValue(ObjectType.Properties.Margins, value, "Margins");
				SetValue(ObjectType.Properties.Margins, value); 
			}
		}
		#endregion

		#region DashboardCollapsingDirectionType Properties
		/// <summary>
		/// Gets or sets the DashboardCollapsingDirectionType.
		/// </summary>
		public EDashboardCollapsingDirectionType DashboardCollapseDirectionEnum
		{
			get
			{
				// DashboardCollapsingDirectionTypeID and DashboardCollapsingDirectionType read the
				// same stored id, so all three properties stay in step.
				ObjectId collapsingDirection = GetValue<ObjectId>(ObjectType.Properties.IDDashboardCollapseDirection);
				// Only null is checked here, so any non-null id is passed to Convert; a null id
				// yields Unknown.
				if (collapsingDirection != null)
				{
					return ExtenderEDashboardCollapsingDirectionType.Convert(collapsingDirection);
				}
				return EDashboardCollapsingDirectionType.Unknown;
			}
			set
			{
				// The enum is mapped back to an id and stored directly, with no validation call
				// and no parent notification.
				SetValue(ObjectType.Properties.IDDashboardCollapseDirection, ExtenderEDashboardCollapsingDirectionType.Id(value));
			}
		}
		#endregion				
		
		#region AccessMode Properties
		/// <summary>
		/// Gets or sets the DashboardCollapsingDirectionType ID.
		/// </summary>
		public ObjectId DashboardCollapsingDirectionTypeID
		{
			get
			{
				return GetValue<ObjectId>(ObjectType.Properties.IDDashboardCollapseDirection);
			}
			internal set
			{
				SetValue(ObjectType.Properties.IDDashboardCollapseDirection, value);
			}
		}				
				
		/// <summary>
		/// Gets or sets the DashboardCollapsingDirectionType.
		/// </summary>
		public DashboardCollapsingDirectionType DashboardCollapsingDirectionType
		{
			get
			{
				return DashboardCollapsingDirectionTypes.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDDashboardCollapseDirection));
			}
			set
			{
				ValidateObjectPropertyValue(ObjectType.Properties.IDDashboardCollapseDirection, value, "DashboardCollapsingDirectionType");
				// Assigning null clears the stored collapse-direction id, and
				// DashboardCollapseDirectionEnum then reads Unknown.
				ObjectId IDDashboardCollapsingDirectionType = (value != null) ? value.Id : null;
				SetValue(ObjectType.Properties.IDDashboardCollapseDirection, IDDashboardCollapsingDirectionType);
			}
		}
		#endregion

		#region CollapsedProperty
		/// <summary>
		/// Gets or sets the Collapsed property.
		/// </summary>
		public bool? Collapsed 
		{ 
			get 
			{ 
				return GetValue<bool?>(ObjectType.Properties.Collapsed); 
			}
			set 
			{
				ValidatePropertyValue(ObjectType.Properties.Collapsed, value, "Collapsed");
				SetValue(ObjectType.Properties.Collapsed, value); 
			}
		}
		#endregion

		#region ShowTitleProperty
		/// <summary>
		/// Gets or sets the ShowTitle property.
		/// </summary>
		public bool? ShowTitle 
		{ 
			get 
			{ 
				return GetValue<bool?>(ObjectType.Properties.ShowTitle); 
			}
			set 
			{
				ValidatePropertyValue(ObjectType.Properties.ShowTitle, value, "ShowTitle");
				SetValue(ObjectType.Properties.ShowTitle, value); 
			}
		}
		#endregion

		#region PropertiesProperty
		/// <summary>
		/// Gets or sets the Properties property.
		/// </summary>
		public string Properties 
		{ 
			get 
			{ 
				return GetValue<string>(ObjectType.Properties.Properties); 
			}
			set 
			{
				ValidatePropertyValue(ObjectType.Properties.Properties, value, "Properties");
				SetValue(ObjectType.Properties.Properties, value); 
			}
		}
		#endregion
		#endregion

		#region Initialization
		internal override int InitialCapacity
		{
			get { return 16; }
		}

		internal override int InitialLazyCapacity
		{
			get { return 1; }
		}
		#endregion

		#region ContentSetting
		internal override ContentObjectSetting ContentSetting
		{
			get
			{
				// The setting is built fresh on each read from the current content, state and
				// protection flag, so every read also resolves ProjectContent.
				return new ContentObjectSetting(ProjectContent, ProjectContentState, IsProjectContentProtected);
			}
		}
		#endregion

		#region Cleanup
		internal override void Cleanup()
		{
			// Cleanup only invalidates RawData, since there are no child collections to release.
			RawData.Invalidate();
		}

		internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
		{
		}

		protected override void FreeChildUnchangedLazyProperties()
		{
		}
		#endregion

		#region Child Objects
		internal override void OnChildObjectAdded(Contracts.DataContracts.Notifications.ObjectInsertedNotification notification)
		{
			notification.ObjectTypePacket.Unwrap();
		}

		internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
		{
		}

		internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
		{
			ObjectDescriptor childObjectType = dataObject.GetObjectType();

			// This always returns false, so no child object is ever attached here.
			return false;
		}
		#endregion

		#region Update
		internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
		{
			// The recursive flag is not used because there are no children. An object that is
			// invalid, or that is neither checked out nor new, skips UpdateData and still returns
			// true.
			if (IsValid && (IsCheckedout || IsNew))
			{
				if (!UpdateData(throwException, immediateCheckin))
				{
					// This is the only path that returns false. throwException is passed through,
					// so UpdateData decides whether a failure throws instead.
					return false;
				}
			}
			return true;
		}
		#endregion

		#region Object Parent Changed
		internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
		{
			// A null parent counts as a match for any object.
			if (parentObject == null)
			{
				return true;
			}

			// The parent's id is compared with the stored layout id and then the widget id, both
			// read for the given user. For example, a parent with id X matches when either stored
			// id is X.
			if (parentObject.Id == RawData.GetValue<ZalneZa.Common.ObjectId>(user, ObjectType.Properties.IDDashboardLayout))
			{
				return true;
			}
			if (parentObject.Id == RawData.GetValue<ZalneZa.Common.ObjectId>(user, ObjectType.Properties.IDDashboardWidget))
			{
				return true;
			}

			return false;
		}
		
		internal override void OnObjectParentChanged(UserDescriptor user)
		{
			// ApplyParentChanges runs for the layout id first and the widget id second, both read
			// for the given user.
			ApplyParentChanges(RawData.GetValue<ZalneZa.Common.ObjectId>(user, ObjectType.Properties.IDDashboardLayout));

			ApplyParentChanges(RawData.GetValue<ZalneZa.Common.ObjectId>(user, ObjectType.Properties.IDDashboardWidget));

		}
		#endregion
		
		#region Data Initialization
		internal override void InitializeDefaultValues(ArrayList data)
		{
			// Defaults are set only for the non-nullable value slots. Id, nullable and string
			// slots are left as the data list holds them, and ProjectContentState is stored as int
			// 0 to match its int storage.
			data[ObjectType.Properties.Left.Index] = 0;
			data[ObjectType.Properties.Top.Index] = 0;
			data[ObjectType.Properties.Width.Index] = 0;
			data[ObjectType.Properties.Height.Index] = 0;
			data[ObjectType.Properties.FillHorizontally.Index] = false;
			data[ObjectType.Properties.FillVertically.Index] = false;
			data[ObjectType.Properties.ProjectContentState.Index] = 0;
			data[ObjectType.Properties.IsProjectContentProtected.Index] = false;
		}
		#endregion

		#region Bulk initialization
		internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
		{
		}
		#endregion
	}
}
