/*
 * A read-only history entry for a tree node action, exposing its two stored references.
 */
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;

namespace ZalneZa.Repository.Metadata.Objects
{
	public class VisualFrameworkTreeNodeActionHistory : HistoryBase
	{
		internal VisualFrameworkTreeNodeActionHistory(DataObjectBase parent) : base(parent)
		{
		}


		#region VisualFrameworkActionID
		public ObjectId IDVisualFrameworkAction
		{
			get 
			{
				// OnAccess runs before every read.
				OnAccess();
				return RawData.GetValue<ObjectId>(VisualFrameworkTreeNodeAction.ObjectType.Properties.IDVisualFrameworkAction); 
			}
		}
		#endregion

		#region VisualFrameworkTreeNodeID
		public ObjectId IDVisualFrameworkTreeNode
		{
			get 
			{
				OnAccess();
				return RawData.GetValue<ObjectId>(VisualFrameworkTreeNodeAction.ObjectType.Properties.IDVisualFrameworkTreeNode); 
			}
		}
		#endregion
	}
}
