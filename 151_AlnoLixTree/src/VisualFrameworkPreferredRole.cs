/*
 * A data object for one row that ties a project-or-model, an authorization object and a role
 * together by Guid. RefreshMember reads the four Guid columns from a DataRow, UpdateMember writes
 * them back into a row array by column name, and DataMembers lists the same four names. Each
 * reference is held as a raw Guid, and the object-typed properties resolve it through the root's
 * cache, falling back to a one-row query through a new collection. Their setters store only the
 * target's identification after checking that it belongs to the same root. There are no child
 * collections or lazy members, so an update saves only this object.
 */
using System;using System.Collections;using System.Data;using AlnoLix.ServerAPI;using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	public class VisualFrameworkPreferredRole : AlnoLix.Tree.DataObjectBase
	{
		#region Class constants
		internal const string CLASSNAME						= "VisualFrameworkPreferredRole";
		internal const string OBJECT_TYPE					= "PreferredModelRoleAuthorizationObject";
		internal const bool OBJECTGROUP_SSO					= false;
		internal const string MEMBER_ID							= "ID";
		internal const string MEMBER_IDPROJECTORMODEL			= "IDProjectOrModel";
		internal const string MEMBER_IDAUTHORIZATIONOBJECT		= "IDAuthorizationObject";
		internal const string MEMBER_IDROLE						= "IDRole";
		/// <summary>
		/// Static accessors expose the column names so callers can build queries without the
		/// internal constants.
		/// </summary>
		public static string Property_ID {get{return MEMBER_ID;}}
		public static string Property_IDProjectOrModel {get{return MEMBER_IDPROJECTORMODEL;}}
		public static string Property_IDAuthorizationObject {get{return MEMBER_IDAUTHORIZATIONOBJECT;}}
		public static string Property_IDRole {get{return MEMBER_IDROLE;}}
		#endregion
		#region Private fields
		
		private System.Guid m_ID;
		private System.Guid m_IDProjectOrModel;
		private System.Guid m_IDAuthorizationObject;
		private System.Guid m_IDRole;
		#endregion
		#region Constructors
		/// <summary>
		/// Must list the same columns that RefreshMember reads and UpdateMember writes.
		/// </summary>
		internal override System.Collections.Specialized.StringCollection DataMembers()
		{
			return new System.Collections.Specialized.StringCollection() {MEMBER_ID, MEMBER_IDPROJECTORMODEL, MEMBER_IDAUTHORIZATIONOBJECT, MEMBER_IDROLE};
		}
		#endregion		
		#region Constructors
		protected internal VisualFrameworkPreferredRole(AlnoLix.Tree.DataCollectionBase Parent, bool ReadOnly):base(Parent, ReadOnly){}
		#endregion
		#region Abstract Class (DataObjectBase) implementation
		public override Guid Identification()
		{
			return m_ID;
		}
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
		public override string IdentificationName() {return string.Empty;}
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

		/// <summary>
		/// Only the three references are reset to Guid.Empty here, so m_ID keeps the object's
		/// identity.
		/// </summary>
		protected internal override void Clear()
		{
			base.Clear();

			m_IDProjectOrModel = System.Guid.Empty;
			m_IDAuthorizationObject = System.Guid.Empty;
			m_IDRole = System.Guid.Empty;
		}

		/// <summary>
		/// No lazy loading, so LoadLazy and FreeUnchangedLazyProperties have nothing to do.
		/// </summary>
		internal override bool SupportLazyLoading() {return false;}
		internal override void RefreshMember(DataRow dr)
		{
			// Each column is read through its string form and converted by DWConvertion.ToGuid.
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDProjectOrModel = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTORMODEL].ToString());
			m_IDAuthorizationObject = DWConvertion.ToGuid(dr[MEMBER_IDAUTHORIZATIONOBJECT].ToString());
			m_IDRole = DWConvertion.ToGuid(dr[MEMBER_IDROLE].ToString());
		}
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			// Values are placed by column position. IndexOf returns -1 for a missing column, which
			// makes the array write throw.
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDPROJECTORMODEL)] = m_IDProjectOrModel;
			arr[dt.Columns.IndexOf(MEMBER_IDAUTHORIZATIONOBJECT)] = m_IDAuthorizationObject;
			arr[dt.Columns.IndexOf(MEMBER_IDROLE)] = m_IDRole;
		}
		protected override void UpdateMemberFinished() {}

		protected override void LoadLazy(System.Data.DataRow dr, bool refresh)
		{
			if (IsValid){}
		}
		protected override void FreeUnchangedLazyProperties(bool recursive){}
		/// <summary>
		/// Saves only when the object is valid and either checked out or new, and returns false
		/// only when Update reports failure. The recursive flag has no effect because there are no
		/// children.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if (IsValid && (IsCheckedout || IsNew))
			{
				if (!Update(throwException)) return false;
			}
			return true;
		}
		#endregion

		#region Public properties
		public Guid ID {get{return m_ID;}}
		new public AlnoLix.Tree.VisualFrameworkPreferredRoles Parent{get{OnAccess();return (AlnoLix.Tree.VisualFrameworkPreferredRoles)m_Parent;}}
		/// <summary>
		/// Each access builds a new histories collection through the factory.
		/// </summary>
		public AlnoLix.Tree.VisualFrameworkPreferredRoleHistories History {get{AlnoLix.Tree.VisualFrameworkPreferredRoleHistories history = Root().Factory.CreateVisualFrameworkPreferredRoleHistories(Root(), this); return history;}}
		
		/// <summary>
		/// The internal setter bypasses CanChange and SetChanged, so assigning through it does not
		/// mark the object as changed.
		/// </summary>
		public System.Guid VisualFrameworkID
		{
			get{	return m_IDProjectOrModel;}
			internal set{m_IDProjectOrModel = value;}
		}
		public AlnoLix.Tree.VisualFramework VisualFramework
		{
			get
			{
				// An empty Guid throws EmptyMemberPropertyException. Otherwise the cache is tried
				// first. On a miss or a different type, a new collection is initialised with a
				// where clause on the upper-cased Guid, and the Guid indexer returns the result,
				// giving null or an exception according to IndexerThrowsException.
				if (m_IDProjectOrModel != Guid.Empty)
				{
					ITreeBase o = Root().Cache.GetObject(m_IDProjectOrModel);
					if (o is AlnoLix.Tree.VisualFramework) return (AlnoLix.Tree.VisualFramework)o;
					else
					{
						VisualFrameworks m = Root().Factory.CreateVisualFrameworks(null, IsReadOnly);
						m.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDProjectOrModel.ToString().ToUpper() + "'");
						return m[m_IDProjectOrModel];
					}
				}
				else
				{
					throw new EmptyMemberPropertyException(ObjectType(), Identification(), "VisualFramework");
				}
			}
			set
			{
				// OnAccess runs only when AllowSetterToRefreshMember is set. When CanChange(true)
				// is false, nothing is stored. A null value, or a value from another root, throws,
				// and SetChanged runs only after the Guid has been stored.
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange(true))
				{
					if (value != null)
					{
						if (Root() == value.Root())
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
						throw new AlnoLix.Tools.DWCoreEmptyArgumentException("VisualFramework");
					}
					SetChanged();
				}
			}
		}
		
		public System.Guid AuthorizationObjectID
		{
			get{	return m_IDAuthorizationObject;}
			internal set{m_IDAuthorizationObject = value;}
		}
		public AlnoLix.Tree.AuthorizationObject AuthorizationObject
		{
			// Resolves the same way as VisualFramework: the cache first, then a one-row
			// AuthorizationObjects query.
			get
			{
				if (m_IDAuthorizationObject != Guid.Empty)
				{
					ITreeBase o = Root().Cache.GetObject(m_IDAuthorizationObject);
					if (o is AlnoLix.Tree.AuthorizationObject) return (AlnoLix.Tree.AuthorizationObject)o;
					else
					{
						AuthorizationObjects m = Root().Factory.CreateAuthorizationObjects(null, IsReadOnly);
						m.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDAuthorizationObject.ToString().ToUpper() + "'");
						return m[m_IDAuthorizationObject];
					}
				}
				else
				{
					throw new EmptyMemberPropertyException(ObjectType(), Identification(), "AuthorizationObject");
				}
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange(true))
				{
					if (value != null)
					{
						if (Root() == value.Root())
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
						throw new AlnoLix.Tools.DWCoreEmptyArgumentException("AuthorizationObject");
					}
					SetChanged();
				}
			}
		}
		
		public System.Guid VisualFrameworkRoleID
		{
			get{	return m_IDRole;}
			internal set{m_IDRole = value;}
		}
		public AlnoLix.Tree.VisualFrameworkRole VisualFrameworkRole
		{
			// Resolves the same way as VisualFramework: the cache first, then a one-row
			// VisualFrameworkRoles query.
			get
			{
				if (m_IDRole != Guid.Empty)
				{
					ITreeBase o = Root().Cache.GetObject(m_IDRole);
					if (o is AlnoLix.Tree.VisualFrameworkRole) return (AlnoLix.Tree.VisualFrameworkRole)o;
					else
					{
						VisualFrameworkRoles m = Root().Factory.CreateVisualFrameworkRoles(null, IsReadOnly);
						m.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDRole.ToString().ToUpper() + "'");
						return m[m_IDRole];
					}
				}
				else
				{
					throw new EmptyMemberPropertyException(ObjectType(), Identification(), "VisualFrameworkRole");
				}
			}
			set
			{
				// Same setter rules as VisualFramework, applied to m_IDRole.
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange(true))
				{
					if (value != null)
					{
						if (Root() == value.Root())
						{
							m_IDRole = value.Identification();
						}
						else
						{
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
						}
					}
					else
					{
						throw new AlnoLix.Tools.DWCoreEmptyArgumentException("VisualFrameworkRole");
					}
					SetChanged();
				}
			}
		}
		
		
		#endregion
	}
}
