using System;
using System.Data;
using System.Collections;
using AlnoLix.Tools;
using AlnoLix.Tree;
using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Description of SsoManualGroups.
	/// </summary>
	public class SsoManualGroups : DataCollectionBase
	{
		#region constructor
		/// <summary>
		/// Create a new instance of class <see cref="SsoManualGroups"/> (strongly typed <see cref="IDataObject"/> datatype).
		/// The constructor cannot be invoked, instead use the <em>CreateInstance</em> method of
		/// the one of the following objects:
		/// <UL>
		/// <LI><see cref="TreeRoot.Factory"/> (recommended)</LI>
		/// <LI><see cref="SsoManualUser"/></LI>
		/// <LI><see cref="SsoManualUserPropertyValues"/></LI>
		/// </UL>
		/// </summary>
		/// <param name="ReadOnly">True, if the collection should be protected against sychnronizing (= writing) the DataCollection to the database.</param>
		protected internal SsoManualGroups(DataObjectBase Parent, bool ReadOnly)
			: base(Parent, ReadOnly)
		{
		}
		#endregion
		#region member access
		/// <summary>
		/// Access to a <see cref="IDataObject"/> object 
		/// of the current collection's sub datatype via the <see cref="Guid"/> <EM>key</EM>. 
		/// </summary>
		/// <param name="key">The <see cref="Guid"/> key of a 
		/// <see cref="SsoManualGroup"/>
		/// </param>
		/// <returns>The <see cref="SsoManualGroup"/>, if 
		/// <I>key</I>identifies the instance in the current collection.
		/// <br>Otherwise throws a <see cref="MemberDoesNotExistOrIsNotAccessibleException"/>.</br>
		/// </returns>
		/// <remarks>See <see cref="IdentificationColumn"/> for further details on the effectivly used column as the key.</remarks>
		public SsoManualGroup this[Guid key]
		{
			get {
				CheckTimeStamp();
				OnAccess();
				object so = m_diction[key];
				// A missing key gives null unless the root is set to make indexers throw.
				if(so == null && Root().IndexerThrowsException) {
					throw new MemberDoesNotExistOrIsNotAccessibleException
					(ObjectType(), key);
				} else {
					return (SsoManualGroup) so;
				}
			}
		}// this[Guid key]
		
		/// <summary>
		/// Access to a <see cref="IDataObject"/> object 
		/// of the current collection's sub datatype via the key as an <see cref="int"/>. 
		/// </summary>
		/// <param name="Index">The positional index of a 
		/// <see cref="SsoManualGroup"/>
		/// in the collection.
		/// </param>
		/// <returns>The <see cref="SsoManualGroup"/>, if 
		/// <I>Index</I> identifies the instance in the current collection.
		/// <br>Otherwise null.</br>
		/// </returns>
		/// <remarks>The specific effects of a collection order-operation is considered
		/// in the main-assembly's <see cref="DataCollectionIndexerTester"/>.</remarks>
		public SsoManualGroup this[int Index]
		{
			// Without an order list, the position is the enumeration order, found by walking up to
			// Index. With an order list, an Index past its end first appends the missing member
			// ids in dictionary order. For example, with 3 listed ids and 5 members, this[4]
			// appends two ids as positions 3 and 4 and then resolves position 4 through the Guid
			// indexer. An index that is still out of range gives null.
			get {
				int index = -1;
				SsoManualGroup sfm = null;
				if(m_orderlist == null) {
					SsoManualGroupsEnumerator dse = this.GetEnumerator();
					while(dse.MoveNext()) {
						index++;
						sfm = dse.Current;
						if(index == Index) {
							return sfm;
						} // else continue ...
					}
				} else { // use named-order-mode...
					if(Index >= m_orderlist.Count) { // refresh 'm_orderlist'....
						foreach(DictionaryEntry oe in m_diction) {
							DataObjectBase dob = (DataObjectBase) oe.Value;
							Guid objectID = dob.Identification();
							if(!(m_orderlist.ContainsValue(objectID))) {
								m_orderlist.Add(m_orderlist.Count, dob.Identification());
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
		}// this[int].
		
		/// <summary>
		/// Returns an enumerator to iterate <see cref="SsoManualGroup"/>.
		/// </summary>
		/// <returns>The enumerator instance.
		/// </returns>
		public SsoManualGroupsEnumerator GetEnumerator()
		{
			CheckTimeStamp();
			OnAccess();
			return new SsoManualGroupsEnumerator(base.GetEnumerator());
		}// GetEnumerator;
		
		/// <summary>
		/// Returns a collection of markedasdeleted (<see cref="DataObjectBase.IsMarkedAsDeleted"/>) members of type <see cref="SsoManualGroup"/>.
		/// </summary>
		/// <returns>The trashed <see cref="SsoManualGroups"/> collection.</returns>
		public SsoManualGroups RummageTrashcan()
		{
			// Builds a read-only trash collection with this root and where clause. Entries already
			// in m_trashcan are used as they are. Only when there are none is the trash read from
			// the database, and those members are then cached in m_trashcan. Load errors are
			// logged, not thrown, and an empty result gives null instead of an empty collection.
			CheckTimeStamp();
			OnAccess();
			SsoManualGroups sfms = new SsoManualGroups(null, true);
			sfms.m_isTrash = true;
			sfms.Root(this.Root());
			sfms.m_WhereClause = this.m_WhereClause;
			foreach(DictionaryEntry de in m_trashcan) {
				SsoManualGroup sfm = (SsoManualGroup) de.Value;
				if(sfm != null) {
					sfms.m_diction.Add(sfm.Identification(), sfm);
				}
			}
			if(sfms.Count == 0) { // init only, if nothing has been put into 'trash list'....	
				try {
					sfms.Refresh(true);
					foreach(SsoManualGroup sfm in sfms) {
						m_trashcan[sfm.Identification()] = sfm;
					}
				} catch(Exception e) { // catch any error to avoid exception in UI...
					AlnoLix.Tools.Log.LOG.WriteError(e);
				}
			}
			if(sfms.Count == 0) {
				return null;
			}
			return sfms;
		}// RummageTrashcan
		
		/// <summary>
		/// Access to a <see cref="IDataObject"/> object
		/// of the current collection's sub datatype via the object's <see cref="IdentificationName"/> or <see cref="Name"/>. 
		/// </summary>
		/// <param name="memberName">The <em>Name</em> of the instance to access.</param>
		/// <returns>The <see cref="IDataObject"/> of the current collection's sub datatype, 
		/// if <paramref name="memberName"/> identifies a 
		/// <em>named</em> instance which is a member of the current collection .
		/// <br>Otherwise a <see cref="MemberDoesNotExistOrIsNotAccessibleException"/>.</br>
		/// </returns>
		public SsoManualGroup this[string memberName]
		{
			get {
				CheckTimeStamp();
				OnAccess();
				SsoManualGroup so = Name(memberName);
				if(so == null && Root().IndexerThrowsException) {
					throw new MemberDoesNotExistOrIsNotAccessibleException
					(ObjectType(), memberName);
				} else {
					return so;
				}
			}
		}
		
		/// <summary>
		/// This method returns "true", if the there is a name in the collection.
		/// </summary>
		/// <param name="memberName">The instance's <em>name</em> to identify.</param>
		/// <returns>true, if <paramref name="memberName"/> identifies a <em>named</em> 
		/// instance which is member of the current collection.
		/// Otherwise false.
		/// </returns>
		public bool ContainsName(string name)
		{
			return (Name(name) == null ? false : true);
		}
		
		/// <summary>
		/// Case-insensitive match through ToUpper that returns the first hit in enumeration order.
		/// Members without a name are skipped, and a null name gives null.
		/// </summary>
		private SsoManualGroup Name(string membername)
		{
			if(membername == null) {
				return null;
			}
			SsoManualGroup name = null;
			SsoManualGroupsEnumerator dse = GetEnumerator();
			while(dse.MoveNext())
			{
				name = dse.Current;
				if(((name != null) && (name.Name != null)) && 
				   name.Name.ToUpper().Equals(membername.ToUpper())) {
					return name;
				}
			}
			return null;
		}
		#endregion
		#region internal parts
		#region collection operations
		/// <summary>
		/// Type of members of current class.
		/// </summary>
		public override string ObjectType()
		{
			return "SsoManualGroup";
		}
		
		/// <value>ID</value>
		internal override string IdentificationColumn()
		{
			return "ID";
		}
		
		internal override bool IsSsoMember()
		{
			return true;
		}
		
		internal override bool MultipleParentType()
		{
			return true;
		}
		
		internal override bool CheckoutEnabled()
		{
			return true;
		}
		
		internal SsoManualGroup Parent
		{
			get { return (SsoManualGroup) m_Parent; }
		}
		#endregion
		#region new object
		/// <summary>
		/// Creates (inits) the member of type <see cref="SsoManualGroup"/> from the
		/// <see cref="DataRow"/> provided.
		/// </summary>
		/// <param name="dr">Data record.</param>
		protected internal override DataObjectBase CreateMember( DataRow dr)
		{	
			// The ID column must hold Guid text. Other text throws here, outside the try below.
			Guid objectID = new Guid(dr[IdentificationColumn()].ToString());
			SsoManualGroup om = Root().Factory.CreateSsoManualGroup(objectID, this, IsReadOnly);
			// A row refreshes only an instance that is not yet valid and not checked out. A
			// checked-out instance is never overwritten from the row.
			if((om != null) && (!(om.IsValid)) && (!(om.IsCheckedout))) {
				om.Refresh(dr);
			}
			// Errors while setting the status or post-initializing are swallowed, and the member
			// is still returned.
			try {
				EObjectStatus objectStatus = (EObjectStatus) Convert.ToInt32(dr["StampStatus"]);
				om.InitStatus(objectStatus, false);
				om.PostInitialize();
			} catch(Exception) {}
			return om;
		}
		#endregion
		#region new special ct objects
		/// <summary>
		/// Creates a new instance of class <see cref="SsoManualGroup"/>.
		/// Assigns a new unique <see cref="System.Guid"/> as the instance's <em>ID</em>.
		/// </summary>
		/// <returns>The <see cref="SsoManualGroup"/> instance.</returns>
		public SsoManualGroup Add()
		{
			return this.Add(Guid.NewGuid());
		}// Add;
		
		/// <summary>
		/// Creates a new instance of class <see cref="SsoManualGroup"/>.
		/// </summary>
		/// <param name="id">The unique <see cref="System.Guid"/> of the instance.</param>
		/// <returns>The <see cref="SsoManualGroup"/> instance.</returns>
		public SsoManualGroup Add(Guid id)
		{
			// A read-only collection throws instead of adding. The new member gets New status and
			// the given id. When this collection's parent is also a group of the same type, the
			// new group records that parent as IDParentManualGroup.
			this.OnAccess();
			SsoManualGroup o = null;
			if(!(IsReadOnly)) {
				o = Root().Factory.CreateSsoManualGroup(id, this, IsReadOnly);
				if(o != null) {
					o.InitStatus(EObjectStatus.Inserted, true); // saved with ID...
					if ((m_Parent) != null && (o.GetType() == m_Parent.GetType())) {
						o.IDParentManualGroup = m_Parent.Identification();
					}
					o.PostInitialize();
					AddMemberToCollection(o);
				}
			} else {
				throw new CollectionIsReadOnlyException(ObjectType());
			}
			return o;
		}// Add
		#endregion new
		#region enumerator
		public class SsoManualGroupsEnumerator
		{
			IEnumerator baseEnumerator;
			public SsoManualGroupsEnumerator(IEnumerator baseEnum)
			{
				this.baseEnumerator = baseEnum;
			}
			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}
			
			/// <summary>
			/// The base enumerator yields dictionary entries, so the group is the entry's value.
			/// Unlike GetEnumerator, this does no timestamp check.
			/// </summary>
			public SsoManualGroup Current
			{
				get {
					Object o = this.baseEnumerator.Current;
					return (SsoManualGroup) ((DictionaryEntry)o).Value;
				}
			}
			public void Reset()
			{
				baseEnumerator.Reset();
			}
		}
		#endregion
		#endregion
	}
}
