using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Runtime.InteropServices;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;
using AlnoLix.Tools.Log;

namespace FendeZo
{
	#region <<-- class SsoCustomGroups-->>
	/// <summary>
	/// DWCore Object of type SsoCustomGroups
	/// <para>
	/// Assembly: AlnoLix.ComTree60
	/// </para>
	/// </summary>
	[Guid("0e6f9f85-ab1a-4788-a8d9-5774ae4d3262")]
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[Description("The collection object for data type SsoCustomGroup")]
	public class SsoCustomGroups: DataCollectionBase
	{  
		
			



		/// <summary>
		/// super constructor of DWCore ComTree objects.
		/// Members are only used internally.
		/// <param name="Parent">Parent of this collection</param>
		/// <param name="ReadOnly">ReadOnly flag</param>
		/// </summary>
		protected internal SsoCustomGroups(DataObjectBase Parent, bool ReadOnly): base(Parent, ReadOnly)
		{}

			/// <summary>
			/// Every typed enumeration runs CheckTimeStamp and OnAccess, so each lookup below
			/// stamps an access even on a miss.
			/// </summary>
			internal SsoCustomGroupsEnumerator GetStrongEnumerator()
			{
					CheckTimeStamp();
					OnAccess();   
					return new SsoCustomGroupsEnumerator(m_Collection.Values.GetEnumerator());
			}
	


			/// <summary>
		/// Gets the SsoCustomGroup for the given key
		/// </summary>
		[DispId(50000)]
		[Description("Returns a SsoCustomGroup object by key. the function returns an exception if the key does not exist.")]
		public SsoCustomGroup ItemByGuid(String key)
		{
			try
			{
				CheckTimeStamp();
				OnAccess();
				// A null or malformed key makes new Guid throw. That error is wrapped like the
				// not-found case.
				object m = m_Collection[new Guid(key)];
				if (m==null) 
					throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key);
				return (SsoCustomGroup)m;
			}catch (Exception ex){ 
				throw new COMTreeException(ex);
			}
		}
		
				internal SsoCustomGroup ItemByGuid(Guid key)
				{
						try
						{
								CheckTimeStamp();
								OnAccess();
								object m = m_Collection[key];
								if (m==null) 
										throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key);
								return (SsoCustomGroup)m;
						}catch (Exception ex){ 
							throw new COMTreeException(ex);
						}
				}
	
			/// <summary>
		///  Gets the SsoCustomGroup for the given index number
		/// </summary>
		[Description("Returns a SsoCustomGroup object by numeric index. The function returns null if no SsoCustomGroup object with the given index was found.")]
		[DispId(50001)]
		public SsoCustomGroup Item(int Index)
		{
			try
			{
			// Index is zero-based because Cnt starts at -1. An index outside the collection gives
			// null, not an exception.
			int Cnt = -1;
			SsoCustomGroup member = null;		
			SsoCustomGroupsEnumerator  mem = GetStrongEnumerator();
			while (mem.MoveNext())
			{
				Cnt++;
				member = mem.Current;
				if (Cnt == Index) 
					return member;
			}

			return null;
			}catch (Exception ex){ 
				throw new COMTreeException(ex);
			}
		}

		// ##custom code: Addition Methods
		/// <summary>
		/// Gets the SsoCustomGroup by name.
		/// </summary>
		[DispId(50002)]
		[Description("Returns a SsoCustomGroup by name. Returns an exception if no SsoCustomGroup object with name memberName was found.")]
		public SsoCustomGroup ItemByName(string memberName)
		{
			try
			{
				CheckTimeStamp();
				OnAccess();
				
				// searches for the object
				SsoCustomGroup obj = Name(memberName);

				if (obj == null)
					throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), memberName);

				return obj;
			}
			catch (Exception ex)
			{ 
				throw new COMTreeException(ex);
			}
		}



		/// <summary>
		/// Tests if the SsoCustomGroup exists in the collection
		/// </summary>
		[DispId(50003)]
		[Description("Tests if the member with the name is contained in this collection.")]
		public bool ContainsName(String name)
		{
			// Same search as ItemByName, but a miss is false; exceptions are not wrapped here.
			if (this.Name(name) == null)
				return false;
			return true;
		}

		/// <summary>
		/// Case-insensitive match via ToUpper under the current culture, with the first match in
		/// enumeration order winning. A null name or a member with a null Name never matches.
		/// </summary>
		private SsoCustomGroup Name(String membername)
		{
			// ---- initialise variables -----
			if (membername == null)
				return null;

			// ---- search in collection -----
			SsoCustomGroup obj = null;
			SsoCustomGroupsEnumerator ssoEnum = GetStrongEnumerator();
			while (ssoEnum.MoveNext())
			{
				obj = ssoEnum.Current;
				if (obj != null)
					if (obj.Name != null)
						if (obj.Name.ToUpper().Equals(membername.ToUpper()))
							return obj;
			}

			// ---- nothing found -----
			return null;
		}
	

		/// <summary>
		/// Gets the members which are in the trashcan
		/// </summary>
		[DispId(50005)]
		[Description("Returns the deleted SsoCustomGroups which were moved to the trashcan. A checkin empties the trashcan.")]
		public SsoCustomGroups Trashcan()
		{
			try
			{
					
				CheckTimeStamp();
				OnAccess();
				// A new parentless read-only collection is built on every call, so its root is set
				// explicitly.
				SsoCustomGroups trashCan = new SsoCustomGroups(null, true);
				trashCan.m_isTrash = true;
				trashCan.SetRoot(this.Root);
				foreach (DictionaryEntry entry in m_trashcan)
				{
					SsoCustomGroup member = (SsoCustomGroup) entry.Value;
					if (member != null)
						trashCan.m_Collection.Add(member.Identification(), member);
				}
				// The server is queried only when the local trashcan is empty, and its result is
				// cached into m_trashcan.
				if (trashCan.Count == 0)
				{
					// if no element is found -> load it from the server
					try 
					{
						trashCan.Refresh(true);
						// new fill the trashcan
						foreach (DataObjectBase member in trashCan)
							m_trashcan[member.Identification()] = member;
					}
					catch (Exception ex)
					{
						// A load failure is only logged, so the caller sees null as for an empty
						// trashcan.
						AlnoLix.Tools.Log.LOG.WriteError(ex);	
					}
				}
				// An empty result is returned as null, never as an empty collection.
				if (trashCan.Count == 0)
					return null;
				return trashCan;
			}catch (Exception ex){ 
				throw new COMTreeException(ex);
			}
		}

		/// <summary>
		/// Gets the name as it is used in the model server.
		/// </summary>
		[ComVisible(false)]
		public override string ObjectType()
		{
			return "SsoCustomGroup";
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

		// ##custom code: Implementation
		///<summary>Creates a member from a data row, which contains an element of this collection</summary> 
		protected internal override DataObjectBase CreateMember(DataRow dr)
		{
			#region <-- Auto generated code -->
			// important part of the OMT; creates a new object for this collection
			Guid key = new Guid(dr[IdentificationColumn()].ToString());
			// A valid, checked-out member is not overwritten by the row.
			SsoCustomGroup member = Root.Factory.CreateSsoCustomGroup(key, this, IsReadOnly);
			if (member != null) 
			{
				// refresh the member if it is not valid or not checkedout
				if (!member.IsValid || !member.IsCheckedout)
					member.Refresh(dr);
			}

			// init the status
			try {
				// A missing or non-numeric StampStatus, or a null member, is swallowed. The member
				// then comes back without InitStatus and PostInitialize.
				EObjectStatus status = (EObjectStatus) Convert.ToInt32(dr["StampStatus"]);
				member.InitStatus(status, false);
				member.PostInitialize();
			} catch (Exception) {}
			return member;
			#endregion    
		}


		/// <summary>
		/// Creates a new SsoCustomGroup, adds it to the collection and returns it.
		/// </summary>
		[Description("Create a new SsoCustomGroup object and add it to the collection")]
		[DispId(50010)]
		public SsoCustomGroup Add()
		{
			try
			{
				// Set AccessTime, so that the be changed at next checkin
				OnAccess();
				SsoCustomGroup result = null;
				// A read-only collection throws. Each successful call adds a distinct member under
				// a fresh random Guid with status NEW.
				if (!IsReadOnly) 
				{
					Guid key = System.Guid.NewGuid();
					SsoCustomGroup member = Root.Factory.CreateSsoCustomGroup(key, this, IsReadOnly);
					if (member != null) 
					{
						member.InitStatus(EObjectStatus.Inserted, true);
						member.PostInitialize();
						AddMemberToCollection(member);
						result = member;
					}
				}
				else 
					throw new CollectionIsReadOnlyException(ObjectType());
				return result;
			}
			catch (Exception ex)
			{ 
				throw new COMTreeException(ex);
			}
		}

		#region Strong Enumerator
		/// <summary>
		/// Current casts each value and throws InvalidCastException for anything that is not an
		/// SsoCustomGroup.
		/// </summary>
		internal class SsoCustomGroupsEnumerator
		{
			private IEnumerator baseEnumerator;

			public SsoCustomGroupsEnumerator(IEnumerator baseEnum)
			{
				baseEnumerator = baseEnum;
			}
			
			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();		
			}
			
			public SsoCustomGroup Current
			{
				get
				{
					object item=baseEnumerator.Current;
					return (SsoCustomGroup) item;
				}
			}
			
			public void Reset()
			{
				baseEnumerator.Reset();
			}

		}
		#endregion
  }
	#endregion
}
