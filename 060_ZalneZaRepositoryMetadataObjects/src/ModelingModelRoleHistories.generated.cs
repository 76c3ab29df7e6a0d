/*
 * Gives read-only access to the recorded past values of a modeling model role. The collection
 * builds each history entry through the repository factory, passing its own repository and parent
 * object. Each entry reads every value from RawData using the matching property descriptor of the
 * role object type, and calls OnAccess before each read.
 */
using System.Data;
using System.Data.SqlTypes;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Generated;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.ContentPackages;

namespace ZalneZa.Repository.Metadata.Objects
{
	public class ModelingModelRoleHistories: HistoryCollectionBase<ModelingModelRoleHistory>
	{
		/// <summary>
		/// Creates one entry for this collection. The factory receives the collection's Repository
		/// and Parent, so every entry is tied to the object whose history is being listed.
		/// </summary>
		protected override ModelingModelRoleHistory CreateHistory() 
		{ 
			return Repository.Factory.CreateModelingModelRoleHistory(Repository, Parent);
		}
	}
	public class ModelingModelRoleHistory: HistoryBase
	{
		internal ModelingModelRoleHistory(DataObjectBase parent)
			: base(parent)
		{
		}
		/// <summary>
		/// Each getter calls OnAccess first and then reads RawData, so nothing is read from the
		/// snapshot without that hook running. The descriptors used here come from
		/// ModelingModelRole rather than from a history type, so the snapshot uses the same
		/// property layout as the live role.
		/// </summary>
		public ObjectId IDProjectOrModel
		{
			get
			{
				OnAccess();
				return RawData.GetValue<ObjectId>(ObjectDescriptors.ModelingModelRole.Properties.IDProjectOrModel);
			}
		}
		public string Name
		{
			get
			{
				OnAccess();
				return RawData.GetValue<string>(ObjectDescriptors.ModelingModelRole.Properties.Name);
			}
		}
		public string Description
		{
			get
			{
				OnAccess();
				return RawData.GetValue<string>(ObjectDescriptors.ModelingModelRole.Properties.Description);
			}
		}
		/// <summary>
		/// ChildOrder is read as double?, so a snapshot with no recorded order gives null instead
		/// of 0.
		/// </summary>
		public double? ChildOrder
		{
			get
			{
				OnAccess();
				return RawData.GetValue<double?>(ObjectDescriptors.ModelingModelRole.Properties.ChildOrder);
			}
		}
		public ObjectId IDProjectContent
		{
			get
			{
				OnAccess();
				return RawData.GetValue<ObjectId>(ObjectDescriptors.ModelingModelRole.Properties.IDProjectContent);
			}
		}
		public int ProjectContentState
		{
			get
			{
				OnAccess();
				return RawData.GetValue<int>(ObjectDescriptors.ModelingModelRole.Properties.ProjectContentState);
			}
		}
		public bool IsProjectContentProtected
		{
			get
			{
				OnAccess();
				return RawData.GetValue<bool>(ObjectDescriptors.ModelingModelRole.Properties.IsProjectContentProtected);
			}
		}
	}
}
