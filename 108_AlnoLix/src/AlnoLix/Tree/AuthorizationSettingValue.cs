/*
 * Represents one row that binds a setting and an authorization object to a string value. Both
 * references are mandatory: their getters throw on Guid.Empty, and their setters reject null or
 * objects from another root. RefreshMember and UpdateMember move the four columns between a
 * DataRow and an object array. UpdateWithChildCollections persists new or checked-out objects
 * through Update, and property reads go through OnAccess.
 */
using System;
using System.ComponentModel;
using System.Collections.Specialized;
using System.Data;
using System.Data.SqlTypes;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerAPI.Server;
using AlnoLix.Tools;
using ZalneZa.Common.Application;

namespace AlnoLix.Tree 
{
	/// <summary>
	/// Object: AuthorizationSettingValue 
	/// </summary>
	public class AuthorizationSettingValue : DataObjectBase
	{
		#region Member variables
		internal const string CLASSNAME  = "AuthorizationSettingValue";
		internal const string OBJECT_TYPE= "AuthorizationSettingValue";
		internal const bool OBJECTGROUP_SSO = false;
		#region Members
		/// <summary>
		/// Each Property_* accessor exposes the matching MEMBER_* column name used by
		/// RefreshMember, UpdateMember and DataMembers.
		/// </summary>
		public static  string Property_ID { get { return MEMBER_ID; }} 
		internal const string MEMBER_ID = "ID";
		private global::ZalneZa.Common.ObjectId _id;
		public static  string Property_IDSetting { get { return MEMBER_IDSETTING; }} 
		internal const string MEMBER_IDSETTING = "IDSetting";
		public static  string Property_IDAuthorizationObject { get { return MEMBER_IDAUTHORIZATIONOBJECT; }} 
		internal const string MEMBER_IDAUTHORIZATIONOBJECT = "IDAuthorizationObject";
		public static  string Property_Value { get { return MEMBER_VALUE; }} 
		internal const string MEMBER_VALUE = "Value";
		#endregion
		#region Column Member Variables
		private System.Guid	   m_ID;
		private System.Guid	   m_IDSetting;
		private System.Guid	   m_IDAuthorizationObject;
		private string	   m_Value;
		#endregion
		#endregion
		#region Constructor
		/// <summary>
		/// Names the same four columns that RefreshMember reads and UpdateMember writes, so all
		/// three must change together.
		/// </summary>
		internal override StringCollection DataMembers()
		{
			return new StringCollection(){MEMBER_ID,MEMBER_IDSETTING,MEMBER_IDAUTHORIZATIONOBJECT,MEMBER_VALUE};
		}
		
		

		protected internal AuthorizationSettingValue( DataCollectionBase<AuthorizationSettingValue> Parent, bool ReadOnly):
		base(Parent, ReadOnly)
		{		
		}
		#endregion
		#region DataTable Properties
		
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

		#endregion
		#region Object Members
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
		
		

		#endregion
		#region IDataObject
		protected override bool MakeNameUnique()
		{
			return false;
		}

		/// <summary>
		/// base.Clear runs first, and the ID is kept while the other fields return to Guid.Empty or
		/// null.
		/// </summary>
		protected internal override void Clear()
		{
			base.Clear();
			m_IDSetting = System.Guid.Empty;
			m_IDAuthorizationObject = System.Guid.Empty;
			m_Value = null;
		}

		internal override bool SupportLazyLoading()
		{
		    return false;
		}
		
		/// <summary>
		/// IDAuthorizationObject is read without a DBNull check, so the column is expected to hold
		/// a value; only Value maps DBNull to null.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID	   = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDSetting	   = DWConvertion.ToGuid(dr[MEMBER_IDSETTING].ToString());
			m_IDAuthorizationObject	   = DWConvertion.ToGuid(dr[MEMBER_IDAUTHORIZATIONOBJECT].ToString());
			if (!(dr[MEMBER_VALUE] is System.DBNull))
			{
				m_Value	   = (string)dr[MEMBER_VALUE];
			}
			else
			{
				m_Value	   = null;
			}
		}

		/// <summary>
		/// Fields land at the positions given by dt.Columns.IndexOf. m_IDAuthorizationObject is
		/// written as is, so Guid.Empty is stored as a Guid value and not as DBNull.
		/// </summary>
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDSETTING)] = m_IDSetting;
			arr[dt.Columns.IndexOf(MEMBER_IDAUTHORIZATIONOBJECT)] = m_IDAuthorizationObject;
			arr[dt.Columns.IndexOf(MEMBER_VALUE)] = m_Value;
		}
		protected override void UpdateMemberFinished()
		{
		}

		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			if (refresh || !IsValid)
			{
			}
		}

		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
		   
		}
		/// <summary>
		/// Only a valid object that is checked out or new is written. The result is false only when
		/// Update returns false; every other case reports true.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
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
		#endregion
		#region Factory Methods
		#endregion
		#region Properties and Methods
		public System.Guid ID
		{
			get
			{
				return m_ID;
			}
		}
		public global::ZalneZa.Common.ObjectId Oid
		{
			get
			{
			    // Built from m_ID on the first read and cached in _id, so a later ID change
			    // through Identification(Guid) does not reach Oid.
			    return _id ?? (_id = new global::ZalneZa.Common.ObjectId(m_ID)); 
			}
		}
		
		
		public AuthorizationSettingValueHistories History
		{
			get
			{
				// A new history collection is created on every read, not cached.
				AuthorizationSettingValueHistories child = Root().Factory.CreateAuthorizationSettingValueHistories(Root(), this);
				return child;
			}
		}
		

		public System.Guid SettingID
		{
			get
			{
				return m_IDSetting;
			}

			internal set
			{
				m_IDSetting = value;
			}
		}
		public Setting Setting
		{
			get
			{
				OnAccess();
				// The root cache is tried first. On a miss, a collection filtered on the
				// upper-case ID is loaded and indexed by that ID. An empty ID throws
				// EmptyMemberPropertyException.
				if (m_IDSetting != System.Guid.Empty)
				{	
					ITreeBase result = Root().Cache.GetObject(m_IDSetting);
					if (result is Setting)
					{
						return (Setting)result;
					}
					else
					{
                        Settings DCSetting = Root().Factory.CreateSettings(null, IsReadOnly);
						DCSetting.Init(WC_PREFIX + "ID='" + m_IDSetting.ToString().ToUpper()+ "'");
						return (Setting)DCSetting[m_IDSetting];
					}
				}
				else
				{
					throw new EmptyMemberPropertyException(ObjectType(),Identification(),"Setting");
				}
			}
			set
			{
            	// OnAccess runs only when the root allows it. If CanChange(true) refuses, the
            	// value is dropped without SetChanged.
            	if (Root().AllowSetterToRefreshMember)
            	{
            		OnAccess();
            	}
				if (CanChange(true))
				{
					if(value != null)
					{
						// A setting from another root throws InconsistentMemberPropertyException
						// carrying both roots' CosID values, and null throws
						// DWCoreEmptyArgumentException.
						if (ReferenceEquals(Root(), value.Root()))
						{
							m_IDSetting = value.Identification();
						}
						else
						{
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
						}
					}
					else
					{
					    throw new DWCoreEmptyArgumentException("Setting");
					}
					SetChanged();
				}
			}
		}

		/// <summary>
		/// The internal setter writes the field directly, bypassing CanChange and SetChanged.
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
		public AuthorizationObject AuthorizationObject
		{
			get
			{
				OnAccess();
				if (m_IDAuthorizationObject != System.Guid.Empty)
				{	
					ITreeBase result = Root().Cache.GetObject(m_IDAuthorizationObject);
					if (result is AuthorizationObject)
					{
						return (AuthorizationObject)result;
					}
					else
					{
                        AuthorizationObjects DCAuthorizationObject = Root().Factory.CreateAuthorizationObjects(null, IsReadOnly);
						DCAuthorizationObject.Init(WC_PREFIX + "ID='" + m_IDAuthorizationObject.ToString().ToUpper()+ "'");
						return (AuthorizationObject)DCAuthorizationObject[m_IDAuthorizationObject];
					}
				}
				else
				{
					// Unlike the optional reference on the user-setting types, an empty
					// authorization object ID is an error here.
					throw new EmptyMemberPropertyException(ObjectType(),Identification(),"AuthorizationObject");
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
					// Follows the same null and root rules as the Setting setter.
					if(value != null)
					{
						if (ReferenceEquals(Root(), value.Root()))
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
		public string Value
		{
			get
			{
				OnAccess();
				return m_Value;
			}
			set
			{
            	if (Root().AllowSetterToRefreshMember)
            	{
            		OnAccess();
            	}
				// Any string, including null, is stored when CanChange allows.
				if (CanChange(true))
				{
					m_Value = value;
					SetChanged();
				}
			}
		}


		#endregion		
	}

}
