using System;
using System.Collections;
using System.Data;
namespace FendeZo
{

	/// <summary>The collection of SsoCustomGroupManualGroup</summary>
	[System.Runtime.InteropServices.Guid("25e6fb42-2de9-4379-aca1-f491584558dd")]
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
	[System.Runtime.InteropServices.ComVisible(true)]
	// This attribute is required for the .NET support in Visual FoxPro
	[System.ComponentModel.Description("The collection object for data type SsoCustomGroupManualGroup")]
	public class SsoCustomGroupManualGroups : DataCollectionBase
	{
		/// <summary>Constructor</summary>
		protected internal SsoCustomGroupManualGroups(DataObjectBase Parent, bool ReadOnly):base(Parent,ReadOnly)
		{				
		}//Constructor

		#region Methods

		/// <summary>
		/// Every typed walk goes through here, so CheckTimeStamp and OnAccess run before any member
		/// is read. The walk follows the order of m_Collection's values, and changing the
		/// collection during the walk invalidates the enumerator.
		/// </summary>
		internal SsoCustomGroupManualGroupsEnumerator GetStrongEnumerator()
		{
			CheckTimeStamp();
			OnAccess();
			return new SsoCustomGroupManualGroupsEnumerator(m_Collection.Values.GetEnumerator());
		}
		
		#region PUBLIC METHODS


		/// <summary>Retrieves an object by its unique key if an object with such a key is found. 
		/// An exception arises if no object is found.</summary>
		/// <param name="key">A string in the format {0000-0000-0000-0000}; the globally unique identifier (GUID) of the object to find</param>
		/// <returns>A SsoCustomGroupManualGroup object which was found</returns> 
		[System.Runtime.InteropServices.DispId(50000)]
		[System.ComponentModel.Description("Returns a SsoCustomGroupManualGroup object by key. the function returns an exception if the key does not exist.")]
		public SsoCustomGroupManualGroup ItemByGuid(string key)
		{
			try
			{
				CheckTimeStamp();
				OnAccess();
				// A malformed key string makes new Guid throw FormatException. A missing key comes
				// back as null here and becomes MemberDoesNotExistOrIsNotAccessibleException
				// below.
				object temp = m_Collection[new Guid(key)];
				if (temp == null) 
					throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(),key);
				return (SsoCustomGroupManualGroup) temp;
			} 
			catch (Exception exc) 
			{
				// Every failure, including the not-found case, reaches the caller wrapped in
				// COMTreeException.
				throw new COMTreeException(exc);
			}
		} //ItemByGuid

		/// <summary>Retrieves an object by its unique key if an object with such a key is found. 
		/// An exception arises if no object is found.</summary>
		/// <param name="key">The globally unique identifier (GUID) of the object to find</param>
		/// <returns>A SsoCustomGroupManualGroup object which was found</returns> 
		internal SsoCustomGroupManualGroup ItemByGuid(Guid key)
		{
			try
			{
				CheckTimeStamp();
				OnAccess();
				object temp = m_Collection[key];
				if (temp == null) throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(),key);
				return (SsoCustomGroupManualGroup) temp;
			} 
			catch (Exception exc) 
			{
				throw new COMTreeException(exc);
			}
		} //ItemByGuid

		/// <summary>Retrieves a SsoCustomGroupManualGroup by its numeric index. 
		/// Starting with 0 for the first element. 
		/// 0 &lt;= Index &lt; Count</summary>
		/// <param name="Index">Index of the element</param>
		/// <returns>A SsoCustomGroupManualGroup object which was found</returns> 
		[System.Runtime.InteropServices.DispId(50001)]
		[System.ComponentModel.Description("Returns a SsoCustomGroupManualGroup object by numeric index. The function returns null if no SsoCustomGroupManualGroup object with the given index was found.")]
		public SsoCustomGroupManualGroup Item(int Index)
		{
			try
			{
				// The count starts at -1 so the first value yielded is index 0. An index outside
				// the range returns null rather than throwing: with 3 members, Item(3) and
				// Item(-1) both return null. Each call walks from the start, so the cost grows
				// with Index.
				int count = -1;
				SsoCustomGroupManualGroup temp = null;
				SsoCustomGroupManualGroupsEnumerator enumerator = GetStrongEnumerator() ;
				while (enumerator.MoveNext())
				{
					count++;
					temp = enumerator.Current;
					if (count == Index) return temp;
				}
				return null;
			} 
			catch (Exception exc) 
			{
				throw new COMTreeException(exc); 
			}
		} //Item

		#endregion PUBLIC METHODS

		#endregion

		#region Properties

		/// <summary>
		/// Typed wrapper over the dictionary values. Current throws InvalidCastException if a value
		/// of another type is stored.
		/// </summary>
		internal class SsoCustomGroupManualGroupsEnumerator
		{
			 private  System.Collections.IEnumerator baseEnumerator;

			public SsoCustomGroupManualGroupsEnumerator(IEnumerator baseEnum)
			{
				baseEnumerator = baseEnum;
			}

			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();    
			}

			public SsoCustomGroupManualGroup  Current
			{
				get
				{
					object temp =  baseEnumerator.Current;         
					return (SsoCustomGroupManualGroup) temp;
				}
			}

			public void Reset()
			{
				baseEnumerator.Reset();
			}
 
		}

		#region SpecialFunctions

		/// <summary>Returns the deleted SsoCustomGroupManualGroups which were moved to the trashcan. A checkin empties the trashcan.</summary>
		[System.Runtime.InteropServices.DispId(50005)]
		[System.ComponentModel.Description("Returns the deleted SsoCustomGroupManualGroups which were moved to the trashcan. A checkin empties the trashcan.")]
		public SsoCustomGroupManualGroups Trashcan()
		{
			try
			{
				CheckTimeStamp();
				OnAccess();
				// The trash view is a new read-only collection with no parent, flagged as trash
				// and attached to this collection's root.
				SsoCustomGroupManualGroups tempc = new SsoCustomGroupManualGroups(null,true);
				tempc.m_isTrash = true;
				tempc.SetRoot(this.Root);

				// Null trashcan entries are skipped.
				foreach (DictionaryEntry item in m_trashcan)
				{
					SsoCustomGroupManualGroup tempm = (SsoCustomGroupManualGroup)item.Value;
					if (tempm != null)
						tempc.m_Collection.Add(tempm.Identification(),tempm);
				}

				// A reload through Refresh(true) happens only when nothing is held in memory. What
				// it loads is cached back into m_trashcan under each Identification, so the next
				// call takes the in-memory path.
				if (tempc.Count == 0)
				{
					try
					{
						tempc.Refresh(true);
						foreach (DataObjectBase item in tempc)
						{
							m_trashcan[item.Identification()] = item;
						}
					}
					catch (Exception ex)
					{
						// A failed reload is only logged. The caller then gets null, the same as
						// for an empty trashcan.
						AlnoLix.Tools.Log.LOG.WriteError(ex);
					}
				}
				
				// An empty trashcan yields null, not an empty collection.
				if (tempc.Count == 0) return null;
				else return tempc;
			} 
			catch (Exception exc) 
			{
				throw new COMTreeException(exc); 
			}
		}

		/// <summary>
		/// Hidden from the COM interface; it is still used for the names in exception messages.
		/// </summary>
		[System.Runtime.InteropServices.ComVisible(false)]  // hide this function from VFP interface  
		public override string ObjectType()
		{
			return "SsoCustomGroupManualGroup";
		}

		/// <summary>
		/// Names the row column that CreateMember parses as the member key.
		/// </summary>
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
			return true ;
		}

		/// <summary>
		/// Left untyped because Add accepts either an SsoCustomGroup or an SsoManualGroup as
		/// parent.
		/// </summary>
		internal DataObjectBase Parent 
		{
			get { 
				return this.m_Parent;
			}
		}

		#endregion SpecialFunctions

		#endregion

		#region Internals

		protected internal override DataObjectBase CreateMember(DataRow dr)
		{ 
			// The ID value is parsed through its string form. A non-GUID or DBNull ID throws here,
			// outside the try below.
			Guid key = new Guid( dr[ IdentificationColumn() ].ToString() );  //little helper to get the right key from row
			SsoCustomGroupManualGroup ret;
			ret = Root.Factory.CreateSsoCustomGroupManualGroup( key, this, IsReadOnly );
			// A member that is both valid and checked out keeps its state; otherwise the row
			// refreshes it.
			if (ret!=null) if (!ret.IsValid || !ret.IsCheckedout) ret.Refresh( dr );
			try 
			{
				AlnoLix.ServerAPI.Database.EObjectStatus st;
				// StampStatus is read as an int and cast to EObjectStatus. Any failure here, in
				// InitStatus or in PostInitialize, is ignored and the member is returned as it
				// stands.
				st = (AlnoLix.ServerAPI.Database.EObjectStatus)  System.Convert.ToInt32( dr[ "StampStatus"] );
				ret.InitStatus( st ,false);
				ret.PostInitialize();
			}
			catch (System.Exception ) 
			{
			}			

			return ret;
		}
		#endregion Internals

		#region Create And Delete



		/// <summary>Create a new SsoCustomGroupManualGroup object and add it to the collection
		/// <para>Language-specific member property in C#</para> </summary>
		[System.Runtime.InteropServices.DispId(50010)]
		[System.ComponentModel.Description("Create a new SsoCustomGroupManualGroup object and add it to the collection")]
		public SsoCustomGroupManualGroup Add()
		{
			try
			{
				OnAccess();
				SsoCustomGroupManualGroup ret = null;
				// A read-only collection refuses Add with CollectionIsReadOnlyException, wrapped
				// like every other failure.
				if (!IsReadOnly)
				{
					Guid newKey = System.Guid.NewGuid();
						ret = Root.Factory.CreateSsoCustomGroupManualGroup( newKey, this, IsReadOnly );
						if ( ret != null )
						{
							// Order: mark as New, link to the parent, run PostInitialize, then add
							// to the collection.
							ret.InitStatus(AlnoLix.ServerAPI.Database.EObjectStatus.Inserted,true);
							// These are exact type comparisons, so a parent of a derived type sets
							// neither link.
							if (m_Parent.GetType()==typeof(FendeZo.SsoCustomGroup) ) 
								ret.SsoCustomGroup =  (FendeZo.SsoCustomGroup) m_Parent;
							if (m_Parent.GetType()==typeof(FendeZo.SsoManualGroup) ) 
								ret.SsoManualGroup =  (FendeZo.SsoManualGroup) m_Parent;
							
						ret.PostInitialize();
						AddMemberToCollection(ret);
					};
				} 
				else throw new CollectionIsReadOnlyException(ObjectType());
				return ret;
			} 
			catch (Exception exc) 
			{
				throw new COMTreeException(exc); 
			}
		} //Add

		#endregion Create And Delete
		

		
	}//class SsoCustomGroupManualGroups
}//Namespace
