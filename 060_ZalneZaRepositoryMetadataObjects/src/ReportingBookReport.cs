/*
 * Holds one link record between a reporting book and a reporting report, with its fields kept in a
 * raw data row addressed by the property descriptors of ObjectType. Getters read through GetValue,
 * setters validate and then call SetValue, and reference getters turn stored IDs into objects
 * through GetOrSelect on the matching collection. Setting either parent reference hands both
 * parent IDs to ApplyParentChanges, and changing the report type rebuilds the instance through
 * RecreateInstance. PerformUpdate writes pending changes only for a valid object that is checked
 * out or new.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Data;

using ZalneZa.Common;
using ZalneZa.Log;
using ZalneZa.Service.Common;
using ZalneZa.Common.Security;

using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;

using ZalneZa.Repository.Resources;

using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata;
using ZalneZa.Repository.Metadata.ContentPackages;


namespace ZalneZa.Repository.Metadata.Objects {
	public class ReportingBookReport : DataObjectBase {
		
		protected internal ReportingBookReport() { }
		
		public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.ReportingBookReport ObjectType = ObjectDescriptors.ReportingBookReport;

		public override ObjectDescriptor GetObjectType() {
			return ObjectType;
		}

		#region Infrastructure

		/// <summary>
		/// Returns 10, the same as the count of property descriptors this class reads and writes.
		/// </summary>
		internal override int InitialCapacity {
			get {
				return 10;
			}
		}

		internal override int InitialLazyCapacity {
			get {
				return 1;
			}
		}

		internal override void Cleanup() {
			// The collection hooks in this class are empty, so clearing the raw data row is the
			// only cleanup step.
			RawData.Invalidate();
		}

		internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType) {
		}

		protected override void FreeChildUnchangedLazyProperties() {
		}

		internal override void OnChildObjectAdded(ObjectInsertedNotification notification) {
			ObjectDescriptor objectTypeChild = notification.ObjectTypePacket.Unwrap();
		}

		internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType) {
		}

		/// <summary>
		/// Returns false for any object passed in, so no child is attached to this record.
		/// </summary>
		internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection) {
			ObjectDescriptor objectType = dataObject.GetObjectType();
			return false;
		}

		/// <summary>
		/// A skipped write still returns true when the object is invalid, or is neither checked out
		/// nor new. Only a failed UpdateData makes it return false, and throwException is passed on
		/// to UpdateData.
		/// </summary>
		internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin) {
			
			if(IsValid) {
				if(IsCheckedout || IsNew) {
					if(!UpdateData(throwException, immediateCheckin)) {
						return false;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// A null parent counts as a match. Otherwise the parent matches when its Id equals the
		/// stored book ID or the stored report ID, each read for the given user.
		/// </summary>
		internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject) {
			if(parentObject == null)
				return true;

			if(parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDReportingBook))
				return true;

			if(parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDReportingReport))
				return true;

			return false;
		}

		/// <summary>
		/// Hands both current parent IDs on, book first, whichever of the two references changed.
		/// </summary>
		internal override void OnObjectParentChanged(UserDescriptor user) {
			ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDReportingBook));
			ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDReportingReport));
		}

		internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData) {
		}

		/// <summary>
		/// A new history collection is built by the repository factory on every read.
		/// </summary>
		public ReportingBookReportHistories History {
			get {
				return Repository.Factory.CreateReportingBookReportHistories(Repository, this);
			}
		}

		#endregion

		#region Properties

		public ObjectId ReportingBookID {
			get { 
				return GetValue<ObjectId>(ObjectType.Properties.IDReportingBook);
			}

			internal set {
				SetValue(ObjectType.Properties.IDReportingBook, value);
			}
		}

		[Browsable(false)]
		public ReportingBook ReportingBook {
			get { 
				// The book reference is required: a null or empty ID throws
				// EmptyMemberPropertyException naming the property instead of returning null.
				ObjectId id = GetValue<ObjectId>(ObjectType.Properties.IDReportingBook);
				if(id.IsNullOrEmpty())
					throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "ReportingBook");

				return ReportingBooks.GetOrSelect(Repository, id, true);
			}

			set {
				// Validation runs before the ID is stored and OnObjectParentChanged runs after, so
				// the parent hooks read the new book ID.
				ValidateObjectPropertyValue(ObjectType.Properties.IDReportingBook, value, "ReportingBook");
				SetValue(ObjectType.Properties.IDReportingBook, value.Id);
				OnObjectParentChanged(CurrentUser);
			}
		}

		public ObjectId ReportingReportID {
			get { 
				return GetValue<ObjectId>(ObjectType.Properties.IDReportingReport);
			}

			internal set {
				SetValue(ObjectType.Properties.IDReportingReport, value);
			}
		}

		[Browsable(false)]
		public ReportingReport ReportingReport {
			get { 
				ObjectId id = GetValue<ObjectId>(ObjectType.Properties.IDReportingReport);
				if(id.IsNullOrEmpty())
					throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "ReportingReport");

				return ReportingReports.GetOrSelect(Repository, id, true);
			}

			set {
				ValidateObjectPropertyValue(ObjectType.Properties.IDReportingReport, value, "ReportingReport");
				SetValue(ObjectType.Properties.IDReportingReport, value.Id);
				OnObjectParentChanged(CurrentUser);
			}
		}

		public int Position {
			get { 
				return GetValue<int>(ObjectType.Properties.Position);
			}

			set {
				ValidatePropertyValue(ObjectType.Properties.Position, value, "Position");
				SetValue(ObjectType.Properties.Position, value);
			}
		}

		public EReportingBookReportType ReportingBookReportTypeEnum {
			// Only a null ID maps to Unknown; any non-null ID is handed to
			// ExtenderEReportingBookReportType.Convert.
			get { 
				ObjectId id = GetValue<ObjectId>(ObjectType.Properties.IDReportingBookReportType);

				if(id != null) {
					return ExtenderEReportingBookReportType.Convert(id);
				}

				return EReportingBookReportType.Unknown;
			}

			set {
				// Stores the ID for the enum value, then calls RecreateInstance so the factory can
				// build an instance for the new type ID; the result is kept in RecreatedInstance.
				SetValue(ObjectType.Properties.IDReportingBookReportType, ExtenderEReportingBookReportType.Id(value));
				RecreatedInstance = RecreateInstance();
			}
		}

		[Browsable(false)]
		public ObjectId ReportingBookReportTypeID {
			get { 
				return GetValue<ObjectId>(ObjectType.Properties.IDReportingBookReportType);
			}

			internal set {
				SetValue(ObjectType.Properties.IDReportingBookReportType, value);
			}
		}

		[Display(Order = 181)]
		public ReportingBookReportType ReportingBookReportType {
			get { 
				ObjectId id = GetValue<ObjectId>(ObjectType.Properties.IDReportingBookReportType);
				if(id.IsNullOrEmpty())
					throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "ReportingBookReportType");

				return ReportingBookReportTypes.GetOrSelect(Repository, id, true);
			}

			set {
				ValidateObjectPropertyValue(ObjectType.Properties.IDReportingBookReportType, value, "ReportingBookReportType");
				SetValue(ObjectType.Properties.IDReportingBookReportType, value.Id);
				RecreatedInstance = RecreateInstance();
			}
		}

		[Browsable(false)]
		public ObjectId XMLTypeID {
			get { 
				return GetValue<ObjectId>(ObjectType.Properties.IDXMLSelection);
			}

			internal set {
				SetValue(ObjectType.Properties.IDXMLSelection, value);
			}
		}

		[Display(Order = 191)]
		public XMLType XMLType {
			get { 
				// Unlike the book and report references, an unset ID is passed straight to
				// GetOrSelect with no empty check.
				return XMLTypes.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDXMLSelection), true);
			}

			set {
				ValidateObjectPropertyValue(ObjectType.Properties.IDXMLSelection, value, "XMLType");
				// A null value is stored as a null ID.
				ObjectId id = (value != null) ? value.Id : null;
				SetValue(ObjectType.Properties.IDXMLSelection, id);
			}
		}

        public bool IsChild {
			get { 
				return GetValue<bool>(ObjectType.Properties.IsChild);
			}

			set {
				ValidatePropertyValue(ObjectType.Properties.IsChild, value, "IsChild");
				SetValue(ObjectType.Properties.IsChild, value);
			}
		}

		[Browsable(false)]
		public ObjectId ProjectContentID {
			get { 
				return GetValue<ObjectId>(ObjectType.Properties.IDProjectContent);
			}

			internal set {
				SetValue(ObjectType.Properties.IDProjectContent, value);
			}
		}

		[Display(GroupName="Project", Order = 21)]
		public ProjectContent ProjectContent {
			get { 
				return ProjectContents.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDProjectContent), true);
			}

			set {
				ValidateObjectPropertyValue(ObjectType.Properties.IDProjectContent, value, "ProjectContent");
				ObjectId id = (value != null) ? value.Id : null;
				SetValue(ObjectType.Properties.IDProjectContent, id);
			}
		}

		[Display(GroupName="Project", Order = 101)]
		public ProjectContentState ProjectContentState {
			get { 
				// The state is stored as an Int32 and cast to the enum on read and back on write.
				return (ProjectContentState)GetValue<Int32>(ObjectType.Properties.ProjectContentState);
			}

			set {
				ValidatePropertyValue(ObjectType.Properties.ProjectContentState, (Int32)value, "ProjectContentState");
				SetValue(ObjectType.Properties.ProjectContentState, (Int32)value);
			}
		}

		[Browsable(false)]
		public bool IsProjectContentProtected {
			get { 
				return GetValue<bool>(ObjectType.Properties.IsProjectContentProtected);
			}

			set {
				ValidatePropertyValue(ObjectType.Properties.IsProjectContentProtected, value, "IsProjectContentProtected");
				SetValue(ObjectType.Properties.IsProjectContentProtected, value);
			}
		}

        public string XMLSelection {
			get { 
				return GetValue<string>(ObjectType.Properties.XMLSelection);
			}

			set {
				ValidatePropertyValue(ObjectType.Properties.XMLSelection, value, "XMLSelection");
				SetValue(ObjectType.Properties.XMLSelection, value);
			}
		}

		#endregion

		#region ContentServices

        /// <summary>
        /// Builds a new setting on every read, and reading ProjectContent resolves that object
        /// through GetOrSelect each time.
        /// </summary>
        internal override ContentObjectSetting ContentSetting {
			get {
				return new ContentObjectSetting(ProjectContent, ProjectContentState, IsProjectContentProtected);
			}
		}

		#endregion

		#region Static

		internal override void InitializeDefaultValues(ArrayList data) {
			// Only these four value slots get defaults; the ID slots and XMLSelection keep
			// whatever the list already holds.
			data[ObjectType.Properties.Position.Index] = 0;
			data[ObjectType.Properties.IsChild.Index] = false;
			data[ObjectType.Properties.ProjectContentState.Index] = 0;
			data[ObjectType.Properties.IsProjectContentProtected.Index] = false;
		}

		#endregion

		#region Recreation
		
		/// <summary>
		/// Holds the last instance returned by RecreateInstance. An invalid object whose raw data
		/// is marked Recreated hands this back instead of throwing.
		/// </summary>
		protected ReportingBookReport RecreatedInstance {
			get;
			private set;
		}
		
		protected ReportingBookReport RecreateInstance() {
			// An invalid object returns the stored replacement when its raw data has the Recreated
			// status, and otherwise throws InvalidMemberException.
			if(!IsValid) {
				if(RawData.CheckStatus(RawDataStatus.Recreated, false))
					return RecreatedInstance;

				throw new Exceptions.InvalidMemberException(GetType(), GetObjectType(), Id);
			}

			// The object returns itself when type-determinant recreation is off or when running as
			// a service.
			if(!RecreateTypeDeterminantInstance || RepositoryLibraryUserContext.IsService) {
				return this;
			}

			// Otherwise the base RecreateInstance receives a factory call that builds a new
			// ReportingBookReport from the same Id and the current report type ID.
			return RecreateInstance(() => {

				return Repository.Factory.CreateReportingBookReport(Id, ReportingBookReportTypeID);
			
			});
		}

		#endregion
		
	}

}
