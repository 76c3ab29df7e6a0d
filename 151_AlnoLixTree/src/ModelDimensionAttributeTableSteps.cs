/*
 * Keeps a set of ModelDimensionAttributeTableStep objects in the base dictionary m_diction, keyed
 * by Guid, and lets callers look them up by key or position, enumerate them as typed items, view
 * deleted ones and create new ones. Members arrive either from database rows through CreateMember,
 * which asks the root's Factory for the object and sets its status from the StampStatus column, or
 * from Add, which creates an Inserted member tied to the parent's identification. The key indexer,
 * GetEnumerator and RummageTrashcan call CheckTimeStamp and then OnAccess before reading; Add
 * calls only OnAccess.
 */
namespace AlnoLix.Tree
{
	using System ;
	using System.Collections ;
	using System.Data ;
	using AlnoLix.Tools.Log ;
	using AlnoLix.ServerAPI.Database ;

	public class ModelDimensionAttributeTableSteps : DataCollectionBase
	{
        // DWCore mandatory constructors
		protected internal ModelDimensionAttributeTableSteps(DataObjectBase Parent, bool ReadOnly):base(Parent, ReadOnly)	
		{
		}
		#region Members
		/// <summary>
		/// Returns null for a key that is not in m_diction, unless the root's
		/// IndexerThrowsException is set, in which case it throws instead.
		/// </summary>
		public ModelDimensionAttributeTableStep this[Guid key] {
			get {
                CheckTimeStamp() ;
				OnAccess();
				object obj = m_diction[key];
				if (obj == null && Root().IndexerThrowsException) {
					throw new MemberDoesNotExistOrIsNotAccessibleException(this.ObjectType(), key);
				}
				return (ModelDimensionAttributeTableStep)obj;
			}
		}

		/// <summary>
		/// Zero-based position lookup. Without m_orderlist it walks the enumerator and returns the
		/// Index-th member yielded, so Index 2 gives the third, and an index past the end gives
		/// null. With m_orderlist, a request past its end first appends each dictionary member
		/// whose identification is not yet listed, at position Count. For example, with 3 listed
		/// and 2 unlisted, they become positions 3 and 4. The found key then goes through the key
		/// indexer, so its null-or-throw rule applies.
		/// </summary>
		public ModelDimensionAttributeTableStep this[Int32 Index] {
			get {
				Int32 i = -1;
				ModelDimensionAttributeTableStep obj = null;
				if(m_orderlist == null) {
					ModelDimensionAttributeTableStepsEnumerator enumerator = GetEnumerator();
					while(enumerator.MoveNext()) {
						i = i + 1;
						obj = enumerator.Current;
						if (Index == i) {
							return obj;   
						}
					}
				} else {
					if(Index >= m_orderlist.Count) {
						foreach (DictionaryEntry entry in m_diction) {
							DataObjectBase dwobj = (DataObjectBase)entry.Value;
							Guid key = dwobj.Identification();
							if(!m_orderlist.ContainsValue(key)) {
								this.m_orderlist.Add(m_orderlist.Count, dwobj.Identification());
							}
						}
					}
					if(Index < m_orderlist.Count) {
						Guid key = m_orderlist[Index];
						return this[key];
					}
				}
				return null;
			}
		}

		public ModelDimensionAttributeTableStepsEnumerator GetEnumerator()
		{
			CheckTimeStamp();
			OnAccess();
			return new ModelDimensionAttributeTableStepsEnumerator(base.GetEnumerator());
		}

		/// <summary>
		/// Wraps the base enumerator, whose items are DictionaryEntry values. Current casts each
		/// entry's Value to the member type.
		/// </summary>
		public class ModelDimensionAttributeTableStepsEnumerator
		{
			private System.Collections.IEnumerator baseEnumerator;
			public ModelDimensionAttributeTableStepsEnumerator(System.Collections.IEnumerator baseEnum)
			{
				baseEnumerator = baseEnum;
			}
			#region Enumerator methods
			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}

			public ModelDimensionAttributeTableStep Current
			{
				get
				{
                    object tempobj = baseEnumerator.Current;
                    return (ModelDimensionAttributeTableStep)((DictionaryEntry)tempobj).Value;
                } 
			}

			public void Reset()
			{
				baseEnumerator.Reset();
			}
			#endregion
		}
		#endregion

		#region Find trashcan entries
		/// <summary>
		/// Builds a read-only, parentless collection flagged as trash, sharing this root and where
		/// clause, and fills it with the non-null entries of m_trashcan. If there are none,
		/// Refresh(true) loads them and each is stored back into m_trashcan by identification, so a
		/// later call reuses them. Load errors are logged and not rethrown, and an empty result is
		/// returned as null rather than as an empty collection.
		/// </summary>
		public ModelDimensionAttributeTableSteps RummageTrashcan() {
			CheckTimeStamp();
			OnAccess();

			ModelDimensionAttributeTableSteps objs = new ModelDimensionAttributeTableSteps(null, true) ;
			objs.m_isTrash = true ;
			objs.Root(this.Root());

			objs.m_WhereClause = this.m_WhereClause;
			foreach (object obj in m_trashcan) {
				ModelDimensionAttributeTableStep dwobj = (ModelDimensionAttributeTableStep)((System.Collections.DictionaryEntry)obj).Value;
				if (dwobj != null) {
					objs.m_diction.Add(dwobj.Identification(), dwobj);
				}
			}
			// If no entries were found, load them and add them to trashcan
			if (objs.Count == 0) {
				try {
					objs.Refresh(true);
					foreach (DataObjectBase dwobj in objs) {
						m_trashcan[dwobj.Identification()] = dwobj;
					}
				} catch(Exception error) {
					LOG.WriteError(error);
				}
			}
			if (objs.Count == 0) {
				return null;
			}
			return objs ;
		}
		#endregion

		#region Methodes - non public
		public override string ObjectType() {
			return "ModelDimensionAttributeTableStep";
		}

		internal override string IdentificationColumn() {
			return "ID";
		}
        internal override bool IsSsoMember()
        {
            return false;
        }

        internal override bool MultipleParentType() {
			return true;
		}

		internal override bool CheckoutEnabled() {
			return true;
		}

		/// <summary>
		/// Casts the stored parent, so a parentless collection such as one from RummageTrashcan
		/// yields null here.
		/// </summary>
		internal new ModelDimensionAttributeTable Parent {
			get {
				return (ModelDimensionAttributeTable)m_Parent;
			}
		}

		/// <summary>
		/// The ID column's text is parsed with the Guid constructor, so a non-GUID value throws
		/// before any object is created. Row values are applied only when the object is neither
		/// valid nor checked out, which keeps a checked-out instance's local edits. Any exception
		/// from reading StampStatus, InitStatus or PostInitialize is caught and ignored, and the
		/// object is still returned.
		/// </summary>
		protected internal override DataObjectBase CreateMember(DataRow dr) {
			Guid id = new Guid(dr[this.IdentificationColumn()].ToString());
			ModelDimensionAttributeTableStep obj = Root().Factory.CreateModelDimensionAttributeTableStep(id, this, this.IsReadOnly);
			if (obj != null) {
				if (!obj.IsValid && !obj.IsCheckedout) {
					obj.Refresh(dr);
				}
				try {
					EObjectStatus st= (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
					obj.InitStatus(st, false);
					obj.PostInitialize();
				} catch (Exception) { }
			}
			return obj;
		}
		#endregion

        #region Add
        /// <summary>
        /// Uses a fresh random Guid as the new member's identification.
        /// </summary>
        public ModelDimensionAttributeTableStep Add() {
			return Add(System.Guid.NewGuid());
		}

		/// <summary>
		/// Throws CollectionIsReadOnlyException on a read-only collection. If the factory returns
		/// null, null is returned and nothing is added. Otherwise the member is marked Inserted and
		/// linked to the parent's identification before PostInitialize and AddMemberToCollection
		/// run.
		/// </summary>
		public ModelDimensionAttributeTableStep Add(Guid id) {
			OnAccess();
			ModelDimensionAttributeTableStep createdObject = null ;
			if (!IsReadOnly) {
				ModelDimensionAttributeTableStep obj = Root().Factory.CreateModelDimensionAttributeTableStep(id, this, IsReadOnly);
				if (obj != null) {
					obj.InitStatus(EObjectStatus.Inserted, true);
					obj.IDModelDimensionAttributTable = m_Parent.Identification();
					obj.PostInitialize();
					AddMemberToCollection(obj);
					createdObject = obj;
				}
			} else {
				throw new CollectionIsReadOnlyException(this.ObjectType());
			}
			return createdObject ;
		}
		#endregion
	}
}
