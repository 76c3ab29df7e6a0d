using System;
using System.Collections;
using System.Collections.Generic;
using QuaneRaControls.Common;

namespace QuaneRaControls
{
	/// <summary>
	/// Indicates how to sort the collection.
	/// </summary>
	public enum SortType
	{
		/// <summary>
		/// Index
		/// </summary>
		Index,

		/// <summary>
		/// Text.
		/// </summary>
		Text,

		/// <summary>
		/// UserData.ToString. 
		/// </summary>
		UserDataString,

		/// <summary>
		/// UserData with IComparable interface implemented. 
		/// </summary>
		UserDataComparer
	};

	/// <summary>
	/// Collection of Node instances.
	/// </summary>
	[System.Diagnostics.DebuggerDisplay("Count:{Count}")]
	internal class NodeCollection : INodeCollection, IComparer
	{
		#region Objects and variables
		private readonly CollectionType collType;		// parent's children only (no grandchildren), or all grandchildren
		private readonly ArrayList _nodes;				// collection of nodes
		private SortType _sortType;						// sort criterion for Compare method
		#endregion Objects and variables


		#region Construction

		/// <summary>
		/// Initializes a new instance of the <see cref="NodeCollection"/> class.
		/// </summary>
		/// <param name="root">Parent node.</param>
		/// <param name="recursive">True if the collection of all nodes should be retrieved; false for single directory level only.</param>
		public NodeCollection(Node root, bool recursive)
		{
			// Each constructor only takes copies of node references, so the collection does not
			// stay in sync with the tree.
			_nodes = new ArrayList(0);
			if (recursive == true)
			{
				collType = CollectionType.ChildNodesMultiple;
				root.CopyChildren(_nodes, int.MaxValue, -1, -1);
			}
			else
			{
				collType = CollectionType.ChildNodes;
				// Children are copied only down to the level directly below root.
				root.CopyChildren(_nodes, root.Level + 1, -1, -1);
			}
			_sortType = SortType.Text;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="NodeCollection"/> class.
		/// </summary>
		/// <param name="root">Parent node.</param>
		/// <param name="levelEnd">Level end to retrieve collection to (including.this level).</param>
		public NodeCollection(Node root, int levelEnd)
		{
			collType = CollectionType.ChildNodesLevel;
			_nodes = new ArrayList(0);
			root.CopyChildren(_nodes, levelEnd, -1, -1);
			_sortType = SortType.Text;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="NodeCollection"/> class.
		/// </summary>
		/// <param name="root">Parent node.</param>
		/// <param name="recursive">True to get all children; false otherwise.</param>
		/// <param name="indexStart">First child index to retrieve.</param>
		/// <param name="indexEnd">Last child index to retrieve (including).</param>
		/// <exception cref="System.ArgumentOutOfRangeException" >The passed indexes are not valid.</exception>
		public NodeCollection(Node root, bool recursive, int indexStart, int indexEnd)
		{
			// The indexes are inclusive, so indexStart == indexEnd selects exactly one child.
			if (indexStart > indexEnd || indexStart < 0)
			{
				throw new ArgumentOutOfRangeException();
			}

			_nodes = new ArrayList(0);
			if (recursive == true)
			{
				collType = CollectionType.ChildNodesMultipleIndex;
				root.CopyChildren(_nodes, int.MaxValue, indexStart, indexEnd);
			}
			else
			{
				collType = CollectionType.ChildNodesIndex;
				root.CopyChildren(_nodes, root.Level + 1, indexStart, indexEnd);
			}
			_sortType = SortType.Text;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="NodeCollection"/> class.
		/// Created from <see cref="CustomCollection"/>.
		/// </summary>
		/// <param name="collType">Type of the collection.</param>
		public NodeCollection(CollectionType collType)
		{
			this.collType = collType;
			_nodes = new ArrayList(0);
			_sortType = SortType.Text;
		}

		#endregion Construction


		#region Properties

		/// <summary>
		/// Gets the type of this virtual collection.
		/// </summary>
		/// <remarks>
		/// Agreggates nodes selection. 
		/// </remarks>
		public CollectionType NodesType
		{
			get { return collType; }
		}
		
		/// <summary>
		/// Gets the number of nodes in the collection.
		/// </summary>
		public int Count
		{
			get { return _nodes.Count; }
		}

		#endregion Properties

		#region INodeCollection Members

		public bool Dynamic
		{
			get { return false; }
		}

		public bool Selected
		{
			set { foreach (INode node in _nodes) node.Selected = value; }
		}

		public bool Visible
		{
			set { foreach (INode node in _nodes) node.Visible = value; }
		}

		public bool Opened
		{
			set { foreach (INode node in _nodes) node.Opened = value; }
		}

		/// <summary>
		/// Returns -1 when the collection is empty or when nodes are on different levels.
		/// </summary>
		public int Level
		{
			get
			{
				int level = -1;
				foreach (INode node in _nodes)
				{
					if (level == -1)
						level = node.Level;
					if (level != node.Level)
					{
						level = -1;
						break;
					}
				}
				return level;
			}
		}

		/// <summary>
		/// Returns null when the collection is empty or when nodes have different parents.
		/// </summary>
		public INode Parent
		{
			get
			{
				INode parent = null;
				foreach (INode node in _nodes)
				{
					if (parent == null)
						parent = node.Parent;
					if (parent != node.Parent)
					{
						parent = null;
						break;
					}
				}
				return parent;
			}
		}

		/// <summary>
		/// Gets the node at the specified index.
		/// </summary>
		/// <value>The node at the specified index.</value>
		/// <exception cref="System.ArgumentOutOfRangeException">Index is less than 0 or greater or equal with <see cref="Count"/>.</exception>
		public INode this[int index]
		{
			get
			{
				if (index.NotInBounds(0, Count - 1))
				{
					throw new ArgumentOutOfRangeException();
				}
				return _nodes[index] as INode;
			}
		}

		/// <summary>
		/// Adds the node to the collection.
		/// </summary>
		/// <param name="node">Node to add.</param>
		/// <exception cref="System.ArgumentNullException">The passed parameter is null.</exception>
		public virtual void AddNode(INode node)
		{
			if (node == null)
			{
				throw new ArgumentNullException();
			}
			
			_nodes.Add(node);
		}

		/// <summary>
		/// Removes the specified node from the collection.
		/// </summary>
		/// <param name="node">Node to remove.</param>
		/// <exception cref="System.ArgumentNullException">The passed parameter is null.</exception>
		public void RemoveNode(INode node)
		{
			if (node == null)
			{
				throw new ArgumentNullException();
			}

			_nodes.Remove(node);
		}

		/// <summary>
		/// Removes the specified node from the collection.
		/// </summary>
		/// <param name="item">Node to remove by node ID or index.</param>
		/// <param name="valueIsIndex">Direction of the value item.</param>
		/// <exception cref="System.ArgumentOutOfRangeException">The passed parameter is outside the range of indices for the collection.</exception>
		public void RemoveNode(int item, bool valueIsIndex)
		{
			if (valueIsIndex)
			{
				if (item.NotInBounds(0, _nodes.Count - 1))
				{
					throw new ArgumentOutOfRangeException();
				}
				_nodes.RemoveAt(item);
			}
			else
			{
				// IDs below 1 are rejected. An ID that is not found is ignored without an error.
				if (item < 1)
				{
					throw new ArgumentOutOfRangeException();
				}
				foreach (INode node in _nodes)
				{
					if (node.ID == item)
					{
						_nodes.Remove(node);
						break;
					}
				}
			}
		}

		/// <summary>
		/// Removes all the nodes from the collection.
		/// </summary>
		public void RemoveAll()
		{
			_nodes.Clear();
		}

		/// <summary>
		/// Gets the node in this collection.
		/// </summary>
		/// <param name="id">Node ID.</param>
		/// <returns>Node reference, if exists; null otherwise.</returns>
		public INode GetNode(int id)
		{
			foreach (INode node in _nodes)
			{
				if (node.ID == id)
					return node;
			}
			return null;
		}

		/// <summary>
		/// Deletes all nodes in the collection with or without subdirectories.
		/// </summary>
		/// <param name="recursive">True to delete all subdirectories as well.</param>
		public void DeleteAll(bool recursive)
		{
			// Each node is removed through its parent by its current Index.
			foreach (INode node in _nodes)
			{
				((Node)node.Parent).RemoveChild(node.Index, recursive);
			}
		}

		/// <summary>
		/// Sorts the collection using the specified text comparison.
		/// </summary>
		/// <param name="type">Sort type.</param>
		public void Sort(SortType type)
		{
			_sortType = type;
			// The collection passes itself as the comparer, so _sortType has to be set before
			// sorting.
			_nodes.Sort(this);
		}

		/// <summary>
		/// Sorts all the nodes using a comparer.
		/// </summary>
		/// <param name="comparer">The comparer to use.</param>
		public void Sort(IComparer comparer)
		{
			if (comparer == null)
			{
				throw new ArgumentNullException("comparer", "Comparer cannot be null.");
			}

			_nodes.Sort(comparer);
		}


		/// <summary>
		/// Determines whether the collection contains the specified item.
		/// </summary>
		/// <param name="node">The object to search for.</param>
		/// <returns>True if the item is found in the collection; otherwise, false.</returns>
		public bool Contains(ITreeNode node)
		{
			if (node != null)
			{
				foreach (INode n in _nodes)
				{
					if (ReferenceEquals(node, n))
						return true;
				}
			}
			return false;
		}

		IEnumerator<INode> IEnumerable<INode>.GetEnumerator()
		{
			return new GenericEnumeratorWrapper<INode>(_nodes.GetEnumerator());
		}

		public IEnumerator GetEnumerator()
		{
			return _nodes.GetEnumerator();
		}

		#endregion INodeCollection Members

		public void Reverse()
		{
			_nodes.Reverse();
		}

		internal ArrayList Nodes
		{
			get { return _nodes; }
		}

		#region IComparer Members
		/// <summary>
		/// Compares two objects and returns a value indicating whether one object
		/// is less than, equal to, or greater than the other.
		/// </summary>
		/// <param name="x">First object to compare.</param>
		/// <param name="y">Second object to compare.</param>
		/// <returns>
		/// Less than zero: x is less than y.
		/// Zero: x equals y.
		/// Greater than zero: x is greater than y.
		/// </returns>
		public int Compare(object x, object y)
		{
			int comp = 0;

			ITreeNode nx = x as ITreeNode;
			ITreeNode ny = y as ITreeNode;
			if (nx == null || ny == null)
				throw new NullReferenceException("Can't compare with null");

			switch (_sortType)
			{
				case SortType.Index:
					// This plain subtraction is exact for normal child indexes.
					comp = nx.Index - ny.Index;
					break;

				case SortType.Text:
					// The comparison depends on the current culture.
					comp = string.Compare(nx.Text, ny.Text);
					break;

				case SortType.UserDataString:
					// Throws when either node has null UserData.
					comp = string.Compare(nx.UserData.ToString(), ny.UserData.ToString());
					break;

				case SortType.UserDataComparer:
					// The test and CompareTo are done on the UserData of the nodes.
					var compInt = nx.UserData as IComparable;
					if (compInt == null)
						throw new InvalidOperationException("Sort error: Node user data does not implement IComparable interface.");
					comp = compInt.CompareTo(ny.UserData);
					break;

				default:
					break;
			}

			return comp;
		}
		#endregion IComparer Members
	}
}
