/*
 * Holds the ProjectSharedString members of one Project and lets callers find them by Guid, by
 * position or by case-insensitive name, add new ones and list deleted ones. Lookups first call
 * CheckTimeStamp and OnAccess, then read the inherited m_diction map; the positional indexer and
 * Name walk the typed enumerator, which unwraps each DictionaryEntry value. CreateMember builds
 * members from database rows through the root Factory. Add builds them in memory with Inserted
 * status and the parent project's ID before putting them into the collection.
 */
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;
using AlnoLix.Tools.Log;

using System;
using System.Data;

namespace AlnoLix.Tree
{

	#region ProjectSharedStrings
	public class ProjectSharedStrings : DataCollectionBase
	{
         /// <summary>
         /// Typed wrapper over the base dictionary enumerator: each item is a DictionaryEntry whose
         /// Value is cast to ProjectSharedString, so an entry of another type makes Current throw
         /// InvalidCastException.
         /// </summary>
         public class ProjectSharedStringsEnumerator
        {
            private System.Collections.IEnumerator baseEnumerator;

            public ProjectSharedStringsEnumerator(System.Collections.IEnumerator baseEnum)
            {
                 this.baseEnumerator=baseEnum;
            }

            public bool MoveNext()
            {
                 return baseEnumerator.MoveNext();
            }

            public ProjectSharedString  Current
            {
                get
                {
                     System.Collections.DictionaryEntry entry=(System.Collections.DictionaryEntry)baseEnumerator.Current;
                     return (ProjectSharedString )entry.Value;
                }
            }

            public void Reset()
            {
                 baseEnumerator.Reset();
            }
        }

		protected internal ProjectSharedStrings(DataObjectBase Parent, bool ReadOnly)
			: base(Parent, ReadOnly)
		{
		}

		public ProjectSharedString  this[Guid key]
        {
             get
             {
                 CheckTimeStamp();
                 OnAccess();

                 // A missing key gives null here; whether the caller then sees null or an
                 // exception depends on the root's IndexerThrowsException flag.
                 object retval=m_diction[key];

                 if (retval==null && Root().IndexerThrowsException)
                 {
                     throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key);
                 }

                 return (ProjectSharedString) retval;
             }
        }


        /// <summary>
        /// Position lookup. Without an order list, the position counts along the enumeration order,
        /// and a negative or too-large index returns null; for example, with three members, Index 3
        /// gives null.
        /// </summary>
        public ProjectSharedString  this[int Index]
        {
             get
             {
				 int idx=-1;
				 ProjectSharedString t=null;

                 if (m_orderlist==null)
                 {
                     ProjectSharedStrings.ProjectSharedStringsEnumerator en=GetEnumerator();


                     while (en.MoveNext())
					 {
                         idx++;
                         t= en.Current;
                         if (idx==Index)
                         {
						    return t;
                         }
					 }
                 }
                 else
                 {
                     // When the index lies past the known order, every member in m_diction not yet
                     // listed is appended, with the next position as its key. For example, an
                     // order list of 2 entries and 3 members gives the third member key 2, so
                     // Index 2 then resolves.
                     if (Index>=m_orderlist.Count)
                     {

                        foreach (System.Collections.DictionaryEntry entry in m_diction)
                        {
                            DataObjectBase obj = (DataObjectBase) entry.Value;
                            System.Guid id = obj.Identification();
                            if (!m_orderlist.ContainsValue(id))
                            {
                                m_orderlist.Add(m_orderlist.Count,obj.Identification());
                            }
                        }
                    }


                    if (Index<m_orderlist.Count)
                    {
                         System.Guid key= m_orderlist[Index];
                         // Goes through the Guid indexer, so a listed ID that is no longer present
                         // may throw rather than return null, depending on IndexerThrowsException.
                         return this[key];
                    }
                }

			    return null;

             }
        }

        public  ProjectSharedStrings.ProjectSharedStringsEnumerator GetEnumerator()
        {
             CheckTimeStamp();
             OnAccess();
             return new ProjectSharedStrings.ProjectSharedStringsEnumerator(base.GetEnumerator());
        }

		

		/// <summary>
		/// Builds a separate read-only, parentless collection flagged as trash, sharing this root
		/// and where clause, from the deleted members cached in m_trashcan.
		/// </summary>
		public ProjectSharedStrings RummageTrashcan()
		{
			CheckTimeStamp();
			OnAccess();
			ProjectSharedStrings retval=new ProjectSharedStrings(null,true);
			retval.m_isTrash=true;
			retval.Root(Root());
            retval.m_WhereClause=m_WhereClause;
			foreach (System.Collections.DictionaryEntry entry in m_trashcan)
			{
                ProjectSharedString obj = (ProjectSharedString) entry.Value;
				if (obj !=null) 
				{
					retval.m_diction.Add(obj.Identification(),obj); 
				}
			}
			
			// Storage is queried only when the cache held nothing. The loaded members are stored
			// back in m_trashcan, so the next call is served from the cache. A failure is logged
			// and leads to the null result below.
			if (retval.Count==0)
			{
				try
				{
					retval.Refresh(true);
					foreach (DataObjectBase obj in retval)
					{
                        m_trashcan[obj.Identification()]=obj;
					}
				}
				catch (Exception e)
				{
				    LOG.WriteError(e);
				}
			}
			// Callers get null, not an empty collection, when there are no deleted members.
			if (retval.Count==0)
			{
				return null;
			}
			return retval;
		}	
		/// <summary>
		/// Name lookup mirrors the Guid indexer: a null from Name throws only when the root's
		/// IndexerThrowsException flag is set.
		/// </summary>
		public  ProjectSharedString  this[string memberName]
		{
			get
			{
				CheckTimeStamp();
				OnAccess();
				ProjectSharedString retval=Name(memberName);
				if (retval==null && Root().IndexerThrowsException)
				{
					throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(),memberName);
				}
				return retval;
			}
		}

		/// <summary>
		/// Returns false for a missing or null name without consulting IndexerThrowsException.
		/// </summary>
		public bool ContainsName(string name)
		{
			return ( Name(name)!=null);
		}
		
		/// <summary>
		/// Linear, case-insensitive scan that compares upper-cased names and returns the first
		/// match in enumeration order, so duplicate names resolve to whichever comes first. Members
		/// with a null Name are skipped.
		/// </summary>
		private ProjectSharedString  Name(string membername)
		{
			if (membername==null)
			{
				return null;
			}
			ProjectSharedString retval=null;
			
			ProjectSharedStrings.ProjectSharedStringsEnumerator en=GetEnumerator();

			while(en.MoveNext())
			{
				retval=en.Current;
				if (retval !=null && retval.Name!=null && retval.Name.ToUpper().Equals(membername.ToUpper()))
				{
					return retval;
				}
			}
			return null;
		}
		public override string ObjectType()
		{
			return "ProjectSharedString";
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
		/// Casts the stored parent to Project; Add reads the parent's identification for IDProject.
		/// </summary>
		internal Project Parent
		{
			get
			{
				return (Project) m_Parent;
			}
		}



		/// <summary>
		/// Turns a data row into a member. The ID and IDProjectSharedStringType columns are parsed
		/// as Guids, so a malformed value throws here.
		/// </summary>
		protected internal override DataObjectBase CreateMember(DataRow dr)
		{
			System.Guid id =  new System.Guid( dr[this.IdentificationColumn()].ToString());
				
			ProjectSharedString  obj=Root().Factory.CreateProjectSharedString( id, new System.Guid(dr["IDProjectSharedStringType"].ToString()), this, IsReadOnly);

			// Reloads from the row only for an object that is not yet valid and not checked out,
			// so pending edits on a checked-out object are kept.
			if ((obj!=null)&& (!obj.IsValid) && (!obj.IsCheckedout)) {obj.Refresh(dr);}

			// Any exception while reading StampStatus or initializing is discarded, and the object
			// is returned anyway.
			try
			{
				EObjectStatus stampStatus =(EObjectStatus)(Convert.ToInt32(dr["StampStatus"]));
				obj.InitStatus(stampStatus,false);
				obj.PostInitialize();

				
			}
			catch (Exception)
			{}
				
			return obj;
		}

        public  ProjectSharedString  Add(System.Guid idIDProjectSharedStringType)
		{
			return Add(System.Guid.NewGuid(), idIDProjectSharedStringType);
		}
        /// <summary>
        /// A read-only collection throws CollectionIsReadOnlyException; a null from the factory
        /// gives a null result with nothing added. The object is marked Inserted before its type ID
        /// and owning project ID are set, and PostInitialize runs before it joins the collection.
        /// </summary>
        public ProjectSharedString Add(System.Guid id, System.Guid idIDProjectSharedStringType)
		{
			OnAccess();
			ProjectSharedString retval=null;
			if (!IsReadOnly)
			{
				ProjectSharedString  obj=Root().Factory.CreateProjectSharedString( id, idIDProjectSharedStringType, this, IsReadOnly);
				if (obj != null)
				{
				    obj.InitStatus(EObjectStatus.Inserted,true);
                    obj.ProjectSharedStringTypeID=idIDProjectSharedStringType;
                    obj.IDProject=m_Parent.Identification();
                    				
					obj.PostInitialize();
					AddMemberToCollection(obj);
					retval=obj;
				}
			}
			else
			{
				throw new CollectionIsReadOnlyException(this.ObjectType());
			}
			return retval;
		}

														

	}
	#endregion
}
