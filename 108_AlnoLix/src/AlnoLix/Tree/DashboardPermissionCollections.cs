#region

using System;
using System.Collections.Generic;
using ZalneZa.Common.Application;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;

#endregion

namespace AlnoLix.Tree
{
	/// <summary>A collection of DashboardUserPermission instances.</summary> 
	public class DashboardUserPermissions : DataCollectionBase<DashboardUserPermission>
	{
		/// <summary>Constructor for collection, not to be used.</summary> 
		protected internal DashboardUserPermissions(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
		{
		}

		/// <summary>
		/// Returns trashcan as a DashboardUserPermissions
		/// </summary> 
		public DashboardUserPermissions RummageTrashcan()
		{
			// Refuses to hand out trash from a collection whose data is out of date; access hooks
			// run before the trash is read.
			CheckTimeStamp();
			OnAccess();
			// create internal DashboardUserPermissions class for initialization from trashhash
			DashboardUserPermissions col = new DashboardUserPermissions(null, true);
			// The copy is read-only and marked as trash so its members cannot be added or edited,
			// only inspected or restored.
			col.IsTrash = true;
			col.Root(Root());
			// The same where clause is used, so a database refresh returns trash for this
			// collection's scope only.
			col.WhereClause = WhereClause;
			foreach (KeyValuePair<Guid, DashboardUserPermission> o in TrashCan)
			{
				// Null trash entries are skipped so the copy holds only real members.
				if (o.Value != null)
					col.InnerDictionary.Add(o.Value.Identification(), o.Value);
			}

			// The database is read only when the in-memory trash is empty; after that the loaded
			// items are cached back into TrashCan.
			if (col.Count == 0)
			{
				try
				{
					col.Refresh(true);
					foreach (DashboardUserPermission o in col)
						TrashCan[o.Identification()] = o;
				}
				catch (Exception e)
				{
					// A failed trash load is logged, not thrown; the caller then gets null as if
					// the trash were empty.
					ApplicationContext.Log.Error(GetType(), e);
				}
			}
			// An empty trash gives null, not an empty collection, so callers must check for null.
			return col.Count == 0 ? null : col;
		}

		public override string ObjectType()
		{
			return "DashboardObjectUserPermission";
		}

		internal override string IdentificationColumn()
		{
			return "ID";
		}

		internal override bool IsSsoMember()
		{
			return false;
		}

		internal override bool MultipleParentType()
		{
			return true;
		}

		internal override bool CheckoutEnabled()
		{
			return true;
		}

		protected internal override DashboardUserPermission CreateMember(System.Data.DataRow dr)
		{
			Guid id = new Guid(dr[IdentificationColumn()].ToString());
			DashboardUserPermission item = Root().Factory.CreateDashboardUserPermission(id, this, IsReadOnly);
			// Rows are copied in only for items the factory did not already hold as valid or
			// checked out, so pending local edits are not overwritten.
			if (item != null && !item.IsValid && !item.IsCheckedout)
				item.Refresh(dr);
			try
			{
				// StampStatus must convert to an integer; if it is missing or not numeric, status
				// and post-initialisation are skipped silently and the item is still returned.
				EObjectStatus status = (EObjectStatus) Convert.ToInt32(dr["StampStatus"]);
				item.InitStatus(status, false);
				item.PostInitialize();
			}
			catch (Exception)
			{
			}
			return item;
		}

		/// <summary>
		/// Create a new DashboardUserPermission and it to this collection.
		/// <para>Throws an exception if this objectset is readonly.</para>
		/// </summary>
		/// <returns>A new instance of DashboardUserPermission or null if failed.</returns> 
		public DashboardUserPermission Add()
		{
			// Each call gets a fresh Guid, so two calls never share an identity.
			return Add(Guid.NewGuid());
		}

		/// <summary>
		/// Create a new DashboardUserPermission and it to this collection
		/// <para>Throws an exception if this objectset is readonly.</para>
		/// </summary>
		/// <param name="id">id</param>
		/// <returns>A new instance of DashboardUserPermission or null if failed.</returns> 
		public DashboardUserPermission Add(Guid id)
		{
			// The read-only check throws before the factory is called, so a read-only collection
			// never creates an item.
			OnAccess();
			DashboardUserPermission newobj = null;
			if (!IsReadOnly)
			{
				DashboardUserPermission item = Root().Factory.CreateDashboardUserPermission(id, this, IsReadOnly);
				if (item != null)
				{
					// Marked Inserted so the next save writes a new row.
					item.InitStatus(EObjectStatus.Inserted, true);
					// The Dashboard link is set only when the parent is a Dashboard; under any
					// other parent the new item keeps no owner.
					if (ParentObject is Dashboard)
						item.Dashboard = (Dashboard) ParentObject;
					item.PostInitialize();
					AddMemberToCollection(item);
					newobj = item;
				}
			}
			else
			{
				throw new CollectionIsReadOnlyException(ObjectType());
			}
			return newobj;
		}
	}


	/// <summary>A collection of DashboardRolePermission instances.</summary> 
	public class DashboardRolePermissions : DataCollectionBase<DashboardRolePermission>
	{
		/// <summary>Constructor for collection, not to be used.</summary> 
		protected internal DashboardRolePermissions(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
		{
		}

		/// <summary>
		/// Returns trashcan as a DashboardRolePermissions
		/// </summary> 
		public DashboardRolePermissions RummageTrashcan()
		{
			// Refuses to hand out trash from a collection whose data is out of date; access hooks
			// run before the trash is read.
			CheckTimeStamp();
			OnAccess();
			// create internal DashboardRolePermissions class for initialization from trashhash
			DashboardRolePermissions col = new DashboardRolePermissions(null, true);
			col.IsTrash = true;
			col.Root(Root());
			col.WhereClause = WhereClause;
			foreach (KeyValuePair<Guid, DashboardRolePermission> o in TrashCan)
			{
				if (o.Value != null)
					col.InnerDictionary.Add(o.Value.Identification(), o.Value);
			}

			// The database is read only when the in-memory trash is empty; after that the loaded
			// items are cached back into TrashCan.
			if (col.Count == 0)
			{
				try
				{
					col.Refresh(true);
					foreach (DashboardRolePermission o in col)
						TrashCan[o.Identification()] = o;
				}
				catch (Exception e)
				{
					ApplicationContext.Log.Error(GetType(), e);
				}
			}
			// An empty trash gives null, not an empty collection.
			return col.Count == 0 ? null : col;
		}

		public override string ObjectType()
		{
			return "DashboardObjectRolePermission";
		}

		internal override string IdentificationColumn()
		{
			return "ID";
		}

		internal override bool IsSsoMember()
		{
			return false;
		}

		internal override bool MultipleParentType()
		{
			return true;
		}

		internal override bool CheckoutEnabled()
		{
			return true;
		}

		protected internal override DashboardRolePermission CreateMember(System.Data.DataRow dr)
		{
			Guid id = new Guid(dr[IdentificationColumn()].ToString());
			DashboardRolePermission item = Root().Factory.CreateDashboardRolePermission(id, this, IsReadOnly);
			// Rows are copied in only for items not already valid or checked out, so local edits
			// survive a reload.
			if (item != null && !item.IsValid && !item.IsCheckedout)
				item.Refresh(dr);
			try
			{
				// A missing or non-numeric StampStatus is swallowed; the item is returned without
				// status or post-initialisation.
				EObjectStatus status = (EObjectStatus) Convert.ToInt32(dr["StampStatus"]);
				item.InitStatus(status, false);
				item.PostInitialize();
			}
			catch (Exception)
			{
			}
			return item;
		}

		/// <summary>
		/// Create a new DashboardRolePermission and it to this collection.
		/// <para>Throws an exception if this objectset is readonly.</para>
		/// </summary>
		/// <returns>A new instance of DashboardRolePermission or null if failed.</returns> 
		public DashboardRolePermission Add()
		{
			return Add(Guid.NewGuid());
		}

		/// <summary>
		/// Create a new DashboardRolePermission and it to this collection
		/// <para>Throws an exception if this objectset is readonly.</para>
		/// </summary>
		/// <param name="id">id</param>
		/// <returns>A new instance of DashboardRolePermission or null if failed.</returns> 
		public DashboardRolePermission Add(Guid id)
		{
			OnAccess();
			DashboardRolePermission newobj = null;
			if (!IsReadOnly)
			{
				DashboardRolePermission item = Root().Factory.CreateDashboardRolePermission(id, this, IsReadOnly);
				if (item != null)
				{
					item.InitStatus(EObjectStatus.Inserted, true);
					// The Dashboard link is set only when the parent is a Dashboard.
					if (ParentObject is Dashboard)
						item.Dashboard = (Dashboard) ParentObject;
					item.PostInitialize();
					AddMemberToCollection(item);
					newobj = item;
				}
			}
			else
			{
				throw new CollectionIsReadOnlyException(ObjectType());
			}
			return newobj;
		}
	}
}
