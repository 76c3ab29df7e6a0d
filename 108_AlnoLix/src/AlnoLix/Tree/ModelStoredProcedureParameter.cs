/*
 * Maps one parameter of a model stored procedure onto a DataObjectBase tree object. RefreshMember
 * copies a row's columns into the fields, and UpdateMember writes them back by column name; both
 * use the MEMBER_ names that DataMembers lists. A setter refreshes through OnAccess only if the
 * root allows it, assigns only when CanChange(true) passes, and then calls SetChanged. The data
 * type and the owning procedure are looked up in the root's cache first, otherwise loaded as a
 * one-item collection filtered on the stored Guid.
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
  public class ModelStoredProcedureParameter : DataObjectBase
  {
    internal const String CLASSNAME = "ModelStoredProcedureParameter";

    internal const String OBJECT_TYPE = "ModelStoredProcedureParameter";
    internal const bool OBJECTGROUP_SSO = false;

    internal const String MEMBER_ID = "ID";
    internal const String MEMBER_IDDATATYPE = "IDDataType";
    internal const String MEMBER_IDMODELSTOREDPROCEDURE = "IDModelStoredProcedure";
    internal const String MEMBER_NAME = "Name";
    internal const String MEMBER_DESCRIPTION = "Description";
    internal const String MEMBER_ORDINAL = "Ordinal";
    internal const String MEMBER_DIRECTION = "Direction";
    internal const String MEMBER_DEFAULTVALUE = "DefaultValue";
    
    #region Fields

    //Identification
    private ObjectId _id;
    private Guid m_ID;

    private Guid m_IDDataType;
    private Guid m_IDModelStoredProcedure;
    /// <summary>
    /// Name and DefaultValue start as empty strings while Description starts as null. Clear
    /// restores these same starting values.
    /// </summary>
    private String m_Name = "";
    private String m_Description;
    private int m_Ordinal;
    private int m_Direction;
    private String m_DefaultValue = "";
    #endregion

    #region MemberProperties

    public static System.String Property_ID
    {
      get
      {
        return MEMBER_ID;
      }
    }

    public static System.String Property_IDDataType
    {
      get
      {
        return MEMBER_IDDATATYPE;
      }
    }

    public static System.String Property_IDModelStoredProcedure
    {
      get
      {
        return MEMBER_IDMODELSTOREDPROCEDURE;
      }
    }

    public static System.String Property_Name
    {
      get
      {
        return MEMBER_NAME;
      }
    }

    public static System.String Property_Description
    {
      get
      {
        return MEMBER_DESCRIPTION;
      }
    }

    public static System.String Property_Ordinal
    {
      get
      {
        return MEMBER_ORDINAL;
      }
    }

    public static System.String Property_Direction
    {
      get
      {
        return MEMBER_DIRECTION;
      }
    }

    public static System.String Property_DefaultValue
    {
      get
      {
        return MEMBER_DEFAULTVALUE;
      }
    }
    #endregion

    #region DataObjectBase implementation

    /// <summary>
    /// Must stay in step with RefreshMember and UpdateMember, which read and write exactly these
    /// eight columns.
    /// </summary>
    internal override System.Collections.Specialized.StringCollection DataMembers()
    {
      return new System.Collections.Specialized.StringCollection { MEMBER_ID, MEMBER_IDDATATYPE,
  MEMBER_IDMODELSTOREDPROCEDURE, MEMBER_NAME, MEMBER_DESCRIPTION, MEMBER_ORDINAL, MEMBER_DIRECTION, MEMBER_DEFAULTVALUE };
    }

    protected internal ModelStoredProcedureParameter(DataCollectionBase<ModelStoredProcedureParameter> Parent, bool ReadOnly)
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

    /// <summary>
    /// This object is identified by its Name. As in the property getters, OnAccess is called before
    /// the field is read.
    /// </summary>
    public override String IdentificationName()
    {
      OnAccess();

      return m_Name;
    }

    public override String ObjectType()
    {
      return "ModelStoredProcedureParameter";
    }

    public static String ObjectName()
    {
      return "ModelStoredProcedureParameter";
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

    /// <summary>
    /// Resets every field except m_ID to its starting value. DefaultValue goes back to an empty
    /// string here, while RefreshMember sets it to null for DBNull.
    /// </summary>
    protected internal override void Clear()
    {
      base.Clear();

      m_IDDataType = Guid.Empty;
      m_IDModelStoredProcedure = Guid.Empty;
      m_Name = "";
      m_Description = null;
      m_Ordinal = 0;
      m_Direction = 0;
      m_DefaultValue = "";
    }

    internal override bool SupportLazyLoading()
    {
      return false;
    }

    internal override void RefreshMember(DataRow dr)
    {
      m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
      m_IDDataType = DWConvertion.ToGuid(dr[MEMBER_IDDATATYPE].ToString());
      m_IDModelStoredProcedure = DWConvertion.ToGuid(dr[MEMBER_IDMODELSTOREDPROCEDURE].ToString());
      // Name is cast directly and throws on DBNull. Description and DefaultValue accept
      // null.
      m_Name = (String) dr[MEMBER_NAME];
      if (!(dr[MEMBER_DESCRIPTION] is DBNull))
      {
        m_Description = (String) dr[MEMBER_DESCRIPTION];
      }
      else
      {
        m_Description = null;
      }
      // Ordinal and Direction are converted with Convert.ToInt32, which throws on DBNull, so both
      // columns must hold values.
      m_Ordinal = Convert.ToInt32(dr[MEMBER_ORDINAL]);
      m_Direction = Convert.ToInt32(dr[MEMBER_DIRECTION]);
      // A DBNull default value becomes null, not the empty string the field starts with. Code
      // reading DefaultValue can therefore meet either one when there is no default.
      if (!(dr[MEMBER_DEFAULTVALUE] is DBNull))
      {
        m_DefaultValue = (String) dr[MEMBER_DEFAULTVALUE];
      }
      else
      {
        m_DefaultValue = null;
      }
    }

    /// <summary>
    /// Puts each field at its column's index in dt. A null Description or DefaultValue goes into
    /// the array as null.
    /// </summary>
    protected override void UpdateMember(DataTable dt, ref object[] arr)
    {
      arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
      arr[dt.Columns.IndexOf(MEMBER_IDDATATYPE)] = m_IDDataType;
      arr[dt.Columns.IndexOf(MEMBER_IDMODELSTOREDPROCEDURE)] = m_IDModelStoredProcedure;
      arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
      arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
      arr[dt.Columns.IndexOf(MEMBER_ORDINAL)] = m_Ordinal;
      arr[dt.Columns.IndexOf(MEMBER_DIRECTION)] = m_Direction;
      arr[dt.Columns.IndexOf(MEMBER_DEFAULTVALUE)] = m_DefaultValue;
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
    /// Writes this object only when it is valid and is checked out or new. The result is false only
    /// when Update fails; any other case returns true without writing.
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
        // Created from m_ID on first read and kept afterwards, so a later Identification(Guid)
        // call does not change an ObjectId already handed out.
        return _id ?? (_id = new ObjectId(m_ID));
      }
    }

    public ModelStoredProcedureParameterHistories History
    {
      get
      {
        // Each read gets a new history collection from the factory; none is cached on this object.
        ModelStoredProcedureParameterHistories retVal = Root().Factory.CreateModelStoredProcedureParameterHistories(Root(), this);

        return retVal;
      }
    }

    public System.Guid DataTypeID
    {
      get
      {
        return m_IDDataType;
      }
      // Sets the data type ID directly, skipping the CanChange check and the SetChanged call that
      // the DataType setter makes.
      internal set
      {
        m_IDDataType = value;
      }
    }

    public DatabaseProviderDataType DataType
    {
      get
      {
        OnAccess();

        if (m_IDDataType != Guid.Empty)
        {
          DatabaseProviderDataType cachedObject = Root().Cache.GetObject(m_IDDataType) as DatabaseProviderDataType;
          if (cachedObject != null)
          {
            return cachedObject;
          }

          DatabaseProviderDataTypes DatabaseProviderDataTypeColl = Root().Factory.CreateDatabaseProviderDataTypes(null, IsReadOnly);
          // Loads a collection limited to one ID, using WC_PREFIX plus the Guid's upper-case text,
          // then picks the item with that Guid.
          DatabaseProviderDataTypeColl.Init(WC_PREFIX + "ID='" + m_IDDataType.ToString().ToUpper() + "'");
          
          return DatabaseProviderDataTypeColl[m_IDDataType];
        }
        else
        {
          // The data type is required: reading DataType while its ID is empty throws
          // EmptyMemberPropertyException instead of returning null.
          throw new EmptyMemberPropertyException(ObjectType(), Identification(), "DataType");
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
            // Only a data type from the same root is accepted. Another root throws with both CosID
            // values, and null throws DWCoreEmptyArgumentException.
            if (Root() == value.Root())
            {
              m_IDDataType = value.Identification();
            }
            else
            {
              throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
            }
          }
          else
          {
            throw new DWCoreEmptyArgumentException("DataType");
          }

          SetChanged();
        }
      }
    }

    /// <summary>
    /// The link to the owning procedure. Its getter calls OnAccess, unlike DataTypeID, which
    /// returns its field directly.
    /// </summary>
    public Guid IDModelStoredProcedure
    {
      get
      {
        OnAccess();

        return m_IDModelStoredProcedure;
      }
      set
      {
        if (Root().AllowSetterToRefreshMember) 
        {
          OnAccess();
        }

        if (CanChange(true))
        {
          m_IDModelStoredProcedure = value;

          // After the new ID is stored, the procedure is resolved. If its
          // ModelStoredProcedureParameters collection is not this object's Parent, the parameter
          // moves into that collection so it follows its new procedure.
          if (ModelStoredProcedure != null)
          {
            if (!Parent.Equals(ModelStoredProcedure.ModelStoredProcedureParameters))
            {
              ApplicationContext.Log.Debug(GetType(), 101, "ModelStoredProcedureParameter {0} is changing Parent to {1}", Identification(), ModelStoredProcedure.Identification());
              this.Parent = ModelStoredProcedure.ModelStoredProcedureParameters;
            }
          }
          SetChanged();
        }
      }
    }

    public ModelStoredProcedure ModelStoredProcedure
    {
      get
      {
        OnAccess();

        // An empty procedure ID gives null, so a parameter with no procedure is not reparented by
        // the setter above.
        if (m_IDModelStoredProcedure != Guid.Empty)
        {
          ModelStoredProcedure cachedObject = Root().Cache.GetObject(m_IDModelStoredProcedure) as ModelStoredProcedure;
          if (cachedObject != null)
          {
            return cachedObject;
          }

          ModelStoredProcedures ModelStoredProcedureColl = Root().Factory.CreateModelStoredProcedures(null, IsReadOnly);
          ModelStoredProcedureColl.Init(WC_PREFIX + "ID='" + m_IDModelStoredProcedure.ToString().ToUpper() + "'");
          
          return ModelStoredProcedureColl[m_IDModelStoredProcedure];
        }
        else
        {
          return null;
        }
      }
    }

    public System.String Name
    {
      get
      {
        OnAccess();

        return m_Name;
      }
      set
      {
        if (Root().AllowSetterToRefreshMember) 
        {
          OnAccess();
        }

        if (CanChange(true))
        {
          m_Name = value;
          SetChanged();
        }
      }
    }

    public System.String Description
    {
      get
      {
        OnAccess();

        return m_Description;
      }
      set
      {
        if (Root().AllowSetterToRefreshMember) 
        {
          OnAccess();
        }

        if (CanChange(true))
        {
          m_Description = value;
          SetChanged();
        }
      }
    }

    public System.Int32 Ordinal
    {
      get
      {
        OnAccess();

        return m_Ordinal;
      }
      set
      {
        if (Root().AllowSetterToRefreshMember) 
        {
          OnAccess();
        }
        
        if (CanChange(true))
        {
          m_Ordinal = value;
          SetChanged();
        }
      }
    }

    public System.Int32 Direction
    {
      get
      {
        OnAccess();

        return m_Direction;
      }
      set
      {
        if (Root().AllowSetterToRefreshMember) 
        {
          OnAccess();
        }
        
        if (CanChange(true))
        {
          // Any integer is accepted; no range check is made before SetChanged.
          m_Direction = value;
          SetChanged();
        }
      }
    }

    public System.String DefaultValue
    {
      get
      {
        OnAccess();

        return m_DefaultValue;
      }
      set
      {
        if (Root().AllowSetterToRefreshMember) 
        {
          OnAccess();
        }
        
        if (CanChange(true))
        {
          m_DefaultValue = value;
          SetChanged();
        }
      }
    }
    #endregion
  }
}
