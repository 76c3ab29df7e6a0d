/*
 * Holds one action record tied to a reporting book and a reporting report, with an XML action text
 * and project content fields, kept in a raw data row addressed by ObjectType's property
 * descriptors. Getters read through GetValue, setters validate and then call SetValue, and
 * reference getters resolve stored IDs through GetOrSelect. Setting either parent reference hands
 * both parent IDs to ApplyParentChanges. ReportingBookReportActionHistories creates
 * ReportingBookReportActionHistory entries through the repository factory for its Parent. Each
 * entry exposes the stored fields read-only and calls OnAccess before every read.
 */
using System;
using System.Collections.Generic;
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
	public class ReportingBookReportAction : DataObjectBase {
		
		protected internal ReportingBookReportAction() { }
		
		public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.ReportingBookReportAction ObjectType = ObjectDescriptors.ReportingBookReportAction;

		public override ObjectDescriptor GetObjectType() {
			return ObjectType;
		}

		#region Infrastructure

		/// <summary>
		/// Returns 7, the same as the count of property descriptors this class reads and writes.
		/// </summary>
		internal override int InitialCapacity {
			get {
				return 7;
			}
		}

		internal override int InitialLazyCapacity {
			get {
				return 1;
			}
		}

		internal override void Cleanup() {
			// The collection hooks here are empty, so clearing the raw data row is the only
			// cleanup step.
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
		/// Any object passed in yields false, so no child is attached to this record.
		/// </summary>
		internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection) {
			ObjectDescriptor objectType = dataObject.GetObjectType();
			return false;
		}

		/// <summary>
		/// Writes only when the object is valid and either checked out or new. A skipped write
		/// still returns true, and only a failed UpdateData returns false.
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
		/// A null parent counts as a match. Otherwise the parent's Id must equal the stored book ID
		/// or report ID, as read for the given user.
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

		internal override void OnObjectParentChanged(UserDescriptor user) {
			// Hands both current parent IDs on, book first, whichever reference changed.
			ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDReportingBook));
			ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDReportingReport));
		}

		internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData) {
		}

		/// <summary>
		/// A new history collection is built by the factory on each read.
		/// </summary>
		public ReportingBookReportActionHistories History {
			get {
				return Repository.Factory.CreateReportingBookReportActionHistories(Repository, this);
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
				ObjectId id = GetValue<ObjectId>(ObjectType.Properties.IDReportingBook);
				// The book reference is required: a null or empty ID throws
				// EmptyMemberPropertyException instead of returning null.
				if(id.IsNullOrEmpty())
					throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "ReportingBook");

				return ReportingBooks.GetOrSelect(Repository, id, true);
			}

			set {
				ValidateObjectPropertyValue(ObjectType.Properties.IDReportingBook, value, "ReportingBook");
				SetValue(ObjectType.Properties.IDReportingBook, value.Id);
				// Runs after SetValue so the parent hooks read the new book ID.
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

		[Browsable(false)]
		public ObjectId XMLTypeID {
			get { 
				// XMLType and its ID use the IDXMLActionDefinition property here, not
				// IDXMLSelection as in ReportingBookReport.
				return GetValue<ObjectId>(ObjectType.Properties.IDXMLActionDefinition);
			}

			internal set {
				SetValue(ObjectType.Properties.IDXMLActionDefinition, value);
			}
		}

		[Display(Order = 91)]
		public XMLType XMLType {
			get { 
				// No empty check precedes GetOrSelect here, unlike the two parent references.
				return XMLTypes.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDXMLActionDefinition), true);
			}

			set {
				ValidateObjectPropertyValue(ObjectType.Properties.IDXMLActionDefinition, value, "XMLType");
				// A null value is stored as a null ID.
				ObjectId id = (value != null) ? value.Id : null;
				SetValue(ObjectType.Properties.IDXMLActionDefinition, id);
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
				// Stored as an Int32 and cast to the enum on read and back on write.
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

        public string  XMLAction {
			get { 
				return GetValue<string >(ObjectType.Properties.XMLAction);
			}

			set {
				ValidatePropertyValue(ObjectType.Properties.XMLAction, value, "XMLAction");
				SetValue(ObjectType.Properties.XMLAction, value);
			}
		}

		#endregion

		#region ContentServices

        internal override ContentObjectSetting ContentSetting {
			get {
				// Builds a new setting on each read, and reading ProjectContent resolves that
				// object through GetOrSelect each time.
				return new ContentObjectSetting(ProjectContent, ProjectContentState, IsProjectContentProtected);
			}
		}

		#endregion

		#region Static

		internal override void InitializeDefaultValues(ArrayList data) {
			// Only the state and protection slots get defaults; the ID slots and XMLAction keep
			// what the list already holds.
			data[ObjectType.Properties.ProjectContentState.Index] = 0;
			data[ObjectType.Properties.IsProjectContentProtected.Index] = false;
		}

		#endregion
			
	}

	#region Histories

	public class ReportingBookReportActionHistories : HistoryCollectionBase<ReportingBookReportActionHistory> {
		
		protected override ReportingBookReportActionHistory CreateHistory() {
			// Each new entry is bound to the Parent object of this collection.
			return Repository.Factory.CreateReportingBookReportActionHistory(Repository, Parent);
		}
	}

	public class ReportingBookReportActionHistory : HistoryBase {
		
		internal ReportingBookReportActionHistory(DataObjectBase parent) : base(parent) { }

		public ObjectId IDReportingBook {
			get {
				// Each getter calls OnAccess before reading RawData. Values are keyed by the
				// ReportingBookReportAction descriptors, so an entry carries the same fields as
				// the live object.
				OnAccess();
				return RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingBookReportAction.Properties.IDReportingBook);
			}
		}

		public ObjectId IDReportingReport {
			get {
				OnAccess();
				return RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingBookReportAction.Properties.IDReportingReport);
			}
		}

		public ObjectId IDXMLActionDefinition {
			get {
				OnAccess();
				return RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingBookReportAction.Properties.IDXMLActionDefinition);
			}
		}

		public ObjectId IDProjectContent {
			get {
				OnAccess();
				return RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingBookReportAction.Properties.IDProjectContent);
			}
		}
		
		public Int32 ProjectContentState {
			get {
				OnAccess();
				// Returns the raw Int32 rather than casting it to ProjectContentState as the main
				// class does.
				return RawData.GetValue<Int32>(ObjectDescriptors.ReportingBookReportAction.Properties.ProjectContentState);
			}
		}
		
		public bool IsProjectContentProtected {
			get {
				OnAccess();
				return RawData.GetValue<bool>(ObjectDescriptors.ReportingBookReportAction.Properties.IsProjectContentProtected);
			}
		}

		public String XMLAction {
			get {
				OnAccess();
				return RawData.GetValue<String>(ObjectDescriptors.ReportingBookReportAction.Properties.XMLAction);
			}
		}
	}

	#endregion

}
