/*
 * Read-only historical view of a link's two ids. Each getter calls OnAccess and then reads RawData
 * keyed by the link descriptor's subsystem and action properties, matching the keys the live link
 * object uses.
 */
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Common;

namespace ZalneZa.Repository.Metadata.Objects
{
	public class VisualFrameworkIconSubsystemLinkHistory : HistoryBase
	{
		internal VisualFrameworkIconSubsystemLinkHistory(DataObjectBase parent) : base(parent) { }

		/// <summary>
		/// Historical IDVisualFrameworkSubSystem
		/// </summary>
		public ObjectId IDVisualFrameworkSubSystem 
		{ 
			get 
			{ 
				OnAccess();
				return RawData.GetValue<ObjectId>(ObjectDescriptors.VisualFrameworkIconSubsystemLink.Properties.IDVisualFrameworkSubSystem);
			} 
		}

		/// <summary>
		/// Historical IDVisualFrameworkAction
		/// </summary>
		public ObjectId IDVisualFrameworkAction 
		{ 
			get 
			{ 
				OnAccess();
				return RawData.GetValue<ObjectId>(ObjectDescriptors.VisualFrameworkIconSubsystemLink.Properties.IDVisualFrameworkAction);
			} 
		}
	}
}
