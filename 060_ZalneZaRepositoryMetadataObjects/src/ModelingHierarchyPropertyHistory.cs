using System;
using ZalneZa.Common;
using ZalneZa.Repository.Common;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
    /// This class provides access to historical object data.
    /// <para>
    /// Use history objects if you want to access specific historical data. If you want to use Revert to Revision and 
    /// a snapshot of the Revision's data is enough for you, use 
    /// <see cref="ZalneZa.Repository.Metadata.Objects.ModelingHierarchyPropertyHistory"/>.
    /// </para>
	/// </summary>
	public class ModelingHierarchyPropertyHistories : ZalneZa.Repository.Common.HistoryCollectionBase<ModelingHierarchyPropertyHistory>
    {
		/// <summary>
		/// Each history entry is created for the same parent object as the collection.
		/// </summary>
		protected override ModelingHierarchyPropertyHistory CreateHistory()
		{
            return this.Repository.Factory.CreateModelingHierarchyPropertyHistory(this.Repository, Parent);
        }
    }

	/// <summary>
	/// This class provides access to historical object data.
    /// <para>
    /// Use history objects if you want to access specific historical data. If you want to use Revert to Revision and 
    /// a snapshot of the Revision's data is enough for you, use 
    /// <see cref="ZalneZa.Repository.Metadata.Objects.ModelingHierarchyProperty"/>.
    /// </para>
	/// </summary>
	public class ModelingHierarchyPropertyHistory : HistoryBase
	{

		#region Static PropertyDescriptors

		/// <summary>
		/// Indexes follow the history row layout, which runs 1 to 11 without gaps, unlike the live
		/// object's index 19 for Restriction.
		/// </summary>
		private static readonly PropertyDescriptor IDModelingHierarchyProperty = new PropertyDescriptor("IDModelingHierarchy", 1, false, 0);
		private static readonly PropertyDescriptor NameProperty = new PropertyDescriptor("Name", 2, false, 50);
		private static readonly PropertyDescriptor IDNameProjectSharedStringProperty = new PropertyDescriptor("IDNameProjectSharedString", 3, false, 0);
		private static readonly PropertyDescriptor DescriptionProperty = new PropertyDescriptor("Description", 4, true, 200);
		private static readonly PropertyDescriptor IDHierarchyRequireModeTypeProperty = new PropertyDescriptor("IDHierarchyRequireModeType", 5, false, 0);
		private static readonly PropertyDescriptor DefaultValueProperty = new PropertyDescriptor("DefaultValue", 6, true, 255);
		private static readonly PropertyDescriptor IDModelingDataTypeProperty = new PropertyDescriptor("IDModelingDataType", 7, false, 0);
		private static readonly PropertyDescriptor IDProjectContentProperty = new PropertyDescriptor("IDProjectContent", 8, true, 0);
		private static readonly PropertyDescriptor ProjectContentStateProperty = new PropertyDescriptor("ProjectContentState", 9, false, 0);
		private static readonly PropertyDescriptor IsProjectContentProtectedProperty = new PropertyDescriptor("IsProjectContentProtected", 10, false, 0);
		private static readonly PropertyDescriptor RestrictionProperty = new PropertyDescriptor("Restriction", 11, true, 1073741823);

		#endregion

		#region Constructors

		internal ModelingHierarchyPropertyHistory(DataObjectBase parent) : base(parent) {}

		#endregion

	#region Properties Section
		/// <summary>
		/// IDModelingHierarchy : Property ID that identifies the Modeling Hierarchy symbol 
		/// within the repository. This is a mandatory property. 
		/// </summary>
		public ObjectId IDModelingHierarchy
		{ 
			get 
			{
				// OnAccess runs before each read so the history data is available before RawData
				// is touched.
				OnAccess();
				return RawData.GetValue<ObjectId>(IDModelingHierarchyProperty);
			}
		}

		/// <summary>
		/// Name : Identifies the property's name. Property names are unique within the parent.
		/// This is a mandatory property. 
		/// Maximum String length: 50
		/// </summary>
		public string Name
		{ 
			get 
			{
				OnAccess();
				return RawData.GetValue<string>(NameProperty);
			}
		}

		/// <summary>
		/// IDNameProjectSharedString : Property ID value that identifies the Name's object within the repository.
		/// This is a mandatory property. 
		/// </summary>
		public ObjectId IDNameProjectSharedString
		{ 
			get 
			{
				OnAccess();
				return RawData.GetValue<ObjectId>(IDNameProjectSharedStringProperty);
			}
		}

		/// <summary>
		/// Description : Identifies the property description for documentation purposes.This property is optional. 
		/// Maximum String length: 200
		/// </summary>
		public string Description
		{ 
			get 
			{
				OnAccess();
				return RawData.GetValue<string>(DescriptionProperty);
			}
		}

		/// <summary>
		/// IDHierarchyRequireModeType : Property ID value that identifies the Hierarchy Require Mode symbol 
		/// within the repository. This is a mandatory property. 
		/// </summary>
		public ObjectId IDHierarchyRequireModeType
		{ 
			get 
			{
				OnAccess();
				return RawData.GetValue<ObjectId>(IDHierarchyRequireModeTypeProperty);
			}
		}

		/// <summary>
		/// DefaultValue : Property default value. The value must be valid with the property data type. 
		/// This property is optional. 
		/// Maximum String length: 255
		/// </summary>
		public string DefaultValue
		{ 
			get 
			{
				OnAccess();
				return RawData.GetValue<string>(DefaultValueProperty);
			}
		}

		/// <summary>
		/// IDModelingDataType : Property ID value that identifies the Property's Data Type symbol 
		/// within the repository. This is a mandatory property. 
		/// </summary>
		public ObjectId IDModelingDataType
		{ 
			get 
			{
				OnAccess();
				return RawData.GetValue<ObjectId>(IDModelingDataTypeProperty);
			}
		}

		/// <summary>
		/// IDProjectContent : Content reference ID value that identifies the Modeling Hierarchy object within the repository.
		/// This property is optional. 
		/// </summary>
		public ObjectId IDProjectContent
		{ 
			get 
			{
				OnAccess();
				return RawData.GetValue<ObjectId>(IDProjectContentProperty);
			}
		}

		/// <summary>
		/// ProjectContentState : Indicates the state of the content when generated.
		/// This is a mandatory property. 
		/// </summary>
		public int ProjectContentState
		{ 
			// Exposed as a plain int, not the ProjectContentState enum used by the live object.
			get 
			{
				OnAccess();
				return RawData.GetValue<int>(ProjectContentStateProperty);
			}
		}

		/// <summary>
		/// IsProjectContentProtected : Flags if the content will be generated with protected
		/// or unprotected rules.
		/// This is a mandatory property. 
		/// </summary>
		public bool IsProjectContentProtected
		{ 
			get 
			{
				OnAccess();
				return RawData.GetValue<bool>(IsProjectContentProtectedProperty);
			}
		}

		/// <summary>
		/// Restriction : Contains a JSON structure containg the 
		/// security sets applied to the property. 
		/// This property is optional. 
		/// Maximum String length: 1073741823
		/// </summary>
		public string Restriction
		{ 
			get 
			{
				OnAccess();
				return RawData.GetValue<string>(RestrictionProperty);
			}
		}
		#endregion
	}
}
