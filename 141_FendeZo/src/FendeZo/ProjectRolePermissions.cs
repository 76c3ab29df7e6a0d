using System; 
using System.Collections;
using AlnoLix.ServerAPI.Database;
using System.Data;
using Microsoft.Win32;
using AlnoLix.Tools;

namespace FendeZo
{
	/// <summary>
	/// Collection of ProjectRolePermission members keyed by Guid. New members are always created
	/// through Root.Factory.
	/// </summary>
	[System.Runtime.InteropServices.Guid("55446d35-60b3-4ad9-9e66-222ca8cb451c")]
	[System.Runtime.InteropServices.ComVisible(true)]
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
	[System.ComponentModel.Description("The collection object for data type ProjectRolePermission")] 
	public class ProjectRolePermissions : DataCollectionBase
	{
		#region Constructor  
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="Parent"></param>
		/// <param name="ReadOnly"></param>
		protected internal ProjectRolePermissions(DataObjectBase Parent, bool  ReadOnly)
			: base(Parent, ReadOnly)
		{
		}
		#endregion
		 
		#region Generated methods
		/// <summary>
		/// Create an enumerator which holds strong references
		/// </summary>
		/// <returns></returns>
		internal ProjectRolePermissionsEnumerator GetStrongEnumerator()
		{
			// Refresh collection from database?
			CheckTimeStamp(); 
			// check Collection for read
			OnAccess();

			// Return enumerator 
			return new ProjectRolePermissionsEnumerator(m_Collection.Values.GetEnumerator());
		}


		/// <summary>
		/// Returns a ProjectRolePermission object by key. The function returns an exception if the member can not be found.
		/// </summary>
		/// <param name="key"></param>
		/// <returns></returns>
		[System.ComponentModel.Description("Returns a ProjectRolePermission object by key. the function returns an exception if the key does not exist.")] 
		[System.Runtime.InteropServices.DispId(50000)]
		public ProjectRolePermission ItemByGuid(string key)
		{
			try
			{ 

				// Refresh collection from database?
				CheckTimeStamp(); 
				OnAccess();

				// A key string that is not in Guid format makes the Guid constructor throw. That
				// error reaches the caller as COMTreeException.
				object obj =  m_Collection[new System.Guid(key)];
				if (obj == null)
				{
					throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key);
				}
				return (ProjectRolePermission) obj;
			}
			catch(Exception e) 
			{
				throw new COMTreeException(e);
			}  
		}
		  

		/// <summary>
		/// Returns a ProjectRolePermission object by key. The function returns an exception if the member can not be found.
		/// </summary>
		/// <param name="key"></param>
		/// <returns></returns>
		internal ProjectRolePermission ItemByGuid(System.Guid key)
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
				return (ProjectRolePermission) obj;
			}
			catch(Exception e) 
			{
				throw new COMTreeException(e);
			}  
		}
		  


		/// <summary>
		/// Returns a ProjectRolePermission object by index. The function returns null if the member can not be found.
		/// </summary>
		/// <param name="Index"></param>
		/// <returns></returns>
		[System.Runtime.InteropServices.DispId(50001)]
		[System.ComponentModel.Description("Returns a ProjectRolePermission object by numeric index. The function returns null if no ProjectRolePermission object with the given index was found.")] 
		public ProjectRolePermission Item(int Index)
		{
			try
			{ 
				// Index is zero-based over the enumeration order of the collection's values. A
				// negative or too-large Index returns null instead of throwing. Each call walks
				// from the first member.
				int i = -1;
				ProjectRolePermission obj = null;
				// GetStrongEnumerator runs the timestamp check and the access check before
				// enumeration starts.
				ProjectRolePermissionsEnumerator enu = GetStrongEnumerator();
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
		[System.ComponentModel.Description("Returns the deleted ProjectRolePermissions which were moved to the trashcan. A checkin empties the trashcan.")]
		public ProjectRolePermissions Trashcan()
		{
			try 
			{
				// Refresh collection from database?
				CheckTimeStamp(); 
				// Call actions ?
				OnAccess();  

				// Collect all objects from dictionary 
				ProjectRolePermissions deletedObjects = new ProjectRolePermissions(null, true);
				// make it trash
				deletedObjects.m_isTrash = true;

				// The result has no parent, is built read-only and marked as trash, and shares
				// this collection's Root.
				deletedObjects.SetRoot(Root);

				foreach(System.Collections.DictionaryEntry de in m_trashcan)
				{
					// Get object
					ProjectRolePermission obj = (ProjectRolePermission) de.Value;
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
						// When the cached trash is empty, the trash collection refreshes itself.
						// Every object it loads is stored in m_trashcan under its ID, so later
						// calls find it there. A refresh failure is only logged and is treated as
						// an empty trash.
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
					// Returns null instead of an empty collection, so COM callers must test for
					// null.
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
			// The reported type name differs from the class name. Exception messages built from
			// ObjectType show this name.
			return "ProjectOrModelRolePermission";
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
			
			// Create an instance of class ProjectRolePermission
			DataObjectBase obj =  Root.Factory.CreateProjectRolePermission(key, this, IsReadOnly);

			// Refresh member, if not already checked out
			if (obj != null)
			{
				// An object that is both valid and checked out keeps its current values instead of
				// being overwritten by the row.
				if (!obj.IsValid || !obj.IsCheckedout)
				{
					// Initialize members from database
					obj.Refresh(dr);
				}
			}
			// Any failure in this block, such as a row without a StampStatus column or with a
			// non-numeric value, is ignored. Both InitStatus and PostInitialize are then skipped.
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
		[System.ComponentModel.Description("Create a new ProjectRolePermission object and add it to the collection")] 
		[System.Runtime.InteropServices.DispId(50010)]
		public ProjectRolePermission  Add()
		{
			try 
			{
				// Call actions ?
				OnAccess();  

				// If the factory returns null, nothing is added and null is returned.
				ProjectRolePermission obj = null;

				// Not readonly ?
				if (!IsReadOnly)
				{
					// Generate a new Key 
					System.Guid key = System.Guid.NewGuid();
			        
					// Create an instance of class ProjectRolePermission
					obj =  Root.Factory.CreateProjectRolePermission(key, this, IsReadOnly);

					// Object created?
					if (obj != null)
					{
						// Mark the new object
						obj.InitStatus(EObjectStatus.Inserted, true);

						// Initialize parent reference  
						if (m_Parent.GetType() == typeof(ProjectRole))
						{
							// The link is set only when the parent's runtime type is exactly
							// ProjectRole. GetType equality does not match derived types.
							obj.ProjectRole = (ProjectRole) m_Parent; 
						}
						
						obj.PostInitialize();

						// Add to collection
						AddMemberToCollection(obj);
					}
				}
				else
				{
					// Trashcan constructs its result with ReadOnly set to true, so this branch is
					// what Add reaches on such a collection.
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
		/// Typed wrapper over the values enumerator. Current casts each value to
		/// ProjectRolePermission, so the collection must hold only that type.
		/// </summary>
		internal class ProjectRolePermissionsEnumerator
		{
			private System.Collections.IEnumerator baseEnumerator;

			public ProjectRolePermissionsEnumerator(System.Collections.IEnumerator baseEnum)
			{
				baseEnumerator = baseEnum;
			}

			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}

			public ProjectRolePermission Current
			{
				get
				{
					object obj;
					obj = baseEnumerator.Current;
					
					return (ProjectRolePermission) obj;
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
