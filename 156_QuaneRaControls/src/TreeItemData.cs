using System;

namespace QuaneRaControls
{
	/// <summary>
	/// One row of the flat outline that ListDocBase.AddNodesStructure builds a tree from: its level,
	/// its id (-1 asks for a generated one), name, tooltip, user data and icons.
	/// </summary>
	public struct TreeItemData
	{
		public int level;
		public int id;
		public String name;
		public String tooltip;
		public Object userData;
		public int iconStandard;
		public int iconHighlight;
		public int iconOpened;
		public int iconOpenedHighlight;

		public TreeItemData(int level, String name)
		{
			this.level = level;
			this.name = name;
			id = -1;
			tooltip = String.Empty;
			userData = null;
			iconStandard = -1;
			iconHighlight = -1;
			iconOpened = -1;
			iconOpenedHighlight = -1;
		}
	}
}
