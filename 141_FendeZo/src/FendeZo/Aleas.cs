using System;
using System.Collections;
using System.Data;
namespace FendeZo
{

	/// <summary>The collection of Alea</summary>
	[System.Runtime.InteropServices.Guid("ff839934-dbfc-4743-ad25-32e8bcd1ae09")]
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
	[System.Runtime.InteropServices.ComVisible(true)]
	// This attribute is required for the .NET support in Visual FoxPro
	[System.ComponentModel.Description("The collection object for data type Alea")]
	public class Aleas : DataCollectionBase
	{
		/// <summary>Constructor</summary>
		protected internal Aleas(DataObjectBase Parent, bool ReadOnly):base(Parent,ReadOnly)
		{				
		}//Constructor

		#region Methods

		/// <summary>
		/// Every typed walk, including name lookups, goes through here, so CheckTimeStamp and
		/// OnAccess run first. Changing m_Collection during a walk invalidates the enumerator.
		/// </summary>
		internal AleasEnumerator GetStrongEnumerator()
		{
			CheckTimeStamp();
			OnAccess();
			return new AleasEnumerator(m_Collection.Values.GetEnumerator());
		}
		
		#region PUBLIC METHODS


		/// <summary>Retrieves an object by its unique key if an object with such a key is found. 
		/// An exception arises if no object is found.</summary>
		/// <param name="key">A string in the format {0000-0000-0000-0000}; the globally unique identifier (GUID) of the object to find</param>
		/// <returns>A Alea object which was found</returns> 
		[System.Runtime.InteropServices.DispId(50000)]
		[System.ComponentModel.Description("Returns a Alea object by key. the function returns an exception if the key does not exist.")]
		public Alea ItemByGuid(string key)
		{
			try
			{
				CheckTimeStamp();
				OnAccess();
				// A malformed key string makes new Guid throw FormatException. A missing key comes
				// back as null and becomes MemberDoesNotExistOrIsNotAccessibleException.
				object temp = m_Collection[new Guid(key)];
				if (temp == null) 
					throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(),key);
				return (Alea) temp;
			} 
			catch (Exception exc) 
			{
				throw new COMTreeException(exc);
			}
		} //ItemByGuid

		/// <summary>Retrieves an object by its unique key if an object with such a key is found. 
		/// An exception arises if no object is found.</summary>
		/// <param name="key">The globally unique identifier (GUID) of the object to find</param>
		/// <returns>A Alea object which was found</returns> 
		internal Alea ItemByGuid(Guid key)
		{
			try
			{
				CheckTimeStamp();
				OnAccess();
				object temp = m_Collection[key];
				if (temp == null) throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(),key);
				return (Alea) temp;
			} 
			catch (Exception exc) 
			{
				throw new COMTreeException(exc);
			}
		} //ItemByGuid

		/// <summary>Retrieves a Alea by its numeric index. 
		/// Starting with 0 for the first element. 
		/// 0 &lt;= Index &lt; Count</summary>
		/// <param name="Index">Index of the element</param>
		/// <returns>A Alea object which was found</returns> 
		[System.Runtime.InteropServices.DispId(50001)]
		[System.ComponentModel.Description("Returns a Alea object by numeric index. The function returns null if no Alea object with the given index was found.")]
		public Alea Item(int Index)
		{
			try
			{
				// The count starts at -1 so the first value yielded is index 0. With 3 members,
				// Item(3) and Item(-1) both return null rather than throwing. Each call walks from
				// the start.
				int count = -1;
				Alea temp = null;
				AleasEnumerator enumerator = GetStrongEnumerator() ;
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

		/// <summary>Returns a Alea by name. Returns an exception if no Alea object with name memberName was found.</summary>
		/// <param name="memberName">name of Alea to find</param>
		/// <returns>A Alea object which was found</returns>
		[System.Runtime.InteropServices.DispId(50002)]
		[System.ComponentModel.Description("Returns a Alea by name. Returns an exception if no Alea object with name memberName was found.")]
		public Alea ItemByName(string memberName)
		{
			try 
			{
				CheckTimeStamp();
				OnAccess();
				// A null memberName also yields null here and so raises the not-found exception.
				Alea temp= Name(memberName);
				if (temp==null) throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(),memberName);
				else return temp;
			} 
			catch (Exception exc) 
			{
				throw new COMTreeException(exc); 
			}
		}//ItemByName				

		/// <summary>Tests if the member with the name is contained in this collection.</summary>
		/// <param name="name">Name of Alea</param>
		[System.Runtime.InteropServices.DispId(50003)]
		[System.ComponentModel.Description("Tests if the member with the name is contained in this collection.")]
		public bool ContainsName(string name)
		{
			// Returns false for a null name. This goes through GetStrongEnumerator, so it runs the
			// same timestamp and access checks as a lookup.
			return (!(this.Name(name)== null));
		}//ContainsName

		/// <summary>
		/// The match is case-insensitive through ToUpper on both sides, so it depends on the
		/// current culture. The first match in enumeration order wins: with members "Sales" and
		/// "SALES", whichever is yielded first is returned. Members with a null Name are skipped.
		/// </summary>
		private Alea Name(string membername)
		{
			if (membername==null) return null;
			Alea temp = null ;
			AleasEnumerator enumerator = GetStrongEnumerator() ;
			while (enumerator.MoveNext())
			{
				temp = enumerator.Current;				
				if (temp != null)
				if (temp.Name != null)
				if ((temp.Name).ToUpper().Equals(membername.ToUpper())) return temp;
			}
			return null;        
		}

		#endregion PUBLIC METHODS

		#endregion

		#region Properties

		/// <summary>
		/// Typed wrapper over the dictionary values. Current throws InvalidCastException if a value
		/// of another type is stored.
		/// </summary>
		internal class AleasEnumerator
		{
			 private  System.Collections.IEnumerator baseEnumerator;

			public AleasEnumerator(IEnumerator baseEnum)
			{
				baseEnumerator = baseEnum;
			}

			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();    
			}

			public Alea  Current
			{
				get
				{
					object temp =  baseEnumerator.Current;         
					return (Alea) temp;
				}
			}

			public void Reset()
			{
				baseEnumerator.Reset();
			}
 
		}

		#region SpecialFunctions

		/// <summary>Returns the deleted Aleas which were moved to the trashcan. A checkin empties the trashcan.</summary>
		[System.Runtime.InteropServices.DispId(50005)]
		[System.ComponentModel.Description("Returns the deleted Aleas which were moved to the trashcan. A checkin empties the trashcan.")]
		public Aleas Trashcan()
		{
			try
			{
				CheckTimeStamp();
				OnAccess();
				// The trash view is a new read-only collection with no parent, flagged as trash
				// and attached to this collection's root.
				Aleas tempc = new Aleas(null,true);
				tempc.m_isTrash = true;
				tempc.SetRoot(this.Root);

				foreach (DictionaryEntry item in m_trashcan)
				{
					Alea tempm = (Alea)item.Value;
					if (tempm != null)
						tempc.m_Collection.Add(tempm.Identification(),tempm);
				}

				// A reload happens only when the in-memory trashcan holds nothing. Loaded members
				// are cached into m_trashcan under each Identification.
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

		[System.Runtime.InteropServices.ComVisible(false)]  // hide this function from VFP interface  
		public override string ObjectType()
		{
			return "Alea";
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
			return true ;
		}

		/// <summary>
		/// Cast to Project. An m_Parent of any other type makes this getter throw
		/// InvalidCastException, and a trash view with no parent returns null.
		/// </summary>
		internal Project Parent 
		{
			get { 
				return (FendeZo.Project) this.m_Parent;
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
			Alea ret;
			ret = Root.Factory.CreateAlea( key, this, IsReadOnly );
			// A member that is both valid and checked out keeps its state; otherwise the row
			// refreshes it.
			if (ret!=null) if (!ret.IsValid || !ret.IsCheckedout) ret.Refresh( dr );
			try 
			{
				AlnoLix.ServerAPI.Database.EObjectStatus st;
				// Any failure converting StampStatus, or in InitStatus or PostInitialize, is
				// ignored and the member is returned as it stands.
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



		/// <summary>Create a new Alea object and add it to the collection
		/// <para>Language-specific member property in C#</para> </summary>
		[System.Runtime.InteropServices.DispId(50010)]
		[System.ComponentModel.Description("Create a new Alea object and add it to the collection")]
		public Alea Add()
		{
			try
			{
				OnAccess();
				Alea ret = null;
				// A read-only collection refuses Add with CollectionIsReadOnlyException.
				if (!IsReadOnly)
				{
					Guid newKey = System.Guid.NewGuid();
						ret = Root.Factory.CreateAlea( newKey, this, IsReadOnly );
						if ( ret != null )
						{
							ret.InitStatus(AlnoLix.ServerAPI.Database.EObjectStatus.Inserted,true);			
							// The new member is tied to its project through the parent's
							// Identification, set after InitStatus and before PostInitialize and
							// the add.
							ret.IDProject = m_Parent.Identification();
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
		

		
	}//class Aleas
}//Namespace
