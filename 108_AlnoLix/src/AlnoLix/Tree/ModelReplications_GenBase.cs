using System;
using System.Collections.Generic;
using System.Data;

using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree
{
	/// <summary> 
	/// collection class that represents a list of ModelReplication
	/// </summary>
	public partial class ModelReplications : DataCollectionBase<ModelReplication>
	{
		/// <summary>
		/// Collection of the replications that belong to one model, with name lookup and trash
		/// recovery.
		/// </summary>
		protected internal ModelReplications(DataObjectBase Parent, bool ReadOnly)
			: base(Parent, ReadOnly)
		{
		}

		#region Trashcan

		/// <summary>
		/// Rummages all ModelReplication objects that are stored in the trashcan
		/// What are objects in trashcan - objects that have been deleted or removed from a list
		/// Attention: The trashcan is only chcked if the set is empty.
		/// </summary>
		/// <returns>Returns all objects in the trashcan as set of ModelReplication or null if the trashcan is empty.</returns>
		public global::AlnoLix.Tree.ModelReplications RummageTrashcan()
		{
			CheckTimeStamp();
			OnAccess();

			// The trash set is read-only and shares root and where clause, so a refresh loads the
			// same scope from the trash.
			global::AlnoLix.Tree.ModelReplications modelreplicationTrash = new global::AlnoLix.Tree.ModelReplications(null, true);
			modelreplicationTrash.IsTrash = true;
			modelreplicationTrash.Root(Root());
			modelreplicationTrash.WhereClause = WhereClause;

			foreach (KeyValuePair<System.Guid, ModelReplication> trashobject in TrashCan)
			{
				// Empty trash slots are skipped so that Identification is never called on null.
				if (trashobject.Value == null)
					continue;
				modelreplicationTrash.InnerDictionary.Add(trashobject.Value.Identification(), trashobject.Value);
			}

			// check trashcan for objects, if its empty try to refresh
			if (modelreplicationTrash.Count == 0)
			{
				try
				{
					// Refresh failures are logged and swallowed; the caller then gets null as if
					// the trash were empty.
					modelreplicationTrash.Refresh(true);
					foreach (ModelReplication modelreplication in modelreplicationTrash)
					{
						// Refreshed objects are cached in the trashcan so the next call does not
						// query again.
						TrashCan[modelreplication.Identification()] = modelreplication;
					}
				}
				catch (Exception e)
				{
					global::ZalneZa.Common.Application.ApplicationContext.Log.Error(GetType(), e, null);
				}
			}

			if (modelreplicationTrash.Count == 0)
			{
				return null;
			}
			return modelreplicationTrash;
		}

		#endregion Trashcan

		/// <summary>
		/// Accessor to an object specified by 'memberName'.
		/// Override if you need to access a different property other than name.
		/// </summary>
		/// <param name="memberName">Name of the object to be returned</param>
		/// <returns>the object with the specified name</returns>
		public ModelReplication this[string memberName]
		{
			get
			{
				CheckTimeStamp();
				OnAccess();

				ModelReplication m = Name(memberName);

				// A missing name returns null unless the root is set to throw.
				if (m == null && Root().IndexerThrowsException)
					throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), memberName);

				return m;
			}
		}

		/// <summary>
		/// returns true if the collection contains an object with the specified name
		/// </summary>
		public bool ContainsName(string name)
		{
			return (Name(name) != null);
		}

		private ModelReplication Name(string membername)
		{
			if (membername == null)
				return null;

			foreach (ModelReplication obj in this)
			{
				if (obj == null || obj.Name == null)
					continue;
				// Names are compared case-insensitively by upper-casing both sides; the first
				// match wins if names repeat.
				if (obj.Name.ToUpper().Equals(membername.ToUpper()))
					return obj;
			}

			return null;
		}

		public override string ObjectType() { return "ModelReplication"; }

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

		// define properties that accept and return specific types
		internal Model Parent
		{
			get { return (Model)ParentObject; }
		}

		protected internal override ModelReplication CreateMember(DataRow dr)
		{
			Guid id = new Guid(dr[IdentificationColumn()].ToString());
			ModelReplication modelreplication;
			 
			modelreplication = Root().Factory.CreateModelReplication(id, this, IsReadOnly);
			if (modelreplication != null)
			{
				// Only objects not yet valid and not checked out are filled from the row, so local
				// edits on checked-out ones are kept.
				if (!modelreplication.IsValid && !modelreplication.IsCheckedout)
				{
					// create empty object for updates
					modelreplication.Refresh(dr);
				}

				// A missing or bad StampStatus column is ignored, leaving the object's status and
				// post-initialisation unset.
				try
				{
					// Set ObjectStatus from Database
					EObjectStatus objectState = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
					modelreplication.InitStatus(objectState, false);
					modelreplication.PostInitialize();
				}
				catch (Exception) { }
			}
			
			return modelreplication;
		}
		/// <summary>
		/// add new object to list 
		/// </summary>
		public ModelReplication Add()
		{
			Guid guid = Guid.NewGuid();
			return Add(guid);
		}

		public ModelReplication Add(Guid id)
		{
			OnAccess();

			ModelReplication modelreplication = null;

			if (!IsReadOnly)
			{
				modelreplication = Root().Factory.CreateModelReplication(id, this, IsReadOnly);
				if (modelreplication != null)
				{
					// Status is set to Inserted before IDModel is assigned, so the setter treats
					// the object as new.
					modelreplication.InitStatus(EObjectStatus.Inserted, true);

					// Links the new replication to the owning model; ParentObject must therefore
					// be set.
					modelreplication.IDModel = ParentObject.Identification();

					modelreplication.PostInitialize();

					AddMemberToCollection(modelreplication);
				}
			}
			else
			{
				throw new CollectionIsReadOnlyException(ObjectType());
			}

			return modelreplication;
		}


	}
}
