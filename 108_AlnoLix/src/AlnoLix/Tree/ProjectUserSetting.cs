/*
 * Maps one row holding a setting value for a project or model, optionally scoped to an
 * authorization object, to an object and back through RefreshMember and UpdateMember. It has no
 * lazy columns and no child collections, so the lazy-loading overrides do no work and the child
 * update only writes the record itself. Referenced objects are resolved by stored ID through the
 * root cache with a one-row query as fallback; the setting reference is required and its accessors
 * throw when it is missing, while the authorization object is optional and stored as Guid.Empty
 * when absent.
 */
using System;
using System.Xml.Serialization;
using System.Data;
using System.ServiceModel;

using System.Web;
using System.Web.Services;
using System.Configuration;

using System.Collections.Specialized;

using ZalneZa.Common;
using ZalneZa.Common.Application;

using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree{
public class ProjectUserSetting: DataObjectBase
{
	
	#region Class constants
	
	internal const string CLASSNAME  = "ProjectUserSetting";
	/// <summary>
	/// The object type string differs from the class name; ObjectType and ObjectName both return
	/// it.
	/// </summary>
	internal const string OBJECT_TYPE = "ProjectOrModelUserSetting";
	internal const bool   OBJECTGROUP_SSO = false;
	
	internal const string MEMBER_ID  = "ID";
	internal const string MEMBER_IDPROJECTORMODEL = "IDProjectOrModel";
	internal const string MEMBER_IDAUTHORIZATIONOBJECT = "IDAuthorizationObject";
	internal const string MEMBER_IDSETTING = "IDSetting";
	internal const string MEMBER_VALUE = "Value";
	#endregion
	private ObjectId _id;
	private Guid m_ID;
	private Guid m_IDProjectOrModel;
	private Guid m_IDAuthorizationObject;
	private Guid m_IDSetting;
	private string m_Value;
	#region Property names explicitely declared for external use
	public static string Property_ID { get{return MEMBER_ID;} }
	public static string Property_IDProjectOrModel { get{return MEMBER_IDPROJECTORMODEL;} }
	public static string Property_IDAuthorizationObject { get{return MEMBER_IDAUTHORIZATIONOBJECT;} }
	public static string Property_IDSetting { get{return MEMBER_IDSETTING;} }
	public static string Property_Value { get{return MEMBER_VALUE;} }
	#endregion

	internal override StringCollection DataMembers()
	{
		return new StringCollection(){ MEMBER_ID, MEMBER_IDPROJECTORMODEL, MEMBER_IDAUTHORIZATIONOBJECT, MEMBER_IDSETTING, MEMBER_VALUE};
	}
				
	protected internal ProjectUserSetting(DataCollectionBase<ProjectUserSetting> Parent,bool ReadOnly) : base(Parent, ReadOnly){}
	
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
	
	/// <summary>
	/// The record has no name column, so its identification name is always the empty string.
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
	}
	
	protected override bool MakeNameUnique()
	{
		return false;
	}
		
	/// <summary>
	/// Only the reference IDs and the value are cleared in this override; m_ID is left as it is.
	/// </summary>
	protected internal override void Clear()
	{
		base.Clear();
		m_IDProjectOrModel = Guid.Empty;
		m_IDAuthorizationObject = Guid.Empty;
		m_IDSetting = Guid.Empty;
		m_Value = null;
	}

	/// <summary>
	/// Every column is read in RefreshMember, which is why LoadLazy and FreeUnchangedLazyProperties
	/// have no work to do.
	/// </summary>
	internal override bool SupportLazyLoading()
	{
		return false;
	}
	
	/// <summary>
	/// IDProjectOrModel and IDSetting are converted without a DBNull check, while a DBNull
	/// IDAuthorizationObject becomes Guid.Empty and a DBNull Value becomes null.
	/// </summary>
	internal override void RefreshMember(DataRow dr)
	{	
		m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
		m_IDProjectOrModel = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTORMODEL].ToString());
		if(!(dr[MEMBER_IDAUTHORIZATIONOBJECT] is DBNull))
			m_IDAuthorizationObject = DWConvertion.ToGuid(dr[MEMBER_IDAUTHORIZATIONOBJECT].ToString());
		else
			m_IDAuthorizationObject = Guid.Empty;

		m_IDSetting = DWConvertion.ToGuid(dr[MEMBER_IDSETTING].ToString());
		if(!(dr[MEMBER_VALUE] is DBNull))
			m_Value = (string)dr[MEMBER_VALUE];
		else
			m_Value = null;

	}

	/// <summary>
	/// Guid.Empty for the authorization object is written as DBNull.Value, mirroring RefreshMember;
	/// the project or model ID and the setting ID are written as they are.
	/// </summary>
	protected override void UpdateMember(DataTable dt, ref object[] arr)
	{
		arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
		arr[dt.Columns.IndexOf(MEMBER_IDPROJECTORMODEL)] = m_IDProjectOrModel;
		if(m_IDAuthorizationObject == Guid.Empty)
			arr[dt.Columns.IndexOf(MEMBER_IDAUTHORIZATIONOBJECT)] = DBNull.Value;
		else
			arr[dt.Columns.IndexOf(MEMBER_IDAUTHORIZATIONOBJECT)] = m_IDAuthorizationObject;

		arr[dt.Columns.IndexOf(MEMBER_IDSETTING)] = m_IDSetting;
		arr[dt.Columns.IndexOf(MEMBER_VALUE)] = m_Value;
	}

	protected override void UpdateMemberFinished()
	{
	}

	protected override void LoadLazy(DataRow dr, bool refresh)
	{
		bool v = IsValid;
	}

	protected override void FreeUnchangedLazyProperties(bool recursive)
	{	
	}
	
	/// <summary>
	/// With no child collections the recursive flag has no effect; the record is written only when
	/// valid and either checked out or new.
	/// </summary>
	internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
	{
		if(IsValid)
		{
			if(IsCheckedout || IsNew)
			{
				if(!Update(throwException))
					return false;
			}
		}
		return true;
	}

	public Guid ID	
	{ 
		get{return m_ID;}
	}

	public ObjectId Oid
	{
		get
		{
			if (this._id == null)
			{
				this._id = new ObjectId(this.m_ID);
			}
			return this._id;
		}
	}

	public ProjectUserSettingHistories History
	{
		get
		{
			ProjectUserSettingHistories h = this.Root().Factory.CreateProjectUserSettingHistories(this.Root(), this);
			return h;
		}
	}

	public Guid IDProjectOrModel
	{
		get
		{
			OnAccess();
			return m_IDProjectOrModel;
		}
		// After storing the ID, moves the record into the ProjectUserSettings collection of the
		// project the ID resolves to, if that collection is not already its parent; an unresolved
		// ID is stored without moving the record.
		set
		{
			if(this.Root().AllowSetterToRefreshMember)
				OnAccess();

			if(CanChange(true))
			{
				m_IDProjectOrModel = value;
				if (this.ProjectOrModel != null)
				{
					if(!this.Parent.Equals(this.ProjectOrModel.ProjectUserSettings))
					{
						ApplicationContext.Log.Debug(GetType(), 101, "ProjectUserSetting {0} is changing Parent to {1}", Identification(), this.ProjectOrModel.Identification());
						Parent = this.ProjectOrModel.ProjectUserSettings;
					}
				}
				SetChanged();
			}
		}
	}


	/// <summary>
	/// Resolves the ID only as a Project: the cache entry is used when it is one, otherwise a
	/// Projects collection filtered on the upper-cased ID is queried; an empty ID gives null.
	/// </summary>
	public Project ProjectOrModel
	{
		get
		{
			if(m_IDProjectOrModel != Guid.Empty)
			{
				ITreeBase tbase = this.Root().Cache.GetObject(m_IDProjectOrModel);
				if(tbase is Project)
					return (Project)tbase;
				else
				{
					Projects col = this.Root().Factory.CreateProjects(null,IsReadOnly);
					col.Init(WC_PREFIX + "ID='" + m_IDProjectOrModel.ToString().ToUpper() + "'");			
					return col[m_IDProjectOrModel];
				}
			}
			else
				return null;
		}
	}


	public Guid AuthorizationObjectID
	{
		get
		{
			return m_IDAuthorizationObject;
		}
		// The internal setters here and on SettingID assign the ID without the CanChange check or
		// SetChanged call.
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
			if(m_IDAuthorizationObject != Guid.Empty)
			{
				ITreeBase tbase = this.Root().Cache.GetObject(m_IDAuthorizationObject);
				if(tbase is AuthorizationObject)
					return (AuthorizationObject)tbase;
				else
				{
					AuthorizationObjects col = this.Root().Factory.CreateAuthorizationObjects(null,IsReadOnly);
					col.Init(WC_PREFIX + "ID='" + m_IDAuthorizationObject.ToString().ToUpper() + "'");			
					return col[m_IDAuthorizationObject];
				}
			}
			else
				return null;
		}
		set
		{
			if(this.Root().AllowSetterToRefreshMember)
				OnAccess();

			// A null value or another root's object clears the reference to Guid.Empty instead of
			// throwing, unlike the Setting setter.
			if(CanChange(true))
			{
				if(value != null)
				{
					if(this.Root() == value.Root())
						m_IDAuthorizationObject = value.Identification();
					else
						m_IDAuthorizationObject = Guid.Empty;
				}
				else
					m_IDAuthorizationObject = Guid.Empty;
				SetChanged();
			}
		}
	}

	public Guid SettingID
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

	/// <summary>
	/// Unlike the optional authorization object, an empty setting ID makes the getter throw
	/// EmptyMemberPropertyException instead of returning null.
	/// </summary>
	public Setting Setting
	{
		get
		{
			OnAccess();
			if(m_IDSetting != Guid.Empty)
			{
				ITreeBase tbase = this.Root().Cache.GetObject(m_IDSetting);
				if(tbase is Setting)
					return (Setting)tbase;
				else
				{
					Settings col = this.Root().Factory.CreateSettings(null,IsReadOnly);
					col.Init(WC_PREFIX + "ID='" + m_IDSetting.ToString().ToUpper() + "'");			
					return col[m_IDSetting];
				}
			}
			else
				throw new EmptyMemberPropertyException(ObjectType(), Identification(), "Setting");
		}
		set
		{
			if(this.Root().AllowSetterToRefreshMember)
				OnAccess();

			// Null throws DWCoreEmptyArgumentException and an object from another root throws
			// InconsistentMemberPropertyException with both roots' CosID; in both cases the field
			// keeps its value and SetChanged is not reached.
			if(CanChange(true))
			{
				if(value != null)
				{
					if(this.Root() == value.Root())
						m_IDSetting = value.Identification();
					else
						throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), this.Root().CosID, value.Root().CosID);
				}
				else
					throw new DWCoreEmptyArgumentException("Setting");
				SetChanged();
			}
		}
	}

	/// <summary>
	/// Held as a string with null allowed; UpdateMember passes a null value on to the column array
	/// as null.
	/// </summary>
	public string Value
	{
		get
		{
			OnAccess();
			return m_Value;
		}
		set
		{
			if(this.Root().AllowSetterToRefreshMember)
				OnAccess();

			if(CanChange(true))
			{
				m_Value = value;
				SetChanged();
			}
		}
	}

}}
