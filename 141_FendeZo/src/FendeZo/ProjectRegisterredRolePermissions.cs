using System; 
using System.Collections;
using AlnoLix.ServerAPI.Database;
using System.Data;
using Microsoft.Win32;
using AlnoLix.Tools;

namespace FendeZo
{
	/// <summary>
	/// Collection of ProjectRegisterredRolePermission members keyed by Guid. Members are always
	/// created through Root.Factory.
	/// </summary>
	[System.ComponentModel.Description("The collection object for data type ProjectRegisterredRolePermission")] 
	[System.Runtime.InteropServices.Guid("2c99e3ca-f02b-495f-9c70-774ff2d4f74f")]
	[System.Runtime.InteropServices.ComVisible(true)]
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
	public class ProjectRegisterredRolePermissions : DataCollectionBase
	{
		#region Constructor  
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="Parent"></param>
		/// <param name="ReadOnly"></param>
		protected internal ProjectRegisterredRolePermissions(DataObjectBase Parent, bool  ReadOnly)
			: base(Parent, ReadOnly)
		{
		}
		#endregion
		 
		#region Generated methods
		/// <summary>
		/// Create an enumerator which holds strong references
		/// </summary>
		/// <returns></returns>
		internal ProjectRegisterredRolePermissionsEnumerator GetStrongEnumerator()
		{
			// Refresh collection from database?
			CheckTimeStamp(); 
			// check Collection for read
			OnAccess();

			// Return enumerator 
			return new ProjectRegisterredRolePermissionsEnumerator(m_Collection.Values.GetEnumerator());
		}


		/// <summary>
		/// Returns a ProjectRegisterredRolePermission object by key. The function returns an exception if the member can not be found.
		/// </summary>
		/// <param name="key"></param>
		/// <returns></returns>
		[System.Runtime.InteropServices.DispId(50000)]
		[System.ComponentModel.Description("Returns a ProjectRegisterredRolePermission object by key. the function returns an exception if the key does not exist.")] 
		public ProjectRegisterredRolePermission ItemByGuid(string key)
		{
			try
			{ 

				// Refresh collection from database?
				CheckTimeStamp(); 
				OnAccess();

				// A string that cannot be parsed as a Guid makes the constructor throw. The caller
				// then receives COMTreeException.
				object obj =  m_Collection[new System.Guid(key)];
				if (obj == null)
				{
					throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key);
				}
				return (ProjectRegisterredRolePermission) obj;
			}
			catch(Exception e) 
			{
				throw new COMTreeException(e);
			}  
		}
		  

		/// <summary>
		/// Returns a ProjectRegisterredRolePermission object by key. The function returns an exception if the member can not be found.
		/// </summary>
		/// <param name="key"></param>
		/// <returns></returns>
		internal ProjectRegisterredRolePermission ItemByGuid(System.Guid key)
		{
			try
			{ 

				// Refresh collection from database?
				CheckTimeStamp(); 
				OnAccess();

				object obj =  m_Collection[key];
				if (obj == null)
				{
					throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key);
				}
				return (ProjectRegisterredRolePermission) obj;
			}
			catch(Exception e) 
			{
				throw new COMTreeException(e);
			}  
		}
		  


		/// <summary>
		/// Returns a ProjectRegisterredRolePermission object by index. The function returns null if the member can not be found.
		/// </summary>
		/// <param name="Index"></param>
		/// <returns></returns>
		[System.ComponentModel.Description("Returns a ProjectRegisterredRolePermission object by numeric index. The function returns null if no ProjectRegisterredRolePermission object with the given index was found.")] 
		[System.Runtime.InteropServices.DispId(50001)]
		public ProjectRegisterredRolePermission Item(int Index)
		{
			try
			{ 
				// The index is zero-based in the enumeration order of the stored values. Anything
				// negative or past the end returns null. Every call starts again from the first
				// member.
				int i = -1;
				ProjectRegisterredRolePermission obj = null;
				// The enumerator runs the timestamp check and the access check before the walk
				// begins.
				ProjectRegisterredRolePermissionsEnumerator enu = GetStrongEnumerator();
				while (enu.MoveNext())
				{
					i++;
					obj = enu.Current;
					if (i == Index)
					{
						return obj;
					}
				}
				return null;
			}
			catch(Exception e) 
			{
				throw new COMTreeException(e);
			}  
		}
		  
		[System.Runtime.InteropServices.DispId(50005)]
		[System.ComponentModel.Description("Returns the deleted ProjectRegisterredRolePermissions which were moved to the trashcan. A checkin empties the trashcan.")]
		public ProjectRegisterredRolePermissions Trashcan()
		{
			try 
			{
				// Refresh collection from database?
				CheckTimeStamp(); 
				// Call actions ?
				OnAccess();  

				// Collect all objects from dictionary 
				ProjectRegisterredRolePermissions deletedObjects = new ProjectRegisterredRolePermissions(null, true);
				// make it trash
				deletedObjects.m_isTrash = true;

				// The returned collection has no parent, is read-only and flagged as trash, and
				// uses this collection's Root.
				deletedObjects.SetRoot(Root);

				foreach(System.Collections.DictionaryEntry de in m_trashcan)
				{
					// Get object
					ProjectRegisterredRolePermission obj = (ProjectRegisterredRolePermission) de.Value;
					// Found?
					if (obj != null)
					{
						deletedObjects.m_Collection.Add (obj.Identification(), obj);
					}
				} 


				if (deletedObjects.Count == 0)
				{
					try
					{
						// Runs only when the cached trash held nothing. Objects loaded by the
						// refresh are put into m_trashcan by ID so the next call reuses them.
						// Errors here are logged, not thrown, and leave the result empty.
						deletedObjects.Refresh(true);

						foreach (DataObjectBase obj in deletedObjects)
						{
							m_trashcan[obj.Identification()] = obj;
						}
					}
					catch (Exception eRefresh)
					{
						AlnoLix.Tools.Log.LOG.WriteError(eRefresh);
					}
				}

				// return nothing if empty 
				if (deletedObjects.Count == 0)
				{
					// An empty trash yields null rather than an empty collection, so COM callers
					// must check for null.
					return null;
				}

				return deletedObjects;
			}
			catch(Exception e) 
			{
				throw new COMTreeException(e);
			}  
		}
		 
		#endregion


		#region Overrides
		/// <summary>
		/// returns the object type
		/// </summary>
		/// <returns></returns>
		[System.Runtime.InteropServices.ComVisible(false)]
		public override string ObjectType()
		{
			// ObjectType reports a name that differs from the class name. That name appears in
			// exception messages.
			return "RegisterredModelRolePermission";
		}
		 
		/// <summary>
		/// returns the identifcation column
		/// </summary>
		/// <returns></returns>
		internal override string IdentificationColumn()
		{
			return "ID";
		}
		 

		/// <summary>
		/// Test if object is a sso object otherwise a rescriction read from user table
		/// </summary>
		/// <returns></returns>
		internal override bool IsSsoMember()
		{
			return false;
		}
		 
  
		/// <summary>
		/// Test if base type has multiple colections that can contain the same direct member
		/// </summary>
		/// <returns></returns>
		internal override bool MultipleParentType()
		{
			return true;
		}
		 
		/// <summary>
		/// returns if we can check out objects
		/// </summary>
		/// <returns></returns>
		internal override bool CheckoutEnabled()
		{
			return true;
		}
		 
		/// <summary>
		/// create a member from call data row
		/// </summary>
		/// <param name="dr"></param>
		/// <returns></returns>
		protected internal override DataObjectBase CreateMember(DataRow dr)
		{
			// key column
			System.Guid key = new System.Guid(dr[IdentificationColumn()].ToString());
			
			// Create an instance of class ProjectRegisterredRolePermission
			DataObjectBase obj =  Root.Factory.CreateProjectRegisterredRolePermission(key, this, IsReadOnly);

			// Refresh member, if not already checked out
			if (obj != null)
			{
				// A valid, checked-out object keeps its current in-memory values. Every other
				// object is loaded from the row.
				if (!obj.IsValid || !obj.IsCheckedout)
				{
					// Initialize members from database
					obj.Refresh(dr);
				}
			}
			// Errors in this block are swallowed, for example a missing StampStatus column or a
			// value that is not an integer. The status is then not initialised and PostInitialize
			// does not run.
			try
			{
				EObjectStatus status = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
				obj.InitStatus(status, false);
				obj.PostInitialize();
			}
			catch (System.Exception) {}

			return obj;
		}
		#endregion

		 
		#region COM visible add method
		/// <summary>
		/// Add method
		/// </summary>
		/// <returns></returns>
		[System.Runtime.InteropServices.DispId(50010)]
		[System.ComponentModel.Description("Create a new ProjectRegisterredRolePermission object and add it to the collection")] 
		public ProjectRegisterredRolePermission  Add()
		{
			try 
			{
				// Call actions ?
				OnAccess();  

				// Stays null when the factory returns null. Nothing is added in that case, and
				// null is returned.
				ProjectRegisterredRolePermission obj = null;

				// Not readonly ?
				if (!IsReadOnly)
				{
					// Generate a new Key 
					System.Guid key = System.Guid.NewGuid();
			        
					// Create an instance of class ProjectRegisterredRolePermission
					obj =  Root.Factory.CreateProjectRegisterredRolePermission(key, this, IsReadOnly);

					// Object created?
					if (obj != null)
					{
						// Mark the new object
						obj.InitStatus(EObjectStatus.Inserted, true);

						// Initialize parent reference  
						if (m_Parent.GetType() == typeof(ProjectRolePermission))
						{
							// The link is set only when the parent's exact runtime type is
							// ProjectRolePermission. A derived parent type is not matched by the
							// GetType comparison.
							obj.ProjectRolePermission = (ProjectRolePermission) m_Parent; 
						}
						
						obj.PostInitialize();

						// Add to collection
						AddMemberToCollection(obj);
					}
				}
				else
				{
					// The collection Trashcan returns is constructed with ReadOnly set to true, so
					// adding to it ends here.
					throw new CollectionIsReadOnlyException(ObjectType());
				}

				// Return added object 
				return obj; 
			}
			catch(Exception e) 
			{
				throw new COMTreeException(e);
			}  
		}
		#endregion

		#region enumerator 
		/// <summary>
		/// Thin typed wrapper over the values enumerator. Current casts every value to
		/// ProjectRegisterredRolePermission, so no other type may be stored in the collection.
		/// </summary>
		internal class ProjectRegisterredRolePermissionsEnumerator
		{
			private System.Collections.IEnumerator baseEnumerator;

			public ProjectRegisterredRolePermissionsEnumerator(System.Collections.IEnumerator baseEnum)
			{
				baseEnumerator = baseEnum;
			}

			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}

			public ProjectRegisterredRolePermission Current
			{
				get
				{
					object obj;
					obj = baseEnumerator.Current;
					
					return (ProjectRegisterredRolePermission) obj;
				}
			}

			public void Reset()
			{
				baseEnumerator.Reset();
			}

		}
		#endregion

	}
}
