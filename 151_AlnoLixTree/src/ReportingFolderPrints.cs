using System;
using System.Collections;
using AlnoLix.Tools;
using System.Data;
using AlnoLix.Tools.Log;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerAPI;

namespace AlnoLix.Tree
{
	/// <summary />
	public class ReportingFolderPrints: DataCollectionBase
	{
    #region constructor

		/// <summary />
		protected internal ReportingFolderPrints(DataObjectBase Parent, bool ReadOnly):
			base(Parent, ReadOnly)
		{
		}
    #endregion constructor

		/// <summary>
		/// This property allows access to the ReportingFolderPrint objects, with the required key, via an indexer.
		/// </summary>
		public ReportingFolderPrint this [Guid key]
		{
			get
			{
			    this.CheckTimeStamp();
                this.OnAccess(); 

				// A missing key yields null here. The exception replaces it only when the root's
				// IndexerThrowsException flag is set.
				Object obj = m_diction[key];

				if ((obj == null) && (this.Root().IndexerThrowsException == true))
					throw new MemberDoesNotExistOrIsNotAccessibleException(this.ObjectType(), key);

				return (ReportingFolderPrint)obj;
			}
		}

        /// <summary>
		/// This property allows access to the ReportingFolderPrint objects, with the index, via an indexer.
		/// </summary>
		public ReportingFolderPrint this [Int32 Index]
		{
			get
			{
				// Without an order list, a position is the enumeration order of the collection. A
				// negative or out-of-range index falls through and returns null.
				int cont = -1;
				ReportingFolderPrint folderprints = null;

				if (m_orderlist == null)
				{
					// GetEnumerator runs CheckTimeStamp and OnAccess. The order-list branch gets
					// the same checks through the Guid indexer.
					ReportingFolderPrints.ReportingFolderPrintsEnumerator foldersprArr = GetEnumerator();

					while (foldersprArr.MoveNext())
					{
						cont++;
						folderprints = foldersprArr.Current;
						if (cont == Index)
							return folderprints;
					}
				}
				else
				{
					// Members not yet in the order list are appended after the existing positions,
					// in dictionary order. For example, with 3 ordered ids and 5 members, the two
					// unlisted members take positions 3 and 4.
					if (Index >= m_orderlist.Count)
					{
						foreach (DictionaryEntry de in (m_diction))
						{
							DataObjectBase dob = (DataObjectBase)de.Value;
							Guid gid = dob.Identification();
							if (!m_orderlist.ContainsValue(gid))
								m_orderlist.Add(m_orderlist.Count, dob.Identification());
						}
					}

					if (Index < m_orderlist.Count)
					{
						Guid gid = m_orderlist[Index];
						// This goes through the Guid indexer, so it may throw instead of returning
						// null, depending on IndexerThrowsException.
						return this[gid];
					}
				}

				return null;
			}
		}

		/// <summary>
		/// Gets the enumerator for this collection
		/// </summary>
		public ReportingFolderPrintsEnumerator GetEnumerator()
		{
			CheckTimeStamp();
			OnAccess();
			return new ReportingFolderPrintsEnumerator(base.GetEnumerator());
		}

		/// <summary>
		/// Retrieve all <see cref="ReportingFolderPrint">ReportingFolderPrints</see> inside Trash.
		/// </summary>
		/// <remarks>This method allows to retrieve all deleted 
		/// <see cref="ReportingFolderPrint">ReportingFolderPrints</see> in the database</remarks>
		/// <returns>Returns a <see cref="ReportingFolderPrints">ReportingFolderPrints</see> collection with all deleted <see cref="ReportingFolderPrint">ReportingFolderPrints</see> or null if no 
		/// <see cref="ReportingFolderPrint">ReportingFolderPrints</see> are located inside Trash.</returns>
		public ReportingFolderPrints RummageTrashcan()
		{
			CheckTimeStamp();
            OnAccess(); 

			// intialize collection with all parameters
			//
			ReportingFolderPrints child = new ReportingFolderPrints(null, true);
			// The trash collection is read-only and has no parent. It only shares the root and
			// filter of this collection.
			child.m_isTrash = true;

			// To search full referenced cos
			child.Root(this.Root());

			// Copying the where clause makes a refresh of the trash use the same filter as this
			// collection.
			child.m_WhereClause = m_WhereClause;

			// fill it with values, only if there are members inside trashcan
			//
			foreach (System.Collections.DictionaryEntry de in m_trashcan)
			{
				ReportingFolderPrint member = (ReportingFolderPrint)de.Value;
				if (member != null)
					child.m_diction.Add(member.Identification(), member);
			}

			// The database is queried only when the cached trashcan holds no members. A failed
			// refresh is logged and not rethrown, so the caller then receives null.
			if (child.Count == 0)
			{   // try to refresh this trashcan
				try
				{
					child.Refresh(true);

					// update IDS into _m_trashcan_
					foreach (DataObjectBase child01 in child)
					{
						// Storing refreshed members lets the next call serve them from m_trashcan
						// without another refresh.
						m_trashcan[child01.Identification()] = child01;
					}
				}
				catch (Exception ex)
				{
					AlnoLix.Tools.Log.LOG.WriteError(ex);
				}
			}

			// An empty trash returns null, never an empty collection.
			if (child.Count == 0)
				return null;
			else
				return child;
		}

		/// <summary>
		/// This property allows access to the ReportingFolderPrint objects, with the required name, via an indexer.
		/// </summary>
		public ReportingFolderPrint this [String memberName]
		{
			get
			{
			    this.CheckTimeStamp();
                this.OnAccess(); 

				ReportingFolderPrint obj = Name(memberName);

				if ((obj == null) && (this.Root().IndexerThrowsException == true))
					throw new MemberDoesNotExistOrIsNotAccessibleException(this.ObjectType(), memberName);

				return obj;
			}
		}

        /// <summary />
		public bool ContainsName(String name)
		{
			return Name(name) != null;
		}


		/// <summary>
		/// Names are compared case-insensitively through ToUpper, and the first match in
		/// enumeration order wins. A null name, or members with a null Name, never match.
		/// </summary>
		private ReportingFolderPrint Name(String membername)
		{
			if (membername == null)
				return null;

			ReportingFolderPrint reportprint = null;
			ReportingFolderPrints.ReportingFolderPrintsEnumerator enumeratorReportprints = this.GetEnumerator();

			while (enumeratorReportprints.MoveNext())
			{
				reportprint = enumeratorReportprints.Current;

				if (reportprint != null && reportprint.Name != null  &&
					reportprint.Name.ToUpper().Equals(membername.ToUpper()))
					return reportprint;
			}

			return null;
		}

		public override string ObjectType() 
		{
			return ReportingFolderPrint.OBJECT_TYPE;
		}

		internal override string IdentificationColumn()
		{
			return ReportingFolderPrint.MEMBER_ID;
		}

		internal override bool IsSsoMember()
		{
			return ReportingFolderPrint.OBJECTGROUP_SSO;
		}

		internal override bool MultipleParentType()
		{
			return true;
		}

		internal override bool CheckoutEnabled()
		{
			return true;
		}

		internal ReportingFolder Parent { get { return (ReportingFolder)m_Parent; } }

		/// <summary>
		///  This method create a member and add it to the collection
		/// </summary>
		protected internal override DataObjectBase CreateMember(DataRow dr)
		{
			// Create identificator
			Guid guid = new Guid(dr[IdentificationColumn()].ToString());
			// The factory may return an existing instance. It is refreshed from the row only when
			// not valid and not checked out, so a checked-out member keeps its in-memory values.
			ReportingFolderPrint member = this.Root().Factory.CreateReportingFolderPrint(guid, this, IsReadOnly);

			if (member != null && !member.IsValid && !member.IsCheckedout)
				member.Refresh(dr);							

            #region update read-only properties

            // StampStatus must convert to an integer. Any exception from the status or
            // PostInitialize is swallowed, and the member is still returned.
            try
            {
                EObjectStatus localmemberstatus = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
                member.InitStatus(localmemberstatus, false);

                // posinitialize is always necessary
                // in order to call FillLazy() of data and geometry !!
                member.PostInitialize();
            }
            catch (Exception)
            {
                // in process mode we cannot let the program crash because of not being able to load an element 
                // (this will wrongly stop a whole process flow)
            }           
			#endregion update read-only properties

			return member;
		}

		/// <summary>
		/// This method always add an object to the memory.
		/// </summary>
		public ReportingFolderPrint Add()
		{
            return Add(Guid.NewGuid());
		}

		/// <summary>
		/// This method adds specified object to the collection.
		/// </summary>
		/// <param name="id">Id for the ReportingFolderPrint object that will be added.</param>
		public ReportingFolderPrint Add(Guid id)
		{
			this.OnAccess();

			ReportingFolderPrint member= null;

			// A read-only collection throws. Null is returned only when the factory yields no
			// member.
			if (!(IsReadOnly))
			{
				member = this.Root().Factory.CreateReportingFolderPrint(id, this, IsReadOnly); 

				if (member != null)
				{
					// The member gets its new status and folder id and is post-initialized before
					// it enters the collection.
					member.InitStatus(AlnoLix.ServerAPI.Database.EObjectStatus.Inserted, true);
					member.IDReportingFolder = m_Parent.Identification();
					member.PostInitialize();
					this.AddMemberToCollection(member);
				}
			}
			else
				throw new CollectionIsReadOnlyException(ObjectType());

			return member;
		}

		/// <summary>
		/// Nested class
		/// </summary>
		public class ReportingFolderPrintsEnumerator
		{
			private System.Collections.IEnumerator baseEnumerator;

			/// <summary />
			public ReportingFolderPrintsEnumerator(System.Collections.IEnumerator baseEnum)
			{
				baseEnumerator = baseEnum;
			}

			/// <summary />
			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}

			/// <summary />
			public ReportingFolderPrint Current
			{
				get
				{
					Object obj = baseEnumerator.Current;
					// This assumes the base enumerator yields DictionaryEntry items whose Value is
					// a ReportingFolderPrint. Anything else throws InvalidCastException.
					return (ReportingFolderPrint)((System.Collections.DictionaryEntry)obj).Value;
				}					 
			}

			/// <summary />
			public void Reset()
			{
				baseEnumerator.Reset();
			}
		}  
	}
}
