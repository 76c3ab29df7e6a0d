/*
 * Keeps a COM-visible collection of SsoCustomGroupPropertyValue objects keyed by Guid, plus two
 * history classes that hold Guid columns copied from an old data row. Before a read, the
 * collection checks its timestamp and calls OnAccess, then reads m_Collection. Its public methods
 * wrap any exception in COMTreeException. Members come from DataRows through CreateMember, or are
 * made new by Add, and both go through Root.Factory. Trashcan builds a separate read-only
 * collection from m_trashcan. Each history getter calls GetMembers when Loaded is false, then
 * returns a Guid as a string.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Data;
using System.Collections;

using AlnoLix.ServerAPI.Database;
using CDW = AlnoLix;

namespace FendeZo
{
	#region Collections

   
    #region SsoCustomGroupPropertyValues collection

  	[ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
	[Description("The collection object for data type SsoCustomGroupPropertyValue")]
	[GuidAttribute("38d28be1-193f-4f50-a304-3b62957b6a53")] 
	public class SsoCustomGroupPropertyValues : DataCollectionBase
	{
		/// <summary>
		/// Typed wrapper over a plain IEnumerator. Current casts each value to
		/// SsoCustomGroupPropertyValue, so a value of any other type throws InvalidCastException.
		/// </summary>
		internal class SsoCustomGroupPropertyValuesEnumerator
		{
			private IEnumerator baseEnumerator;
			public SsoCustomGroupPropertyValuesEnumerator(IEnumerator baseEnum) {baseEnumerator = baseEnum;}
			public bool MoveNext()  {return baseEnumerator.MoveNext();} 
			public SsoCustomGroupPropertyValue Current { get { object c = baseEnumerator.Current; return (SsoCustomGroupPropertyValue)c; }}
			public void Reset() {baseEnumerator.Reset();}
		} 
		/// <summary>
		/// Runs the timestamp check and OnAccess once, before enumeration starts. The enumerator
		/// walks m_Collection.Values, and Item(int) takes its positions from that order.
		/// </summary>
		internal SsoCustomGroupPropertyValues.SsoCustomGroupPropertyValuesEnumerator GetStrongEnumerator() 
		{
			CheckTimeStamp();
			OnAccess();
			return new SsoCustomGroupPropertyValuesEnumerator(m_Collection.Values.GetEnumerator());
		}

		protected internal SsoCustomGroupPropertyValues(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly) {}

		/// <summary>
		/// Returns a SsoCustomGroupPropertyValue object by key.
		/// the function returns an exception if the key does not exist.
		/// </summary>
		[Description("Returns a SsoCustomGroupPropertyValue object by key. the function returns an exception if the key does not exist.")]
		[DispId(50000)]
		public SsoCustomGroupPropertyValue ItemByGuid(String key)
		{
			try
			{
				CheckTimeStamp();
				OnAccess();
				// new Guid(key) throws for null or non-Guid text. The catch below turns that into
				// a COMTreeException.
				object c = m_Collection[new Guid(key)]; 	
				// A lookup that yields null raises MemberDoesNotExistOrIsNotAccessibleException.
				// The catch then wraps it, so COM callers always receive COMTreeException.
				if (c == null) {	throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key); }
				return (SsoCustomGroupPropertyValue)c;
			}
			catch(Exception ex) { throw new COMTreeException(ex); }
		}
		/// <summary>
		/// Same lookup as the string overload, but it skips parsing for callers that already hold a
		/// Guid.
		/// </summary>
		internal SsoCustomGroupPropertyValue ItemByGuid(Guid key)
		{
			try
			{
				CheckTimeStamp();
				OnAccess();
				object c = m_Collection[key]; 	
				if (c == null) { throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key); }
				return (SsoCustomGroupPropertyValue)c;
			}
			catch(Exception ex) { throw new COMTreeException(ex); }
		}
		/// <summary>
		/// Returns a SsoCustomGroupPropertyValue object by numeric index.
		/// The function returns null if no SsoCustomGroupPropertyValue object with the given index
		/// was found.
		/// </summary>
		[DispId(50001)]
		[Description("Returns a SsoCustomGroupPropertyValue object by numeric index. The function returns null if no SsoCustomGroupPropertyValue object with the given index was found.")]
		public SsoCustomGroupPropertyValue Item(int Index)
		{
			try
			{
				// Linear walk that counts from 0. With three members, Index 2 returns the third
				// one. A negative Index, or one equal to or above the member count, falls through
				// to return null.
				int i = -1;SsoCustomGroupPropertyValue item = null;
				SsoCustomGroupPropertyValues.SsoCustomGroupPropertyValuesEnumerator oEnum = GetStrongEnumerator();
				while (oEnum.MoveNext())
				{ i++; item = oEnum.Current; if (i == Index) { return item; } }
				return null;
			}
			catch(Exception ex) { throw new COMTreeException(ex); }
		}
        /// <summary>
        /// Returns the deleted SsoCustomGroupPropertyValues which were moved to the trashcan.
        /// A checkin empties the trashcan.
        /// </summary>
        [Description("Returns the deleted SsoCustomGroupPropertyValues which were moved to the trashcan. A checkin empties the trashcan.")]
        [DispId(50005)]
        public SsoCustomGroupPropertyValues Trashcan()
        {
            try
            {
                CheckTimeStamp();
                OnAccess();

                SsoCustomGroupPropertyValues trashResultCollection;
                // The copy has no parent and is read-only. It is flagged as trash and given this
                // collection's Root, so it uses the same factory and context.
                trashResultCollection = new SsoCustomGroupPropertyValues(null, true);
                trashResultCollection.m_isTrash = true;
                trashResultCollection.SetRoot(this.Root);

                SsoCustomGroupPropertyValue member;
                foreach (System.Collections.DictionaryEntry de in m_trashcan)
                {
                    member = (SsoCustomGroupPropertyValue)de.Value;
                    // Null values held in m_trashcan are skipped.
                    if (member != null)
                    {
                        trashResultCollection.m_Collection.Add(member.Identification(), member);
                    }
                }

                // When nothing is in memory, the copy is filled with Refresh(true). Each loaded
                // object is stored back into m_trashcan under its Identification, so the next call
                // finds it there. Errors here are only logged, and the method then returns null.
                if (trashResultCollection.Count == 0)
                {
                    try
                    {
                        trashResultCollection.Refresh(true);
                        foreach (DataObjectBase obj in trashResultCollection)
                        {
                            m_trashcan[obj.Identification()] = obj;
                        }
                    }
                    catch (Exception e)
                    {
                        AlnoLix.Tools.Log.LOG.WriteError(e);
                    }
                }

                // Callers get null, never an empty collection.
                return (trashResultCollection.Count==0) ? null : trashResultCollection;
            }
            catch (Exception ex)
            {
                throw new COMTreeException(ex);
            }
        }

		/// <summary>
		/// This string names the type in the exceptions raised above.
		/// </summary>
		[ComVisible(false)]public override string ObjectType()			{ return "SsoPropertyValue" ;}
		internal override string IdentificationColumn()	{ return "ID";	}
		internal override bool IsSsoMember()				{ return true;	}
		internal override bool MultipleParentType()	{ return true;}
        internal override bool CheckoutEnabled() { return true; }
    	/// <summary>
    	/// m_Parent is cast without a check. Any parent that is not an SsoCustomGroup throws
    	/// InvalidCastException.
    	/// </summary>
    	internal SsoCustomGroup Parent		      { get { return (SsoCustomGroup)m_Parent; } }

  		protected internal override DataObjectBase CreateMember(DataRow dr)
		{
			// The ID column's text must parse as a Guid, or the parse throws to the caller.
			Guid newID = new Guid(dr[IdentificationColumn()].ToString());
			SsoCustomGroupPropertyValue obj = Root.Factory.CreateSsoCustomGroupPropertyValue(newID, this, IsReadOnly);               
			// The row's data is loaded only into objects that are invalid or not checked out. A
			// valid, checked-out object keeps its in-memory values.
			if (obj != null) { if (obj.IsValid == false || obj.IsCheckedout == false) { obj.Refresh(dr); } }
			try
			{
				// StampStatus is read as an int and cast to EObjectStatus. An exception from the
				// conversion, InitStatus or PostInitialize is swallowed here, and the object is
				// still returned.
				EObjectStatus status = (EObjectStatus)(Convert.ToInt32(dr["StampStatus"]));
				obj.InitStatus(status, false);
obj.PostInitialize();
			}
			catch(Exception) { }
			return obj;}
			
			/// <summary>
		/// Create a new SsoCustomGroupPropertyValue object and add it to the collection
		/// </summary>
		[DispId(50010)]
		[Description("Create a new SsoCustomGroupPropertyValue object and add it to the collection")]
		public SsoCustomGroupPropertyValue Add() 
		{ 
			try
			{ 
				OnAccess(); 
				SsoCustomGroupPropertyValue member = null;
				// On a read-only collection, CollectionIsReadOnlyException is thrown and then
				// wrapped by the outer catch.
				if (IsReadOnly == false)
				{
					// Each new member gets a fresh Guid.
					Guid newID = System.Guid.NewGuid();                   
					SsoCustomGroupPropertyValue obj = Root.Factory.CreateSsoCustomGroupPropertyValue(newID, this, IsReadOnly);               
					if (obj != null)
					{
						// Marks the member as Inserted before it is linked to its parent or added
						// to the collection.
						obj.InitStatus(EObjectStatus.Inserted, true);


						// Links the new member to its owning parent by that parent's
						// Identification. This step needs m_Parent to be set.
						obj.IDCombAuthObj = m_Parent.Identification();






// PostInitialize runs before AddMemberToCollection, so the member is fully set up when it joins
// the collection.
obj.PostInitialize();
AddMemberToCollection(obj);
						member = obj;
					}
				}	
				else { throw new CollectionIsReadOnlyException(ObjectType()); }
				// Stays null when the factory returns null.
				return member;
			}
			catch(Exception ex){ throw new COMTreeException(ex); }
		}

	} 
	#endregion
    #endregion

	#region HistoryObjects

	#region RepositoryRolePermissionHistory object
	
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[ComVisible(true)]
	[GuidAttribute("1d0111b9-6c5c-40e7-bb18-137d7ce0cd0d")]
		[Description("RepositoryRolePermissionHistory containing an old version of RepositoryRolePermission ")]
	public class RepositoryRolePermissionHistory : HistoryBase
	{
		/// <summary>
		/// The history object gets its Root and Parent from the caller, and its fields are filled
		/// later through RefreshMember.
		/// </summary>
		internal RepositoryRolePermissionHistory(Root root, DataObjectBase Parent) : base(root, Parent) {}
		/// <summary>
		/// Copies the three Guid columns of one history row with DWConvertion.ToGuid.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr["ID"]);
			m_IDRepositoryRole = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDRepositoryRole"]);
			m_IDPermission = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDPermission"]);
		}
		/// <summary>
		/// Each Guid field holds Guid.Empty until RefreshMember runs.
		/// </summary>
		private Guid	m_ID = Guid.Empty;
		private Guid	m_IDRepositoryRole = Guid.Empty;
		private Guid	m_IDPermission = Guid.Empty;

#region Object Metadata

		[DispId(100)][Description("ID of object")]
		public String ID															
		{ 
			get 
			{
				try
				{
					// Loads lazily on first access. The Guid is returned in its standard
					// hyphenated 36-character form.
					if (Loaded == false){ GetMembers();}
					return m_ID.ToString();  
					
				}
				catch (Exception ex) { throw new COMTreeException(ex); }
			} 
			
		}
		[DispId(110)][Description("Referenced ID of repository role")]
		public String IDRepositoryRole															
		{ 
			get 
			{
				try
				{
					if (Loaded == false){ GetMembers();}
					return m_IDRepositoryRole.ToString();  
					
				}
				catch (Exception ex) { throw new COMTreeException(ex); }
			} 
			
		}
		[DispId(120)][Description("Referenced ID of permission")]
		public String IDPermission															
		{ 
			get 
			{
				try
				{
					if (Loaded == false){ GetMembers();}
					return m_IDPermission.ToString();  
					
				}
				catch (Exception ex) { throw new COMTreeException(ex); }
			} 
			
		}

#endregion Object Metadata
	}
	#endregion

	#region RegisterredRolePermissionHistory object
	
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[ComVisible(true)]
	[GuidAttribute("883e6b38-9b52-464c-8e09-4d19e466a087")]
		[Description("RegisterredRolePermissionHistory containing an old version of RegisterredRolePermission ")]
	public class RegisterredRolePermissionHistory : HistoryBase
	{
		internal RegisterredRolePermissionHistory(Root root, DataObjectBase Parent) : base(root, Parent) {}
		/// <summary>
		/// Same pattern as above, reading the map row's own ID and its two referenced IDs.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr["ID"]);
			m_IDRepositoryRolePermission = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDRepositoryRolePermission"]);
			m_IDRegisterredApplication = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDRegisterredApplication"]);
		}
		private Guid	m_ID = Guid.Empty;
		private Guid	m_IDRepositoryRolePermission = Guid.Empty;
		private Guid	m_IDRegisterredApplication = Guid.Empty;

#region Object Metadata

		[DispId(110)][Description("ID of the map")]
		public String ID															
		{ 
			get 
			{
				try
				{
					// Loads lazily through GetMembers, and any failure reaches the caller as
					// COMTreeException.
					if (Loaded == false){ GetMembers();}
					return m_ID.ToString();  
					
				}
				catch (Exception ex) { throw new COMTreeException(ex); }
			} 
			
		}
		[DispId(120)][Description("referenced id of repository role permission object")]
		public String IDRepositoryRolePermission															
		{ 
			get 
			{
				try
				{
					if (Loaded == false){ GetMembers();}
					return m_IDRepositoryRolePermission.ToString();  
					
				}
				catch (Exception ex) { throw new COMTreeException(ex); }
			} 
			
		}
		[DispId(130)][Description("ID of referenced Registerred Application object")]
		public String IDRegisterredApplication															
		{ 
			get 
			{
				try
				{
					if (Loaded == false){ GetMembers();}
					return m_IDRegisterredApplication.ToString();  
					
				}
				catch (Exception ex) { throw new COMTreeException(ex); }
			} 
			
		}

#endregion Object Metadata
	}
	#endregion
	#endregion

}
