/*
 * Maps one row of a user permission table to an object that ties a permission, an authorization
 * object and a project or model together by Guid. RefreshMember reads the four columns from a
 * DataRow, and UpdateMember writes them back into an object array positioned by column index.
 * Because of that, DataMembers, the MEMBER_ constants and both methods must name the same columns.
 * The Permission, AuthorizationObject and Alea properties resolve a stored Guid into an object by
 * checking the root cache first and otherwise loading a one-row collection filtered on ID. Their
 * setters store only the target's Identification and then mark this object changed.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree
{
	/// <remarks >
	/// Table Name: DW_USER_MODELPERM<br />
	/// Primary Keys: ID<br />
	/// </remarks>
	public class AleaUserPermission : DataObjectBase
	{
		#region Class Properties
		internal const string CLASSNAME = "AleaUserPermission";
		/// <summary>
		/// ObjectType and ObjectName both return this value, not CLASSNAME, so callers see the type
		/// as ProjectOrModelUserPermission.
		/// </summary>
		internal const string OBJECT_TYPE = "ProjectOrModelUserPermission";
		internal const bool OBJECTGROUP_SSO = false;
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDPERMISSION = "IDPermission";
		internal const string MEMBER_IDAUTHORIZATIONOBJECT = "IDAuthorizationObject";
		internal const string MEMBER_IDPROJECTORMODEL = "IDProjectOrModel";
		
		/// <summary>
		/// Built lazily by Oid from m_ID on first read and reused afterwards.
		/// </summary>
		private ZalneZa.Common.ObjectId _id;
		
		public static string Property_ID
		{
			get { return MEMBER_ID; }
		}
		public static string Property_IDPermission
		{
			get { return MEMBER_IDPERMISSION; }
		}
		public static string Property_IDAuthorizationObject
		{
			get { return MEMBER_IDAUTHORIZATIONOBJECT; }
		}
		public static string Property_IDProjectOrModel
		{
			get { return MEMBER_IDPROJECTORMODEL; }
		}
		
		/// <summary>
		/// Returns a new collection on each call, listing the same four column names that
		/// RefreshMember and UpdateMember handle.
		/// </summary>
		internal override StringCollection DataMembers()
		{
			return new StringCollection { MEMBER_ID, MEMBER_IDPERMISSION, MEMBER_IDAUTHORIZATIONOBJECT, MEMBER_IDPROJECTORMODEL };
		}
		#endregion // Class Properties

		#region Class Member Variables
		/// <summary>
		/// ID
		/// </summary>
		private System.Guid m_ID;

		/// <summary>
		/// IDPermission
		/// </summary>
		private System.Guid m_IDPermission;

		/// <summary>
		/// IDAuthorizationObject
		/// </summary>
		private System.Guid m_IDAuthorizationObject;

		/// <summary>
		/// IDProjectOrModel
		/// </summary>
		private System.Guid m_IDProjectOrModel;
		#endregion // Class Private Members Variables

		#region DataObjectBase overrides
		protected internal AleaUserPermission(DataCollectionBase<AleaUserPermission> Parent,
			bool ReadOnly) : base(Parent, ReadOnly)
		{	}

		public override System.Guid Identification()
		{
			return m_ID;
		}


		/// <summary>
		/// Assigns the key directly without calling SetChanged, so this call alone does not mark
		/// the object as modified.
		/// </summary>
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
			return false;
		}

		internal override bool MultipleParentType()
		{
			return true;
		}

		/// <summary>
		/// Returns an empty string because this type has no name member to act as a display
		/// identification.
		/// </summary>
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
			bool isnew = ID == System.Guid.Empty;
			
		}

		protected override bool MakeNameUnique()
		{
			return false;
		}
		
		/// <summary>
		/// After base.Clear, resets the three foreign keys to Guid.Empty. m_ID is not touched here,
		/// so the object keeps its key.
		/// </summary>
		protected internal override void Clear()
		{
			base.Clear();
			m_IDPermission = System.Guid.Empty;
			m_IDAuthorizationObject = System.Guid.Empty;
			m_IDProjectOrModel = System.Guid.Empty;
		}

		/// <summary>
		/// Matches the plain getters below, which read the fields without calling OnAccess.
		/// </summary>
		internal override bool SupportLazyLoading()
		{ 
			return false; 
		}

		/// <summary>
		/// Each column is turned into its string form before DWConvertion.ToGuid parses it; a
		/// column name absent from the row makes the DataRow indexer throw.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDPermission = DWConvertion.ToGuid(dr[MEMBER_IDPERMISSION].ToString());
			m_IDAuthorizationObject = DWConvertion.ToGuid(dr[MEMBER_IDAUTHORIZATIONOBJECT].ToString());
			m_IDProjectOrModel = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTORMODEL].ToString());
		}
		/// <summary>
		/// Writes each field at the index of its column in dt, so arr must already be sized to
		/// dt.Columns. A column missing from dt gives IndexOf -1, and the assignment then throws
		/// IndexOutOfRangeException.
		/// </summary>
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDPERMISSION)] = m_IDPermission;
			arr[dt.Columns.IndexOf(MEMBER_IDAUTHORIZATIONOBJECT)] = m_IDAuthorizationObject;
			arr[dt.Columns.IndexOf(MEMBER_IDPROJECTORMODEL)] = m_IDProjectOrModel;
		}
		protected override void UpdateMemberFinished() { }

		
		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			bool isValid = IsValid;
			
		}

		protected override void FreeUnchangedLazyProperties(bool recursive)
		{	
		}
		/// <summary>
		/// Writes only when the object is valid and either checked out or new; otherwise it returns
		/// true without saving. It returns false only when Update reports failure without throwing.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if(IsValid == true)
			{
				if(IsCheckedout == true || IsNew == true)
				{
					if(!Update(throwException))
						return false;
				}
			}
			return true;
		}
		#endregion // DataObjectBase overrides

		#region Public Members
		public System.Guid ID
		{
			get
			{
				return m_ID;
			}
		}

		public ZalneZa.Common.ObjectId Oid
		{
			get { return _id ?? (_id = new ZalneZa.Common.ObjectId(m_ID)); }
		}
		
		/// <summary>
		/// Access the collection containing histories for this AleaUserPermission.
		/// </summary>
		/// <returns>A collection containing zero or more AleaUserPermissionHistory elements.</returns>
		public AleaUserPermissionHistories History 
		{
			// Every read builds a new history collection through the factory, passing this object
			// as the parent; nothing is cached between reads.
			get 
			{
				AleaUserPermissionHistories hstories =  Root().Factory.CreateAleaUserPermissionHistories(Root(), this);
				return hstories;
			}
		}
		
		/// <summary>
		/// IDPermission
		/// </summary>
		public System.Guid PermissionID
		{
			get
			{
				return m_IDPermission;
				
			}
			// The internal setter bypasses CanChange and SetChanged, unlike the Permission setter,
			// so the change is not flagged.
			internal set
			{
				m_IDPermission = value;
				
			}
		}

		/// <summary>
		/// IDPermission
		/// </summary>
		public Permission Permission
		{
			get
			{
				
				// An empty key throws EmptyMemberPropertyException instead of returning null.
				if (m_IDPermission != System.Guid.Empty)
				{
					// The root cache is checked first, so an already loaded Permission comes back
					// as the same instance. Only on a miss, or when the cached object has another
					// type, is a query run.
					ITreeBase iCache = Root().Cache.GetObject(m_IDPermission);
					if (iCache is Permission)
					{
						return (Permission)iCache;
					}
					// The lookup collection has no parent and takes this object's read-only flag.
					// It is filtered on the upper-cased Guid text, and indexing it by the same
					// Guid returns the loaded member.
					Permissions col = Root().Factory.CreatePermissions(null, IsReadOnly);
					col.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDPermission.ToString().ToUpper() + "'");
					return col[m_IDPermission];
				}
				
				else
					throw new EmptyMemberPropertyException(ObjectType(), Identification(), "Permission");
			}
			set
			{
				// When the root allows it, OnAccess refreshes members before CanChange decides
				// whether the edit may proceed.
				if(Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if(CanChange(true))
				{
					if(value != null)
					{
						// An object from another root is rejected with both roots' CosID, so the
						// stored key points into this object's own tree.
						if(Root() == value.Root() )
						{
							m_IDPermission = value.Identification();
						}
						else
						{
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
						}
					}
					else
					{
						throw new DWCoreEmptyArgumentException("Permission");
					}
					// Reached only after a successful assignment; a null value or a root mismatch
					// throws before the object is flagged as changed.
					SetChanged();
					
				}
			}
		}

		/// <summary>
		/// IDAuthorizationObject
		/// </summary>
		public System.Guid AuthorizationObjectID
		{
			get
			{
				return m_IDAuthorizationObject;
				
			}
			internal set
			{
				m_IDAuthorizationObject = value;
				
			}
		}

		/// <summary>
		/// IDAuthorizationObject
		/// </summary>
		public AuthorizationObject AuthorizationObject
		{
			get
			{
				
				// Same cache-then-query lookup as Permission, keyed on m_IDAuthorizationObject; an
				// empty key throws.
				if (m_IDAuthorizationObject != System.Guid.Empty)
				{
					ITreeBase iCache = Root().Cache.GetObject(m_IDAuthorizationObject);
					if (iCache is AuthorizationObject)
					{
						return (AuthorizationObject)iCache;
					}
					AuthorizationObjects col = Root().Factory.CreateAuthorizationObjects(null, IsReadOnly);
					col.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDAuthorizationObject.ToString().ToUpper() + "'");
					return col[m_IDAuthorizationObject];
				}
				
				else
					throw new EmptyMemberPropertyException(ObjectType(), Identification(), "AuthorizationObject");
			}
			set
			{
				// Same order as the Permission setter: optional refresh, CanChange, null check,
				// root check, assignment, then SetChanged.
				if(Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if(CanChange(true))
				{
					if(value != null)
					{
						if(Root() == value.Root() )
						{
							m_IDAuthorizationObject = value.Identification();
						}
						else
						{
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
						}
					}
					else
					{
						throw new DWCoreEmptyArgumentException("AuthorizationObject");
					}
					SetChanged();
					
				}
			}
		}

		/// <summary>
		/// IDProjectOrModel
		/// </summary>
		public System.Guid AleaID
		{
			get
			{
				return m_IDProjectOrModel;
				
			}
			internal set
			{
				m_IDProjectOrModel = value;
				
			}
		}

		/// <summary>
		/// IDProjectOrModel
		/// </summary>
		public Alea Alea
		{
			get
			{
				
				// Resolves the project or model with the same cache-then-query steps; an empty key
				// throws rather than returning null.
				if (m_IDProjectOrModel != System.Guid.Empty)
				{
					ITreeBase iCache = Root().Cache.GetObject(m_IDProjectOrModel);
					if (iCache is Alea)
					{
						return (Alea)iCache;
					}
					Aleas col = Root().Factory.CreateAleas(null, IsReadOnly);
					col.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDProjectOrModel.ToString().ToUpper() + "'");
					return col[m_IDProjectOrModel];
				}
				
				else
					throw new EmptyMemberPropertyException(ObjectType(), Identification(), "Alea");
			}
			set
			{
				// Follows the same checks as the other reference setters, storing only
				// value.Identification() in m_IDProjectOrModel.
				if(Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if(CanChange(true))
				{
					if(value != null)
					{
						if(Root() == value.Root() )
						{
							m_IDProjectOrModel = value.Identification();
						}
						else
						{
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
						}
					}
					else
					{
						throw new DWCoreEmptyArgumentException("Alea");
					}
					SetChanged();
					
				}
			}
		}
		#endregion // Public Members

		#region Public Operations
		#endregion // Public Operations
	}
}
