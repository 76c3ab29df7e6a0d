/*
 * Manages a collection of ModelCubeDimension objects: loads members from data rows through the
 * root's factory, adds new ones marked Inserted, and builds a separate read-only view of deleted
 * members from the shared trash cache or, if that cache is empty, from a refresh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using ZalneZa.Common.Application;
using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree
{	
	public class ModelCubeDimensions : DataCollectionBase<ModelCubeDimension>
	{		
		protected internal ModelCubeDimensions(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
		{
		}

		/// <summary>
		/// Returns null rather than an empty collection when nothing is found; the returned view
		/// has no parent, is read-only and is flagged as trash.
		/// </summary>
		public ModelCubeDimensions RummageTrashcan()
		{
			// check timestamp
			this.CheckTimeStamp();
			// access
			this.OnAccess();
			// create collection
			ModelCubeDimensions Dimensions = new ModelCubeDimensions(null, true);
			// set flag
			Dimensions.IsTrash = true;
			// set root object
			Dimensions.Root(this.Root());
			// set where clause
			Dimensions.WhereClause = this.WhereClause;
			// fill collection with objects from trashcan
			foreach (KeyValuePair<Guid, ModelCubeDimension> KVP in TrashCan)
			{
				// Null cache entries are skipped; copied entries are keyed by the object's own
				// identification.
				if (KVP.Value != null)
					Dimensions.InnerDictionary.Add(KVP.Value.Identification(), KVP.Value);
			}
			// do we have to refresh?
			if (Dimensions.Count == 0)
			{
				// A refresh failure is logged and swallowed, so the caller simply gets null.
				try
				{
					// refresh with all status Deleted
					Dimensions.Refresh(true);
					// update trashcan
					foreach (ModelCubeDimension Dimension in Dimensions)
					{
						// Writing by index overwrites existing keys, so later rummages reuse these
						// objects without touching the database.
						TrashCan[Dimension.Identification()] = Dimension;
					}
				}
				catch (Exception exc)
				{
					ApplicationContext.Log.Error(this.GetType(), exc, null);
				}
			}
			// return
			if (Dimensions.Count > 0)
				return Dimensions;
			else
				return null;
		}

		public override string ObjectType()
		{
			return "ModelCubeDimension";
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

		/// <summary>
		/// A member is refreshed from the row only when it is not valid and not checked out, so a
		/// checked-out member keeps its current state.
		/// </summary>
		protected internal override ModelCubeDimension CreateMember(DataRow dr)
		{
			// get id
			Guid Id = new Guid(dr[this.IdentificationColumn()].ToString());
			// create dimension
			ModelCubeDimension Dimension = this.Root().Factory.CreateModelCubeDimension(Id, this, IsReadOnly);
			// refresh dimension?
			if (Dimension != null && !Dimension.IsValid && !Dimension.IsCheckedout)
			{
				Dimension.Refresh(dr);
			}

            // Set tombstone status for deleted objects.
            try
            {
                // If the StampStatus column is missing or not convertible, the exception is
                // swallowed and both status initialisation and PostInitialize are skipped.
                EObjectStatus StampStatus = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
                Dimension.InitStatus(StampStatus, false);
                Dimension.PostInitialize();
            }
            catch (Exception) { }
			// return member
			return Dimension;
		}

		public ModelCubeDimension Add()
		{
			// create id
			Guid Id = System.Guid.NewGuid();
			// call add
			return this.Add(Id);
		}

		public ModelCubeDimension Add(System.Guid id)
		{
			// access
			this.OnAccess();
			ModelCubeDimension Dimension = null;
			// On a read-only collection this throws before the factory is called; if the factory
			// returns null, null is returned and nothing is added.
			if (!this.IsReadOnly)
			{
				ModelCubeDimension dimension = this.Root().Factory.CreateModelCubeDimension(id, this, IsReadOnly);
				if (dimension != null)
				{
					// Init status
					dimension.InitStatus(EObjectStatus.Inserted, true);
					// set parent
					if (ParentObject is ModelCube)
					{
						// Because the collection allows several parent types, the dimension's
						// ModelCube is set only when the parent really is a ModelCube.
						dimension.ModelCube = (ModelCube)ParentObject;
					}
					// post init
					dimension.PostInitialize();
					// add member to collection
					this.AddMemberToCollection(dimension);
					// reference result
					Dimension = dimension;
				}
			}
			else
				throw new CollectionIsReadOnlyException(this.ObjectType());
			// return
			return Dimension;
		}

	}
}
