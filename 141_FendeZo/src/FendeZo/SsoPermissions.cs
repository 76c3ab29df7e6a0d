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
	#region <<-- class SsoPermissions-->>
	/// <summary>
	/// DWCore Object of type SsoPermissions
	/// <para>
	/// Assembly: AlnoLix.ComTree60
	/// </para>
	/// </summary>
	[Guid("2d8bc8fc-9ce7-41e2-8306-6f34b5cc5d52")]
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[Description("The collection object for data type SsoPermission")]
	public class SsoPermissions: DataCollectionBase
	{  
		
			



		/// <summary>
		/// super constructor of DWCore ComTree objects.
		/// Members are only used internally.
		/// <param name="Parent">Parent of this collection</param>
		/// <param name="ReadOnly">ReadOnly flag</param>
		/// </summary>
		protected internal SsoPermissions(DataObjectBase Parent, bool ReadOnly): base(Parent, ReadOnly)
		{}

			/// <summary>
			/// Every typed enumeration first runs CheckTimeStamp and OnAccess, so Item, ItemByName
			/// and ContainsName all stamp an access even when they find nothing.
			/// </summary>
			internal SsoPermissionsEnumerator GetStrongEnumerator()
			{
					CheckTimeStamp();
					OnAccess();   
					return new SsoPermissionsEnumerator(m_Collection.Values.GetEnumerator());
			}
	


			/// <summary>
		/// Gets the SsoPermission for the given key
		/// </summary>
		[DispId(50000)]
		[Description("Returns a SsoPermission object by key. the function returns an exception if the key does not exist.")]
		public SsoPermission ItemByGuid(String key)
		{
			try
			{
				CheckTimeStamp();
				OnAccess();
				// new Guid throws on a null or malformed key. That error is wrapped in
				// COMTreeException like the not-found case, so COM callers see one exception type.
				object m = m_Collection[new Guid(key)];
				if (m==null) 
					throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key);
				return (SsoPermission)m;
			}catch (Exception ex){ 
				throw new COMTreeException(ex);
			}
		}
		
				internal SsoPermission ItemByGuid(Guid key)
				{
						try
						{
								CheckTimeStamp();
								OnAccess();
								object m = m_Collection[key];
								if (m==null) 
										throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key);
								return (SsoPermission)m;
						}catch (Exception ex){ 
							throw new COMTreeException(ex);
						}
				}
	
			/// <summary>
		///  Gets the SsoPermission for the given index number
		/// </summary>
		[Description("Returns a SsoPermission object by numeric index. The function returns null if no SsoPermission object with the given index was found.")]
		[DispId(50001)]
		public SsoPermission Item(int Index)
		{
			try
			{
			// Index is zero-based: Cnt starts at -1, so the first member counts as 0. The walk is
			// linear, and a negative or too large index gives null rather than an exception.
			int Cnt = -1;
			SsoPermission member = null;		
			SsoPermissionsEnumerator  mem = GetStrongEnumerator();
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

		/// <summary>
		/// Gets the SsoPermission by name.
		/// </summary>
		[DispId(50002)]
		[Description("Returns a SsoPermission by name. Returns an exception if no SsoPermission object with name memberName was found.")]
		public SsoPermission ItemByName(string memberName)
		{
			try
			{
				
				CheckTimeStamp(); 
				OnAccess();
				
				// searches for the object
				SsoPermission obj = Name(memberName);

				if (obj == null)
					throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), memberName);

				return obj;
			}catch (Exception ex){ 
				throw new COMTreeException(ex);
			}
		}

		/// <summary>
		/// Tests if the SsoPermission exists in the collection
		/// </summary>
		[DispId(50003)]
		[Description("Tests if the member with the name is contained in this collection.")]
		public bool ContainsName(String name)
		{
			// Uses the same search as ItemByName but reports a miss as false; exceptions from the
			// enumeration are not wrapped here.
			if (this.Name(name) == null)
				return false;
			return true;
		}

		/// <summary>
		/// Matching is case-insensitive through ToUpper under the current culture, and the first
		/// member in enumeration order wins, so "read" finds "READ". A null name gives null, and
		/// members with a null Name are skipped.
		/// </summary>
		private SsoPermission Name(String membername)
		{
			// ---- initialise variables -----
			if (membername == null)
				return null;

			// ---- search in collection -----
			SsoPermission obj = null;
			SsoPermissionsEnumerator ssoEnum = GetStrongEnumerator();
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
		[Description("Returns the deleted SsoPermissions which were moved to the trashcan. A checkin empties the trashcan.")]
		public SsoPermissions Trashcan()
		{
			try
			{
					
				CheckTimeStamp();
				OnAccess();
				// Each call builds a new read-only collection without a parent, so the root is set
				// explicitly. The collection is seeded from the locally held m_trashcan.
				SsoPermissions trashCan = new SsoPermissions(null, true);
				trashCan.m_isTrash = true;
				trashCan.SetRoot(this.Root);
				foreach (DictionaryEntry entry in m_trashcan)
				{
					SsoPermission member = (SsoPermission) entry.Value;
					if (member != null)
						trashCan.m_Collection.Add(member.Identification(), member);
				}
				// The server is asked only when nothing is held locally. Loaded members are cached
				// back into m_trashcan for later calls.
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
						// A failed load is logged and swallowed; the caller then gets null, just
						// as for an empty trashcan.
						AlnoLix.Tools.Log.LOG.WriteError(ex);	
					}
				}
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
			return "SsoPermission";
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
			// A member that is valid and checked out keeps its local state; only otherwise does
			// the row overwrite it.
			SsoPermission member = Root.Factory.CreateSsoPermission(key, this, IsReadOnly);
			if (member != null) 
			{
				// refresh the member if it is not valid or not checkedout
				if (!member.IsValid || !member.IsCheckedout)
					member.Refresh(dr);
			}

			// init the status
			try {
				// Any failure here is swallowed, including a missing or non-numeric StampStatus or
				// a null member. The member is then returned without InitStatus and
				// PostInitialize.
				EObjectStatus status = (EObjectStatus) Convert.ToInt32(dr["StampStatus"]);
				member.InitStatus(status, false);
				member.PostInitialize();
			} catch (Exception) {}
			return member;
			#endregion    
		}


		/// <summary>
		/// Creates a new SsoPermission, adds it to the collection and returns it.
		/// </summary>
		[Description("Create a new SsoPermission object and add it to the collection")]
		[DispId(50010)]
		public SsoPermission Add()
		{
			try
			{
				// Set AccessTime, so that the be changed at next checkin
				OnAccess();
				SsoPermission result = null;
				// A read-only collection throws. Otherwise each call makes a distinct member under
				// a fresh random Guid, and a null factory result returns null with nothing added.
				if (!IsReadOnly) 
				{
					Guid key = System.Guid.NewGuid();
					SsoPermission member = Root.Factory.CreateSsoPermission(key, this, IsReadOnly);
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
			}catch (Exception ex){ 
				throw new COMTreeException(ex);
			}
		}


		/// <summary>
		/// Gets the SsoPermission for the given enum.
		/// </summary>
		[DispId(50031)]
		[Description("Returns a SsoPermission by enum. Returns an exception if no Permission object for this enum was found.")]
		public SsoPermission GetSsoPermission(ESsoPermission enumPermission)
		{
			try
			{
				EnumMetaIdentificationAttribute emId = null;
				Type type = typeof(ESsoPermission);
				// Only a named enum value has a field. A value cast from an unnamed integer makes
				// GetField return null, and the next line throws.
				System.Reflection.FieldInfo fieldInfo = type.GetField(enumPermission.ToString());
				object[] o = fieldInfo.GetCustomAttributes(false);
				// The key comes from the EnumMetaIdentificationAttribute on the enum field; if
				// several are present, the last one wins.
				for (int i = 0; i < o.Length; i++)
				{
					if (o[i].GetType() == typeof(EnumMetaIdentificationAttribute))
					{
						emId = (EnumMetaIdentificationAttribute) o[i];
					}

				}
				Guid enumGuid;
				if (emId != null)
								enumGuid = new Guid(emId.ID);
						else
								enumGuid = Guid.Empty;
				
				// The Guid overload already wraps its errors, so a miss here arrives wrapped
				// twice.
				return ItemByGuid(enumGuid);
			}
			catch (Exception ex)
			{
				throw new COMTreeException(ex);
			}
		}
		#region Strong Enumerator
		/// <summary>
		/// Typed view over the values enumerator. Current casts and throws InvalidCastException for
		/// any value that is not an SsoPermission.
		/// </summary>
		internal class SsoPermissionsEnumerator
		{
			private IEnumerator baseEnumerator;

			public SsoPermissionsEnumerator(IEnumerator baseEnum)
			{
				baseEnumerator = baseEnum;
			}
			
			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();		
			}
			
			public SsoPermission Current
			{
				get
				{
					object item=baseEnumerator.Current;
					return (SsoPermission) item;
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
