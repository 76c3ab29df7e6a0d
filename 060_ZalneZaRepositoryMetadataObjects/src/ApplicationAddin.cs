using System;
using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Metadata.ContentPackages;
using System.Linq;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Common;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel.DataAnnotations;
using ZalneZa.Common.Content;
using ZalneZa.Common.Security;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Represents the ApplicationAddin object instance.
	/// </summary>
	public class ApplicationAddin : DataObjectBase
	{
		/// <summary>
		/// A static descriptor that every property accessor and override in this class uses.
		/// </summary>
		public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.ApplicationAddin ObjectType = ObjectDescriptors.ApplicationAddin;

		#region Constructors
	
		/// <summary>
		/// Creates a new ApplicationAddin instance.
		/// </summary>
		protected internal ApplicationAddin() : base()
		{
		}
		#endregion // Constructors

		#region Properties
		/// <summary>
		/// Gets the name that uniquely identifies the object instance.
		/// </summary>
		public override String IdentificationName
		{
			get
			{
				// The identifying name is the Name property; with MakeNameUnique set, this name is
				// also the value that must stay unique.
				return GetValue<String>(ObjectType.Properties.Name);
			}
		}

		/// <summary>
		/// Returns the object descriptor.
		/// </summary>
		/// <returns></returns>
		public override ObjectDescriptor GetObjectType()
		{
			return ObjectType;
		}
		#endregion // Properties

		#region Base Overrides
		/// <summary>
		/// 9 matches the number of properties set through the descriptor below.
		/// </summary>
		internal override int InitialCapacity
		{
			get
			{
				return 9;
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
		/// Indicates whether the object has unique name restriction.
		/// </summary>
		protected override bool MakeNameUnique
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Perform cleanup operations before removing the instance from repository management.
		/// </summary>
		internal override void Cleanup()
		{
			RawData.Invalidate();
		}

		/// <summary>
		/// Recursively invalidate all collections that might be holding old data.
		/// </summary>
		internal override void InvalidateCollections(Boolean recursive, Boolean keepPrivateData, InvalidationType invalidationType)
		{
		}

		protected override void FreeChildUnchangedLazyProperties()
		{
		}

		/// <summary>
		/// Notifies the object instance that a child object has been added.
		/// </summary>
		/// <param name="notification">The notification.</param>
		internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
		{
			// A child insert only unwraps the packet's type; no child collection is updated,
			// because this object has none.
			notification.ObjectTypePacket.Unwrap();
		}

		/// <summary>
		/// Notifies the object instance that a child object has been added.
		/// </summary>
		/// <param name="childObjectType">The child object type.</param>
		internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
		{
		}

		/// <summary>
		/// Sets the initial collection/lazy item values.
		/// </summary>
		/// <param name="dataObject"></param>
		/// <param name="initializeCollection"></param>
		internal override Boolean AddChildObject(DataObjectBase dataObject, Boolean initializeCollection)
		{
			// The child type is read but not used; every child is rejected by returning false.
			ObjectDescriptor objectType = dataObject.GetObjectType();
			return false;
		}

		/// <summary>
		/// Update/Save the data for this instance.
		/// </summary>
		/// <param name="recursive">Indicates whether to perform recursive update.</param>
		/// <param name="throwException">Indicates whether to throw or squelch exceptions.</param>
		/// <param name="immediateCheckin">Indicates whether to immediately check in the content in retained checkout or operate consecutively.</param>
		/// <returns>True if the update was successful. False otherwise.</returns>
		internal override Boolean PerformUpdate(Boolean recursive, Boolean throwException, Boolean immediateCheckin)
		{
			// An invalid object, or one that is neither checked out nor new, is skipped and still
			// reported as a success; only a failing UpdateData returns false.
			if (this.IsValid)
			{
				if (this.IsCheckedout || this.IsNew)
				{
					if (!this.UpdateData(throwException, immediateCheckin))
						return false;
				}
			}
			return true;
		}

		internal override Boolean IsMyParent(UserDescriptor user, DataObjectBase parentObject)
		{
			// A null parent matches any object.
			if (parentObject == null)
				return true;

			// The parent is judged by IDProject as seen by the given user.
			if (parentObject.Id == this.RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDProject))
				return true;

			return false;
		}

		internal override void OnObjectParentChanged(UserDescriptor user)
		{
			this.ApplyParentChanges(this.RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDProject));
		}

		internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
		{
		}
		#endregion // Base Overrides

		#region Collections
		/// <summary>
		/// Gets the collection of ApplicationAddinHistory objects related to the current ApplicationAddin object instance.
		/// </summary>
		public ApplicationAddinHistories History
		{
			get
			{
				// A new history collection is built on each access, so any loading it does is
				// repeated each time.
				return Repository.Factory.CreateApplicationAddinHistories(Repository, this);
			}
		}

		#endregion // Collections

		#region Properties

		/// <summary>
		/// Gets/sets the IDProject.
		/// </summary>
		public ObjectId IDProject
		{
			get
			{
				return GetValue<ObjectId>(ObjectType.Properties.IDProject);
			}
			
			set
			{
				ValidatePropertyValue(ObjectType.Properties.IDProject, value, "IDProject");
				SetValue(ObjectType.Properties.IDProject, value);
				// Called after SetValue so that the parent is applied from the newly stored
				// project ID.
				this.OnObjectParentChanged(CurrentUser);
			}
		}

		/// <summary>
		/// Gets the parent object.
		/// </summary> 
		public Project Project
		{
			get
			{
				return Projects.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDProject), true);
			}
		}
		/// <summary>
		/// Gets/sets the Name.
		/// </summary>
		public String Name
		{
			get
			{
				return GetValue<String>(ObjectType.Properties.Name);
			}
			
			set
			{
				ValidatePropertyValue(ObjectType.Properties.Name, value, "Name");
				SetValue(ObjectType.Properties.Name, value);
			}
		}

		/// <summary>
		/// Gets/sets the RuntimeVersion.
		/// </summary>
		public Int32 RuntimeVersion
		{
			get
			{
				return GetValue<Int32>(ObjectType.Properties.RuntimeVersion);
			}
			
			set
			{
				ValidatePropertyValue(ObjectType.Properties.RuntimeVersion, value, "RuntimeVersion");
				SetValue(ObjectType.Properties.RuntimeVersion, value);
			}
		}

		/// <summary>
		/// Gets/sets the MetadataXml.
		/// </summary>
		public String MetadataXml
		{
			get
			{
				return GetValue<String>(ObjectType.Properties.MetadataXml);
			}
			
			set
			{
				ValidatePropertyValue(ObjectType.Properties.MetadataXml, value, "MetadataXml");
				SetValue(ObjectType.Properties.MetadataXml, value);
			}
		}

		/// <summary>
		/// Gets/sets the Hash.
		/// </summary>
		public String Hash
		{
			get
			{
				return GetValue<String>(ObjectType.Properties.Hash);
			}
			
			set
			{
				ValidatePropertyValue(ObjectType.Properties.Hash, value, "Hash");
				SetValue(ObjectType.Properties.Hash, value);
			}
		}

		/// <summary>
		/// Gets/sets the ProjectContentID.
		/// </summary>
		public ObjectId ProjectContentID
		{
			get
			{
				return GetValue<ObjectId>(ObjectType.Properties.IDProjectContent);
			}
	
			// Assignment outside the assembly goes through the ProjectContent property, which
			// validates the value first.
			internal set
			{
				SetValue(ObjectType.Properties.IDProjectContent, value);
			}
		}

		/// <summary>
		/// Gets/sets the ProjectContent.
		/// </summary>
		public ProjectContent ProjectContent
		{
			get
			{
				return ProjectContents.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDProjectContent), true);
			}
			
			set
			{
				ValidateObjectPropertyValue(ObjectType.Properties.IDProjectContent, value, "ProjectContent");
				// A null ProjectContent clears the stored ID.
				ObjectId id = (value != null) ? value.Id : null;
				SetValue(ObjectType.Properties.IDProjectContent, id);
			}
		}

		/// <summary>
		/// Gets/sets the ProjectContentState.
		/// </summary>
		public ZalneZa.Repository.Metadata.Objects.ProjectContentState ProjectContentState
		{
			get
			{
				return (ZalneZa.Repository.Metadata.Objects.ProjectContentState)GetValue<Int32>(ObjectType.Properties.ProjectContentState);
			}
			
			set
			{
				ValidatePropertyValue(ObjectType.Properties.ProjectContentState, (Int32)value, "ProjectContentState");
				SetValue(ObjectType.Properties.ProjectContentState, (Int32)value);
			}
		}

		/// <summary>
		/// Gets/sets the IsProjectContentProtected.
		/// </summary>
		public Boolean IsProjectContentProtected
		{
			get
			{
				return GetValue<Boolean>(ObjectType.Properties.IsProjectContentProtected);
			}
			
			set
			{
				ValidatePropertyValue(ObjectType.Properties.IsProjectContentProtected, value, "IsProjectContentProtected");
				SetValue(ObjectType.Properties.IsProjectContentProtected, value);
			}
		}

		/// <summary>
		/// Gets/sets the Package.
		/// </summary>
		public Byte[] Package
		{
			get
			{
				return GetValue<Byte[]>(ObjectType.Properties.Package);
			}
			
			set
			{
				ValidatePropertyValue(ObjectType.Properties.Package, value, "Package");
				SetValue(ObjectType.Properties.Package, value);
			}
		}

		#endregion // Properties

		#region Content Package

		internal override ContentObjectSetting ContentSetting
		{
			get
			{
				// A new setting is built on each read, so it reflects the current content, state
				// and protection flag.
				return new ContentObjectSetting(this.ProjectContent, ProjectContentState, IsProjectContentProtected);
			}
		}
        #endregion // Content Package

        /// <summary>
        /// Package and the two IDs get no default and stay unset; the remaining properties are
        /// given empty or zero values.
        /// </summary>
        internal override void InitializeDefaultValues(ArrayList data)
        {
            data[ObjectType.Properties.Name.Index] = string.Empty;
            data[ObjectType.Properties.RuntimeVersion.Index] = 0;
            data[ObjectType.Properties.MetadataXml.Index] = string.Empty;
            data[ObjectType.Properties.Hash.Index] = string.Empty;
            // 0 is stored as an int to match the Int32 read in the ProjectContentState getter.
            data[ObjectType.Properties.ProjectContentState.Index] = 0;
            data[ObjectType.Properties.IsProjectContentProtected.Index] = false;
        }
    }
}
