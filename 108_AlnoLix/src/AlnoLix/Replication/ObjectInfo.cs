/*
 * Turns rows of replication metadata into read-only descriptors: the objects and their tables, the
 * references between objects, child objects, extended properties and unique-field groups. It also
 * defines a holder for the per-object data sets and the event arguments used for progress and
 * external-data notifications. Each descriptor constructor copies named columns out of a DataRow.
 * Required columns are cast directly, while optional ones are checked for DBNull and left null
 * when empty. ObjectUniqueInfo is the only type that changes after construction: it collects field
 * names from further rows through AddField. ObjectRecords has no rows of its own; it only holds
 * DataSets that callers assign, and frees them in Close.
 */
using System;
using System.Collections.Generic;
using System.Data;
using AlnoLix.Tools;

namespace AlnoLix.Replication
{
    /// <summary>
    /// 复制对像
    /// </summary>
    internal class ObjectInfo
    {
        /// <summary>
        /// 类型-映射类型，可以复制外键关系（包括递归类型）
        /// </summary>
        private const String OBJECTTYPE_MAP = "Map";
        /// <summary>
        /// 类型-对象类型，可以做为外键类型使用
        /// </summary>
        private const String OBJECTTYPE_OBJECT = "Object";
        /// <summary>
        /// 类型-普通类型，不包含外键
        /// </summary>
        private const String OBJECTTYPE_TYPE = "Type";
        /// <summary>
        /// 类型-架构
        /// </summary>
        private const String OBJECTTYPE_SCHEMA = "Schema";
        /// <summary>
        /// 类型-架构映射
        /// </summary>
        private const String OBJECTTYPE_SCHEMAMAP = "Schema Map";
        /// <summary>
        /// 类型-储存对像
        /// </summary>
        private const String OBJECTTYPE_STORE = "Store";

        /// <summary>
        /// 事务表主键
        /// </summary>
        private string m_IDObject;
        /// <summary>
        /// 对像名称
        /// </summary>
        private string m_Object;
        /// <summary>
        /// 内容（V）表的主键
        /// </summary>
        private string m_PKField;

        /// <summary>
        /// 事务表信息
        /// </summary>
        private string m_Table;
        /// <summary>
        /// 取标记为只读的数据表
        /// </summary>
        private string m_TableO;
        /// <summary>
        /// 取取消标记的数据表
        /// </summary>
        private string m_TableX;
        /// <summary>
        /// 取目标端事务数据的表
        /// </summary>
        private string m_TableH;
        /// <summary>
        /// 取源端同的事务数据的表
        /// </summary>
        private string m_TableY;

        /// <summary>
        /// 类型
        /// </summary>
        private string m_ObjectType;
        /// <summary>
        /// 关系表：M2M型
        /// </summary>
        private string m_CombTable;
        /// <summary>
        /// 关系字段，M2M型
        /// </summary>
        private string m_CombField;

        /// <summary>
        /// A null row leaves every field null. Otherwise ObjName, TabName, FieldName and ObjectType
        /// are cast straight to String, so a DBNull or non-string value in any of them throws
        /// InvalidCastException. The four extra table names and the two Comb columns may be DBNull.
        /// </summary>
        public ObjectInfo(DataRow objectInfo)
        {
            if (objectInfo != null)
            {
                // IDObjType goes through ToString rather than a cast, so a Guid or numeric column
                // is accepted as well as text. Upper-casing makes IDObject comparable as text
                // whatever case the source used.
                m_IDObject = objectInfo["IDObjType"].ToString().ToUpper();
                
                m_Object = (String)objectInfo["ObjName"];
                
                m_Table = (String)objectInfo["TabName"];
                // Each extra table name is optional: when its column is DBNull the field stays
                // null, and TableO, TableX, TableH or TableY then returns null.
                if (objectInfo["TabOName"] != DBNull.Value)
                {
                    m_TableO = (String)objectInfo["TabOName"]; ;
                }
                if (objectInfo["TabXName"] != DBNull.Value)
                {
                    m_TableX = (String)objectInfo["TabXName"]; ;
                }
                if (objectInfo["TabHName"] != DBNull.Value)
                {
                    m_TableH = (String)objectInfo["TabHName"]; ;
                }
                if (objectInfo["TabYName"] != DBNull.Value)
                {
                    m_TableY = (String)objectInfo["TabYName"]; ;
                }
                m_PKField = (String)objectInfo["FieldName"];
                m_ObjectType = (String)objectInfo["ObjectType"];
                // CombTable and CombField are filled only when present, so CombTable and CombField
                // return null for objects without a relation table.
                if (objectInfo["CombTable"] != DBNull.Value)
                {
                    m_CombTable = (String)objectInfo["CombTable"];
                }
                if (objectInfo["CombField"] != DBNull.Value)
                {
                    m_CombField = (String)objectInfo["CombField"];
                }
            }
        }

        #region Property
        public string IDObject
        {
            get
            {
                return m_IDObject;
            }
        }
        public string ObjectName
        {
            get
            {
                return m_Object;
            }
        }
        public string CombTable
        {
            get
            {
                return m_CombTable;
            }
        }
        public string CombField
        {
            get
            {
                return m_CombField;
            }
        }
        public string ObjectType
        {
            get
            {
                return m_ObjectType;
            }
        }
        public string PrimaryField
        {
            get
            {
                return m_PKField;
            }
        }
        public string Table
        {
            get
            {
                return m_Table;
            }
        }
        /// <summary>
        /// Null whenever TabOName was DBNull; the same holds for TableX, TableH and TableY with
        /// their own columns.
        /// </summary>
        public string TableO
        {
            get
            {
                return m_TableO;
            }
        }
        public string TableX
        {
            get
            {
                return m_TableX;
            }
        }
        public string TableH
        {
            get
            {
                return m_TableH;
            }
        }
        public string TableY
        {
            get
            {
                return m_TableY;
            }
        }
        /// <summary>
        /// Decides by ObjectType first and then by ObjectName. Only "Object" and "Map" can return
        /// true, and "Type", "Schema", "Schema Map", "Store", null or any other value return false.
        /// For example, ObjectType "Object" with name "Customer" gives true, with name "Setting"
        /// gives false, and ObjectType "Map" with name "SsoRole" gives false.
        /// </summary>
        public bool IsChangeableObject
        {
            get
            {
                bool isChangeable = false;
                // A switch on a string is an ordinal, case-sensitive match, so "object" or "map"
                // in lower case fall to the default branch.
                switch (ObjectType)
                {
                    //只有对象才可能发生改变
                    case OBJECTTYPE_OBJECT:
                        // An Object is changeable unless its name equals one of six listed names
                        // exactly, or unless it starts with "Sso". The equality checks are
                        // case-sensitive.
                        isChangeable = ObjectName != "XMLType"
                                       && ObjectName != "Setting"
                                       && ObjectName != "Permission"
                                       && ObjectName != "AuthorizationObject"
                                       && ObjectName != "RepositoryRole"
                                       && ObjectName != "DatabaseProvider"
                        && !ObjectName.StartsWith("Sso");   //新的ACM不复制
                        break;
                    // This literal equals OBJECTTYPE_MAP. For maps only the "Sso" prefix excludes
                    // an entry, so names such as "Setting" are still changeable here.
                    case "Map":
                        isChangeable = !ObjectName.StartsWith("Sso");   //新的ACM不复制
                        break;
                    default:
                        isChangeable = false;
                        break;
                }
                return isChangeable;
            }
        }
        #endregion
    }

    /// <summary>
    /// 对象引用
    /// </summary>
    /// <remarks>
    /// 数据具有严格的对像依赖关系，不同的依赖关系，复制过程不一样
    /// 例如复制：
    /// 库存需求管理方案/成套需求规则
    /// 需要先复制“库存需求管理方案”,然后才能复制“成套需求规则”
    /// </remarks>
    internal class ObjectRefInfo
    {
        /// <summary>
        /// 所属对象
        /// </summary>
        private string m_Object;
        /// <summary>
        /// 所属字段
        /// </summary>
        private string m_Field;
        /// <summary>
        /// Set from the PK column: true only when that column holds exactly the string "1".
        /// </summary>
        private bool m_IsPK;
        /// <summary>
        /// Set from the IsParent column by the same exact "1" test.
        /// </summary>
        private bool m_IsParent;
        /// <summary>
        /// 关联字段
        /// </summary>
        private string m_RefField;

        /// <summary>
        /// Table that holds the referenced object's data, copied from RefTableName.
        /// </summary>
        private string m_RefTable;
        /// <summary>
        /// 关联对象
        /// </summary>
        private string m_RefObject;

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="objectRefInfo"></param>
        /// <remarks></remarks>
        public ObjectRefInfo(DataRow objectRefInfo)
        {
            // Every column here is required and cast to String, including PK and IsParent. A
            // DBNull or a numeric column there throws InvalidCastException. A null row leaves the
            // names null and both flags false.
            if (objectRefInfo != null)
            {
                this.m_Object = (String)objectRefInfo["ObjName"];
                this.m_Field = (String)objectRefInfo["FieldName"];
                this.m_RefField = (String)objectRefInfo["RefFieldName"];
                this.m_RefTable = (String)objectRefInfo["RefTableName"];
                this.m_RefObject = (String)objectRefInfo["RefObjName"];
                // Any value other than "1", such as "0", "Y" or "true", yields false.
                m_IsPK =(string)objectRefInfo["PK"]=="1";
                this.m_IsParent = (String)objectRefInfo["IsParent"] == "1";
            }
        }
        #region Property
        /// <summary>
        /// 所属对象
        /// </summary>
        public string ObjectName
        {
            get
            {
                return m_Object;
            }
        }
        /// <summary>
        /// 所属字段
        /// </summary>
        public string FieldName
        {
            get
            {
                return m_Field;
            }
        }

        /// <summary>
        /// 关联字段是否为父对像
        /// 如果存储用户与角色之间的关系，则：
        /// 用户对角色为父对像，角色对用户为子对像
        /// </summary>
        public bool IsParent
        {
            get
            {
                return m_IsParent;
            }
        }


        /// <summary>
        /// 关联字段是否为主键
        /// 参照与当前对象的主键
        /// </summary>
        public bool IsPK
        {
            get
            {
                return m_IsPK;
            }
        }
        /// <summary>
        /// 关联对象
        /// </summary>
        public string RefObjectName
        {
            get
            {
                return m_RefObject;
            }
        }
        /// <summary>
        /// 关联对象事务
        /// </summary>
        public string RefTableName
        {
            get
            {
                return m_RefTable;
            }
        }
        /// <summary>
        /// 关联字段
        /// </summary>
        public string RefFieldName
        {
            get
            {
                return m_RefField;
            }
        }
        #endregion
    }

    /// <summary>
    /// 子对象
    /// </summary>
    internal class ObjectChildInfo
    {
        /// <summary>
        /// 父对象
        /// </summary>
        private string m_Object;
        /// <summary>
        /// 排序字段
        /// </summary>
        private int m_Order;
        /// <summary>
        /// 子对象名称
        /// </summary>
        private string m_ChildObject;
        /// <summary>
        /// 子对像引用主对象主键在子对象中的字段名称
        /// </summary>
        private string m_ChildPKField;

        /// <summary>
        /// ObjName, ChildFieldName and ChildObjName are cast to String. SortOrder goes through
        /// Convert.ToInt32, so a decimal or string column also works; for example a decimal 2
        /// becomes 2. A null row leaves Order at 0.
        /// </summary>
        public ObjectChildInfo(DataRow childinfo)
        {
            if (childinfo != null)
            {
                this.m_Object = (String)childinfo["ObjName"];
                this.m_ChildPKField = (String)childinfo["ChildFieldName"];
                this.m_ChildObject = (String)childinfo["ChildObjName"];
                this.m_Order = Convert.ToInt32(childinfo["SortOrder"]);
            }
        }
        #region Property
        /// <summary>
        /// 父对象
        /// </summary>
        public string ObjectName
        {
            get
            {
                return m_Object;
            }
        }
        /// <summary>
        /// 子对象名称
        /// </summary>
        public string ChildObjectName
        {
            get
            {
                return m_ChildObject;
            }
        }
        /// <summary>
        /// 子对像引用主对象主键在子对象中的字段名称
        /// </summary>
        public string ChildPKField
        {
            get
            {
                return m_ChildPKField;
            }
        }
        /// <summary>
        /// 排序字段
        /// </summary>
        public int Order
        {
            get
            {
                return m_Order;
            }
        }
        #endregion
    }


    /// <summary>
    /// 事务数据
    /// </summary>
    /// <remarks>
    /// 增加数据表相应数据，减少相应处理
    /// </remarks>
    internal class ObjectRecords
    {
        //事务表数据
        private DataSet table;
        //标志为只读数据（删除）集合
        private DataSet tableO;
        //标志为已取消（后端复制不存在，前端存在）数据（删除）集合
        private DataSet tableX;
        //目标端存在相同主键数据（更新）集合
        private DataSet tableH;
        //源端存在相同主键数据
        //（目的端可能被YY把数据删除）
        private DataSet tableY;
        //主对像类型
        private string objectType;

        /// <summary>
        /// All five DataSets and ObjectType start null and are supplied only through the property
        /// setters.
        /// </summary>
        public ObjectRecords()
        {

        }

        /// <summary>
        /// Clears and then disposes every set that was assigned, and skips any that are null. The
        /// fields keep their references afterwards, so the getters go on returning the cleared,
        /// disposed sets.
        /// </summary>
        public void Close()
        {
            if (table != null)
            {
                table.Clear();
                table.Dispose();
            }
            if (tableO != null)
            {
                tableO.Clear();
                tableO.Dispose();
            }
            if (tableX != null)
            {
                tableX.Clear();
                tableX.Dispose();
            }
            if (tableH != null)
            {
                tableH.Clear();
                tableH.Dispose();
            }
            if (tableY != null)
            {
                tableY.Clear();
                tableY.Dispose();
            }
        }

        /// <summary>
        /// Free text with no check against the OBJECTTYPE values used by ObjectInfo.
        /// </summary>
        public string ObjectType
        {
            get
            {
                return objectType;
            }
            set
            {
                objectType = value;
            }
        }

        /// <summary>
        /// A setter only replaces the reference. A set it overwrites is not cleared or disposed,
        /// because Close reaches only the sets held at the time it runs. The same holds for the
        /// four setters below.
        /// </summary>
        public DataSet Table
        {
            get
            {
                return table;
            }
            set
            {
                table = value;
            }
        }

        public DataSet TableO
        {
            get
            {
                return tableO;
            }
            set
            {
                tableO = value;
            }
        }

        public DataSet TableX
        {
            get
            {
                return tableX;
            }
            set
            {
                tableX = value;
            }
        }

        public DataSet TableH
        {
            get
            {
                return tableH;
            }
            set
            {
                tableH = value;
            }
        }

        public DataSet TableY
        {
            get
            {
                return tableY;
            }
            set
            {
                tableY = value;
            }
        }
    }

    /// <summary>
    /// 扩展属性对像
    /// </summary>
    internal class ObjectExtPropInfo
    {
        /// <summary>
        /// 对象ID
        /// </summary>
        private string m_IDObject;
        /// <summary>
        /// 对像名称
        /// </summary>
        private string m_ObjectName;
        /// <summary>
        /// 扩展属性名称
        /// </summary>
        private string m_ExtPropName;
        /// <summary>
        /// 扩展属性描述
        /// </summary>
        private string m_ExtPropDescription;
        /// <summary>
        /// 扩展属生成字段名称
        /// </summary>
        private string m_ExtFieldName;
        /// <summary>
        /// 扩展属生成字段描述
        /// </summary>
        private string m_ExtFieldDescription;
        /// <summary>
        /// Null when the DefaultValue column was DBNull.
        /// </summary>
        private string m_DefaultValue;
        /// <summary>
        /// Required; cast straight from DataTypeName.
        /// </summary>
        private string m_DataTypeName;

        /// <summary>
        /// IDObjType, ObjName, ExtPropName, ExtFieldName and DataTypeName are required. The two
        /// description columns and DefaultValue may be DBNull and then leave their fields null. A
        /// null row leaves everything null.
        /// </summary>
        public ObjectExtPropInfo(DataRow extPropInfo)
        {
            if (extPropInfo != null)
            {
                // Read with ToString and upper-cased just as in ObjectInfo, so IDObject values
                // from both classes can be compared as text.
                this.m_IDObject = extPropInfo["IDObjType"].ToString().ToUpper();
                this.m_ObjectName =(String) extPropInfo["ObjName"];
                this.m_ExtPropName = (String)extPropInfo["ExtPropName"];
                if (extPropInfo["ExtPropDescription"] != DBNull.Value)
                {
                    this.m_ExtPropDescription = (String)extPropInfo["ExtPropDescription"];
                }
                this.m_ExtFieldName = (String)extPropInfo["ExtFieldName"];
                if (extPropInfo["ExtFieldDescription"] != DBNull.Value)
                {
                    this.m_ExtFieldDescription = (String)extPropInfo["ExtFieldDescription"];
                }
                if (extPropInfo["DefaultValue"] != DBNull.Value)
                {
                    this.m_DefaultValue = (String)extPropInfo["DefaultValue"];
                }
                this.m_DataTypeName = (String)extPropInfo["DataTypeName"];

            }
        }

        #region Property
        /// <summary>
        /// ObjType系统表主键
        /// </summary>
        public string IDObject
        {
            get
            {
                return m_IDObject;
            }
        }
        /// <summary>
        /// 对像名称
        /// </summary>
        public string ObjectName
        {
            get
            {
                return m_ObjectName;
            }
        }
        /// <summary>
        /// 扩展属性名称
        /// </summary>
        public string ExtPropName
        {
            get
            {
                return m_ExtPropName;
            }
        }
        /// <summary>
        /// 扩展属性描述
        /// </summary>
        public string ExtPropDescription
        {
            get
            {
                return m_ExtPropDescription;
            }
        }
        /// <summary>
        /// 扩展属生成字段名称
        /// </summary>
        public string ExtFieldName
        {
            get
            {
                return m_ExtFieldName;
            }
        }
        /// <summary>
        /// 扩展属生成字段描述
        /// </summary>
        public string ExtFieldDescription
        {
            get
            {
                return m_ExtFieldDescription;
            }
        }
        public string DefaultValue
        {
            get { return m_DefaultValue; }
        }

        public string DataTypeName
        {
            get { return m_DataTypeName; }
        }

        #endregion
    }

    /// <summary>
    /// 独立性
    /// </summary>
    internal class ObjectUniqueInfo
    {
        /// <summary>
        /// Object that owns the unique group, taken from ObjName of the first row.
        /// </summary>
        private string m_Object;
        private string m_TableName;
        /// <summary>
        /// Which flag column, U1, U2 or U3, decides whether a row's field belongs to this group.
        /// </summary>
        private int m_Order;
        /// <summary>
        /// Created at declaration, so Fields is never null, even when the constructor row is null.
        /// </summary>
        private List<string> m_Fields = new List<string>();

        /// <summary>
        /// The constructor row also goes through AddField. Its field is recorded only if that row's
        /// own U flag for this order is true, so a group can start with no fields. With a null row,
        /// Order stays 0 and no later row can ever be added.
        /// </summary>
        public ObjectUniqueInfo(DataRow childinfo,int Order)
        {
            if (childinfo != null)
            {
                this.m_Object = (String)childinfo["ObjName"];
                this.m_TableName = (String)childinfo["TableName"];
                this.m_Order = Order;
                AddField(childinfo);
            }
        }

        /// <summary>
        /// Returns true only when the row is non-null, is flagged for this group's order and names
        /// a field not already in the list. For example, with order 1: a row for "Code" with U1 set
        /// adds it and returns true. The same row again returns false because it is a duplicate. A
        /// row for "Name" with only U2 set returns false.
        /// </summary>
        public bool AddField(DataRow childinfo)
        {
            if (childinfo != null && IsOrder(childinfo, m_Order))
            {
                // FieldName is cast to String, so a DBNull there throws once the order test has
                // passed.
                string field = (String)childinfo["FieldName"];
                if (!m_Fields.Contains(field))
                {
                    m_Fields.Add(field);
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Maps Order 1, 2 or 3 to column U1, U2 or U3. Any other order leaves o null and returns
        /// false without reading the row.
        /// </summary>
        public static bool IsOrder(DataRow childinfo, int Order)
        {
            if (childinfo != null)
            {
                object o = null;
                switch (Order)
                {
                    case 1:
                        o = childinfo["U1"];
                        break;
                    case 2:
                        o = childinfo["U2"];
                        break;
                    case 3:
                        o = childinfo["U3"];
                        break;
                }
                // A DBNull flag counts as not set. Any other value is passed to
                // DWConvertion.ToBoolean, and that result decides membership.
                if (o != null && !(o is System.DBNull))
                {
                    return DWConvertion.ToBoolean(o);
                }
            }
            return false;
        }


        #region Property
        /// <summary>
        /// 父对象
        /// </summary>
        public string ObjectName
        {
            get
            {
                return m_Object;
            }
        }
        public string TableName
        {
            get
            {
                return m_TableName;
            }
        }
        public List<string> Fields
        {
            get
            {
                return m_Fields;
            }
        }
        /// <summary>
        /// 排序字段
        /// </summary>
        public int Order
        {
            get
            {
                return m_Order;
            }
        }
        #endregion


    }


    /// <summary>
    /// 复制进度事务
    /// </summary>
    public class TransferProgressEventArgs : EventArgs
    {
        /// <summary>
        /// Position reached so far, passed through unchanged.
        /// </summary>
        private int m_Current;
        /// <summary>
        /// Upper bound for Current as supplied by the caller; it is not checked against Current.
        /// </summary>
        private int m_Max;
        /// <summary>
        /// Tells which ProgressArea the Current and Max values refer to.
        /// </summary>
        private ProgressArea m_Type;

        /// <summary>
        /// Values are stored as given, so any range check on current and max is up to whoever
        /// raises the event.
        /// </summary>
        public TransferProgressEventArgs(ProgressArea type, int current, int max)
        {
            m_Type = type;
            m_Current = current;
            m_Max = max;
        }
        public ProgressArea ProgressType { get { return m_Type; } }
        public int Current { get { return m_Current; } }
        public int Max { get { return m_Max; } }
    }

    /// <summary>
    /// 处理关联数据（如文件）方法
    /// </summary>
    public class ProcessExternalDataEventArgs : EventArgs
    {
        /// <summary>
        /// Free-text tag that tells a handler how to interpret ExternalData.
        /// </summary>
        private string m_ExternalDataType;  //数据类型
        /// <summary>
        /// Held as object and returned as-is. The handler must cast it according to
        /// ExternalDataType.
        /// </summary>
        private object m_ExternalData;      //数据

        public ProcessExternalDataEventArgs(string externalDataType, object externalData)
        {
            m_ExternalDataType = externalDataType;
            m_ExternalData = externalData;
        }
        public string ExternalDataType { get { return m_ExternalDataType; } }
        public object ExternalData { get { return m_ExternalData; } }
    }
}
