/*
 * Read-only historical view of a VisualFramework record's project id, name, description and
 * shared-string id. Each getter calls OnAccess and then reads RawData keyed by the VisualFramework
 * descriptor's properties.
 */
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Common;

namespace ZalneZa.Repository.Metadata.Objects
{
	public class VisualFrameworkHistory : HistoryBase
	{
		internal VisualFrameworkHistory(DataObjectBase parent) : base(parent) { }

		/// <summary>
		/// Historical IDProject
		/// </summary>
		public ObjectId IDProject 
		{ 
			get 
			{ 
				// OnAccess precedes each read, so the base class's access step always runs before
				// RawData is consulted.
				OnAccess();
				return RawData.GetValue<ObjectId>(ObjectDescriptors.VisualFramework.Properties.IDProject);
			} 
		}

		/// <summary>
		/// Historical Name
		/// </summary>
		public string Name 
		{ 
			get 
			{ 
				OnAccess();
				return RawData.GetValue<string>(ObjectDescriptors.VisualFramework.Properties.Name);
			} 
		}

		/// <summary>
		/// Historical Description
		/// </summary>
		public string Description 
		{ 
			get 
			{ 
				OnAccess();
				return RawData.GetValue<string>(ObjectDescriptors.VisualFramework.Properties.Description);
			} 
		}

		/// <summary>
		/// Historical IDProjectSharedString
		/// </summary>
		public ObjectId IDProjectSharedString 
		{ 
			get 
			{ 
				OnAccess();
				return RawData.GetValue<ObjectId>(ObjectDescriptors.VisualFramework.Properties.IDProjectSharedString);
			} 
		}
	}
}
