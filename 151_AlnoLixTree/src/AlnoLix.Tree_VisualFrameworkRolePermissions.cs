using System;
using System.Data;
using System.ComponentModel;

using AlnoLix.Tools;
using AlnoLix.Tools.Log;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Resource;
using AlnoLix.Replication;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Holds VisualFrameworkRolePermission members keyed by Guid. The collection reports the object
	/// type "ProjectOrModelRolePermission" and has checkout enabled.
	/// </summary>
	public class VisualFrameworkRolePermissions : DataCollectionBase
	{		
		//---------------Constructors Methods-------------------------
		protected internal VisualFrameworkRolePermissions(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
		{
		}

		//---------------------INDEXERS---------------------------
		/// <summary>
		/// Gets a VisualFrameworkRolePermission by its primary key value
		/// </summary>
		/// <param name="key">VisualFrameworkRolePermission's primary key</param>
		public VisualFrameworkRolePermission this[System.Guid key]
		{
			get
			{
				this.CheckTimeStamp();
				base.OnAccess();
				object o = this.m_diction[key];
				// A missing key returns null unless the root has IndexerThrowsException set.
				if (o == null && this.Root().IndexerThrowsException)
				{
					// Although key exists, object couldn't be found 
					throw new MemberDoesNotExistOrIsNotAccessibleException(this.ObjectType(), key);
				}
				return (VisualFrameworkRolePermission)o;
			}
		}		

		/// <summary>
		/// Gets a VisualFrameworkRolePermission by index
		/// </summary>
		/// <param name="Index">index</param>
		public VisualFrameworkRolePermission this[int Index]
		{
			get
			{
				// Warning: complexity is O(n), n is number of objects in collection
				int i = -1; // i is 0 when the first object inside the foreach loop is found
				VisualFrameworkRolePermission localObj = null;
				if (m_orderlist == null)
				{
					VisualFrameworkRolePermissions.VisualFrameworkRolePermissionsEnumerator enumerator = this.GetEnumerator();
					while (enumerator.MoveNext())
					{
						i ++;
						localObj = enumerator.Current;
						if (i == Index) { return localObj; }
					}					
				}
				else
				{
					// An index past the recorded order appends unlisted dictionary members at the
					// end, so existing positions stay stable.
					if (Index >= m_orderlist.Count)
					{
						foreach(System.Collections.DictionaryEntry de in m_diction)
						{
							DataObjectBase dob = (DataObjectBase)de.Value;
							Guid id = dob.Identification();
							if (! m_orderlist.ContainsValue(id))
							{
								m_orderlist.Add(m_orderlist.Count, dob.Identification());
							}
						}
					}
					if (Index < m_orderlist.Count)
					{
						Guid key = m_orderlist[Index];
						return this[key];
					}
				}
				return null;
			}
		}

		//------------------------------------------------------------
		//--------------PUBLIC METHODS AND PROPERTIES-----------------
		//------------------------------------------------------------
		/// <summary>
		/// Returns an enumerator over this collection
		/// </summary>
		public VisualFrameworkRolePermissions.VisualFrameworkRolePermissionsEnumerator GetEnumerator()
		{
			this.CheckTimeStamp();
			base.OnAccess();
			return new VisualFrameworkRolePermissions.VisualFrameworkRolePermissionsEnumerator(base.GetEnumerator());
		}
		//------------------------------------------------------------
		/// <summary>
		/// Gets a collection of VisualFrameworkRolePermission objects that have been deleted
		/// </summary>
		public VisualFrameworkRolePermissions RummageTrashcan()
		{
			this.CheckTimeStamp();
			base.OnAccess();

			// Create the new collection
			VisualFrameworkRolePermissions list = new VisualFrameworkRolePermissions(null, true);
			list.m_isTrash = true;
			list.Root(this.Root());
			list.m_WhereClause = this.m_WhereClause;

			// Add VisualFrameworkRolePermission objects
			foreach (object o in this.m_trashcan)
			{
				VisualFrameworkRolePermission item = (VisualFrameworkRolePermission)((System.Collections.DictionaryEntry)o).Value;
				// Trash members already held in memory are returned without a database read.
				if (item != null) { list.m_diction.Add(item.Identification(), item); }
			}

			// Refresh the new collection
			if (list.Count == 0)
			{
				// The database is read only when the in-memory trashcan is empty. Errors are
				// logged and swallowed, which yields null.
				try
				{
					// read-only check is done inside
					list.Refresh(true);

					// move trashed objects to the collection for possible recovery
					foreach (DataObjectBase dob in list)
					{
						// Loaded trash members are kept here for later recovery, and entries with
						// the same id are replaced.
						m_trashcan[dob.Identification()] = dob; // if exists, is updated
					}
				}
				catch (Exception ex)
				{
					LOG.WriteError(ex);
				}
			}

			// Callers get null, not an empty collection, when nothing is trashed.
			if (list.Count == 0) { return null; } else { return list; }
		}
		//------------------------------------------------------------

		//-----------INTERNAL AND PROTECTED METHODS AND PROPS-----------
		//------------------------------------------------------------		
		public override string ObjectType() { return "ProjectOrModelRolePermission"; }
		//------------------------------------------------------------
		internal override string IdentificationColumn() { return "ID"; }
		//------------------------------------------------------------
		internal override bool IsSsoMember() { return false; }       
		//------------------------------------------------------------
		internal override bool MultipleParentType() { return true; }
		//------------------------------------------------------------
		internal override bool CheckoutEnabled() { return true; }
		//------------------------------------------------------------
		protected internal override DataObjectBase CreateMember(DataRow dr)
		{
			Guid id = new System.Guid(dr[this.IdentificationColumn()].ToString());
			VisualFrameworkRolePermission member = this.Root().Factory.CreateVisualFrameworkRolePermission(id, this, this.IsReadOnly);
			if (member != null) 
			{
				// A member that is already valid or checked out keeps its state instead of taking
				// the row.
				if (! member.IsValid && ! member.IsCheckedout) 
				{ 
					member.Refresh(dr); 	
				}
				// The status comes from the integer StampStatus column. A missing column or DBNull
				// throws, and the exception is swallowed, leaving the member without InitStatus
				// and PostInitialize.
				try
				{
					// Initializes status and then invokes both PostInitialize and IntegrityCheck
					EObjectStatus Status = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
					member.InitStatus(Status, false);
					member.PostInitialize();
				}
				catch (Exception)
				{
				}
			}
			return member;
		}
		//--------------Public Methods---------------
		/// <summary>
		/// Adds a new member object to this collection
		/// </summary>
		public VisualFrameworkRolePermission Add()
		{
			return Add(Guid.NewGuid());
		}
		//------------------------------------------------------------
		/// <summary>
		/// Adds a new member object to this collection with the ID specified
		/// </summary>
		/// <param name="id">Sets the ID of the object</param>
		public VisualFrameworkRolePermission Add(Guid id)
		{			
			this.OnAccess();
			VisualFrameworkRolePermission member = null;
			if (!this.IsReadOnly) 
			{
				VisualFrameworkRolePermission projectOrModelRolePermission = this.Root().Factory.CreateVisualFrameworkRolePermission(id, this, this.IsReadOnly);
				if (projectOrModelRolePermission != null) 
				{
					projectOrModelRolePermission.InitStatus(EObjectStatus.Inserted, true);
					// The new permission is linked to its owner only when the parent is a
					// VisualFrameworkRole; otherwise linking is left to the caller. The link is
					// set before PostInitialize runs.
					if (this.m_Parent is VisualFrameworkRole)
					{
						projectOrModelRolePermission.VisualFrameworkRole = (VisualFrameworkRole)this.m_Parent;
					}
					projectOrModelRolePermission.PostInitialize();
					this.AddMemberToCollection(projectOrModelRolePermission);
					member = projectOrModelRolePermission;
				}
			} 
			else 
			{
				// A read-only collection throws instead of returning null.
				throw new CollectionIsReadOnlyException(this.ObjectType());			
			}
			return member;
		}
		//------------------------------------------------------------
		public class VisualFrameworkRolePermissionsEnumerator
		{
			private System.Collections.IEnumerator baseEnumerator;
			//---------------Constructors Methods-------------------------
			public VisualFrameworkRolePermissionsEnumerator(System.Collections.IEnumerator baseEnum)
			{
				this.baseEnumerator = baseEnum;
			}
			//---------------Public Methods-------------------------
			/// <summary>
			/// Moves to the next element in the collection
			/// </summary>
			public bool MoveNext()
			{
				return this.baseEnumerator.MoveNext();
			}

			/// <summary>
			/// Gets the current element in the collection
			/// </summary>
			public VisualFrameworkRolePermission Current
			{
				get 
				{ 
					object item = this.baseEnumerator.Current;
					return (VisualFrameworkRolePermission)((System.Collections.DictionaryEntry)item).Value;
				}
			}

			/// <summary>
			/// Resets the enumerator to its orginal status
			/// </summary>
			public void Reset()
			{
				this.baseEnumerator.Reset();
			}
		}
	}
}
