using System;
using System.Data;
using System.Collections;
using System.Runtime.Serialization;
using Ixritra.PM.Diagnostics;

namespace  Ixritra.PM.Collections 
{
	/// <summary>
	/// The Tree class holds nodes which are connected to each other in a hierarchy.
	/// The nodes in the tree can have multiple parents and multiple children.
	/// </summary>
	[Serializable]
	public class Tree : ISerializable
	{
		/// <summary>Tuning value for the traverse node stack.</summary>
		const int c_nTraverseStackDepth = 20;											// Entries in the traverse stack.

		/// <summary>Hashtable to hold root nodes.  Root nodes are nodes with no parents.</summary>
		private Hashtable m_htRootNodes = null;

		/// <summary>Hashtable to hold all nodes created by the tree.</summary>
		private Hashtable m_htCreatedNodes = null;

		/// <summary>Hashtable to hold all node user objects that have been created in the tree.</summary>
		private Hashtable m_htCreatedNodesData = null;

		/// <summary>Hashtable to hold all node IDs that have been created in the tree.</summary>
		private Hashtable m_htCreatedNodesID = null;

		/// <summary>Hashtable to hold all nodes that are in a tree.</summary>
		private Hashtable m_htTreeNodes = null;

		/// <summary>Flag to indicate whether a node is a descendent.</summary>
		private bool m_bIsDescendent = false;

		/// <summary>Node to check for when checking whether a node is a descendent.</summary>
		TreeNode m_nodeCheckIfDescendent = null;

		/// <summary>Event to indicate that a node is being visited.</summary>
		public event VisitingNodeEventHandler VisitingNode;

		/// <summary>Event to indicate that a node has been visited.</summary>
		public event VisitedNodeEventHandler VisitedNode;

		/// <summary>Event to indicate that the parent of a node is about to be visited.</summary>
		public event VisitingParentEventHandler VisitingParent;

		/// <summary>Event to indicate that the parent of a node has been visited.</summary>
		public event VisitedParentEventHandler VisitedParent;

		/// <summary>Event to indicate that a node is being visited.</summary>
		internal event VisitingNodeEventHandler InternalVisitingNode;

		/// <summary>Optimal number of nodes in tree.</summary>
		int m_nOptimalNodeCount = 50;

		/// <summary>
		/// Creates a tree object to contain tree nodes.
		/// </summary>
		public Tree()
		{
			// Initialize the tree.
			Initialize(m_nOptimalNodeCount);
		}

		/// <summary>
		/// Creates a tree object to contain tree nodes.
		/// </summary>
		/// <param name="nNodeCount">The optimal number of nodes which will be in the tree.</param>
		public Tree(int nNodeCount)
		{
			// Initialize the tree.
			m_nOptimalNodeCount = nNodeCount;
			Initialize(m_nOptimalNodeCount);
		}

		/// <summary>
		/// Chaining to this() creates empty Hashtables first. Their GetType() supplies the type
		/// that GetValue needs, and an unrecognised version string leaves the tree empty rather
		/// than failing.
		/// </summary>
		private Tree(SerializationInfo info, StreamingContext c) : this()
		{
			string sVersion;
			sVersion = info.GetString("version");
			switch(sVersion)
			{
				case "0.1":
					m_htRootNodes = (Hashtable)info.GetValue("m_htRootNodes", m_htRootNodes.GetType());
					m_htCreatedNodes = (Hashtable)info.GetValue("m_htCreatedNodes", m_htCreatedNodes.GetType());
					m_htCreatedNodesData = (Hashtable)info.GetValue("m_htCreatedNodesData", m_htCreatedNodesData.GetType());
					m_htCreatedNodesID = (Hashtable)info.GetValue("m_htCreatedNodesID", m_htCreatedNodesID.GetType());
					m_htTreeNodes = (Hashtable)info.GetValue("m_htTreeNodes", m_htTreeNodes.GetType());
					m_nOptimalNodeCount = info.GetInt32("m_nOptimalNodeCount");
					m_bIsDescendent = info.GetBoolean("m_bIsDescendent");
					break;
			}
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{

			// The version string and key names must match the case handled by the deserialization
			// constructor, or the tree comes back empty.
			info.AddValue("version", "0.1");
			info.AddValue("m_htRootNodes", m_htRootNodes);
			info.AddValue("m_htCreatedNodes", m_htCreatedNodes);
			info.AddValue("m_htCreatedNodesData", m_htCreatedNodesData);
			info.AddValue("m_htCreatedNodesID", m_htCreatedNodesID);
			info.AddValue("m_htTreeNodes", m_htTreeNodes);
			info.AddValue("m_nOptimalNodeCount", m_nOptimalNodeCount);
			info.AddValue("m_bIsDescendent", m_bIsDescendent);

		}

		/// <summary>Retrieves the number of roots in the tree.</summary>
		public int RootCount
		{
			get
			{
				return m_htRootNodes.Count;
			}
		}

		/// <summary>
		/// Returns the first root node, or null if there no root nodes.
		/// </summary>
		public TreeNode FirstRoot
		{
			get
			{
				TreeNode node = null;

				if (m_htRootNodes.Count > 0)
				{
					node = GetRootNode(0);
				}

				return node;
			}
		}

		/// <summary>
		/// Returns the last root node, or null if there no root nodes.
		/// </summary>
		public TreeNode LastRoot
		{
			get
			{
				TreeNode node = null;
				int nCount = m_htRootNodes.Count;

				if (nCount > 0)
				{
					node = GetRootNode(nCount - 1);
				}

				return node;
			}
		}

		/// <summary>
		/// Callback method to check if a node is contained in another node's subtree.
		/// Raised by the tree when it is traversing the tree to find if a node is 
		/// contained in another node's subtree.
		/// </summary>
		/// <param name="sender">Object raising the event.</param>
		/// <param name="e">Data for the event.</param>
		internal void CheckIsDescendentOf(object sender, TraversalEventArgs e)
		{

			if (e.Node == m_nodeCheckIfDescendent)
			{
				m_bIsDescendent = true;
				e.StopTraversing = true;
			}
		}

		/// <summary>
		/// Callback method to dump the structure of a node.
		/// Raised by the tree when it is traversing the tree.
		/// </summary>
		/// <param name="sender">Object raising the event.</param>
		/// <param name="e">Data for the event.</param>
		internal void DumpNode(object sender, TraversalEventArgs e)
		{

			if (e.Node.Data != null)
			{
				// Indentation is three dashes per level. A node at level 2 is prefixed with six
				// dashes.
				TraceFormat.Verbose("Node " + new string('-', e.Level * 3) + e.Node.Data.ToString(), "TreeDump");
			}
			else
			{
				TraceFormat.Verbose("Node " + new string('-', e.Level * 3) + "No node data to display", "TreeDump");
			}
		}

		/// <summary>
		/// Creates a node with the specified ID.
		/// </summary>
		/// <param name="nodeID">The ID of the node to create.</param>
		/// <returns>The created node.</returns>
		public TreeNode CreateNode(object nodeID)
		{
			TreeNode node = CreateNode(nodeID, null);

			return node;
		}

		/// <summary>
		/// Creates a node with the specified ID and user-supplied node payload (user object).
		/// </summary>
		/// <param name="nodeID">The ID of the node to create.</param>
		/// <param name="objData">User payload for the node.</param>
		/// <returns>The created node.</returns>
		public TreeNode CreateNode(object nodeID, object objData)
		{
			// IDs must be unique across every node created since the last Clear, whether or not
			// the node was ever linked into the tree.
			if (m_htCreatedNodesID.Contains(nodeID))
			{
				throw new ArgumentException("The node ID [" + nodeID + "] provided is not unique.", "nodeID");
			}

			// Only non-null payloads are indexed, so any number of nodes may have null data, but a
			// given payload object can belong to only one node.
			if ((objData != null) && (m_htCreatedNodesData.Contains(objData)))
			{
				throw new ArgumentException("The data provided was not unique.", "objData");
			}

			TreeNode node = new TreeNode(nodeID, objData);

			// m_htCreatedNodes is used as a set; only its keys matter.
			m_htCreatedNodes.Add(node, null);
			m_htCreatedNodesID.Add(nodeID, node);
			if (objData != null)
			{
				m_htCreatedNodesData.Add(objData, node);
			}

			return node;
		}

		/// <summary>
		/// Retrieves the node with the specified node ID.
		/// </summary>
		/// <param name="nodeID">ID of the node to be retrieved.</param>
		/// <returns>The requested node.</returns>
		public TreeNode GetNode(object nodeID)
		{
			TreeNode node = null;

			if (m_htCreatedNodesID.Contains(nodeID))
			{
				node = (TreeNode)m_htCreatedNodesID[nodeID];
			}

			return node;
		}
		
		/// <summary>
		/// Retrieves the node with the specified user object payload.
		/// </summary>
		/// <param name="objData">User object payload for the requested node.</param>
		/// <returns>The requested node.</returns>
		public TreeNode GetNodeFromData(object objData)
		{
		
			if (objData == null)
			{
				throw new ArgumentNullException("objData");
			}

			TreeNode node = null;

			if (m_htCreatedNodesData.Contains(objData))
			{
				node = (TreeNode)m_htCreatedNodesData[objData];
			}

			return node;
		}

		/// <summary>
		/// Retrieves the node with the specified node ID only if the node is contained in a tree.
		/// </summary>
		/// <param name="nodeID">ID of the node to be retrieved.</param>
		/// <returns>The requested node.</returns>
		public TreeNode GetTreeNode(object nodeID)
		{
			TreeNode node = null;

			if (m_htCreatedNodesID.Contains(nodeID))
			{
				node = (TreeNode)m_htCreatedNodesID[nodeID];
			}

			// If the node was found but it's not in the tree then
			// return null.
			if ((node != null) && (!(m_htTreeNodes.Contains(node))))
			{
				node = null;
			}

			return node;
		}

		/// <summary>
		/// Retrieves the node with the specified user object payload, but only if it's in a tree.
		/// </summary>
		/// <param name="objData">User object payload for the requested node.</param>
		/// <returns>The requested node.</returns>
		public TreeNode GetTreeNodeFromData(object objData)
		{

			if (objData == null)
			{
				throw new ArgumentNullException("objData");
			}

			TreeNode node = null;

			if (m_htCreatedNodesData.Contains(objData))
			{
				node = (TreeNode)m_htCreatedNodesData[objData];
			}

			// If the node was found but it's not in the tree then
			// return null.
			if ((node != null) && (!(m_htTreeNodes.Contains(node))))
			{
				node = null;
			}

			return node;
		}

		/// <summary>
		/// Creates a link between the child and the parent (as long as it is not a duplicate link).
		/// Links are added to the child and the parent nodes so that they can be traversed in either 
		/// direction.
		/// </summary>
		/// <param name="nodeChild">The child node.</param>
		/// <param name="nodeParent">The parent node.</param>
		public void AddLink(TreeNode nodeChild, TreeNode nodeParent)
		{
			AddLink(nodeChild, nodeParent,  LinkTypeT.Child);
		}

		/// <summary>
		/// Creates a link between the child and the parent (as long as it is not a duplicate link).
		/// Links are added to the child and the parent nodes so that they can be traversed in either 
		/// direction.
		/// </summary>
		/// <param name="nodeChild">The child node.</param>
		/// <param name="nodeParent">The parent node.</param>
        /// <param name="linktype">The type of link - child or parent</param>
        /// <returns>The result of adding the link to the node, or -1 if no link between nodes was added.</returns>
        public int AddLink(TreeNode nodeChild, TreeNode nodeParent, LinkTypeT linktype)
		{
			if (nodeChild == null)
			{
				throw new ArgumentNullException("nodeChild");
			}
			if (!(m_htCreatedNodes.Contains(nodeChild)))
			{
				throw new ArgumentException("The child specified is not contained in the tree.", "nodeChild");
			}
			if ((nodeParent != null) && (!(m_htCreatedNodes.Contains(nodeParent))))
			{
				throw new ArgumentException("The parent specified is not contained in the tree.", "nodeParent");
			}

			// A null parent is a request to make the child a root. Asking again for an existing
			// root is a no-op and returns -1.
			if ((nodeParent == null) && (m_htRootNodes.Contains(nodeChild)))
			{
				return -1;
				// Root node already set - nothing else to do.
			}

			// A node that already has a place in the tree, as a child or as a parent, cannot be
			// turned into a root by a null parent.
			if ((nodeParent == null) && (m_htTreeNodes.Contains(nodeChild)))
			{
				throw new ArgumentException("Nodes already contained in the tree cannot be made into root nodes.", "nodeParent");
			}

			int nAddLinkPosition = -1;

			// Add the child/parent relationship which details this into the tree.
			if (nodeParent == null)
			{
				// A root entry adds no link to any node, so the returned position stays -1.
				m_htRootNodes.Add(nodeChild, null);
			}
			else
			{
				// The link is stored on the child for a Parent link and on the parent otherwise.
				// The returned position is whatever TreeNode.AddLink reports for that node.
				if (linktype  == LinkTypeT.Parent)
				{
					nAddLinkPosition = nodeChild.AddLink(nodeParent, linktype);
				}
				else
				{
					nAddLinkPosition = nodeParent.AddLink(nodeChild, linktype);
				}
			}

			// Add the child node to the tree nodes.
			if (!(m_htTreeNodes.Contains(nodeChild)))
			{
				m_htTreeNodes.Add(nodeChild, null);
			}

			// If this is not a top level link then remove the child from
			// the root nodes.
			if ((nodeParent != null) && (m_htRootNodes.Contains(nodeChild)))
			{
				m_htRootNodes.Remove(nodeChild);
			}

			// A parent seen for the first time is entered into the tree as a root. If it later
			// gets a parent of its own, the root removal above takes it out again. For example,
			// AddLink(B, A) makes A a root, then AddLink(A, R) removes A from the roots and makes
			// R the root.
			if ((nodeParent != null) && (!(m_htTreeNodes.Contains(nodeParent))))
			{
				m_htTreeNodes.Add(nodeParent, null);
				m_htRootNodes.Add(nodeParent, null);
			}
            return nAddLinkPosition;
		}

		/// <summary>
		/// Pre-order traverses the entire tree.
		/// </summary>
		public void PreOrderTraverse()
		{
			PreOrderTraverse(null, null, false);
		}

		/// <summary>
		/// Pre-order traverses the subtree containing the specified node ID.
		/// </summary>
		/// <param name="nodeID">
		/// The root of the subtree to traverse.
		/// If this is a null value, the entire tree is traversed.
		/// </param>
		public void PreOrderTraverse(object nodeID)
		{
			PreOrderTraverse(nodeID, null, false);
		}

		/// <summary>
		/// Pre-order traverses the subtree containing the specified node ID.
		/// </summary>
		/// <param name="nodeID">
		/// The root of the subtree to traverse.
		/// If this is a null value, the entire tree is traversed.
		/// </param>
		/// <param name="objData">Data to be passed to the event handlers.</param>
		public void PreOrderTraverse(object nodeID, object objData)
		{
			PreOrderTraverse(nodeID, objData, false);
		}

		/// <summary>
		/// Pre-order traverses the subtree containing the specified node ID.
		/// </summary>
		/// <param name="nodeID">
		/// The root of the subtree to traverse.
		/// If this is a null value, the entire tree is traversed.
		/// </param>
		/// <param name="objData">Data to be passed to the event handlers.</param>
		/// <param name="bOnlySendEventOnce">When set to true the first node raised for the
		/// subtree will have events generated when it is visited and when it has been
		/// visited.  Subsequent nodes with the same TreeNode object will have events raised
		/// with the visiting event only.</param>
		public void PreOrderTraverse(object nodeID, object objData, bool bOnlySendEventOnce)
		{
			TreeNode node = null;

			// Find the requested node.
			if ((nodeID != null) && (m_htCreatedNodesID.Contains(nodeID)))
			{
				node = (TreeNode)m_htCreatedNodesID[nodeID];
			}

			// Check that the node was found.
			if ((node != null) || (nodeID == null))
			{

				// Traverse the node.
				PreOrderTraverse(node, objData, bOnlySendEventOnce);
			}
		}

		/// <summary>
		/// Pre-order traverses the subtree of the provided node.
		/// </summary>
		/// <param name="nodeSubTreeRoot">
		/// The root of the subtree to traverse.
		/// </param>
		/// <param name="objData">Data to be passed to the event handlers.</param>
		public void PreOrderTraverse(TreeNode nodeSubTreeRoot, object objData)
		{
			DoPreOrderTraverse(nodeSubTreeRoot, true, false, objData);
		}

		/// <summary>
		/// Pre-order traverses the subtree of the provided node.
		/// </summary>
		/// <param name="nodeSubTreeRoot">
		/// The root of the subtree to traverse.
		/// If this is a null value, the entire tree is traversed.
		/// </param>
		/// <param name="objData">Data to be passed to the event handlers.</param>
		/// <param name="bOnlySendEventOnce">When set to true the first node raised for the
		/// subtree will have events generated when it is visited and when it has been
		/// visited.  Subsequent nodes with the same TreeNode object will have events raised
		/// with the visiting event only.</param>
		public void PreOrderTraverse(TreeNode nodeSubTreeRoot, object objData, bool bOnlySendEventOnce)
		{

			// Check if the node is null.  If so then traverse the entire tree.
			if (nodeSubTreeRoot == null)
			{
				// Roots are visited in Hashtable enumeration order, not insertion order. A node
				// reachable through several parents is visited once per path unless
				// bOnlySendEventOnce is set.
				IDictionaryEnumerator idRootNodes = m_htRootNodes.GetEnumerator();
				while (idRootNodes.MoveNext())
				{
					TreeNode rootNode = (TreeNode)idRootNodes.Key;

					DoPreOrderTraverse(rootNode, true, bOnlySendEventOnce, objData);
				}
			}
			else
			{
				DoPreOrderTraverse(nodeSubTreeRoot, true, bOnlySendEventOnce, objData);
			}
		}

		/// <summary>
		/// Checks whether the specified child node is a descendent of the specified node.
		/// </summary>
		/// <param name="childID">ID of the node to check whether it is a child of the parent node.</param>
		/// <param name="parentID">ID of the node to check whether the child is a descendent of.</param>
		/// <returns>True if the child is a descendent of the parent node, otherwise false.</returns>
		public bool IsDescendentOf(object childID, object parentID)
		{
			
			// Get the nodes from their IDs.
			TreeNode nodeChild = GetNode(childID);
			TreeNode nodeParent = GetNode(parentID);

			// Check the nodes.
			bool bResult = IsDescendentOf(nodeChild, nodeParent);

			return bResult;
		}

		/// <summary>
		/// Checks whether the specified child node is a descendent of the specified node.
		/// </summary>
		/// <param name="nodeChild">Node to check whether it is a child of the parent node.</param>
		/// <param name="nodeParent">Node to check whether the child is a descendent of.</param>
		/// <returns>True if the child is a descendent of the parent node, otherwise false.</returns>
		public bool IsDescendentOf(TreeNode nodeChild, TreeNode nodeParent)
		{
			if (nodeChild == null)
			{
				throw new ArgumentNullException("nodeChild");
			}
			if (nodeParent == null)
			{
				throw new ArgumentNullException("nodeParent");
			}

			// Check if the parent node provided is in the tree.
			if (!(m_htTreeNodes.Contains(nodeParent)))
			{
				throw new ArgumentException("Node not in the tree.", "nodeParent");
			}

			// Check if the child node provided is in the tree.
			bool bChildInTree = true;
			// A node created by the tree but never linked gives false rather than an error. A node
			// from elsewhere throws.
			if (!(m_htTreeNodes.Contains(nodeChild)))
			{

				// If it's not in the tree but it was created by the tree then
				// it cannot be a descendent because the child has not been
				// added to the tree.
				if (!(m_htCreatedNodes.Contains(nodeChild)))
				{

					// Child not in tree and not created by tree - invalid node.
					throw new ArgumentException("Node was not created by the tree.", "nodeChild");
				}
				else
				{
					bChildInTree = false;
				}
			}

			// Reset the flag in case we've called this before.
			m_bIsDescendent = false;

			// If the child node is the same as the parent node then we
			// know it is not a descendent.  Check that the nodes are not
			// equal.
			if ((bChildInTree) && (nodeParent != nodeChild))
			{

				// The handler reports back through m_nodeCheckIfDescendent and m_bIsDescendent, so
				// both must be set before the traversal and the result read from the flag
				// afterwards.
				try
				{
					// Save the node we're checking for.
					m_nodeCheckIfDescendent = nodeChild;

					// Start traversal and check for descendency.
					InternalVisitingNode += new VisitingNodeEventHandler(CheckIsDescendentOf);
					// External events are off, so listeners of VisitingNode and the other public
					// events see nothing from this check. The walk stops at the first match.
					DoPreOrderTraverse(nodeParent, false, false, null);
				}
				catch (Exception ex)
				{
					// An exception is logged and not rethrown, so the method returns whatever the
					// flag held when the walk failed.
					TraceFormat.Exception("Failed to find the descendent of a node.", ex);
				}
				finally
				{
					// Return the handlers.
					InternalVisitingNode -= new VisitingNodeEventHandler(CheckIsDescendentOf);
				}
			}
			// Return the result.
			return m_bIsDescendent;
		}

		/// <summary>
		/// Checks whether the specified child node is a child of the specified node.
		/// </summary>
		/// <param name="childID">ID of the node to check whether it is a child of the parent node.</param>
		/// <param name="parentID">ID of the node to check whether the child is a child of.</param>
		/// <returns>True if the child is a child of the parent node, otherwise false.</returns>
		public bool IsChildOf(object childID, object parentID)
		{
			
			// Get the nodes from their IDs.
			TreeNode nodeChild = GetNode(childID);
			TreeNode nodeParent = GetNode(parentID);

			// Check the nodes.
			bool bResult = IsChildOf(nodeChild, nodeParent);

			return bResult;
		}

		/// <summary>
		/// Checks whether the specified child node is a child of the specified node.
		/// </summary>
		/// <param name="nodeChild">Node to check whether it is a child of the parent node.</param>
		/// <param name="nodeParent">Node to check whether the child is a child of.</param>
		/// <returns>True if the child is a child of the parent node, otherwise false.</returns>
		public bool IsChildOf(TreeNode nodeChild, TreeNode nodeParent)
		{
			if (nodeChild == null)
			{
				throw new ArgumentNullException("nodeChild");
			}
			if (nodeParent == null)
			{
				throw new ArgumentNullException("nodeParent");
			}

			// Check if the parent node provided is in the tree.
			if (!(m_htTreeNodes.Contains(nodeParent)))
			{
				throw new ArgumentException("Node not in the tree.", "nodeParent");
			}

			// Check if the child node provided is in the tree.
			bool bChildInTree = true;
			if (!(m_htTreeNodes.Contains(nodeChild)))
			{

				// If it's not in the tree but it was created by the tree then
				// it cannot be a child because the child has not been
				// added to the tree.
				if (!(m_htCreatedNodes.Contains(nodeChild)))
				{
					// Child not in tree and not created by tree - invalid node.
					throw new ArgumentException("Node was not created by the tree.", "nodeChild");
				}
				else
				{
					bChildInTree = false;
				}
			}

			bool bIsChild = false;

			// If the child node is the same as the parent node then we
			// know it is not a child.  Check that the nodes are not
			// equal.
			if ((bChildInTree) && (nodeParent != nodeChild))
			{
				// Check the node's links.
				bIsChild = nodeChild.IsChildOf(nodeParent);
			}
			// Return the result.
			return bIsChild;
		}

		/// <summary>
		/// Walks the tree and writes all the information it can about the nodes within the tree.
		/// </summary>
		/// <param name="nodeSubTreeRoot">
		/// The root of the tree to dump.  If null the entire tree will be dumped.
		/// </param>
		public void DumpTree(TreeNode nodeSubTreeRoot)
		{

			// Check that tracing for verbose is on before going in here because it could potentially
			// produce a lot of data.
			if (TraceFormat.TraceVerbose)
			{
		
				// Check that the node, if given, is in the tree.
				if ((nodeSubTreeRoot != null) && (!(m_htTreeNodes.Contains(nodeSubTreeRoot))))
				{
					throw new ArgumentException("The node specified is not in the tree.", "nodeSubTreeRoot");
				}

				try
				{
					// Hook up the event handlers.
					InternalVisitingNode += new VisitingNodeEventHandler(DumpNode);

					// Check if the node is null.  If so then traverse the entire tree.
					if (nodeSubTreeRoot == null)
					{
						IDictionaryEnumerator idRootNodes = m_htRootNodes.GetEnumerator();
						TraceFormat.Verbose("Start of tree dump for entire tree.  Number of root nodes [" + m_htRootNodes.Count + "]", "TreeDump");
						while (idRootNodes.MoveNext())
						{
							TreeNode rootNode = (TreeNode)idRootNodes.Key;

							// Internal-only events, so public listeners are not notified during a
							// dump.
							DoPreOrderTraverse(rootNode, false, false, null);
						}
						TraceFormat.Verbose("Number of root nodes [" + m_htRootNodes.Count + "]", "TreeDump");
						TraceFormat.Verbose("Number of nodes in tree [" + m_htTreeNodes.Count + "]", "TreeDump");
						TraceFormat.Verbose("End of tree dump for entire tree.", "TreeDump");
					}
					else
					{
						TraceFormat.Verbose("Start of tree dump for node [" + nodeSubTreeRoot.ToString() + "]", "TreeDump");
						DoPreOrderTraverse(nodeSubTreeRoot, false, false, null);
						TraceFormat.Verbose("End of tree dump for node [" + nodeSubTreeRoot.ToString() + "]", "TreeDump");
					}
				}
				catch (Exception ex)
				{
					// Failures are logged and swallowed, so a dump never throws except for the
					// argument check above.
					TraceFormat.Exception("Unable to dump the tree.", ex);
				}
				finally
				{
					// Return the event handlers.
					InternalVisitingNode -= new VisitingNodeEventHandler(DumpNode);
				}
			}

		}

		/// <summary>
		/// Clears all the nodes in the tree and resets it to an origin state.
		/// </summary>
		public void Clear()
		{
			Initialize(m_nOptimalNodeCount);
		}

		/// <summary>
		/// Clears all the nodes in the tree and resets it to an origin state.
		/// </summary>
		/// <param name="nNodeCount">The optimal number of nodes to use.</param>
		public void Clear(int nNodeCount)
		{
			Initialize(nNodeCount);
		}

		/// <summary>
		/// Initializes the tree as an empty tree.
		/// </summary>
		/// <param name="nNodeCount">The optimal number of nodes to use.</param>
		private void Initialize(int nNodeCount)
		{
			// The root table uses the default capacity; only the node tables are presized with
			// nNodeCount.
			m_htRootNodes = new Hashtable();
			m_htCreatedNodes = new Hashtable(nNodeCount);
			m_htCreatedNodesData = new Hashtable(nNodeCount);
			m_htCreatedNodesID = new Hashtable(nNodeCount);
			m_htTreeNodes = new Hashtable(nNodeCount);
		}
  
		
		/// <summary>
		/// Does a pre-order traverse with the specified node as the root of the tree.
		/// </summary>
		/// <param name="nodeSubTreeRoot">Root of the subtree to traverse.</param>
		/// <param name="bRaiseExternalEvents">
		/// Whether to raise external events (VisitingNode, VisitedNode, VisitingParent and VisitedParent).
		/// True means to raise external events.
		/// </param>
		/// <param name="bOnlySendEventOnce">Whether to send events only once for each node.</param>
		/// <param name="objData">Additional data to pass to the event sink.</param>
		private void DoPreOrderTraverse(TreeNode nodeSubTreeRoot, bool bRaiseExternalEvents, bool bOnlySendEventOnce, object objData)
		{

			// Check the parameters.
			if (nodeSubTreeRoot == null)
			{
				throw new ArgumentNullException("nodeSubTreeRoot");
			}
			// Traversal starts only from nodes placed in the tree. A created but unlinked node
			// throws here.
			if (!(m_htTreeNodes.Contains(nodeSubTreeRoot)))
			{
				throw new ArgumentException("Node is not contained in the tree.", "nodeSubTreeRoot");
			}

			// Create the stack to hold the parents for traversing.
			Stack nodeStack = new Stack(c_nTraverseStackDepth);

			// Create the hashtable to hold the nodes if it is indicated that we should only
			// raise events once per node.
			Hashtable htVisitedNodes = null;
			if (bOnlySendEventOnce)
			{
				htVisitedNodes = new Hashtable();
			}

			bool bPopNode = false;
			// The walk is iterative rather than recursive. nodeStack holds the ancestors of the
			// current node along the path taken, parent is the top of that path, and bPopNode
			// tells whether the loop just came back up to the current node (take its next child)
			// or arrived at it for the first time (raise visiting events and take its first
			// child).
			TreeNode node = nodeSubTreeRoot;
			TreeNode parent = null;
			int nLevel = 0;
			bool bStoppingTraversal = false;

			// Continue walking the tree until there are no more nodes to walk.
			while (node != null)
			{
				TreeNode nextNode = null;

				if (!(bPopNode))
				{

					// Create the traversal event data to be pass to the event sinks.
					TraversalEventArgs e = new TraversalEventArgs(node, parent, nLevel, objData);

					// Check that we are not only sending the events once for a node or that
					// we are and it is the first time we've seen the node.
					if (!(bOnlySendEventOnce) || ((bOnlySendEventOnce) && !(htVisitedNodes.Contains(node))))
					{

						// Raise the internal event.
						OnInternalVisitingNode(e);

						// Check if external events should completed.
						if (bRaiseExternalEvents)
						{

							// Check if this is a node that has a child - raise the visiting parent event.
							if (node.ChildCount > 0)
							{
								OnVisitingParent(e);
							}

							// Raise the visiting node event for the parent.
							OnVisitingNode(e);
						}

						// Create an entry in the hashtable to indicate that the node has been visited.
						// We don't need to check the existing value since we know we wouldn't be here if
						// it was already there.
						if (bOnlySendEventOnce)
						{
							// The value records how far the events for this node have got. False
							// means the visiting events were raised; true means the visited events
							// were raised too. The visited branch checks for false, so each node
							// gets exactly one visiting/visited pair even when several parents
							// lead to it.
							htVisitedNodes[node] = false;
						}
					}

					// Get the first child of the current node.
					nextNode = node.FirstChild;

					// If we have raised events before and we cancelled progress then
					// we don't want to have to redo the callbacks for them, so we
					// should just drop out.
					if ((e.StopTraversing) || (e.SkipSubtree))
					{
						bStoppingTraversal = e.StopTraversing;
						nextNode = null;
					}
				}
				else
				{
					// We're going back from whence we came, figure out which node (if any).
					nextNode = node.NextChild;
				}

				// We've visited the child node, reset the flag.
				bPopNode = false;

				// Check if we have another child node to visit.
				if (nextNode != null)
				{

					// Push the current node onto the stack so that we can get back to it.
					nodeStack.Push(node);

					// The current node is the parent of the child node that we'll now visit.
					parent = node;

					// Set the current node to the next child node.
					node = nextNode;

					// We have gone down to a child, increment the level.
					nLevel++;
				}
				else
				{

                    if (bRaiseExternalEvents && !bStoppingTraversal)
                    {

                        // Check that we are not only sending the events once for a node or that
                        // we are and it is the first time we've seen the node.
                        if (!(bOnlySendEventOnce) || 
                            ((bOnlySendEventOnce) && 
                            (htVisitedNodes.Contains(node) && (!(bool)htVisitedNodes[node]))))
                        {
                            
                            // Create the traversal event data to be pass to the event sinks.
                            TraversalEventArgs e = new TraversalEventArgs(node, parent, nLevel, objData);

                            // Check if this is a node that has a child - raise the visited parent event.
                            if (node.ChildCount > 0)
                            {
                                OnVisitedParent(e);
                            }

                            // Raise the visited node event for the parent.
                            OnVisitedNode(e);

                            // Mark the entry in the hashtable to indicate that the visited
                            // events have been raised for the node.
                            if (bOnlySendEventOnce)
                            {
                                htVisitedNodes[node] = true;
                            }
						}
					}

					// Return to parent node (if any).
					if ((nodeStack.Count > 0) && (!bStoppingTraversal))
					{

						// Pop the node off the stack.
						node = (TreeNode)nodeStack.Pop();

						// Get the parent of the node.
						if (nodeStack.Count > 0)
						{
							// After the pop, the stack holds the ancestors of the restored node,
							// so its parent on this path is the new top. The stack is empty when
							// the restored node is the subtree root.
							parent = (TreeNode)nodeStack.Peek();
						}
						else
						{
							parent = null;
						}

						// We have gone back to a parent, decrement the level.
						nLevel--;
					}
					else
					{
						// No parents to go back to.
						node = null;
					}
					
					// Set the flag to indicate we should not have to visit this node because we're
					// going back up the tree.
					bPopNode = true;
				}
			}

		}

		/// <summary>
		/// Checks that the specified node is in the tree and traverses its subtree.
		/// </summary>
		/// <param name="nodeSubTreeRoot">The node to use as the root for the tree traversal.</param>
		private void RemoveOrphansFromSubtree(TreeNode nodeSubTreeRoot)
		{

			// Check the parameters.
			if (nodeSubTreeRoot == null)
			{
				throw new ArgumentNullException("nodeSubTreeRoot");
			}
			if (!(m_htTreeNodes.Contains(nodeSubTreeRoot)))
			{
				throw new ArgumentException("Node is not contained in the tree.", "nodeSubTreeRoot");
			}

			// Traverse the tree and check all the nodes.
			DoPreOrderTraverse(nodeSubTreeRoot, false, false, null);

		}

		/// <summary>
		/// Called when the node is being visited by the tree.
		/// </summary>
		/// <param name="e">Information about the node visited.</param>
		protected virtual void OnVisitingNode(TraversalEventArgs e)
		{
			if (VisitingNode != null)
			{
				VisitingNode(this, e);
			}
		}

		/// <summary>
		/// Called when the node has been visited by the tree.
		/// </summary>
		/// <param name="e">Information about the node visited.</param>
		protected virtual void OnVisitedNode(TraversalEventArgs e)
		{
			if (VisitedNode != null)
			{
				VisitedNode(this, e);
			}
		}

		/// <summary>
		/// Called when the parent of the node is about to be visited by the tree.
		/// This only occurs for nodes that have a child.
		/// </summary>
		/// <param name="e">Information about the node visited.</param>
		protected virtual void OnVisitingParent(TraversalEventArgs e)
		{
			if (VisitingParent != null)
			{
				VisitingParent(this, e);
			}
		}

		/// <summary>
		/// Called when the parent of the node has been visited by the tree.
		/// This only occurs for nodes that have a child.
		/// </summary>
		/// <param name="e">Information about the node visited.</param>
		protected virtual void OnVisitedParent(TraversalEventArgs e)
		{
			if (VisitedParent != null)
			{
				VisitedParent(this, e);
			}
		}

		/// <summary>
		/// Called when the node is being visited by the tree.
		/// </summary>
		/// <param name="e">Information about the node visited.</param>
		protected virtual void OnInternalVisitingNode(TraversalEventArgs e)
		{
			if (InternalVisitingNode != null)
			{
				InternalVisitingNode(this, e);
			}
		}

		/// <summary>
		/// Retrieves the root corresponding with the requested index in the root list.
		/// Indexes are zero-based.
		/// </summary>
		/// <param name="nIndex">Index of the root to return.</param>
		/// <returns>TreeNode of the root node in the requested index.</returns>
		private TreeNode GetRootNode(int nIndex)
		{
			TreeNode node = null;

			// Check that the root node they've asked for exists.
			int nRootCount = m_htRootNodes.Count;
			// The root index follows Hashtable enumeration order, so it need not match the order
			// in which roots were added. Reaching index n walks n entries.
			if ((nIndex < 0) || (nIndex >= nRootCount))
			{
				throw new ArgumentOutOfRangeException("nIndex", nIndex, "The root index requested does not exist.");
			}

			// Reset the number of roots we've seen so far.
			IDictionaryEnumerator id = m_htRootNodes.GetEnumerator();
			// The range check above guarantees at least nIndex + 1 entries, so every MoveNext here
			// succeeds.
			id.MoveNext();
			// We need to move to the root requested.
			for (int n = 0; n < nIndex; n++)
			{
				id.MoveNext();
			}

			node = (TreeNode)id.Key;

			return node;
		}
		/// <summary>
		/// The arguments used by funciton that get fired when a node is traversed.
		/// </summary>
		public class TraversalEventArgs : EventArgs
		{
			/// <summary>
			/// Node being traversed.
			/// </summary>
			private TreeNode m_node;

			/// <summary>
			/// Parent of the node being traversed.
			/// </summary>
			private TreeNode m_nodeParent;

			/// <summary>
			/// Whether this node's child tree should be skipped in the traversal.
			/// </summary>
			private bool m_bSkipSubtree;
			
			/// <summary>
			/// Whether the traversal should stop.
			/// </summary>
			private bool m_bStopTraversing;

			/// <summary>
			/// Level of the node being traversed.  Level is relative to
			/// the root node being traversed so the root node will have
			/// a level of 0.
			/// </summary>
			private int m_nLevel = -1;

			/// <summary>
			/// Data to be passed from the pre-order traversal start up to the called handler.
			/// </summary>
			private object m_objData;

			/// <summary>
			/// Creates a new node traversal event arguments object.
			/// </summary>
			public TraversalEventArgs(
				TreeNode node, TreeNode nodeParent, int nLevel, object objData)
			{
				this.m_node = node;
				this.m_nodeParent = nodeParent;
				this.m_nLevel = nLevel;
				this.m_objData = objData;
			}

			/// <summary>
			/// Retrieves the node being traversed.
			/// </summary>
			public TreeNode Node
			{
				get
				{
					return m_node;
				}
			}
			/// <summary>
			/// Retrieves the parent of the node being traversed.
			/// </summary>
			public TreeNode NodeParent
			{
				get
				{
					return m_nodeParent;
				}
			}
			/// <summary>
			/// Retrieves the level of the node being traversed.
			/// </summary>
			public int Level
			{
				get
				{
					return m_nLevel;
				}
			}

			/// <summary>
			/// Retrieves the data object passed from the traversal start up.
			/// </summary>
			public object Data
			{
				get
				{
					return m_objData;
				}
			}

			/// <summary>
			/// Sets or gets whether the node's child tree should be skipped in the traversal.
			/// </summary>
			public bool SkipSubtree
			{
				get
				{
					return m_bSkipSubtree;
				}
				set
				{
					m_bSkipSubtree = value;
				}
			}

			/// <summary>
			/// Sets or gets whether the entire traversal should stop.
			/// </summary>
			public bool StopTraversing
			{
				get
				{
					return m_bStopTraversing;
				}
				set
				{
					m_bStopTraversing = value;
				}
			}
		}

		public delegate void VisitedNodeEventHandler(object sender, TraversalEventArgs e);
		public delegate void VisitedParentEventHandler(object sender, TraversalEventArgs e);
		public delegate void VisitingNodeEventHandler(object sender, TraversalEventArgs e);
		public delegate void VisitingParentEventHandler(object sender, TraversalEventArgs e);
	}
}
