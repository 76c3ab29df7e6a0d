/*
 * Exposes one stored version of a project visualization object as read-only properties. Every
 * getter calls OnAccess first and then reads from RawData by the ProjectVisualizationObject
 * property descriptors. A history entry therefore shares the live object's layout, and none of its
 * values can be set.
 */
using System;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;

namespace ZalneZa.Repository.Metadata.Objects 
{
	/// <summary>
	/// One stored version of a ProjectVisualizationObject.
	/// </summary>
	public class ProjectVisualizationObjectHistory : HistoryBase
	{
        internal ProjectVisualizationObjectHistory(DataObjectBase parent)
            : base(parent)
		{
		}

        public ObjectId IDProject
		{
			get
			{
				OnAccess();
				return RawData.GetValue<ObjectId>(ObjectDescriptors.ProjectVisualizationObject.Properties.IDProject);
			}
		}

        public string Name
		{
			get
			{
				OnAccess();
				return RawData.GetValue<string>(ObjectDescriptors.ProjectVisualizationObject.Properties.Name);
			}
		}

        public string XMLManifest
		{
			get
			{
				OnAccess();
				// The manifest is returned as the stored string, without any parsing here.
				return RawData.GetValue<string>(ObjectDescriptors.ProjectVisualizationObject.Properties.XMLManifest);
			}
		}

        public ObjectId IDProjectContent
		{
			get
			{
				OnAccess();
				return RawData.GetValue<ObjectId>(ObjectDescriptors.ProjectVisualizationObject.Properties.IDProjectContent);
			}
		}

        public bool IsProjectContentProtected
		{
			get
			{
				OnAccess();
				return RawData.GetValue<bool>(ObjectDescriptors.ProjectVisualizationObject.Properties.IsProjectContentProtected);
			}
		}
	}
}
