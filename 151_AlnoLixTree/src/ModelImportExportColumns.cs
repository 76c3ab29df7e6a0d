/*
 * Keeps a parent's ModelImportExportColumn objects in m_diction, keyed by Guid, with an optional
 * m_orderlist that maps positions to Guids. Lookups by Guid, by position and by name all call
 * CheckTimeStamp and OnAccess first, directly or through GetEnumerator. CreateMember builds
 * members from data rows, including their stamp status, and Add creates new inserted members
 * linked to the parent's ID. RummageTrashcan builds a separate read-only collection of deleted
 * members, loading them from storage once when the local trashcan is empty.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerAPI;
namespace AlnoLix.Tree
{
	public class ModelImportExportColumns : DataCollectionBase
	{

		
		protected internal ModelImportExportColumns(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly){

		}

		/// <summary>
		/// A missing key produces null. It throws only when the root's IndexerThrowsException is
		/// set; otherwise the caller receives null.
		/// </summary>
		public ModelImportExportColumn this[Guid key]{
			get{
			  CheckTimeStamp();
			  OnAccess();
			  object aux = m_diction[key];
			  if(aux == null && Root().IndexerThrowsException){
				  throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key);
			  }else{
				  return (ModelImportExportColumn)aux;
			  }
			}
		}

		
		/// <summary>
		/// Searches for the object by its ordinal position inside of the collection.
		/// </summary>
		/// <param name="Index"> This parameter indicates the ordinal position of the object inside of the collection.</param>
		/// <returns>Returns the wanted object.</returns>
		public ModelImportExportColumn this[int Index]{
			get{
				  int pos = -1;
				  ModelImportExportColumn obj=null;

				  if (m_orderlist!=null)
				  {
						// If the requested position is past the known order, the Guids of
						// dictionary members not yet listed are appended in dictionary enumeration
						// order. For example, with 3 listed and 5 stored, asking for Index 4
						// appends two entries at positions 3 and 4, then resolves position 4
						// through the Guid indexer.
						if (Index >= m_orderlist.Count)
						{
							foreach (DictionaryEntry  de in m_diction) 
							{
							  DataObjectBase auxObject =(DataObjectBase)de.Value;
							  Guid auxKey=auxObject.Identification();
							  if(!m_orderlist.ContainsValue(auxKey))
							  {
							     m_orderlist.Add(m_orderlist.Count,auxObject.Identification());
							  }
							}
						}
						
						if (Index < m_orderlist.Count)
						{
							Guid key = m_orderlist[Index];
						return this[key];
						}
						else return null;

				  }
				  else
				  {
					// Without an order list, the position is counted along the enumeration, so an
					// index that is negative or too large yields null.
					ModelImportExportColumnsEnumerator enumerator = GetEnumerator();

					 while(enumerator.MoveNext()){
						  pos++;
						  obj = enumerator.Current;
						  if(pos == Index){
							 return obj;
						  }
					}
				  }
				  return null;
			}
		}
		
		public ModelImportExportColumnsEnumerator GetEnumerator()
		{
			CheckTimeStamp();
			OnAccess();
			return new ModelImportExportColumnsEnumerator(base.GetEnumerator());

		}
		
		/// <summary>
		/// The result has no parent, is read-only and flagged as trash, and shares this
		/// collection's root and where clause. Non-null trashcan entries are copied in first. If
		/// there are none, a refresh fills the result and stores its members back into m_trashcan.
		/// Any failure is logged and swallowed, and an empty result is returned as null rather than
		/// as an empty collection.
		/// </summary>
		public ModelImportExportColumns RummageTrashcan()
		{
			CheckTimeStamp();
			OnAccess();
			ModelImportExportColumns result = new ModelImportExportColumns(null, true);
			result.m_isTrash =true;
			result.Root(this.Root());
            result.m_WhereClause = this.m_WhereClause;

			foreach (DictionaryEntry de in m_trashcan)
			{
				ModelImportExportColumn elem = (ModelImportExportColumn)de.Value;
				if(elem != null)
				{
					result.m_diction.Add(elem.Identification(),elem);
				}

			}
			
			if(result.Count == 0)
			{
				try
				{
					result.Refresh(true);
					foreach (DataObjectBase obj in result)
					{
						m_trashcan[obj.Identification()] = obj;
					}
					
				}
				catch(Exception e){
					AlnoLix.Tools.Log.LOG.WriteError(e);
				}
			}
			if(result.Count == 0)
			{
				return null;
			}
			return result;
		}

		/// <summary>
		/// This indexer searches for the object by its name, instead of searching by its GUID.<BR></BR> 
		/// It returns the first object which matchs with the passed name or the method returns null if none is found.
		/// The name is not case sensitive.
		/// </summary>
		/// <param name="memberName">The Name of the object.</param>
		/// <returns></returns>
		public ModelImportExportColumn this[string memberName]{
			get{
				CheckTimeStamp();
				OnAccess();
				ModelImportExportColumn res = Name(memberName);
				if(res == null && Root().IndexerThrowsException){
					throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), memberName);
				}else{
					return res;
				}
			}
		}
		
        /// <summary>
        /// This method indicates if the collection contains an object with the given name.
        /// </summary>
        /// <param name="name">The name of the object.</param>
        /// <returns>Returns true if the object is already inside the collection or false if it is not</returns>
		public bool ContainsName(string name)
		{
			return !(Name(name)==null);
		}

		/// <summary>
		/// Compares upper-cased names and returns the first match in enumeration order. A null
		/// name, or a member with a null name, never matches, so ContainsName(null) is false.
		/// </summary>
		private ModelImportExportColumn Name(string membername)
		{
			if(membername == null)
			{return null;}
			ModelImportExportColumn memb = null;

			ModelImportExportColumnsEnumerator enumerator = GetEnumerator();
			while(enumerator.MoveNext())
			{
				memb = enumerator.Current;
				if(memb != null && memb.Name!=null&& memb.Name.ToUpper().Equals(membername.ToUpper()))
				{
					return memb;
				}

			}
			return null;
		}
		
		public override string ObjectType()
		{
			return "ModelImportExportColumn";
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

		/// <summary>
		/// Members of this collection can be checked out.
		/// </summary>
		internal override bool CheckoutEnabled(){
            return true;
		}

        internal ModelImportExport Parent
        {
            get
            {
                return (ModelImportExport)m_Parent;
            }
        }
		
        /// <summary>
        /// The ID column must hold a Guid string, or the Guid constructor throws. The row is copied
        /// only into an object that is not yet valid and not checked out, so a checked-out member
        /// keeps its edits. If reading StampStatus or initialising fails (for example, a missing
        /// column), the exception is ignored and PostInitialize is skipped.
        /// </summary>
        protected internal override DataObjectBase CreateMember(DataRow dr)
		{
            Guid id = new Guid(dr[IdentificationColumn()].ToString());

            ModelImportExportColumn obj = Root().Factory.CreateModelImportExportColumn(id, this, IsReadOnly);
			if(obj!=null && !obj.IsValid && !(obj.IsCheckedout))
			{
				obj.Refresh(dr);
			}
			try
			{
                EObjectStatus stamp = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
                obj.InitStatus(stamp, false);
				obj.PostInitialize();
			}catch(Exception)
			{}

            return obj;
		}

		
		public ModelImportExportColumn Add()
		{
			return Add(Guid.NewGuid());
		}
		
		/// <summary>
		/// A read-only collection throws. The new member is marked Inserted and takes m_Parent's
		/// identification before PostInitialize, so the collection needs a parent. If the factory
		/// returns null, nothing is added and null is returned.
		/// </summary>
		public ModelImportExportColumn Add(Guid id)
		{
			OnAccess();
			ModelImportExportColumn newObj = null;
			if(!IsReadOnly){
				newObj  = Root().Factory.CreateModelImportExportColumn(id, this, IsReadOnly);
                if (newObj != null)
                {
                    newObj.InitStatus(EObjectStatus.Inserted, true);
                    newObj.IDModelImportExport = m_Parent.Identification();
                    newObj.PostInitialize();
                    AddMemberToCollection(newObj);
                }
				
			}else{
				throw new CollectionIsReadOnlyException(ObjectType());
			}
			return newObj;
			
		}	
				
				
		

		/// <summary>
		/// Wraps the base enumerator, whose items are DictionaryEntry pairs, and returns each
		/// entry's Value cast to the member type.
		/// </summary>
		public class ModelImportExportColumnsEnumerator
		{

			IEnumerator baseEnumerator;

			public ModelImportExportColumnsEnumerator(IEnumerator baseEnum)
			{
				this.baseEnumerator = baseEnum;
			}

			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}

			public ModelImportExportColumn Current
			{
				get
				{
					object aux = baseEnumerator.Current;
					return (ModelImportExportColumn)((DictionaryEntry)aux).Value;
				}
			}

			public void Reset()
			{
				baseEnumerator.Reset();
			}

		}

	}

}
