/*
 * Holds XMLType objects in m_Collection keyed by GUID, with lookups by GUID, by position and by
 * name. Name lookups walk the members and compare names case-insensitively through ToUpper. New
 * members come from the Root factory, either built from DataRows in CreateMember or made fresh in
 * Add with a new GUID and Inserted status. Deleted members kept in m_trashcan are exposed as a
 * separate read-only trash collection. Public lookups and Add rethrow failures wrapped in
 * COMTreeException.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Data;
using AlnoLix.Tools.Log;
using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerLibrary;

namespace FendeZo 
{

	// Collection class for DataType XMLType
	[ClassInterface(ClassInterfaceType.AutoDual),ComVisible(true),Description("The collection object for data type XMLType"),Guid("c2560fdb-498b-4345-96df-947c668c9116")]
	public class XMLTypes : DataCollectionBase
	{
		protected internal XMLTypes(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
		{
		}

		/// <summary>
		/// Every typed walk goes through here, so the timestamp check and access hook run before
		/// each enumeration.
		/// </summary>
		internal XMLTypesEnumerator GetStrongEnumerator ()
		{
			CheckTimeStamp ();
			OnAccess ();
			return new XMLTypes.XMLTypesEnumerator (m_Collection.Values.GetEnumerator ());
		}

		[Description("Returns a XMLType object by key. the function returns an exception if the key does not exist."), DispId(50000)]
		public XMLType ItemByGuid (string key)
		{
			try
			{
				CheckTimeStamp ();
				OnAccess ();
				// A malformed key string throws FormatException, and the lookup giving null throws
				// MemberDoesNotExistOrIsNotAccessibleException; both leave wrapped in
				// COMTreeException.
				object obj = m_Collection[new Guid(key)];
				
				if (obj == null)
				    throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key);
				    
				return (XMLType)obj;
			}
			catch (Exception ex)
			{
				throw new COMTreeException (ex);
			}
		}

		internal XMLType ItemByGuid (Guid key)
		{
			try
			{
				CheckTimeStamp ();
				OnAccess ();
				object obj = m_Collection[key];
				
				if (obj == null)
				    throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key);
				    
				return (XMLType)obj;
			}
			catch (Exception ex)
			{
				throw new COMTreeException (ex);
			}
		}

		[Description("Returns a XMLType object by numeric index. The function returns null if no XMLType object with the given index was found."), DispId(50001)]
		public XMLType Item (int Index)
		{
			try
			{
				// Starts at -1 so the first enumerated member is index 0; Index 1 returns the
				// second. An index out of range returns null after a full walk.
				int number = -1;
				XMLType member = null;
				
				XMLTypesEnumerator enumerator = GetStrongEnumerator();
				while(enumerator.MoveNext())
				{
				    ++number;
				    member = enumerator.Current;
				    if(number == Index)
				        return member;
				}
				
				return null;
			}
			catch (Exception ex)
			{
				throw new COMTreeException(ex);
			}
		}

		[Description("Returns a XMLType by name. Returns an exception if no XMLType object with name memberName was found."), DispId(50002)]
		public XMLType ItemByName(string memberName)
		{
			try
			{
				CheckTimeStamp ();
				OnAccess ();
				// Unlike Name, this throws when nothing matches, including for a null name.
				XMLType member = Name (memberName);
				if(member == null)
				    throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), memberName);
				    
				return member;
			}
			catch (Exception ex)
			{
				throw new COMTreeException (ex);
			}
		}

		/// Tests if the member with the name is contained in this collection.
		[ Description( "Tests if the member with the name is contained in this collection." ), DispId(50003) ]
		public bool ContainsName(string name)
		{
		  // No wrapping here, so errors from the timestamp check or access hook escape unwrapped.
		  return (Name(name) != null);
		}

		private XMLType Name(string membername)
		{
			// A null name never matches.
			if (membername == null)
				return null;

			XMLType member = null;

			XMLTypesEnumerator enumerator = GetStrongEnumerator();
			while(enumerator.MoveNext())
			{
				member = enumerator.Current;
				// Members that are null or have a null Name are skipped.
				if (member != null)
					if (member.Name != null)
						if(member.Name.ToUpper().Equals(membername.ToUpper()))
							return member;
			}
			return null;
		}		
		
		[Description("Returns the deleted XMLTypes which were moved to the trashcan. A checkin empties the trashcan.")]
		[DispId(50005)]
		public XMLTypes Trashcan()
		{
		    try
		    {
		        CheckTimeStamp();
		        OnAccess();
		        // Builds a parentless, read-only trash view sharing this collection's Root.
		        XMLTypes collection = new XMLTypes(null, true);
		        collection.m_isTrash = true;
				collection.SetRoot(Root);
				foreach(System.Collections.DictionaryEntry de in m_trashcan)
				{
				    XMLType element = (XMLType)de.Value;
				    if(element != null)
				        collection.m_Collection.Add(element.Identification(), element);
				}
				// Only when no cached entries exist is the trash loaded from the source and cached
				// in m_trashcan; load errors are logged and an empty view results.
				if(collection.Count == 0)
				{
				    try
				    {
				        collection.Refresh(true);
				        foreach(DataObjectBase member in collection)
				            m_trashcan[member.Identification()] = member;
				    }
				    catch(Exception ex)
				    {
				        LOG.WriteError(ex);
				    }
				}
				// Returns null instead of an empty collection.
				return collection.Count > 0 ? collection : null;
		    }
		    catch (Exception ex)
		    {
		        throw new COMTreeException (ex);
		    }
		}

		/// <summary>
		/// the objecttype of this collection
		/// </summary>
		[ComVisible(false)]
		public override string ObjectType()
		{
			return ("XMLType");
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

		protected internal override DataObjectBase CreateMember(DataRow dr) 
		{
			// The ID column must parse as a GUID, or FormatException escapes unwrapped.
			Guid ID = new Guid(dr[IdentificationColumn()].ToString());
	
			XMLType o = Root.Factory.CreateXMLType(ID, this, IsReadOnly);
			if (o != null)
			{
				// Refreshes from the row unless the member is both valid and checked out, which
				// keeps a checked-out member's current values.
				if (o.IsValid == false  ||  o.IsCheckedout == false)
					o.Refresh(dr);
			}

			try 
			{
				// A missing or non-numeric StampStatus is ignored, and PostInitialize is then
				// skipped too; a null from the factory also fails here silently and null is
				// returned.
				EObjectStatus status = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
				o.InitStatus(status, false);
				o.PostInitialize();    	
			}
			catch(Exception) // compatibility with older servers
			{
				// no action necessary
			}

			return o;
		}

		[Description("Create a new XMLType object and add it to the collection"), DispId(50010)]
		public XMLType Add()
		{
			try
			{
				OnAccess ();
				XMLType o = null;

				// Read-only collections, trash views among them, reject Add with
				// CollectionIsReadOnlyException.
				if (IsReadOnly == false)
				{
					Guid ID = Guid.NewGuid();
				
					o = Root.Factory.CreateXMLType(ID, this, IsReadOnly);

					if (o != null)
					{
						// Unlike role permissions, a new XMLType is not linked to the parent; it
						// is marked Inserted, initialised and added.
						o.InitStatus(EObjectStatus.Inserted, true);
						o.PostInitialize();
						AddMemberToCollection(o);
					}
				}
				else
					throw new CollectionIsReadOnlyException(ObjectType());

				return o;
			}
			catch (Exception ex)
			{
				throw new COMTreeException (ex);
			}
		}


		//! Enumerator class for j_XMLType
		internal class XMLTypesEnumerator
		{
			/// <summary>
			/// Typed wrapper over m_Collection's value enumerator; Current throws
			/// InvalidCastException for any value that is not an XMLType.
			/// </summary>
			private System.Collections.IEnumerator baseEnumerator;

			public XMLTypesEnumerator(System.Collections.IEnumerator baseEnum)
			{
				baseEnumerator = baseEnum;
			}

			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}

			public XMLType Current
			{
				get 
				{
					object current = baseEnumerator.Current;
					return (XMLType)(current);
				}
			}

			public void Reset()
			{
				baseEnumerator.Reset();
			}
		}
	}
}
