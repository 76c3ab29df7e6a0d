/*
 * Represents one named Sso property definition set as a COM-visible data object, keyed by the Guid
 * in m_ID. RefreshMember fills its fields from a DataRow, and UpdateMember writes them back into a
 * row array. The Name and Description getters call OnAccess, and their setters only change a value
 * after CanChange(true) allows it. The child definitions collection is created on first access.
 * RefreshCollections and UpdateWithChildCollections pass refresh and save work to that collection
 * once it exists.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Runtime.InteropServices;
using System.ComponentModel;
using AlnoLix.Tools; 
using AlnoLix.ServerLibrary;
using AlnoLix.Replication;
using AlnoLix.Resource;
using FendeZo;


namespace FendeZo {
    #region CONST

    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Description("User property definition set")]
    [Guid("a4b22b55-fc1b-4d53-8d81-5d15d0667f40")]
    [ComVisible(true)]

    public class SsoPropertyDefinitionSet : DataObjectBase {
    #endregion

    #region PRIVATE MEMBERS

        /// <summary>
        /// Serves as the type name and also builds the child filter column, giving
        /// "IDSsoPropertyDefinitionSet" when joined with MEMBER_ID.
        /// </summary>
        internal new const string OBJECT_TYPE = "SsoPropertyDefinitionSet";
        internal new const bool OBJECTGROUP_SSO = true;

        internal new const string MEMBER_ID = "ID";
        internal new const string MEMBER_NAME = "Name";
        internal new const string MEMBER_DESCRIPTION = "Description";

        private Guid m_ID;
        private string m_Name = String.Empty;
        private string m_Description;
        private SsoPropertyDefinitions m_SsoPropertyDefinitions;

    #endregion
    #region INTERNAL CONSTRUCTOR

        protected internal SsoPropertyDefinitionSet(DataCollectionBase Parent, bool ReadOnly)
            : base(Parent, ReadOnly) {
        }

    #endregion
    #region INTERNAL FUNCTIONS

        [ComVisible(false)]
        public override Guid Identification() {
            return m_ID;
        }

        internal override void Identification(Guid ID) {
            m_ID = ID;
        }

        internal override string IdentificationColumn() {
            return MEMBER_ID;
        }

        [ComVisible(false)]
        public override string IdentificationName() {
            OnAccess();
            return m_Name;
        }

        [ComVisible(false)]
        public override string ObjectType() {
            return OBJECT_TYPE;
        }

        [ComVisible(false)]
        public new static string ObjectName() {
            return OBJECT_TYPE;
        }

        internal override bool IsSsoMember() {
            return true;
        }

        internal override bool MultipleParentType() {
            return true;
        }

    #endregion
    #region INHERITED METHODS

        protected override void RefreshCollections() {
            // An object whose Guid is still empty has no stored children, so there is nothing to
            // refresh.
            if (ID == Guid.Empty.ToString()) return;

            // The child collection exists only after the SsoPropertyDefinitions property has been
            // read, so null means no refresh is needed.
            if (m_SsoPropertyDefinitions != null) {
                m_SsoPropertyDefinitions.ForceRefresh();
            }
        }

        protected override bool MakeNameUnique() {
            return false;
        }

        protected internal override void Clear() {
            base.Clear();

            m_Name = String.Empty;
            m_Description = null;
            // Dropping the child collection makes the next property access build it again from the
            // current ID.
            m_SsoPropertyDefinitions = null;
        }

        internal override void RefreshMember(DataRow dr) {
            // Description may be DBNull and is then mapped to null, but Name is cast directly, so
            // the row must hold a string there.
            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            m_Name = (String)dr[MEMBER_NAME];

            if (!(dr[MEMBER_DESCRIPTION] is DBNull)) {
                m_Description = (String)dr[MEMBER_DESCRIPTION];
            }
            else {
                m_Description = null;
            }
        }

        protected override void UpdateMember(DataTable dt, ref object[] arr) {
            // Lazy properties are loaded first, so the row array is filled from a fully loaded
            // object.
            if (!LazyLoaded()) LoadLazyProperties(true);

            // Column positions are looked up by name, so the order of the values follows the table
            // and not the order of these assignments.
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
            arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
        }

        protected override void LoadLazy(DataRow dr, bool refresh) {
            if (IsValid) {
            }
        }

        /// <summary>
        /// A valid object is saved only if it is checked out or new. If recursive is set, its
        /// existing child collection is saved too. The first failure returns false, and an invalid
        /// object returns true without saving anything.
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException) {
            if (IsValid) {
                if (IsCheckedout || IsNew) {
                    if (!Update(throwException)) return false;
                }

                if (recursive) {
                    if (m_SsoPropertyDefinitions != null) {
                        if (!m_SsoPropertyDefinitions.UpdateChilds(recursive, throwException)) return false;
                    }
                }
            }
            return true;
        }
    #endregion
    #region PUBLIC PROPERTIES       

        [DispId(50000), Description("read-only ID of the data object")]
        public string ID {
            get { return m_ID.ToString(); }
        }

        [Description("Returns the parent object.")]
        [DispId(50001)]
        public SsoPropertyDefinitionSets Parent {
            get {
                OnAccess();//inserted for parent access
                return (SsoPropertyDefinitionSets)m_Parent;
            }
        }

        [DispId(50002), Description("return the SsoPropertyDefinitionSetHistories collection")]
        public SsoPropertyDefinitionSetHistories History {
            get {
                try {
                    // A new history collection is built on every read and is not cached. Any error
                    // is wrapped in COMTreeException for COM callers.
                    SsoPropertyDefinitionSetHistories ssds = new SsoPropertyDefinitionSetHistories(Root);
                    ssds.Init(this);
                    return ssds;
                }
                catch (Exception ex) {
                    throw new COMTreeException(ex);
                }
            }
        }

        [DispId(110), Description("Unique name of the property definition set")]
        public string Name {
            get {
                OnAccess();
                return m_Name;
            }
            set {
                // The value is stored and the object marked as changed only when CanChange(true)
                // returns true.
                if (CanChange(true)) {
                    m_Name = value;
                    SetChanged();
                }
            }
        }      

        [DispId(120), Description("Decription of the property set")]
        public string Description {
            get {
                OnAccess();
                return m_Description;
            }
            set {
                if (CanChange(true)) {
                    m_Description = value;
                    SetChanged();
                }
            }
        }

      

        [DispId(130), Description("Returns the main SsoPropertyDefinitions collection.")]
        public SsoPropertyDefinitions SsoPropertyDefinitions {
            get {
                try {
                    // The collection is created once and only for an object with a non-empty Guid,
                    // so an unsaved object gets null here.
                    if ((m_SsoPropertyDefinitions == null) && (Identification() != Guid.Empty)) {
                        m_SsoPropertyDefinitions = Root.Factory.CreateSsoPropertyDefinitions(this, IsReadOnly);
                        // The filter has the form WC_PREFIX + "IDSsoPropertyDefinitionSet='" + the
                        // upper-case Guid + "'", which selects the definitions belonging to this
                        // set.
                        m_SsoPropertyDefinitions.Init(WC_PREFIX + MEMBER_ID + OBJECT_TYPE + "='" + Identification().ToString().ToUpper() + "'");
                    }
                    return m_SsoPropertyDefinitions;
                }
                catch (Exception ex) {
                    throw new COMTreeException(ex);
                }
            }
        }


    #endregion
    }

}
