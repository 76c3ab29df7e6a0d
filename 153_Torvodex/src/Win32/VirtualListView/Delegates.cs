/*
 * Callback signatures through which a virtual list asks its owner, by index, for an item or for a
 * cell's image, indent or text.
 */
using System.Windows.Forms;

namespace Torvodex.Win32.VirtualListView
{
	public delegate void QueryItemHandler(int idx, out ListViewItem item);

	public delegate void QueryItemImageHandler(int item, int subItem, out int imageIndex);

	public delegate void QueryItemIndentHandler(int item, out int itemIndent);

	public delegate void QueryItemTextHandler(int item, int subItem, out string text);
}
