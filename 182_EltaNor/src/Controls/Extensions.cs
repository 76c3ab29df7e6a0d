/*
 * Extension helpers for WinForms code: menu items with an optional image and shortcut, a typed
 * search of child controls, and list type flag tests.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Torvodex.Olap.ObjectModel;

namespace EltaNor.Controls
{
	public static class Extensions
	{
		public static ToolStripMenuItem AddItem(
			this QuateTo.Controls.MenuBuilder menuBuilder, string text, object id, Common.Images? icon, Keys? shortcut)
		{
			// A null icon or shortcut leaves the item as the builder made it, and the icon's enum
			// value is used directly as the image index.
			ToolStripMenuItem toolStripMenuItem = menuBuilder.AddItem(text, id);
			if (icon.HasValue)
			{
				toolStripMenuItem.ImageIndex = (int)icon.Value;
			}
			if (shortcut.HasValue)
			{
				toolStripMenuItem.ShortcutKeys = shortcut.Value;
			}
			return toolStripMenuItem;
		}

		public static IEnumerable<T> GetControls<T>(this Control control, bool recursive) where T : Control
		{
			// The search is breadth-first, and the root itself is never yielded. Without
			// recursive, only direct children are checked.
			var parents = new Queue<Control>();
			parents.Enqueue(control);
			while (parents.Count > 0)
			{
				var parent = parents.Dequeue();
				foreach (Control child in parent.Controls)
				{
					if (child.Controls.Count > 0)
					{
						if (recursive)
						{
							parents.Enqueue(child);
						}
					}
					if (child is T)
					{
						yield return child as T;
					}
				}
			}
		}

		public static bool Is(this IList list, ListType type)
		{
			// This is true only when every flag bit in type is set, and a null list always gives
			// false.
			return list != null && (list.Type & type) == type;
		}
	}
}
