/*
 * Data object for one link row between a repository role permission and a registered application,
 * holding its own ID and two foreign-key Guids. RefreshMember reads these from a DataRow, and
 * UpdateMember writes them into a row array using the same MEMBER_ column names that DataMembers
 * lists. The two navigation getters resolve a key through the root's Cache, or failing that by
 * loading a filtered collection. Their setters store only the target's ID after access, null and
 * root checks. Lazy loading is off, and there are no child collections.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Collections.Specialized;
using AlnoLix.Tools;
using ZalneZa.Common;
using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree
{
	public class RegisterredRolePermission : DataObjectBase
	{
		internal const string OBJECT_TYPE = "RegisterredRolePermission";
		internal const string CLASSNAME = "RegisterredRolePermission";

		// OBJECTGROUP
		internal const bool OBJECTGROUP_SSO = false;

		// members 
		internal const string MEMBER_ID = "ID";
		/// <summary>
		/// These names are used by DataMembers, RefreshMember, UpdateMember and the static
		/// Property_ getters alike, so changing one changes them all.
		/// </summary>
		internal const string MEMBER_IDREPOSITORYROLEPERMISSION = "IDRepositoryRolePermission";
		internal const string MEMBER_IDREGISTERREDAPPLICATION = "IDRegisterredApplication";

		/// <summary>
		/// Cached ObjectId, created on the first read of Oid.
		/// </summary>
		ZalneZa.Common.ObjectId _id;

		private System.Guid m_ID;		//:Unique Identificator// 
		private System.Guid m_IDRepositoryRolePermission;
		private System.Guid m_IDRegisterredApplication;
		
		public static string Property_ID
		{
			get
			{
				 return MEMBER_ID;
			}
		}
		public static string Property_IDRepositoryRolePermission
		{
			get
			{
				 return MEMBER_IDREPOSITORYROLEPERMISSION;
			}
		}
		public static string Property_IDRegisterredApplication
		{
			get
			{
				 return MEMBER_IDREGISTERREDAPPLICATION;
			}
		}

		/// <summary>
		/// Returns a new collection on every call, listing the three columns in field order.
		/// </summary>
		internal override StringCollection DataMembers()
		{
			StringCollection stringCol = new StringCollection();
			stringCol.Add(MEMBER_ID);
			stringCol.Add(MEMBER_IDREPOSITORYROLEPERMISSION);
			stringCol.Add(MEMBER_IDREGISTERREDAPPLICATION);
			return stringCol;
		}
		
		
		protected internal RegisterredRolePermission(DataCollectionBase<RegisterredRolePermission> Parent, bool ReadOnly) : base(Parent, ReadOnly) {}

		//methods and functions 
		public override System.Guid Identification() { return this.m_ID; }
		 
	
		internal override void Identification(Guid ID) 
		{
			this.m_ID = ID;
		}

		// Returns the name of the id-column as defined in the server 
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

		public override string IdentificationName() 
		{ 
			return ""; 
		}
		 
		// override IDataObject.objectType and IDataObjectCollection.objectType
		// returns the type of object from a param collection 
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
		} 


		protected override bool MakeNameUnique()
		{
			
			return false; 
		}
		

		//clears which are not SSO-important 
		protected internal override void Clear() 
		{ 
			// Only the two foreign keys are reset; m_ID stays, so Identification still returns the
			// same value.
			base.Clear();
			this.m_IDRepositoryRolePermission = System.Guid.Empty;
			this.m_IDRegisterredApplication = System.Guid.Empty;
		}

		internal override bool SupportLazyLoading() 
		{ 
			return false; 
		}

		internal override void RefreshMember(DataRow dr) 
		{ 
			// Each cell goes through ToString first; a DBNull cell reaches DWConvertion.ToGuid as
			// an empty string.
			this.m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			this.m_IDRepositoryRolePermission = DWConvertion.ToGuid(dr[MEMBER_IDREPOSITORYROLEPERMISSION].ToString());
			this.m_IDRegisterredApplication = DWConvertion.ToGuid(dr[MEMBER_IDREGISTERREDAPPLICATION].ToString());
		} 

		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{ 
			// The value for each column is written at that column's index in dt. All three columns
			// must exist, because IndexOf returns -1 for a missing name and the array write then
			// throws.
			arr[dt.Columns.IndexOf(MEMBER_ID)] = this.m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDREPOSITORYROLEPERMISSION)] = this.m_IDRepositoryRolePermission;
				arr[dt.Columns.IndexOf(MEMBER_IDREGISTERREDAPPLICATION)] = this.m_IDRegisterredApplication;
		}

		protected override void UpdateMemberFinished()
		{

		}
		
		protected override void LoadLazy(DataRow dr, bool refresh) 
		{
			if (!(this.IsValid))
			{
			}
		} 
		
		// lazy loading is already done
		protected override void FreeUnchangedLazyProperties(bool recursive) 
		{
		} 

		/// <summary>
		/// You may not modify this function
		/// </summary>
		/// <param name="recursive"></param>
		/// <returns></returns>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			// Only a valid object that is checked out or new gets written. A failed Update returns
			// false; every other case returns true without writing, including an invalid object.
			if (IsValid)
			{
				if ((IsCheckedout || IsNew))
				{
					if (!Update(throwException))
					{
						return false;
					}
				}
					
			}
			return true;
		}

		public Guid ID
		{
			get
			{
				return this.m_ID;
			}
		}
		
		public ObjectId Oid
		{
			get
			{
				// Built once from the m_ID current at that moment and reused afterwards; a later
				// Identification(Guid) call does not rebuild it.
				if (this._id == null) {
					this._id = new ObjectId(this.m_ID);
				}
				return this._id;
			}
		}
		
		public RegisterredRolePermissionHistories History
		{
			get 
			{ 
				// Each read asks the factory for a new histories object bound to this instance.
				RegisterredRolePermissionHistories tmp = this.Root().Factory.CreateRegisterredRolePermissionHistories(this.Root(), this);
				return tmp; 
			} 
		}

		public System.Guid RepositoryRolePermissionID
		{
			get 
			{ 
				return this.m_IDRepositoryRolePermission; 
			} 
			internal set 
			{
				m_IDRepositoryRolePermission = value; 
			} 
		}

		public RepositoryRolePermission RepositoryRolePermission
		{
			get 
			{
				// An empty key throws EmptyMemberPropertyException instead of returning null.
				if (m_IDRepositoryRolePermission != System.Guid.Empty)
				{
					// The cache is checked first. If it misses or holds an object of another type,
					// a collection filtered on the upper-cased ID text is loaded and indexed by
					// the Guid.
					ITreeBase tmp = this.Root().Cache.GetObject(m_IDRepositoryRolePermission);
					if (tmp is RepositoryRolePermission)
					{
						return (RepositoryRolePermission)tmp;
					}
					else
					{
						RepositoryRolePermissions tmps = this.Root().Factory.CreateRepositoryRolePermissions (null, this.IsReadOnly);
						tmps.Init(WC_PREFIX + "ID='" + m_IDRepositoryRolePermission.ToString().ToUpper()+"'");
						return tmps[m_IDRepositoryRolePermission];
					}
				}
				else
				{
					throw new EmptyMemberPropertyException(ObjectType(), Identification(), "RepositoryRolePermission");
				}
			} 
			set 
			{
				// If CanChange(true) is false, the setter does nothing. A null value throws, as
				// does an object from another root. SetChanged runs only after the key has been
				// stored.
				if (this.Root().AllowSetterToRefreshMember)
				{
					this.OnAccess();
				}
				if (CanChange(true))
				{
					if (value != null)
					{
						if (this.Root() == value.Root())
						{
							m_IDRepositoryRolePermission = value.Identification();
						}
						else
						{
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), this.Root().CosID, value.Root().CosID);
						}
					}
					else
					{
						throw new DWCoreEmptyArgumentException("RepositoryRolePermission");
					}
					this.SetChanged(); 
				}
			} 
		} 
		
		public System.Guid RegisterredApplicationID
		{
			get 
			{ 
				return this.m_IDRegisterredApplication; 
			} 
			internal set 
			{
				m_IDRegisterredApplication = value; 
			} 
		}

		public RegisterredApplication RegisterredApplication
		{
			get 
			{
				// Same resolution as RepositoryRolePermission: an empty key throws, the cache is
				// tried first, then a filtered collection is loaded.
				if (m_IDRegisterredApplication != System.Guid.Empty)
				{
					ITreeBase tmp = this.Root().Cache.GetObject(m_IDRegisterredApplication);
					if (tmp is RegisterredApplication)
					{
						return (RegisterredApplication)tmp;
					}
					else
					{
						RegisterredApplications tmps = this.Root().Factory.CreateRegisterredApplications (null, this.IsReadOnly);
						tmps.Init(WC_PREFIX + "ID='" + m_IDRegisterredApplication.ToString().ToUpper()+"'");
						return tmps[m_IDRegisterredApplication];
					}
				}
				else
				{
					throw new EmptyMemberPropertyException(ObjectType(), Identification(), "RegisterredApplication");
				}
			} 
			set 
			{
				// Same guards as the other setter: optional OnAccess, then CanChange, a null check
				// and a same-root check before the ID is stored and SetChanged is called.
				if (this.Root().AllowSetterToRefreshMember)
				{
					this.OnAccess();
				}
				if (CanChange(true))
				{
					if (value != null)
					{
						if (this.Root() == value.Root())
						{
							m_IDRegisterredApplication = value.Identification();
						}
						else
						{
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), this.Root().CosID, value.Root().CosID);
						}
					}
					else
					{
						throw new DWCoreEmptyArgumentException("RegisterredApplication");
					}
					this.SetChanged(); 
				}
			} 
		} 
	}
} 
