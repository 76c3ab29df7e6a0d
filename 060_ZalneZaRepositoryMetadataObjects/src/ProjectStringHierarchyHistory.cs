using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Generated;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Common;
using ZalneZa.Common.Collections;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.ContentPackages;
using ZalneZa.Repository.Metadata.Objects;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// The .Net type that represents the ProjectStringHierarchyHistories collection. 
	/// </summary>
	public class ProjectStringHierarchyHistories : HistoryCollectionBase<ProjectStringHierarchyHistory>
	{
		/// <summary>
		/// Creates a history entry for the parent object.
		/// </summary>
		protected override ProjectStringHierarchyHistory CreateHistory()
		{
			// Each history entry is created against the object that owns this history collection.
			return Repository.Factory.CreateProjectStringHierarchyHistory(Repository, Parent);
		}
	}

	/// <summary>
	/// The .Net type that represents a ProjectStringHierarchyHistory. 
	/// This is the type that is contained by an instance of ProjectStringHierarchyHistories.
	/// </summary>
	public class ProjectStringHierarchyHistory : HistoryBase
	{
		internal ProjectStringHierarchyHistory(DataObjectBase parent)
			:
			base(parent)
		{
		}

		/// <summary>
		/// Gets the value of property IDProject at the time of this history version.
		/// </summary>
		public ObjectId IDProject
		{
			// Every getter calls OnAccess before reading the raw data, so the history row is in
			// place before any value is taken from it.
			get { OnAccess(); return RawData.GetValue<ObjectId>(ObjectDescriptors.ProjectStringHierarchy.Properties.IDProject); }
		}

		/// <summary>
		/// Gets the value of property Name at the time of this history version.
		/// </summary>
		public string Name
		{
			get { OnAccess(); return RawData.GetValue<string>(ObjectDescriptors.ProjectStringHierarchy.Properties.Name); }
		}

		/// <summary>
		/// Gets the value of property Description at the time of this history version.
		/// </summary>
		public string Description
		{
			get { OnAccess(); return RawData.GetValue<string>(ObjectDescriptors.ProjectStringHierarchy.Properties.Description); }
		}

		/// <summary>
		/// Gets the value of property IDXMLDefinition at the time of this history version.
		/// </summary>
		public ObjectId IDXMLDefinition
		{
			get { OnAccess(); return RawData.GetValue<ObjectId>(ObjectDescriptors.ProjectStringHierarchy.Properties.IDXMLDefinition); }
		}

		/// <summary>
		/// Gets the value of property ProjectContentState at the time of this history version.
		/// </summary>
		public int ProjectContentState
		{
			// The state is exposed as its raw int value, unlike the ProjectContentState enum on
			// the live object.
			get { OnAccess(); return RawData.GetValue<int>(ObjectDescriptors.ProjectStringHierarchy.Properties.ProjectContentState); }
		}

		/// <summary>
		/// Gets the value of property IDProjectContent at the time of this history version.
		/// </summary>
		public ObjectId IDProjectContent
		{
			get { OnAccess(); return RawData.GetValue<ObjectId>(ObjectDescriptors.ProjectStringHierarchy.Properties.IDProjectContent); }
		}

		/// <summary>
		/// Gets the value of property IsProjectContentProtected at the time of this history version.
		/// </summary>
		public bool IsProjectContentProtected
		{
			get { OnAccess(); return RawData.GetValue<bool>(ObjectDescriptors.ProjectStringHierarchy.Properties.IsProjectContentProtected); }
		}

		/// <summary>
		/// Gets the value of property XML at the time of this history version.
		/// </summary>
		public string XML
		{
			// The XML comes back as the text stored in this version.
			get { OnAccess(); return RawData.GetValue<string>(ObjectDescriptors.ProjectStringHierarchy.Properties.XML); }
		}

	}
}
