using System;
using System.Windows.Forms;
using EltaNor.Common;

namespace EltaNor.Controls
{
	public class ToolStripImageListAssigner
	{
		/// <summary>
		/// assigns global image list to a tool strip and links it to the Dispose event
		/// </summary>
		/// <param name="ts"></param>
		public static void AssignImageListSingleton(ToolStrip ts)
		{
			Assign(ts, ImageManager.Singleton.ImageList);
		}

		/// <summary>
		/// Each call subscribes another Disposed handler, so assigning the same strip twice
		/// subscribes twice.
		/// </summary>
		public static void Assign(ToolStrip ts, ImageList il)
		{
			ts.ImageList = il;
			ts.Disposed += new EventHandler(DisposeToolStrip);
		}

		/// <summary>
		/// On dispose, the strip's reference to the image list is cleared. Senders that are not
		/// ToolStrips are ignored.
		/// </summary>
		public static void DisposeToolStrip(object sender, EventArgs e)
		{
			if (sender is ToolStrip)
			{
				var ts = sender as ToolStrip;
				ts.ImageList = null;
			}
		}
	}
}
