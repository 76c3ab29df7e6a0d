using System;
using System.Collections;
using System.Data;
using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerAPI;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Typed collection of ModelDimensionType members, keyed by Guid in m_diction. Reads call
	/// CheckTimeStamp and OnAccess first.
	/// </summary>
	public class ModelDimensionTypes : DataCollectionBase
	{

		
		protected internal ModelDimensionTypes(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly){

		}

		public ModelDimensionType this[Guid key]{
			get{
			  CheckTimeStamp();
			  OnAccess();
			  object aux = m_diction[key];
			  // Throws only when the root has IndexerThrowsException set. Otherwise a missing key
			  // returns null.
			  if(aux == null && Root().IndexerThrowsException){
				  throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key);
			  }else{
				  return (ModelDimensionType)aux;
			  }
			}
		}

		
		/// <summary>
		/// Searches for the object by its ordinal position inside of the collection.
		/// </summary>
		/// <param name="Index"> This parameter indicates the ordinal position of the object inside of the collection.</param>
		/// <returns>Returns the wanted object.</returns>
		public ModelDimensionType this[int Index]{
			get{
				  int pos = -1;
				  ModelDimensionType obj=null;

				  if (m_orderlist!=null)
				  {
						// Past the known order list, unlisted members are appended in dictionary
						// order, so already-listed positions stay stable.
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
					// Without an order list, the index is the enumeration position. A negative or
					// too-large index returns null.
					ModelDimensionTypesEnumerator enumerator = GetEnumerator();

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
		
		public ModelDimensionTypesEnumerator GetEnumerator()
		{
			CheckTimeStamp();
			OnAccess();
			return new ModelDimensionTypesEnumerator(base.GetEnumerator());

		}
		
		/// <summary>
		/// Builds a read-only, parentless collection from m_trashcan. If that is empty, it loads
		/// trashed members with the current where clause and caches them back into m_trashcan. Load
		/// errors are logged, not thrown. Null is returned instead of an empty collection.
		/// </summary>
		public ModelDimensionTypes RummageTrashcan()
		{
			CheckTimeStamp();
			OnAccess();
			ModelDimensionTypes result = new ModelDimensionTypes(null, true);
			result.m_isTrash =true;
			result.Root(this.Root());
            result.m_WhereClause = this.m_WhereClause;

			foreach (DictionaryEntry de in m_trashcan)
			{
				ModelDimensionType elem = (ModelDimensionType)de.Value;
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
		public ModelDimensionType this[string memberName]{
			get{
				CheckTimeStamp();
				OnAccess();
				ModelDimensionType res = Name(memberName);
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
		/// First case-insensitive match via ToUpper. A null name yields null, so ContainsName(null)
		/// is false.
		/// </summary>
		private ModelDimensionType Name(string membername)
		{
			if(membername == null)
			{return null;}
			ModelDimensionType memb = null;

			ModelDimensionTypesEnumerator enumerator = GetEnumerator();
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
		
		/// <summary>
		/// Maps the enum value to its fixed Guid and then follows the Guid indexer's rules,
		/// including throwing when IndexerThrowsException is set.
		/// </summary>
		public ModelDimensionType this[EModelDimensionType enumKey]{
			get{
				Guid key = ModelDimensionType.GetEnumID(enumKey);
				return this[key];
			}
		}		
		
		public override string ObjectType()
		{
			return "ModelDimensionType";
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

		internal override bool CheckoutEnabled(){
            // Unlike import/export columns, this collection has checkout disabled.
            return false;
		}
		
        protected internal override DataObjectBase CreateMember(DataRow dr)
		{
            Guid id = new Guid(dr[IdentificationColumn()].ToString());

            ModelDimensionType obj = Root().Factory.CreateModelDimensionType(id, this, IsReadOnly);
			// Checked-out members are not refreshed from the row, so local edits survive.
			if(obj!=null && !obj.IsValid && !(obj.IsCheckedout))
			{
				obj.Refresh(dr);
			}
			try
			{
                // The status is always the enum default here; no StampStatus column is read from
                // the row. Failures in status setup or PostInitialize are swallowed.
                EObjectStatus stamp = default(EObjectStatus);
                obj.InitStatus(stamp, false);
				obj.PostInitialize();
			}catch(Exception)
			{}

            return obj;
		}

		
		public ModelDimensionType Add()
		{
			return Add(Guid.NewGuid());
		}
		
		/// <summary>
		/// Throws on a read-only collection, which includes any trash collection. No parent id is
		/// copied onto the new member, unlike columns.
		/// </summary>
		public ModelDimensionType Add(Guid id)
		{
			OnAccess();
			ModelDimensionType newObj = null;
			if(!IsReadOnly){
				newObj  = Root().Factory.CreateModelDimensionType(id, this, IsReadOnly);
                if (newObj != null)
                {
                    newObj.InitStatus(EObjectStatus.Inserted, true);
                    newObj.PostInitialize();
                    AddMemberToCollection(newObj);
                }
				
			}else{
				throw new CollectionIsReadOnlyException(ObjectType());
			}
			return newObj;
			
		}	
				
				
		

		/// <summary>
		/// Unwraps DictionaryEntry.Value from the base enumerator. It is used by foreach through
		/// the GetEnumerator pattern.
		/// </summary>
		public class ModelDimensionTypesEnumerator
		{

			IEnumerator baseEnumerator;

			public ModelDimensionTypesEnumerator(IEnumerator baseEnum)
			{
				this.baseEnumerator = baseEnum;
			}

			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}

			public ModelDimensionType Current
			{
				get
				{
					object aux = baseEnumerator.Current;
					return (ModelDimensionType)((DictionaryEntry)aux).Value;
				}
			}

			public void Reset()
			{
				baseEnumerator.Reset();
			}

		}

	}
}
