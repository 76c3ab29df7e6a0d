namespace AlnoLix.Tree
{
	using System;
	using System.Data;
	using System.Collections;

	using AlnoLix.Tools;
	using AlnoLix.Tools.Log;
	using AlnoLix.ServerAPI.Database;


	/// <summary>
	/// Points of view stored in one report folder, whose ReportingFolder is the parent.
	/// </summary>
	public class ReportingPOVs:DataCollectionBase
	{
		protected internal ReportingPOVs(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
		{}
	
		/// <summary>Indexer to retrieve a ReportingPOV object using its key value</summary>
		public ReportingPOV this[Guid key]
		{
			get
			{
				CheckTimeStamp();
				OnAccess();

				ReportingPOV	ao=(ReportingPOV) m_diction[key];
				// A missing key gives null unless the root sets IndexerThrowsException.
				if (ao==null && this.Root().IndexerThrowsException) {
					throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key);
				}
				
				return ao;
			}
		}

		/// <summary>Indexer by ordinal position in the collection: 0 is first!</summary>
		/// <remarks>Positions are those of the sort order: If it does not exist then new access to Server</remarks>
		public ReportingPOV this[int Index]
		{
			get
			{
				int				i=-1;
				ReportingPOV	ao=null;
				Guid			gd;

				// No sort order?
				if (m_orderlist==null) {
					// Yes... use cached enumerator
					ReportingPOVsEnumerator enu=GetEnumerator();
					while (enu.MoveNext()) {
						i++;
						ao=enu.Current;
						if (i==Index) {
							return ao;
						}
					}
				} else {
					// No... extend sort order with the cached members not yet in it
					if (Index>=m_orderlist.Count) {
						foreach (DictionaryEntry entry in m_diction) {
							ao=(ReportingPOV)entry.Value;
							gd=ao.Identification();
							// Not in order
							if (!m_orderlist.ContainsValue(gd)) {
								m_orderlist.Add(m_orderlist.Count, ao.Identification());
							}
						}
					}

					// Is at a position already in list?
					if (Index<m_orderlist.Count) {
						gd=m_orderlist[Index];
						// This goes through the Guid indexer, so an unknown ID can throw when
						// IndexerThrowsException is set.
						return this[gd];
					}
				}

				return null;
			}
		}

		public ReportingPOVsEnumerator GetEnumerator()
		{
			CheckTimeStamp();
			OnAccess();
			return new ReportingPOVsEnumerator(base.GetEnumerator());
		}

		public ReportingPOVs RummageTrashcan()
		{
			CheckTimeStamp();
			OnAccess();
			
			// The trash view is read-only and parentless, but it shares the root and filter of
			// this collection.
			ReportingPOVs	trashColl=new ReportingPOVs(null, true);
			trashColl.m_isTrash=true;
			trashColl.Root(this.Root());
			trashColl.m_WhereClause=m_WhereClause;

			foreach (DictionaryEntry col in m_trashcan) {
				ReportingPOV cachedObj=(ReportingPOV)col.Value;
				if (cachedObj!=null)
					trashColl.m_diction.Add(cachedObj.Identification(), cachedObj);
			}
			// When nothing is cached in the trash, it is fetched from the server and kept in
			// m_trashcan for the next call. Load errors are logged, not thrown.
			if (trashColl.Count==0) {
				// hmm no luck, refetch all
				try {
					trashColl.Refresh(true);
					// populate current trashcan.
					foreach (DataObjectBase	objB in trashColl) {
						m_trashcan[objB.Identification()]=objB;
					}
				} catch (Exception e) {
					LOG.WriteError(e);
				}
			}
			// Gives null, not an empty collection, when the trash holds nothing.
			if (trashColl.Count==0) {
				return null;
			}
			return trashColl;
		}


		#region  Dictionary Methods

		public ReportingPOV this[string memberName]
		{
			get
			{
				CheckTimeStamp();
				OnAccess();

				ReportingPOV	ao=Name(memberName);
				if (ao==null && this.Root().IndexerThrowsException) {
					throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), memberName);
				}
				
				return ao;
			}
		}

		/// <summary>
		/// Goes through Name, so a missing name never throws, even when IndexerThrowsException is
		/// set.
		/// </summary>
		public bool ContainsName(string name)
		{
			return (!(Name(name)==null));
		}

		private ReportingPOV Name(string membername)
		{
			if (membername==null) {
				return null;
			}

			ReportingPOV	val=null;
			ReportingPOVsEnumerator	enu=GetEnumerator();
			while (enu.MoveNext()) {
				val=enu.Current;
				// Names are compared upper-cased, so matching ignores case. The first match in
				// enumeration order wins, and members without a name are skipped.
				if (val!=null && val.Name!=null && val.Name.ToUpper().Equals(membername.ToUpper())) {
					return val;
				}
			}

			return null;
		}

		#endregion

		#region IDataHandling Abstract Members

		public override string ObjectType()
		{
			return "ReportingPOV";
		}

		internal override string IdentificationColumn()
		{
			return ReportingPOV.MEMBER_ID;
		}

		internal override bool IsSsoMember()
		{
			return ReportingPOV.OBJECTGROUP_SSO;
		}

		internal override bool MultipleParentType()
		{
			return true;
		}

		internal override bool CheckoutEnabled()
		{
			return true;
		}


		#endregion

		internal ReportingFolder Parent
		{
			get
			{
				return (ReportingFolder)m_Parent;
			}
		}

		protected internal override DataObjectBase CreateMember(DataRow dr)
		{
			// The ID column must hold a Guid string, or the Guid constructor throws.
			Guid id=new Guid(dr[this.IdentificationColumn()].ToString());
			ReportingPOV obj=this.Root().Factory.CreateReportingPOV(id, this, this.IsReadOnly);
			// An instance from the factory that is already valid or checked out is not overwritten
			// from the row.
			if (obj!=null && !obj.IsValid && !obj.IsCheckedout) {
				obj.Refresh(dr);
			}
			// If StampStatus is missing or not a number, status setup and PostInitialize are
			// skipped and the object is returned as it is.
			try {
				EObjectStatus st=(EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
				obj.InitStatus(st, false);
				obj.PostInitialize();
			} catch (Exception) {
			}

			return obj;
		}

		/// <summary>
		/// <para>Creates a new object in the collection</para>
		/// <para>The new object is added to the current collection cache and the counter is incremented</para>
		/// </summary>
		public ReportingPOV Add()
		{
			// New Id
			return Add(Guid.NewGuid());
		}

		/// <summary>
		/// <para>Creates a new object in the collection having the Guid</para>
		/// <para>The new object is added to the current collection cache and the counter is incremented</para>
		/// </summary>
		public ReportingPOV Add(Guid id)
		{
			OnAccess();
			ReportingPOV	obj=null;

			// Are we readonly?
			if (!IsReadOnly) {
				obj=this.Root().Factory.CreateReportingPOV(id, this, IsReadOnly);
				if (obj!=null) {
					// Setup the new object status
					obj.InitStatus(EObjectStatus.Inserted, true);

					// The folder link is set after the New status and before PostInitialize runs.
					obj.IDReportingFolder=m_Parent.Identification();

					obj.PostInitialize();

					// Add to current collection
					AddMemberToCollection(obj);
				}
			}
			else {
				// A trash collection is read-only, so Add throws here before m_Parent would be
				// read.
				throw new CollectionIsReadOnlyException(ObjectType());
			}

			return obj;
		}



		// Enumerator for Strongly Typed Collection ReportingPOV
		public class ReportingPOVsEnumerator
		{
			IEnumerator baseEnumerator;
			
			public ReportingPOVsEnumerator(IEnumerator baseEnum)
			{
				baseEnumerator=baseEnum;
			}

			public  bool MoveNext() 
			{
				return baseEnumerator.MoveNext();
			}
			
			public ReportingPOV Current
			{
				get
				{
					DictionaryEntry	de=(DictionaryEntry)baseEnumerator.Current;
					// Values come in dictionary order, not in the collection's sort order.
					return (ReportingPOV)(de.Value);
				}
			}

			public void Reset()
			{
				baseEnumerator.Reset();
			}
		}

	}
}
