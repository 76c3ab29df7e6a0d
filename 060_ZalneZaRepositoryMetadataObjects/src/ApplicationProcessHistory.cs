using System;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Represents a history of an application process.
	/// </summary>
    public class ApplicationProcessHistory : HistoryBase
    {
        /// <summary>
        /// Only the repository creates these; the parent is the process whose logged states this
        /// entry shows.
        /// </summary>
        internal ApplicationProcessHistory(DataObjectBase parent) : base(parent)
        {
        }

		/// <summary>
		/// Every getter below first calls OnAccess, then reads through the shared
		/// ApplicationProcess descriptor. A property added to ApplicationProcess needs a matching
		/// getter here.
		/// </summary>
		public ObjectId IDProject
		{
			get
			{
				OnAccess();	//Check if we can read data from log or if we need to load DataObject
				return RawData.GetValue<ObjectId>(ApplicationProcess.ObjectType.Properties.IDProject);
			}
		}
		public string Name
		{
			get
			{
				OnAccess();	//Check if we can read data from log or if we need to load DataObject
				return RawData.GetValue<string>(ApplicationProcess.ObjectType.Properties.Name);
			}
		}
		public string Category
		{
			get
			{
				OnAccess();	//Check if we can read data from log or if we need to load DataObject
				return RawData.GetValue<string>(ApplicationProcess.ObjectType.Properties.Category);
			}
		}
		public ObjectId IDNameProjectSharedString
		{
			get
			{
				OnAccess();	//Check if we can read data from log or if we need to load DataObject
				return RawData.GetValue<ObjectId>(ApplicationProcess.ObjectType.Properties.IDNameProjectSharedString);
			}
		}
		public ObjectId IDDescProjectSharedString
		{
			get
			{
				OnAccess();	//Check if we can read data from log or if we need to load DataObject
				return RawData.GetValue<ObjectId>(ApplicationProcess.ObjectType.Properties.IDDescProjectSharedString);
			}
		}
		public string EngineVersion
		{
			get
			{
				OnAccess();	//Check if we can read data from log or if we need to load DataObject
				return RawData.GetValue<string>(ApplicationProcess.ObjectType.Properties.EngineVersion);
			}
		}
		public string RuntimeVersion
		{
			get
			{
				OnAccess();	//Check if we can read data from log or if we need to load DataObject
				return RawData.GetValue<string>(ApplicationProcess.ObjectType.Properties.RuntimeVersion);
			}
		}
		public int Version
		{
			get
			{
				OnAccess();	//Check if we can read data from log or if we need to load DataObject
				return RawData.GetValue<int>(ApplicationProcess.ObjectType.Properties.Version);
			}
		}
		public int DescriptorType
		{
			get
			{
				OnAccess();	//Check if we can read data from log or if we need to load DataObject
				return RawData.GetValue<int>(ApplicationProcess.ObjectType.Properties.DescriptorType);
			}
		}
		public int DefinitionType
		{
			get
			{
				OnAccess();	//Check if we can read data from log or if we need to load DataObject
				return RawData.GetValue<int>(ApplicationProcess.ObjectType.Properties.DefinitionType);
			}
		}
		public bool? IsNewProcess
		{
			get
			{
				OnAccess();	//Check if we can read data from log or if we need to load DataObject
				return RawData.GetValue<bool?>(ApplicationProcess.ObjectType.Properties.IsNewProcess);
			}
		}
		public ObjectId IDProjectContent
		{
			get
			{
				OnAccess();	//Check if we can read data from log or if we need to load DataObject
				return RawData.GetValue<ObjectId>(ApplicationProcess.ObjectType.Properties.IDProjectContent);
			}
		}
		/// <summary>
		/// The raw int is returned, not ProjectContentState, unlike the live object.
		/// </summary>
		public int ProjectContentState
		{
			get
			{
				OnAccess();	//Check if we can read data from log or if we need to load DataObject
				return RawData.GetValue<int>(ApplicationProcess.ObjectType.Properties.ProjectContentState);
			}
		}
		public bool IsProjectContentProtected
		{
			get
			{
				OnAccess();	//Check if we can read data from log or if we need to load DataObject
				return RawData.GetValue<bool>(ApplicationProcess.ObjectType.Properties.IsProjectContentProtected);
			}
		}
		public ObjectId ProcessKey
		{
			get
			{
				OnAccess();	//Check if we can read data from log or if we need to load DataObject
				return RawData.GetValue<ObjectId>(ApplicationProcess.ObjectType.Properties.ProcessKey);
			}
		}
		public string Descriptor
		{
			get
			{
				OnAccess();	//Check if we can read data from log or if we need to load DataObject
				return RawData.GetValue<string>(ApplicationProcess.ObjectType.Properties.Descriptor);
			}
		}
		public string Definition
		{
			get
			{
				OnAccess();	//Check if we can read data from log or if we need to load DataObject
				return RawData.GetValue<string>(ApplicationProcess.ObjectType.Properties.Definition);
			}
		}
    }
}
