using System;
using System.Data;
using System.Collections;
using Ixritra.PM.Diagnostics;

namespace Ixritra.PM.Collections
{
	/// <summary>
	/// The DataViewTree class is used to create tree object from a DataView.
	/// </summary>
	public class DataViewTree : Ixritra.PM.Collections.Tree
	{

		/// <summary>
		/// Callback method called when a node is being created in the tree.
		/// </summary>
		public delegate void UpdateNodeDataCallback(ref object nodeData, int nodeRowIndex, DataRowView nodeRow, int linkRowIndex, DataRowView linkRow);

		/// <summary>
		/// Initializes a new tree object.
		/// </summary>
		public DataViewTree() : base()
		{

		}

		/// <summary>
		/// Initializes a new tree object.
		/// </summary>
		public DataViewTree(int nodeCount) : base(nodeCount)
		{

		}

		/// <summary>
		/// Creates a tree from a data view.
		/// </summary>
		/// <param name="linkView">
		/// This is a data view which indicates the links so it must contain
		/// a child column and parent column (looks just like a typical foreign
		/// key linking).
		/// </param>
		/// <param name="childIDColumnName">Name of the column containing the child ID.</param>
		/// <param name="parentIDColumnName">Name of the column containing the parent ID.</param>
		/// <param name="nodeView">
		/// This should enumerate all nodes in the hierarchy.
		/// </param>
		/// <param name="nodeIDColumnName">Name of the column containing the node ID.</param>
		public void CreateTree(DataView linkView, string childIDColumnName, string parentIDColumnName, DataView nodeView, string nodeIDColumnName)
		{
			CreateTree(linkView, childIDColumnName, parentIDColumnName, nodeView, nodeIDColumnName, null);
		}

		/// <summary>
		/// Creates a tree from a data view.
		/// </summary>
		/// <param name="linkView">
		/// This is a data view which indicates the links so it must contain
		/// a child column and parent column (looks just like a typical foreign
		/// key linking).
		/// </param>
		/// <param name="childIDColumnName">Name of the column containing the child ID.</param>
		/// <param name="parentIDColumnName">Name of the column containing the parent ID.</param>
		/// <param name="nodeView">
		/// This should enumerate all nodes in the hierarchy.
		/// </param>
		/// <param name="nodeIDColumnName">Name of the column containing the node ID.</param>
		/// <param name="updateNodeDataMethod">
		/// This method will be called immediately before a node is created so that
		/// a specific object payload can be specified for the node.  It is also
		/// called again for each further link in which an already created node appears.
		/// Objects passed must not be null.
		/// </param>
		public void CreateTree(
			DataView linkView, string childIDColumnName, string parentIDColumnName,
			DataView nodeView, string nodeIDColumnName, UpdateNodeDataCallback updateNodeDataMethod)
		{

			try
			{

				// Check the parameters
				if (linkView == null)
				{
					throw new ArgumentNullException("linkView");
				}
				if ((childIDColumnName == null) || (childIDColumnName == string.Empty))
				{
					throw new ArgumentOutOfRangeException("childIDColumnName", childIDColumnName, "Value must not be null or empty.");
				}
				if ((parentIDColumnName == null) || (parentIDColumnName == string.Empty))
				{
					throw new ArgumentOutOfRangeException("parentIDColumnName", parentIDColumnName, "Value must not be null or empty.");
				}
				if (nodeView == null)
				{
					throw new ArgumentNullException("nodeView");
				}
				if ((nodeIDColumnName == null) || (nodeIDColumnName == string.Empty))
				{
					throw new ArgumentOutOfRangeException("nodeIDColumnName", nodeIDColumnName, "Value must not be null or empty.");
				}

				// Clear out any existing data in the tree.
				Clear();

				int nNodeCreatedCount = 0;

				// Create a hashtable to hold the objects created for each node.
				Hashtable htCreatedUserObjects = new Hashtable(nodeView.Count);

				// Create a hashtable to map each node ID to its row index in the node view.
				Hashtable htNodeRows = new Hashtable(nodeView.Count);

				// Walk through all the rows in the nodeView recording the row of each node.
				int nNodeCount = nodeView.Count;
				for (int nRowIndex = 0; nRowIndex < nNodeCount; nRowIndex++)
				{
					object objNodeID = nodeView[nRowIndex][nodeIDColumnName];

					// Hashtable.Add throws on a repeated node ID, so every row of the node view
					// must have a distinct ID.
					htNodeRows.Add(objNodeID, nRowIndex);
				}

				// Walk through all the rows in the link view adding the links to the tree.
				int nLinkCount = linkView.Count;
				for (int nLinkIndex = 0; nLinkIndex < nLinkCount; nLinkIndex++)
				{
					DataRowView rowSource = linkView[nLinkIndex];

					// Links with a DBNull parent are skipped. Their child, if no other link names
					// it, is added as a root in the orphan pass.
					if (rowSource[parentIDColumnName] != DBNull.Value)
					{
						object objChildID = rowSource[childIDColumnName];
						object objParentID = rowSource[parentIDColumnName];

						// A link whose parent ID is absent from the node view is ignored entirely,
						// child included.
						if (htNodeRows.Contains(objParentID))
						{
							object objNodeData = null;
							TreeNode node = null;
							int nNodeIndex = (int)htNodeRows[objParentID];
							DataRowView rowNode = nodeView[nNodeIndex];
							if (htCreatedUserObjects.Contains(objParentID))
							{
								if (updateNodeDataMethod != null)
								{
									objNodeData = htCreatedUserObjects[objParentID];
									// For a node that already exists, the callback is called again
									// for each further link with the stored object, which it may
									// change in place.
									updateNodeDataMethod(ref objNodeData, nNodeIndex, rowNode, nLinkIndex, rowSource);
									if (objNodeData == null)
									{
										throw new ArgumentException("UpdateNodeDataCallback cannot return a null user object.");
									}
								}

								node = GetNode(objParentID);
							}
							else
							{
								if (updateNodeDataMethod != null)
								{
									updateNodeDataMethod(ref objNodeData, nNodeIndex, rowNode, nLinkIndex, rowSource);
									if (objNodeData == null)
									{
										throw new ArgumentException("UpdateNodeDataCallback cannot return a null user object.");
									}
								}

								node = CreateNode(objParentID, objNodeData);
								nNodeCreatedCount++;
								htCreatedUserObjects.Add(objParentID, objNodeData);
							}

							// The child ID must appear in the node view. Otherwise the lookup
							// returns null and the unboxing cast throws.
							int nChildRowIndex = (int)htNodeRows[objChildID];
							DataRowView rowChildNode = nodeView[nChildRowIndex];
							object objChildNodeData = null;
							TreeNode nodeChild = null;
							if (htCreatedUserObjects.Contains(objChildID))
							{
								if (updateNodeDataMethod != null)
								{
									objChildNodeData = htCreatedUserObjects[objChildID];
									updateNodeDataMethod(ref objChildNodeData, nChildRowIndex, rowChildNode, nLinkIndex, rowSource);
									if (objNodeData == null)
									{
										throw new ArgumentException("UpdateNodeDataCallback cannot return a null user object.");
									}
								}

								nodeChild = GetNode(objChildID);
							}
							else
							{
								if (updateNodeDataMethod != null)
								{
									updateNodeDataMethod(ref objChildNodeData, nChildRowIndex, rowChildNode, nLinkIndex, rowSource);
									if (objNodeData == null)
									{
										throw new ArgumentException("UpdateNodeDataCallback cannot return a null user object.");
									}
								}

								nodeChild = CreateNode(objChildID, objChildNodeData);
								nNodeCreatedCount++;
								htCreatedUserObjects.Add(objChildID, objChildNodeData);
							}

							// The parent is created before the child, so when this link is added
							// the parent that is new to the tree becomes a root.
							AddLink(nodeChild, node);
						}
					}
				}

				// Check if all the nodes have been created.  If they haven't then we need
				// to add them as orphans.
				if (nNodeCreatedCount < nNodeCount)
				{
					for (int nRowIndex = 0; nRowIndex < nNodeCount; nRowIndex++)
					{
						object objNodeID = nodeView[nRowIndex][nodeIDColumnName];
						if (!(htCreatedUserObjects.Contains(objNodeID)))
						{
							// Create the node.
							object objNodeData = null;
							if (updateNodeDataMethod != null)
							{
								// For an orphan there is no link row, so the callback receives a
								// link index of -1 and a null link row.
								updateNodeDataMethod(ref objNodeData, nRowIndex, nodeView[nRowIndex], -1, null);
								if (objNodeData == null)
								{
									throw new ArgumentException("UpdateNodeDataCallback cannot return a null user object.");
								}
							}

							TreeNode node = CreateNode(objNodeID, objNodeData);
							htCreatedUserObjects.Add(objNodeID, node);

							AddLink(node, null);
						}
					}

				}
			}
			catch (Exception ex)
			{
				TraceFormat.Exception("Unable to create tree from DataView.", ex);
				// Rethrowing with throw keeps the original stack trace after logging. The tree may
				// be left partly built.
				throw;
			}
		}
	}
}
