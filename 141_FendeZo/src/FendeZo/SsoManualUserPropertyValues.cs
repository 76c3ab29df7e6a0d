/*
 * Keeps the SsoManualUserPropertyValue members of a user in m_Collection, keyed by Guid, and
 * exposes them to COM. Before any lookup, enumeration or trash access, it calls CheckTimeStamp and
 * OnAccess. CreateMember turns a DataRow into a member through Root.Factory and applies the row's
 * StampStatus. Add creates a member with a new Guid, marked Inserted and linked to the parent
 * user. Trashcan returns deleted members as a read-only collection and reloads it when the cached
 * trash is empty. Public methods rethrow errors as COMTreeException.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Runtime.InteropServices;
using AlnoLix.Tools.Log;
using FendeZo;
using AlnoLix.ServerAPI.Database;
using System.Collections.Generic;
namespace FendeZo
{
    /// <summary>
    /// The collection object for data type SsoManualUserPropertyValue
    /// </summary>
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[ComVisible(true)]
	[Description("The collection object for data type SsoManualUserPropertyValue")]
	[Guid("7e69173c-993b-460d-8be4-fce27c9222a8")]
	public class SsoManualUserPropertyValues : DataCollectionBase
	{

		/////// ////////////////////////////////////////////////
		/// Enumerator
		/////// ////////////////////////////////////////////////
		internal class SsoManualUserPropertyValuesEnumerator
		{
			/// <summary>
			/// Adapts the untyped enumerator over m_Collection.Values to typed members.
			/// </summary>
			private System.Collections.IEnumerator baseEnumerator;

			public SsoManualUserPropertyValuesEnumerator(System.Collections.IEnumerator baseEnum) { baseEnumerator = baseEnum; }
			public bool MoveNext() { return baseEnumerator.MoveNext(); }


				/// <summary>
				/// Casting throws InvalidCastException if any value is not this member type.
				/// </summary>
				public SsoManualUserPropertyValue Current {
				get	{
					object curobj = baseEnumerator.Current;
					return (SsoManualUserPropertyValue)curobj;
				}
			}
			public void Reset() { baseEnumerator.Reset(); }
		}

		/// <summary>
		/// The read-only flag set here decides whether Add may create members; Trashcan passes a
		/// null parent.
		/// </summary>
		protected internal SsoManualUserPropertyValues(DataObjectBase Parent,bool ReadOnly):base(Parent,ReadOnly) {
		}


		//************************************************************/
		// GetEnumerator
		//************************************************************/
		internal SsoManualUserPropertyValues.SsoManualUserPropertyValuesEnumerator GetStrongEnumerator()
		{
			// The timestamp and access checks run once per enumerator, before Item starts
			// counting.
			CheckTimeStamp();
			OnAccess();
			return new SsoManualUserPropertyValues.SsoManualUserPropertyValuesEnumerator(m_Collection.Values.GetEnumerator());
		}

		//************************************************************/
		// Key - ItemByGuid
		//************************************************************/
		[DispId(50000)]
		[Description("Returns a SsoManualUserPropertyValue object by key. the function returns an exception if the key does not exist.")]
		public SsoManualUserPropertyValue ItemByGuid(string key)
			{
				try{
					CheckTimeStamp();
					OnAccess();
					// A malformed or null key makes the Guid constructor throw; the caller sees
					// that error wrapped in COMTreeException.
					object o = m_Collection[new System.Guid(key)];
					if (o==null) throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(),key);
					return (SsoManualUserPropertyValue)o;
				}catch(Exception ex){ throw new COMTreeException(ex); }
			}

		/// <summary>
		/// This internal overload takes a ready Guid, so no parsing happens.
		/// </summary>
		internal SsoManualUserPropertyValue ItemByGuid(System.Guid key)
		{
			try{
				CheckTimeStamp();
				OnAccess();
				object o = m_Collection[key];
				if (o==null) throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(),key);
				return (SsoManualUserPropertyValue)o;
			}catch(Exception ex){ throw new COMTreeException(ex); }
		}


		//************************************************************/
		// Item
		//************************************************************/
		[DispId(50001)]
		[Description("Returns a SsoManualUserPropertyValue object by numeric index. The function returns null if no SsoManualUserPropertyValue object with the given index was found.")]
		public SsoManualUserPropertyValue Item(int Index)
		{
			// Counting starts at -1 and rises before each compare. For Index 0 the first member is
			// returned after one MoveNext. An out-of-range or negative index returns null.
			try{
				// fault tolerance
				int i = -1;
				SsoManualUserPropertyValue p = null;

				SsoManualUserPropertyValues.SsoManualUserPropertyValuesEnumerator enumerator = GetStrongEnumerator();
				while(enumerator.MoveNext()) {
					i ++;
					p = enumerator.Current;
					if (i == Index) {
						return (p);
					}
				}

				return (null);
			}catch(Exception ex){ throw new COMTreeException(ex); }
		}


		//************************************************************/
		// Trashcan
		//************************************************************/
			[Description("Returns the deleted SsoManualUserPropertyValues which were moved to the trashcan. A checkin empties the trashcan.")]
			[DispId(50005)]
		public SsoManualUserPropertyValues Trashcan()
		{
            SsoManualUserPropertyValues m = null;
			try{
				CheckTimeStamp();
				OnAccess();
				// The trash copy is read-only, has no parent and is flagged m_isTrash. It uses
				// this Root for its own refresh.
				m = new SsoManualUserPropertyValues(null, /*Readonly=*/true) ;
				m.m_isTrash= true;
				m.SetRoot (this.Root);

				// Each m_trashcan entry is a DictionaryEntry, and its non-null value is stored
				// under its Identification.
				foreach(object o in m_trashcan) {
					SsoManualUserPropertyValue p = (SsoManualUserPropertyValue)((DictionaryEntry)o).Value;
					if (p != null) m.m_Collection.Add(p.Identification(),p);
				}
				// if there are no objects in the temporary where reload the collection
				if (m.Count==0)
				{
					// If the cache holds nothing, the trash is loaded and each loaded member is
					// cached back into m_trashcan. Errors are only logged, which leaves the result
					// empty.
					try{
						m.Refresh(true);
						foreach(DataObjectBase p in m)
						{
							m_trashcan[p.Identification ()] = p;
						}
					}catch(Exception ex) {   LOG.WriteError(ex); }
				}
				// Returns null, not an empty collection, when there is nothing in the trash.
				if (m.Count>0)
				{
					return m;
				}
				else {
					return null;
				}
			}catch(Exception ex){ throw new COMTreeException(ex); }
		}

		//************************************************************/
		// ObjectType
		//************************************************************/
		[ComVisible(false)]
		public override string ObjectType() { return ("SsoPropertyValue"); }

		//************************************************************/
		// IdentificationColumn
		//************************************************************/
		internal override string IdentificationColumn() { return "ID"; }

		// Proeperties for this collection
		internal override bool IsSsoMember() { return (true); }
		/// <summary>
		/// These constant true flags are read by DataCollectionBase.
		/// </summary>
		internal override bool MultipleParentType() { return (true); }
		internal override bool CheckoutEnabled() { return (true); }


		/// <summary>
		/// Returns null for a trash view, whose parent is null.
		/// </summary>
		internal SsoManualUser Parent{
			get{return (SsoManualUser)m_Parent;}
		}

		protected internal override DataObjectBase CreateMember(DataRow dr)
		{
			// The identification cell is parsed through its string form; a bad value throws here
			// and is not caught.
			System.Guid id = new System.Guid(dr[IdentificationColumn()].ToString());
			SsoManualUserPropertyValue objSsoManualUserPropertyValue = Root.Factory.CreateSsoManualUserPropertyValue(id, this, IsReadOnly);
			if (objSsoManualUserPropertyValue!=null)
			{
				// A member that is valid and checked out is not refreshed, so its local changes
				// survive the reload.
				if (!objSsoManualUserPropertyValue.IsValid || !objSsoManualUserPropertyValue.IsCheckedout) {
					objSsoManualUserPropertyValue.Refresh(dr);
				}
			}

			// Any error here is ignored, whether a missing StampStatus column or a null member.
			// The member keeps its old status and misses PostInitialize.
			try{
				EObjectStatus objStatus = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
				objSsoManualUserPropertyValue.InitStatus(objStatus, false);
				objSsoManualUserPropertyValue.PostInitialize();
			}
			catch{}
			
			// Returns null when the factory produced no member.
			return (objSsoManualUserPropertyValue);
		}




		//************************************************************/
		// Add
		//************************************************************/
		[DispId(50010)]
		[Description("Create a new SsoManualUserPropertyValue object and add it to the collection")]
		public SsoManualUserPropertyValue Add()
		{
			// OnAccess runs first, and only then can a read-only collection throw
			// CollectionIsReadOnlyException.
			try{
				// decides if the addition is allowed 
				OnAccess();
				// the object to be added
				SsoManualUserPropertyValue item = null;
					// return the edited object 
					if (!IsReadOnly) {
						// newid for the new property value
						System.Guid id = System.Guid.NewGuid();
						// create new initialized property value
						SsoManualUserPropertyValue newobj = Root.Factory.CreateSsoManualUserPropertyValue(id, this, IsReadOnly);
						// add the property value to the collection
						if (newobj != null) {
							// Status, then parent link, then PostInitialize must happen before
							// AddMemberToCollection, so the member enters the collection already
							// marked Inserted. If the factory returns null, Add returns null.
							newobj.InitStatus(EObjectStatus.Inserted, true);
							// sets the parent id
							newobj.IDCombAuthObj = m_Parent.Identification();
							// call our post creation proxy
							newobj.PostInitialize();
							AddMemberToCollection(newobj);
							item = newobj ;
						}
					} else  throw new CollectionIsReadOnlyException(ObjectType());
				return (item);
			}catch(Exception ex){ throw new COMTreeException(ex); }
		}
	}
}
