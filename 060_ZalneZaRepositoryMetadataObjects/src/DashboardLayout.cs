/*
 * Represents an editable dashboard layout whose values live in a property-indexed data store. Each
 * setter validates the value before storing it. References to a dashboard, theme, XML definition
 * and project content are stored as ids and resolved on every read through the target type's
 * GetOrSelect. The object owns a lazily built collection of widget layouts. Each lifecycle
 * override (cleanup, invalidation, child notifications, bulk insert, recursive update, bulk data)
 * acts on that collection only when it already exists, so these calls never force it to load. The
 * parent link is the IDDashboard value.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata;

using ZalneZa.Common;
using ZalneZa.Common.Content;

using ZalneZa.Repository.Resources;
using System.Windows.Forms;

namespace ZalneZa.Repository.Metadata.Objects
{
	public class DashboardLayout : DataObjectBase
	{
		#region Class private members

		/// <summary>
		/// Stays null until DashboardWidgetLayouts is first read; every override below checks for
		/// null so that an unread collection is not loaded as a side effect.
		/// </summary>
		private DashboardWidgetLayouts _collDashboardWidgetLayouts;

		#endregion

		#region Constructors

		protected internal DashboardLayout()
		{
		}

		#endregion

		#region Methods

		public override ObjectDescriptor GetObjectType()
		{
			return ObjectType;
		}

		internal override int InitialCapacity
		{
			get
			{
				return 18;
			}
		}

		internal override int InitialLazyCapacity
		{
			get
			{
				return 1;
			}
		}

		/// <summary>
		/// Drops the child collection reference so the next read builds it again, then invalidates
		/// this object's own raw data.
		/// </summary>
		internal override void Cleanup()
		{
			_collDashboardWidgetLayouts = null;

			RawData.Invalidate();
		}

		internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
		{
			if (_collDashboardWidgetLayouts != null)
			{
				_collDashboardWidgetLayouts.Invalidate(recursive, keepPrivateData, invalidationType);
			}
		}

		protected override void FreeChildUnchangedLazyProperties()
		{
			if (_collDashboardWidgetLayouts != null)
			{
				_collDashboardWidgetLayouts.UnloadLazyProperties(true);
			}
		}

		/// <summary>
		/// The notification's object type is unwrapped and forwarded only for widget layouts and
		/// only when the collection exists; any other type, or an unbuilt collection, makes this a
		/// no-op.
		/// </summary>
		internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
		{
			ObjectDescriptor childObjectType = notification.ObjectTypePacket.Unwrap();

			if (_collDashboardWidgetLayouts != null && childObjectType.Equals(ObjectDescriptors.DashboardWidgetLayout))
			{
				_collDashboardWidgetLayouts.OnObjectAdded(notification);
			}
		}

		/// <summary>
		/// After a bulk insert of widget layouts, the collection is invalidated rather than having
		/// rows added one by one. The call is non-recursive, keeps private data and uses normal
		/// invalidation.
		/// </summary>
		internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
		{
			if (_collDashboardWidgetLayouts != null && childObjectType.Equals(ObjectDescriptors.DashboardWidgetLayout))
			{
				_collDashboardWidgetLayouts.Invalidate(false, true, InvalidationType.Normal);
			}
		}

		/// <summary>
		/// Returns false for any type other than a widget layout. For a widget layout it adds the
		/// object when the collection exists, or when initializeCollection is true; in that case
		/// reading the property builds the collection first.
		/// </summary>
		internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
		{
			ObjectDescriptor objectType = dataObject.GetObjectType();

			if ((objectType.Equals(ObjectDescriptors.DashboardWidgetLayout)) && (_collDashboardWidgetLayouts != null || initializeCollection))
			{
				return this.DashboardWidgetLayouts.Add(dataObject);
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// An invalid object reports success without doing anything. Its own data is saved only
		/// when it is checked out or new. Children are updated only when the call is recursive and
		/// the collection has been built. The first failure returns false and skips the remaining
		/// steps.
		/// </summary>
		internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
		{
			if (this.IsValid)
			{
				if (IsCheckedout || IsNew)
				{
					if (!this.UpdateData(throwException: throwException, immediateCheckin: immediateCheckin))
						return false;
				}

				if (recursive && _collDashboardWidgetLayouts != null)
				{
					if (!_collDashboardWidgetLayouts.UpdateChilds(recursive: recursive, throwException: throwException, immediateCheckin: immediateCheckin))
						return false;
				}
			}

			return true;
		}

		/// <summary>
		/// A null parent always matches. Otherwise the parent's id is compared with IDDashboard as
		/// seen by the given user.
		/// </summary>
		internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
		{
			if (parentObject == null)
				return true;

			if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDDashboard))
				return true;

			return false;
		}

		internal override void OnObjectParentChanged(UserDescriptor user)
		{
			// Re-reads the dashboard id for the given user and applies it as the current parent.
			ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDDashboard));
		}

		/// <summary>
		/// Acts only when the bulk data includes widget layouts; reading the property then builds
		/// the collection if it was not already built.
		/// </summary>
		internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, ZalneZa.Repository.Metadata.Objects.Bulk.BulkLoadData> bulkData)
		{
			if (bulkData.ContainsKey(DashboardWidgetLayout.ObjectType))
			{
				DashboardWidgetLayouts.LoadDataFromBulk(bulkData);
			}
		}

		#endregion

		#region Properties

		/// <summary>
		/// Descriptor shared by every accessor here; its property objects carry the indexes used by
		/// GetValue, SetValue and InitializeDefaultValues.
		/// </summary>
		public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.DashboardLayout ObjectType = ObjectDescriptors.DashboardLayout;

		public DashboardLayoutHistories History
		{
			get
			{
				// A new history collection is created on every read.
				return this.Repository.Factory.CreateDashboardLayoutHistories(this.Repository, this);
			}
		}

		public ObjectId IDDashboard
		{
			get
			{
				return this.GetValue<ObjectId>(ObjectType.Properties.IDDashboard);
			}

			set
			{
				ValidatePropertyValue(ObjectType.Properties.IDDashboard, value, "IDDashboard");
				this.SetValue<ObjectId>(ObjectType.Properties.IDDashboard, value);

				// Changing the dashboard id also re-evaluates the parent for the current user, so
				// the layout follows its new dashboard at once.
				this.OnObjectParentChanged(CurrentUser);
			}
		}

		public Dashboard Dashboard
		{
			get
			{
				// Resolves the stored id through the dashboard lookup on every read; no object is
				// kept here.
				return Dashboards.GetOrSelect(this.Repository, this.GetValue<ObjectId>(ObjectType.Properties.IDDashboard), true);
			}
		}

		public String Type
		{
			get
			{
				return this.GetValue<String>(ObjectType.Properties.Type);
			}

			set
			{
				ValidatePropertyValue(ObjectType.Properties.Type, value, "Type");
				this.SetValue<String>(ObjectType.Properties.Type, value);
			}
		}

		public Int32 Width
		{
			get
			{
				return this.GetValue<Int32>(ObjectType.Properties.Width);
			}

			set
			{
				ValidatePropertyValue(ObjectType.Properties.Width, value, "Width");
				this.SetValue<Int32>(ObjectType.Properties.Width, value);
			}
		}

		public Int32 Height
		{
			get
			{
				return this.GetValue<Int32>(ObjectType.Properties.Height);
			}

			set
			{
				ValidatePropertyValue(ObjectType.Properties.Height, value, "Height");
				this.SetValue<Int32>(ObjectType.Properties.Height, value);
			}
		}

		public Boolean ShowHeaders
		{
			get
			{
				return this.GetValue<Boolean>(ObjectType.Properties.ShowHeaders);
			}

			set
			{
				ValidatePropertyValue(ObjectType.Properties.ShowHeaders, value, "ShowHeaders");
				this.SetValue<Boolean>(ObjectType.Properties.ShowHeaders, value);
			}
		}

		public Boolean ShowBorders
		{
			get
			{
				return this.GetValue<Boolean>(ObjectType.Properties.ShowBorders);
			}

			set
			{
				ValidatePropertyValue(ObjectType.Properties.ShowBorders, value, "ShowBorders");
				this.SetValue<Boolean>(ObjectType.Properties.ShowBorders, value);
			}
		}

		public Int32 WidgetSpacing
		{
			get
			{
				return this.GetValue<Int32>(ObjectType.Properties.WidgetSpacing);
			}

			set
			{
				ValidatePropertyValue(ObjectType.Properties.WidgetSpacing, value, "WidgetSpacing");
				this.SetValue<Int32>(ObjectType.Properties.WidgetSpacing, value);
			}
		}

		public ObjectId DashboardThemeID
		{
			get
			{
				return this.GetValue<ObjectId>(ObjectType.Properties.IDDashboardTheme);
			}

			internal set
			{
				// This internal id setter skips the validation that the DashboardTheme object
				// setter performs.
				this.SetValue<ObjectId>(ObjectType.Properties.IDDashboardTheme, value);
			}
		}

		public DashboardTheme DashboardTheme
		{
			get
			{
				return DashboardThemes.GetOrSelect(this.Repository, this.GetValue<ObjectId>(ObjectType.Properties.IDDashboardTheme), true);
			}

			set
			{
				ValidateObjectPropertyValue(ObjectType.Properties.IDDashboardTheme, value, "DashboardTheme");
				// A null theme becomes a null id, so assigning null clears the reference; a
				// non-null theme stores its Id.
				ObjectId objectId = new Func<ObjectId>(() => { if (value != null) return value.Id; return null; })();
				this.SetValue<ObjectId>(ObjectType.Properties.IDDashboardTheme, objectId);
			}
		}

		public ObjectId XMLThemeDefinitionID
		{
			get
			{
				return this.GetValue<ObjectId>(ObjectType.Properties.IDXMLThemeDefinition);
			}

			internal set
			{
				// Like DashboardThemeID, this writes the id without validation.
				this.SetValue<ObjectId>(ObjectType.Properties.IDXMLThemeDefinition, value);
			}
		}

		public XMLType XMLThemeDefinition
		{
			get
			{
				return XMLTypes.GetOrSelect(this.Repository, this.GetValue<ObjectId>(ObjectType.Properties.IDXMLThemeDefinition), true);
			}

			set
			{
				ValidateObjectPropertyValue(ObjectType.Properties.IDXMLThemeDefinition, value, "XMLThemeDefinition");
				ObjectId objectId = new Func<ObjectId>(() => { if (value != null) return value.Id; return null; })();
				this.SetValue<ObjectId>(ObjectType.Properties.IDXMLThemeDefinition, objectId);
			}
		}

		public ObjectId ProjectContentID
		{
			get
			{
				return this.GetValue<ObjectId>(ObjectType.Properties.IDProjectContent);
			}

			internal set
			{
				this.SetValue<ObjectId>(ObjectType.Properties.IDProjectContent, value);
			}
		}

		public ProjectContent ProjectContent
		{
			get
			{
				return ProjectContents.GetOrSelect(this.Repository, this.GetValue<ObjectId>(ObjectType.Properties.IDProjectContent), true);
			}

			set
			{
				ValidateObjectPropertyValue(ObjectType.Properties.IDProjectContent, value, "ProjectContent");
				ObjectId objectId = new Func<ObjectId>(() => { if (value != null) return value.Id; return null; })();
				this.SetValue<ObjectId>(ObjectType.Properties.IDProjectContent, objectId);
			}
		}

		public ProjectContentState ProjectContentState
		{
			get
			{
				// The enum is stored as an Int32, and the value is cast in both directions.
				return (ProjectContentState)this.GetValue<Int32>(ObjectType.Properties.ProjectContentState);
			}

			set
			{
				ValidatePropertyValue(ObjectType.Properties.ProjectContentState, (Int32)value, "ProjectContentState");
				this.SetValue<Int32>(ObjectType.Properties.ProjectContentState, (Int32)value);
			}
		}

		public Boolean IsProjectContentProtected
		{
			get
			{
				return this.GetValue<Boolean>(ObjectType.Properties.IsProjectContentProtected);
			}

			set
			{
				ValidatePropertyValue(ObjectType.Properties.IsProjectContentProtected, value, "IsProjectContentProtected");
				this.SetValue<Boolean>(ObjectType.Properties.IsProjectContentProtected, value);
			}
		}

		internal override ZalneZa.Repository.Metadata.ContentPackages.ContentObjectSetting ContentSetting
		{
			get
			{
				// Built anew on every read, and ProjectContent is looked up again each time.
				return new ZalneZa.Repository.Metadata.ContentPackages.ContentObjectSetting(this.ProjectContent,
                                                                                ProjectContentState,
				                                                                IsProjectContentProtected);
			}
		}

		public Boolean ShowTitle
		{
			get
			{
				return this.GetValue<Boolean>(ObjectType.Properties.ShowTitle);
			}

			set
			{
				ValidatePropertyValue(ObjectType.Properties.ShowTitle, value, "ShowTitle");
				this.SetValue<Boolean>(ObjectType.Properties.ShowTitle, value);
			}
		}

		public System.Nullable<Int32> MaximumWidth
		{
			get
			{
				return this.GetValue<System.Nullable<Int32>>(ObjectType.Properties.MaximumWidth);
			}

			set
			{
				ValidatePropertyValue(ObjectType.Properties.MaximumWidth, value, "MaximumWidth");
				// Nullable sizes are stored as they are, so null stays distinct from zero.
				this.SetValue<System.Nullable<Int32>>(ObjectType.Properties.MaximumWidth, value);
			}
		}

		public System.Nullable<Int32> MaximumHeight
		{
			get
			{
				return this.GetValue<System.Nullable<Int32>>(ObjectType.Properties.MaximumHeight);
			}

			set
			{
				ValidatePropertyValue(ObjectType.Properties.MaximumHeight, value, "MaximumHeight");
				this.SetValue<System.Nullable<Int32>>(ObjectType.Properties.MaximumHeight, value);
			}
		}

		public System.Nullable<Int32> PercentageWidth
		{
			get
			{
				return this.GetValue<System.Nullable<Int32>>(ObjectType.Properties.PercentageWidth);
			}

			set
			{
				ValidatePropertyValue(ObjectType.Properties.PercentageWidth, value, "PercentageWidth");
				this.SetValue<System.Nullable<Int32>>(ObjectType.Properties.PercentageWidth, value);
			}
		}

		public System.Nullable<Int32> PercentageHeight
		{
			get
			{
				return this.GetValue<System.Nullable<Int32>>(ObjectType.Properties.PercentageHeight);
			}

			set
			{
				ValidatePropertyValue(ObjectType.Properties.PercentageHeight, value, "PercentageHeight");
				this.SetValue<System.Nullable<Int32>>(ObjectType.Properties.PercentageHeight, value);
			}
		}

		public String XMLTheme
		{
			get
			{
				return this.GetValue<String>(ObjectType.Properties.XMLTheme);
			}

			set
			{
				ValidatePropertyValue(ObjectType.Properties.XMLTheme, value, "XMLTheme");
				this.SetValue<String>(ObjectType.Properties.XMLTheme, value);
			}
		}

		public DashboardWidgetLayouts DashboardWidgetLayouts
		{
			get
			{
				// Built once through EnsureInitialized. When this object has no Id, the factory
				// lambda returns null and no collection is created.
				return this.EnsureInitialized(ref _collDashboardWidgetLayouts, () =>
				{
					DashboardWidgetLayouts aCollection = null;

					if (this.Id != null)
					{
						aCollection = this.Repository.Factory.CreateDashboardWidgetLayouts(this, false);
						aCollection.IsPartiallyLoaded = this.IsPartiallyLoaded;
						// Children are selected where IDDashboardLayout equals the upper-cased
						// string form of this object's id. The collection inherits this object's
						// partial-load flag.
						aCollection.Init(property: DashboardWidgetLayout.ObjectType.Properties.IDDashboardLayout, value: this.Id.ToString().ToUpper());
					}

					return aCollection;
				});
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Sets defaults for the plain, non-nullable values only: empty type, zero sizes, spacing
		/// and state, and false flags. Reference ids, the nullable sizes and XMLTheme are not set
		/// here.
		/// </summary>
		internal override void InitializeDefaultValues(ArrayList data)
		{
			data[ObjectType.Properties.Type.Index] = String.Empty;
			data[ObjectType.Properties.Width.Index] = 0;
			data[ObjectType.Properties.Height.Index] = 0;
			data[ObjectType.Properties.ShowHeaders.Index] = false;
			data[ObjectType.Properties.ShowBorders.Index] = false;
			data[ObjectType.Properties.WidgetSpacing.Index] = 0;
			data[ObjectType.Properties.ProjectContentState.Index] = 0;
			data[ObjectType.Properties.IsProjectContentProtected.Index] = false;
			data[ObjectType.Properties.ShowTitle.Index] = false;
		}

		#endregion
	}
}
