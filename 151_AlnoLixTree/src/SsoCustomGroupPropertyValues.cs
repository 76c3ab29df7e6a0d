using System;
using System.Collections;

namespace AlnoLix.Tree
{
	/// <summary>
	/// This type supports the DWCore infrastructure and is not intended to be used directly from your code.
	/// </summary>
	public class SsoCustomGroupPropertyValues: DataCollectionBase
  	{
		
		
		// Constructors/Destructors
		//-------------------------
		
		internal protected SsoCustomGroupPropertyValues(DataObjectBase Parent,bool ReadOnly):base(Parent,ReadOnly)
		{
			
		}
	
		
		/// <summary>
		/// This type supports the DWCore infrastructure and is not intended to be used directly from your code.
		/// </summary>
		public SsoCustomGroupPropertyValue this[Guid key]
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
	   			return (SsoCustomGroupPropertyValue)retval;
			}
		}
		
		
		/// <summary>
		/// This type supports the DWCore infrastructure and is not intended to be used directly from your code.
		/// </summary>
		public SsoCustomGroupPropertyValue this[int Index]
		{
			get{
				int  i=-1;
		   	
				SsoCustomGroupPropertyValue   retobj=null;
		   	
				// With no order list, the position is the enumeration order, found by walking the
				// members one by one.
				if(m_orderlist==null) 
				{
					SsoCustomGroupPropertyValuesEnumerator myEnumerator = GetEnumerator();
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
					// order. Existing positions do not move, and this only happens when Index is
					// past the known count.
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
        public new SsoCustomGroupPropertyValuesEnumerator GetEnumerator()
		{
			CheckTimeStamp();
			OnAccess();
			return new SsoCustomGroupPropertyValuesEnumerator(base.GetEnumerator());
		}
		
		/// <summary>
		/// This type supports the DWCore infrastructure and is not intended to be used directly from your code.
		/// </summary>
		public SsoCustomGroupPropertyValues RummageTrashcan()
		{
			CheckTimeStamp();
			OnAccess();
			// The trash view has no parent and is read-only. It shares this collection's root and
			// filter.
			SsoCustomGroupPropertyValues retColl= new SsoCustomGroupPropertyValues(null,true);
			retColl.m_isTrash=true;
			retColl.Root(Root());
			retColl.m_WhereClause = this.m_WhereClause;
			foreach (object o in this.m_trashcan)
			{
				SsoCustomGroupPropertyValue work =(SsoCustomGroupPropertyValue)((System.Collections.DictionaryEntry)o).Value;
				if(work != null)
				{
					retColl.m_diction.Add(work.Identification(),work);
				}
			}
			// If nothing is held in memory, the trash is fetched from the store and cached in
			// m_trashcan. A failure is logged and treated as empty.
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
			// An empty trash gives null, not an empty collection.
			if (retColl.Count == 0)
				{
					return null;
				}
			return retColl;
		}
		
		
		
		/// <summary>
		/// This type supports the DWCore infrastructure and is not intended to be used directly from your code.
		/// </summary>
		public override string ObjectType()
		{
			return "SsoPropertyValue";	
		}
		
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
		
		// Properties
		//-----------
		
		internal SsoCustomGroup Parent
		{
			get{
					return (SsoCustomGroup)m_Parent;
			}
		}
		
		// Public Methods
        //---------------
		
		
		
			
		/// <summary>
		/// This type supports the DWCore infrastructure and is not intended to be used directly from your code.
		/// </summary>
		
		protected internal override DataObjectBase  CreateMember(System.Data.DataRow dr)
		{
			Guid id  = new Guid(dr[this.IdentificationColumn()].ToString());
   	
   			SsoCustomGroupPropertyValue  obj = Root().Factory.CreateSsoCustomGroupPropertyValue(id,this,IsReadOnly); 
   			// A member that is already valid or checked out keeps its in-memory state and is not
   			// overwritten from the row.
   			if(obj!=null && !obj.IsValid && !obj.IsCheckedout)
   				obj.Refresh(dr);
	            try
			{
				// The status comes from the StampStatus column. If reading it throws, the
				// exception is swallowed and PostInitialize is not run.
				ServerAPI.Database.EObjectStatus status = (ServerAPI.Database.EObjectStatus) Convert.ToInt32(dr["StampStatus"]);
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
		public SsoCustomGroupPropertyValue   Add()
		{
			return Add(System.Guid.NewGuid());
		}
		
		
		public SsoCustomGroupPropertyValue   Add(Guid id)
		{
			OnAccess();
			SsoCustomGroupPropertyValue retobj =null;
			if(IsReadOnly==false)
			{
   				
  				SsoCustomGroupPropertyValue ro = Root().Factory.CreateSsoCustomGroupPropertyValue(id ,this,IsReadOnly);
   				if(ro != null)
   				{
					ro.InitStatus(ServerAPI.Database.EObjectStatus.Inserted,true);
   			
					// Links the new value to the owning group. Collections without a parent, such
					// as the trash view, are read-only and throw before reaching this line.
					ro.IDCombAuthObj = m_Parent.Identification();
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
		public class SsoCustomGroupPropertyValuesEnumerator
		{
			private IEnumerator baseEnumerator;
			
			/// <summary>
			/// This type supports the DWCore infrastructure and is not intended to be used directly from your code.
			/// </summary>
			public SsoCustomGroupPropertyValuesEnumerator(IEnumerator baseEnum)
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
			public SsoCustomGroupPropertyValue Current
			{
				get{
					object retval = baseEnumerator.Current;
					// The base enumerator yields DictionaryEntry items; only the value is
					// returned.
					return (SsoCustomGroupPropertyValue) ((DictionaryEntry) retval).Value;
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
