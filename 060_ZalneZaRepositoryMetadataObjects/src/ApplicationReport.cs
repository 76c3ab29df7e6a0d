/*
 * Defines a report data object under an application booking store. It holds year, period, version,
 * entity, caption, description and report text strings, an integer report type and a reference to
 * an XMLType stored by id. It has no child collections, so the child-related overrides do nothing
 * and an update writes only the report's own data. ApplicationReportHistories and
 * ApplicationReportHistory give read-only access to past values, and each history getter calls
 * OnAccess before reading raw data.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Exceptions;
namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Report record whose parent is the booking store named by IDApplicationBookingStore.
	/// </summary>
	public class ApplicationReport : DataObjectBase
	{
		protected internal ApplicationReport()
		{
		}

		public override ObjectDescriptor GetObjectType()
		{
			return ObjectType;
		}

		internal override int InitialCapacity 
		{
			get { return 10; }
		}
		

		internal override int InitialLazyCapacity 
		{
			get { return 1; }
		}
		

		/// <summary>
		/// Only the raw data is invalidated, because there is no child collection to release.
		/// </summary>
		internal override void Cleanup()
		{
			RawData.Invalidate();
		}

		/// <summary>
		/// No child collections exist, so there is nothing to invalidate.
		/// </summary>
		internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
		{
		}

		protected override void FreeChildUnchangedLazyProperties()
		{
		}

		/// <summary>
		/// The child type is read but never used, so inserted children are ignored.
		/// </summary>
		internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
		{
			ObjectDescriptor childObjectType = notification.ObjectTypePacket.Unwrap();
		}

		internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
		{
		}

		/// <summary>
		/// The report accepts no children, so this always returns false.
		/// </summary>
		internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
		{
			ObjectDescriptor childObjectType = dataObject.GetObjectType();
			return false;
		}

		/// <summary>
		/// Same as a parented object's save, except there is no child step. The recursive flag has
		/// no effect, and an invalid object returns true.
		/// </summary>
		internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
		{
			if (IsValid)
			{
				if (IsCheckedout || IsNew)
				{
					if (!UpdateData(throwException, immediateCheckin))
						return false;
				}
			}
			return true;
		}

		/// <summary>
		/// A null parent always matches. Otherwise the parent's Id is compared with
		/// IDApplicationBookingStore as read for the user.
		/// </summary>
		internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
		{
			if (parentObject == null)
				return true;

			if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDApplicationBookingStore))
				return true;

			return false;
		}

		/// <summary>
		/// Re-applies the parent from the stored IDApplicationBookingStore.
		/// </summary>
		internal override void OnObjectParentChanged(UserDescriptor user)
		{
			ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDApplicationBookingStore));
		}

		/// <summary>
		/// There is no child data to take from a bulk load.
		/// </summary>
		internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
		{
		}

		
		/// <template>Properties/ObjectProperties/ObjectProperty[Name=="History"]/Description</template>
		public ApplicationReportHistories History
		{
		    get
		    {
		        return Repository.Factory.CreateApplicationReportHistories(Repository, this);
		    }
		}
		
		/// <template>Properties/ObjectProperties/ObjectProperty[Name=="IDApplicationBookingStore"]/Description</template>
		public ObjectId IDApplicationBookingStore
		{
		    get
		    {
		        return GetValue<ObjectId>(ObjectType.Properties.IDApplicationBookingStore);
		    }
		    set
		    {
		        ValidatePropertyValue(ObjectType.Properties.IDApplicationBookingStore, value, "IDApplicationBookingStore");
		        // The value is stored before OnObjectParentChanged, which reads it back to apply
		        // the new parent.
		        SetValue(ObjectType.Properties.IDApplicationBookingStore, value);
		        OnObjectParentChanged(CurrentUser);
		    }
		}
		
		/// <template>Properties/ObjectProperties/ObjectProperty[Name=="ApplicationBookingStore"]/Description</template>
		public ApplicationBookingStore ApplicationBookingStore
		{
		    get
		    {
		        // Resolved from the stored id on every access with the type check enabled.
		        return ApplicationBookingStores.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDApplicationBookingStore), true);
		    }
		}
		
		/// <template>Properties/ObjectProperties/ObjectProperty[Name=="Year"]/Description</template>
		public string Year
		{
		    get
		    {
		        return GetValue<string>(ObjectType.Properties.Year);
		    }
		    set
		    {
		        ValidatePropertyValue(ObjectType.Properties.Year, value, "Year");
		        SetValue(ObjectType.Properties.Year, value);
		    }
		}
		
		/// <template>Properties/ObjectProperties/ObjectProperty[Name=="Period"]/Description</template>
		public string Period
		{
		    get
		    {
		        return GetValue<string>(ObjectType.Properties.Period);
		    }
		    set
		    {
		        ValidatePropertyValue(ObjectType.Properties.Period, value, "Period");
		        SetValue(ObjectType.Properties.Period, value);
		    }
		}
		
		/// <template>Properties/ObjectProperties/ObjectProperty[Name=="Version"]/Description</template>
		public string Version
		{
		    get
		    {
		        return GetValue<string>(ObjectType.Properties.Version);
		    }
		    set
		    {
		        ValidatePropertyValue(ObjectType.Properties.Version, value, "Version");
		        SetValue(ObjectType.Properties.Version, value);
		    }
		}
		
		/// <template>Properties/ObjectProperties/ObjectProperty[Name=="Entity"]/Description</template>
		public string Entity
		{
		    get
		    {
		        return GetValue<string>(ObjectType.Properties.Entity);
		    }
		    set
		    {
		        ValidatePropertyValue(ObjectType.Properties.Entity, value, "Entity");
		        SetValue(ObjectType.Properties.Entity, value);
		    }
		}
		
		/// <template>Properties/ObjectProperties/ObjectProperty[Name=="ReportType"]/Description</template>
		public int ReportType
		{
		    get
		    {
		        return GetValue<int>(ObjectType.Properties.ReportType);
		    }
		    set
		    {
		        ValidatePropertyValue(ObjectType.Properties.ReportType, value, "ReportType");
		        SetValue(ObjectType.Properties.ReportType, value);
		    }
		}
		
		/// <template>Properties/ObjectProperties/ObjectProperty[Name=="XMLReportDefinitionID"]/Description</template>
		public ObjectId XMLReportDefinitionID
		{
			get
			{
				return GetValue<ObjectId>(ObjectType.Properties.IDXMLReportDefinition);
			}
			// This setter is internal and skips ValidatePropertyValue, unlike the public setters.
			internal set
			{
				SetValue(ObjectType.Properties.IDXMLReportDefinition, value);
			}
		}
		
		/// <template>Properties/ObjectProperties/ObjectProperty[Name=="XMLReportDefinition"]/Description</template>
		public XMLType XMLReportDefinition
		{
		    get
		    {
		        // Looks up the XMLType for the stored IDXMLReportDefinition each time the property
		        // is read.
		        return XMLTypes.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDXMLReportDefinition), true);
		    }
		    set
		    {
				// The object is validated against the id property. A null value then stores a null
				// id, which clears the reference.
				ValidateObjectPropertyValue(ObjectType.Properties.IDXMLReportDefinition, value, "XMLReportDefinition");
			    ObjectId valueId = null;
			    if(value != null)
				    valueId = value.Id;

				SetValue(ObjectType.Properties.IDXMLReportDefinition, valueId);
		    }
		}
		
		/// <template>Properties/ObjectProperties/ObjectProperty[Name=="Caption"]/Description</template>
		public string Caption
		{
		    get
		    {
		        return GetValue<string>(ObjectType.Properties.Caption);
		    }
		    set
		    {
		        ValidatePropertyValue(ObjectType.Properties.Caption, value, "Caption");
		        SetValue(ObjectType.Properties.Caption, value);
		    }
		}
		
		/// <template>Properties/ObjectProperties/ObjectProperty[Name=="Description"]/Description</template>
		public string Description
		{
		    get
		    {
		        return GetValue<string>(ObjectType.Properties.Description);
		    }
		    set
		    {
		        ValidatePropertyValue(ObjectType.Properties.Description, value, "Description");
		        SetValue(ObjectType.Properties.Description, value);
		    }
		}
		
		/// <template>Properties/ObjectProperties/ObjectProperty[Name=="XMLReport"]/Description</template>
		public string XMLReport
		{
		    get
		    {
		        return GetValue<string>(ObjectType.Properties.XMLReport);
		    }
		    set
		    {
		        ValidatePropertyValue(ObjectType.Properties.XMLReport, value, "XMLReport");
		        SetValue(ObjectType.Properties.XMLReport, value);
		    }
		}

		internal override void InitializeDefaultValues(ArrayList data)
		{
			// New reports start with ReportType 0.
			data[ObjectType.Properties.ReportType.Index] = 0;
		}
		#region static members

		public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.ApplicationReport ObjectType = ObjectDescriptors.ApplicationReport;

		#endregion static members

	}
	
	/// <summary>
	/// Creates report history entries for the parent through the repository factory.
	/// </summary>
	public class  ApplicationReportHistories : HistoryCollectionBase<ApplicationReportHistory>
	{
		protected override ApplicationReportHistory CreateHistory()
		{
		    return Repository.Factory.CreateApplicationReportHistory(Repository, Parent);
		}
	}
	
	public class  ApplicationReportHistory : HistoryBase
	{
	    internal ApplicationReportHistory(DataObjectBase parent): base(parent) {}
		
		/// <template>Properties/ObjectProperties/ObjectProperty[Name=="IDApplicationBookingStore"]/Description</template>
		public ZalneZa.Common.ObjectId IDApplicationBookingStore
		{
			get
			{
				// OnAccess runs before every raw read, and every getter in this class follows the
				// same pattern.
				OnAccess();
				return RawData.GetValue<ZalneZa.Common.ObjectId>(ObjectDescriptors.ApplicationReport.Properties.IDApplicationBookingStore);
			}
		}
		
		/// <template>Properties/ObjectProperties/ObjectProperty[Name=="Year"]/Description</template>
		public string Year
		{
			get
			{
				OnAccess();
				return RawData.GetValue<string>(ObjectDescriptors.ApplicationReport.Properties.Year);
			}
		}
		
		/// <template>Properties/ObjectProperties/ObjectProperty[Name=="Period"]/Description</template>
		public string Period
		{
			get
			{
				OnAccess();
				return RawData.GetValue<string>(ObjectDescriptors.ApplicationReport.Properties.Period);
			}
		}
		
		/// <template>Properties/ObjectProperties/ObjectProperty[Name=="Version"]/Description</template>
		public string Version
		{
			get
			{
				OnAccess();
				return RawData.GetValue<string>(ObjectDescriptors.ApplicationReport.Properties.Version);
			}
		}
		
		/// <template>Properties/ObjectProperties/ObjectProperty[Name=="Entity"]/Description</template>
		public string Entity
		{
			get
			{
				OnAccess();
				return RawData.GetValue<string>(ObjectDescriptors.ApplicationReport.Properties.Entity);
			}
		}
		
		/// <template>Properties/ObjectProperties/ObjectProperty[Name=="ReportType"]/Description</template>
		public int ReportType
		{
			get
			{
				OnAccess();
				return RawData.GetValue<int>(ObjectDescriptors.ApplicationReport.Properties.ReportType);
			}
		}
		
		/// <template>Properties/ObjectProperties/ObjectProperty[Name=="IDXMLReportDefinition"]/Description</template>
		public ZalneZa.Common.ObjectId IDXMLReportDefinition
		{
			get
			{
				OnAccess();
				return RawData.GetValue<ZalneZa.Common.ObjectId>(ObjectDescriptors.ApplicationReport.Properties.IDXMLReportDefinition);
			}
		}
		
		/// <template>Properties/ObjectProperties/ObjectProperty[Name=="Caption"]/Description</template>
		public string Caption
		{
			get
			{
				OnAccess();
				return RawData.GetValue<string>(ObjectDescriptors.ApplicationReport.Properties.Caption);
			}
		}
		
		/// <template>Properties/ObjectProperties/ObjectProperty[Name=="Description"]/Description</template>
		public string Description
		{
			get
			{
				OnAccess();
				return RawData.GetValue<string>(ObjectDescriptors.ApplicationReport.Properties.Description);
			}
		}
		
		/// <template>Properties/ObjectProperties/ObjectProperty[Name=="XMLReport"]/Description</template>
		public string XMLReport
		{
			get
			{
				OnAccess();
				return RawData.GetValue<string>(ObjectDescriptors.ApplicationReport.Properties.XMLReport);
			}
		}
	}
}
