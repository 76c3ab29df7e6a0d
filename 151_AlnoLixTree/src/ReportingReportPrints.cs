/*
 * Holds ReportingReportPrint members whose parent may be a ReportingFolderPrint or a
 * ReportingReport, and lets callers find them by Guid or position, add new ones and list deleted
 * ones. Every lookup calls CheckTimeStamp and OnAccess before reading the inherited m_diction map.
 * Positional access walks the typed enumerator or the m_orderlist positions. Rows from storage
 * become members through CreateMember and the root Factory. Add creates members in memory with
 * Inserted status and links them to whichever parent type owns the collection.
 */
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;
using AlnoLix.Tools.Log;

using System;
using System.Data;

namespace AlnoLix.Tree
{

	#region ReportingReportPrints
	public class ReportingReportPrints : DataCollectionBase
	{
         /// <summary>
         /// Unwraps the Value of each DictionaryEntry from the base enumerator as a
         /// ReportingReportPrint; MoveNext and Reset pass straight through.
         /// </summary>
         public class ReportingReportPrintsEnumerator
        {
            private System.Collections.IEnumerator baseEnumerator;

            public ReportingReportPrintsEnumerator(System.Collections.IEnumerator baseEnum)
            {
                 this.baseEnumerator=baseEnum;
            }

            public bool MoveNext()
            {
                 return baseEnumerator.MoveNext();
            }

            public ReportingReportPrint  Current
            {
                get
                {
                     System.Collections.DictionaryEntry entry=(System.Collections.DictionaryEntry)baseEnumerator.Current;
                     return (ReportingReportPrint )entry.Value;
                }
            }

            public void Reset()
            {
                 baseEnumerator.Reset();
            }
        }

		protected internal ReportingReportPrints(DataObjectBase Parent, bool ReadOnly)
			: base(Parent, ReadOnly)
		{
		}

		public ReportingReportPrint  this[Guid key]
        {
             get
             {
                 CheckTimeStamp();
                 OnAccess();

                 // Null for an unknown key, unless the root's IndexerThrowsException flag turns
                 // that into MemberDoesNotExistOrIsNotAccessibleException.
                 object retval=m_diction[key];

                 if (retval==null && Root().IndexerThrowsException)
                 {
                     throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key);
                 }

                 return (ReportingReportPrint) retval;
             }
        }


        /// <summary>
        /// Returns the member at a zero-based position, or null when no member has that position.
        /// With no order list, the count follows enumeration order, so Index 0 is the first member
        /// enumerated.
        /// </summary>
        public ReportingReportPrint  this[int Index]
        {
             get
             {
				 int idx=-1;
				 ReportingReportPrint t=null;

                 if (m_orderlist==null)
                 {
                     ReportingReportPrints.ReportingReportPrintsEnumerator en=GetEnumerator();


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
                     // Grows the order list on demand: members not yet listed get consecutive
                     // positions starting at its current Count, in m_diction enumeration order.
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
                         // Resolving through the Guid indexer repeats the timestamp check and may
                         // throw for a vanished ID.
                         return this[key];
                    }
                }

			    return null;

             }
        }

        public  ReportingReportPrints.ReportingReportPrintsEnumerator GetEnumerator()
        {
             CheckTimeStamp();
             OnAccess();
             return new ReportingReportPrints.ReportingReportPrintsEnumerator(base.GetEnumerator());
        }

		

		/// <summary>
		/// Returns a read-only, parentless trash collection with this root and where clause, filled
		/// from m_trashcan, or null when no deleted member is found.
		/// </summary>
		public ReportingReportPrints RummageTrashcan()
		{
			CheckTimeStamp();
			OnAccess();
			ReportingReportPrints retval=new ReportingReportPrints(null,true);
			retval.m_isTrash=true;
			retval.Root(Root());
            retval.m_WhereClause=m_WhereClause;
			foreach (System.Collections.DictionaryEntry entry in m_trashcan)
			{
                ReportingReportPrint obj = (ReportingReportPrint) entry.Value;
				if (obj !=null) 
				{
					retval.m_diction.Add(obj.Identification(),obj); 
				}
			}
			
			// Storage is read only if the cached trashcan is empty, and the results are then
			// cached in m_trashcan. Errors are logged and end in the null result.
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
			if (retval.Count==0)
			{
				return null;
			}
			return retval;
		}	

		public override string ObjectType()
		{
			return "ReportingReportPrint";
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
		/// Typed as DataObjectBase because the owner can be either of the parent types that Add
		/// checks for.
		/// </summary>
		internal DataObjectBase Parent
		{
			get
			{
				return m_Parent;
			}
		}



		/// <summary>
		/// Identity comes from the ID column. The row refresh is skipped for objects that are
		/// already valid or checked out, keeping their in-memory state.
		/// </summary>
		protected internal override DataObjectBase CreateMember(DataRow dr)
		{
			System.Guid id =  new System.Guid( dr[this.IdentificationColumn()].ToString());
				
			ReportingReportPrint  obj=Root().Factory.CreateReportingReportPrint( id, this, IsReadOnly);

			if ((obj!=null)&& (!obj.IsValid) && (!obj.IsCheckedout)) {obj.Refresh(dr);}

			// Status comes from the row's StampStatus integer; any exception here is swallowed,
			// and the member is still returned.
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

        public  ReportingReportPrint  Add()
		{
			return Add(System.Guid.NewGuid());
		}
        /// <summary>
        /// Throws CollectionIsReadOnlyException for a read-only collection; a null from the factory
        /// returns null with nothing added.
        /// </summary>
        public ReportingReportPrint Add(System.Guid id)
		{
			OnAccess();
			ReportingReportPrint retval=null;
			if (!IsReadOnly)
			{
				ReportingReportPrint  obj=Root().Factory.CreateReportingReportPrint( id, this, IsReadOnly);
				if (obj != null)
				{
				    obj.InitStatus(EObjectStatus.Inserted,true);
                    
                        // The back reference is set for the parent's actual type; a parent of
                        // neither type leaves both references unset.
                        if ( m_Parent is ReportingFolderPrint)
                        {
                             obj.ReportingFolderPrint=(ReportingFolderPrint )m_Parent;
                        }
                    
                        if ( m_Parent is ReportingReport)
                        {
                             obj.ReportingReport=(ReportingReport )m_Parent;
                        }
                    
					// PostInitialize runs after the parent link is set and before the object
					// becomes visible in the collection.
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
