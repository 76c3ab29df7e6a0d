/*
 * A model rule record: name, description, target, formula, cell type, a tri-state style flag and
 * links to a model, a project command and a rule group, plus a child parameters collection.
 * RefreshMember copies a DataRow into the fields, and UpdateMember writes them back into an object
 * array indexed by column, turning empty Guids and a null style flag into DBNull. The formula is
 * loaded lazily: LoadLazy fills it and sets its flags, FreeUnchangedLazyProperties drops it while
 * unchanged, and its setter keeps it marked changed until UpdateMemberFinished. Getters go through
 * OnAccess, setters through CanChange and SetChanged. Linked Model and ProjectCommand objects are
 * resolved from the root cache first, then by a query filtered on the stored ID.
 */
using System;
using System.Data;
using System.Collections.Specialized;
using AlnoLix.Tools;
using AlnoLix.Resource;
using AlnoLix.LogAPI;

namespace AlnoLix.Tree
{
	public class ModelRule : DataObjectBase
    {
        internal const string CLASSNAME = "ModelRule";
        internal const string OBJECT_TYPE = "ModelRule";
        /// <summary>
        /// Returned by IsSsoMember.
        /// </summary>
        internal const bool OBJECTGROUP_SSO = false;
        /// <summary>
        /// Column names used both to read DataRow fields and to find the target index in the update
        /// array; DataMembers returns all eleven of them.
        /// </summary>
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

        #region Properties

        private Guid m_ID;
        private Guid m_IDModel;
        private string m_Description;
        private bool m_IsAccelerator;
        private string m_Target;
        private string m_Formula;
        /// <summary>
        /// True while m_Formula holds a loaded or assigned value rather than an unloaded
        /// placeholder.
        /// </summary>
        private bool m_Lazy_Formula;
        /// <summary>
        /// True from a setter assignment until UpdateMemberFinished; it keeps an unsaved formula
        /// from being freed or counted as unloaded.
        /// </summary>
        private bool m_Changed_Formula;
        private Guid m_IDProjectCommand;
        private string m_CellType;
        private Guid m_IDModelRuleGroup;

        /// <summary>
        /// Static accessors exposing the internal column-name constants to code outside the
        /// assembly.
        /// </summary>
        public static string Property_ID
        {
            get { return ModelRule.MEMBER_ID; }
        }
        public static string Property_IDModel
        {
            get { return ModelRule.MEMBER_IDMODEL; }
        }
        public static string Property_Name
        {
            get { return ModelRule.MEMBER_NAME; }
        }
        public static string Property_Description
        {
            get { return ModelRule.MEMBER_DESCRIPTION; }
        }
        public static string Property_IsAccelerator
        {
            get { return ModelRule.MEMBER_ISACCELERATOR; }
        }
        public static string Property_Target
        {
            get { return ModelRule.MEMBER_TARGET; }
        }
        public static string Property_Formula
        {
            get { return ModelRule.MEMBER_FORMULA; }
        }
        public static string Property_AleaStyle
        {
            get { return ModelRule.MEMBER_ALEASTYLE; }
        }
        public static string Property_IDProjectCommand
        {
            get { return ModelRule.MEMBER_IDPROJECTCOMMAND; }
        }
        public static string Property_CellType
        {
            get { return ModelRule.MEMBER_CELLTYPE; }
        }
        public static string Property_IDModelRuleGroup
        {
            get { return ModelRule.MEMBER_IDMODELRULEGROUP; }
        }

        internal override StringCollection DataMembers()
        {
            // Builds a new collection on each call, in the same order as the constants above.
            return new StringCollection() { MEMBER_ID, 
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

        #endregion

        #region Members

        private string m_Name = string.Empty;
        /// <summary>
        /// Tri-state holder: its null state is written to the row as DBNull and a set state as its
        /// bool value.
        /// </summary>
        private BoolValue m_AleaStyle = new BoolValue(BoolValue.DefaultValue,false);
        /// <summary>
        /// Created on first read of ModelRuleParameters and dropped by Clear.
        /// </summary>
        private ModelRuleParameters m_ModelRuleParameters;

        #endregion

        #region Constructor

        protected internal ModelRule(DataCollectionBase Parent, bool ReadOnly) : base(Parent,ReadOnly)
        {
        }

        #endregion

        #region Methods

        public override
        Guid Identification()
        {
            return this.m_ID;
        }
        internal override
        void Identification(Guid ID)
        {
            m_ID = ID;
        }
        internal override
        string IdentificationColumn()
        {
            return ModelRule.MEMBER_ID;
        }
        internal override
        bool IsSsoMember()
        {
            return ModelRule.OBJECTGROUP_SSO;
        }
        internal override
        bool MultipleParentType()
        {
            return true;
        }
        public
        override string IdentificationName()
        {
            // Unlike Identification, the name goes through OnAccess like the other data getters.
            this.OnAccess();
            return this.m_Name;
        }
        public
        override string ObjectType()
        {
            return ModelRule.OBJECT_TYPE;
        }
        public
        static string ObjectName()
        {
            return ModelRule.OBJECT_TYPE;
        }
        protected override
        void RefreshCollections()
        {
            // A rule with an empty ID has no stored children, and the parameters collection is
            // refreshed only if it was already created; it is never created here.
            if (this.ID == Guid.Empty)
            {
                return;
            }
            if (this.m_ModelRuleParameters != null)
            {
                this.m_ModelRuleParameters.ForceRefresh();
            }

        }
        protected
        override bool MakeNameUnique()
        {
            return false;
        }
        protected internal
        override void Clear()
        {
            // Every data field except m_ID is reset; with m_ModelRuleParameters set to null, the
            // next ModelRuleParameters read builds and loads a fresh collection.
            base.Clear();
            m_IDModel = Guid.Empty;
            m_Name = string.Empty;
            m_Description = null;
            m_IsAccelerator = false;
            m_Target = null;
            m_Formula = null;
            m_Lazy_Formula = false;
            m_Changed_Formula = false;
            m_AleaStyle.SetNull();
            m_IDProjectCommand = Guid.Empty;
            m_CellType = null;
            m_IDModelRuleGroup = Guid.Empty;
            m_ModelRuleParameters = null;
        }
        internal override bool SupportLazyLoading()
        {
            return true;
        }
        internal override
        void RefreshMember(DataRow dr)
        {
            // ID, IDModel, Name and IsAccelerator are read without a DBNull check, so those
            // columns must hold values; casting DBNull to String throws InvalidCastException.
            // Formula is not read here; LoadLazy fills it.
            m_ID = DWConvertion.ToGuid(dr[ModelRule.MEMBER_ID].ToString());
            m_IDModel = DWConvertion.ToGuid(dr[ModelRule.MEMBER_IDMODEL].ToString());
            m_Name = (String)dr[ModelRule.MEMBER_NAME];
            // Each nullable column maps DBNull to null for strings or Guid.Empty for IDs, the
            // reverse of what UpdateMember writes.
            if (!(dr[ModelRule.MEMBER_DESCRIPTION] is DBNull))
            {
                m_Description = (String)dr[ModelRule.MEMBER_DESCRIPTION];
            }
            else
            {
                m_Description = null;
            }
            m_IsAccelerator = DWConvertion.ToBoolean(dr[ModelRule.MEMBER_ISACCELERATOR]);
            if (!(dr[ModelRule.MEMBER_TARGET] is DBNull))
            {
                m_Target = (String)dr[ModelRule.MEMBER_TARGET];
            }
            else
            {
                m_Target = null;
            }
            if (!(dr[ModelRule.MEMBER_ALEASTYLE] is DBNull))
            {
                m_AleaStyle.Value = DWConvertion.ToBoolean(dr[ModelRule.MEMBER_ALEASTYLE]);
            }
            else
            {
                m_AleaStyle.SetNull();
            }
            if (!(dr[ModelRule.MEMBER_IDPROJECTCOMMAND] is DBNull))
            {
                m_IDProjectCommand = DWConvertion.ToGuid(dr[ModelRule.MEMBER_IDPROJECTCOMMAND].ToString());
            }
            else
            {
                m_IDProjectCommand = Guid.Empty;
            }
            if (!(dr[ModelRule.MEMBER_CELLTYPE] is DBNull))
            {
                m_CellType = (String)dr[ModelRule.MEMBER_CELLTYPE];
            }
            else
            {
                m_CellType = null;
            }
            if (!(dr[ModelRule.MEMBER_IDMODELRULEGROUP] is DBNull))
            {
                m_IDModelRuleGroup = DWConvertion.ToGuid(dr[ModelRule.MEMBER_IDMODELRULEGROUP].ToString());
            }
            else
            {
                m_IDModelRuleGroup = Guid.Empty;
            }
        }
        protected override
        void UpdateMember(DataTable dt, ref object[] arr)
        {
            // Loads lazy properties first; otherwise an unloaded formula would still be null and
            // be written as null over the stored value.
            if (!LazyLoaded())
            {
                LoadLazyProperties(true);
            }
            // Values go to the column's position in the table; IndexOf returns -1 for a missing
            // column, which would make the array store throw.
            arr[dt.Columns.IndexOf(ModelRule.MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(ModelRule.MEMBER_IDMODEL)] = m_IDModel;
            arr[dt.Columns.IndexOf(ModelRule.MEMBER_NAME)] = m_Name;
            arr[dt.Columns.IndexOf(ModelRule.MEMBER_DESCRIPTION)] = m_Description;
            arr[dt.Columns.IndexOf(ModelRule.MEMBER_ISACCELERATOR)] = m_IsAccelerator;
            arr[dt.Columns.IndexOf(ModelRule.MEMBER_TARGET)] = m_Target;
            arr[dt.Columns.IndexOf(ModelRule.MEMBER_FORMULA)] = m_Formula;
            // A null style flag is stored as DBNull, a set one as its bool value.
            if (m_AleaStyle.Null)
            {
                arr[dt.Columns.IndexOf(ModelRule.MEMBER_ALEASTYLE)] = System.DBNull.Value;
            }
            else
            {
            arr[dt.Columns.IndexOf(ModelRule.MEMBER_ALEASTYLE)] = m_AleaStyle.Value;
            }
            // Guid.Empty is stored as DBNull, so an unset link reads back as Guid.Empty through
            // RefreshMember and the round trip keeps it empty.
            if (m_IDProjectCommand == Guid.Empty)
            {
                arr[dt.Columns.IndexOf(ModelRule.MEMBER_IDPROJECTCOMMAND)] = System.DBNull.Value;
            }
            else
            {
            arr[dt.Columns.IndexOf(ModelRule.MEMBER_IDPROJECTCOMMAND)] = m_IDProjectCommand;
            }
            arr[dt.Columns.IndexOf(ModelRule.MEMBER_CELLTYPE)] = m_CellType;
            if (m_IDModelRuleGroup == Guid.Empty)
            {
                arr[dt.Columns.IndexOf(ModelRule.MEMBER_IDMODELRULEGROUP)] = System.DBNull.Value;
            }
            else
            {
            arr[dt.Columns.IndexOf(ModelRule.MEMBER_IDMODELRULEGROUP)] = m_IDModelRuleGroup;
            }
        }
        protected override
        void UpdateMemberFinished()
        {
            // After a write the formula no longer counts as changed, so
            // FreeUnchangedLazyProperties may release it again.
            this.m_Changed_Formula = false;
        }
        protected
        override void LoadLazy(System.Data.DataRow dr, bool refresh)
        {
            // Nothing is loaded for an object that is not valid.
            if (this.IsValid)
            {
                // Reduces to: load when no formula is held, or when refresh is requested. With
                // refresh true, a formula already held, even a changed one, is replaced by the
                // row's value and its changed flag cleared.
                if (this.m_Lazy_Formula == false || (this.m_Lazy_Formula == true && refresh == true))
                {
                    if (!(dr[ModelRule.MEMBER_FORMULA] is DBNull))
                    {
                        m_Formula = (String)dr[ModelRule.MEMBER_FORMULA];
                    }
                    else
                    {
                        m_Formula = null;
                    }
                    m_Lazy_Formula = true;
                    m_Changed_Formula = false;
                }
            }
        }
        protected
        override
        void FreeUnchangedLazyProperties(bool recursive)
        {
            // Only a loaded and unchanged formula is dropped; an assigned but unsaved one is kept
            // so UpdateMember still writes it.
            if (this.m_Lazy_Formula && !this.m_Changed_Formula)
            {
                this.m_Lazy_Formula = false;
                this.m_Formula = null;
            }
            // When recursive, the request is passed to the parameters collection only if that
            // collection was already created.
            if (recursive)
            {
                if (this.m_ModelRuleParameters != null)
                {
                    this.m_ModelRuleParameters.UnloadLazyProperties(true);
                }
            }
        }
        internal
        override
        bool UpdateWithChildCollections
        (bool recursive, bool throwException)
        {
            // An invalid rule returns true without writing anything.
            if (this.IsValid)
            {
                // The rule itself is written only when checked out or new; a failed Update returns
                // false before the children are touched.
                if (this.IsCheckedout || this.IsNew)
                {
                    if (!this.Update(throwException))
                    {
                        return false;
                    }
                }
                // Children are written only when recursive and the parameters collection exists;
                // the first failure makes the whole call return false.
                if (recursive &&
                    this.m_ModelRuleParameters != null &&
                    !this.m_ModelRuleParameters.UpdateChilds(recursive, throwException))
                {
                    return false;
                }
            }
            return true;
        }

        #endregion

        #region Public_properties

        public Guid ID
        {
            get
            {
                return this.m_ID;
            }
        }
        public
        ModelRules Parent
        {
            get
            {
                OnAccess();
                // Direct cast, so a parent collection of another type throws InvalidCastException.
                return (ModelRules)this.m_Parent;
            }
        }
        public
        ModelRuleHistories History
        {
            get
            {
                // Asks the factory anew on every read; nothing is cached on the rule.
                ModelRuleHistories HS = this.Root().Factory.CreateModelRuleHistories(this.Root(), this);
                return HS;
            }
        }
        public
        Guid IDModel
        {
            get
            {
                this.OnAccess();
                return this.m_IDModel;
            }
            set
            {
                // The setters share one pattern: OnAccess only when the root allows it, then the
                // value is stored and SetChanged called only if CanChange(true) returns true;
                // otherwise the assignment is ignored.
                if (this.Root().AllowSetterToRefreshMember)
                {
                    this.OnAccess();
                }
                if (this.CanChange(true))
                {
                    m_IDModel = value;
                    this.SetChanged();
                }
            }
        }
        public
        Model Model
        {
            get
            {
                this.OnAccess();
                // An empty IDModel returns null. Otherwise the root cache is tried; on a miss or
                // an object of another type, a new Models collection is loaded with a filter on ID
                // equal to the upper-cased Guid and indexed by that Guid.
                if (this.m_IDModel != Guid.Empty)
                {
                    ITreeBase TF = this.Root().Cache.GetObject(this.m_IDModel);
                    if (TF is Model)
                    {
                        return (Model)TF;
                    }
                    else
                    {
                        Models S = this.Root().Factory.CreateModels(null, this.IsReadOnly);
                        S.Init(WC_PREFIX + MEMBER_ID + "='" + this.m_IDModel.ToString().ToUpper() + "'");
                        return S[this.m_IDModel];
                    }
                }
                return null;
            }
        }
        public string Name
        {
            get
            {
                this.OnAccess();
                return this.m_Name;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    this.OnAccess();
                }
                if (this.CanChange(true))
                {
                    this.m_Name = value;
                    this.SetChanged();
                }
            }
        }
        public
        string Description
        {
            get
            {
                this.OnAccess();
                return this.m_Description;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    this.OnAccess();
                }
                if (this.CanChange(true))
                {
                    this.m_Description = value;
                    this.SetChanged();
                }
            }
        }
        public
        bool IsAccelerator
        {
            get
            {
                this.OnAccess();
                return this.m_IsAccelerator;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    this.OnAccess();
                }
                if (this.CanChange(true))
                {
                    this.m_IsAccelerator = value;
                    this.SetChanged();
                }
            }
        }
        public
        string Target
        {
            get
            {
                this.OnAccess();
                return this.m_Target;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    this.OnAccess();
                }
                if (this.CanChange(true))
                {
                    this.m_Target = value;
                    this.SetChanged();
                }
            }
        }
        public
        string Formula
        {
            get
            {
                this.OnAccess();
                // The formula is loaded only when none is held and the object's lazy properties
                // have not already been loaded.
                if (this.m_Lazy_Formula == false && !this.LazyLoaded())
                {
                    this.LoadLazyProperties(true);
                }
                return this.m_Formula;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    this.OnAccess();
                }
                if (this.CanChange(true))
                {
                    this.m_Formula = value;
                    // Marking the value as loaded and changed keeps a later non-refresh LoadLazy
                    // from overwriting it and FreeUnchangedLazyProperties from dropping it before
                    // the write.
                    this.m_Lazy_Formula = true;
                    this.m_Changed_Formula = true;
                    this.SetChanged();
                }
            }
        }
        public
        BoolValue AleaStyle
        {
            get
            {
                this.OnAccess();
                return this.m_AleaStyle;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    this.OnAccess();
                }
                if (this.CanChange(true))
                {
                    this.m_AleaStyle = value;
                    this.SetChanged();
                }
            }
        }
        /// <summary>
        /// Unlike the other accessors, this one uses neither OnAccess nor CanChange and SetChanged,
        /// so the internal setter does not mark the rule as changed.
        /// </summary>
        public
        Guid ProjectCommandID
        {
            get
            {
                return this.m_IDProjectCommand;
            }
            internal set
            {
                this.m_IDProjectCommand = value;
            }
        }
        public
        ProjectCommand ProjectCommand
        {
            get
            {
                OnAccess();
                // Same resolution as Model: empty ID gives null, then the root cache, then a
                // filtered ProjectCommands query.
                if (this.m_IDProjectCommand != Guid.Empty)
                {
                    ITreeBase TF = this.Root().Cache.GetObject(this.m_IDProjectCommand);
                    if (TF is ProjectCommand)
                    {
                        return (ProjectCommand)TF;
                    }
                    else
                    {
                        ProjectCommands S = this.Root().Factory.CreateProjectCommands(null, this.IsReadOnly);
                        S.Init(WC_PREFIX + MEMBER_ID + "='" + this.m_IDProjectCommand.ToString().ToUpper() + "'");
                        return S[this.m_IDProjectCommand];
                    }
                }
                return null;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    this.OnAccess();
                }
                if (this.CanChange(true))
                {
                    // Only a command from the same root is linked; null or a command of another
                    // root clears the link to Guid.Empty, and SetChanged runs in all three cases.
                    if (value != null)
                    {
                        if (this.Root() == value.Root())
                        {
                            m_IDProjectCommand = value.Identification();
                        }
                        else
                        {
                            m_IDProjectCommand = Guid.Empty;
                        }
                    }
                    else
                    {
                        m_IDProjectCommand = Guid.Empty;
                    }
                    this.SetChanged();
                }
            }
        }
        public
        string CellType
        {
            get
            {
                this.OnAccess();
                return this.m_CellType;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    this.OnAccess();
                }
                if (this.CanChange(true))
                {
                    this.m_CellType = value;
                    this.SetChanged();
                }
            }
        }
        public
        Guid IDModelRuleGroup
        {
            get
            {
                this.OnAccess();
                return this.m_IDModelRuleGroup;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    this.OnAccess();
                }
                if (this.CanChange(true))
                {
                    this.m_IDModelRuleGroup = value;
                    this.SetChanged();
                }
            }
        }
        public
        ModelRuleParameters ModelRuleParameters
        {
            get
            {
                // Created on first read once the rule has an ID, filtered on IDModelRule equal to
                // the upper-cased ID; for a rule with an empty ID this stays null.
                if (this.m_ModelRuleParameters == null)
                {
                    if (this.Identification() != Guid.Empty)
                    {
                        this.m_ModelRuleParameters = this.Root().Factory.CreateModelRuleParameters(this, this.IsReadOnly);
                        this.m_ModelRuleParameters.Init(WC_PREFIX + "IDModelRule='" + this.Identification().ToString().ToUpper() + "'", !this.IsNew);
                    }
                }
                return this.m_ModelRuleParameters;
            }
        }

        #endregion
    }
}
