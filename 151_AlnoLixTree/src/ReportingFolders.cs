/*
 * Holds ReportingFolder objects in a dictionary keyed by Guid, and finds them by Guid, by position
 * or by name without regard to case. Every lookup first calls CheckTimeStamp and then OnAccess
 * before it reads m_diction. A lookup by position either walks the enumerator or, when m_orderlist
 * exists, goes through that list. New folders are made by the root's factory, marked Inserted,
 * linked to their parent and then added. Rows read from the database become members through
 * CreateMember, and RummageTrashcan builds a separate read-only collection from the removed
 * members.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using AlnoLix.Tools;
using System.Collections;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;


namespace AlnoLix.Tree
{
	public class ReportingFolders : DataCollectionBase
	{
		//use DataObjectFactory to create DataObjects
		protected internal ReportingFolders(DataObjectBase Parent,bool ReadOnly) : base(Parent,ReadOnly){}

        #region GETTERS
        //this is the drill down indexer
        public ReportingFolder this[System.Guid key]
        {
            get
            {
                CheckTimeStamp();
                OnAccess();
                // A missing key is expected to come back as null, and the root's
                // IndexerThrowsException setting then decides between throwing and returning null.
                Object O = m_diction[key];
                if (O == null && Root().IndexerThrowsException)
                {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key);
                }
                else
                {
                    return (ReportingFolder)O;
                }
            }
        }

		
		public ReportingFolder this[int Index]
		{
			get
			{
				// The counter starts at -1 so that the first MoveNext makes it 0 for the first
				// member.
				int i = -1;
				ReportingFolder T = null;
				if (m_orderlist == null)
				{
					ReportingFolders.ReportingFoldersEnumerator E = this.GetEnumerator();
					while(E.MoveNext())
					{ 
						i++;
						T = E.Current;
						if (i == Index)
						{ 
							return T; 
						} 
					} 
				}
				else
				{
					// Members added since m_orderlist was filled are appended under the next free
					// key, so a list of 3 entries gives a new member the key 3.
					if (Index >= m_orderlist.Count)
					{
						//diese Schleife wird nur nach einem NEW sinnvoll
						//add erweitert dann orderlist
						foreach (System.Collections.DictionaryEntry de in m_diction)
						{
							DataObjectBase al = (DataObjectBase)de.Value;
							System.Guid id = al.Identification();
							//nur in orderlist aufnehmen
							//wenn noch nicht drin
							if (!m_orderlist.ContainsValue(id))
							{
								m_orderlist.Add(m_orderlist.Count, al.Identification());
							}
						}   
					}

					//use this indexer
					if (Index < m_orderlist.Count)
					{
						System.Guid i1 = m_orderlist[Index];
						return this[i1];
					}
				}				
				// An index past the last member gives null and not an exception, whatever
				// IndexerThrowsException says.
				return null;			
			}

		}

        public ReportingFolders.ReportingFoldersEnumerator GetEnumerator()
        {
            CheckTimeStamp();
            OnAccess();
            return new ReportingFolders.ReportingFoldersEnumerator(base.GetEnumerator());
        }

		public ReportingFolders RummageTrashcan()
		{
			CheckTimeStamp();
			OnAccess();
			// The new collection has no parent, is read-only and is flagged as trash, and it
			// shares this collection's root and where clause, so a refresh finds the same folders.
			ReportingFolders newstammbaeume = new ReportingFolders(null,true);
			newstammbaeume.m_isTrash = true;
			newstammbaeume.Root(Root());
			newstammbaeume.m_WhereClause=m_WhereClause;
			foreach(System.Collections.DictionaryEntry O in m_trashcan)
			{
				ReportingFolder H = (ReportingFolder)O.Value;
				if(H != null)
				{
					newstammbaeume.m_diction.Add(H.Identification(),H);
				}
			}
			// When nothing is held in m_trashcan yet, the folders are loaded from the database,
			// trash included, and stored in m_trashcan so that later calls reuse them; a failure
			// is only logged.
			if(newstammbaeume.Count == 0)
			{
				try
				{
					//refresh (also from trashcan)
					newstammbaeume.Refresh(true);
					//add found members to trashcan
					foreach(DataObjectBase F in newstammbaeume)
					{
						m_trashcan[F.Identification()] = F;
					}
				}
				catch(Exception x)
				{
					AlnoLix.Tools.Log.LOG.WriteError(x);
				}
			}
			// An empty result gives null, not an empty collection.
			if(newstammbaeume.Count ==0)
			{
				return null;
			}
			else
			{
				return newstammbaeume;
			}
		}
        #endregion
		#region CONTAINS
		
		
		public ReportingFolder this[string memberName] 
		{ 
			get 
			{ 
				CheckTimeStamp();
				OnAccess();
					ReportingFolder m = Name(memberName);
					if( m == null && Root().IndexerThrowsException)
					{ 
						throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(),memberName);
					} 
					return m;
			} 
		} 
		public bool ContainsName(string name) 
		{ 
			return (Name(name) != null); 
		} 
		/// <summary> 
		/// Returns the first Member that has the given name. 
		/// This method should only be used for classes HAVING Name as a property. 
		/// Returns null if the member is not found 
		/// </summary> 
		/// <param name="membername"></param> 
		/// <returns></returns> 
		private ReportingFolder Name(string membername)
		{
			if (membername == null)
			{
				return null;
			}
			ReportingFolder O = null;
			ReportingFolders.ReportingFoldersEnumerator E = this.GetEnumerator();
			while (E.MoveNext())
			{ 
					O = E.Current;

					// Both names are upper-cased, so "Sales" finds "SALES"; the first match in
					// enumeration order is returned.
					if(O != null && O.Name != null && O.Name.ToUpper().Equals(membername.ToUpper())) 
					{ 
						return O; 
					} 
			} 
			return null; 
	
		} 
		
			

		#endregion
			


		#region interne Methoden
		//returns table-name that is used for standard-db-access
		public override string ObjectType()
		{
			return "ReportingFolder";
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

		internal DataObjectBase Parent
		{
			get
			{
				return m_Parent;
			}
		}
		
		protected internal override DataObjectBase CreateMember(DataRow dr)
		{
			System.Guid ID = new System.Guid(dr[IdentificationColumn()].ToString());
			// The folder type comes from the IDReportingFolderType column. The row is copied into
			// the object only when it is not yet valid and not checked out, so edits on a
			// checked-out folder are kept.
			ReportingFolder objnew = this.Root().Factory.CreateReportingFolder(ID,new Guid(dr["IDReportingFolderType"].ToString()),this,this.IsReadOnly);
			if(objnew != null && !objnew.IsValid && !objnew.IsCheckedout)
			{
				objnew.Refresh(dr);
			}
			// Any failure here is swallowed, for example a StampStatus value that cannot be
			// converted. PostInitialize then does not run for that member.
			try
			{
				//init status flags
				EObjectStatus S = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
				objnew.InitStatus(S,false);
				objnew.PostInitialize();

			}
			catch(Exception)
			{
			}

			return objnew;
		}

		

		#region ADD
        //Add method
        public ReportingFolder Add(System.Guid idIDReportingFolderType)
        {
            return this.Add(System.Guid.NewGuid(), idIDReportingFolderType);
        }

        public ReportingFolder Add(System.Guid id, System.Guid idIDReportingFolderType)
        {
            this.OnAccess();
            ReportingFolder objnew = null;
            if (!this.IsReadOnly)
            {
                objnew = this.Root().Factory.CreateReportingFolder(id, idIDReportingFolderType, this, this.IsReadOnly);
                if (objnew != null)
                {
                    objnew.InitStatus(EObjectStatus.Inserted, true);
                    objnew.ReportingFolderTypeID = idIDReportingFolderType;
                    // When the parent is a folder of the same type, the new folder becomes its
                    // subfolder and takes the parent's IDReporting. Otherwise the parent's own
                    // identification becomes IDReporting.
                    if (objnew.GetType() == this.m_Parent.GetType()) { objnew.IDReportingParentFolder = this.m_Parent.Identification(); }
                    if (objnew.GetType() == this.m_Parent.GetType()) { objnew.IDReporting = ((ReportingFolder)this.m_Parent).IDReporting; } else { objnew.IDReporting = this.m_Parent.Identification(); }
                    objnew.PostInitialize();
                    this.AddMemberToCollection(objnew);
                }
            }
            else
            {
                // A read-only collection refuses Add with an exception instead of returning null.
                throw new CollectionIsReadOnlyException(ObjectType());
            }

            return objnew;
        }
		#endregion
			#endregion
		#region NESTED
		
		public class ReportingFoldersEnumerator
		{
			private System.Collections.IEnumerator baseEnumerator; 
			
			public ReportingFoldersEnumerator(System.Collections.IEnumerator baseEnum)
			{
				baseEnumerator = baseEnum; 
			}
			
			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}

            public ReportingFolder Current
			{
				get
				{
					object o = baseEnumerator.Current;
					// The base enumerator walks the dictionary and yields DictionaryEntry items,
					// so the folder is the entry's Value.
					return (ReportingFolder)((System.Collections.DictionaryEntry)o).Value;					
				}
			}
		
			public void Reset()
			{
				baseEnumerator.Reset();
			}
		}
		#endregion
	} // class ReportingFolders

} // namespace AlnoLix.Tree
