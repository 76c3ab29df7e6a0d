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
	/// The .Net type that represents the ProjectSharedStringValueHistories collection. 
	/// </summary>
	public class ProjectSharedStringValueHistories : HistoryCollectionBase<ProjectSharedStringValueHistory>
	{
		/// <summary>
		/// Creates a history entry for the parent object.
		/// </summary>
		protected override ProjectSharedStringValueHistory CreateHistory()
		{
			// Each history entry is created against the object that owns this history collection.
			return Repository.Factory.CreateProjectSharedStringValueHistory(Repository, Parent);
		}
	}

	/// <summary>
	/// The .Net type that represents a ProjectSharedStringValueHistory. 
	/// This is the type that is contained by an instance of ProjectSharedStringValueHistories.
	/// </summary>
	public class ProjectSharedStringValueHistory : HistoryBase
	{
		internal ProjectSharedStringValueHistory(DataObjectBase parent)
			:
			base(parent)
		{
		}

		/// <summary>
		/// Gets the value of property IDProjectSharedString at the time of this history version.
		/// </summary>
		public ObjectId IDProjectSharedString
		{
			// Every getter calls OnAccess before reading the raw data, so the history row is in
			// place before any value is taken from it.
			get { OnAccess(); return RawData.GetValue<ObjectId>(ObjectDescriptors.ProjectSharedStringValue.Properties.IDProjectSharedString); }
		}

		/// <summary>
		/// Gets the value of property IDProjectLanguage at the time of this history version.
		/// </summary>
		public ObjectId IDProjectLanguage
		{
			get { OnAccess(); return RawData.GetValue<ObjectId>(ObjectDescriptors.ProjectSharedStringValue.Properties.IDProjectLanguage); }
		}

		/// <summary>
		/// Gets the value of property IDProjectContent at the time of this history version.
		/// </summary>
		public ObjectId IDProjectContent
		{
			get { OnAccess(); return RawData.GetValue<ObjectId>(ObjectDescriptors.ProjectSharedStringValue.Properties.IDProjectContent); }
		}

		/// <summary>
		/// Gets the value of property ProjectContentState at the time of this history version.
		/// </summary>
		public int ProjectContentState
		{
			// The state is kept here as its raw int value, with no enum conversion.
			get { OnAccess(); return RawData.GetValue<int>(ObjectDescriptors.ProjectSharedStringValue.Properties.ProjectContentState); }
		}

		/// <summary>
		/// Gets the value of property IsProjectContentProtected at the time of this history version.
		/// </summary>
		public bool IsProjectContentProtected
		{
			get { OnAccess(); return RawData.GetValue<bool>(ObjectDescriptors.ProjectSharedStringValue.Properties.IsProjectContentProtected); }
		}

		/// <summary>
		/// Gets the value of property Content at the time of this history version.
		/// </summary>
		public string Content
		{
			// The content comes back as the text stored in this version.
			get { OnAccess(); return RawData.GetValue<string>(ObjectDescriptors.ProjectSharedStringValue.Properties.Content); }
		}

	}
}
