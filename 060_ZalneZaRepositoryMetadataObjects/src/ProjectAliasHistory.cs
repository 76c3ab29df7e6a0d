/*
 * ProjectAliasHistory gives read-only access to the stored values of a ProjectAlias, and
 * ProjectAliasHistories builds its entries through the repository factory. Each getter calls
 * OnAccess first and then reads RawData using the ProjectAlias property descriptors, so both types
 * share one property layout. Entries have no setters, and ProjectAliasHistories supplies new ones
 * through CreateHistory, bound to the collection's Parent.
 */
using ZalneZa.Repository.Common.Metadata;
namespace ZalneZa.Repository.Metadata.Objects
{
	/// <remarks/>
	[System.Diagnostics.DebuggerStepThrough()]
	[System.ComponentModel.DesignerCategory("code")]
	[ZalneZa.Repository.Common.Metadata.MetadataObjectImplementation()]
	[System.SerializableAttribute()]
	public class ProjectAliasHistory : HistoryBase
	{
		#region Constructors and Initialization Methods
		
		/// <summary>
		/// Constructor for a ProjectAliasHistory
		/// </summary>
		/// <param name="parent">The data object this history belongs to</param>
		internal ProjectAliasHistory(DataObjectBase parent) : 
				base(parent)
		{
		}
		#endregion
		
		#region Query Functionality

		public ZalneZa.Common.ObjectId IDProjectDataSource
		{ 
			get
			{
				// OnAccess is called before every RawData read, in each getter alike, so whatever
				// it prepares is in place before the value is taken.
				OnAccess();
				return RawData.GetValue<ZalneZa.Common.ObjectId>(ObjectDescriptors.ProjectAlias.Properties.IDProjectDataSource);
			}
		}

		public string Name
		{ 
			get
			{
				OnAccess();
				return RawData.GetValue<string>(ObjectDescriptors.ProjectAlias.Properties.Name);
			}
		}

		public string Description
		{ 
			get
			{
				OnAccess();
				return RawData.GetValue<string>(ObjectDescriptors.ProjectAlias.Properties.Description);
			}
		}

		public string DatabaseName
		{ 
			get
			{
				OnAccess();
				return RawData.GetValue<string>(ObjectDescriptors.ProjectAlias.Properties.DatabaseName);
			}
		}

		/// <summary>
		/// Returns only the stored project id; unlike ProjectAlias, no Project object is looked up
		/// here.
		/// </summary>
		public ZalneZa.Common.ObjectId IDProject
		{ 
			get
			{
				OnAccess();
				return RawData.GetValue<ZalneZa.Common.ObjectId>(ObjectDescriptors.ProjectAlias.Properties.IDProject);
			}
		}

		public string OldName
		{ 
			get
			{
				OnAccess();
				return RawData.GetValue<string>(ObjectDescriptors.ProjectAlias.Properties.OldName);
			}
		}

		public ZalneZa.Common.ObjectId IDProjectContent
		{ 
			get
			{
				OnAccess();
				return RawData.GetValue<ZalneZa.Common.ObjectId>(ObjectDescriptors.ProjectAlias.Properties.IDProjectContent);
			}
		}
		/// <summary>
		/// Direct Access -> Use with Care 
		/// </summary>
		public int ProjectContentState
		{
			get
			{
				OnAccess();
				// Returned as the raw int, without the cast to the ProjectContentState enum that
				// ProjectAlias applies.
				return RawData.GetValue<int>(ObjectDescriptors.ProjectAlias.Properties.ProjectContentState);
			}
		}
		/// <summary>
		/// Direct Access -> Use with Care 
		/// </summary>
		public bool IsProjectContentProtected
		{
			get
			{
				OnAccess();
				return RawData.GetValue<bool>(ObjectDescriptors.ProjectAlias.Properties.IsProjectContentProtected);
			}
		}
		#endregion
	}

	/// <summary>
	/// Collection class of ProjectAliasHistories
	/// </summary>
	public class ProjectAliasHistories : HistoryCollectionBase<ProjectAliasHistory>
	{
		/// <summary>
		/// Defines the creation function for a ProjectAliasHistory 
		/// </summary>
		protected override ProjectAliasHistory CreateHistory()
		{
			// Parent is passed on so each new entry is constructed with the object this collection
			// belongs to as its parent.
			return this.Repository.Factory.CreateProjectAliasHistory(this.Repository, Parent);
		}

		
	}
}
