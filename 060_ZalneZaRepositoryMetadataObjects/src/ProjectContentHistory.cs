/*
 * A read-only snapshot of one stored version of a project content. Every getter first calls
 * OnAccess and then reads its value from RawData. The values are keyed by the ProjectContent
 * descriptor's properties, so a history entry exposes the same fields as the live content, without
 * setters.
 */
using System;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;

namespace ZalneZa.Repository.Metadata.Objects 
{
	/// <summary>
	/// One stored version of a ProjectContent.
	/// </summary>
	public class ProjectContentHistory : HistoryBase
	{
        /// <summary>
        /// The parent is handed to the base class, which holds it for OnAccess and RawData.
        /// </summary>
        internal ProjectContentHistory(DataObjectBase parent)
            : base(parent)
		{
		}

        public ObjectId IDProject
		{
			get
			{
				OnAccess();
				return RawData.GetValue<ObjectId>(ObjectDescriptors.ProjectContent.Properties.IDProject);
			}
		}

        public string Name
		{
			get
			{
				OnAccess();
				return RawData.GetValue<string>(ObjectDescriptors.ProjectContent.Properties.Name);
			}
		}

        public string Caption
		{
			get
			{
				OnAccess();
				return RawData.GetValue<string>(ObjectDescriptors.ProjectContent.Properties.Caption);
			}
		}

        public string Description
		{
			get
			{
				OnAccess();
				return RawData.GetValue<string>(ObjectDescriptors.ProjectContent.Properties.Description);
			}
		}

        public string ContentVersion
		{
			get
			{
				OnAccess();
				return RawData.GetValue<string>(ObjectDescriptors.ProjectContent.Properties.ContentVersion);
			}
		}

        /// <summary>
        /// Returned as the stored int, with no conversion.
        /// </summary>
        public int Type
		{
			get
			{
				OnAccess();
				return RawData.GetValue<int>(ObjectDescriptors.ProjectContent.Properties.Type);
			}
		}

        public string Signature
		{
			get
			{
				OnAccess();
				return RawData.GetValue<string>(ObjectDescriptors.ProjectContent.Properties.Signature);
			}
		}

        /// <summary>
        /// Reads the property of the same name from the ProjectContent descriptor.
        /// </summary>
        public string LogicalIdentifer
		{
			get
			{
				OnAccess();
				return RawData.GetValue<string>(ObjectDescriptors.ProjectContent.Properties.LogicalIdentifer);
			}
		}

        /// <summary>
        /// The XML text stored for this version, read in the same way as the other fields.
        /// </summary>
        public string XML
		{
			get
			{
				OnAccess();
				return RawData.GetValue<string>(ObjectDescriptors.ProjectContent.Properties.XML);
			}
		}
	}
}
