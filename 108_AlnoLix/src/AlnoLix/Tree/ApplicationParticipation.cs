using ZalneZa.Common.Application;
using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree
{	
	#region ApplicationParticipationReserves
	/// <summary>
	/// This collection holds ApplicationParticipationReserve objects belonging to an
	/// ApplicationParticipationChange parent.
	/// </summary>
	public class ApplicationParticipationReserves : DataCollectionBase<ApplicationParticipationReserve>
	{
		protected internal ApplicationParticipationReserves(DataObjectBase Parent, bool ReadOnly)
			: base(Parent, ReadOnly)
		{

		}

		/// <summary>
		/// Attempts to populate the collection with objects which have been thrown away 
		/// using the Delete() method.  Likely, only objects created by/for the current
		/// user will still exist in the database
		/// </summary>
		/// <returns>
		/// The collection of objects which were deleted via Delete() and are still in the database;
		/// otherwise, null
		/// </returns>
		///	<exception cref="AlnoLix.Tools.DWCoreException">
		///		Any throw inside as well as when database error occured
		///	</exception>
		public ApplicationParticipationReserves RummageTrashcan()
		{
			CheckTimeStamp();
			OnAccess();

			// The result is a separate read-only trash collection that shares this collection's
			// root and filter. Its members are not added to this collection.
			ApplicationParticipationReserves heap = new ApplicationParticipationReserves(null, true);
			heap.IsTrash = true;
			heap.Root(Root());
			heap.WhereClause = this.WhereClause;
			foreach (System.Collections.Generic.KeyValuePair<System.Guid, ApplicationParticipationReserve> kvp in TrashCan)
			{
				if (kvp.Value != null)
				{
					heap.InnerDictionary.Add(kvp.Value.Identification(), kvp.Value);
				}
			}

			// if the above didn't help, rescan the central database.
			if (heap.Count == 0)
			{
				try
				{
					heap.Refresh(true);
					foreach (ApplicationParticipationReserve o in heap)
					{
						TrashCan[o.Identification()] = o;
					}
				}
				catch (System.Exception e)
				{
					ApplicationContext.Log.Error(GetType(), e);
				}
			}

			return heap.Count == 0 ? null : heap;
		}

		public override string ObjectType()
		{
			return "ApplicationParticipationReserve";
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

		internal ApplicationParticipationChange Parent
		{
			get { return (ApplicationParticipationChange)ParentObject; }
		}

		protected internal override ApplicationParticipationReserve CreateMember(System.Data.DataRow dr)
		{
			// The ID column must hold GUID text, otherwise the Guid constructor throws.
			System.Guid id = new System.Guid(dr[IdentificationColumn()].ToString());
			ApplicationParticipationReserve o = Root().Factory.CreateApplicationParticipationReserve(id, this, IsReadOnly);
			// An object that is already loaded or checked out keeps its current state instead of
			// being overwritten from the row.
			if (o != null && !o.IsValid && !o.IsCheckedout)
				o.Refresh(dr);

			// A missing or unconvertible StampStatus is ignored silently, and PostInitialize is
			// then skipped too.
			try
			{
				EObjectStatus status = (EObjectStatus)System.Convert.ToInt32(dr["StampStatus"]);
				o.InitStatus(status, false);
				o.PostInitialize();
			}
			catch (System.Exception)
			{
			}
			return o;
		}

		public ApplicationParticipationReserve Add()
		{
			return Add(System.Guid.NewGuid());
		}

		/// <summary>
		/// The new object is marked Inserted and linked to the parent before PostInitialize, so
		/// PostInitialize sees that link.
		/// </summary>
		public ApplicationParticipationReserve Add(System.Guid id)
		{
			OnAccess();
			if (IsReadOnly)
				throw new CollectionIsReadOnlyException(ObjectType());

			ApplicationParticipationReserve o = Root().Factory.CreateApplicationParticipationReserve(id, this, IsReadOnly);
			if (o != null)
			{
				o.InitStatus(EObjectStatus.Inserted, true);
				o.IDPartChange = ParentObject.Identification();
				o.PostInitialize();
				AddMemberToCollection(o);
			}
			return o;
		}

	}
	#endregion
	#region ApplicationParticipationChanges
// ApplicationParticipationChanges: 151_AlnoLixTree's copy builds.
#if ALNOLIX_TREE_108_COPY
	/// <summary>
	/// This collection holds ApplicationParticipationChange objects belonging to an
	/// ApplicationParticipation parent. Trash and creation follow the same rules as
	/// ApplicationParticipationReserves.
	/// </summary>
	public class ApplicationParticipationChanges : DataCollectionBase<ApplicationParticipationChange>
	{
		protected internal ApplicationParticipationChanges(DataObjectBase Parent, bool ReadOnly)
			: base(Parent, ReadOnly)
		{

		}

		/// <summary>
		/// Attempts to populate the collection with objects which have been thrown away 
		/// using the Delete() method.  Likely, only objects created by/for the current
		/// user will still exist in the database
		/// </summary>
		/// <returns>
		/// The collection of objects which were deleted via Delete() and are still in the database;
		/// otherwise, null
		/// </returns>
		///	<exception cref="AlnoLix.Tools.DWCoreException">
		///		Any throw inside as well as when database error occured
		///	</exception>
		public ApplicationParticipationChanges RummageTrashcan()
		{
			CheckTimeStamp();
			OnAccess();

			ApplicationParticipationChanges heap = new ApplicationParticipationChanges(null, true);
			heap.IsTrash = true;
			heap.Root(Root());
			heap.WhereClause = this.WhereClause;
			foreach (System.Collections.Generic.KeyValuePair<System.Guid, ApplicationParticipationChange> kvp in TrashCan)
			{
				if (kvp.Value != null)
				{
					heap.InnerDictionary.Add(kvp.Value.Identification(), kvp.Value);
				}
			}

			// if the above didn't help, rescan the central database.
			if (heap.Count == 0)
			{
				try
				{
					heap.Refresh(true);
					foreach (ApplicationParticipationChange o in heap)
					{
						TrashCan[o.Identification()] = o;
					}
				}
				catch (System.Exception e)
				{
					ApplicationContext.Log.Error(GetType(), e);
				}
			}

			return heap.Count == 0 ? null : heap;
		}

		public override string ObjectType()
		{
			return "ApplicationParticipationChange";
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

		internal ApplicationParticipation Parent
		{
			get { return (ApplicationParticipation)ParentObject; }
		}

		protected internal override ApplicationParticipationChange CreateMember(System.Data.DataRow dr)
		{
			// The row's ID must be GUID text. A bad or missing StampStatus below is swallowed and
			// skips PostInitialize.
			System.Guid id = new System.Guid(dr[IdentificationColumn()].ToString());
			ApplicationParticipationChange o = Root().Factory.CreateApplicationParticipationChange(id, this, IsReadOnly);
			if (o != null && !o.IsValid && !o.IsCheckedout)
				o.Refresh(dr);

			try
			{
				EObjectStatus status = (EObjectStatus)System.Convert.ToInt32(dr["StampStatus"]);
				o.InitStatus(status, false);
				o.PostInitialize();
			}
			catch (System.Exception)
			{
			}
			return o;
		}

		public ApplicationParticipationChange Add()
		{
			return Add(System.Guid.NewGuid());
		}

		public ApplicationParticipationChange Add(System.Guid id)
		{
			OnAccess();
			if (IsReadOnly)
				throw new CollectionIsReadOnlyException(ObjectType());

			ApplicationParticipationChange o = Root().Factory.CreateApplicationParticipationChange(id, this, IsReadOnly);
			if (o != null)
			{
				o.InitStatus(EObjectStatus.Inserted, true);
				// The parent link is set before PostInitialize and before the object joins the
				// collection.
				o.IDParticipation = ParentObject.Identification();
				o.PostInitialize();
				AddMemberToCollection(o);
			}
			return o;
		}

	}
#endif
	#endregion
}
