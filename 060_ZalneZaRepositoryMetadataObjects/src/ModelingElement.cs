/*
 * Represents one modeling element that sits under a modeling hierarchy and may be tied to a
 * project content entry. Its values live in the base class's raw data, addressed by seven
 * descriptors. Related objects are resolved on demand: the hierarchy and project content through
 * GetOrSelect, the history through a new collection on each read, and the element properties
 * through a lazily created child collection cached in a field. Each child-related override acts on
 * that field only once it has been loaded. Changing the hierarchy id reruns parent-change handling
 * for the current user.
 */
using System;
using System.Collections;
using System.ComponentModel;
using ZalneZa.Common;
using ZalneZa.Common.Content;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Metadata.ContentPackages;

namespace ZalneZa.Repository.Metadata.Objects
{
	public class ModelingElement : DataObjectBase
	{
		/// <summary>
		/// Stays null until ModelingElementPropertys is first read, and Cleanup resets it to null.
		/// </summary>
		private ModelingElementPropertys _collModelingElementPropertys = null;

		public static readonly PropertyDescriptor IDModelingHierarchyProperty = new PropertyDescriptor("IDModelingHierarchy", 1, false, 0);
		public static readonly PropertyDescriptor NameProperty = new PropertyDescriptor("Name", 2, false, 71);
		public static readonly PropertyDescriptor DescriptionProperty = new PropertyDescriptor("Description", 3, true, 200);
		public static readonly PropertyDescriptor ChildOrderProperty = new PropertyDescriptor("ChildOrder", 4, false, 0);
		public static readonly PropertyDescriptor IDProjectContentProperty = new PropertyDescriptor("IDProjectContent", 5, true, 0);
		public static readonly PropertyDescriptor ProjectContentStateProperty = new PropertyDescriptor("ProjectContentState", 6, false, 0);
		public static readonly PropertyDescriptor IsProjectContentProtectedProperty = new PropertyDescriptor("IsProjectContentProtected", 7, false, 0);

		/// <summary>
		/// The hierarchy id descriptor is passed in as the parent link of this object type.
		/// </summary>
		public static readonly ObjectDescriptor ObjectType = new ObjectDescriptor("ModelingElement", "ModelingElement", IDModelingHierarchyProperty, null);
		private static readonly PropertyDescriptor[] AllDescriptors = new[] { IDModelingHierarchyProperty, NameProperty, DescriptionProperty, ChildOrderProperty, IDProjectContentProperty, ProjectContentStateProperty, IsProjectContentProtectedProperty };
		protected internal ModelingElement()
		{
		}

		public override string IdentificationName
		{
			get
			{
				return GetValue<string>(NameProperty);
			}
		}

		internal override ObjectDescriptor ObjectTypeDescriptor
		{
			get
			{
				return ObjectType;
			}
		}

		internal override PropertyDescriptor[] PropertyDescriptors
		{
			get
			{
				return AllDescriptors;
			}
		}

		internal override int InitialCapacity
		{
			get { return 8; }
		}

		protected override bool MakeNameUnique
		{
			get
			{
				return true;
			}
		}

		public ModelingElementHistories History
		{
			get
			{
				// Each read builds a new history collection, so repeated reads do not share one
				// instance.
				return Repository.Factory.CreateModelingElementHistories(Repository, this);
			}
		}
		public ObjectId IDModelingHierarchy
		{
			get
			{
				return GetValue<ObjectId>(IDModelingHierarchyProperty);
			}
			set
			{
				ValidatePropertyValue(IDModelingHierarchyProperty, value, "IDModelingHierarchy");
				SetValue<ObjectId>(IDModelingHierarchyProperty, value);

				// This must run after SetValue, because OnObjectParentChanged reads the hierarchy
				// id back from the raw data to apply the change.
				OnObjectParentChanged(CurrentUser);
			}
		}
		public ModelingHierarchy ModelingHierarchy
		{
			get
			{
				return ModelingHierarchys.GetOrSelect(Repository, GetValue<ObjectId>(IDModelingHierarchyProperty));
			}
		}
		public string Name
		{
			get
			{
				return GetValue<string>(NameProperty);
			}
			set
			{
				ValidatePropertyValue(NameProperty, value, "Name");
				SetValue<string>(NameProperty, value);
			}
		}
		public string Description
		{
			get
			{
				return GetValue<string>(DescriptionProperty);
			}
			set
			{
				ValidatePropertyValue(DescriptionProperty, value, "Description");
				SetValue<string>(DescriptionProperty, value);
			}
		}
		public double ChildOrder
		{
			get
			{
				return GetValue<double>(ChildOrderProperty);
			}
			set
			{
				ValidatePropertyValue(ChildOrderProperty, value, "ChildOrder");
				SetValue<double>(ChildOrderProperty, value);
			}
		}
		public ObjectId ProjectContentID
		{
			get
			{
				return GetValue<ObjectId>(IDProjectContentProperty);
			}
			internal set
			{
				// This internal setter stores the id without validation, unlike the ProjectContent
				// setter.
				SetValue<ObjectId>(IDProjectContentProperty, value);
			}
		}
		public ProjectContent ProjectContent
		{
			get
			{
				return ProjectContents.GetOrSelect(Repository, GetValue<ObjectId>(IDProjectContentProperty));
			}
			set
			{
				ValidateObjectPropertyValue(IDProjectContentProperty, value, "ProjectContent");
				ObjectId id = null;

				// A null content clears the stored id; otherwise only the content's id is kept.
				if (value != null) { id = value.Id; }
				SetValue<ObjectId>(IDProjectContentProperty, id);
			}
		}
		public ProjectContentState ProjectContentState
		{
			get
			{
				// The state is stored as an int in the raw data and cast to and from the enum.
				return (ProjectContentState)GetValue<int>(ProjectContentStateProperty);
			}
			set
			{
				ValidatePropertyValue(ProjectContentStateProperty, (int)value, "ProjectContentState");
				SetValue<int>(ProjectContentStateProperty, (int)value);
			}
		}
		public bool IsProjectContentProtected
		{
			get
			{
				return GetValue<bool>(IsProjectContentProtectedProperty);
			}
			set
			{
				ValidatePropertyValue(IsProjectContentProtectedProperty, value, "IsProjectContentProtected");
				SetValue<bool>(IsProjectContentProtectedProperty, value);
			}
		}

		internal override ContentObjectSetting ContentSetting
		{
			get
			{
				// Each read builds a new setting and resolves ProjectContent through a lookup.
				return new ContentObjectSetting(this.ProjectContent, this.ProjectContentState, this.IsProjectContentProtected);
			}
		}
		
		public ModelingElementPropertys ModelingElementPropertys
		{
			get
			{
				// The factory below runs only while the field is unset. With a null Id it yields
				// null and no collection is created.
				return EnsureInitialized<ModelingElementPropertys>(ref _collModelingElementPropertys,
					() => 
					{
						ModelingElementPropertys retVal = null;

						if (Id != null)
						{
							retVal = Repository.Factory.CreateModelingElementPropertys(this, false);
							// Selects the properties whose owner id equals this element's id in
							// upper-case string form.
							retVal.Init(ModelingElementProperty.IDModelingElementProperty, Id.ToString().ToUpper());
						};

						return retVal;
					});
			}
		}

		internal override void Cleanup()
		{
			_collModelingElementPropertys = null;
			RawData.Invalidate();
		}

		internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
		{
			if (_collModelingElementPropertys != null)
			{
				_collModelingElementPropertys.Invalidate( recursive, keepPrivateData, invalidationType);
			}
		}

		protected override void FreeChildUnchangedLazyProperties()
		{
			if (_collModelingElementPropertys != null)
			{
				_collModelingElementPropertys.UnloadLazyProperties(true);
			}
		}

		internal override void OnChildObjectAdded(Contracts.DataContracts.Notifications.ObjectInsertedNotification notification)
		{
			// Only notifications for element properties are forwarded, and only after the
			// collection has been loaded.
			if (_collModelingElementPropertys != null && notification.ObjectType.ClassTypeEquals(ModelingElementProperty.ObjectType))
			{
				_collModelingElementPropertys.OnObjectAdded(notification);
			}
		}
		internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
		{
			if (dataObject.ObjectTypeDescriptor.ClassTypeEquals(ModelingElementProperty.ObjectType))
			{
				// If initializeCollection is false and no collection is loaded, the child is not
				// added and false is returned. If it is true, reading ModelingElementPropertys
				// loads the collection before the add.
				if ((_collModelingElementPropertys != null) || initializeCollection)
				{
					return ModelingElementPropertys.Add(dataObject);
				}
			}

			return false;
		}

		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if (IsValid)
			{
				if (IsCheckedout || IsNew)
				{
					if (!Update(throwException))
					{
						return false;
					}
				}

				// Children are written only on recursive calls and only when the collection is
				// loaded. A failing child update returns false after this element has already been
				// updated.
				if (recursive && _collModelingElementPropertys != null && !_collModelingElementPropertys.UpdateChilds(recursive, throwException)) { return false; }
			}

			return true;
		}

		internal override bool IsMyParent(Contracts.DataContracts.UserDescriptor user, DataObjectBase parentObject)
		{
			if (parentObject == null) { return true; } // These objects are standalone

			// A non-null parent matches only when its id equals the hierarchy id stored for the
			// given user.
			if (parentObject.Id == RawData.GetValue<ObjectId>(user, IDModelingHierarchyProperty))
			{
				return true;
			}

			return false;
		}

		internal override void OnObjectParentChanged(Contracts.DataContracts.UserDescriptor user)
		{
			ApplyParentChanges(RawData.GetValue<ObjectId>(user, IDModelingHierarchyProperty));
		}

		internal override void InitializeDefaultValues(ArrayList data)
		{
			// IDModelingHierarchy, Description and IDProjectContent are left unset; the other
			// fields start as empty, zero or false.
			data[NameProperty.Index] = string.Empty;
			data[ChildOrderProperty.Index] = 0.0;
			data[ProjectContentStateProperty.Index] = 0;
			data[IsProjectContentProtectedProperty.Index] = false;
		}
	}
}
