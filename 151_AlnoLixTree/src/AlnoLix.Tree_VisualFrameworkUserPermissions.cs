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
	/// Holds VisualFrameworkUserPermission members keyed by Guid. The collection reports the object
	/// type "ProjectOrModelUserPermission" and has checkout enabled.
	/// </summary>
	public class VisualFrameworkUserPermissions : DataCollectionBase
	{		
		//---------------Constructors Methods-------------------------
		protected internal VisualFrameworkUserPermissions(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
		{
		}

		//---------------------INDEXERS---------------------------
		/// <summary>
		/// Gets a VisualFrameworkUserPermission by its primary key value
		/// </summary>
		/// <param name="key">VisualFrameworkUserPermission's primary key</param>
		public VisualFrameworkUserPermission this[System.Guid key]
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
				return (VisualFrameworkUserPermission)o;
			}
		}		

		/// <summary>
		/// Gets a VisualFrameworkUserPermission by index
		/// </summary>
		/// <param name="Index">index</param>
		public VisualFrameworkUserPermission this[int Index]
		{
			get
			{
				// Warning: complexity is O(n), n is number of objects in collection
				int i = -1; // i is 0 when the first object inside the foreach loop is found
				VisualFrameworkUserPermission localObj = null;
				if (m_orderlist == null)
				{
					VisualFrameworkUserPermissions.VisualFrameworkUserPermissionsEnumerator enumerator = this.GetEnumerator();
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
		public VisualFrameworkUserPermissions.VisualFrameworkUserPermissionsEnumerator GetEnumerator()
		{
			this.CheckTimeStamp();
			base.OnAccess();
			return new VisualFrameworkUserPermissions.VisualFrameworkUserPermissionsEnumerator(base.GetEnumerator());
		}
		//------------------------------------------------------------
		/// <summary>
		/// Gets a collection of VisualFrameworkUserPermission objects that have been deleted
		/// </summary>
		public VisualFrameworkUserPermissions RummageTrashcan()
		{
			this.CheckTimeStamp();
			base.OnAccess();

			// Create the new collection
			VisualFrameworkUserPermissions list = new VisualFrameworkUserPermissions(null, true);
			list.m_isTrash = true;
			list.Root(this.Root());
			list.m_WhereClause = this.m_WhereClause;

			// Add VisualFrameworkUserPermission objects
			foreach (object o in this.m_trashcan)
			{
				VisualFrameworkUserPermission item = (VisualFrameworkUserPermission)((System.Collections.DictionaryEntry)o).Value;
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
		public override string ObjectType() { return "ProjectOrModelUserPermission"; }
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
			VisualFrameworkUserPermission member = this.Root().Factory.CreateVisualFrameworkUserPermission(id, this, this.IsReadOnly);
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
		public VisualFrameworkUserPermission Add()
		{
			return Add(Guid.NewGuid());
		}
		//------------------------------------------------------------
		/// <summary>
		/// Adds a new member object to this collection with the ID specified
		/// </summary>
		/// <param name="id">Sets the ID of the object</param>
		public VisualFrameworkUserPermission Add(Guid id)
		{			
			this.OnAccess();
			VisualFrameworkUserPermission member = null;
			if (!this.IsReadOnly) 
			{
				VisualFrameworkUserPermission projectOrModelUserPermission = this.Root().Factory.CreateVisualFrameworkUserPermission(id, this, this.IsReadOnly);
				if (projectOrModelUserPermission != null) 
				{
					projectOrModelUserPermission.InitStatus(EObjectStatus.Inserted, true);
					// The new permission is linked to its owner only when the parent is a
					// VisualFramework; otherwise linking is left to the caller. The link is set
					// before PostInitialize runs.
					if (this.m_Parent is VisualFramework)
					{
						projectOrModelUserPermission.VisualFramework = (VisualFramework)this.m_Parent;
					}
					projectOrModelUserPermission.PostInitialize();
					this.AddMemberToCollection(projectOrModelUserPermission);
					member = projectOrModelUserPermission;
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
		public class VisualFrameworkUserPermissionsEnumerator
		{
			private System.Collections.IEnumerator baseEnumerator;
			//---------------Constructors Methods-------------------------
			public VisualFrameworkUserPermissionsEnumerator(System.Collections.IEnumerator baseEnum)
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
			public VisualFrameworkUserPermission Current
			{
				get 
				{ 
					object item = this.baseEnumerator.Current;
					return (VisualFrameworkUserPermission)((System.Collections.DictionaryEntry)item).Value;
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
