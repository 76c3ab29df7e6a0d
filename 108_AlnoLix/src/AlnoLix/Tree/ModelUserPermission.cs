/*
 * Represents one user permission row that links three objects by GUID: a permission, an
 * authorization object and a project or model. The row is read and written whole by RefreshMember
 * and UpdateMember, with no lazy members and no child collections, so a save touches only this
 * object. Each link has a plain ID property whose internal setter writes the field directly. It
 * also has an object property that resolves the ID through the root's cache or a database query,
 * and whose setter checks the value before storing its ID.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using ZalneZa.Common;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	public class ModelUserPermission : DataObjectBase
	{
		private ObjectId _id;

		internal const string CLASSNAME = "ModelUserPermission";
		internal const string OBJECT_TYPE = "ProjectOrModelUserPermission";
		internal const bool OBJECTGROUP_SSO = false;
		// Members 
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDPERMISSION = "IDPermission";
		internal const string MEMBER_IDAUTHORIZATIONOBJECT = "IDAuthorizationObject";
		internal const string MEMBER_IDPROJECTORMODEL = "IDProjectOrModel";
		public static string Property_ID { get { return MEMBER_ID; } }
		public static string Property_IDPermission { get { return MEMBER_IDPERMISSION; } }
		public static string Property_IDAuthorizationObject { get { return MEMBER_IDAUTHORIZATIONOBJECT; } }
		public static string Property_IDProjectOrModel { get { return MEMBER_IDPROJECTORMODEL; } }

		// persistent member vars
		private Guid m_ID = System.Guid.Empty;
		private Guid m_IDPermission = System.Guid.Empty;
		private Guid m_IDAuthorizationObject = System.Guid.Empty;
		private Guid m_IDProjectOrModel = System.Guid.Empty;

		internal override StringCollection DataMembers()
		{
			StringCollection col = 
				new StringCollection()
				{
					MEMBER_ID, MEMBER_IDPERMISSION, MEMBER_IDAUTHORIZATIONOBJECT, MEMBER_IDPROJECTORMODEL
				};
			return col;
		}

		protected internal ModelUserPermission(DataCollectionBase<ModelUserPermission> Parent, bool ReadOnly)
		:
		base(Parent, ReadOnly)
		{
		}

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

		/// <summary>
		/// DataMembers has no name column, so an empty string is returned.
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
			if (ID == System.Guid.Empty)
			{
				return;
			}
		}

		protected override bool MakeNameUnique()
		{
			return false;
		}

		protected internal override void Clear()
		{
			// m_ID is left as it is; only the three links go back to Guid.Empty.
			base.Clear();
			m_IDPermission = System.Guid.Empty;
			m_IDAuthorizationObject = System.Guid.Empty;
			m_IDProjectOrModel = System.Guid.Empty;
		}

		/// <summary>
		/// With lazy loading off, LoadLazy and FreeUnchangedLazyProperties have nothing to load or
		/// free.
		/// </summary>
		internal override bool SupportLazyLoading()
		{
			return false;
		}

		internal override void RefreshMember(DataRow dr)
		{
			// Finish refresh
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDPermission = DWConvertion.ToGuid(dr[MEMBER_IDPERMISSION].ToString());
			m_IDAuthorizationObject = DWConvertion.ToGuid(dr[MEMBER_IDAUTHORIZATIONOBJECT].ToString());
			m_IDProjectOrModel = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTORMODEL].ToString());
		}

		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDPERMISSION)] = m_IDPermission;
			arr[dt.Columns.IndexOf(MEMBER_IDAUTHORIZATIONOBJECT)] = m_IDAuthorizationObject;
			arr[dt.Columns.IndexOf(MEMBER_IDPROJECTORMODEL)] = m_IDProjectOrModel;
		}

		protected override void UpdateMemberFinished()
		{
		}

		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			if (!IsValid)
			{
				return;
			}
		}

		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
		}

		/// <summary>
		/// Only a checked-out or new object is saved, and a false result from Update is passed up.
		/// With no child collections, recursive changes nothing.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive,
			bool throwException)
		{
			if (IsValid)
			{
				if (IsCheckedout || IsNew)
				{
					if (!Update(throwException))
					{
						return false;
					}
				}
			}
			return true;
		}



		public Guid ID { get { return m_ID; } }
		public ObjectId Oid
		{
			// Built from m_ID on the first read and reused after that.
			get { return _id ?? (_id = new ObjectId(m_ID)); }
		}

		public ModelUserPermissionHistories History
		{
			get
			{
				ModelUserPermissionHistories rename
					= this.Root().Factory.CreateModelUserPermissionHistories(this.Root(), this);
				return rename;
			}
		}


		#region Member PermissionID

		public Guid PermissionID
		{
			get
			{
				return m_IDPermission;
			}
			// Internal setters skip CanChange and SetChanged, so the value changes without marking
			// the object for saving.
			internal set
			{
				m_IDPermission = value;
			}
		}

		public Permission Permission
		{
			get
			{
				// An empty ID throws EmptyMemberPropertyException instead of returning null.
				// Otherwise a cached Permission is returned; if there is none, a permission list
				// is loaded by the upper-case ID and indexed by it.
				if (m_IDPermission != System.Guid.Empty)
				{
					ITreeBase atb = this.Root().Cache.GetObject(m_IDPermission);
					if(atb is Permission)
						return (Permission)atb;

					Permissions permissionList = 
						this.Root().Factory.CreatePermissions(null, IsReadOnly);

					permissionList.Init(DataObjectBase.WC_PREFIX
						+ "ID='"
						+ m_IDPermission.ToString().ToUpper()
						+ "'");
					return permissionList[m_IDPermission];

				}
				throw new EmptyMemberPropertyException
					(ObjectType(), Identification(), "Permission");
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange(true))
				{
					// A null value throws DWCoreEmptyArgumentException, and a value from another
					// root throws InconsistentMemberPropertyException. Both happen before anything
					// is stored or SetChanged runs.
					if (value != null)
					{
						if (this.Root() == value.Root())
						{
							m_IDPermission = value.Identification();
						}
						else
						{
							throw new InconsistentMemberPropertyException
								(InconsistentMemberPropertyException.Property.Root, ObjectType(),
								this.Root().CosID, value.Root().CosID);
						}
					}
					else
					{
						throw new DWCoreEmptyArgumentException("Permission");
					}
					SetChanged();
				}
			}
		}
		#endregion

		#region Member AuthorizationObjectID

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

		public AuthorizationObject AuthorizationObject
		{
			get
			{
				// Same lookup as Permission: an empty ID throws, the cache is tried first, then a
				// query by the upper-case ID.
				if (m_IDAuthorizationObject != System.Guid.Empty)
				{
					ITreeBase atb = this.Root().Cache.GetObject(m_IDAuthorizationObject);
					if (atb is AuthorizationObject)
						return (AuthorizationObject)atb;

					AuthorizationObjects authorizationObjectList = 
						this.Root().Factory.CreateAuthorizationObjects(null, IsReadOnly);

					authorizationObjectList.Init(DataObjectBase.WC_PREFIX
						+ "ID='"
						+ m_IDAuthorizationObject.ToString().ToUpper()
						+ "'");
					return authorizationObjectList[m_IDAuthorizationObject];

				}
				throw new EmptyMemberPropertyException
					(ObjectType(), Identification(), "AuthorizationObject");
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange(true))
				{
					// Same checks as the Permission setter, so null and objects from a different
					// root are rejected.
					if (value != null)
					{
						if (this.Root() == value.Root())
						{
							m_IDAuthorizationObject = value.Identification();
						}
						else
						{
							throw new InconsistentMemberPropertyException
								(InconsistentMemberPropertyException.Property.Root, ObjectType(),
								this.Root().CosID, value.Root().CosID);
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
		#endregion

		#region Member ModelID

		public Guid ModelID
		{
			get
			{
				return m_IDProjectOrModel;
			}
			// No change tracking here either.
			internal set
			{
				m_IDProjectOrModel = value;
			}
		}

		public Model Model
		{
			get
			{
				// A cached object that is not a Model falls through to a Models query by the same
				// ID.
				if (m_IDProjectOrModel != System.Guid.Empty)
				{
					ITreeBase atb = this.Root().Cache.GetObject(m_IDProjectOrModel);
					if (atb is Model)
						return (Model)atb;

					Models modelList = 
						this.Root().Factory.CreateModels(null, IsReadOnly);

					modelList.Init(DataObjectBase.WC_PREFIX
						+ "ID='"
						+ m_IDProjectOrModel.ToString().ToUpper()
						+ "'");
					return modelList[m_IDProjectOrModel];

				}
				throw new EmptyMemberPropertyException
					(ObjectType(), Identification(), "Model");
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange(true))
				{
					// Only a non-null Model from the same root is accepted, and its identification
					// becomes m_IDProjectOrModel.
					if (value != null)
					{
						if (this.Root() == value.Root())
						{
							m_IDProjectOrModel = value.Identification();
						}
						else
						{
							throw new InconsistentMemberPropertyException
								(InconsistentMemberPropertyException.Property.Root, ObjectType(),
								this.Root().CosID, value.Root().CosID);
						}
					}
					else
					{
						throw new DWCoreEmptyArgumentException("Model");
					}
					SetChanged();
				}
			}
		}
		#endregion

	}

}
