using System;
using System.Collections;

namespace AlnoLix.Tree
{
	/// <summary>
	/// This type supports the DWCore infrastructure and is not intended to be used directly from your code.
	/// </summary>
	public class SettingTypes: DataCollectionBase
  	{
		
		
		// Constructors/Destructors
		//-------------------------
		
		internal protected SettingTypes(DataObjectBase Parent,bool ReadOnly):base(Parent,ReadOnly)
		{
			
		}
	
		
		/// <summary>
		/// This type supports the DWCore infrastructure and is not intended to be used directly from your code.
		/// </summary>
		public SettingType this[Guid key]
		{
			get{
				CheckTimeStamp();
				OnAccess();
				// A missing key gives null. It throws only when the root sets
				// IndexerThrowsException.
				object  retval= m_diction[key];
				if(retval==null && Root().IndexerThrowsException)
				{
					throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(),key);
				}
	   			return (SettingType)retval;
			}
		}
		
		
		/// <summary>
		/// This type supports the DWCore infrastructure and is not intended to be used directly from your code.
		/// </summary>
		public SettingType this[int Index]
		{
			get{
				int  i=-1;
		   	
				SettingType   retobj=null;
		   	
				// With no order list, the position is the enumeration order, found by walking the
				// members one by one.
				if(m_orderlist==null) 
				{
					SettingTypesEnumerator myEnumerator = GetEnumerator();
					while (myEnumerator.MoveNext()){
						i++;
						retobj=myEnumerator.Current;
						if(i==Index)
		      				return retobj;
					}
				}
				else
				{
					// Members missing from the order list are added at the end in enumeration
					// order, so existing positions stay fixed.
					if(Index >= m_orderlist.Count)
					{
						foreach (DictionaryEntry de in m_diction)
						{
							DataObjectBase obj  =(DataObjectBase) de.Value;
							Guid id = obj.Identification();
							if(!m_orderlist.ContainsValue(id))
							{
								m_orderlist.Add(m_orderlist.Count,obj.Identification());
							}
						}
					}
					if(Index < m_orderlist.Count)
					{
						Guid id = m_orderlist[Index];
						return this[id]; 
					}
				}
   			// A negative or out-of-range Index returns null instead of throwing.
   			return null;
			}
		}
		
		/// <summary>
		/// Returns an enumerator that can iterate through the collection.
		/// </summary>
		/// <returns>An instance of an implementation of the           
		/// <see cref="IEnumerator"/> interface that can iterate through
		/// the collection.   </returns>
        public new SettingTypesEnumerator GetEnumerator()
		{
			CheckTimeStamp();
			OnAccess();
			return new SettingTypesEnumerator(base.GetEnumerator());
		}
		
		/// <summary>
		/// This type supports the DWCore infrastructure and is not intended to be used directly from your code.
		/// </summary>
		public SettingTypes RummageTrashcan()
		{
			CheckTimeStamp();
			OnAccess();
			// The trash view has no parent and is read-only. It shares this collection's root and
			// filter.
			SettingTypes retColl= new SettingTypes(null,true);
			retColl.m_isTrash=true;
			retColl.Root(Root());
			retColl.m_WhereClause = this.m_WhereClause;
			foreach (object o in this.m_trashcan)
			{
				SettingType work =(SettingType)((System.Collections.DictionaryEntry)o).Value;
				if(work != null)
				{
					retColl.m_diction.Add(work.Identification(),work);
				}
			}
			// If nothing is held in memory, the trash is fetched from the store and cached in
			// m_trashcan. Errors are logged, and the result is then null.
			if(retColl.Count == 0)
			{
				try{
					retColl.Refresh(true);
					foreach (DataObjectBase o in retColl)
					{
						m_trashcan[o.Identification()]= o;
					}
				}catch(Exception e)
				{
					Tools.Log.LOG.WriteError(e);
				}
			}
			if (retColl.Count == 0)
				{
					return null;
				}
			return retColl;
		}
		
		
		/// <summary>
		/// This type supports the DWCore infrastructure and is not intended to be used directly from your code.
		/// </summary>
		public SettingType this[string memberName]
		{
			get{
				CheckTimeStamp();
				OnAccess();
				// The lookup is a linear scan by name. Null or not-found follows the same
				// throw-or-null rule as the Guid indexer.
				SettingType retval= Name(memberName);
				if(retval==null && Root().IndexerThrowsException)
				{
					throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(),memberName);
				}
	   			return retval;
			}
		}
		
		/// <summary>
		/// This type supports the DWCore infrastructure and is not intended to be used directly from your code.
		/// </summary>
		public bool ContainsName(string name)
		{
			return (Name(name)!=null);
		}
		
		/// <summary>
		/// Case-insensitive match through ToUpper on both sides, which depends on the current
		/// culture. The first match wins. A null name or a member with a null Name never matches.
		/// </summary>
		private SettingType Name(string membername)
		{
			if(membername==null)
				return null;
			SettingType  retval=null;
			SettingTypesEnumerator myEnumerator = GetEnumerator();
   			
			while ( myEnumerator.MoveNext()){
	
				retval= myEnumerator.Current;
				if(retval!=null && retval.Name!=null &&  retval.Name.ToUpper().Equals(membername.ToUpper()))
				{ 
					return retval; 
				}
			}
   			return null;
		}
		
				
		/// <summary>
		/// This type supports the DWCore infrastructure and is not intended to be used directly from your code.
		/// </summary>
		public SettingType this[ESettingType enumKey]
		{
			get
			{
				// The enum is mapped to a fixed ID, so the result and the not-found behaviour are
				// those of the Guid indexer.
				Guid id= SettingType.GetEnumID(enumKey);
				return this[id];
			}
		}
		
		
		/// <summary>
		/// This type supports the DWCore infrastructure and is not intended to be used directly from your code.
		/// </summary>
		public override string ObjectType()
		{
			return "SettingType";	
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
		/// Setting types are never checked out, unlike the property value collections.
		/// </summary>
		internal override bool CheckoutEnabled()
		{
			return false;
		}
		
		// Public Methods
        //---------------
		
		
		
			
		/// <summary>
		/// This type supports the DWCore infrastructure and is not intended to be used directly from your code.
		/// </summary>
		
		protected internal override DataObjectBase  CreateMember(System.Data.DataRow dr)
		{
			Guid id  = new Guid(dr[this.IdentificationColumn()].ToString());
   	
   			SettingType  obj = Root().Factory.CreateSettingType(id,this,IsReadOnly); 
   			if(obj!=null && !obj.IsValid && !obj.IsCheckedout)
   				obj.Refresh(dr);
	            try
			{
				// The status is always the enum value 0. It is not read from the row, as it is for
				// property values.
				ServerAPI.Database.EObjectStatus status = 0;
			    obj.InitStatus(status, false);
				obj.PostInitialize();
			}
			catch (Exception)
			{
			}
   			return obj;
		}
		
		
		/// <summary>
		/// This type supports the DWCore infrastructure and is not intended to be used directly from your code.
		/// </summary>
		public SettingType   Add()
		{
			return Add(System.Guid.NewGuid());
		}
		
		
		public SettingType   Add(Guid id)
		{
			OnAccess();
			SettingType retobj =null;
			if(IsReadOnly==false)
			{
   				
  				SettingType ro = Root().Factory.CreateSettingType(id ,this,IsReadOnly);
   				if(ro != null)
   				{
					ro.InitStatus(ServerAPI.Database.EObjectStatus.Inserted,true);
   			
					// No parent link is set on a new setting type, unlike a new group property
					// value.
					ro.PostInitialize();
   					AddMemberToCollection(ro);
   					retobj = ro;
   				}
	  		}
			else
				throw new CollectionIsReadOnlyException(ObjectType());
	   	
   			return retobj;
		}
		
		
      	
		
		
		
		
				
		/// <summary>
		/// This type supports the DWCore infrastructure and is not intended to be used directly from your code.
		/// </summary>
		public class SettingTypesEnumerator
		{
			private IEnumerator baseEnumerator;
			
			/// <summary>
			/// This type supports the DWCore infrastructure and is not intended to be used directly from your code.
			/// </summary>
			public SettingTypesEnumerator(IEnumerator baseEnum)
			{
				baseEnumerator = baseEnum;
			}
			
			/// <summary>
			/// Advances the enumerator to the next element of the collection.
			/// </summary>
			/// <returns>
			/// true if the enumerator was successfully advanced to the next 
			/// element; false if the enumerator has passed the end of the collection.
			/// </returns>
			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}
			
			/// <summary>
			/// This type supports the DWCore infrastructure and is not intended to be used directly from your code.
			/// </summary>
			public SettingType Current
			{
				get{
					object retval = baseEnumerator.Current;
					// The base enumerator yields DictionaryEntry items; only the value is
					// returned.
					return (SettingType) ((DictionaryEntry) retval).Value;
				}
			}
			
			/// <summary>
			/// Sets the enumerator to its initial position, which is before the first element in the collection.
			/// </summary>
			public void Reset()
			{
				baseEnumerator.Reset();
			}
		}
		
	}
}
