/*
 * Maps one database row that links a role to a permission, with columns ID, IDRole and
 * IDPermission, onto a tree data object, together with a typed collection for the registered rows
 * that hang under it. RefreshMember fills the three Guid fields from a DataRow, and UpdateMember
 * writes them back into a row array by column name. The role and permission are kept only as Guids
 * and are resolved when read: first from the root's cache, then through a one-row collection
 * query. The child collection is built on first access, filtered by IDRolePerm equal to this
 * object's ID. RefreshCollections, FreeUnchangedLazyProperties and UpdateWithChildCollections
 * reach it only once it has been built. The collection class adds Guid and position indexers, an
 * enumerator wrapper, a trash view, and Add methods that create new rows already linked to their
 * parent.
 */
using System;
using System.Data;
using System.Collections.Specialized;
using AlnoLix.Tools;
using AlnoLix.Tools.Log;
using AlnoLix.ServerAPI.Database;
namespace AlnoLix.Tree
{
	
	#region VisualFrameworkRolePermission
	
	/// <summary>
	/// One role/permission link row; its parent collection is cast to
	/// VisualFrameworkRolePermissions in the Parent property.
	/// </summary>
	public class VisualFrameworkRolePermission : DataObjectBase
	{
		#region Declarations
		
		internal const string CLASSNAME = "VisualFrameworkRolePermission";
		internal const string OBJECT_TYPE = "ProjectOrModelRolePermission";
		/// <summary>
		/// Returned unchanged by IsSsoMember.
		/// </summary>
		internal const bool OBJECTGROUP_SSO = false;
						
		// Member Database Schema Names
		internal const string MEMBER_ID = "ID";
		/// <summary>
		/// These names are used when reading in RefreshMember, when writing in UpdateMember and in
		/// DataMembers, so each must match a table column exactly.
		/// </summary>
		internal const string MEMBER_IDROLE = "IDRole";
		internal const string MEMBER_IDPERMISSION = "IDPermission";
		
		
		
		// Private Variables for Members
		
		private Guid m_ID;
		private Guid m_IDRole;
		private Guid m_IDPermission;
		/// <summary>
		/// Stays null until the VisualFrameworkRoleRegisterredRolePermissions getter builds it, and
		/// Clear sets it back to null. The refresh, unload and save paths check for null, so
		/// children that were never loaded are never fetched by them.
		/// </summary>
		private VisualFrameworkRegisterredRolePermissions m_RegisterredRolePermissions;
		#endregion //Declarations
		
		// Properties giving Public Only Read Access 
		
		#region Properties
		
		public static string  Property_ID
		{
			get{ return MEMBER_ID; }
		}
		public static string  Property_IDRole
		{
			get{ return MEMBER_IDROLE; }
		}
		public static string  Property_IDPermission
		{
			get{ return MEMBER_IDPERMISSION; }
		}
		
		#endregion //Properties
		
		/// <summary>
		/// Builds a new collection on each call, in the fixed order ID, IDRole, IDPermission.
		/// </summary>
		internal override System.Collections.Specialized.StringCollection DataMembers()
		{
			StringCollection ret = new StringCollection();
			
			ret.Add(MEMBER_ID);
			ret.Add(MEMBER_IDROLE);
			ret.Add(MEMBER_IDPERMISSION);
			
			return ret;
		}
		protected internal VisualFrameworkRolePermission(DataCollectionBase Parent, bool ReadOnly)
			: base (Parent, ReadOnly)
		{
		}
		
		public override Guid Identification()
		{
			return m_ID;
		}
		
		/// <summary>
		/// Setter overload that assigns this object's identity Guid.
		/// </summary>
		internal override void Identification(Guid ID)
		{
			m_ID = ID;
		}
		
		internal override string IdentificationColumn()
		{
			return MEMBER_ID;
		}
		
		internal override bool IsSsoMember()
		{
			return OBJECTGROUP_SSO;
		}
		
		internal override bool MultipleParentType()
		{
			return true;
		}
		
		/// <summary>
		/// These rows have no display name, and MakeNameUnique returns false to match.
		/// </summary>
		public override string IdentificationName()
		{
			return string.Empty;
		}
		
		public override string ObjectType()
		{
			return OBJECT_TYPE;
		}
		
		
		public static string ObjectName()
		{
			return OBJECT_TYPE;
		}
		
		protected override void RefreshCollections()
		{
			// An object whose ID is still empty has no stored children to refresh.
			if (this.ID == System.Guid.Empty)
				return;
			
			if (m_RegisterredRolePermissions != null)
				m_RegisterredRolePermissions.ForceRefresh();
		}
		
		protected override bool MakeNameUnique()
		{
			return false;
		}
		protected internal override void Clear()
		{
			base.Clear();
			
			this.m_IDRole = System.Guid.Empty;
			this.m_IDPermission = System.Guid.Empty;
			// Dropping the reference makes the next read of the child property build the
			// collection again with a fresh query.
			this.m_RegisterredRolePermissions = null;
		}
		
		internal override bool SupportLazyLoading()
		{
			return false;
		}
		
		internal override void RefreshMember(DataRow dr)
		{
			// Each cell is turned into its string form and then converted by DWConvertion.ToGuid.
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDRole = DWConvertion.ToGuid(dr[MEMBER_IDROLE].ToString());
			m_IDPermission = DWConvertion.ToGuid(dr[MEMBER_IDPERMISSION].ToString());
			
		}
		
		protected override void UpdateMember(System.Data.DataTable dt, ref object[] arr)
		{
			// Columns are found by name, so the array follows the table's column order. If a
			// column is missing, IndexOf returns -1 and the assignment throws.
			arr[dt.Columns.IndexOf(MEMBER_ID)] = this.m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDROLE)] = this.m_IDRole;
			arr[dt.Columns.IndexOf(MEMBER_IDPERMISSION)] = this.m_IDPermission;
		}
		
		
		#region Post Update Stuff
		
		/// <summary>
		/// Nothing has to happen after this row is written.
		/// </summary>
		protected override void UpdateMemberFinished()
		{
			
		}
		
		#endregion
		
		
		/// <summary>
		/// No lazy members exist because SupportLazyLoading returns false, so this method loads
		/// nothing whether or not the object is valid.
		/// </summary>
		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			if (!IsValid)
				return;
		}
		/// <summary>
		/// This object has no lazy properties of its own, so only a recursive call does anything,
		/// and it is passed on to the child collection.
		/// </summary>
		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
			if (recursive)
			{
				if (m_RegisterredRolePermissions != null )
					m_RegisterredRolePermissions.UnloadLazyProperties(recursive);
			}
		}
		
		/// <summary>
		/// The row itself is saved only when it is checked out or new, and then the built child
		/// collection is saved. The first failure returns false and stops further saving. An
		/// invalid object skips both steps and reports true. Saving the parent first means its row
		/// exists before the child rows that point at it through IDRolePerm.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if (IsValid)
			{
				if (IsCheckedout || IsNew)
				{
					if (!Update(throwException))
						return false;
				}
				
				if (m_RegisterredRolePermissions != null )
				{
					if (!m_RegisterredRolePermissions.UpdateChilds(recursive, throwException))
						return false;
				}
			}
			return true;
		}
		
		#region Public Properties
		public System.Guid ID
		{
			get 
			{
				return m_ID;
			}
		}
		
		public VisualFrameworkRolePermissions Parent
		{
			get
			{	// lazy loading check
				// Runs the lazy-loading check before the parent is handed out.
				OnAccess();
				return (VisualFrameworkRolePermissions) m_Parent;
			}
		}
		
		public VisualFrameworkRolePermissionHistories History
		{
			get
			{
				// The factory creates a new history collection on every read; the result is not
				// kept.
				VisualFrameworkRolePermissionHistories ret = Root().Factory.CreateVisualFrameworkRolePermissionHistories(Root(),this);
				return ret;
			}
		}
		
		public System.Guid VisualFrameworkRoleID
		{
			get
			{
				return m_IDRole;
			} // Get
			// Stores the raw Guid without CanChange or SetChanged, unlike the VisualFrameworkRole
			// setter.
			internal set
			{
				m_IDRole = value;
			}
		}
		
		public VisualFrameworkRole VisualFrameworkRole
		{
			get
			{
				if (m_IDRole != Guid.Empty)
				{
					
					// The type test keeps an object of another type cached under the same Guid
					// from being returned.
					ITreeBase cached = Root().Cache.GetObject(m_IDRole);
					if (cached is VisualFrameworkRole)
						return (VisualFrameworkRole) cached;
					
					// not found in cache
					VisualFrameworkRoles coll = Root().Factory.CreateVisualFrameworkRoles(null, IsReadOnly);
					// On a cache miss, a collection with no parent is filtered on the upper-case
					// Guid text. The role is then taken from it by key.
					coll.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDRole.ToString().ToUpper()+ "'");
					
					return coll[m_IDRole];
				}
				// An empty role Guid throws rather than returning null.
				throw new EmptyMemberPropertyException(ObjectType(), this.Identification(),"VisualFrameworkRole");
			} // Get
			set
			{
				// The lazy-loading check runs only when the root allows setters to refresh
				// members.
				if (Root().AllowSetterToRefreshMember)
				{
					// lazy loading check
					OnAccess();
				}
				// When CanChange returns false, the value is not stored and SetChanged is not
				// called.
				if (CanChange(true))
				{
					if (value!= null)
					{
						// Both objects must belong to the same root. Otherwise the exception
						// carries both CosID values.
						if (Root() == value.Root())
						{
							m_IDRole = value.Identification();
						}
						else
						{
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root,
                                                                            ObjectType(),
                                                                            this.Root().CosID,
                                                                            value.Root().CosID);
						}
					}
					else
					{
						throw new DWCoreEmptyArgumentException("VisualFrameworkRole");
					}
					// Marks the object as changed after its role Guid has been replaced.
					SetChanged();
				} // if (CanChange(true))
			} // Set
		}
		
		public Guid PermissionID
		{
			get
			{
				return m_IDPermission;
			} // Get
			internal set
			{
				m_IDPermission = value;
			} // Set
		}
		
		/// <summary>
		/// Resolved the same way as VisualFrameworkRole: cache first, then a query on the
		/// permission's ID. An empty Guid throws EmptyMemberPropertyException.
		/// </summary>
		public Permission Permission
		{
			get
			{
				if (m_IDPermission != Guid.Empty)
				{
					
					ITreeBase cached = Root().Cache.GetObject(m_IDPermission);
					if (cached is Permission)
						return (Permission) cached;
					
					// not found in cache
					Permissions coll = Root().Factory.CreatePermissions(null, IsReadOnly);
					coll.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDPermission.ToString().ToUpper()+ "'");
					
					return coll[m_IDPermission];
				}
				throw new EmptyMemberPropertyException(ObjectType(), this.Identification(),"Permission");
			} // Get
			set
			{
				if (Root().AllowSetterToRefreshMember)
				{
					// lazy loading check
					OnAccess();
				}
				if (CanChange(true))
				{
					if (value!= null)
					{
						if (Root() == value.Root())
						{
							m_IDPermission = value.Identification();
						}
						else
						{
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root,
                                                                            ObjectType(),
                                                                            this.Root().CosID,
                                                                            value.Root().CosID);
						}
					}
					else
					{
						throw new DWCoreEmptyArgumentException("Permission");
					}
					SetChanged();
				} // if (CanChange(true))
			} // Set
		}
		
		public VisualFrameworkRegisterredRolePermissions VisualFrameworkRoleRegisterredRolePermissions
		{
			
			get
			{
				// Built only once, and only when this object has a non-empty ID; otherwise the
				// getter returns null. Init receives !IsNew, so a new object passes false.
				if (m_RegisterredRolePermissions == null && this.Identification() != Guid.Empty)
				{
					m_RegisterredRolePermissions = Root().Factory.CreateVisualFrameworkRegisterredRolePermissions(this,IsReadOnly);
					m_RegisterredRolePermissions.Init(DataObjectBase.WC_PREFIX +
					                                  "IDRolePerm='" +
					                                  this.Identification().ToString().ToUpper() + "'",
					                                  !IsNew);
				}
				return m_RegisterredRolePermissions;
			}
		}
		
		#endregion //Public Properties
		
	}
	
	#endregion //VisualFrameworkRolePermission
	#region VisualFrameworkRegisterredRolePermissions
	
	/// <summary>
	/// Typed collection of registered rows. Its members are kept in m_diction, keyed by
	/// identification Guid.
	/// </summary>
	public class VisualFrameworkRegisterredRolePermissions : DataCollectionBase
	{
		
		protected internal VisualFrameworkRegisterredRolePermissions(DataObjectBase Parent, bool ReadOnly)
			: base (Parent, ReadOnly)
		{
		}
		
		#region Public Properties
		
		/// Returns the element with the specified Key (identification).
        public VisualFrameworkRegisterredRolePermission this[System.Guid key]
		{
			get 
			{
				// if the collection is too old lazy refresh stuff
				CheckTimeStamp();
                // check against lazy loading
				OnAccess();
                // A key that is not present gives null, unless the root's IndexerThrowsException
                // is set, in which case it throws.
                VisualFrameworkRegisterredRolePermission ret = (VisualFrameworkRegisterredRolePermission)m_diction[key];
				if(ret == null && Root().IndexerThrowsException)
				{
					
					throw new AlnoLix.Tree.MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key);
				}
				return ret;
			}
		}
		
		/// Returns the element at the specified Index.
        public VisualFrameworkRegisterredRolePermission this[int Index]
		{
			
			get 
			{
				// Without ordering, the enumerator is walked and counted from -1: Index 0 returns
				// the first item and Index 2 the third. A negative Index, or one past the end,
				// returns null.
				int cnt = -1;
                VisualFrameworkRegisterredRolePermission ret = null;
								
				// no order by
				if (m_orderlist == null)
				{
					VisualFrameworkRegisterredRolePermissionsEnumerator enumerator = this.GetEnumerator();
                     // Advance through the collection until we're at the correct Index.
					while (enumerator.MoveNext())
					{
						cnt ++;
						ret = enumerator.Current;
                        
						if (cnt == Index)
							return ret;
					}
				}
                // order by
				else
				{
                    // first add any new members to Orderlist		
					if (Index >= m_orderlist.Count)
                    {
					   foreach(System.Collections.DictionaryEntry d in m_diction)
                        {
                            DataObjectBase obj = (DataObjectBase) d.Value;
                            Guid objID = obj.Identification();
                            if (!m_orderlist.ContainsValue(objID))
                            {
                             m_orderlist.Add(m_orderlist.Count, obj.Identification());
                            }
                        }
                    }
                    if (Index < m_orderlist.Count)
                    {
                        Guid orderdID = m_orderlist[Index];
						// Goes through the Guid indexer, so its timestamp check, lazy-loading
						// check and throw-on-missing rule also apply here.
						return this[orderdID];
                    }
				}
				
				return null;
			}
		}
		
        /// get enumerator over collection
        public VisualFrameworkRegisterredRolePermissionsEnumerator GetEnumerator()
		{
			// if the collection is too old lazy refresh stuff
			CheckTimeStamp();
			
			// check against lazy loading
			OnAccess();
			
			return new VisualFrameworkRegisterredRolePermissionsEnumerator(base.GetEnumerator());
		}
		
        /// get list of data object
        public VisualFrameworkRegisterredRolePermissions RummageTrashcan()
		{
			// if the collection is too old lazy refresh stuff
			CheckTimeStamp();
			
			// check against lazy loading
			OnAccess();
			
			// The trash view is a new read-only collection with no parent. It is flagged as trash
			// and shares this collection's root and where clause.
			VisualFrameworkRegisterredRolePermissions ret = new VisualFrameworkRegisterredRolePermissions(null, true);
			ret.m_isTrash = true;
			
			ret.Root(Root());
			ret.m_WhereClause = m_WhereClause;
			
			foreach(System.Collections.DictionaryEntry d in m_trashcan)
			{
				VisualFrameworkRegisterredRolePermission o = (VisualFrameworkRegisterredRolePermission) d.Value;
				if (o != null)
					ret.m_diction.Add(o.Identification(), o);
			}
			
			// retrieve from server
			if (ret.Count == 0)
			{
				try
				{
					ret.Refresh(true);
					// just to update trashcan
					foreach(DataObjectBase o in ret)
					{
						m_trashcan[o.Identification()] = o;
					}
				}
				catch (Exception ex)
				{
                    LOG.WriteError(ex);
				}
			}
			// An empty trash gives null, not an empty collection.
			if (ret.Count == 0)
				return null;
			
			return ret;
		}
		#endregion //Public Properties
		
		
		
		/// <summary>
		/// Wraps the base enumerator, whose Current is a DictionaryEntry; Current returns the
		/// entry's Value cast to the member type.
		/// </summary>
		public class VisualFrameworkRegisterredRolePermissionsEnumerator
		{
			private System.Collections.IEnumerator baseEnumerator;
			public VisualFrameworkRegisterredRolePermissionsEnumerator(System.Collections.IEnumerator baseEnum)
			{
				baseEnumerator = baseEnum;
			}
			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}
			public VisualFrameworkRegisterredRolePermission Current
			{
				get
				{
					System.Collections.DictionaryEntry d =
						(System.Collections.DictionaryEntry)baseEnumerator.Current;
					return (VisualFrameworkRegisterredRolePermission)d.Value;
				}
			}
			public void Reset()
			{
				baseEnumerator.Reset();
			}
		}
		
        /// override for ObjectType
        public override string ObjectType()
		{
			// This type name differs from the class name and is the one used in this collection's
			// exceptions.
			return "RegisterredModelRolePermission";
        }
		
        /// override for column name of identification
        internal override string IdentificationColumn()
		{
			return "ID";
		}
		
        internal override bool IsSsoMember()
		{
			return false;
		}
        /// default is false
        internal override bool MultipleParentType()
        {
            return true;
        }
        /// default is false
        internal override bool CheckoutEnabled()
        {
            return true;
        }
		
        /// can throw exception
        protected internal override DataObjectBase CreateMember(DataRow dr)
		{
			// create correct member !!
			Guid ID = new Guid(dr[this.IdentificationColumn()].ToString());
            VisualFrameworkRegisterredRolePermission coll = Root().Factory.CreateVisualFrameworkRegisterredRolePermission(ID, this, this.IsReadOnly);
            
			// The object is filled from the row only when it is not valid and not checked out, so
			// a checked-out object keeps its local values.
			if (coll != null && !coll.IsValid && !coll.IsCheckedout)
				coll.Refresh(dr);
			try
			{
				// Reads the StampStatus column. If reading it or InitStatus throws, the exception
				// is ignored and PostInitialize is skipped.
				EObjectStatus stampstatus = (EObjectStatus) System.Convert.ToInt32(dr["StampStatus"]);
				coll.InitStatus(stampstatus, false);
				
				coll.PostInitialize();
			}
			catch(Exception ) 
			{
			}
			
			return coll;
			
		}
		
        /// add member to collection
        public VisualFrameworkRegisterredRolePermission Add()
		{
            // Uses a new random Guid as the identification.
            return Add(System.Guid.NewGuid());
		}
		
        /// add member to collection with predifined identification
        public VisualFrameworkRegisterredRolePermission Add(System.Guid id)
		{
			// check against lazy loading
			OnAccess();
            VisualFrameworkRegisterredRolePermission ret = null;
            // A read-only collection throws CollectionIsReadOnlyException. If the factory returns
            // null, Add returns null.
            if (!IsReadOnly)
			{
                VisualFrameworkRegisterredRolePermission coll = Root().Factory.CreateVisualFrameworkRegisterredRolePermission(id, this, IsReadOnly);
				if (coll != null)
				{
					// The new member is marked Inserted and linked to the parent object when that
					// parent is a VisualFrameworkRolePermission. PostInitialize then runs before
					// the member is added to the collection.
					coll.InitStatus(EObjectStatus.Inserted, true) ;
                    if (this.m_Parent is VisualFrameworkRolePermission)
                        coll.VisualFrameworkRolePermission = (VisualFrameworkRolePermission)this.m_Parent;
					coll.PostInitialize();
					AddMemberToCollection(coll);
					ret = coll;
				}
			}
			else
			{
                throw new AlnoLix.Tree.CollectionIsReadOnlyException(ObjectType());
			}
			
			return ret;
		}
	}
    #endregion
}
