/*
 * Exposes one stored version of a project content update as read-only properties. Each getter
 * calls OnAccess first and then reads its value from RawData, using the matching property
 * descriptor of ProjectContentUpdate. A history entry therefore reads the same property layout as
 * the live object, and no setters exist.
 */
using System;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;

namespace ZalneZa.Repository.Metadata.Objects 
{
	/// <summary>
	/// One stored version of a ProjectContentUpdate.
	/// </summary>
	public class ProjectContentUpdateHistory : HistoryBase
	{
        internal ProjectContentUpdateHistory(DataObjectBase parent)
            : base(parent)
		{
		}

        public ObjectId IDProjectContent
		{
			get
			{
				OnAccess();
				return RawData.GetValue<ObjectId>(ObjectDescriptors.ProjectContentUpdate.Properties.IDProjectContent);
			}
		}

        public DateTime UpdateTime
		{
			get
			{
				OnAccess();
				return RawData.GetValue<DateTime>(ObjectDescriptors.ProjectContentUpdate.Properties.UpdateTime);
			}
		}

        public string ContentVersion
		{
			get
			{
				OnAccess();
				return RawData.GetValue<string>(ObjectDescriptors.ProjectContentUpdate.Properties.ContentVersion);
			}
		}

        public int UpdateType
		{
			get
			{
				OnAccess();
				// The update type is returned as the stored int; no enum conversion is applied
				// here.
				return RawData.GetValue<int>(ObjectDescriptors.ProjectContentUpdate.Properties.UpdateType);
			}
		}

        public string Description
		{
			get
			{
				OnAccess();
				return RawData.GetValue<string>(ObjectDescriptors.ProjectContentUpdate.Properties.Description);
			}
		}

        public string CreatedBy
		{
			get
			{
				OnAccess();
				return RawData.GetValue<string>(ObjectDescriptors.ProjectContentUpdate.Properties.CreatedBy);
			}
		}
	}
}
