/*
 * Holds AleaRolePermission objects in m_Collection keyed by GUID, and offers lookup by GUID or by
 * position, creation of new members, and a view of deleted members kept in m_trashcan.
 * CreateMember builds members from DataRows through the Root factory. It refreshes them from the
 * row unless they are already valid and checked out, and applies the row's StampStatus when that
 * column can be read. Add gives a new member a fresh GUID and marks it Inserted. When the
 * collection's parent is an AleaRole, Add also links the new member to that role before adding it.
 * Public methods rethrow failures wrapped in COMTreeException.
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

	// Collection class for DataType AleaRolePermission
	[ClassInterface(ClassInterfaceType.AutoDual),ComVisible(true),Description("The collection object for data type AleaRolePermission"),Guid("8a4fdaf9-5de1-4adc-83a1-1530e417e6c7")]
	public class AleaRolePermissions : DataCollectionBase
	{
		protected internal AleaRolePermissions (DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
		{
		}

		/// <summary>
		/// Timestamp check and access hook run before the typed enumerator over m_Collection's
		/// values is handed out, so Item sees them too.
		/// </summary>
		internal AleaRolePermissionsEnumerator GetStrongEnumerator ()
		{
			CheckTimeStamp ();
			OnAccess ();
			return new AleaRolePermissions.AleaRolePermissionsEnumerator (m_Collection.Values.GetEnumerator ());
		}

		[Description("Returns a AleaRolePermission object by key. the function returns an exception if the key does not exist."), DispId(50000)]
		public AleaRolePermission ItemByGuid (string key)
		{
			try
			{
				CheckTimeStamp ();
				OnAccess ();
				// new Guid throws FormatException for a malformed key; the collection lookup
				// giving null is reported as MemberDoesNotExistOrIsNotAccessibleException.
				object obj = m_Collection[new Guid(key)];
				
				if (obj == null)
				    throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key);
				    
				return (AleaRolePermission)obj;
			}
			catch (Exception ex)
			{
				throw new COMTreeException (ex);
			}
		}

		internal AleaRolePermission ItemByGuid (Guid key)
		{
			try
			{
				CheckTimeStamp ();
				OnAccess ();
				object obj = m_Collection[key];
				
				if (obj == null)
				    throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key);
				    
				return (AleaRolePermission)obj;
			}
			catch (Exception ex)
			{
				throw new COMTreeException (ex);
			}
		}

		[Description("Returns a AleaRolePermission object by numeric index. The function returns null if no AleaRolePermission object with the given index was found."), DispId(50001)]
		public AleaRolePermission Item (int Index)
		{
			try
			{
				// Counting starts at -1, so the first member enumerated is index 0; Index 2
				// returns the third. A negative index, or one equal to or above the count, walks
				// the whole collection and returns null.
				int number = -1;
				AleaRolePermission member = null;
				
				AleaRolePermissionsEnumerator enumerator = GetStrongEnumerator();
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
		
		[Description("Returns the deleted AleaRolePermissions which were moved to the trashcan. A checkin empties the trashcan.")]
		[DispId(50005)]
		public AleaRolePermissions Trashcan()
		{
		    try
		    {
		        CheckTimeStamp();
		        OnAccess();
		        // The trash view is a new read-only collection with no parent, flagged as trash
		        // and given this collection's Root.
		        AleaRolePermissions collection = new AleaRolePermissions(null, true);
		        collection.m_isTrash = true;
				collection.SetRoot(Root);
				// Null entries in m_trashcan are skipped.
				foreach(System.Collections.DictionaryEntry de in m_trashcan)
				{
				    AleaRolePermission element = (AleaRolePermission)de.Value;
				    if(element != null)
				        collection.m_Collection.Add(element.Identification(), element);
				}
				// With nothing cached, the trash is loaded with Refresh(true) and stored into
				// m_trashcan so later calls use the cache. Load errors are only logged, leaving
				// the view empty.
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
				// An empty trash yields null, not an empty collection.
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
			return ("ProjectOrModelRolePermission");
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
			// The ID column must hold a parsable GUID, or FormatException escapes unwrapped.
			Guid ID = new Guid(dr[IdentificationColumn()].ToString());
	
			AleaRolePermission o = Root.Factory.CreateAleaRolePermission(ID, this, IsReadOnly);
			if (o != null)
			{
				// A member that is valid and checked out keeps its current values instead of being
				// overwritten by the row.
				if (o.IsValid == false  ||  o.IsCheckedout == false)
					o.Refresh(dr);
			}

			try 
			{
				// If StampStatus is missing or not numeric, the exception is swallowed and
				// PostInitialize is skipped as well. If the factory gave null, the failure here is
				// swallowed too and null is returned.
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

		[Description("Create a new AleaRolePermission object and add it to the collection"), DispId(50010)]
		public AleaRolePermission Add()
		{
			try
			{
				OnAccess ();
				AleaRolePermission o = null;

				// Read-only collections, including trash views, refuse Add with
				// CollectionIsReadOnlyException.
				if (IsReadOnly == false)
				{
					Guid ID = Guid.NewGuid();
				
					o = Root.Factory.CreateAleaRolePermission(ID, this, IsReadOnly);

					if (o != null)
					{
						// Order: mark Inserted, link the parent role, PostInitialize, then add to
						// the collection.
						o.InitStatus(EObjectStatus.Inserted, true);
							// Exact type comparison, so the link is made only when the parent's
							// runtime type is AleaRole itself.
							if (m_Parent.GetType() == typeof(AleaRole))
								o.AleaRole = (AleaRole)m_Parent;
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

		//! Enumerator class for j_AleaRolePermission
		internal class AleaRolePermissionsEnumerator
		{
			/// <summary>
			/// Thin typed wrapper; Current casts each value and throws InvalidCastException if a
			/// value is not an AleaRolePermission.
			/// </summary>
			private System.Collections.IEnumerator baseEnumerator;

			public AleaRolePermissionsEnumerator(System.Collections.IEnumerator baseEnum)
			{
				baseEnumerator = baseEnum;
			}

			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}

			public AleaRolePermission Current
			{
				get 
				{
					object current = baseEnumerator.Current;
					return (AleaRolePermission)(current);
				}
			}

			public void Reset()
			{
				baseEnumerator.Reset();
			}
		}
	}
}
