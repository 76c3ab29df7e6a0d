/*
 * Maps one named parameter of a model script between a DataRow and private fields, and lets
 * callers edit it. RefreshMember reads the five columns listed by DataMembers, and UpdateMember
 * writes the same fields back into a row array by column position. Getters call OnAccess before
 * reading. Setters store a value and call SetChanged only when CanChange(true) allows it, and
 * UpdateWithChildCollections then saves through Update. The type has no child collections and no
 * lazy members.
 */
namespace AlnoLix.Tree
{
    #region Using Directives
    using System;
    using System.Collections.Specialized;
    using AlnoLix.Tools;
    using AlnoLix.Resource;
    using AlnoLix.ServerLibrary;
    #endregion // Using Directives

    public class ModelScriptParameter : DataObjectBase
    {
        #region Private member variables
        private Guid m_ID;
        private Guid m_IDModelScript;
        /// <summary>
        /// Starts as string.Empty rather than null, and Clear resets it to string.Empty too, so
        /// IdentificationName returns empty text before any row is read.
        /// </summary>
        private string m_Name = string.Empty;
        private string m_Description;
        private string m_Value;

        #region Constants 

        /// <summary>
        /// CLASSNAME and OBJECT_TYPE hold the same text; ObjectName returns the first and
        /// ObjectType the second.
        /// </summary>
        internal const string CLASSNAME = "ModelScriptParameter";

        internal const string OBJECT_TYPE = "ModelScriptParameter";
        internal const bool OBJECTGROUP_SSO = false;
        /// <summary>
        /// The MEMBER_ constants are the DataRow and DataTable column names shared by DataMembers,
        /// RefreshMember and UpdateMember, so renaming one changes the column used in all three
        /// places.
        /// </summary>
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_IDMODELSCRIPT = "IDModelScript";
        internal const string MEMBER_NAME = "Name";
        internal const string MEMBER_DESCRIPTION = "Description";
        internal const string MEMBER_VALUE = "Value";

        #endregion


        #endregion // Private member variables
        /// <summary>
        /// The static Property_ getters expose the column-name constants to code outside the
        /// assembly.
        /// </summary>
        public static string Property_ID
        {
            get
            {
                return MEMBER_ID;
            }

        }
        public static string Property_IDModelScript
        {
            get
            {
                return MEMBER_IDMODELSCRIPT;
            }

        }
        public static string Property_Name
        {
            get
            {
                return MEMBER_NAME;
            }

        }
        public static string Property_Description
        {
            get
            {
                return MEMBER_DESCRIPTION;
            }

        }
        public static string Property_Value
        {
            get
            {
                return MEMBER_VALUE;
            }

        }

        #region Virtual function overrides

        /// <summary>
        /// Builds a new collection on each call, in the order ID, IDModelScript, Name, Description,
        /// Value.
        /// </summary>
        internal override System.Collections.Specialized.StringCollection DataMembers()
        {
            StringCollection sc = new StringCollection();
            sc.Add(MEMBER_ID);
            sc.Add(MEMBER_IDMODELSCRIPT);
            sc.Add(MEMBER_NAME);
            sc.Add(MEMBER_DESCRIPTION);
            sc.Add(MEMBER_VALUE);
            return sc;
        }

        #region Constructor and initializer
        protected internal ModelScriptParameter(DataCollectionBase Parent, bool ReadOnly)
            : base(Parent, ReadOnly)
        {
        }

        #endregion // Constructor and initializer

        #region Identification
        /// <summary>
        /// Returns m_ID without calling OnAccess, so the result is whatever the field holds at that
        /// moment.
        /// </summary>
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

        public override string IdentificationName()
        {
            OnAccess();
            return m_Name;
        }
        public override string ObjectType()
        {
            return OBJECT_TYPE;
        }
        public static string ObjectName()
        {
            return CLASSNAME;
        }
        #endregion // Identification

        #region Onload and UpdatePublic properties

        protected override void RefreshCollections()
        {
        }
        #endregion // Onload and Update


        protected override bool MakeNameUnique()
        {
            return false;
        }

        /// <summary>
        /// The base Clear runs first, then the four data fields are reset. m_ID is not reset here.
        /// </summary>
        protected internal override void Clear()
        {
            base.Clear();

            m_IDModelScript = Guid.Empty;
            m_Name = string.Empty;
            m_Description = null;
            m_Value = null;
        }

        #region Lazy functionality
        /// <summary>
        /// Returning false matches LoadLazy and FreeUnchangedLazyProperties below, which do no
        /// loading work.
        /// </summary>
        internal override bool SupportLazyLoading()
        {
            return false;
        }
        #endregion // Lazy functionality

        #region Refresh, Create and Update template
        /// <summary>
        /// Unlike the history classes, this method turns the ID cells into strings before ToGuid.
        /// Name has no DBNull check, so a null Name makes the cast throw; Description and Value map
        /// DBNull to null.
        /// </summary>
        internal override void RefreshMember(System.Data.DataRow dr)
        {
            m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            m_IDModelScript = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDMODELSCRIPT].ToString());
            m_Name = (string)dr[MEMBER_NAME];

            if (!(dr[MEMBER_DESCRIPTION] is System.DBNull))
            {
                m_Description = (string)dr[MEMBER_DESCRIPTION];
            }
            else
            {
                m_Description = null;
            }

            if (!(dr[MEMBER_VALUE] is System.DBNull))
            {
                m_Value = (string)dr[MEMBER_VALUE];
            }
            else
            {
                m_Value = null;
            }

        }

        #endregion // Refresh, Create and Update template
        #region Update template
        /// <summary>
        /// Columns are found by name, so the order of columns in dt does not matter. If a column is
        /// missing, IndexOf returns -1 and the array write throws IndexOutOfRangeException. Null
        /// strings are written as null references, not DBNull.Value.
        /// </summary>
        protected override void UpdateMember(System.Data.DataTable dt, ref object[] arr)
        {
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(MEMBER_IDMODELSCRIPT)] = m_IDModelScript;
            arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
            arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
            arr[dt.Columns.IndexOf(MEMBER_VALUE)] = m_Value;
        }

        protected override void UpdateMemberFinished()
        {
        }
        #endregion
        #region Lazy loading template
        protected override void LoadLazy(System.Data.DataRow dr, bool refresh)
        {
            if (!IsValid)
            {
                return;
            }
        }
        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
        }

        #endregion // Lazy loading template

        #region UpdateWithChilds

        /// <summary>
        /// Example: a valid object that is new calls Update(throwException) and returns its result
        /// only when that result is false. An invalid object, or one that is neither checked out
        /// nor new, returns true without saving.
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            #region Update this object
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
            #endregion // Update this object

            return true;
        }

        #endregion // UpdateWithChilds

        #endregion

        /// <summary>
        /// Unlike the other getters, this one skips OnAccess.
        /// </summary>
        public Guid ID
        {
            get {
                
                return m_ID;
            }
        }

        /// <summary>
        /// The direct cast throws InvalidCastException if m_Parent holds another type.
        /// </summary>
        public ModelScriptParameters Parent
        {
            get
            {
                this.OnAccess();
                return (ModelScriptParameters)m_Parent;
            }
        }

        /// <summary>
        /// Each read asks the factory for a new history collection for this object and its root.
        /// </summary>
        public ModelScriptParameterHistories History
        {

            get
            {
                return this.Root().Factory.CreateModelScriptParameterHistories(this.Root(), this);
            }
        }

        public Guid IDModelScript
        {
            get {
                OnAccess();
                return m_IDModelScript; 
            }
            // OnAccess runs before the change only when the root's AllowSetterToRefreshMember is
            // set. When CanChange returns false, the assignment and SetChanged are both skipped.
            // Name, Description and Value follow the same pattern.
            set 
            {
                if (Root().AllowSetterToRefreshMember) { OnAccess(); }
                if (CanChange(true))
                {
                    m_IDModelScript = value;
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// Returns null for an empty id. Otherwise it first tries the root cache by id. If the
        /// cached object is not a ModelScript, it loads a ModelScripts collection filtered by
        /// WC_PREFIX plus ID='&lt;upper-case 36-character GUID&gt;' and indexes it by the same id.
        /// This getter reads m_IDModelScript without calling OnAccess.
        /// </summary>
        public ModelScript ModelScript
        {
            get
            {
                if (m_IDModelScript != Guid.Empty)
                {
                    ITreeBase tb = Root().Cache.GetObject(m_IDModelScript);

                    if (tb is ModelScript)
                    {
                        return (ModelScript)tb;
                    }

                    ModelScripts moco = this.Root().Factory.CreateModelScripts(null, this.IsReadOnly);
                    moco.Init(WC_PREFIX + "ID='" + m_IDModelScript.ToString().ToUpper() + "'");
                    return moco[m_IDModelScript];
                }

                return null;
            }
        }

        public string Name 
        { 
            get 
            {
                OnAccess();
                return m_Name; 
            }
            set
            {
                if (Root().AllowSetterToRefreshMember) { OnAccess(); }
                if (CanChange(true))
                {
                    m_Name = value;
                    SetChanged();
                }
            }
        }

        public string Description 
        { 
            get
            {
                OnAccess();
                return m_Description; 
            }
            set
            {
                if (Root().AllowSetterToRefreshMember) { OnAccess(); }
                if (CanChange(true))
                {
                    m_Description = value;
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
                if (Root().AllowSetterToRefreshMember) { OnAccess(); }
                if (CanChange(true))
                {
                    m_Value = value;
                    SetChanged();
                }
            }
        }

    }
}
