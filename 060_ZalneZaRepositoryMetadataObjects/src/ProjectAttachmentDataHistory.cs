/*
 * Gives read-only access to history records of ProjectAttachmentData.
 * ProjectAttachmentDataHistories builds each entry through the repository factory, passing its
 * Repository and Parent. Each ProjectAttachmentDataHistory getter calls OnAccess and then reads a
 * typed value from RawData by descriptor property, not by ordinal slot.
 */
using System;

#pragma warning disable 1591

namespace ZalneZa.Repository.Metadata.Objects
{
	using Common = ZalneZa.Common;
	using Metadata = ZalneZa.Repository.Common.Metadata;

	public class ProjectAttachmentDataHistories : HistoryCollectionBase<ProjectAttachmentDataHistory>
	{
		/// <summary>
		/// Entries are created through Repository.Factory rather than the internal constructor.
		/// </summary>
		protected override ProjectAttachmentDataHistory CreateHistory()
		{
			return Repository.Factory.CreateProjectAttachmentDataHistory(Repository, Parent);
		}
	}

	public class ProjectAttachmentDataHistory : HistoryBase
	{
		internal ProjectAttachmentDataHistory(DataObjectBase parent) : base(parent) { }
		/// <summary>
		/// Every getter calls OnAccess before GetValue, and any property added here must keep that
		/// order. None of these properties has a setter.
		/// </summary>
		public Common.ObjectId IDProject { get { OnAccess(); return RawData.GetValue<Common.ObjectId>(Metadata.ObjectDescriptors.ProjectAttachmentData.Properties.IDProject); } }
		public string Identifier { get { OnAccess(); return RawData.GetValue<string>(Metadata.ObjectDescriptors.ProjectAttachmentData.Properties.Identifier); } }
		public DateTime Created { get { OnAccess(); return RawData.GetValue<DateTime>(Metadata.ObjectDescriptors.ProjectAttachmentData.Properties.Created); } }
		public string CreatedBy { get { OnAccess(); return RawData.GetValue<string>(Metadata.ObjectDescriptors.ProjectAttachmentData.Properties.CreatedBy); } }
		public string ModifiedBy { get { OnAccess(); return RawData.GetValue<string>(Metadata.ObjectDescriptors.ProjectAttachmentData.Properties.ModifiedBy); } }
		public int DataSize { get { OnAccess(); return RawData.GetValue<int>(Metadata.ObjectDescriptors.ProjectAttachmentData.Properties.DataSize); } }
		public string Filename { get { OnAccess(); return RawData.GetValue<string>(Metadata.ObjectDescriptors.ProjectAttachmentData.Properties.Filename); } }
		public byte[] Stream { get { OnAccess(); return RawData.GetValue<byte[]>(Metadata.ObjectDescriptors.ProjectAttachmentData.Properties.Stream); } }
	}

}
