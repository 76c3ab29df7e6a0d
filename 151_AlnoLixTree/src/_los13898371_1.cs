/*
 * Maps single history rows for model rules, rule groups, role settings and roles onto read-only
 * objects. In each class RefreshMember copies the columns of a DataRow into private fields. A
 * DBNull becomes null for strings and Guid.Empty for Guid keys, and it calls SetNull on the
 * BoolValue, IntValue and DoubleValue wrappers. Every public getter first checks the inherited
 * Loaded flag and calls GetMembers while it is false, then returns its field, so reading any
 * property can start a load. The classes share no state, and each instance is built with its
 * parent DataObjectBase, which goes straight to HistoryBase.
 */
using System;
using System.Data;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
    /// <summary>
    /// Holds one stored version of a model rule. Strings, Guid keys and the AleaStyle flag each get
    /// their own empty marker when a column is DBNull.
    /// </summary>
    public class ModelRuleHistory : HistoryBase
    {
        /// <summary>This is a key property (Primary key for the table.)</summary>
        private System.Guid m_ID;
        /// <summary>Foreign key for Model (Model)</summary>
        private System.Guid m_IDModel;
        private string m_Name;
        private string m_Description;
        private bool m_IsAccelerator;
        private string m_Target;
        private string m_Formula;
        /// <summary>
        /// Created once with the field and kept for the object's life: RefreshMember sets Value or
        /// calls SetNull on this same instance and never assigns a new one.
        /// </summary>
        private BoolValue m_AleaStyle = new BoolValue(BoolValue.DefaultValue, false);
        /// <summary>Optional Foreign key to ProjectCommand. Use for Accelerator.</summary>
        private System.Guid m_IDProjectCommand;
        private string m_CellType;
        /// <summary>Foreign key to the ModelRuleGroup table.</summary>
        private System.Guid m_IDModelRuleGroup;
        /// <summary>
        /// Internal, so instances can only be made from inside this assembly.
        /// </summary>
        internal ModelRuleHistory(DataObjectBase Parent) : base(Parent)
        {
        }
        /// <summary>
        /// Fills every field from one history row. ID, IDModel and Name are read without a DBNull
        /// test, so the row must carry values there; a DBNull Name fails the string cast with
        /// InvalidCastException. Every optional column resets its field when it is DBNull, so a
        /// refresh from a sparser row never keeps values left from an earlier row.
        /// </summary>
        internal override void RefreshMember(System.Data.DataRow dr)
        {
            m_ID = DWConvertion.ToGuid(dr["ID"]);
            m_IDModel = DWConvertion.ToGuid(dr["IDModel"]);
            m_Name = (string)(dr["Name"]);
            if (!(dr["Description"] is System.DBNull))
            {
                m_Description = (string)(dr["Description"]);
            }
            else
            {
                m_Description = null;
            }
            // IsAccelerator is converted with no DBNull check, unlike the optional columns after
            // it.
            m_IsAccelerator = DWConvertion.ToBoolean(dr["IsAccelerator"]);
            if (!(dr["Target"] is System.DBNull))
            {
                m_Target = (string)(dr["Target"]);
            }
            else
            {
                m_Target = null;
            }
            if (!(dr["Formula"] is System.DBNull))
            {
                m_Formula = (string)(dr["Formula"]);
            }
            else
            {
                m_Formula = null;
            }
            // A DBNull AleaStyle calls SetNull on the wrapper, so the missing value is not stored
            // as false.
            if (!(dr["AleaStyle"] is System.DBNull))
            {
                m_AleaStyle.Value = DWConvertion.ToBoolean(dr["AleaStyle"]);
            }
            else
            {
                m_AleaStyle.SetNull();
            }
            if (!(dr["IDProjectCommand"] is System.DBNull))
            {
                // A missing key becomes Guid.Empty, so callers test against Guid.Empty and not
                // null. After this, a stored Guid.Empty and a DBNull look the same.
                m_IDProjectCommand = DWConvertion.ToGuid(dr["IDProjectCommand"]);
            }
            else
            {
                m_IDProjectCommand = System.Guid.Empty;
            }
            if (!(dr["CellType"] is System.DBNull))
            {
                m_CellType = (string)(dr["CellType"]);
            }
            else
            {
                m_CellType = null;
            }
            if (!(dr["IDModelRuleGroup"] is System.DBNull))
            {
                m_IDModelRuleGroup = DWConvertion.ToGuid(dr["IDModelRuleGroup"]);
            }
            else
            {
                m_IDModelRuleGroup = System.Guid.Empty;
            }
        }
        /// <summary>This is a key property (Primary key for the table.)</summary>
        public System.Guid ID
        {
            get
            {
                // This guard is repeated in every getter: while Loaded is false the inherited
                // GetMembers runs first, so the first property read on a new object starts that
                // call.
                if (!(this.Loaded))
                {
                    this.GetMembers();
                }
                return m_ID;
            }
        }
        /// <summary>Foreign key for Model (Model)</summary>
        public System.Guid IDModel
        {
            get
            {
                if (!(this.Loaded))
                {
                    this.GetMembers();
                }
                return m_IDModel;
            }
        }
        public string Name
        {
            get
            {
                if (!(this.Loaded))
                {
                    this.GetMembers();
                }
                return m_Name;
            }
        }
        public string Description
        {
            get
            {
                if (!(this.Loaded))
                {
                    this.GetMembers();
                }
                return m_Description;
            }
        }
        public bool IsAccelerator
        {
            get
            {
                if (!(this.Loaded))
                {
                    this.GetMembers();
                }
                return m_IsAccelerator;
            }
        }
        public string Target
        {
            get
            {
                if (!(this.Loaded))
                {
                    this.GetMembers();
                }
                return m_Target;
            }
        }
        public string Formula
        {
            get
            {
                if (!(this.Loaded))
                {
                    this.GetMembers();
                }
                return m_Formula;
            }
        }
        public BoolValue AleaStyle
        {
            get
            {
                if (!(this.Loaded))
                {
                    this.GetMembers();
                }
                // Returns the wrapper field itself, so a missing AleaStyle shows through the
                // wrapper's null state and not through a null reference.
                return m_AleaStyle;
            }
        }
        /// <summary>Optional Foreign key to ProjectCommand. Use for Accelerator.</summary>
        public System.Guid IDProjectCommand
        {
            get
            {
                if (!(this.Loaded))
                {
                    this.GetMembers();
                }
                return m_IDProjectCommand;
            }
        }
        public string CellType
        {
            get
            {
                if (!(this.Loaded))
                {
                    this.GetMembers();
                }
                return m_CellType;
            }
        }
        /// <summary>Foreign key to the ModelRuleGroup table.</summary>
        public System.Guid IDModelRuleGroup
        {
            get
            {
                if (!(this.Loaded))
                {
                    this.GetMembers();
                }
                return m_IDModelRuleGroup;
            }
        }
    }

}

namespace AlnoLix.Tree
{
    /// <summary>
    /// Stored version of one rule group, with an optional ordinal and an optional parent key.
    /// </summary>
    public class ModelRuleGroupHistory : HistoryBase
    {
        /// <summary>This is a key property (Primary key for the table.)</summary>
        private System.Guid m_ID;
        /// <summary>Foreign key for Model (Model)</summary>
        private System.Guid m_IDModel;
        private string m_Name;
        private string m_Description;
        /// <summary>
        /// Ordinal wrapper that is reused across refreshes, in the same way as AleaStyle in the
        /// rule history.
        /// </summary>
        private IntValue m_Ordinal = new IntValue(IntValue.DefaultValue, false);
        /// <summary>Self reference Foreign key. May be Empty Guid</summary>
        private System.Guid m_IDParentRuleGroup;
        internal ModelRuleGroupHistory(DataObjectBase Parent) : base(Parent)
        {
        }
        internal override void RefreshMember(System.Data.DataRow dr)
        {
            m_ID = DWConvertion.ToGuid(dr["ID"]);
            m_IDModel = DWConvertion.ToGuid(dr["IDModel"]);
            // Name, like ID and IDModel, must be present; a DBNull here throws from the cast.
            m_Name = (string)(dr["Name"]);
            if (!(dr["Description"] is System.DBNull))
            {
                m_Description = (string)(dr["Description"]);
            }
            else
            {
                m_Description = null;
            }
            if (!(dr["Ordinal"] is System.DBNull))
            {
                // Convert.ToInt32 accepts any numeric column type. A long of 5 becomes 5, a
                // decimal 2.5 rounds to even and gives 2, and a value past Int32.MaxValue throws
                // OverflowException.
                m_Ordinal.Value = System.Convert.ToInt32(dr["Ordinal"]);
            }
            else
            {
                m_Ordinal.SetNull();
            }
            if (!(dr["IDParentRuleGroup"] is System.DBNull))
            {
                m_IDParentRuleGroup = DWConvertion.ToGuid(dr["IDParentRuleGroup"]);
            }
            else
            {
                // A group whose parent column is DBNull reads back as Guid.Empty.
                m_IDParentRuleGroup = System.Guid.Empty;
            }
        }
        /// <summary>This is a key property (Primary key for the table.)</summary>
        public System.Guid ID
        {
            get
            {
                if (!(this.Loaded))
                {
                    this.GetMembers();
                }
                return m_ID;
            }
        }
        /// <summary>Foreign key for Model (Model)</summary>
        public System.Guid IDModel
        {
            get
            {
                if (!(this.Loaded))
                {
                    this.GetMembers();
                }
                return m_IDModel;
            }
        }
        public string Name
        {
            get
            {
                if (!(this.Loaded))
                {
                    this.GetMembers();
                }
                return m_Name;
            }
        }
        public string Description
        {
            get
            {
                if (!(this.Loaded))
                {
                    this.GetMembers();
                }
                return m_Description;
            }
        }
        public IntValue Ordinal
        {
            get
            {
                if (!(this.Loaded))
                {
                    this.GetMembers();
                }
                return m_Ordinal;
            }
        }
        /// <summary>Self reference Foreign key. May be Empty Guid</summary>
        public System.Guid IDParentRuleGroup
        {
            get
            {
                if (!(this.Loaded))
                {
                    this.GetMembers();
                }
                return m_IDParentRuleGroup;
            }
        }
    }

}

namespace AlnoLix.Tree
{
    /// <summary>
    /// Stored version of one role's value for one setting, linked through IDRole and IDSetting.
    /// </summary>
    public class ModelRoleSettingHistory : HistoryBase
    {
        /// <summary>This is a key property (Primary key for the table.)</summary>
        private System.Guid m_ID;
        private System.Guid m_IDRole;
        private System.Guid m_IDSetting;
        private string m_Value;
        internal ModelRoleSettingHistory(DataObjectBase Parent) : base(Parent)
        {
        }
        internal override void RefreshMember(System.Data.DataRow dr)
        {
            // ID, IDRole and IDSetting are required. Only Value may be DBNull, and then it reads
            // back as null, not as an empty string.
            m_ID = DWConvertion.ToGuid(dr["ID"]);
            m_IDRole = DWConvertion.ToGuid(dr["IDRole"]);
            m_IDSetting = DWConvertion.ToGuid(dr["IDSetting"]);
            if (!(dr["Value"] is System.DBNull))
            {
                m_Value = (string)(dr["Value"]);
            }
            else
            {
                m_Value = null;
            }
        }
        /// <summary>This is a key property (Primary key for the table.)</summary>
        public System.Guid ID
        {
            get
            {
                if (!(this.Loaded))
                {
                    this.GetMembers();
                }
                return m_ID;
            }
        }
        public System.Guid IDRole
        {
            get
            {
                if (!(this.Loaded))
                {
                    this.GetMembers();
                }
                return m_IDRole;
            }
        }
        public System.Guid IDSetting
        {
            get
            {
                if (!(this.Loaded))
                {
                    this.GetMembers();
                }
                return m_IDSetting;
            }
        }
        public string Value
        {
            get
            {
                if (!(this.Loaded))
                {
                    this.GetMembers();
                }
                return m_Value;
            }
        }
    }

}

namespace AlnoLix.Tree
{
    /// <summary>Représente Role</summary>
    public class ModelRoleHistory : HistoryBase
    {
        private Guid m_ID;
        private Guid m_IDProjectOrModel;
        private string m_Name;
        private string m_Description;
        /// <summary>
        /// Reused across refreshes; SetNull marks a row with no ChildOrder.
        /// </summary>
        private DoubleValue m_ChildOrder = new DoubleValue(DoubleValue.DefaultValue, false);
        
        internal ModelRoleHistory(DataObjectBase Parent) : base(Parent)
        {
        }
        
        /// <summary>
        /// Follows the same pattern as the other history classes: Name must be present, while
        /// Description and ChildOrder may be DBNull.
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {
            m_ID = DWConvertion.ToGuid(dr["ID"]);
            m_IDProjectOrModel = DWConvertion.ToGuid(dr["IDProjectOrModel"]);
            m_Name = (string)(dr["Name"]);
            // Written as a comparison with false, but it is the same test as in the other classes:
            // only a non-DBNull value is cast.
            if ((dr["Description"] is DBNull) == false)
            {
                m_Description = (string)(dr["Description"]);
            }
            else
            {
                m_Description = null;
            }
            if ((dr["ChildOrder"] is DBNull) == false)
            {
                m_ChildOrder.Value = Convert.ToDouble(dr["ChildOrder"]);
            }
            else
            {
                m_ChildOrder.SetNull();
            }
        }
        
        public Guid ID
        {
            get
            {
                if (this.Loaded == false)
                {
                    this.GetMembers();
                }
                return m_ID;
            }
        }
        
        public Guid IDProjectOrModel
        {
            get
            {
                if (this.Loaded == false)
                {
                    this.GetMembers();
                }
                return m_IDProjectOrModel;
            }
        }
        
        public string Name
        {
            get
            {
                if (this.Loaded == false)
                {
                    this.GetMembers();
                }
                return m_Name;
            }
        }
        
        public string Description
        {
            get
            {
                if (this.Loaded == false)
                {
                    this.GetMembers();
                }
                return m_Description;
            }
        }
        
        public DoubleValue ChildOrder
        {
            get
            {
                if (this.Loaded == false)
                {
                    this.GetMembers();
                }
                // Returns the wrapper itself, so a missing ChildOrder shows through its null state
                // and not as 0.
                return m_ChildOrder;
            }
        }
    }
}
