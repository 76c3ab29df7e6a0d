/*
 * Collection of ModelSubcube objects owned by a ModelCube, built on DataCollectionBase.
 * CreateMember turns each loaded DataRow into a member through the root's factory and applies the
 * row's stamp status, while Add creates a new inserted member tied to the parent cube. The string
 * indexer and ContainsName search the loaded members by name without regard to case.
 * RummageTrashcan returns a separate, read-only collection of trashed subcubes, taken from
 * TrashCan or, when that holds none, loaded from the store.
 */
using System;
using System.Xml.Serialization;
using System.Data;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;
using ZalneZa.Common;
using ZalneZa.Common.Application;

namespace AlnoLix.Tree
{
	public class ModelSubcubes : DataCollectionBase<ModelSubcube>
	{
		#region Constructors and Inits..

		protected internal ModelSubcubes(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
		{
		}

		#endregion // Constructors and Inits

		#region DataCollectionBase

        /// <summary>
        /// Returns null when no trashed subcube is found. Load errors are logged and also lead to
        /// null rather than being thrown.
        /// </summary>
        public ModelSubcubes RummageTrashcan()
        {

            // own the lock as a client
            CheckTimeStamp();
            OnAccess();

            // move the members to a new collection
            ModelSubcubes coll = new ModelSubcubes(null, true);
            // and define this as trashcan objects
            coll.IsTrash = true;
            // and link them to the *real* root
            coll.Root(Root());
            //
            coll.WhereClause = WhereClause;

            // copy the trashcan members
            foreach (System.Collections.Generic.KeyValuePair<System.Guid, ModelSubcube> kv in TrashCan)
            {
                if (kv.Value != null)
                {
                    // add a *copy* of the trashcan members
                    coll.InnerDictionary.Add(kv.Value.Identification(), kv.Value);
                }
            }

            if (coll.Count == 0) // no trashcan there
            {
                try
                {

                    // Runs only when TrashCan gave nothing. The trash is loaded through
                    // Refresh(true), and the results are written back into TrashCan for the next
                    // call.
                    coll.Refresh(true);
                    foreach (ModelSubcube o in coll)
                    {
                        TrashCan[o.Identification()] = o;
                    }
                }
                catch (Exception ex)
                {
                    ApplicationContext.Log.Error(GetType(), ex);
                }
            }

            if (coll.Count == 0)
            {
                return null;
            }
            return coll;
        }

	    /// <summary>
		/// Indexer for collection to search in cached collection including unsaved members
		/// </summary>
		public ModelSubcube this[string memberName]
        {
            get
            {
                CheckTimeStamp();
                OnAccess();

                // Returns the first match in enumeration order; a miss returns null unless the
                // root's IndexerThrowsException is set.
                ModelSubcube member = Name(memberName);
                if (member == null && Root().IndexerThrowsException)
                {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), memberName);
                }
                return member;
            }
        }

		public bool ContainsName(string name)
		{
            return Name(name) != null;
		}

		/// <summary>
		/// Compares the names upper-cased, so 'Sales' matches 'SALES'. A null search name, null
		/// members and members without a name never match.
		/// </summary>
		private ModelSubcube Name(string membername)
		{
			if (membername != null)
			{
				foreach (ModelSubcube member in this)
				{
                    if (member != null)
                    {
                        if (member.Name != null && member.Name.ToUpper().Equals(membername.ToUpper()))
                        {
                            return member; // found it
                        }
				    }
                }
			}
            return null; // not in cache
		}

		public override string ObjectType()
		{
			return ModelSubcube.OBJECT_TYPE;
		}

		#region Identification

		internal override string IdentificationColumn()
		{
			return ModelSubcube.MEMBER_ID;
		}
		
		internal override bool IsSsoMember()
		{
			return false;
		}

		#endregion // Identification

		internal override bool MultipleParentType()
		{
			return true;
		}


		internal override bool CheckoutEnabled()
		{
			return true;
		}

		internal ModelCube Parent
		{
			// The explicit cast throws InvalidCastException when the parent object is not a
			// ModelCube.
			[System.Diagnostics.DebuggerStepThrough]
			get {return (ModelCube) this.ParentObject ; }
		}

		#region Data Access

		protected internal override ModelSubcube CreateMember(DataRow dr)
 		{
			System.Guid id = new System.Guid(dr[this.IdentificationColumn()].ToString());
			ModelSubcube member = Root().Factory.CreateModelSubcube(id, this, IsReadOnly);
			// A member that is already valid or checked out keeps its current state; only other
			// members are filled from the row.
			if (member != null && !(member.IsValid || member.IsCheckedout))
			{
				member.Refresh(dr);
			}

			// immedieatly after Refresh set the Status Again (because of Updating ... maybe the row was updated
			try
			{
				// The StampStatus integer is cast to EObjectStatus and applied after the refresh.
				// A missing column, a null member or any other failure here is swallowed, and the
				// member is returned as it is.
				EObjectStatus status = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
	    		member.InitStatus(status, false);
				member.PostInitialize();
			}
			catch (System.Exception)
			{
				// do nothing...
			}
			return member;
 		}
		#endregion // Data Access

		#endregion // DataCollectionBase

		#region Add, Remove, Delete methods...
		public ModelSubcube Add()
		{
            return Add(System.Guid.NewGuid());
		}

		public ModelSubcube Add(System.Guid id)
		{
			OnAccess();
			ModelSubcube member = null;

			// A read-only collection throws; otherwise the method returns null only when the
			// factory yields no object.
			if (!IsReadOnly)
			{
				ModelSubcube obj = Root().Factory.CreateModelSubcube(id, this, IsReadOnly);
				if (obj != null)
				{
                    obj.InitStatus(EObjectStatus.Inserted, true);

					// Pflichtfeld....
					obj.IDModelCube = this.ParentObject.Identification();

                    // Post Create Action
                    obj.PostInitialize();

					// Bugfix ID, you have call Collection-Routines to add items
					AddMemberToCollection(obj);
					member = obj;
				}
			}
			else
			{
				throw new CollectionIsReadOnlyException(ObjectType());
			}			
			return member;
		}

		#endregion // insert methods
	}
}
