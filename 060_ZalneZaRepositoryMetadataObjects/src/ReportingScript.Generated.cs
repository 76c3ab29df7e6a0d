/*
 * Defines the repository object for a reporting script. Each property reads and writes one slot of
 * the object's raw data through the shared ObjectType descriptor, and reference properties resolve
 * their stored ids through the matching collection's GetOrSelect. The IDReporting value links the
 * script to its parent: the setter stores it and then calls OnObjectParentChanged, and IsMyParent
 * compares a candidate parent against it. Saving goes through PerformUpdate, which writes only
 * objects that are valid and either checked out or new. History returns a fresh history collection
 * on every read.
 */
using System;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;
using PostSharp.Aspects;

namespace ZalneZa.Repository.Metadata.Objects
{
	#region ReportingScript

	public class ReportingScript : DataObjectBase
	{
		#region Singletons

		public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.ReportingScript ObjectType = ObjectDescriptors.ReportingScript;

		#endregion

		#region Constructors

		protected internal ReportingScript()
		{
		}

		#endregion

		#region DataObjectBase Members

		#region Object Identification

		public override string IdentificationName
		{
			get { return GetValue<string>(ObjectType.Properties.Name); }
		}

		#endregion

		#region Type and Storage

		public override ObjectDescriptor GetObjectType()
		{
			return ObjectType;
		}

		internal override int InitialCapacity
		{
			get { return 9; }
		}

		internal override int InitialLazyCapacity
		{
			get { return 1; }
		}

		#endregion

		#region Cleanup

		/// <summary>
		/// Only the raw data is invalidated, because this object holds no child collections of its
		/// own.
		/// </summary>
		internal override void Cleanup()
		{
			RawData.Invalidate();
		}

		#endregion

		#region Collection initialization

		/// <summary>
		/// Left empty because the object keeps no cached child collections; History builds a new
		/// collection on every read.
		/// </summary>
		internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
		{
		}

		protected override void FreeChildUnchangedLazyProperties()
		{
		}

		#endregion

		#region CRUD

		internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
		{
			var userTypeChildDataBase = notification.ObjectTypePacket.Unwrap();
		}

		internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
		{
		}

        /// <summary>
        /// Returns false for any object passed in, so no child type is ever attached here.
        /// </summary>
        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
		{
			#region Object childs

			var userTypeChildDataBase = dataObject.GetObjectType();

			#endregion

			return false;
		}

		/// <summary>
		/// Returns false only when the object is valid, checked out or new, and UpdateData fails.
		/// An invalid object, or a valid one that is neither checked out nor new, reports true
		/// without writing anything.
		/// </summary>
		internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
		{
            if (IsValid)
            {
                if (IsCheckedout || IsNew)
                {
                    if (!UpdateData(throwException, immediateCheckin))
                    {
                        return false;
                    }
                }
            }
			return true;
		}

		#endregion

		#region Support for automatic parent reflection

		/// <summary>
		/// A null parent counts as a match. Otherwise the parent's Id is compared with IDReporting
		/// as that user sees it; for example, a parent whose Id differs from the stored IDReporting
		/// returns false.
		/// </summary>
		internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
		{
			if (parentObject == null)
			{
				return true;
			}

			if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDReporting))
			{
				return true;
			}

			return false;
		}

		internal override void OnObjectParentChanged(UserDescriptor user)
		{
			// Passes the IDReporting value that this user sees, so the parent link follows
			// whatever id is stored at that moment.
			ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDReporting));
		}

		#endregion

		#region Other methods

		internal override void LoadDataFromBulk(System.Collections.Generic.Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
		{
		}

		#endregion

		#endregion

		#region Object - members

        public ReportingScriptHistories History
		{
			get
			{
				// Each read creates a new collection from the factory, so callers that need the
				// same instance must keep the reference.
				return Repository.Factory.CreateReportingScriptHistories(Repository, this);
			}
		}

		public ObjectId IDReporting
		{
			get { return GetValue<ObjectId>(ObjectType.Properties.IDReporting); }
			set
			{
				ValidatePropertyValue(ObjectType.Properties.IDReporting, value, "IDReporting");
				// The value must be stored before OnObjectParentChanged runs, because that method
				// reads IDReporting back from the raw data.
				SetValue(ObjectType.Properties.IDReporting, value);
				OnObjectParentChanged(CurrentUser);
			}
		}

		public Reporting Reporting
		{
			get { return Reportings.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDReporting), true); }
		}

		public string Name
		{
			get { return GetValue<string>(ObjectType.Properties.Name); }
			set
			{
				ValidatePropertyValue(ObjectType.Properties.Name, value, "Name");
				SetValue(ObjectType.Properties.Name, value);
			}
		}

		public string Description
		{
			get { return GetValue<string>(ObjectType.Properties.Description); }
			set
			{
				ValidatePropertyValue(ObjectType.Properties.Description, value, "Description");
				SetValue(ObjectType.Properties.Description, value);
			}
		}

		public EReportingScriptLanguage ReportingScriptLanguageEnum
		{
			get
			{
				// A null id gives Unknown. An empty but non-null id is still passed to Convert,
				// unlike the ReportingScriptLanguage getter, which tests with IsNullOrEmpty.
				var id = GetValue<ObjectId>(ObjectType.Properties.IDReportingScriptLanguage);

				if (id != null)
				{
					return ExtenderEReportingScriptLanguage.Convert(id);
				}
				else
				{
					return EReportingScriptLanguage.Unknown;
				}
			}
			// The id mapped from the enum is stored directly, without the ValidatePropertyValue
			// step used by the other setters.
			set { SetValue(ObjectType.Properties.IDReportingScriptLanguage, ExtenderEReportingScriptLanguage.Id(value)); }
		}

		public ObjectId ReportingScriptLanguageID
		{
			get { return GetValue<ObjectId>(ObjectType.Properties.IDReportingScriptLanguage); }
			internal set { SetValue(ObjectType.Properties.IDReportingScriptLanguage, value); }
		}
		
		public ReportingScriptLanguage ReportingScriptLanguage
		{
			get
			{
				var id = GetValue<ObjectId>(ObjectType.Properties.IDReportingScriptLanguage);

				// The language link is required: a null or empty id throws
				// EmptyMemberPropertyException instead of returning null.
				if (ObjectId.IsNullOrEmpty(id))
				{
					throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "ReportingScriptLanguage");
				}
				return ReportingScriptLanguages.GetOrSelect(Repository, id, true);
			}
			set
			{
				ValidateObjectPropertyValue(ObjectType.Properties.IDReportingScriptLanguage, value, "ReportingScriptLanguage");
				// Stores only the referenced object's Id; the object itself is resolved again on
				// every read.
				SetValue(ObjectType.Properties.IDReportingScriptLanguage, value.Id);
			}
		}

		public EReportingScriptEvent ReportingScriptEventEnum
		{
			get
			{
				// Same mapping as the language enum: a null id gives Unknown, and any other id
				// goes through Convert.
				var id = GetValue<ObjectId>(ObjectType.Properties.IDReportingScriptEvent);

				if (id != null)
				{
					return ExtenderEReportingScriptEvent.Convert(id);
				}
				else
				{
					return EReportingScriptEvent.Unknown;
				}
			}
			set { SetValue(ObjectType.Properties.IDReportingScriptEvent, ExtenderEReportingScriptEvent.Id(value)); }
		}

		public ObjectId ReportingScriptEventID
		{
			get { return GetValue<ObjectId>(ObjectType.Properties.IDReportingScriptEvent); }
			internal set { SetValue(ObjectType.Properties.IDReportingScriptEvent, value); }
		}
		
		public ReportingScriptEvent ReportingScriptEvent
		{
			get
			{
				var id = GetValue<ObjectId>(ObjectType.Properties.IDReportingScriptEvent);

				// The event link is required as well: a null or empty id throws instead of
				// returning null.
				if (ObjectId.IsNullOrEmpty(id))
				{
					throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "ReportingScriptEvent");
				}
				return ReportingScriptEvents.GetOrSelect(Repository, id, true);
			}
			set
			{
				ValidateObjectPropertyValue(ObjectType.Properties.IDReportingScriptEvent, value, "ReportingScriptEvent");
				SetValue(ObjectType.Properties.IDReportingScriptEvent, value.Id);
			}
		}

		public ObjectId ProjectContentID
		{
			get { return GetValue<ObjectId>(ObjectType.Properties.IDProjectContent); }
			internal set { SetValue(ObjectType.Properties.IDProjectContent, value); }
		}
		
		/// <summary>
		/// Unlike the language and event links, this reference is optional: assigning null stores a
		/// null id.
		/// </summary>
		public ProjectContent ProjectContent
		{
			get { return ProjectContents.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDProjectContent), true); }
			set
			{
				ValidateObjectPropertyValue(ObjectType.Properties.IDProjectContent, value, "ProjectContent");
				var idValue = value != null ? value.Id : null;
				SetValue(ObjectType.Properties.IDProjectContent, idValue);
			}
		}

		public ProjectContentState ProjectContentState
		{
			// The state is stored as an int and cast back on read, so any stored number turns into
			// an enum value, even one with no named member.
			get { return (ProjectContentState)GetValue<int>(ObjectType.Properties.ProjectContentState); }
			set
			{
				ValidatePropertyValue(ObjectType.Properties.ProjectContentState, (int)value, "ProjectContentState");
				SetValue(ObjectType.Properties.ProjectContentState, (int)value);
			}
		}

		public bool IsProjectContentProtected
		{
			get { return GetValue<bool>(ObjectType.Properties.IsProjectContentProtected); }
			set
			{
				ValidatePropertyValue(ObjectType.Properties.IsProjectContentProtected, value, "IsProjectContentProtected");
				SetValue(ObjectType.Properties.IsProjectContentProtected, value);
			}
		}

		public string Script
		{
			get { return GetValue<string>(ObjectType.Properties.Script); }
			set
			{
				ValidatePropertyValue(ObjectType.Properties.Script, value, "Script");
				SetValue(ObjectType.Properties.Script, value);
			}
		}

		internal override ZalneZa.Repository.Metadata.ContentPackages.ContentObjectSetting ContentSetting
		{
			// A new setting is built on each read, bundling the resolved ProjectContent with its
			// state and protection flag.
			get { return new ZalneZa.Repository.Metadata.ContentPackages.ContentObjectSetting(ProjectContent, ProjectContentState, IsProjectContentProtected); }
		}

		#endregion
		#region Object - create, add, remove

		/// <summary>
		/// Only Name, ProjectContentState and IsProjectContentProtected get defaults: Name becomes
		/// an empty string, state 0 and the flag false. The other slots keep whatever the list
		/// already holds.
		/// </summary>
		internal override void InitializeDefaultValues(System.Collections.ArrayList data)
		{
			data[ObjectType.Properties.Name.Index] = string.Empty;
			data[ObjectType.Properties.ProjectContentState.Index] = 0;
			data[ObjectType.Properties.IsProjectContentProtected.Index] = false;
		}

		#endregion
	}

	#endregion
}
