using ZalneZa.Common.Application;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;
using System;
using System.Collections.Generic;

namespace AlnoLix.Tree 
{
        /// <summary>
        /// Class DashboardWidgetNetworkNodes.
	/// @version Framework Version
	/// @stereotype collection
	/// </summary>
	public class DashboardWidgetNetworkNodes : DataCollectionBase<DashboardWidgetNetworkNode>
	{

		/// <summary>
		/// Initializes a new instance of the <see cref="DashboardWidgetNetworkNodes"/> class.
		/// </summary>
		protected internal DashboardWidgetNetworkNodes(DataObjectBase Parent, bool ReadOnly)
			: base(Parent, ReadOnly)
		{
		}

		/// <summary>
		/// Rummages the trashcan.
		/// </summary>
		/// <returns>DashboardWidgetNetworkNodes.</returns>
		public DashboardWidgetNetworkNodes RummageTrashcan()
		{
			// Reject the call if the collection's timestamp check fails, before any trash is read.
			CheckTimeStamp();
			OnAccess();
			// The result is a detached, read-only collection with no parent, so members found here
			// cannot be added to it or edited through it.
			DashboardWidgetNetworkNodes result = new DashboardWidgetNetworkNodes(null, true);
			result.IsTrash = true;
			// The trash collection shares this collection's root, so its factory and cache resolve
			// the same objects.
			result.Root(Root());
			// Copying the where clause keeps a database refresh of the trash scoped to the same
			// rows as this collection.
			result.WhereClause = WhereClause;

			// Entries already held in the trash can are served first, and null values are skipped
			// so the dictionary never holds nulls.
			foreach (KeyValuePair<Guid, DashboardWidgetNetworkNode> keyvalue in TrashCan)
			{
				if (keyvalue.Value != null)
				{
					result.InnerDictionary.Add(keyvalue.Value.Identification(), keyvalue.Value);
				}
			}

			// The database is queried only when the in-memory trash can gave nothing; its results
			// are then stored back into TrashCan for later calls.
			if (result.Count == 0)
			{
				try
				{
					result.Refresh(true);
					foreach (DashboardWidgetNetworkNode member in result)
					{
						TrashCan[member.Identification()] = member;
					}
				}
				catch (Exception e)
				{
					// A failed refresh is logged, not thrown, so the caller sees the same null as
					// for an empty trash.
					ApplicationContext.Log.Error(GetType(), e, ((string)(null)));
				}
			}

			// Null, never an empty collection, means there is nothing to restore.
			if (result.Count == 0)
			{
				return null;
			}

			return result;
		}

		/// <summary>
		/// Gets the name of the object type.
		/// </summary>
		/// <returns>System.String.</returns>
		public override string ObjectType()
		{
			return "DashboardWidgetNetworkNode";
		}

		/// <summary>
		/// Identifications the column.
		/// </summary>
		/// <returns>System.String.</returns>
		internal override string IdentificationColumn()
		{
			return "ID";
		}

		/// <summary>
		/// Determines whether this instance is sso member.
		/// </summary>
		/// <returns><c>true</c> if this instance is sso member; otherwise, <c>false</c>.</returns>
		internal override bool IsSsoMember()
		{
			return false;
		}

		/// <summary>
		/// Multiples the parent type.
		/// </summary>
		/// <returns>true</returns>
		internal sealed override bool MultipleParentType()
		{
			return true;
		}

                /// <summary>
		/// Supported properties
		/// </summary>
                /// <returns></returns>
		internal override bool CheckoutEnabled()
		{
			return true;
		}


		/// <summary>
		/// Gets the parent.
		/// </summary>
		/// <value>The parent.</value>
		internal new DataObjectBase Parent
		{
			get
			{
				return ParentObject;
			}
		}


		#region Collection Methods

		
		/// <summary>
		/// Creates a member of the collection from the specified datarow.
		/// </summary>
		/// <param name="dr">The datarow.</param>
		/// <returns></returns>
		protected internal override DashboardWidgetNetworkNode CreateMember(System.Data.DataRow dr)
		{
			// Throws if the ID column is missing or is not a GUID string; that failure is not
			// caught here.
			Guid id = new Guid(dr[this.IdentificationColumn()].ToString());
			DashboardWidgetNetworkNode node = this.Root().Factory.CreateDashboardWidgetNetworkNode(id, this, IsReadOnly);
			
			// A member that is already valid or checked out keeps its in-memory state, so local
			// edits are not overwritten by the row.
			if ((node != null) && (!node.IsValid) && (!node.IsCheckedout))
			{
				node.Refresh(dr);
			}

			// A missing or non-numeric StampStatus column is swallowed, and PostInitialize is then
			// skipped for that node. A null node also ends up here, through the
			// NullReferenceException, and null is returned.
			try
			{
				EObjectStatus statusfromdb = (AlnoLix.ServerAPI.Database.EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
				node.InitStatus(statusfromdb, false);
				node.PostInitialize();
			}
			catch (Exception)
			{
			}

			return node;
		}

		/// <summary>
		/// Adds to this instance.
		/// </summary>
		/// <returns><see cref="DashboardWidgetNetworkNode" />.</returns>
		public DashboardWidgetNetworkNode Add()
		{
			return Add(Guid.NewGuid());
		}

		/// <summary>
		/// Adds to this instance.
		/// </summary>
		/// <returns><see cref="DashboardWidgetNetworkNode" />.</returns>
		public DashboardWidgetNetworkNode Add(Guid id)
		{
			// Checked before the read-only test, so access rules apply even when the add is then
			// refused.
			OnAccess();
			DashboardWidgetNetworkNode newitem = null;

			if (!IsReadOnly)
			{
				DashboardWidgetNetworkNode tmp = this.Root().Factory.CreateDashboardWidgetNetworkNode(id, this, IsReadOnly);
				if (tmp != null)
				{
					// Marking the node Inserted makes it count as new, so it is inserted on the
					// next update.
					tmp.InitStatus(EObjectStatus.Inserted, true);
					// The parent reference is set from whichever of the two parent types owns this
					// collection; with any other parent it is left unset.
					if (ParentObject is DashboardWidgetNetwork) { tmp.DashboardWidgetNetwork = (DashboardWidgetNetwork)ParentObject; }
					if (ParentObject is DashboardWidget) { tmp.DashboardWidget = (DashboardWidget)ParentObject; }
					tmp.PostInitialize();
					AddMemberToCollection(tmp);
					newitem = tmp;
				}
			}
			else
			{
				throw new CollectionIsReadOnlyException(ObjectType());
			}
			return newitem;
		}
		#endregion

				
	}
}
