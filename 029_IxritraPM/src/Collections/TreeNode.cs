using System;
using System.Collections;
using System.Runtime.Serialization;

namespace Ixritra.PM.Collections
{
	/// <summary>
	/// A node that can have several parents as well as several children. Each link is stored at
	/// both ends, so the parent and child lists must always be changed together.
	/// </summary>
	[Serializable]
	public class TreeNode : ISerializable
	{
		#region Member Variables
		private object m_objData = null;
		private ArrayList m_arrlstParentNodes = new ArrayList();
		private ArrayList m_arrlstChildNodes = new ArrayList();
		private object m_nodeID = null;
		/// <summary>
		/// Cursor used by FirstChild and NextChild; it is shared, so two walks over the same node's
		/// children disturb each other.
		/// </summary>
		private int m_nCurrentChildIndex = 0;
		#endregion

		#region Constructors
		internal TreeNode(object nodeID, object objData)
		{
			m_objData = objData;
			m_nodeID = nodeID;
		}

		internal TreeNode()
		{
		}

		#endregion

		// This constructor is needed for deserialization
		#region Serialization
		private TreeNode(SerializationInfo info, StreamingContext c)
			: this()
		{
			// Only version "0.1" is read. Any other version leaves the node with empty lists and
			// null data.
			string sDataStructureVersion = info.GetString("version");
			switch (sDataStructureVersion)
			{
				case "0.1":
					this.m_arrlstParentNodes = (ArrayList)info.GetValue("m_arrlstParentNodes", this.m_arrlstParentNodes.GetType());
					this.m_arrlstChildNodes = (ArrayList)info.GetValue("m_arrlstChildNodes", this.m_arrlstChildNodes.GetType());
					this.m_objData = info.GetValue("m_objData", System.Type.GetType("System.Object"));
					this.m_nodeID = info.GetValue("m_nodeID", System.Type.GetType("System.Object"));
					this.m_nCurrentChildIndex = info.GetInt32("m_nCurrentChildIndex");
					break;
				default:
					break;
			}
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Identify the version of the data structure.
			info.AddValue("version", "0.1");
			info.AddValue("m_arrlstParentNodes", this.m_arrlstParentNodes);
			info.AddValue("m_arrlstChildNodes", this.m_arrlstChildNodes);
			info.AddValue("m_objData", this.m_objData);
			info.AddValue("m_nodeID", this.m_nodeID);
			info.AddValue("m_nCurrentChildIndex", this.m_nCurrentChildIndex);
		}
		#endregion

		#region Properties
		/// <summary>
		/// Gets the parent count.
		/// </summary>
		/// <value>The parent count.</value>
		public int ParentCount
		{
			get
			{
				return m_arrlstParentNodes.Count;
			}
		}

		/// <summary>
		/// Gets the first parent.
		/// </summary>
		/// <value>The first parent.</value>
		public TreeNode FirstParent
		{
			get
			{
				TreeNode node = null;
				if (m_arrlstParentNodes.Count > 0)
				{
					node = (TreeNode)m_arrlstParentNodes[0];
				}
				return node;
			}
		}

		/// <summary>
		/// Gets the last parent.
		/// </summary>
		/// <value>The last parent.</value>
		public TreeNode LastParent
		{
			get
			{
				TreeNode node = null;
				int nCount = m_arrlstParentNodes.Count;
				if (nCount > 0)
				{
					node = (TreeNode)m_arrlstParentNodes[nCount - 1];
				}
				return node;
			}
		}

		/// <summary>
		/// Gets the child count.
		/// </summary>
		/// <value>The child count.</value>
		public int ChildCount
		{
			get
			{
				return m_arrlstChildNodes.Count;
			}
		}

		/// <summary>
		/// Gets the first child.
		/// </summary>
		/// <value>The first child.</value>
		public TreeNode FirstChild
		{
			get
			{
				TreeNode node = null;
				if (m_arrlstChildNodes.Count > 0)
				{
					node = (TreeNode)m_arrlstChildNodes[0];
					// Reading FirstChild resets the cursor, so NextChild goes on from the second
					// child.
					m_nCurrentChildIndex = 1;
				}
				return node;
			}
		}

		/// <summary>
		/// Gets the last child.
		/// </summary>
		/// <value>The last child.</value>
		public TreeNode LastChild
		{
			get
			{
				TreeNode node = null;
				int nCount = m_arrlstChildNodes.Count;
				if (nCount > 0)
				{
					node = (TreeNode)m_arrlstChildNodes[nCount - 1];
				}
				return node;
			}
		}

		internal TreeNode NextChild
		{
			get
			{
				TreeNode node = null;
				int nCount = m_arrlstChildNodes.Count;
				// Returns null once the cursor passes the end. Removing children can shift the
				// list under the cursor, so a child may be skipped.
				if (m_nCurrentChildIndex < nCount)
				{
					node = (TreeNode)m_arrlstChildNodes[m_nCurrentChildIndex];
					m_nCurrentChildIndex++;
				}
				return node;
			}
		}

		/// <summary>
		/// Gets the ID.
		/// </summary>
		/// <value>The ID.</value>
		public object ID
		{
			get
			{
				return m_nodeID;
			}
		}

		/// <summary>
		/// Gets the data.
		/// </summary>
		/// <value>The data.</value>
		public object Data
		{
			get
			{
				return m_objData;
			}
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Gets the parent.
		/// </summary>
		/// <param name="nIndex">Index of the parent.</param>
		public TreeNode GetParent(int nIndex)
		{
			TreeNode node = (TreeNode)m_arrlstParentNodes[nIndex];
			return node;
		}


		/// <summary>
		/// Gets the child.
		/// </summary>
		/// <param name="nIndex">Index of the child.</param>
		public TreeNode GetChild(int nIndex)
		{
			TreeNode node = (TreeNode)m_arrlstChildNodes[nIndex];
			return node;
		}

		/// <summary>
		/// Determines whether this node is a child of the specified parent node.
		/// </summary>
		/// <param name="nodeParent">The node parent.</param>
		/// <returns>
		/// 	<c>true</c> if this node is a child of the specified node; otherwise, <c>false</c>.
		/// </returns>
		public bool IsChildOf(TreeNode nodeParent)
		{
			if (nodeParent == null)
			{
				throw new ArgumentNullException("nodeParent");
			}

			bool bIsChild = false;
			int nCount = m_arrlstParentNodes.Count;
			for (int nIndex = 0; nIndex < nCount; nIndex++)
			{
				TreeNode nodeItem = (TreeNode)m_arrlstParentNodes[nIndex];
				// Compared by reference, not by ID.
				if (nodeItem == nodeParent)
				{
					bIsChild = true;
					break;
				}
			}
			return bIsChild;
		}
		#endregion

		#region Internal Methods
		/// <summary>
		/// Adds to link.
		/// </summary>
		/// <param name="node">The node.</param>
		/// <param name="linktype">The linktype.</param>
		internal int AddLink(TreeNode node, LinkTypeT linktype)
		{
			int nNodeIndex = -1;
			if (linktype == LinkTypeT.Child)
			{
				nNodeIndex = this.AddLink(node, this, linktype);
			}
			else
			{
				nNodeIndex = this.AddLink(this, node, linktype);
			}
			return nNodeIndex;
		}

		/// <summary>
		/// Removes from link.
		/// </summary>
		/// <param name="node">The node.</param>
		/// <param name="linktype">The linktype.</param>
		internal void RemoveLink(TreeNode node, LinkTypeT linktype)
		{
			if (linktype == LinkTypeT.Child)
			{
				this.RemoveLink(node, this);
			} else
			{
				this.RemoveLink(this, node);
			}
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// Adds the link.
		/// </summary>
		/// <param name="nodeChild">The node child.</param>
		/// <param name="nodeParent">The node parent.</param>
		/// <param name="linktype">The linktype.</param>
		private int AddLink(TreeNode nodeChild, TreeNode nodeParent, LinkTypeT linktype)
		{
			if (nodeChild == null)
			{
				throw new ArgumentNullException("nodeChild");
			}
			if (nodeParent == null)
			{
				throw new ArgumentNullException("nodeParent");
			}

			int nIndex = nodeChild.m_arrlstParentNodes.IndexOf(nodeParent);
			if (nIndex >= 0)
			{
				throw new ArgumentException("The child node already has this node as a parent.", "nodeParent");
			}
			nIndex = nodeParent.m_arrlstChildNodes.IndexOf(nodeChild);
			if (nIndex >= 0)
			{
				throw new ArgumentException("The parent node already has this node as a child.", "nodeChild");
			}

			// The parent must have this child node added to its list.
			nIndex = nodeParent.m_arrlstChildNodes.Add(nodeChild);

			// The child must have this parent added to its list.
			int nNodeIndex = nodeChild.m_arrlstParentNodes.Add(nodeParent);

			// Example: if the parent already had 3 children and the child 1 parent, a Child link
			// returns 3 and a Parent link returns 1.
			int nResult = nIndex;
			if (linktype == LinkTypeT.Parent)
			{
				nResult = nNodeIndex;
			}
			return nResult;
		}

		/// <summary>
		/// Removes the link.
		/// </summary>
		/// <param name="nodeChild">The node child.</param>
		/// <param name="nodeParent">The node parent.</param>
		private void RemoveLink(TreeNode nodeChild, TreeNode nodeParent)
		{
			if (nodeChild == null)
			{
				throw new ArgumentNullException("nodeChild");
			}
			if (nodeParent == null)
			{
				throw new ArgumentNullException("nodeParent");
			}

			// Both indexes are looked up before anything is removed, so a link found on only one
			// side throws and nothing changes.
			int nParentIndex = nodeChild.m_arrlstParentNodes.IndexOf(nodeParent);
			if (nParentIndex < 0)
			{
				throw new ArgumentException("The child node does not have this node as a parent.", "nodeParent");
			}
			int nIndex = nodeParent.m_arrlstChildNodes.IndexOf(nodeChild);
			if (nIndex < 0)
			{
				throw new ArgumentException("The parent node does not have this node as a child.", "nodeChild");
			}

			// Remove the child from the parent's list of children.
			nodeParent.m_arrlstChildNodes.RemoveAt(nIndex);

			// Remove the parent from the child's list of parents.
			nodeChild.m_arrlstParentNodes.RemoveAt(nParentIndex);
		}
		#endregion
	}
}
