using System;
using System.Collections;
using System.Collections.Generic;

namespace QuaneRaControls
{
	/// <summary>
	/// Item data of a node with columns (TreeNodeExt): the texts of the columns, keyed by column id.
	/// </summary>
	internal class TreeItemExt : TreeItem, ITreeItemColumnData
	{
		private readonly Dictionary<int, string> _texts;

		public TreeItemExt(string name, int columnCount)
			: base(name)
		{
			_texts = new Dictionary<int, string>(columnCount);
		}

		public TreeItemExt(TreeItemDataExt data, int columnCount)
			: this(data.Name, columnCount)
		{
			Tooltip = data.Tooltip ?? String.Empty;
			UserData = data.UserData;
			SetIcons(new[] { data.IconStandard, data.IconHighlight, data.IconOpened, data.IconOpenedHighlight });
		}

		/// <summary>Text of the column; a column this item does not hold reads as empty.</summary>
		public string this[int id]
		{
			get
			{
				string text;
				return _texts.TryGetValue(id, out text) ? text : String.Empty;
			}
		}

		public string[] GetColumnsText(int[] ids)
		{
			var texts = new string[ids.Length];
			for (int i = 0; i < ids.Length; i++)
				texts[i] = this[ids[i]];
			return texts;
		}

		public void SetColumnText(int id, string text)
		{
			_texts[id] = text ?? String.Empty;
		}

		/// <summary>Gives this item an empty column of every given id it does not hold yet.</summary>
		public void CreateColumns(IEnumerable columnIds)
		{
			foreach (int id in columnIds)
				AddColumn(id);
		}

		public virtual void AddColumn(int id)
		{
			if (!_texts.ContainsKey(id))
				_texts[id] = String.Empty;
		}

		public virtual void RemoveColumn(int id)
		{
			_texts.Remove(id);
		}

		/// <summary>Copies the parent's column into this item, as when the column is inherited.</summary>
		public virtual void ColumnFromParent(int id, TreeItemExt parent)
		{
			if (parent != null)
				_texts[id] = parent[id];
		}

		/// <summary>Takes over the column this item inherited from parent, so it holds it on its own.</summary>
		public virtual void InheritColumn(int id, TreeItemExt parent)
		{
			ColumnFromParent(id, parent);
		}

		public override TreeItem Clone(TreeItem clone)
		{
			var ext = (TreeItemExt)base.Clone(clone ?? new TreeItemExt(Name, _texts.Count));
			foreach (var pair in _texts)
				ext._texts[pair.Key] = pair.Value;
			return ext;
		}

		public TreeItemExt Clone(TreeItemExt clone)
		{
			return (TreeItemExt)Clone((TreeItem)clone);
		}
	}
}
