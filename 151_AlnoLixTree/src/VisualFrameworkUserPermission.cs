/*
 * Represents one stored row that links a permission, an authorization object and a VisualFramework
 * through the IDProjectOrModel column, as a DataObjectBase. Its four Guid fields are read from a
 * DataRow in RefreshMember and written back by column name in UpdateMember. The object-valued
 * properties resolve their Guid first through the root cache and otherwise by loading a collection
 * filtered on that ID. Their setters require a non-null value from the same root, then mark the
 * object changed. Lazy loading is off and there are no child collections, so saving only ever
 * updates this row.
 */
using System;
using System.Data;
using System.Collections.Specialized;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;
using AlnoLix.Tools.Log;
namespace AlnoLix.Tree
{
	public class VisualFrameworkUserPermission
	: DataObjectBase
	{

		#region "private constant members"
		internal const  string CLASSNAME = "VisualFrameworkUserPermission";
		/// <summary>
		/// The reported object type differs from the class name; both ObjectType and ObjectName
		/// return it.
		/// </summary>
		internal const  string OBJECT_TYPE = "ProjectOrModelUserPermission";
		internal const  bool OBJECTGROUP_SSO = false;
		/// <summary>
		/// Column names of the backing table; they are also exposed through the Property_ statics
		/// and listed by DataMembers.
		/// </summary>
		internal const  string MEMBER_ID = @"ID";
		internal const  string MEMBER_IDPERMISSION = @"IDPermission";
		internal const  string MEMBER_IDAUTHORIZATIONOBJECT = @"IDAuthorizationObject";
		internal const  string MEMBER_IDPROJECTORMODEL = @"IDProjectOrModel";
		#endregion

		#region "private data members"
		private Guid                    m_ID;
		private Guid                    m_IDPermission;
		private Guid                    m_IDAuthorizationObject;
		private Guid                    m_IDProjectOrModel;
		#endregion

		#region "public common properties names"
		public static String Property_ID {
			get{return MEMBER_ID;}
		}

		public static String Property_IDPermission {
			get{return MEMBER_IDPERMISSION;}
		}

		public static String Property_IDAuthorizationObject {
			get{return MEMBER_IDAUTHORIZATIONOBJECT;}
		}

		public static String Property_IDProjectOrModel {
			get{return MEMBER_IDPROJECTORMODEL;}
		}
		#endregion

		#region "facade implemenation"
		internal override StringCollection DataMembers()
		{
			return new StringCollection(){MEMBER_ID,MEMBER_IDPERMISSION,MEMBER_IDAUTHORIZATIONOBJECT,MEMBER_IDPROJECTORMODEL};
		}

		protected internal VisualFrameworkUserPermission(DataCollectionBase Parent,bool ReadOnly)
			: base( Parent,ReadOnly)
		{
		}

		public override Guid Identification()
		{
			return m_ID;
		}

		internal override void Identification(System.Guid ID)
		{
			m_ID = ID;
		}

		internal override String IdentificationColumn()
		{
			return MEMBER_ID;
		}

		internal override  bool IsSsoMember()
		{
			return OBJECTGROUP_SSO;
		}

		internal override bool MultipleParentType()
		{
			return true;
		}

		/// <summary>
		/// No name column exists, so the name is empty, and MakeNameUnique returns false.
		/// </summary>
		public override String IdentificationName()
		{
			return String.Empty;
		}

		public override String ObjectType()
		{
			return OBJECT_TYPE;
		}

		public static String ObjectName()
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
		/// m_ID is not reset in this method; only the three reference IDs are set back to
		/// Guid.Empty.
		/// </summary>
		protected internal override void Clear()
		{
			base.Clear();

			m_IDPermission = System.Guid.Empty;
			m_IDAuthorizationObject = System.Guid.Empty;
			m_IDProjectOrModel = System.Guid.Empty;
		}

		internal override bool SupportLazyLoading()
		{
			return false;
		}

		/// <summary>
		/// Each column is converted from its string form with DWConvertion.ToGuid, so the row must
		/// contain all four columns.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{

			//ID
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
		
			//IDPermission
			m_IDPermission = DWConvertion.ToGuid(dr[MEMBER_IDPERMISSION].ToString());
		
			//IDAuthorizationObject
			m_IDAuthorizationObject = DWConvertion.ToGuid(dr[MEMBER_IDAUTHORIZATIONOBJECT].ToString());
		
			//IDProjectOrModel
			m_IDProjectOrModel = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTORMODEL].ToString());
		}

		/// <summary>
		/// Each value is placed at its column's index in dt. DataColumnCollection.IndexOf returns
		/// -1 for a missing column, which would make that assignment throw.
		/// </summary>
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{

			//ID
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
							
			//IDPermission
			arr[dt.Columns.IndexOf(MEMBER_IDPERMISSION)] = m_IDPermission;
							
			//IDAuthorizationObject
			arr[dt.Columns.IndexOf(MEMBER_IDAUTHORIZATIONOBJECT)] = m_IDAuthorizationObject;
							
			//IDProjectOrModel
			arr[dt.Columns.IndexOf(MEMBER_IDPROJECTORMODEL)] = m_IDProjectOrModel;
		}

		protected override void UpdateMemberFinished()
		{
		}

		protected override void LoadLazy(DataRow dr, bool refresh)
		{

			// Lazy loading is unsupported, so there is never anything to load here.
			if (IsValid && !refresh)
				return;
		}

		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
		}

		/// <summary>
		/// Saves only when the object is valid and either checked out or new. It returns false only
		/// when that Update fails, and true otherwise, including when nothing needed saving.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive,bool throwException)
		{
			//this object is valid and it has been marked for update, but the update is unsuccessfull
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
		#endregion

		#region "public members"
		//ID
		[DWPropertiesBrowsableAttribute()]

		public Guid ID
		{
			get
			{
				return m_ID;
			}
		}

		//Parent
		public VisualFrameworkUserPermissions Parent{
			get {
				OnAccess();
				return (VisualFrameworkUserPermissions)m_Parent;
			}
		}


		//History
		[DWPropertiesBrowsableAttribute()]
		public VisualFrameworkUserPermissionHistories History{ 
			get { 
				VisualFrameworkUserPermissionHistories ret;
				// A new collection is created by the factory on every access; nothing is cached on
				// this object.
				ret = Root().Factory.CreateVisualFrameworkUserPermissionHistories(Root(),this); 
				return ret;
			}
		}

		//Permission
		[DWPropertiesBrowsableAttribute(1020)]
		public Guid PermissionID
		{
			get{
				return m_IDPermission;
			}
			// The internal setter skips CanChange and SetChanged, so it changes the link without
			// marking the object changed.
			internal set{
				m_IDPermission = value;
			}
		}
		
		/// <summary>
		/// An empty ID throws EmptyMemberPropertyException. A cached object of the right type is
		/// returned directly. Otherwise a Permissions collection is initialised with a where clause
		/// on the upper-cased Guid, and the entry for that key is returned.
		/// </summary>
		public Permission Permission{
			get {
				if (m_IDPermission != System.Guid.Empty) {
					ITreeBase i;
					i = Root().Cache.GetObject(m_IDPermission);
					if (i is Permission)
					{
						return (Permission)i;
					}
					Permissions ao = Root().Factory.CreatePermissions(null, IsReadOnly);
					ao.Init(DataObjectBase.WC_PREFIX + "ID='"
					        + m_IDPermission.ToString().ToUpper() + "'");
					return ao[m_IDPermission];
        		}
        		throw new EmptyMemberPropertyException(ObjectType(),Identification(),"Permission");
			}
			// OnAccess runs only when the root allows setters to refresh. When CanChange is false
			// the value is ignored. A null value throws DWCoreEmptyArgumentException, and a value
			// from another root throws InconsistentMemberPropertyException carrying both CosIDs.
			set {
				if (Root().AllowSetterToRefreshMember)
					OnAccess();
				if (CanChange(true))
				{
					if (value != null){
						if (Root() == value.Root()){
							m_IDPermission = value.Identification();
						} else {
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root,ObjectType(),Root().CosID,value.Root().CosID);
						}
					} else {
						throw new DWCoreEmptyArgumentException("Permission");
					}
					SetChanged();
				}
			}
		}

		//AuthorizationObject
		[DWPropertiesBrowsableAttribute(1020)]
		public Guid AuthorizationObjectID
		{
			get{
				return m_IDAuthorizationObject;
			}
			internal set{
				m_IDAuthorizationObject = value;
			}
		}
		
		/// <summary>
		/// Resolves the authorization object the same way as Permission: cache first, then a
		/// filtered collection load, with an empty ID throwing.
		/// </summary>
		public AuthorizationObject AuthorizationObject{
			get {
				if (m_IDAuthorizationObject != System.Guid.Empty) {
					ITreeBase i;
					i = Root().Cache.GetObject(m_IDAuthorizationObject);
					if (i is AuthorizationObject)
					{
						return (AuthorizationObject)i;
					}
					AuthorizationObjects ao = Root().Factory.CreateAuthorizationObjects(null, IsReadOnly);
					ao.Init(DataObjectBase.WC_PREFIX + "ID='"
					        + m_IDAuthorizationObject.ToString().ToUpper() + "'");
					return ao[m_IDAuthorizationObject];
        		}
        		throw new EmptyMemberPropertyException(ObjectType(),Identification(),"AuthorizationObject");
			}
			// Same rules as the Permission setter: same root required, null rejected, and the
			// object is marked changed only when CanChange allows the edit.
			set {
				if (Root().AllowSetterToRefreshMember)
					OnAccess();
				if (CanChange(true))
				{
					if (value != null){
						if (Root() == value.Root()){
							m_IDAuthorizationObject = value.Identification();
						} else {
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root,ObjectType(),Root().CosID,value.Root().CosID);
						}
					} else {
						throw new DWCoreEmptyArgumentException("AuthorizationObject");
					}
					SetChanged();
				}
			}
		}

		//ProjectOrModel
		[DWPropertiesBrowsableAttribute(1020)]
		public Guid VisualFrameworkID
		{
			get{
				return m_IDProjectOrModel;
			}
			internal set{
				m_IDProjectOrModel = value;
			}
		}
		
		/// <summary>
		/// The field behind this property is IDProjectOrModel; resolution follows the same
		/// cache-then-load pattern, and an empty ID throws.
		/// </summary>
		public VisualFramework VisualFramework{
			get {
				if (m_IDProjectOrModel != System.Guid.Empty) {
					ITreeBase i;
					i = Root().Cache.GetObject(m_IDProjectOrModel);
					if (i is VisualFramework)
					{
						return (VisualFramework)i;
					}
					VisualFrameworks ao = Root().Factory.CreateVisualFrameworks(null, IsReadOnly);
					ao.Init(DataObjectBase.WC_PREFIX + "ID='"
					        + m_IDProjectOrModel.ToString().ToUpper() + "'");
					return ao[m_IDProjectOrModel];
        		}
        		throw new EmptyMemberPropertyException(ObjectType(),Identification(),"VisualFramework");
			}
			set {
				if (Root().AllowSetterToRefreshMember)
					OnAccess();
				if (CanChange(true))
				{
					if (value != null){
						if (Root() == value.Root()){
							m_IDProjectOrModel = value.Identification();
						} else {
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root,ObjectType(),Root().CosID,value.Root().CosID);
						}
					} else {
						throw new DWCoreEmptyArgumentException("VisualFramework");
					}
					SetChanged();
				}
			}
		}


		#endregion
	}

}
