/*
 * Maps one database row with three GUID columns onto an object in the tree: RefreshMember reads
 * the row, and UpdateMember writes the values back into an array indexed by column name. The two
 * foreign keys are resolved only when their properties are read, first from the root's cache and
 * otherwise by loading a collection filtered on that key. The linked-object setters accept only
 * non-null objects from the same root, store just their identification and then call SetChanged.
 */
using System;
using System.Data;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerAPI.Database.Functions;
using AlnoLix.Tools;
using StampStatus=AlnoLix.Tree.DataObjectBase.StampStatus;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Represents the business object AleaRegisterredRolePermission
	///	</summary>
	public class AleaRegisterredRolePermission: DataObjectBase
	{
		/// <summary>
		/// ObjectType() and ObjectName() both return OBJECT_TYPE, not this class name.
		/// </summary>
		internal const string CLASSNAME = "AleaRegisterredRolePermission";
		internal const string OBJECT_TYPE = "RegisterredModelRolePermission";
		internal const bool OBJECTGROUP_SSO = false;

		/// <summary>
		/// These column names tie the object to the row layout: DataMembers, IdentificationColumn,
		/// RefreshMember and UpdateMember all use them.
		/// </summary>
		internal const string MEMBER_ID = "ID";internal const string MEMBER_IDROLEPERM = "IDRolePerm";internal const string MEMBER_IDREGISTERREDAPPLICATION = "IDRegisterredApplication";

		/// <summary>
		/// Built on the first Oid read from the m_ID held at that moment, and kept afterwards.
		/// </summary>
		private ZalneZa.Common.ObjectId _id = null;

		#region Private Members

		// the following member variables contain the state of the properties
		private System.Guid m_ID;
		private System.Guid m_IDRolePerm;
		private System.Guid m_IDRegisterredApplication;		
		#endregion

		#region Static properties per property
		
		public static string Property_ID
		{
			get { return MEMBER_ID; }
		}
		
		public static string Property_IDRolePerm
		{
			get { return MEMBER_IDROLEPERM; }
		}
		
		public static string Property_IDRegisterredApplication
		{
			get { return MEMBER_IDREGISTERREDAPPLICATION; }
		}

		#endregion

		internal override System.Collections.Specialized.StringCollection DataMembers()
		{
			return new System.Collections.Specialized.StringCollection() { 
				MEMBER_ID,MEMBER_IDROLEPERM,MEMBER_IDREGISTERREDAPPLICATION
			};
		}

		protected internal AleaRegisterredRolePermission(DataCollectionBase<AleaRegisterredRolePermission> Parent, bool ReadOnly)
			: base(Parent, ReadOnly)
		{

		}

		#region Public Properties

		public override System.Guid Identification()
		{
			return m_ID;
		}		
		
		
		internal override void Identification(System.Guid ID)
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
		
		public override string IdentificationName()
		{
			return "";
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
			if (ID == System.Guid.Empty)
				return;
		}

		protected override bool MakeNameUnique()
		{			
			return false;
		} 

		/// <summary>
		/// Only the two foreign keys are reset here and m_ID is not touched; with both keys at
		/// Guid.Empty, the AleaRolePermission and RegisterredApplication getters throw until new
		/// values are set.
		/// </summary>
		protected internal override void Clear()
		{
			base.Clear();
			m_IDRolePerm= System.Guid.Empty;
			m_IDRegisterredApplication= System.Guid.Empty;
		}

		#endregion

		internal override bool SupportLazyLoading()
		{
			return false;
		}

		#region Public Properties

		public System.Guid ID
		{
			get
			{
				return m_ID;
			}			
		}

	    public ZalneZa.Common.ObjectId Oid
	    {
		    get
		    {
                return _id ?? (_id = new ZalneZa.Common.ObjectId(m_ID));
		    }
	    }
	    public AleaRegisterredRolePermissionHistories History
		{
			get
			{
				// Each read asks the factory for a new history collection bound to this object;
				// nothing is kept in a field.
				AleaRegisterredRolePermissionHistories t = Root().Factory.CreateAleaRegisterredRolePermissionHistories(this.Root(), this);
				return t;
			}
		}
		
		public System.Guid AleaRolePermissionID
		{
			get
			{
				return m_IDRolePerm;
			}
			// Assigns the key directly, without the CanChange check or the SetChanged call that
			// the AleaRolePermission setter performs.
			internal set
			{
				m_IDRolePerm= value;
			}
		}
		
		public AleaRolePermission AleaRolePermission
		{
			get
			{
				
				// Guid.Empty counts as no link, and the getter throws EmptyMemberPropertyException
				// instead of returning null.
				if (m_IDRolePerm != System.Guid.Empty)
				{
					// The root's cache is tried first; an entry of another type fails the as-cast
					// and falls through to a database load.
					ITreeBase t = Root().Cache.GetObject(m_IDRolePerm);
					AleaRolePermission o = t as AleaRolePermission;
					if ( o != null ) 
						return o;
					
					AleaRolePermissions col = Root().Factory.CreateAleaRolePermissions(null, IsReadOnly);
					// The key is upper-cased and quoted, so 3f2504e0-4f89-11d3-9a0c-0305e82c3301
					// becomes ID='3F2504E0-4F89-11D3-9A0C-0305E82C3301' after WC_PREFIX, in a
					// parentless collection that has this object's read-only flag.
					col.Init( WC_PREFIX + "ID='" + m_IDRolePerm.ToString().ToUpper() + "'" );
					return col[m_IDRolePerm];

				}					
				else
					throw new EmptyMemberPropertyException(ObjectType(), Identification(), "AleaRolePermission");
			}
			set
			{
				if ( Root().AllowSetterToRefreshMember ) OnAccess();
				// When CanChange(true) is false, both the assignment and SetChanged are skipped.
				if ( CanChange(true) )
				{
					if (value != null)
					{
						// Roots are compared by reference, and an object from another root is
						// refused with both CosIDs in the exception.
						if (Root() == value.Root())
							m_IDRolePerm = value.Identification();
						else
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
					}
					else
						throw new DWCoreEmptyArgumentException("AleaRolePermission");
					// Reached only after the key is stored, so a refused value leaves the object
					// unchanged and unmarked.
					SetChanged();
				}
			}
		}
		public System.Guid RegisterredApplicationID
		{
			get
			{
				return m_IDRegisterredApplication;
			}
			internal set
			{
				m_IDRegisterredApplication= value;
			}
		}
		
		public RegisterredApplication RegisterredApplication
		{
			get
			{
				
				// Resolved like AleaRolePermission: Guid.Empty throws, then the cache is tried,
				// then a load filtered on the upper-cased key.
				if (m_IDRegisterredApplication != System.Guid.Empty)
				{
					ITreeBase t = Root().Cache.GetObject(m_IDRegisterredApplication);
					RegisterredApplication o = t as RegisterredApplication;
					if ( o != null ) 
						return o;
					
					RegisterredApplications col = Root().Factory.CreateRegisterredApplications(null, IsReadOnly);
					col.Init( WC_PREFIX + "ID='" + m_IDRegisterredApplication.ToString().ToUpper() + "'" );
					return col[m_IDRegisterredApplication];

				}					
				else
					throw new EmptyMemberPropertyException(ObjectType(), Identification(), "RegisterredApplication");
			}
			set
			{
				// Same sequence as the AleaRolePermission setter: optional refresh, CanChange,
				// non-null, same root, then SetChanged.
				if ( Root().AllowSetterToRefreshMember ) OnAccess();
				if ( CanChange(true) )
				{
					if (value != null)
					{
						if (Root() == value.Root())
							m_IDRegisterredApplication = value.Identification();
						else
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
					}
					else
						throw new DWCoreEmptyArgumentException("RegisterredApplication");
					SetChanged();
				}
			}
		}

		#endregion

		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			// Call the property fetcher for all non-loaded properties. This line will initiate lazy loading.
			if ( IsValid ) {}

		}

		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
		}

		/// <summary>
		/// Each column is read as text and converted with DWConvertion.ToGuid; m_ID is overwritten
		/// too, so a row with another ID changes this object's identity.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{	
			m_ID = Tools.DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			
			m_IDRolePerm = Tools.DWConvertion.ToGuid(dr[MEMBER_IDROLEPERM].ToString());
			
			m_IDRegisterredApplication = Tools.DWConvertion.ToGuid(dr[MEMBER_IDREGISTERREDAPPLICATION].ToString());
			
	
		}
		
		/// <summary>
		/// Slots are found by column name; a column missing from dt gives IndexOf -1, and the array
		/// write then throws IndexOutOfRangeException.
		/// </summary>
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
					
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			
			arr[dt.Columns.IndexOf(MEMBER_IDROLEPERM)] = m_IDRolePerm;
			
			arr[dt.Columns.IndexOf(MEMBER_IDREGISTERREDAPPLICATION)] = m_IDRegisterredApplication;
			
		}
		
		protected override void UpdateMemberFinished()
		{			
		}

		/// <summary>
		/// No child collections are saved, and only a valid object that is checked out or new is
		/// updated; the result is false only when Update returns false, and true otherwise, invalid
		/// objects included.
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
			}
			return true;
		}

	}
}
