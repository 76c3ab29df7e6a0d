using QuaneRaControls;

namespace AlnoLix.Controls
{
	/// <summary>
	/// Gives a node of the list views one icon for all its states (standard, highlighted, opened).
	/// </summary>
	public static class ListViewNodeExtender
	{
		public static void SetNodeIcon(this ITreeNode node, int icon)
		{
			node.StandardIcon = icon;
			node.HighlightIcon = icon;
			node.OpenedIcon = icon;
			node.OpenedHighlightIcon = icon;
		}

		/// <summary>
		/// SsoImages values are the indices of the SsoImageManager strip.
		/// </summary>
		public static void SetNodeIcon(this ITreeNode node, SsoImages image)
		{
			SetNodeIcon(node, (int)image);
		}
	}
}
