/*
 * Holds ModelImportExport objects in the base dictionary m_diction, keyed by Guid, and exposes
 * them by key, by position and by name, together with a typed enumerator, a trash view and member
 * creation. Objects come from database rows through CreateMember, using the root's Factory and the
 * row's StampStatus, or from Add, which creates Inserted members pointing at the owning
 * ModelTable's identification. Name lookups are linear, case-insensitive scans over the same
 * enumerator used for position lookup when no m_orderlist exists.
 */
namespace AlnoLix.Tree
{
	using System ;
	using System.Collections ;
	using System.Data ;
	using AlnoLix.Tools.Log ;
	using AlnoLix.ServerAPI.Database ;

	public class ModelImportExports : DataCollectionBase
	{
        // DWCore mandatory constructors
		protected internal ModelImportExports(DataObjectBase Parent, bool ReadOnly):base(Parent, ReadOnly)	
		{
		}
		#region Members
		/// <summary>
		/// Gives null for an unknown key, or throws when the root's IndexerThrowsException is set.
		/// </summary>
		public ModelImportExport this[Guid key] {
			get {
                CheckTimeStamp() ;
				OnAccess();
				object obj = m_diction[key];
				if (obj == null && Root().IndexerThrowsException) {
					throw new MemberDoesNotExistOrIsNotAccessibleException(this.ObjectType(), key);
				}
				return (ModelImportExport)obj;
			}
		}

		/// <summary>
		/// Without m_orderlist, the Index-th member in enumeration order is returned, counting from
		/// zero, or null past the end. With m_orderlist, a request at or beyond its Count first
		/// appends every dictionary member not yet listed, each taking the next position, e.g.
		/// Count 4 plus one new member puts it at 4. The stored key is then resolved through the
		/// key indexer.
		/// </summary>
		public ModelImportExport this[Int32 Index] {
			get {
				Int32 i = -1;
				ModelImportExport obj = null;
				if(m_orderlist == null) {
					ModelImportExportsEnumerator enumerator = GetEnumerator();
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

		public ModelImportExportsEnumerator GetEnumerator()
		{
			CheckTimeStamp();
			OnAccess();
			return new ModelImportExportsEnumerator(base.GetEnumerator());
		}

		/// <summary>
		/// Each base item is a DictionaryEntry, and Current returns its Value cast to
		/// ModelImportExport.
		/// </summary>
		public class ModelImportExportsEnumerator
		{
			private System.Collections.IEnumerator baseEnumerator;
			public ModelImportExportsEnumerator(System.Collections.IEnumerator baseEnum)
			{
				baseEnumerator = baseEnum;
			}
			#region Enumerator methods
			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}

			public ModelImportExport Current
			{
				get
				{
                    object tempobj = baseEnumerator.Current;
                    return (ModelImportExport)((DictionaryEntry)tempobj).Value;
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
		/// Returns a separate read-only, trash-flagged collection with no parent, holding the
		/// non-null entries already in m_trashcan. When that is empty it is refreshed from storage,
		/// and each loaded object is cached back into m_trashcan. Exceptions during the load are
		/// only logged. Null, not an empty collection, signals that nothing was found.
		/// </summary>
		public ModelImportExports RummageTrashcan() {
			CheckTimeStamp();
			OnAccess();

			ModelImportExports objs = new ModelImportExports(null, true) ;
			objs.m_isTrash = true ;
			objs.Root(this.Root());

			objs.m_WhereClause = this.m_WhereClause;
			foreach (object obj in m_trashcan) {
				ModelImportExport dwobj = (ModelImportExport)((System.Collections.DictionaryEntry)obj).Value;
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

		#region Named members
		/// <summary>
		/// Name lookup with the same null-or-throw rule as the key indexer.
		/// </summary>
		public ModelImportExport this[string memberName] {
			get {
				CheckTimeStamp();
				OnAccess();
				ModelImportExport obj = Name(memberName);
				if (obj == null && Root().IndexerThrowsException) {
					throw new MemberDoesNotExistOrIsNotAccessibleException(this.ObjectType(), memberName);
				}
				return obj;
			}
		}

		/// <summary>
		/// Calls Name directly, so a missing name gives false and never triggers the indexer's
		/// exception.
		/// </summary>
		public bool ContainsName(string name) {
			return !(Name(name) == null);
		}

		/// <summary>
		/// A null name gives null. Otherwise both sides are upper-cased and compared, members with
		/// a null Name are skipped, and the first match in enumeration order wins. So with "Export"
		/// and "EXPORT" both present, whichever is enumerated first is returned.
		/// </summary>
		private ModelImportExport Name(string membername) {
			if (membername == null) {
				return null;
			}
			ModelImportExport obj;
			ModelImportExportsEnumerator enumerator = GetEnumerator();
			while(enumerator.MoveNext()) {
                obj = enumerator.Current;
				if(obj!=null && obj.Name!=null && obj.Name.ToUpper().Equals(membername.ToUpper())) {
					return obj;
				}
			}
			return null;
		}
		#endregion

		#region Methodes - non public
		public override string ObjectType() {
			return "ModelImportExport";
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
		/// Casts m_Parent to ModelTable, giving null for a parentless collection.
		/// </summary>
		internal new ModelTable Parent {
			get {
				return (ModelTable)m_Parent;
			}
		}

		/// <summary>
		/// The ID column text goes through the Guid constructor, so it must be a valid GUID string.
		/// The row refreshes the object only when it is not valid and not checked out. Failures
		/// while applying StampStatus or running PostInitialize are swallowed, and the object is
		/// returned regardless.
		/// </summary>
		protected internal override DataObjectBase CreateMember(DataRow dr) {
			Guid id = new Guid(dr[this.IdentificationColumn()].ToString());
			ModelImportExport obj = Root().Factory.CreateModelImportExport(id, this, this.IsReadOnly);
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
        public ModelImportExport Add() {
			return Add(System.Guid.NewGuid());
		}

		/// <summary>
		/// A read-only collection throws. A null result from the factory is returned without adding
		/// anything. New members are set to Inserted and given IDModelTable from the parent before
		/// PostInitialize and insertion.
		/// </summary>
		public ModelImportExport Add(Guid id) {
			OnAccess();
			ModelImportExport createdObject = null ;
			if (!IsReadOnly) {
				ModelImportExport obj = Root().Factory.CreateModelImportExport(id, this, IsReadOnly);
				if (obj != null) {
					obj.InitStatus(EObjectStatus.Inserted, true);
					obj.IDModelTable = m_Parent.Identification();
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
