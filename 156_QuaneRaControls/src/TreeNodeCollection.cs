/*
 * Node collection tied to a ListDocBase that adds bulk setters over its nodes, lookup and removal
 * by text, and the IDataObject members. Every data call goes to a DataObjectAdapter built on first
 * use over the document, this collection and its Nodes. The GetData and GetDataPresent calls
 * return null or false for an empty collection without touching the adapter. Empty is a shared
 * instance whose AddNode ignores every node.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Linq;
using QuaneRaControls.Common;
using QuaneRaControls.DataObject;

namespace QuaneRaControls {
	/// <summary>
	/// The debugger shows -1 as the ID when no node is active.
	/// </summary>
	[DebuggerDisplay("Count:{Count}, ActiveNode:({ActiveNode != null ? ActiveNode.Text : null}, ID:{ActiveNode != null ? ActiveNode.ID : -1})")]
	internal class TreeNodeCollection: NodeCollection, ITreeNodeCollection {

		#region invariant

		private void ObjectInvariant() {
		}

		#endregion


		public static readonly TreeNodeCollection Empty = new EmptyTreeNodeCollection();

		public TreeNodeCollection(ListDocBase document, TreeNode root, Boolean recursive)
			: base(root, recursive) {
			this.document = document;
		}

		public TreeNodeCollection(ListDocBase document, TreeNode root, int levelEnd)
			: base(root, levelEnd) {
			this.document = document;
		}

		public TreeNodeCollection(ListDocBase document, TreeNode root, Boolean recursive, int indexStart, int indexEnd)
			: base(root, recursive, indexStart, indexEnd) {
			this.document = document;
		}

		public TreeNodeCollection(ListDocBase document, CollectionType collType)
			: base(collType) {
			this.document = document;
		}

		readonly ListDocBase document;
		DataObjectAdapter _dataProviders;

		DataObjectAdapter DataProvider {
			get {
				// Built on first use, so a collection that never exchanges data creates no
				// adapter.
				return _dataProviders ?? (_dataProviders = new DataObjectAdapter(document, this, Nodes));
			}
		}

		internal IDataObject CustomDropData {
			get { return DataProvider.CustomData; }
			set { DataProvider.CustomData = value; }
		}

		public Boolean HasCheckBox {
			set {
				foreach(ITreeNode node in this) {
					node.HasCheckBox = value;
				}
			}
		}

		public CheckboxState CheckState {
			set {
				foreach(ITreeNode node in this) {
					// Nodes without a check box keep their current state.
					if(node.HasCheckBox)
						node.CheckState = value;
				}
			}
		}

		public Boolean Disabled {
			set {
				foreach(ITreeNode node in this) {
					node.Disabled = value;
				}
			}
		}

		public ITreeNode ActiveNode {
			get {
				// Asks the document, not this collection's Nodes, for a node whose Active flag is
				// set.
				return document.GetNode(node => node.Active);
			}
		}

		public new ITreeNode this[int index] {
			// Items that are not ITreeNode come back as null.
			get { return base[index] as ITreeNode; }
		}

		public void RemoveNode(string name) {
			// A null or empty name throws ArgumentNullException. Otherwise only the first node
			// whose text compares equal under the current culture is removed, and no match leaves
			// the collection unchanged.
			if(String.IsNullOrEmpty(name))
				throw new ArgumentNullException();

			foreach(ITreeNode node in this) {
				if(node.Text.CompareTo(name) == 0) {
					Nodes.Remove(node);
					break;
				}
			}
		}

		public ITreeNode GetNode(String name) {
			// Returns the first node whose text compares equal under the current culture, or null
			// when none does.
			return Nodes.Cast<ITreeNode>().FirstOrDefault(node => node.Text.CompareTo(name) == 0);
		}

		#region IDataObject Members

		public Boolean GetDataPresent(Type format) {
			// Checked first so an empty collection answers without creating the adapter.
			if(Count == 0)
				return false;
			var rc = DataProvider.GetDataPresent(format);
			return rc;
		}

		public Boolean GetDataPresent(String format) {
			if(Count == 0)
				return false;
			var rc = DataProvider.GetDataPresent(format);
			return rc;
		}

		public Boolean GetDataPresent(String format, bool autoConvert) {
			if(Count == 0)
				return false;
			var rc = DataProvider.GetDataPresent(format, autoConvert);
			return rc;
		}

		public Object GetData(Type format) {
			if(Count == 0)
				return null;
			var rc = DataProvider.GetData(format);
			return rc;
		}

		public Object GetData(String format) {
			if(Count == 0)
				return null;
			var rc = DataProvider.GetData(format);
			return rc;
		}

		public Object GetData(String format, bool autoConvert) {
			if(Count == 0)
				return null;
			var rc = DataProvider.GetData(format, autoConvert);
			return rc;
		}

		/// <summary>
		/// GetFormats and SetData skip the empty check and always go through the adapter, creating
		/// it if needed.
		/// </summary>
		public String[] GetFormats() {
			return DataProvider.GetFormats();
		}

		public String[] GetFormats(bool autoConvert) {
			return DataProvider.GetFormats(autoConvert);
		}

		public void SetData(Object data) {
			DataProvider.SetData(data);
		}

		public void SetData(Type format, Object data) {
			DataProvider.SetData(format, data);
		}

		public void SetData(String format, Object data) {
			DataProvider.SetData(format, data);
		}

		public void SetData(String format, bool autoConvert, Object data) {
			DataProvider.SetData(format, autoConvert, data);
		}

		#endregion

		#region class EmptyTreeNodeCollection

		class EmptyTreeNodeCollection: TreeNodeCollection {

			public EmptyTreeNodeCollection()
				: base(ListDocBase.Empty, CollectionType.FoundNodes) {
			}

			public override void AddNode(INode node) {
				//do nothing
			}
		}

		#endregion

		#region IEnumerable<ITreeNode> Members

		public new System.Collections.Generic.IEnumerator<ITreeNode> GetEnumerator() {
			// Wraps the Nodes enumerator in GenericEnumeratorWrapper to expose it as
			// IEnumerator<ITreeNode>.
			return new GenericEnumeratorWrapper<ITreeNode>(Nodes.GetEnumerator());
		}

		#endregion
	}
}
