#region

using System;
using System.Collections.Generic;
using System.Data;
using ZalneZa.Common.Application;
using AlnoLix.ServerAPI.Database;

#endregion

namespace AlnoLix.Tree
{
	/// <summary>A collection of VisualFrameworkToolBarItem instances.</summary>
	public class VisualFrameworkToolBarItems : DataCollectionBase<VisualFrameworkToolBarItem>
	{
		/// <summary>Constructor for collection, not to be used.</summary>
		protected internal VisualFrameworkToolBarItems(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
		{
		}

		/// <summary>
		/// Returns trashcan as a VisualFrameworkToolBarItems
		/// </summary>
		public VisualFrameworkToolBarItems RummageTrashcan()
		{
			// Refuses to hand out trash from a collection whose data is out of date; access hooks
			// run before the trash is read.
			CheckTimeStamp();
			OnAccess();
			// create internal VisualFrameworkToolBarItems class for initialization from trashhash
			VisualFrameworkToolBarItems col = new VisualFrameworkToolBarItems(null, true);
			col.IsTrash = true;
			col.Root(Root());
			col.WhereClause = WhereClause;
			foreach (KeyValuePair<Guid, VisualFrameworkToolBarItem> o in TrashCan)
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
					foreach (VisualFrameworkToolBarItem o in col)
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
			return "VisualFrameworkToolBarItem";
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

		internal VisualFrameworkToolBar Parent
		{
			// The cast throws if the parent is not a toolbar, and gives null when the parent is
			// null.
			get { return (VisualFrameworkToolBar) ParentObject; }
		}

		protected internal override VisualFrameworkToolBarItem CreateMember(DataRow dr)
		{
			Guid id = new Guid(dr[IdentificationColumn()].ToString());
			VisualFrameworkToolBarItem item = Root().Factory.CreateVisualFrameworkToolBarItem(id, this, IsReadOnly);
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
		/// Create a new VisualFrameworkToolBarItem and it to this collection.
		/// <para>Throws an exception if this objectset is readonly.</para>
		/// </summary>
		/// <returns>A new instance of VisualFrameworkToolBarItem or null if failed.</returns>
		public VisualFrameworkToolBarItem Add()
		{
			return Add(Guid.NewGuid());
		}

		/// <summary>
		/// Create a new VisualFrameworkToolBarItem and it to this collection
		/// <para>Throws an exception if this objectset is readonly.</para>
		/// </summary>
		/// <param name="id">id</param>
		/// <returns>A new instance of VisualFrameworkToolBarItem or null if failed.</returns>
		public VisualFrameworkToolBarItem Add(Guid id)
		{
			OnAccess();
			VisualFrameworkToolBarItem newobj = null;
			if (!IsReadOnly)
			{
				VisualFrameworkToolBarItem item = Root().Factory.CreateVisualFrameworkToolBarItem(id, this, IsReadOnly);
				if (item != null)
				{
					item.InitStatus(EObjectStatus.Inserted, true);
					// The parent's id is written into the item, so a new item always points at the
					// collection's owner; a null parent would throw here.
					item.IDVisualFrameworkToolBar = ParentObject.Identification();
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
