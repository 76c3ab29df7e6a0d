/*
 * Maps one row that links a role to a setting, and holds that setting's string value, onto a
 * DataObjectBase tree object. RefreshMember copies the columns into the fields, and UpdateMember
 * writes them back by column name, using the same MEMBER_ names that DataMembers lists. A setter
 * calls OnAccess only when the root allows it, assigns only when CanChange(true) passes, and then
 * calls SetChanged. Role and Setting are looked up in the root's cache first; otherwise they come
 * from a one-item collection filtered on the stored Guid.
 */
using System;
using System.ComponentModel;
using System.Data;

using ZalneZa.Common;
using ZalneZa.Common.Application;

using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
  public class ModelRoleSetting : DataObjectBase
  {
    internal const String CLASSNAME = "ModelRoleSetting";

    /// <summary>
    /// ObjectType and ObjectName both return this value, so the reported object type differs from
    /// CLASSNAME.
    /// </summary>
    internal const String OBJECT_TYPE = "ProjectOrModelRoleSetting";
    internal const bool OBJECTGROUP_SSO = false;

    internal const String MEMBER_ID = "ID";
    internal const String MEMBER_IDROLE = "IDRole";
    internal const String MEMBER_IDSETTING = "IDSetting";
    internal const String MEMBER_VALUE = "Value";
    
    #region Fields

    //Identification
    private ObjectId _id;
    private Guid m_ID;

    private Guid m_IDRole;
    private Guid m_IDSetting = Guid.Empty;
    private String m_Value;
    #endregion

    #region MemberProperties

    public static System.String Property_ID
    {
      get
      {
        return MEMBER_ID;
      }
    }

    public static System.String Property_IDRole
    {
      get
      {
        return MEMBER_IDROLE;
      }
    }

    public static System.String Property_IDSetting
    {
      get
      {
        return MEMBER_IDSETTING;
      }
    }

    public static System.String Property_Value
    {
      get
      {
        return MEMBER_VALUE;
      }
    }
    #endregion

    #region DataObjectBase implementation

    /// <summary>
    /// These are the columns that RefreshMember reads and UpdateMember writes. A new column has to
    /// be added in all three places.
    /// </summary>
    internal override System.Collections.Specialized.StringCollection DataMembers()
    {
      return new System.Collections.Specialized.StringCollection { MEMBER_ID, MEMBER_IDROLE,
  MEMBER_IDSETTING, MEMBER_VALUE };
    }

    protected internal ModelRoleSetting(DataCollectionBase<ModelRoleSetting> Parent, bool ReadOnly)
      : base(Parent, ReadOnly)
    {
    }

    public override Guid Identification()
    {
      return m_ID;
    }

    internal override void Identification(Guid ID)
    {
      m_ID = ID;
    }

    internal override String IdentificationColumn()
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

    public override String IdentificationName()
    {
      return "";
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
      if (ID == Guid.Empty)
      {
      }
    }

    protected override bool MakeNameUnique()
    {
      return false;
    }

    protected internal override void Clear()
    {
      base.Clear();

      m_IDRole = Guid.Empty;
      m_IDSetting = Guid.Empty;
      m_Value = null;
    }

    internal override bool SupportLazyLoading()
    {
      return false;
    }

    /// <summary>
    /// The ID columns go through ToString before ToGuid. Value is cast to String, and a DBNull
    /// Value becomes null instead of failing the cast.
    /// </summary>
    internal override void RefreshMember(DataRow dr)
    {
      m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
      m_IDRole = DWConvertion.ToGuid(dr[MEMBER_IDROLE].ToString());
      m_IDSetting = DWConvertion.ToGuid(dr[MEMBER_IDSETTING].ToString());
      if (!(dr[MEMBER_VALUE] is DBNull))
      {
        m_Value = (String) dr[MEMBER_VALUE];
      }
      else
      {
        m_Value = null;
      }
    }

    /// <summary>
    /// Each field goes to its column's index in dt, so the array follows the table schema, not the
    /// order of DataMembers. IndexOf gives -1 for a missing column, and storing at that index
    /// throws.
    /// </summary>
    protected override void UpdateMember(DataTable dt, ref object[] arr)
    {
      arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
      arr[dt.Columns.IndexOf(MEMBER_IDROLE)] = m_IDRole;
      arr[dt.Columns.IndexOf(MEMBER_IDSETTING)] = m_IDSetting;
      arr[dt.Columns.IndexOf(MEMBER_VALUE)] = m_Value;
    }

    protected override void UpdateMemberFinished()
    {
    }

    protected override void LoadLazy(DataRow dr, bool refresh)
    {
      if (!IsValid)
      {
      }
    }

    protected override void FreeUnchangedLazyProperties(bool recursive)
    {
    }

    /// <summary>
    /// Calls Update only when the object is valid and is either checked out or new. It returns
    /// false only if that Update fails; an invalid object, or one neither checked out nor new,
    /// returns true without writing.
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

    #region Public properties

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
        // Built from m_ID on first read and then kept, so a later Identification(Guid) call does
        // not change an ObjectId already created.
        return _id ?? (_id = new ObjectId(m_ID));
      }
    }

    public ModelRoleSettingHistories History
    {
      get
      {
        // Every read asks the factory for a new history collection for this object; nothing is
        // cached here.
        ModelRoleSettingHistories retVal = Root().Factory.CreateModelRoleSettingHistories(Root(), this);

        return retVal;
      }
    }

    public System.Guid IDRole
    {
      get
      {
        OnAccess();

        return m_IDRole;
      }
      set
      {
        if (Root().AllowSetterToRefreshMember) 
        {
          OnAccess();
        }

        if (CanChange(true))
        {
          m_IDRole = value;

          // Once the new role ID is stored, Role resolves it. If that role exists and its
          // ModelRoleSettings collection is not this object's Parent, the object moves into that
          // collection so it follows its new role.
          if (Role != null)
          {
            if (!Parent.Equals(Role.ModelRoleSettings))
            {
              ApplicationContext.Log.Debug(GetType(), 101, "ModelRoleSetting {0} is changing Parent to {1}", Identification(), Role.Identification());
              this.Parent = Role.ModelRoleSettings;
            }
          }
          SetChanged();
        }
      }
    }

    public ModelRole Role
    {
      get
      {
        // An empty role ID gives null here, whereas the Setting getter throws when its ID is
        // empty.
        if (m_IDRole != Guid.Empty)
        {
          ModelRole cachedObject = Root().Cache.GetObject(m_IDRole) as ModelRole;
          if (cachedObject != null)
          {
            return cachedObject;
          }

          ModelRoles ModelRoleColl = Root().Factory.CreateModelRoles(null, IsReadOnly);
          // Loads a collection limited to one ID, using a where clause built from WC_PREFIX and
          // the Guid's upper-case text, then returns the item with that Guid.
          ModelRoleColl.Init(WC_PREFIX + "ID='" + m_IDRole.ToString().ToUpper() + "'");
          
          return ModelRoleColl[m_IDRole];
        }
        else
        {
          return null;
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

        if (m_IDSetting != Guid.Empty)
        {
          Setting cachedObject = Root().Cache.GetObject(m_IDSetting) as Setting;
          if (cachedObject != null)
          {
            return cachedObject;
          }

          Settings SettingColl = Root().Factory.CreateSettings(null, IsReadOnly);
          SettingColl.Init(WC_PREFIX + "ID='" + m_IDSetting.ToString().ToUpper() + "'");
          
          return SettingColl[m_IDSetting];
        }
        else
        {
          // A setting link is required: reading Setting while its ID is empty throws
          // EmptyMemberPropertyException instead of returning null.
          throw new EmptyMemberPropertyException(ObjectType(), Identification(), "Setting");
        }
      }
      [EditorBrowsable(EditorBrowsableState.Never)]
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
            // Only a setting from the same root can be linked. One from another root throws with
            // both roots' CosID values, and null throws DWCoreEmptyArgumentException.
            if (Root() == value.Root())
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

    public System.String Value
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
