/*
 * Represents one per-user setting attached to a project or model. Its values are stored as a row
 * of seven slots, read and written through static property descriptors. The related application
 * planning, authorization object, setting and project content are looked up on each access from
 * the ids stored in the row, through each type's GetOrSelect. Changing IDProjectOrModel re-runs
 * parent handling straight away. The object has no child collections, so saving writes only this
 * row.
 */
using System;
using ZalneZa.Common;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.ContentPackages;

namespace ZalneZa.Repository.Metadata.Objects
{
	public class ApplicationPlanningUserSetting : DataObjectBase
	{
		protected internal ApplicationPlanningUserSetting() { }
		internal override ObjectDescriptor ObjectTypeDescriptor { get { return ObjectType; } }
		internal override PropertyDescriptor[] PropertyDescriptors { get { return AllDescriptors; } }
		/// <summary>
		/// The descriptors use ordinals 1 through 7, so the row needs at least 8 slots for index 7
		/// to fit.
		/// </summary>
		internal override int InitialCapacity { get { return 8; } } 
		internal override void Cleanup() { RawData.Invalidate(); }
		/// <summary>
		/// These empty overrides, together with AddChildObject returning false, mean the object
		/// never holds child collections or child objects.
		/// </summary>
		internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType) {    }
		protected override void FreeChildUnchangedLazyProperties() { }
		internal override void OnChildObjectAdded(ObjectInsertedNotification notification) {  }
		
		internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
		{
			return false;
		}
		/// <summary>
		/// A row that is not valid counts as success, because there is nothing to save. Only rows
		/// that are checked out or new call Update, and a false result from Update is passed back
		/// up. The recursive flag is not used.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if (IsValid == false) 
				return true;
			
			if (IsCheckedout || IsNew) 
				if (!Update(throwException)) 
					return false;
			
			return true;
		}
		/// <summary>
		/// A null parent always matches. Otherwise the parent's id is compared with
		/// IDProjectOrModel as read for the given user, so two users may see different results.
		/// </summary>
		internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
		{
			if (parentObject == null) return true;
			if (parentObject.Id == RawData.GetValue<ObjectId>(user, IDProjectOrModelProperty))
					return true;
			return false;
		}
		/// <summary>
		/// Passes the currently stored parent id to ApplyParentChanges. Any code that changes
		/// IDProjectOrModel should call this afterwards.
		/// </summary>
		internal override void OnObjectParentChanged(UserDescriptor user)
		{
			ApplyParentChanges(RawData.GetValue<ObjectId>(user, IDProjectOrModelProperty));
		}
		/// <summary>Retrieves the version history of ZalneZa.Repository.Metadata.Objects.ApplicationPlanningUserSetting object.</summary>
		public ApplicationPlanningUserSettingHistories History { get {return this.Repository.Factory.CreateApplicationPlanningUserSettingHistories(this.Repository, this); } }
		/// <summary>
		/// Editable property IDProjectOrModel
		/// </summary>
		public ObjectId IDProjectOrModel
		{
			get { return GetValue<ObjectId>(IDProjectOrModelProperty); }
			set
			{
				// The value is validated before it is stored. Parent changes are applied only
				// after the store, so ApplyParentChanges works with the new id.
				ValidatePropertyValue(IDProjectOrModelProperty, value, "IDProjectOrModel");
				SetValue<ObjectId>(IDProjectOrModelProperty, value);
				OnObjectParentChanged(CurrentUser);
			}
		} 
		/// <summary>
		/// Read only property to retrieve Object from IDProjectOrModel
		/// </summary>
		public ApplicationPlanning ProjectOrModel
		{
			// Looks up the planning object each time, with the type-consistency check turned on.
			// Nothing is cached on this object.
			get { return ApplicationPlannings.GetOrSelect(Repository, GetValue<ObjectId>(IDProjectOrModelProperty), true); } 
		} 
		/// <summary>
		/// Authorization Object ID.
		/// </summary>
		public ObjectId AuthorizationObjectID
		{
			get { return GetValue<ObjectId>(IDAuthorizationObjectProperty); }
			// The setter is internal. Outside code sets the id through the AuthorizationObject
			// property, which validates it first.
			internal set { SetValue<ObjectId>(IDAuthorizationObjectProperty, value); }
		}
		/// <summary>
		/// Authorization Object.
		/// </summary>
		public AuthorizationObject AuthorizationObject
		{
			get { return AuthorizationObjects.GetOrSelect(Repository, GetValue<ObjectId>(IDAuthorizationObjectProperty), true); }
			set 
			{
				ValidateObjectPropertyValue(IDAuthorizationObjectProperty, value, "AuthorizationObject");
              	// Assigning null clears the stored id instead of failing.
              	ObjectId id = value != null ? value.Id : null;
				SetValue<ObjectId>(IDAuthorizationObjectProperty, id);
 			}
		} 
		/// <summary>
		/// Setting ID.
		/// </summary>
		public ObjectId SettingID
		{
			get { return GetValue<ObjectId>(IDSettingProperty); }
			internal set { SetValue<ObjectId>(IDSettingProperty, value); }
		}
		/// <summary>
		/// Setting.
		/// </summary>
		public Setting Setting
		{
			// Unlike the other related-object properties, an empty or null setting id throws
			// EmptyMemberPropertyException here. It is not passed on to GetOrSelect.
			get {
				ObjectId id = GetValue<ObjectId>(IDSettingProperty);
				if (ObjectId.IsNullOrEmpty(id))
					throw new ZalneZa.Repository.Common.Exceptions.EmptyMemberPropertyException(this.GetType(), ObjectType, Id, "Setting");
				return Settings.GetOrSelect(Repository, id, true); 
			}
			set 
			{
				ValidateObjectPropertyValue(IDSettingProperty, value, "Setting");
				SetValue<ObjectId>(IDSettingProperty, value.Id);
 			}
		} 
		/// <summary>Setting value.</summary>
		public string Value
		{
			get { return GetValue<string>(ValueProperty); }
			set
			{
				ValidatePropertyValue(ValueProperty, value, "Value");
				SetValue<string>(ValueProperty, value);
			}
		} 
		/// <summary>
		/// ProjectContent ID
		/// </summary>
		public ObjectId ProjectContentID
		{
			get { return GetValue<ObjectId>(IDProjectContentProperty); }
			internal set { SetValue<ObjectId>(IDProjectContentProperty, value); }
		}
		/// <summary>
		/// ProjectContent of the Setting Value.
		/// </summary>
		public ProjectContent ProjectContent
		{
			get { return ProjectContents.GetOrSelect(Repository, GetValue<ObjectId>(IDProjectContentProperty), true); }
			set 
			{
				ValidateObjectPropertyValue(IDProjectContentProperty, value, "ProjectContent");
              	ObjectId id = value != null ? value.Id : null;
				SetValue<ObjectId>(IDProjectContentProperty, id);
 			}
		} 
		/// <summary>Repository content state of the Setting Value</summary>
		public ProjectContentState ProjectContentState
		{
		    // The enum is stored as an int. The value is cast on read and on write, and validation
		    // checks the int form.
		    get { return (ProjectContentState)GetValue<int>(ProjectContentStateProperty); }
			set
			{
			    ValidatePropertyValue<int>(ProjectContentStateProperty, (int)value, "ProjectContentState");
			    SetValue<int>(ProjectContentStateProperty, (int)value);
			}
		} 
		/// <summary>Content is protected or not.</summary>
		public bool IsProjectContentProtected
		{
			get { return GetValue<bool>(IsProjectContentProtectedProperty); }
			set
			{
				ValidatePropertyValue<bool>(IsProjectContentProtectedProperty, value, "IsProjectContentProtected");
				SetValue<bool>(IsProjectContentProtectedProperty, value);
			}
		}
		/// <summary>
		/// Each read builds a new ContentObjectSetting. That also runs the ProjectContent lookup
		/// again.
		/// </summary>
		internal override ContentObjectSetting ContentSetting
		{
			get
			{
				return new ContentObjectSetting(ProjectContent, ProjectContentState, IsProjectContentProtected);
			}
		}
		/// <summary>
		/// Only the state (0) and the protection flag (false) get defaults. The other slots are
		/// left as they are in the data passed in.
		/// </summary>
		internal override void InitializeDefaultValues(System.Collections.ArrayList data)
		{
			data[ProjectContentStateProperty.Index] = 0;
			data[IsProjectContentProtectedProperty.Index] = false;
		}
		/// <summary>Editable property descriptor IDProjectOrModel</summary>
		public static readonly PropertyDescriptor IDProjectOrModelProperty = 
			new PropertyDescriptor("IDProjectOrModel", 1, false, 0);
		/// <summary>Editable property descriptor IDAuthorizationObject</summary>
		public static readonly PropertyDescriptor IDAuthorizationObjectProperty = 
			new PropertyDescriptor("IDAuthorizationObject", 2, true, 0);
		/// <summary>Editable property descriptor IDSetting</summary>
		public static readonly PropertyDescriptor IDSettingProperty = 
			new PropertyDescriptor("IDSetting", 3, false, 0);
		/// <summary>Editable property descriptor Value</summary>
		public static readonly PropertyDescriptor ValueProperty = 
			new PropertyDescriptor("Value", 4, true, 2000);
		/// <summary>Editable property descriptor IDProjectContent</summary>
		public static readonly PropertyDescriptor IDProjectContentProperty = 
			new PropertyDescriptor("IDProjectContent", 5, true, 0);
		/// <summary>Editable property descriptor ProjectContentState</summary>
		public static readonly PropertyDescriptor ProjectContentStateProperty = 
			new PropertyDescriptor("ProjectContentState", 6, false, 0);
		/// <summary>Editable property descriptor IsProjectContentProtected</summary>
		public static readonly PropertyDescriptor IsProjectContentProtectedProperty = 
			new PropertyDescriptor("IsProjectContentProtected", 7, false, 0);
		/// <summary>Object descriptor</summary>
		public static readonly ObjectDescriptor ObjectType = new ObjectDescriptor(
			"ApplicationPlanningUserSetting",
			"ProjectOrModelUserSetting",
			IDProjectOrModelProperty, null);
				
		/// <summary>All property descriptors</summary>
		private static readonly PropertyDescriptor[] AllDescriptors = new PropertyDescriptor[] 
		{ 
			IDProjectOrModelProperty, IDAuthorizationObjectProperty, IDSettingProperty, ValueProperty, 
			IDProjectContentProperty, ProjectContentStateProperty, IsProjectContentProtectedProperty, 
		};
	}
} 
