/*
 * Maps one model rule row: identity, owning model, name, description, accelerator flag, target,
 * formula, style flag, optional project command, cell type and optional rule group. RefreshMember
 * loads every column except Formula, which is deferred. LoadLazy fills Formula, the Formula getter
 * triggers that load, and FreeUnchangedLazyProperties drops it again unless it was edited.
 * UpdateMember loads the deferred column before writing all fields into a row array, and maps
 * empty optional GUIDs and a null style flag to DBNull. Setters go through CanChange and
 * SetChanged, and changing IDModel can move the rule into the new model's ModelRules; rule
 * parameters form a child collection created on first read and refreshed, unloaded and saved with
 * the rule.
 */
namespace AlnoLix.Tree
{
    using System;
    using System.Collections.Specialized;
    using System.Data;
    using System.Diagnostics;
    using ZalneZa.Common;
    using ZalneZa.Common.Application;
    using AlnoLix.Tools;

    /// <summary>
    /// Object representing both table and object MODELRULE;
    /// </summary>
    public class ModelRule : DataObjectBase
    {
        /// <summary>
        /// Column names shared by DataMembers, RefreshMember, UpdateMember and LoadLazy; changing
        /// one changes which table column is read and written.
        /// </summary>
        internal const string CLASSNAME = "ModelRule";
        internal const string OBJECT_TYPE = "ModelRule";
        internal const bool OBJECTGROUP_SSO = false;
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_IDMODEL = "IDModel";
        internal const string MEMBER_NAME = "Name";
        internal const string MEMBER_DESCRIPTION = "Description";
        internal const string MEMBER_ISACCELERATOR = "IsAccelerator";
        internal const string MEMBER_TARGET = "Target";
        internal const string MEMBER_FORMULA = "Formula";
        internal const string MEMBER_ALEASTYLE = "AleaStyle";
        internal const string MEMBER_IDPROJECTCOMMAND = "IDProjectCommand";
        internal const string MEMBER_CELLTYPE = "CellType";
        internal const string MEMBER_IDMODELRULEGROUP = "IDModelRuleGroup";

        /// <summary>
        /// DataMembers property name that is used to reference member STR_ID
        /// </summary>
        public static string Property_ID
        {
            get
            {
                return MEMBER_ID;
            }
        }

        /// <summary>
        /// DataMembers property name that is used to reference member STR_IDMODEL
        /// </summary>
        public static string Property_IDModel
        {
            get
            {
                return MEMBER_IDMODEL;
            }
        }

        /// <summary>
        /// DataMembers property name that is used to reference member STR_NAME
        /// </summary>
        public static string Property_Name
        {
            get
            {
                return MEMBER_NAME;
            }
        }

        /// <summary>
        /// DataMembers property name that is used to reference member STR_DESCRIPTION
        /// </summary>
        public static string Property_Description
        {
            get
            {
                return MEMBER_DESCRIPTION;
            }
        }

        /// <summary>
        /// DataMembers property name that is used to reference member STR_ISACCELERATOR
        /// </summary>
        public static string Property_IsAccelerator
        {
            get
            {
                return MEMBER_ISACCELERATOR;
            }
        }

        /// <summary>
        /// DataMembers property name that is used to reference member STR_TARGET
        /// </summary>
        public static string Property_Target
        {
            get
            {
                return MEMBER_TARGET;
            }
        }

        /// <summary>
        /// DataMembers property name that is used to reference member STR_FORMULA
        /// </summary>
        public static string Property_Formula
        {
            get
            {
                return MEMBER_FORMULA;
            }
        }

        /// <summary>
        /// DataMembers property name that is used to reference member STR_ALEASTYLE
        /// </summary>
        public static string Property_AleaStyle
        {
            get
            {
                return MEMBER_ALEASTYLE;
            }
        }

        /// <summary>
        /// DataMembers property name that is used to reference member STR_IDPROJECTCOMMAND
        /// </summary>
        public static string Property_IDProjectCommand
        {
            get
            {
                return MEMBER_IDPROJECTCOMMAND;
            }
        }

        /// <summary>
        /// DataMembers property name that is used to reference member STR_CELLTYPE
        /// </summary>
        public static string Property_CellType
        {
            get
            {
                return MEMBER_CELLTYPE;
            }
        }

        /// <summary>
        /// DataMembers property name that is used to reference member STR_IDMODELRULEGROUP
        /// </summary>
        public static string Property_IDModelRuleGroup
        {
            get
            {
                return MEMBER_IDMODELRULEGROUP;
            }
        }

        /// <summary>
        /// Returns a list of all ModelRule members
        /// </summary>
        internal override StringCollection DataMembers()
        {
            // Includes Formula even though RefreshMember skips it, because UpdateMember and
            // LoadLazy handle that column.
            return new StringCollection()
            {
                MEMBER_ID,
                MEMBER_IDMODEL,
                MEMBER_NAME,
                MEMBER_DESCRIPTION,
                MEMBER_ISACCELERATOR,
                MEMBER_TARGET,
                MEMBER_FORMULA,
                MEMBER_ALEASTYLE,
                MEMBER_IDPROJECTCOMMAND,
                MEMBER_CELLTYPE,
                MEMBER_IDMODELRULEGROUP
            };
        }

        /// <summary>
        /// Caches the ObjectId wrapper that Oid builds on its first read.
        /// </summary>
        private ObjectId _id;
        private Guid m_ID;
        private Guid m_IDModel;
        /// <summary>
        /// Name starts as an empty string, and Clear resets it to empty rather than null.
        /// </summary>
        private string m_Name = "";
        private string m_Description;
        private bool m_IsAccelerator;
        private string m_Target;
        private string m_Formula;
        /// <summary>
        /// BoolValue lets the style column carry a null state, which RefreshMember and UpdateMember
        /// map to and from DBNull.
        /// </summary>
        private BoolValue m_AleaStyle = new BoolValue(BoolValue.DefaultValue, false);
        /// <summary>
        /// Guid.Empty means no command, and UpdateMember stores it as DBNull; m_IDModelRuleGroup
        /// follows the same rule.
        /// </summary>
        private Guid m_IDProjectCommand;
        private string m_CellType;
        private Guid m_IDModelRuleGroup;

        /// <summary>
        /// Stays null until ModelRuleParameters is first read on a rule with a non-empty ID.
        /// </summary>
        private ModelRuleParameters m_ModelRuleParameters;

        //--------------------------------------------------------
        protected internal ModelRule(DataCollectionBase<ModelRule> Parent, bool ReadOnly)
            : base(Parent, ReadOnly)
        {
        }

        //--------------------------------------------------------
        public override Guid Identification()
        {
            return m_ID;
        }

        //--------------------------------------------------------
        internal override void Identification(Guid ID)
        {
            m_ID = ID;
        }

        //--------------------------------------------------------
        internal override string IdentificationColumn()
        {
            return MEMBER_ID;
        }

        //--------------------------------------------------------
        internal override bool IsSsoMember()
        {
            return OBJECTGROUP_SSO;
        }

        //--------------------------------------------------------
        internal override bool MultipleParentType()
        {
            return true;
        }

        //--------------------------------------------------------
        public override string IdentificationName()
        {
            // Unlike ID and Identification(), the name goes through OnAccess before it is
            // returned.
            OnAccess();
            return this.m_Name;
        }

        //--------------------------------------------------------
        public override string ObjectType()
        {
            return OBJECT_TYPE;
        }

        //--------------------------------------------------------
        public static string ObjectName()
        {
            return OBJECT_TYPE;
        }

        protected override void RefreshCollections()
        {
            // A rule without an ID has no parameters to reload, and a parameter collection never
            // accessed is left alone.
            if (ID == Guid.Empty)
            {
                return;
            }
            if (this.m_ModelRuleParameters != null)
                this.m_ModelRuleParameters.ForceRefresh();
        }

        protected override bool MakeNameUnique()
        {
            return false;
        }

        protected internal override void Clear()
        {
            // base.Clear runs first; this override leaves m_ID as it is and resets the other
            // fields and the parameter collection.
            base.Clear();

            this.m_IDModel = Guid.Empty;
            this.m_Name = "";
            this.m_Description = null;
            this.m_IsAccelerator = false;
            this.m_Target = null;
            this.m_Formula = null;
            // Clearing also forgets whether Formula was loaded or edited, so the next Formula read
            // loads it again.
            this.m_Lazy_Formula = false;
            this.m_Changed_Formula = false;
            // The style flag is set to null in place rather than replaced with a new object.
            this.m_AleaStyle.SetNull();
            this.m_IDProjectCommand = Guid.Empty;
            this.m_CellType = null;
            this.m_IDModelRuleGroup = Guid.Empty;

            this.m_ModelRuleParameters = null;
        }


        internal override bool SupportLazyLoading()
        {
            // True because Formula is loaded separately from the other columns.
            return true;
        }


        /// <summary>
        /// Formula is not read here; LoadLazy loads it separately.
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {
            this.m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            this.m_IDModel = DWConvertion.ToGuid(dr[MEMBER_IDMODEL].ToString());
            // Name is cast without a DBNull check, so that column must hold a string.
            this.m_Name = (string)dr[MEMBER_NAME];
            if (!(dr[MEMBER_DESCRIPTION] is System.DBNull))
            {
                this.m_Description = (string)dr[MEMBER_DESCRIPTION];
            }
            else
            {
                this.m_Description = null;
            }

            // IsAccelerator goes through DWConvertion.ToBoolean with no DBNull branch.
            this.m_IsAccelerator = DWConvertion.ToBoolean(dr[MEMBER_ISACCELERATOR]);
            if (!(dr[MEMBER_TARGET] is System.DBNull))
            {
                this.m_Target = (string)dr[MEMBER_TARGET];
            }
            else
            {
                this.m_Target = null;
            }

            // DBNull leaves the flag null, and any other value is converted to a bool.
            if (!(dr[MEMBER_ALEASTYLE] is System.DBNull))
            {
                this.m_AleaStyle.Value = DWConvertion.ToBoolean(dr[MEMBER_ALEASTYLE]);
            }
            else
            {
                this.m_AleaStyle.SetNull();
            }

            if (!(dr[MEMBER_IDPROJECTCOMMAND] is System.DBNull))
            {
                this.m_IDProjectCommand = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTCOMMAND].ToString());
            }
            else
            {
                this.m_IDProjectCommand = Guid.Empty;
            }
            if (!(dr[MEMBER_CELLTYPE] is System.DBNull))
            {
                this.m_CellType = (string)dr[MEMBER_CELLTYPE];
            }
            else
            {
                this.m_CellType = null;
            }
            if (!(dr[MEMBER_IDMODELRULEGROUP] is System.DBNull))
            {
                this.m_IDModelRuleGroup = DWConvertion.ToGuid(dr[MEMBER_IDMODELRULEGROUP].ToString());
            }
            else
            {
                this.m_IDModelRuleGroup = Guid.Empty;
            }
        }

        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            // Without this load, a formula that was never read would be written as null over the
            // stored value.
            if (LazyLoaded() == false)
            {
                LoadLazyProperties(true);
            }

            arr[dt.Columns.IndexOf(MEMBER_ID)] = this.m_ID;
            arr[dt.Columns.IndexOf(MEMBER_IDMODEL)] = this.m_IDModel;
            arr[dt.Columns.IndexOf(MEMBER_NAME)] = this.m_Name;
            arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = this.m_Description;
            arr[dt.Columns.IndexOf(MEMBER_ISACCELERATOR)] = this.m_IsAccelerator;
            arr[dt.Columns.IndexOf(MEMBER_TARGET)] = this.m_Target;
            
            arr[dt.Columns.IndexOf(MEMBER_FORMULA)] = this.m_Formula;
            
            // A null style flag is written as DBNull; otherwise its bool value is stored.
            if (this.m_AleaStyle.Null)
            {
                arr[dt.Columns.IndexOf(MEMBER_ALEASTYLE)] = System.DBNull.Value;
            }
            else
            {
                arr[dt.Columns.IndexOf(MEMBER_ALEASTYLE)] = this.m_AleaStyle.Value;
            }

            // Empty GUIDs for the two optional references are written as DBNull, the reverse of
            // what RefreshMember does.
            if (this.m_IDProjectCommand == Guid.Empty)
            {
                arr[dt.Columns.IndexOf(MEMBER_IDPROJECTCOMMAND)] = System.DBNull.Value;
            }
            else
            {
                arr[dt.Columns.IndexOf(MEMBER_IDPROJECTCOMMAND)] = this.m_IDProjectCommand;
            }
            // CellType, like Description and Target, is written as is, so a null string goes into
            // the array as a null reference, not DBNull.
            arr[dt.Columns.IndexOf(MEMBER_CELLTYPE)] = this.m_CellType;

            if (this.m_IDModelRuleGroup == Guid.Empty)
            {
                arr[dt.Columns.IndexOf(MEMBER_IDMODELRULEGROUP)] = System.DBNull.Value;
            }
            else
            {
                arr[dt.Columns.IndexOf(MEMBER_IDMODELRULEGROUP)] = this.m_IDModelRuleGroup;
            }
        }

        protected override void UpdateMemberFinished()
        {
            // Clears the edit flag once the update has finished, so FreeUnchangedLazyProperties
            // may drop the formula again.
            this.m_Changed_Formula = false;
        }
        
        protected override void LoadLazy(DataRow dr, bool refresh)
        {
            if (IsValid)
            {
                // Reads the column when the formula is not in memory, or when refresh forces it. A
                // forced refresh replaces even an edited formula and clears its edit flag.
                if ((!this.m_Lazy_Formula || (this.m_Lazy_Formula && refresh)))
                {
                    if (!(dr[MEMBER_FORMULA] is System.DBNull))
                    {
                        this.m_Formula = (string)dr[MEMBER_FORMULA];
                    }
                    else
                    {
                        this.m_Formula = null;
                    }
                    this.m_Lazy_Formula = true;
                    this.m_Changed_Formula = false;
                }
            }
        }

        /// <summary>
        /// m_Lazy_Formula means the formula is in memory; m_Changed_Formula means it was set
        /// through the property since the last update.
        /// </summary>
        private bool m_Lazy_Formula;
        private bool m_Changed_Formula = false;

        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
            // Only a loaded, unedited formula is dropped; an edited one is kept until
            // UpdateMemberFinished clears the edit flag.
            if (this.m_Lazy_Formula && !this.m_Changed_Formula)
            {
                this.m_Lazy_Formula = false;
                this.m_Formula = null;
            }

            if (recursive)
            {
                if (this.m_ModelRuleParameters != null)
                    this.m_ModelRuleParameters.UnloadLazyProperties(true);
            }
        }

        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            if (IsValid)
            {
                // Only checked-out or new rules are written, and a failed write stops before the
                // parameters.
                if (IsCheckedout || IsNew)
                {
                    if (!Update(throwException)) return false;
                }
                // Parameters are saved only when recursive is true, and only if their collection
                // was created.
                if (recursive)
                {
                    if (this.m_ModelRuleParameters != null && this.m_ModelRuleParameters.UpdateChilds(recursive, throwException) == false)
                        return false;
                }
            }
            return true;
        }


        //--------------------------------------------------------
        /// <summary>
        /// This objects ID
        /// </summary>
        public Guid ID
        {
            get
            {
                return this.m_ID;
            }
        }

        public ObjectId Oid
        {
            get
            {
                // Built from m_ID on the first read and reused afterwards.
                return this._id ?? (this._id = new ObjectId(this.m_ID));
            }
        }

        /// <summary>
        /// Returns the Model ModelRuleHistory object
        /// </summary>
        public ModelRuleHistories History
        {
            get
            {
                // A new histories object comes from the Factory on every read; it is not cached.
                var o = this.Root().Factory.CreateModelRuleHistories(this.Root(), this);
                return o;
            }
        }
      
        /// <summary>
        /// Identification of a Model
        /// </summary>
        public Guid IDModel
        {
            get
            {
                OnAccess();
                return this.m_IDModel;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true))
                {
                    // The new ID is stored before Model is read, so the lookup below resolves the
                    // new model.
                    this.m_IDModel = value;
                    if (this.Model != null)
                    {
                        // A rule not yet held by the new model's ModelRules is moved there and the
                        // move is logged at debug level. When Model returns null, Parent is left
                        // unchanged.
                        if (!this.Parent.Equals(this.Model.ModelRules))
                        {
                            ApplicationContext.Log.Debug(this.GetType(), 101, "ModelRule {0} is changing Parent to {1}", Identification(), this.Model.Identification());
                            Parent = this.Model.ModelRules;
                        }
                    }
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// Navigation property to Model
        /// </summary>
        public Model Model
        {
            get
            {
                // Cache first, then a collection filtered on the upper-case ID. An empty IDModel
                // returns null instead of throwing.
                if (this.m_IDModel != Guid.Empty)
                {
                    ITreeBase o = this.Root().Cache.GetObject(this.m_IDModel);
                    if (o is Model)
                        return (Model)o;
                    Models objects = this.Root().Factory.CreateModels(null, IsReadOnly);
                    // The filter is WC_PREFIX followed by the upper-case GUID, for example
                    // ID='0F8FAD5B-D9CB-469F-A165-70867728950E'.
                    objects.Init(WC_PREFIX + "ID='" + this.m_IDModel.ToString().ToUpper() + "'");
                    return objects[this.m_IDModel];
                }
                return null;
            }
        }
        
        /// <summary>
        /// Name that can be used by a user for free text
        /// </summary>
        public string Name
        {
            get
            {
                OnAccess();
                return this.m_Name;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true))
                {
                    this.m_Name = value;
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// Detail description of model rule
        /// </summary>
        public string Description
        {
            get
            {
                OnAccess();
                return this.m_Description;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true))
                {
                    this.m_Description = value;
                    SetChanged();
                }
            }
        }
        
        /// <summary>
        /// Identify models that accelerates
        /// </summary>
        public bool IsAccelerator
        {
            get
            {
                OnAccess();
                return this.m_IsAccelerator;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true))
                {
                    this.m_IsAccelerator = value;
                    SetChanged();
                }
            }
        }
        
        /// <summary>
        /// For application OLAP cube to identify the target(s)
        /// </summary>
        public string Target
        {
            get
            {
                OnAccess();
                return this.m_Target;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true))
                {
                    this.m_Target = value;
                    SetChanged();
                }
            }
        }
        
        /// <summary>
        /// The formula. Applications may add other properties in ModelRule_Properties
        /// but many times the formula it self is the only property value needed.
        /// </summary>
        public string Formula
        {
            get
            {
                OnAccess();
                // The deferred load runs only when neither m_Lazy_Formula nor LazyLoaded() reports
                // the formula as loaded.
                if (this.m_Lazy_Formula == false && LazyLoaded() == false)
                {
                    LoadLazyProperties(true);
                }
                return this.m_Formula;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true))
                {
                    this.m_Formula = value;
                
                    // Marks the formula as present and edited, so a load that is not forced skips
                    // it and FreeUnchangedLazyProperties keeps it until the next update finishes.
                    this.m_Lazy_Formula = true;
                    this.m_Changed_Formula = true;
                    SetChanged();
                }
            }
        }
        
        /// <summary>
        /// Denote the visual style adopted by PowerPlan TORVODEX to produce the
        /// formula. New style features more self describing text. 0 is the old style. 
        /// 1 is the new style
        /// </summary>
        public BoolValue AleaStyle
        {
            get
            {
                OnAccess();
                return this.m_AleaStyle;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true))
                {
                    // The caller's BoolValue is stored as given.
                    this.m_AleaStyle = value;
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// The CommandID that applications can use to call ProjectCommand method.
        /// </summary>
        public Guid ProjectCommandID
        {
            get
            {
                // Read without OnAccess, unlike the ProjectCommand navigation property.
                return this.m_IDProjectCommand;
            }
            internal set
            {
                // Writes the GUID directly, without CanChange or SetChanged, so the rule is not
                // marked changed.
                this.m_IDProjectCommand = value;
            }
        }

        /// <summary>
        /// Navigation property to the ProjectCommand referenced by ProjectCommandID
        /// </summary>
        public ProjectCommand ProjectCommand
        {
            get
            {
                OnAccess();
                // Cache first, then a collection filtered on the upper-case ID; an empty ID
                // returns null.
                if (this.m_IDProjectCommand != Guid.Empty)
                {
                    ITreeBase o = this.Root().Cache.GetObject(this.m_IDProjectCommand);
                    if (o is ProjectCommand)
                        return (ProjectCommand)o;
                    ProjectCommands objects = this.Root().Factory.CreateProjectCommands(null, IsReadOnly);
                    objects.Init(WC_PREFIX + "ID='" + this.m_IDProjectCommand.ToString().ToUpper() + "'");
                    return objects[this.m_IDProjectCommand];
                }
                return null;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true))
                {
                    if (value != null)
                    {
                        // A command from another root, like a null value, clears the reference to
                        // Guid.Empty instead of throwing, and the rule is still marked changed.
                        if (this.Root() == value.Root())
                        {
                            this.m_IDProjectCommand = value.Identification();
                        }
                        else
                        {
                            this.m_IDProjectCommand = Guid.Empty;
                        }
                    }
                    else
                    {
                        this.m_IDProjectCommand = Guid.Empty;
                    }
                    SetChanged();
                }
            }
        }
        
        /// <summary>
        /// Identify the type of cell it is
        /// </summary>
        public string CellType
        {
            get
            {
                OnAccess();
                return this.m_CellType;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true))
                {
                    this.m_CellType = value;
                    SetChanged();
                }
            }
        }
        
        /// <summary>
        /// Group Idenfitication of this model rule
        /// </summary>
        public Guid IDModelRuleGroup
        {
            get
            {
                OnAccess();
                return this.m_IDModelRuleGroup;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true))
                {
                    // The group ID is stored without any lookup, so any GUID is accepted,
                    // including Guid.Empty, which UpdateMember writes as DBNull.
                    this.m_IDModelRuleGroup = value;
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// Provides all items of the ModelRuleParameters collection for calculations.
        /// </summary>
        public ModelRuleParameters ModelRuleParameters
        {
            get
            {
                if (this.m_ModelRuleParameters == null)
                {
                    // No collection is built for a rule without an ID, and the getter then returns
                    // null; it is tried again on the next read.
                    if (Identification() != Guid.Empty)
                    {
                        this.m_ModelRuleParameters = this.Root().Factory.CreateModelRuleParameters(this, IsReadOnly);
                        // Parameters are selected by IDModelRule equal to this rule's upper-case
                        // ID, and !IsNew is passed as the second Init argument.
                        this.m_ModelRuleParameters.Init(WC_PREFIX + "IDModelRule='" + Identification().ToString().ToUpper() + "'", !IsNew);
                    }
                }
                return this.m_ModelRuleParameters;
            }
        }
        //--------------------------------------------------------
    }
}
