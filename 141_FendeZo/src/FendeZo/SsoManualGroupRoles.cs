/*
 * Holds the SsoManualGroupRole objects that belong to one parent, keyed by Guid, and exposes them
 * to COM. Every public entry point wraps any failure in COMTreeException. Lookups run
 * CheckTimeStamp and OnAccess first, then read the keyed store m_Collection. Item instead walks a
 * typed enumerator to reach a position. Trashcan copies m_trashcan into a detached read-only
 * collection. CreateMember builds members from data rows through Root.Factory, and Add creates a
 * new member with a fresh Guid and links it to its parent.
 */
using System;
using System.Collections;
using System.Data;
using System.Runtime.InteropServices;
using System.ComponentModel;
using AlnoLix.Tools.Log;
using AlnoLix.ServerAPI.Database;

namespace FendeZo
{
	[ClassInterface(ClassInterfaceType.AutoDual), GuidAttribute("89f15d21-dd76-44f0-82da-643b50d33f3a"), ComVisible(true)]
	[Description("The collection object for data type SsoManualGroupRole")]
	public class SsoManualGroupRoles : DataCollectionBase
	{
		protected internal SsoManualGroupRoles( DataObjectBase Parent, bool ReadOnly): base(Parent, ReadOnly )
		{
		}

        // Returns a strongly typed enumerator
        internal SsoManualGroupRoles.SsoManualGroupRolesEnumerator GetStrongEnumerator()
		{
			CheckTimeStamp();
			OnAccess();
			// Values come in the order m_Collection yields them, and Item's positions follow that
			// order.
			return new SsoManualGroupRolesEnumerator(this.m_Collection.Values.GetEnumerator());		
		}

		[DispId(50000), Description("Returns a SsoManualGroupRole object by key. the function returns an exception if the key does not exist.")]
		public SsoManualGroupRole ItemByGuid(string key)
		{
			try
			{
				CheckTimeStamp();
				OnAccess();
				// A string that is not in a Guid format makes new Guid throw FormatException,
				// which is rewrapped below just like the not-found case.
				object o = this.m_Collection[new Guid(key)];
				// A null from the lookup is reported as a missing or inaccessible member rather
				// than returned.
				if(o == null) throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key);
				return (SsoManualGroupRole)o; 		
			}
			catch(Exception ex)
			{
				throw new COMTreeException(ex);
			}
		}
		
        /// <summary>
        /// Same as the string overload but takes the Guid directly, so no parse failure is
        /// possible.
        /// </summary>
        internal SsoManualGroupRole ItemByGuid(Guid key)
        {
            try
            {
                CheckTimeStamp();
                OnAccess();
                object o = this.m_Collection[key];
                if (o == null) throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key);
                return (SsoManualGroupRole)o;
            }
            catch (Exception ex)
            {
                throw new COMTreeException(ex);
            }
        }

		[DispId(50001), Description("Returns a SsoManualGroupRole object by numeric index. The function returns null if no SsoManualGroupRole object with the given index was found.")]
		public SsoManualGroupRole Item(int Index)
		{
			try
			{
				// idx counts the values visited from zero, so Index 2 returns the third value
				// enumerated; a negative or too large Index ends the loop and returns null.
				int idx = -1;
				SsoManualGroupRole retVal = null;
				SsoManualGroupRolesEnumerator et = GetStrongEnumerator(); 
				while(et.MoveNext())
				{
					idx++;
					retVal = et.Current;
					if(idx == Index) return retVal;
				} 
				return null;  
			}
			catch(Exception ex)
			{
				throw new COMTreeException(ex);
			}
		}


		// Trashcan
		[DispId(50005), Description("Returns the deleted SsoManualGroupRoles which were moved to the trashcan. A checkin empties the trashcan.")]
		public SsoManualGroupRoles Trashcan()
		{
			try
			{
				CheckTimeStamp();
				OnAccess();

				// The result has no parent, is read-only and flagged as trash, and shares this
				// collection's Root.
				SsoManualGroupRoles retVal = new SsoManualGroupRoles(null, true);
				retVal.m_isTrash = true;

				retVal.SetRoot(Root);
				// Null entries in the trashcan are skipped.
				foreach(DictionaryEntry entry in this.m_trashcan)
				{
					SsoManualGroupRole o = (SsoManualGroupRole)(entry.Value);
					if(o != null) retVal.m_Collection.Add(o.Identification(), o);
				}
				// When nothing is cached, Refresh(true) is tried and each loaded member is stored
				// back in m_trashcan under its identification; a failure is only logged and leaves
				// the result empty.
				if(retVal.Count == 0) 
				{
					try
					{
						retVal.Refresh(true);
						foreach(DataObjectBase o in retVal)
							m_trashcan[o.Identification()] = o;
					}
					catch(Exception ex) 
					{
						LOG.WriteError(ex);
					}
				}
					
				// An empty trashcan gives null, not an empty collection.
				if(retVal.Count == 0) 
					return null; 
				else   
					return retVal;
			}
			catch(Exception ex)
			{
				throw new COMTreeException(ex);
			}
		}
		// End trashcan

		#region Internal Overrides

		[ComVisible(false)]
		public override string ObjectType()
		{
			return "SsoRoleAuthenticationObj";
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
		
		internal DataObjectBase Parent
		{
			get
			{
				return m_Parent;
			}
		}

		/// <summary>
		/// The row's ID column is parsed as a Guid, and the row's values are applied only when the
		/// returned object is not valid or not checked out, so a checked-out object keeps its own
		/// values.
		/// </summary>
		protected internal override DataObjectBase CreateMember(System.Data.DataRow dr)
		{
			Guid ID = new Guid(dr[IdentificationColumn()].ToString());
			
			SsoManualGroupRole o = Root.Factory.CreateSsoManualGroupRole(ID, this, IsReadOnly);
			if (o != null)
			{
				if (!o.IsValid || !o.IsCheckedout)
				{
					o.Refresh(dr);
				}
			}
			// Any failure here, such as a missing or non-numeric StampStatus, is ignored, and the
			// member is returned without its status set or PostInitialize run.
			try
			{
				EObjectStatus stamp = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
				o.InitStatus(stamp, false);
				o.PostInitialize();
			}
			catch(Exception )
			{
			}

			return o; 			
		}
	 
		#endregion

		// Add new SsoManualGroupRole
		[DispId(50010), Description("Create a new SsoManualGroupRole object and add it to the collection")]
		public SsoManualGroupRole Add()
		{
			try
			{
				OnAccess();
				SsoManualGroupRole retVal = null;

				// A read-only collection throws CollectionIsReadOnlyException, which the catch
				// below rewraps as COMTreeException.
				if(IsReadOnly == false)
				{
					Guid NewID = Guid.NewGuid();
					SsoManualGroupRole o = Root.Factory.CreateSsoManualGroupRole(NewID, this, IsReadOnly);
					if (o != null)
					{
						// The new member is marked Inserted before its parent link is set and
						// PostInitialize runs.
						o.InitStatus(EObjectStatus.Inserted, true);
						// Matching is on the exact runtime type, so a parent of any other type,
						// subclasses included, leaves both links unset.
						if(m_Parent.GetType() == typeof(SsoManualGroup)) o.SsoManualGroup = (SsoManualGroup)m_Parent;
						if(m_Parent.GetType() == typeof(SsoRole)) o.SsoRole = (SsoRole)m_Parent;	
						o.PostInitialize();

						AddMemberToCollection(o);
						retVal = o;
					}
				}
				else
				{
					throw new CollectionIsReadOnlyException(ObjectType());
				}
				return retVal;
			}
			catch(Exception ex)
			{
				throw new COMTreeException(ex);	
			}
		}
		// End Add Object

		internal class SsoManualGroupRolesEnumerator
		{
			System.Collections.IEnumerator baseEnumerator;

			/// <summary>
			/// Wraps an untyped enumerator and casts each Current to SsoManualGroupRole, so an
			/// element of another type throws InvalidCastException on Current.
			/// </summary>
			public SsoManualGroupRolesEnumerator(System.Collections.IEnumerator baseEnum)
			{
				this.baseEnumerator = baseEnum;
			}
			public bool MoveNext(){return baseEnumerator.MoveNext();}
			public SsoManualGroupRole Current
			{
				get{return (SsoManualGroupRole)baseEnumerator.Current;}
			}
			public void Reset(){baseEnumerator.Reset();}
		}
	}
}
