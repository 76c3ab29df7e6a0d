using System;
using System.Data;
using System.ComponentModel;

using AlnoLix.Tools;
using AlnoLix.Tools.Log;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Resource;
using AlnoLix.Replication;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Holds ReportingBookFolderType members keyed by Guid in m_diction. Every lookup and
	/// enumeration first calls CheckTimeStamp and OnAccess, so the collection can reload before it
	/// is read.
	/// </summary>
	public class ReportingBookFolderTypes : DataCollectionBase
	{		
		//---------------Constructors Methods-------------------------
		protected internal ReportingBookFolderTypes(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
		{
		}

		//---------------------INDEXERS---------------------------
		/// <summary>
		/// Gets a ReportingBookFolderType by its primary key value
		/// </summary>
		/// <param name="key">ReportingBookFolderType's primary key</param>
		public ReportingBookFolderType this[System.Guid key]
		{
			get
			{
				this.CheckTimeStamp();
				base.OnAccess();
				object o = this.m_diction[key];
				// A missing key returns null unless the root has IndexerThrowsException set, so
				// callers must handle both outcomes.
				if (o == null && this.Root().IndexerThrowsException)
				{
					// Although key exists, object couldn't be found 
					throw new MemberDoesNotExistOrIsNotAccessibleException(this.ObjectType(), key);
				}
				return (ReportingBookFolderType)o;
			}
		}		

		/// <summary>
		/// Gets a ReportingBookFolderType by index
		/// </summary>
		/// <param name="Index">index</param>
		public ReportingBookFolderType this[int Index]
		{
			get
			{
				// Warning: complexity is O(n), n is number of objects in collection
				int i = -1; // i is 0 when the first object inside the foreach loop is found
				ReportingBookFolderType localObj = null;
				// With no order list, positions follow the base enumerator's order. An index that
				// is negative or past the end returns null.
				if (m_orderlist == null)
				{
					ReportingBookFolderTypes.ReportingBookFolderTypesEnumerator enumerator = this.GetEnumerator();
					while (enumerator.MoveNext())
					{
						i ++;
						localObj = enumerator.Current;
						if (i == Index) { return localObj; }
					}					
				}
				else
				{
					// An index past the recorded order appends members that are in m_diction but
					// not yet in m_orderlist, so positions already handed out keep their members.
					// For example, if the order list holds 3 ids and the dictionary holds 5, the 2
					// missing ids take positions 3 and 4.
					if (Index >= m_orderlist.Count)
					{
						foreach(System.Collections.DictionaryEntry de in m_diction)
						{
							DataObjectBase dob = (DataObjectBase)de.Value;
							Guid id = dob.Identification();
							if (! m_orderlist.ContainsValue(id))
							{
								m_orderlist.Add(m_orderlist.Count, dob.Identification());
							}
						}
					}
					if (Index < m_orderlist.Count)
					{
						Guid key = m_orderlist[Index];
						// This goes through the key indexer, so the same access checks and the
						// throw-on-missing rule apply.
						return this[key];
					}
				}
				return null;
			}
		}

		//------------------------------------------------------------
		//--------------PUBLIC METHODS AND PROPERTIES-----------------
		//------------------------------------------------------------
		/// <summary>
		/// Returns an enumerator over this collection
		/// </summary>
		public ReportingBookFolderTypes.ReportingBookFolderTypesEnumerator GetEnumerator()
		{
			this.CheckTimeStamp();
			base.OnAccess();
			return new ReportingBookFolderTypes.ReportingBookFolderTypesEnumerator(base.GetEnumerator());
		}
		//------------------------------------------------------------
		/// <summary>
		/// Gets a collection of ReportingBookFolderType objects that have been deleted
		/// </summary>
		public ReportingBookFolderTypes RummageTrashcan()
		{
			this.CheckTimeStamp();
			base.OnAccess();

			// Create the new collection
			ReportingBookFolderTypes list = new ReportingBookFolderTypes(null, true);
			// The trash view is read-only and shares this collection's root and where clause, so
			// it loads the same scope of deleted rows.
			list.m_isTrash = true;
			list.Root(this.Root());
			list.m_WhereClause = this.m_WhereClause;

			// Add ReportingBookFolderType objects
			foreach (object o in this.m_trashcan)
			{
				ReportingBookFolderType item = (ReportingBookFolderType)((System.Collections.DictionaryEntry)o).Value;
				if (item != null) { list.m_diction.Add(item.Identification(), item); }
			}

			// Refresh the new collection
			if (list.Count == 0)
			{
				// The database is read only when no trashed members are held in memory. Refresh
				// errors are logged and swallowed, so a failed load ends as a null result.
				try
				{
					// read-only check is done inside
					list.Refresh(true);

					// move trashed objects to the collection for possible recovery
					foreach (DataObjectBase dob in list)
					{
						// Loaded trash members are stored in this collection's trashcan, so a
						// later call answers from memory and the members stay available for
						// recovery.
						m_trashcan[dob.Identification()] = dob; // if exists, is updated
					}
				}
				catch (Exception ex)
				{
					LOG.WriteError(ex);
				}
			}

			// Callers get null, not an empty collection, when nothing is trashed.
			if (list.Count == 0) { return null; } else { return list; }
		}
		//------------------------------------------------------------

		//---------------------INDEXERS---------------------------
		/// <summary>
		/// Gets a ReportingBookFolderType by its name		
		/// </summary>
		/// <param name="memberName">ReportingBookFolderType name</param>
		public ReportingBookFolderType this[string memberName]
		{
			get
			{
				this.CheckTimeStamp();
				base.OnAccess();
				ReportingBookFolderType item = Name(memberName);
				if (item == null && this.Root().IndexerThrowsException)
				{
					// Although name exists, object couldn't be found 
					throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), memberName);
				}
				return item;
			}
		}

		//------------------------------------------------------------
		//--------------PUBLIC METHODS AND PROPERTIES-----------------
		//------------------------------------------------------------
		/// <summary>
		/// Check if the collection contains a ReportingBookFolderType by its name
		/// </summary>
		/// <param name="name">ReportingBookFolderType name</param>
		public bool ContainsName(string name)
		{
			return (Name(name) != null);
		}
		//------------------------------------------------------------
		private ReportingBookFolderType Name(string membername)
		{
			// Warning: complexity is O(n), n is number of objects in collection
			// Be careful if you have to do a double check of existence		
			if (membername == null) { return null; }
			ReportingBookFolderType candidate = null;
			ReportingBookFolderTypes.ReportingBookFolderTypesEnumerator enumerator = this.GetEnumerator();
			while (enumerator.MoveNext())
			{
				candidate = enumerator.Current;
				// The name match ignores case through culture-sensitive ToUpper. The first match
				// in enumeration order wins, and members with a null name never match.
				if (candidate != null && candidate.Name != null && candidate.Name.ToUpper().Equals(membername.ToUpper())) 
				{ 
					return candidate; 
				}
			}
			return null;
		}

		/// <summary>
		/// Gets a ReportingBookFolderType given the enumeration key
		/// </summary>
		/// <param name="enumKey">Enumeration key of ReportingBookFolderType</param>
		public ReportingBookFolderType this[EReportingBookFolderType enumKey]
		{
			get
			{
				// GetEnumID maps an enum key to a Guid, which is then looked up like any other
				// key.
				Guid id = ReportingBookFolderType.GetEnumID(enumKey);
				return this[id];
			}
		}

		//-----------INTERNAL AND PROTECTED METHODS AND PROPS-----------
		//------------------------------------------------------------		
		public override string ObjectType() { return "ReportingBookFolderType"; }
		//------------------------------------------------------------
		internal override string IdentificationColumn() { return "ID"; }
		//------------------------------------------------------------
		internal override bool IsSsoMember() { return false; }       
		//------------------------------------------------------------
		internal override bool MultipleParentType() { return true; }
		//------------------------------------------------------------
		internal override bool CheckoutEnabled() { return false; }
		//------------------------------------------------------------
		protected internal override DataObjectBase CreateMember(DataRow dr)
		{
			// The ID is read through ToString, so both Guid and string column values parse. A
			// DBNull or malformed value throws here, before any member is created.
			Guid id = new System.Guid(dr[this.IdentificationColumn()].ToString());
			ReportingBookFolderType member = this.Root().Factory.CreateReportingBookFolderType(id, this, this.IsReadOnly);
			if (member != null) 
			{
				// The row is applied only when the member is not yet valid and not checked out, so
				// loaded or checked-out state is not overwritten.
				if (! member.IsValid && ! member.IsCheckedout) 
				{ 
					member.Refresh(dr); 	
				}
				try
				{
					// Initializes status and then invokes both PostInitialize and IntegrityCheck
					EObjectStatus Status = default(EObjectStatus);
					member.InitStatus(Status, false);
					member.PostInitialize();
				}
				catch (Exception)
				{
				}
			}
			return member;
		}
		//--------------Public Methods---------------
		/// <summary>
		/// Adds a new member object to this collection
		/// </summary>
		public ReportingBookFolderType Add()
		{
			return Add(Guid.NewGuid());
		}
		//------------------------------------------------------------
		/// <summary>
		/// Adds a new member object to this collection with the ID specified
		/// </summary>
		/// <param name="id">Sets the ID of the object</param>
		public ReportingBookFolderType Add(Guid id)
		{			
			this.OnAccess();
			ReportingBookFolderType member = null;
			// A read-only collection throws. Null is returned only when the factory yields no
			// object.
			if (!this.IsReadOnly) 
			{
				ReportingBookFolderType reportingBookFolderType = this.Root().Factory.CreateReportingBookFolderType(id, this, this.IsReadOnly);
				if (reportingBookFolderType != null) 
				{
					// The CREATED status is set before PostInitialize runs and before the member
					// joins the collection.
					reportingBookFolderType.InitStatus(EObjectStatus.Inserted, true);
					reportingBookFolderType.PostInitialize();
					this.AddMemberToCollection(reportingBookFolderType);
					member = reportingBookFolderType;
				}
			} 
			else 
			{
				throw new CollectionIsReadOnlyException(this.ObjectType());			
			}
			return member;
		}
		//------------------------------------------------------------
		public class ReportingBookFolderTypesEnumerator
		{
			private System.Collections.IEnumerator baseEnumerator;
			//---------------Constructors Methods-------------------------
			public ReportingBookFolderTypesEnumerator(System.Collections.IEnumerator baseEnum)
			{
				this.baseEnumerator = baseEnum;
			}
			//---------------Public Methods-------------------------
			/// <summary>
			/// Moves to the next element in the collection
			/// </summary>
			public bool MoveNext()
			{
				return this.baseEnumerator.MoveNext();
			}

			/// <summary>
			/// Gets the current element in the collection
			/// </summary>
			public ReportingBookFolderType Current
			{
				get 
				{ 
					object item = this.baseEnumerator.Current;
					// The base enumerator must yield DictionaryEntry items. The value is cast to
					// the member type.
					return (ReportingBookFolderType)((System.Collections.DictionaryEntry)item).Value;
				}
			}

			/// <summary>
			/// Resets the enumerator to its orginal status
			/// </summary>
			public void Reset()
			{
				this.baseEnumerator.Reset();
			}
		}
	}
}
