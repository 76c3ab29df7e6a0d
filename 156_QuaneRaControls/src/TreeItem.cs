using System;
using System.Collections;

namespace QuaneRaControls
{
	/// <summary>
	/// The item data a node of an Internal document keeps: name, tooltip, user data and the four
	/// icon indexes. It has no lazy children, so GetEnumerator returns null.
	/// </summary>
	internal class TreeItem : ITreeItemData
	{
		private readonly int[] _icons = { -1, -1, -1, -1 };
		private ITreeNode _node;

		public TreeItem(string name)
		{
			Name = name;
			Tooltip = String.Empty;
		}

		public TreeItem(TreeItemData data)
			: this(data.name)
		{
			Tooltip = data.tooltip ?? String.Empty;
			UserData = data.userData;
			SetIcons(new[] { data.iconStandard, data.iconHighlight, data.iconOpened, data.iconOpenedHighlight });
		}

		public string Name { get; set; }
		public string Tooltip { get; set; }
		public object UserData { get; set; }

		public void SetIcon(IconType icon, int index)
		{
			_icons[(int)icon] = index;
		}

		/// <summary>Takes the icons in IconType order; a shorter array leaves the rest unchanged.</summary>
		public void SetIcons(int[] icons)
		{
			if (icons == null)
				return;
			for (int i = 0; i < icons.Length && i < _icons.Length; i++)
				_icons[i] = icons[i];
		}

		/// <summary>Copies name, tooltip, user data and icons into clone, or into a new item.</summary>
		public virtual TreeItem Clone(TreeItem clone)
		{
			if (clone == null)
				clone = new TreeItem(Name);
			clone.Name = Name;
			clone.Tooltip = Tooltip;
			clone.UserData = UserData;
			clone.SetIcons(_icons);
			return clone;
		}

		public IEnumerator GetEnumerator() { return null; }
		public int GetChildCount() { return 0; }
		public string GetText() { return Name; }
		public string GetTooltip() { return Tooltip; }
		public object GetUserData() { return UserData; }
		public int GetIconIndex(IconType icon) { return _icons[(int)icon]; }

		public virtual int CompareTo(ITreeItemData other)
		{
			return String.Compare(GetText(), other == null ? null : other.GetText(), StringComparison.CurrentCulture);
		}

		public void SetTreeNode(ITreeNode node)
		{
			_node = node;
		}
	}
}
