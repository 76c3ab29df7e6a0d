using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Contracts.DataContracts;

namespace ZalneZa.Repository.Metadata.Objects
{
	//----------------------------------------------------------------------------------------
	// Class ReportingFolderPrint
	//----------------------------------------------------------------------------------------

	#region ReportingFolderPrint class

	/// <summary>
	/// Represents a ReportingFolderPrint object.
	/// </summary>
	[Serializable]
	public partial class ReportingFolderPrint : DataObjectBase
	{
		/// <summary>
		/// Created lazily by the ReportingReportPrints getter; null means the child reports were
		/// never accessed or were dropped by Cleanup.
		/// </summary>
		private ReportingReportPrints _collReportingReportPrints;
        /// <summary>
        /// Initializes a new instance of a ReportingFolderPrint.
        /// </summary>
        protected internal ReportingFolderPrint()
        {

        }

		public override string IdentificationName
		{
			get
			{
				return this.GetValue<string>(ObjectType.Properties.Name);
			}
		}

		public override ObjectDescriptor GetObjectType()
		{
			return ObjectType;
		}

		#region Properties and helper methods

		/// <summary>
		/// Gets the initial capacity (initial hashtable capacity).
		/// </summary>
		internal override int InitialCapacity
		{
			get
			{
				// Initial size of the property hashtable for this object type.
				return 6;
			}
		}

		/// <summary>
		/// Gets the lazy hashtable initial capacity.
		/// </summary>
		internal override int InitialLazyCapacity
		{
			get
			{
				return 2;
			}
		}

		#region Event handlers and overloads

		/// <summary>
		/// Invalidates all set properties. This method is called normally after CheckIn or UndoCheckOut method.
		/// </summary>
		internal override void Cleanup()
		{
			// Dropping the collection reference forces the report list to be rebuilt from the
			// repository on next access.
			_collReportingReportPrints = null;
			RawData.Invalidate();
		}

		/// <summary>
		/// Invalidates all collections in the object.
		/// </summary>
		internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
		{
			// Only an already loaded child collection is invalidated; an unloaded one has nothing
			// to discard.
			if (_collReportingReportPrints != null)
				_collReportingReportPrints.Invalidate(recursive, keepPrivateData, invalidationType);
		}

		protected override void FreeChildUnchangedLazyProperties()
		{
			if (_collReportingReportPrints != null)
				_collReportingReportPrints.UnloadLazyProperties(true);
		}

		/// <summary>
		/// Notification method that the object of given type is added to the collection on the lower hierarchy.
		/// </summary>
		/// <param name="notification">Notification.</param>
		internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
		{
			var objectType = notification.ObjectTypePacket.Unwrap();
			// Notifications for other child types, or arriving before the report list was ever
			// loaded, are ignored.
			if (_collReportingReportPrints != null && (Equals(objectType, ObjectDescriptors.ReportingReportPrint)))
				_collReportingReportPrints.OnObjectAdded(notification);
		}

		/// <summary>
		/// Notification method that the objects of the given type are added in a bulk to the collection on the lower hierarchy.
		/// </summary>
		/// <param name="childObjectType">Notification.</param>
		internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
		{
			// After a bulk add the collection is invalidated rather than patched, so it reloads on
			// next use.
			if (_collReportingReportPrints != null && (Equals(childObjectType, ObjectDescriptors.ReportingReportPrint)))
				_collReportingReportPrints.Invalidate(false, true, InvalidationType.Normal);
		}

		/// <summary>
		/// Factory method for adding a child object to the lower lying collection.
		/// </summary>
		/// <param name="dataObject">New data object.</param>
		/// <param name="initializeCollection">Determines whether the collection needs to be initialized if it is not yet initialized.</param>
		/// <returns>True if adding succeeded.</returns>
		internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
		{
			ObjectDescriptor objectType = dataObject.GetObjectType();
			// With initializeCollection false a child is only added when the report list is
			// already loaded; the getter call would otherwise create it.
			if ((Equals(objectType, ObjectDescriptors.ReportingReportPrint)) && ((_collReportingReportPrints != null) || (initializeCollection))
				 && (this.ReportingReportPrints.Add(dataObject)))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Performs an update on the repository item and all its child objects.
		/// </summary>
		/// <param name="recursive">Determines if the update will execute on all collections recursively.</param>
		/// <param name="throwException">Determines if exception will be thrown if concurrency violation is detected.</param>
		/// <param name="immediateCheckin">If true the concurrent protection will be lifted after this operation was successfull. Otherwise, it must be lifted manually.</param>
		internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
		{
			if (IsValid)
			{
				// Only checked-out or new objects are written; children are still visited even if
				// this object itself is unchanged.
				if (IsCheckedout || IsNew)
				{
					if (!UpdateData(throwException, immediateCheckin))
						return false;
				}
				if ((recursive) && (_collReportingReportPrints != null))
				{
					// Stops at the first child that fails, so later children are not updated and
					// the call returns false.
					if (!_collReportingReportPrints.UpdateChilds(recursive, throwException, immediateCheckin))
						return false;
				}
			}
			// OK.
			return true;
		}

		/// <summary>
		/// Notification method that the parent of the object in repository changed.
		/// </summary>
		/// <param name="user">The user for which this notification applies (may be different from the current user of the local repository).</param>
		/// <param name="parentObject">New parent object.</param>
		internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
		{
			// A null parent is always treated as a match.
			if (parentObject == null)
				return true;

			// The parent folder id is read for the given user, which may differ from the current
			// user.
			if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDReportingFolder))
				return true;

			return false;
		}

		/// <summary>
		/// Notification method that the parent of the object in repository changed.
		/// </summary>
		/// <param name="user">The user for which this notification applies (may be different from the current user of the local repository).</param>
		internal override void OnObjectParentChanged(UserDescriptor user)
		{
			ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDReportingFolder));
		}

	    internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
	    {
            if (bulkData.ContainsKey(ReportingReportPrint.ObjectType))
            {
                this.ReportingReportPrints.LoadDataFromBulk(bulkData);
            }
	    }
	    #endregion

        /// <summary>
        /// Object type descriptor.
        /// </summary>
        public static readonly Common.Metadata.Generated.ObjectDescriptorClasses.ReportingFolderPrint ObjectType = ObjectDescriptors.ReportingFolderPrint;

		/// <summary>
		/// Gets a collection of objects of type ReportingFolderPrintHistories.
		/// </summary>
		public ReportingFolderPrintHistories History
		{
			get
			{
				return this.Repository.Factory.CreateReportingFolderPrintHistories(this.Repository, this);
			}
		}

		/// <summary>
		/// A reference to the ID of the parent reporting folder object.
		/// </summary>
		public ObjectId IDReportingFolder
		{
			get
			{
				return this.GetValue<ObjectId>(ObjectType.Properties.IDReportingFolder);
			}
			set
			{
				ValidatePropertyValue(ObjectType.Properties.IDReportingFolder, value, "IDReportingFolder");			
				this.SetValue<ObjectId>(ObjectType.Properties.IDReportingFolder, value);
				// Changing the folder id re-parents the object immediately for the current user.
				this.OnObjectParentChanged(CurrentUser);
			}
		}

		/// <summary>
		/// Gets a reference to an object of type ReportingFolder. If not yet existing it will get selected from the database.
		/// </summary>
		public ReportingFolder ReportingFolder
		{
			get
			{
				// Resolves the folder through the cache first and falls back to a database select;
				// an empty id gives null.
				return ReportingFolders.GetOrSelect(this.Repository, this.GetValue<ObjectId>(ObjectType.Properties.IDReportingFolder), true);
			}
		}

		/// <summary>
		/// The name of the repository item.
		/// </summary>
		public string Name
		{
			get
			{
				return this.GetValue<string>(ObjectType.Properties.Name);
			}
			set
			{
				ValidatePropertyValue(ObjectType.Properties.Name, value, "Name");			
				this.SetValue<string>(ObjectType.Properties.Name, value);
			}
		}

		/// <summary>
		/// The description of the repository item.
		/// </summary>
		public string Description
		{
			get
			{
				return this.GetValue<string>(ObjectType.Properties.Description);
			}
			set
			{
				ValidatePropertyValue(ObjectType.Properties.Description, value, "Description");			
				this.SetValue<string>(ObjectType.Properties.Description, value);
			}
		}

		/// <summary>
		/// A reference to the ID of the XML print layout definition object.
		/// </summary>
		public ObjectId XMLPrintLayoutDefinitionID
		{
			get
			{
				return this.GetValue<ObjectId>(ObjectType.Properties.IDXMLPrintLayoutDefinition);
			}
			// The setter skips validation and is internal; public callers use the
			// XMLPrintLayoutDefinition object setter instead.
			internal set
			{
				this.SetValue<ObjectId>(ObjectType.Properties.IDXMLPrintLayoutDefinition, value);
			}
		}

		/// <summary>
		/// Gets a reference to an object of type XMLType. If not yet existing it will get selected from the database.
		/// </summary>
		public XMLType XMLPrintLayoutDefinition
		{
			get
			{
				return XMLTypes.GetOrSelect(this.Repository, this.GetValue<ObjectId>(ObjectType.Properties.IDXMLPrintLayoutDefinition), true);
			}
			set
			{
				ValidateObjectPropertyValue(ObjectType.Properties.IDXMLPrintLayoutDefinition, value, "XMLPrintLayoutDefinition");
				// Assigning null clears the reference by storing a null id.
				ObjectId objectId = value != null ? value.Id : null;
				this.SetValue<ObjectId>(ObjectType.Properties.IDXMLPrintLayoutDefinition, objectId);
			}
		}

		/// <summary>
		/// A reference to the ID of the XML page layout definition object.
		/// </summary>
		public ObjectId XMLPageLayoutDefinitionID
		{
			get
			{
				return this.GetValue<ObjectId>(ObjectType.Properties.IDXMLPageLayoutDefinition);
			}
			internal set
			{
				this.SetValue<ObjectId>(ObjectType.Properties.IDXMLPageLayoutDefinition, value);
			}
		}

		/// <summary>
		/// Gets a reference to an object of type XMLType. If not yet existing it will get selected from the database.
		/// </summary>
		public XMLType XMLPageLayoutDefinition
		{
			get
			{
				return XMLTypes.GetOrSelect(this.Repository, this.GetValue<ObjectId>(ObjectType.Properties.IDXMLPageLayoutDefinition), true);
			}
			set
			{
				ValidateObjectPropertyValue(ObjectType.Properties.IDXMLPageLayoutDefinition, value, "XMLPageLayoutDefinition");
				ObjectId objectId = value != null ? value.Id : null;
				this.SetValue<ObjectId>(ObjectType.Properties.IDXMLPageLayoutDefinition, objectId);
			}
		}

		/// <summary>
		/// The layout of the print in an serialized form.
		/// </summary>
		public string XMLPrintLayout
		{
			get
			{
				return this.GetValue<string>(ObjectType.Properties.XMLPrintLayout);
			}
			set
			{
				ValidatePropertyValue(ObjectType.Properties.XMLPrintLayout, value, "XMLPrintLayout");			
				this.SetValue<string>(ObjectType.Properties.XMLPrintLayout, value);
			}
		}

		/// <summary>
		/// The layout of the page in an serialized form.
		/// </summary>
		public string XMLPageLayout
		{
			get
			{
				return this.GetValue<string>(ObjectType.Properties.XMLPageLayout);
			}
			set
			{
				ValidatePropertyValue(ObjectType.Properties.XMLPageLayout, value, "XMLPageLayout");
				this.SetValue<string>(ObjectType.Properties.XMLPageLayout, value);
			}
		}

		/// <summary>
		/// Collection of reports in the print.
		/// </summary>
		public ReportingReportPrints ReportingReportPrints
		{
            get
            {
                return this.EnsureInitialized(ref _collReportingReportPrints,
                                                () =>
                                                {
                                                    ReportingReportPrints reportingPrintReports = null;
                                                    // A print without an id gets no report list, so the
                                                    // getter returns null in that case.
                                                    if (this.Id != null)
                                                    {
                                                        reportingPrintReports = this.Repository.Factory.CreateReportingReportPrints(this, false);
                                                        // The child list inherits this print's partial-load
                                                        // state.
                                                        reportingPrintReports.IsPartiallyLoaded = IsPartiallyLoaded;
                                                        // Reports are filtered by this print's id in upper
                                                        // case, matching the stored foreign key text form.
                                                        reportingPrintReports.Init(ReportingReportPrint.ObjectType.Properties.IDReportingFolderPrint, this.Id.ToString().ToUpper());
                                                    }
                                                    return reportingPrintReports;
                                                });
            }
		}

		internal override void InitializeDefaultValues(ArrayList data)
		{
			// New prints start with an empty name instead of null.
			data[ObjectType.Properties.Name.Index] = string.Empty;
		}

		#endregion

	}

	#endregion

}
