/*
 * Represents one user-setting row tied to an ApplicationPlanning parent, with a required setting
 * reference, an optional authorization-object reference and a string value. RefreshMember fills
 * the private fields from a DataRow, and UpdateMember writes them back into an object array laid
 * out by the table's columns. Public setters act only when CanChange(true) allows and then call
 * SetChanged. UpdateWithChildCollections later persists the object through Update. Reference
 * properties resolve their stored IDs first through the root cache and otherwise by loading a
 * collection filtered on that ID.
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
	/// Object: ProjectOrModelUserSetting 
	/// </summary>
	public class ApplicationPlanningUserSetting : DataObjectBase
	{
		#region Member variables
		internal const string CLASSNAME  = "ApplicationPlanningUserSetting";
		internal const string OBJECT_TYPE= "ProjectOrModelUserSetting"; 		
		internal const bool OBJECTGROUP_SSO = false;
		#region Members
		/// <summary>
		/// Each Property_* accessor exposes the matching MEMBER_* column name, which RefreshMember,
		/// UpdateMember and DataMembers use to address columns.
		/// </summary>
		public static  string Property_ID { get { return MEMBER_ID; }} 
		internal const string MEMBER_ID = "ID";
		private global::ZalneZa.Common.ObjectId _id;
		public static  string Property_IDProjectOrModel { get { return MEMBER_IDPROJECTORMODEL; }} 
		internal const string MEMBER_IDPROJECTORMODEL = "IDProjectOrModel";
		public static  string Property_IDAuthorizationObject { get { return MEMBER_IDAUTHORIZATIONOBJECT; }} 
		internal const string MEMBER_IDAUTHORIZATIONOBJECT = "IDAuthorizationObject";
		public static  string Property_IDSetting { get { return MEMBER_IDSETTING; }} 
		internal const string MEMBER_IDSETTING = "IDSetting";
		public static  string Property_Value { get { return MEMBER_VALUE; }} 
		internal const string MEMBER_VALUE = "Value";
		#endregion
		#region Column Member Variables
		private System.Guid	   m_ID;
		private System.Guid	   m_IDProjectOrModel;
		private System.Guid	   m_IDAuthorizationObject;
		private System.Guid	   m_IDSetting;
		private string	   m_Value;
		#endregion
		#endregion
		#region Constructor
		/// <summary>
		/// Names the same five columns that RefreshMember reads and UpdateMember writes, so all
		/// three must change together when a column is added.
		/// </summary>
		internal override StringCollection DataMembers()
		{
			return new StringCollection(){MEMBER_ID,MEMBER_IDPROJECTORMODEL,MEMBER_IDAUTHORIZATIONOBJECT,MEMBER_IDSETTING,MEMBER_VALUE};
		}
		
		

		protected internal ApplicationPlanningUserSetting( DataCollectionBase<ApplicationPlanningUserSetting> Parent, bool ReadOnly):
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
		/// base.Clear runs first, and the ID is kept while the other four fields return to
		/// Guid.Empty or null.
		/// </summary>
		protected internal override void Clear()
		{
			base.Clear();
			m_IDProjectOrModel = System.Guid.Empty;
			m_IDAuthorizationObject = System.Guid.Empty;
			m_IDSetting = System.Guid.Empty;
			m_Value = null;
		}

		internal override bool SupportLazyLoading()
		{
		    return false;
		}
		
		/// <summary>
		/// Guid columns go through their string form into DWConvertion.ToGuid. A DBNull
		/// IDAuthorizationObject becomes Guid.Empty, mirroring UpdateMember, which writes
		/// Guid.Empty back as DBNull, and a DBNull Value becomes null.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID	   = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDProjectOrModel	   = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTORMODEL].ToString());
			if (!(dr[MEMBER_IDAUTHORIZATIONOBJECT] is System.DBNull))
			{
				m_IDAuthorizationObject	   = DWConvertion.ToGuid(dr[MEMBER_IDAUTHORIZATIONOBJECT].ToString());
			}
			else
			{
				m_IDAuthorizationObject	   = System.Guid.Empty;
			}
			m_IDSetting	   = DWConvertion.ToGuid(dr[MEMBER_IDSETTING].ToString());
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
		/// Positions come from dt.Columns.IndexOf, so a column missing from dt yields index -1 and
		/// the assignment throws IndexOutOfRangeException. An unset authorization object is stored
		/// as DBNull and reads back as Guid.Empty.
		/// </summary>
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDPROJECTORMODEL)] = m_IDProjectOrModel;
			if (m_IDAuthorizationObject == System.Guid.Empty)
			{
				arr[dt.Columns.IndexOf(MEMBER_IDAUTHORIZATIONOBJECT)] = System.DBNull.Value;
			}
			else
			{
				arr[dt.Columns.IndexOf(MEMBER_IDAUTHORIZATIONOBJECT)] = m_IDAuthorizationObject;
			}
			arr[dt.Columns.IndexOf(MEMBER_IDSETTING)] = m_IDSetting;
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
		/// Update returns false, and every other case, including an invalid object, reports true.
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
		
		
		public ApplicationPlanningUserSettingHistories History
		{
			get
			{
				// A new history collection is created through the factory on every read, so
				// repeated reads return separate instances.
				ApplicationPlanningUserSettingHistories child = Root().Factory.CreateApplicationPlanningUserSettingHistories(Root(), this);
				return child;
			}
		}
		

		public System.Guid IDProjectOrModel
		{
			get
			{
				OnAccess();
				return m_IDProjectOrModel;
			}
			set
			{
            	// OnAccess runs only when the root allows it. If CanChange(true) refuses, the
            	// assignment is dropped and SetChanged is not called.
            	if (Root().AllowSetterToRefreshMember)
            	{
            		OnAccess();
            	}
				if (CanChange(true))
				{
					m_IDProjectOrModel = value;
					// After the ID changes, ProjectOrModel resolves the new parent. If that
					// parent's ApplicationPlanningUserSettings collection is not the current
					// Parent, the move is logged and the object is reparented into it. An ID that
					// resolves to null leaves Parent as it is.
					if (ProjectOrModel != null && !(Parent.Equals(ProjectOrModel.ApplicationPlanningUserSettings)))
					{
						ApplicationContext.Log.Debug(GetType(), 101, "ApplicationPlanningUserSetting {0} is changing Parent to {1}", Identification(), ProjectOrModel.Identification());
						Parent= ProjectOrModel.ApplicationPlanningUserSettings;
					}
					SetChanged();
				}
			}
		}
		public ApplicationPlanning ProjectOrModel
		{
			get
			{
				// Guid.Empty yields null. Otherwise the root cache is tried first; on a miss, a
				// fresh collection is initialised with a where clause of the form ID='<upper-case
				// GUID>' and indexed by the same ID.
				if (m_IDProjectOrModel != System.Guid.Empty)
				{	
					ITreeBase result = Root().Cache.GetObject(m_IDProjectOrModel);
					if (result is ApplicationPlanning)
					{
						return (ApplicationPlanning)result;
					}
					else
					{
                        ApplicationPlannings DCProjectOrModel = Root().Factory.CreateApplicationPlannings(null, IsReadOnly);
						DCProjectOrModel.Init(WC_PREFIX + "ID='" + m_IDProjectOrModel.ToString().ToUpper()+ "'");
						return (ApplicationPlanning)DCProjectOrModel[m_IDProjectOrModel];
					}
				}
				return null;
			}
		}

		public System.Guid AuthorizationObjectID
		{
			get
			{
				return m_IDAuthorizationObject;
			}

			// The internal setters of AuthorizationObjectID and SettingID write the field
			// directly, without CanChange or SetChanged.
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
				return null;
			}
			set
			{
            	if (Root().AllowSetterToRefreshMember)
            	{
            		OnAccess();
            	}
				if (CanChange(true))
				{
					// A null value or one from a different root clears the reference to Guid.Empty
					// instead of throwing, unlike the Setting setter.
					if(value != null)
					{
						if (ReferenceEquals(Root(), value.Root()))
						{
							m_IDAuthorizationObject = value.Identification();
						}
						else
						{
							m_IDAuthorizationObject = System.Guid.Empty;
						}
					}
					else
					{
						m_IDAuthorizationObject = System.Guid.Empty;
					}
					SetChanged();
				}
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
				// The setting reference is required: an empty ID makes the getter throw
				// EmptyMemberPropertyException instead of returning null.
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
            	if (Root().AllowSetterToRefreshMember)
            	{
            		OnAccess();
            	}
				if (CanChange(true))
				{
					// Null throws DWCoreEmptyArgumentException and a setting from another root
					// throws InconsistentMemberPropertyException, so SetChanged runs only after a
					// valid assignment.
					if(value != null)
					{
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
