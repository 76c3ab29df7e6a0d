using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using System.Collections.Specialized;
using AlnoLix;
using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Configuration;
using ZalneZa.Common;
using ZalneZa.Common.Application;
namespace AlnoLix.Tree // GENERATED - DO NOT EDIT!!
{
	#region VisualFrameworkRoleAuthorizationObject
	/// <summary>
	/// This is an auto-generated partial class to the VisualFrameworkRoleAuthorizationObject class.
	/// </summary>
	public partial class VisualFrameworkRoleAuthorizationObject : DataObjectBase
	{
		/// <summary>
		/// Class name
		/// </summary>
		internal const string CLASSNAME = "VisualFrameworkRoleAuthorizationObject";
		/// <summary>
		/// Object type
		/// </summary>
		internal const string OBJECT_TYPE = "ModelRoleAuthorizationObject";
		/// <summary>
		/// Is object type under Single Sign On
		/// </summary>
		internal const bool OBJECTGROUP_SSO = false;
		/// <summary>
		/// MEMBER_ID
		/// </summary>
		internal const string MEMBER_ID = "ID";
		/// <summary>
		/// MEMBER_IDROLE
		/// </summary>
		internal const string MEMBER_IDROLE = "IDRole";
		/// <summary>
		/// MEMBER_IDAUTHORIZATIONOBJECT
		/// </summary>
		internal const string MEMBER_IDAUTHORIZATIONOBJECT = "IDAuthorizationObject";
		/// <summary>
		/// ObjectId based on the main identification
		/// </summary>
		private ObjectId _id;
		private Guid m_ID;
		private Guid m_IDRole;
		private Guid m_IDAuthorizationObject;
		/// <summary>
		/// Gets the string value used as column name to the property - ID
		/// </summary>
		public static string Property_ID
		{
			get { return MEMBER_ID; }
		}
		/// <summary>
		/// Gets the string value used as column name to the property - IDRole
		/// </summary>
		public static string Property_IDRole
		{
			get { return MEMBER_IDROLE; }
		}
		/// <summary>
		/// Gets the string value used as column name to the property - IDAuthorizationObject
		/// </summary>
		public static string Property_IDAuthorizationObject
		{
			get { return MEMBER_IDAUTHORIZATIONOBJECT; }
		}
		/// <summary>
		/// This method is used when the object is created
		/// </summary>
		/// <returns></returns>
		internal override StringCollection DataMembers()
		{
			return new StringCollection() { MEMBER_ID, MEMBER_IDROLE, MEMBER_IDAUTHORIZATIONOBJECT};
		}


		protected internal VisualFrameworkRoleAuthorizationObject(DataCollectionBase<VisualFrameworkRoleAuthorizationObject> Parent, bool ReadOnly) : base(Parent, ReadOnly)
		{
		}
		/// <summary>
		/// Returns the id of this object
		/// </summary>
		/// <returns></returns>
		public override Guid Identification()
		{
			return m_ID;
		}
		/// <summary>
		/// Sets the internal id, only used when we create this object
		/// </summary>
		/// <param name="ID"></param>
		internal override void Identification(Guid ID)
		{
			m_ID = ID;
		}
		/// <summary>
		/// Gets the id column name ID
		/// </summary>
		/// <returns></returns>
		internal override string IdentificationColumn()
		{
			return MEMBER_ID;
		}
		/// <summary>
		/// This method returns true if the object belongs to the security set
		/// </summary>
		/// <returns></returns>
		internal override bool IsSsoMember()
		{
			return OBJECTGROUP_SSO;
		}
		/// <summary>
		/// True if the object can have multiple parents, false otherwise.
		/// </summary>
		/// <returns></returns>
		internal override bool MultipleParentType()
		{
			return true;
		}
		/// <summary>
		/// Returns the name of this object
		/// </summary>
		/// <returns></returns>
		public override string IdentificationName()
		{
			return "";
		}
		/// <summary>
		/// Returns the type of this object
		/// </summary>
		public override string ObjectType()
		{
			return OBJECT_TYPE;
		}
		/// <summary>
		/// Returns the class name of this type
		/// </summary>
		/// <returns></returns>
		public static string ObjectName()
		{
			return OBJECT_TYPE;
		}
		/// <summary>
		/// This method is called internally when the object have been moved/created/loaded and the collection of parents needs to be refreshed.
		/// </summary>
		protected override void RefreshCollections()
		{
			bool isNew = ID == Guid.Empty;
			
		}
		/// <summary>
		/// This method is executed when we create, update or save the object. For certain objects we need to check that the object does not already exist. To ensure this we can set a default name from the Setup.
		/// </summary>
		/// <returns></returns>
		protected override bool MakeNameUnique()
		{
			return false;
		}
		/// <summary>
		/// Clear the object, removes all members values and resets children
		/// </summary>
		protected internal override void Clear()
		{
			base.Clear();
			m_IDRole = Guid.Empty;
			m_IDAuthorizationObject = Guid.Empty;
		}
		/// <summary>
		/// Returns true if the object supports lazy loading
		/// </summary>
		/// <returns></returns>
		internal override bool SupportLazyLoading()
		{
			return false;
		}
		/// <summary>
		/// This method is used when this object is refreshed from the datbase
		/// </summary>
		/// <param name="dr"></param>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDRole = DWConvertion.ToGuid(dr[MEMBER_IDROLE].ToString());
			m_IDAuthorizationObject = DWConvertion.ToGuid(dr[MEMBER_IDAUTHORIZATIONOBJECT].ToString());
		}
		/// <summary>
		/// This method updates the datarow with the values of this objects members before the object is saved
		/// </summary>
		/// <param name="dt"></param>
		/// <param name="arr"></param>
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDROLE)] = m_IDRole;
			arr[dt.Columns.IndexOf(MEMBER_IDAUTHORIZATIONOBJECT)] = m_IDAuthorizationObject;
		}
		/// <summary>
		/// This method is called when the object have been saved
		/// </summary>
		protected override void UpdateMemberFinished()
		{
}

	/// <summary>
	/// This method is used when the object is refreshed
	/// </summary>
	/// <param name="dr"></param>
	protected override void LoadLazy(DataRow dr, bool refresh)
	{
		bool isvalid = IsValid;
		// this class does not have any lazy loaded properties
	}

	/// <summary>
	/// This method is an part of the lazy caching, frees unchanged properties and tells them to automatically refresh the next time it is accessed
	/// </summary>
	protected override void FreeUnchangedLazyProperties(bool recursive)
	{
		// this class does not have any lazy loaded properties
	}


		/// <summary>
		/// This method saves the object if it is checked out or new, and returns false if the update failed
		/// </summary>
		/// <returns></returns>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if ( IsValid )
			{
				if ( IsCheckedout == false && IsNew == false )
					return true;
				if ( Update(throwException) == false )
					return false;
			}
			return true;
		}
		public Guid ID
		{
			get
			{
				return m_ID;
			}
			
		}
		public ObjectId Oid
		{
			get
			{
				return _id ?? (_id = new ObjectId(m_ID));
			}
		}
		
		/// <summary>
		/// This property gives us the object history. This object holds the latest updated values for this object. This property does not exists on History objects, just on the current object.
		/// </summary>
		public VisualFrameworkRoleAuthorizationObjectHistories History
		{
			get
			{
				VisualFrameworkRoleAuthorizationObjectHistories collection = Root().Factory.CreateVisualFrameworkRoleAuthorizationObjectHistories(Root(), this);
				return collection;
			}
		}
		public Guid VisualFrameworkRoleID
		{
			get
			{
				return m_IDRole;
			}
			internal set
			{
				m_IDRole = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the object VisualFrameworkRole. This property is cached.
		/// </summary>
		public VisualFrameworkRole VisualFrameworkRole
		{
			get
			{
				if ( m_IDRole != Guid.Empty )
				{
					ITreeBase obj = Root().Cache.GetObject(m_IDRole);
					if ( obj is VisualFrameworkRole)
						return (VisualFrameworkRole)obj;
					
					VisualFrameworkRoles tmp = Root().Factory.CreateVisualFrameworkRoles(null, IsReadOnly);
					tmp.Init(WC_PREFIX + MEMBER_ID + "='" + m_IDRole.ToString().ToUpper()+ "'" );
					return tmp[m_IDRole];
				}
				
				throw new EmptyMemberPropertyException(ObjectType(), Identification(), "VisualFrameworkRole");
				
			}
			set
			{
				if ( Root().AllowSetterToRefreshMember ) {
					OnAccess();
				}
				if ( CanChange(true) )
				{
				if ( value != null ) {
						if ( Root() == value.Root() )
							m_IDRole = value.Identification();
						else
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
				}
				else
					throw new DWCoreEmptyArgumentException("VisualFrameworkRole");
					SetChanged();
				}
			}
		}
		public Guid AuthorizationObjectID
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
		/// Gets or sets the object AuthorizationObject. This property is cached.
		/// </summary>
		public AuthorizationObject AuthorizationObject
		{
			get
			{
				if ( m_IDAuthorizationObject != Guid.Empty )
				{
					ITreeBase obj = Root().Cache.GetObject(m_IDAuthorizationObject);
					if ( obj is AuthorizationObject)
						return (AuthorizationObject)obj;
					
					AuthorizationObjects tmp = Root().Factory.CreateAuthorizationObjects(null, IsReadOnly);
					tmp.Init(WC_PREFIX + MEMBER_ID + "='" + m_IDAuthorizationObject.ToString().ToUpper()+ "'" );
					return tmp[m_IDAuthorizationObject];
				}
				
				throw new EmptyMemberPropertyException(ObjectType(), Identification(), "AuthorizationObject");
				
			}
			set
			{
				if ( Root().AllowSetterToRefreshMember ) {
					OnAccess();
				}
				if ( CanChange(true) )
				{
				if ( value != null ) {
						if ( Root() == value.Root() )
							m_IDAuthorizationObject = value.Identification();
						else
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
				}
				else
					throw new DWCoreEmptyArgumentException("AuthorizationObject");
					SetChanged();
				}
			}
		}
		
	}
	#endregion
}
