using System;

namespace QuaneRaControls
{
	/// <summary>
	/// Mouse arguments that carry the visible node under the mouse, handed from a view's click
	/// handling to ListViewBase.
	/// </summary>
	internal sealed class ListControlMouseEventArgs : EventArgs
	{
		public ListControlMouseEventArgs(ListViewBase.VisibleNode node)
		{
			Node = node;
		}

		public ListViewBase.VisibleNode Node { get; private set; }
	}
}
