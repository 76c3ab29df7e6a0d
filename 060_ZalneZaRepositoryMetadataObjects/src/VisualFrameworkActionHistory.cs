/*
 * Read-only snapshot of an action's earlier field values. Each getter calls OnAccess and then
 * reads RawData with the same VisualFrameworkAction descriptor keys the live object uses, so the
 * history fields line up one to one with the current ones.
 */
using System;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Common;

namespace ZalneZa.Repository.Metadata.Objects
{
	public class VisualFrameworkActionHistory : HistoryBase
	{
		internal VisualFrameworkActionHistory(DataObjectBase parent) : base(parent) { }

		/// <summary>
		/// Historical IDVisualFrameworkSubSystem
		/// </summary>
		public ObjectId IDVisualFrameworkSubSystem 
		{ 
			get 
			{ 
				// OnAccess runs before every read in this class, so RawData is only read after the
				// base class's access step.
				OnAccess();
				return RawData.GetValue<ObjectId>(ObjectDescriptors.VisualFrameworkAction.Properties.IDVisualFrameworkSubSystem);
			} 
		}

		/// <summary>
		/// Historical Action
		/// </summary>
		public int Action 
		{ 
			get 
			{ 
				OnAccess();
				return RawData.GetValue<int>(ObjectDescriptors.VisualFrameworkAction.Properties.Action);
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
				return RawData.GetValue<string>(ObjectDescriptors.VisualFrameworkAction.Properties.Description);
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
				return RawData.GetValue<string>(ObjectDescriptors.VisualFrameworkAction.Properties.Name);
			} 
		}
	}
}
