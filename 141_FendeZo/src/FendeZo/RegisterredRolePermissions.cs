/*
 * Exposes to COM a collection of RegisterredRolePermission members held in the inherited
 * m_Collection and keyed by Guid. Lookups by key or by position call CheckTimeStamp and OnAccess
 * before they read. Any failure in a public member reaches callers as a COMTreeException wrapping
 * the original error. Members are built from data rows by CreateMember, or created new by Add,
 * which marks them Inserted and links them to a RepositoryRolePermission parent. Trashcan exposes
 * deleted members as a separate read-only collection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections;
using System.Data;
using System.Runtime.InteropServices;
using AlnoLix.ServerLibrary;
using AlnoLix.ServerAPI.Database;

namespace FendeZo
{
	#region RegisterredRolePermissions class
	/// <summary>
	/// The collection object for data type RegisterredRolePermission
	/// </summary>
	[Description("The collection object for data type RegisterredRolePermission")]
	[Guid("5c1f55cc-7416-49af-9de2-0d71a190f0a7"), ClassInterface(ClassInterfaceType.AutoDual), ComVisible(true)] //By the attribute ComVisible(true) can be deactivated the visibility of all class members !!! by setting false. 
	public class RegisterredRolePermissions : DataCollectionBase
	{
		#region constructor
		#region protected constructor
		/// <summary>
		/// COM constructor for dynamic creation of the class, means that object is created as child object of another object
		/// </summary>
		protected internal RegisterredRolePermissions(DataObjectBase Parent ,bool ReadOnly) : base (Parent , ReadOnly)
		{
		}
		#endregion
		#endregion
		
		#region public methods
		/// <summary>
		/// Item walks members already typed as RegisterredRolePermission through this wrapper. They
		/// come in the order of m_Collection.Values.
		/// </summary>
		internal RegisterredRolePermissionsEnumerator GetStrongEnumerator()
		{
			CheckTimeStamp();
			this.OnAccess();
			return new RegisterredRolePermissionsEnumerator(m_Collection.Values.GetEnumerator());
		}

		/// <summary>
		/// Returns a RegisterredRolePermission object by key. the function returns an exception if the key does not exist.
		/// </summary>
		[DispId(50000), Description("Returns a RegisterredRolePermission object by key. the function returns an exception if the key does not exist.")]
		public RegisterredRolePermission ItemByGuid(string key)
		{
			try
			{
				this.CheckTimeStamp();
				this.OnAccess();
				// A null or malformed key makes new Guid throw, and an unknown key reaches the
				// null check below. Both end up as COMTreeException.
				object obj = m_Collection[new Guid(key)];
				if(obj == null) throw (new MemberDoesNotExistOrIsNotAccessibleException(this.ObjectType(),key));
				return (RegisterredRolePermission)obj;
			}
			catch(Exception ex) 
			{
				throw new COMTreeException(ex);
			}
		}
		
		internal RegisterredRolePermission ItemByGuid(Guid key)
		{
			try
			{
				this.CheckTimeStamp();
				this.OnAccess();
				object obj = m_Collection[key];
				if(obj == null) throw (new MemberDoesNotExistOrIsNotAccessibleException(this.ObjectType(),key));
				return (RegisterredRolePermission)obj;
			}
			catch(Exception ex) 
			{
				throw new COMTreeException(ex);
			}
		}
		
		/// <summary>
		/// Returns a RegisterredRolePermission object by numeric index. The function returns null if no RegisterredRolePermission object with the given index was found.
		/// </summary>
		[DispId(50001), Description("Returns a RegisterredRolePermission object by numeric index. The function returns null if no RegisterredRolePermission object with the given index was found.")]
		public RegisterredRolePermission Item(int Index)
		{
			try
			{
				// The counter starts at -1 so the first member gets index 0. For example, Index 2
				// returns the third member yielded. A negative or too-large Index finishes the
				// walk and returns null.
				int i = -1;
				RegisterredRolePermission m = null;
				RegisterredRolePermissionsEnumerator e = GetStrongEnumerator();
				while(e.MoveNext())
				{
					i++;
					m = e.Current;
					if(i == Index) return m;
				}
				return null;
			}
			catch(Exception ex) 
			{
				throw new COMTreeException(ex);
			}
		}

		/// <summary>
		/// Returns the deleted RegisterredRolePermissions which were moved to the trashcan. A checkin empties the trashcan.
		/// </summary>
		[DispId(50005), Description("Returns the deleted RegisterredRolePermissions which were moved to the trashcan. A checkin empties the trashcan.")]
		public RegisterredRolePermissions Trashcan()
		{
			try
			{
				this.CheckTimeStamp();
				this.OnAccess();
				// With a null parent and ReadOnly true, the result is detached from this
				// collection, and calling Add on it throws.
				RegisterredRolePermissions col = new RegisterredRolePermissions(null,true);
				col.m_isTrash = true;
				col.SetRoot(this.Root);
				RegisterredRolePermission hMember;
				foreach(System.Collections.DictionaryEntry xx in m_trashcan)
				{
					hMember = (RegisterredRolePermission)(xx.Value);
					if(hMember != null)
					{
						col.m_Collection.Add(hMember.Identification(),hMember);
					}
				}
				// When the cached trashcan is empty, the new collection is refreshed and its
				// contents are copied back into m_trashcan, so a later call can use that cache. A
				// refresh failure is only logged and counts as an empty trashcan.
				if(col.Count == 0)
				{
					try
					{
						col.Refresh(true);
						foreach(DataObjectBase dob in col)
						{
							m_trashcan[dob.Identification()] = dob;
						}
					}
					catch(Exception ex2)
					{
						AlnoLix.Tools.Log.LOG.WriteError(ex2);
					}
				}
				// An empty trashcan is reported as null, not as an empty collection.
				if(col.Count == 0) return null;
				return col;
			}
			catch(Exception ex) 
			{
				throw new COMTreeException(ex);
			}
		}
		#endregion
		
		#region internal methods
		[ComVisible(false)]
		public override string ObjectType()
		{
			return "RegisterredRolePermission";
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

		#region internal member creation
		/// <summary>
		/// The ID column must hold a Guid string. A member that is valid and checked out keeps its
		/// current values; otherwise it is reloaded from the row.
		/// </summary>
		protected internal override DataObjectBase CreateMember(DataRow dr)
		{
			Guid Id = new Guid(dr[IdentificationColumn()].ToString());
			RegisterredRolePermission MemberObj = this.Root.Factory.CreateRegisterredRolePermission(Id , this , IsReadOnly);
			if(MemberObj != null)
			{
				if(MemberObj.IsValid==false || MemberObj.IsCheckedout==false) MemberObj.Refresh(dr);
				
			}
			// Any exception here is swallowed, such as a missing or non-numeric StampStatus or a
			// null member. The member is then returned without its status set or PostInitialize
			// run.
			try
			{
				EObjectStatus sa = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
				MemberObj.InitStatus(sa,false);
				MemberObj.PostInitialize();
			}
			catch
			{}
			return MemberObj;
		}
		#endregion
		#endregion
		
		#region IDLMethods
		/// <summary>
		/// Create a new RegisterredRolePermission object and add it to the collection
		/// </summary>
		[DispId(50010), Description("Create a new RegisterredRolePermission object and add it to the collection")]
		public RegisterredRolePermission Add()
		{
			try
			{
				this.OnAccess();
				RegisterredRolePermission m = null;
				if(this.IsReadOnly==false)
				{
					Guid Id = Guid.NewGuid();
					RegisterredRolePermission MemberObj = this.Root.Factory.CreateRegisterredRolePermission(Id , this , IsReadOnly);
					// If the factory returns null, Add returns null and adds nothing.
					if(MemberObj != null)
					{	
						MemberObj.InitStatus(EObjectStatus.Inserted , true);
						// The double negation is an exact runtime type match. The parent is linked
						// only when its type is exactly RepositoryRolePermission; a derived type
						// leaves the link unset.
						if(!(this.m_Parent.GetType()!=typeof(RepositoryRolePermission))) MemberObj.RepositoryRolePermission=(RepositoryRolePermission)m_Parent;
						
						MemberObj.PostInitialize();
						this.AddMemberToCollection(MemberObj);
						m = MemberObj;
					}
				}
				else
				{
					throw(new CollectionIsReadOnlyException(this.ObjectType()));
				}
				return m;
			}
			catch(Exception ex) 
			{
				throw new COMTreeException(ex);
			}
		}
		#endregion
		
		#region RegisterredRolePermissionsEnumerator class
		/// <summary>
		/// Current casts each value and throws InvalidCastException for any value that is not a
		/// RegisterredRolePermission.
		/// </summary>
		internal class RegisterredRolePermissionsEnumerator
		{
			private IEnumerator baseEnumerator;

			public RegisterredRolePermissionsEnumerator(IEnumerator baseEnum)
			{
				this.baseEnumerator = baseEnum;
			}

			public bool MoveNext()
			{
				return (baseEnumerator.MoveNext());
			}

			public RegisterredRolePermission Current
			{
				get
				{
					object obj;
					obj = baseEnumerator.Current;

					return (RegisterredRolePermission)obj;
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
