/*
 * Declares a tree node's contract: its IListBaseDocument, check-box state, user data, text,
 * tooltip and four icon indices, AddChild overloads returning the new ITreeNode, child lookup by
 * index, id, name or a predicate over user data, removal, and ancestor lookup by level.
 */
namespace QuaneRaControls {

	public interface ITreeNode : INode {
		IListBaseDocument Document { get; }
		bool HasCheckBox { get; set; }
		CheckboxState CheckState { get; set; }
		bool CheckBoxDisabled { get; set; }
		object UserData { get; set; }
		string Text { get; set; }
		string ToolTip { get; set; }
		int StandardIcon { get; set; }
		int HighlightIcon { get; set; }
		int OpenedIcon { get; set; }
		int OpenedHighlightIcon { get; set; }
		object Provider { get; }
		ITreeNode this[int index] { get; }
		ITreeNode AddChild();
		ITreeNode AddChild(ITreeItemData itemData);
		ITreeNode AddChild(ITreeItemData itemData, bool childIsParent);
		ITreeNode AddChild(ITreeItemData itemData, int level);
		ITreeNode AddChild(ITreeItemData itemData, bool childIsParent, bool iconCheckBox, int level);
		/// <summary>
		/// AddChild(null) is ambiguous between the string and ITreeItemData overloads, so a null
		/// name needs a cast.
		/// </summary>
		ITreeNode AddChild(string name);
		ITreeNode AddChild(string name, bool childIsParent, int level);
		ITreeNode AddChild(string name, bool childIsParent, int level, object userData);
		ITreeNode AddChild(string name, string tooltipText, bool childIsParent, int level);
		ITreeNode AddChild(string name, int[] icons, bool iconCheckBox);
		ITreeNode AddChild(string name, int[] icons, bool iconCheckBox, bool childIsParent, int level);
		ITreeNode AddChild(string name, int[] icons, bool iconCheckBox, bool childIsParent, int level, bool isSelectable);
		/// <summary>
		/// TUserData can't be inferred from an implicitly typed lambda, so calls name it, as in
		/// GetChild&lt;string&gt;(s =&gt; s == key).
		/// </summary>
		ITreeNode GetChild<TUserData>(System.Predicate<TUserData> match);
		ITreeNode GetChild(int id);
		ITreeNode GetChild(string name);
		void RemoveChild(int item, bool itemIsIndex, bool recursive);
		void RemoveChild(string name, bool recursive);
		ITreeNode GetParentAtLevel(int parentLevel);
		void Refresh();
	}
}
