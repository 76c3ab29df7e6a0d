/*
 * Defines two COM-visible data objects, an SSO role and an SSO permission. Each maps a DataRow's
 * ID, Name and Description columns to fields and back; the permission also carries an XML
 * definition text and a referenced definition ID. RefreshMember reads a row into the fields, and
 * UpdateMember writes the fields into an object array at the table's column positions. Child link
 * collections are built on first property access, only once the object has a non-empty key, and
 * are filtered by the upper-case key. RefreshCollections refreshes only collections already built,
 * and UpdateWithChildCollections saves the object before its built collections, stopping at the
 * first failure.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Runtime.InteropServices;

using AlnoLix.Tools;

using Microsoft.Win32;


namespace FendeZo
{
    // For COM visible objects.


    [Guid("a1dce247-6d30-49d4-a69c-c989a1aabd24")]
    [ComVisible(true)]
    [Description("Role in SSO")]
    [ClassInterface(ClassInterfaceType.AutoDual)]


    public class SsoRole : DataObjectBase
    {
        #region [Members]
        /// <summary>
        /// Returned by both the instance ObjectType and the static ObjectName, so instance and
        /// type-level lookups give the same string.
        /// </summary>
        internal const string OBJECT_TYPE = "SsoRole";
        internal const bool OBJECTGROUP_SSO = true;

        /// <summary>
        /// These column names are used to read the row in RefreshMember and to find array positions
        /// in UpdateMember, so each must match a column of the underlying table.
        /// </summary>
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_NAME = "Name";
        internal const string MEMBER_DESCRIPTION = "Description";

        /// <summary>
        /// Primary key, Guid.Empty until set through Identification(Guid) or RefreshMember. While
        /// it is empty, every child collection getter returns null and RefreshCollections returns
        /// early.
        /// </summary>
        private System.Guid m_ID;
        /// <summary>
        /// Starts as an empty string and Clear resets it to one, so a new or cleared role reports
        /// an empty name, not null.
        /// </summary>
        private string m_Name = string.Empty;
        private string m_Description;
        /// <summary>
        /// Cached child collections, null until their getter first builds them. Clear drops them,
        /// and RefreshCollections and UpdateWithChildCollections act only on those that are
        /// non-null.
        /// </summary>
        private SsoRolePermissions m_SsoRolePermissions;
        private SsoManualGroupRoles m_SsoManualGroupRoles;
        private SsoCustomGroupRoles m_SsoCustomGroupRoles;
        private SsoManualUserRoles m_SsoManualUserRoles;
        private SsoCustomUserRoles m_SsoCustomUserRoles;

        #endregion [Members]

        #region Constructors


        /// <summary>
        /// Only forwards the parent collection and read-only flag to the base. No field is set
        /// here, so the key stays Guid.Empty until a row is loaded or an ID is assigned.
        /// </summary>
        protected internal SsoRole(DataCollectionBase Parent, Boolean ReadOnly)
            : base(Parent, ReadOnly)
        {   // use the Shared "Factory Methods and Properties"

        }


        #endregion // Constructors

        #region Implementation of DataObjectBase
        [ComVisible(false)]
        public override Guid Identification()
        {
            return m_ID;
        }

        /// <summary>
        /// Stores the key directly and does not call SetChanged, so assigning an ID alone does not
        /// mark the role as changed.
        /// </summary>
        internal override void Identification(Guid ID)
        {
            m_ID = ID;
        }

        internal override string IdentificationColumn()
        {
            return MEMBER_ID;
        }

        /// <summary>
        /// Return whether this data member "is" a SSO member.
        /// This information is stored in FACTORY.XML
        /// </summary>
        /// <returns></returns>
        ///         
        internal override bool IsSsoMember()
        {
            return OBJECTGROUP_SSO;
        }

        /// <summary>
        /// Return whether this data member has more than one parent type ("parent",
        /// "parent realations = parent realations table"). This information is stored in FACTORY.XML
        /// </summary>
        /// <returns></returns>
        internal override bool MultipleParentType()
        {
            return true;
        }

        [ComVisible(false)]
        public override string IdentificationName()
        {
            // OnAccess is called before the name is read, as in the Name and Description getters;
            // the key and type methods skip it.
            OnAccess();
            return m_Name;
        }

        [ComVisible(false)]
        public override string ObjectType()
        {
            return OBJECT_TYPE;
        }

        [ComVisible(false)]
        public static string ObjectName()
        {
            return OBJECT_TYPE;
        }

        // either set the foreign key of the child collection to the member's new id
        // or refresh the children collection to refresh the foreign key
        protected override void RefreshCollections()
        {
            // Compares the key's text with the text of Guid.Empty, so a role without a key returns
            // without touching any collection.
            if (this.ID == (Guid.Empty.ToString())) return;

            // Only collections that were already built are refreshed. One never accessed stays
            // null and gets its filter from the current key when first read.
            if (m_SsoRolePermissions != null) m_SsoRolePermissions.ForceRefresh();
            if (m_SsoManualGroupRoles != null) m_SsoManualGroupRoles.ForceRefresh();
            if (m_SsoCustomGroupRoles != null) m_SsoCustomGroupRoles.ForceRefresh();
            if (m_SsoManualUserRoles != null) m_SsoManualUserRoles.ForceRefresh();
            if (m_SsoCustomUserRoles != null) m_SsoCustomUserRoles.ForceRefresh();

        }

        /// <summary>
        /// Overrides the base
        /// </summary>
        /// <returns>FALSE: Data handling in procedures or .NET!</returns>
        protected override bool MakeNameUnique()
        {
            return false;
        }

        protected internal override void Clear()
        {
            // The base is cleared first, then the fields. m_ID is not reset here, so the key
            // survives Clear.
            base.Clear();

            m_Name = string.Empty;
            // Description goes back to null, while Name goes back to an empty string.
            m_Description = null;
            // Dropping the cached collections makes the next property access rebuild each one with
            // a filter from the current key.
            m_SsoRolePermissions = null;
            m_SsoManualGroupRoles = null;
            m_SsoCustomGroupRoles = null;
            m_SsoManualUserRoles = null;
            m_SsoCustomUserRoles = null;
        }

        internal override void RefreshMember(DataRow dr)
        {
            // The ID is passed through its string form to DWConvertion.ToGuid, so the conversion
            // works on the column's text rather than its stored type.
            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            // Name is cast directly, so a DBNull name in the row would raise InvalidCastException;
            // only Description is checked for DBNull.
            m_Name = (string)dr[MEMBER_NAME];
            // DBNull becomes a null description, because casting DBNull to string would throw.
            if (!(dr[MEMBER_DESCRIPTION] is System.DBNull))
            {
                m_Description = (string)dr[MEMBER_DESCRIPTION];
            }
            else
            {
                m_Description = null;

            }
        }

        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            // Lazy properties are loaded before the array is filled; for a role, LoadLazy reads
            // nothing.
            if (!LazyLoaded()) LoadLazyProperties(true);

            // Each value goes to its column's index in dt, so the array follows the table's column
            // order whatever it is. IndexOf returns -1 for a missing column, and that index cannot
            // be written.
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
            // A null description is written as null, not as DBNull.Value.
            arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
        }

        protected override void LoadLazy(DataRow dr, bool refresh)
        {
            // A role has no lazily loaded column, so the valid branch is empty.
            if (this.IsValid)
            {
            }
        }


        /// <summary>
        /// Update the data and the set of child collections, which have been derived from 
        /// the ChildCollectionInfo (set in factory).
        /// </summary>
        /// <param name="recursive">update the child objects.</param>
        /// <returns>false: update failed.</returns>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            // An invalid object saves nothing and still returns true.
            if (this.IsValid)
            {
                // The role's own row is written before any child row, and only when it is checked
                // out or new; an unchanged role goes straight to its children.
                if (this.IsCheckedout || this.IsNew)
                {
                    // update data (this class) at first
                    if (!this.Update(throwException)) return false;
                }

                // With recursive false, no collection is saved. Collections are saved in the order
                // permissions, custom groups, custom users, manual groups, manual users. The first
                // failure returns false and the remaining collections are not attempted.
                if (recursive && m_SsoRolePermissions != null && !m_SsoRolePermissions.UpdateChilds(recursive, throwException)) return false;
                if (recursive && m_SsoCustomGroupRoles != null && !m_SsoCustomGroupRoles.UpdateChilds(recursive, throwException)) return false;
                if (recursive && m_SsoCustomUserRoles != null && !m_SsoCustomUserRoles.UpdateChilds(recursive, throwException)) return false;
                if (recursive && m_SsoManualGroupRoles != null && !m_SsoManualGroupRoles.UpdateChilds(recursive, throwException)) return false;
                if (recursive && m_SsoManualUserRoles != null && !m_SsoManualUserRoles.UpdateChilds(recursive, throwException)) return false;

            }
            // Also reached when the object is invalid or recursive is false, so true does not mean
            // that anything was written.
            return true;
        }

        #endregion // Overrides of base class

        #region Public Properties

        [DispId(50000)]
        [Description("read-only ID of the data object")]

        public string ID
        {
            // Guid.ToString gives the lower-case hyphenated form with no OnAccess call, whereas
            // the collection filters use the upper-case form of the same key.
            get { return m_ID.ToString(); }
        }

        [DispId(50001)]
        [Description("Returns the parent object.")]
        new public SsoRoles Parent
        {
            get
            {
                OnAccess();
                // Casts the base's m_Parent to SsoRoles. The new modifier hides the base Parent
                // for callers that hold an SsoRole.
                return (SsoRoles)m_Parent;
            }
        }


        [Description("return the SsoRoleHistories collection")]
        [DispId(50002)]
        public SsoRoleHistories History
        {
            get
            {
                try
                {
                    // A new history collection is built and initialised on every read, so two
                    // reads return two separate collections.
                    SsoRoleHistories fcol = new SsoRoleHistories(this.Root);
                    fcol.Init(this);
                    return fcol;
                }
                catch (Exception ex)
                {
                    // Any exception while building the history is rethrown wrapped in
                    // COMTreeException.
                    throw new COMTreeException(ex);
                }

            }
        }


        [DispId(110)]

        [Description("Name of the SSO role")]
        public string Name
        {
            get { OnAccess(); return this.m_Name; }
            set
            {
                // When CanChange returns false, the assignment is skipped and SetChanged is not
                // called.
                if (this.CanChange(true))
                {
                    m_Name = value;
                    SetChanged();
                }
            }
        }


        [DispId(120)]

        [Description("Description of the SSO role")]
        public string Description
        {
            get { OnAccess(); return this.m_Description; }
            set
            {
                if (this.CanChange(true))
                {
                    m_Description = value;
                    SetChanged();
                }
            }
        }

        [Description("Returns the main SsoRolePermissions collection.")]
        [DispId(114400)]
        public SsoRolePermissions SsoRolePermissions
        {
            get
            {
                try
                {
                    // Built once, and only when the role has a non-empty key; before that the
                    // getter returns null instead of building a collection.
                    if (m_SsoRolePermissions == null && Identification() != Guid.Empty)
                    {
                        m_SsoRolePermissions = Root.Factory.CreateSsoRolePermissions(this, this.IsReadOnly);
                        // The filter is WC_PREFIX plus IDRole='<key>' with the key upper-cased, so
                        // a key with the letters a–f shows them as A–F in the filter.
                        m_SsoRolePermissions.Init(WC_PREFIX + "IDRole='" + Identification().ToString().ToUpper() + "'" );
                    }
                    return m_SsoRolePermissions;
                }
                catch (Exception ex)
                {
                    throw new COMTreeException(ex);
                }
            }
        }


        [Description("Returns the main SsoManualGroupRoles collection.")]
        [DispId(114304)]
        public SsoManualGroupRoles SsoManualGroupRoles
        {
            get
            {
                try
                {
                    if (m_SsoManualGroupRoles == null && Identification() != Guid.Empty)
                    {
                        m_SsoManualGroupRoles = Root.Factory.CreateSsoManualGroupRoles(this, this.IsReadOnly);
                        // The four group and user collections share the IDRole filter. They differ
                        // only in this subquery, which decides which table's IDs a row's
                        // IDCombAuthObj must appear in.
                        string wc = " and (IDCombAuthObj in (select IDManualGroup from oManualGroup))";
                        m_SsoManualGroupRoles.Init(WC_PREFIX + "IDRole='" + Identification().ToString().ToUpper() + "'" + wc);
                    }
                    return m_SsoManualGroupRoles;
                }
                catch (Exception ex)
                {
                    throw new COMTreeException(ex);
                }
            }
        }

        [Description("Returns the main SsoCustomGroupRoles collection.")]
        [DispId(114302)]
        public SsoCustomGroupRoles SsoCustomGroupRoles
        {
            get
            {
                try
                {
                    if (m_SsoCustomGroupRoles == null && Identification() != Guid.Empty)
                    {
                        m_SsoCustomGroupRoles = Root.Factory.CreateSsoCustomGroupRoles(this, this.IsReadOnly);
                        // Restricts to rows whose IDCombAuthObj is an IDNTGroup in oNTGroup.
                        string wc = " and (IDCombAuthObj in (select IDNTGroup from oNTGroup))";
                        m_SsoCustomGroupRoles.Init(WC_PREFIX + "IDRole='" + Identification().ToString().ToUpper() + "'" + wc);
                    }
                    return m_SsoCustomGroupRoles;
                }
                catch (Exception ex)
                {
                    throw new COMTreeException(ex);
                }
            }
        }

        [Description("Returns the main SsoManualUserRoles collection.")]
        [DispId(114303)]
        public SsoManualUserRoles SsoManualUserRoles
        {
            get
            {
                try
                {
                    if (m_SsoManualUserRoles == null && Identification() != Guid.Empty)
                    {
                        m_SsoManualUserRoles = Root.Factory.CreateSsoManualUserRoles(this, this.IsReadOnly);
                        // Restricts to rows whose IDCombAuthObj is an IDManualUser in oManualUser.
                        string wc = " and (IDCombAuthObj in (select IDManualUser from oManualUser))";
                        m_SsoManualUserRoles.Init(WC_PREFIX + "IDRole='" + Identification().ToString().ToUpper() + "'" + wc);
                    }
                    return m_SsoManualUserRoles;
                }
                catch (Exception ex)
                {
                    throw new COMTreeException(ex);
                }
            }
        }

        [Description("Returns the main SsoCustomUserRoles collection.")]
        [DispId(114301)]
        public SsoCustomUserRoles SsoCustomUserRoles
        {
            get
            {
                try
                {
                    if (m_SsoCustomUserRoles == null && Identification() != Guid.Empty)
                    {
                        m_SsoCustomUserRoles = Root.Factory.CreateSsoCustomUserRoles(this, this.IsReadOnly);
                        // Restricts to rows whose IDCombAuthObj is an IDNTUser in oNTUser.
                        string wc = " and (IDCombAuthObj in (select IDNTUser from oNTUser))";
                        m_SsoCustomUserRoles.Init(WC_PREFIX + "IDRole='" + Identification().ToString().ToUpper() + "'" + wc);
                    }
                    return m_SsoCustomUserRoles;
                }
                catch (Exception ex)
                {
                    throw new COMTreeException(ex);
                }
            }
        }
        #endregion
    }


    #region "Permission Object"

    /// <summary>
    ///		Business object: Permissions
    /// </summary>
    /// 

    [Guid("1b943a93-b30d-4218-ad59-57755f45b99b")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Description("Permission object for SSO")]
    [ComVisible(true)]
    public class SsoPermission : DataObjectBase
    {
        #region "Static members"

        internal const string OBJECT_TYPE = "SsoPermission";
        internal const bool OBJECTGROUP_SSO = true;

        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_NAME = "Name";
        internal const string MEMBER_DESCRIPTION = "Description";
        /// <summary>
        /// RefreshMember never reads this column; it is read only in LoadLazy.
        /// </summary>
        internal const string MEMBER_XMLDEFINITION = "XMLDefinition";
        internal const string MEMBER_IDXMLDEFINITION = "IDXMLDefinition";


        #endregion

        #region "Variables"

        private System.Guid m_ID;
        private string m_Name = string.Empty;
        private string m_Description;
        /// <summary>
        /// Filled only by LoadLazy or the XMLDefinition setter.
        /// </summary>
        private string m_XMLDefinition;
        /// <summary>
        /// True once the XML definition has been read or assigned. Clear resets it to false, so the
        /// next access loads it again.
        /// </summary>
        private bool m_Lazy_XMLDefinition;
        /// <summary>
        /// Guid.Empty stands for no reference and is written back as DBNull.Value.
        /// </summary>
        private System.Guid m_IDXMLDefinition;

        private SsoRolePermissions m_SsoRolePermissions;



        #endregion

        #region "Constructors"

        protected internal SsoPermission(DataCollectionBase Parent, Boolean ReadOnly)
            : base(Parent, ReadOnly)
        {	// use the Shared "Factory Methods and Properties"
        }

        #endregion

        #region "Implementation of DataObjectBase"


        [ComVisible(false)]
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

        /// <summary>
        /// Return whether this data member "is" a SSO member.
        /// This information is stored in FACTORY.XML
        /// </summary>
        /// <returns></returns>
        internal override bool IsSsoMember()
        {
            return OBJECTGROUP_SSO;
        }

        /// <summary>
        /// Return whether this data member has more than one parent type ("parent",
        /// "parent realations = parent realations table"). This information is stored in FACTORY.XML
        /// </summary>
        /// <returns></returns>
        internal override bool MultipleParentType()
        {
            return true;
        }

        [ComVisible(false)]
        public override string IdentificationName()
        {
            OnAccess();
            return m_Name;
        }

        [ComVisible(false)]
        public override string ObjectType()
        {
            return OBJECT_TYPE;
        }

        [ComVisible(false)]
        public static string ObjectName()
        {
            return OBJECT_TYPE;
        }

        // either set the foreign key of the child collection to the member's new id
        // or refresh the children collection to refresh the foreign key
        protected override void RefreshCollections()
        {
            // A permission without a key returns without refreshing its link collection.
            if (this.ID == (Guid.Empty.ToString())) return;

            if (m_SsoRolePermissions != null) m_SsoRolePermissions.ForceRefresh();
        }

        /// <summary>
        /// Overrides the base
        /// </summary>
        /// <returns>FALSE: Data handling in procedures or .NET!</returns>
        protected override bool MakeNameUnique()
        {
            return false;
        }

        protected internal override void Clear()
        {
            base.Clear();

            m_Name = string.Empty;
            m_Description = null;
            // The XML definition and its loaded flag are reset together, so a cleared permission
            // reloads the text on next access.
            m_XMLDefinition = null;
            m_Lazy_XMLDefinition = false;
            m_IDXMLDefinition = Guid.Empty;

            m_SsoRolePermissions = null;
        }

        internal override void RefreshMember(DataRow dr)
        {
            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            m_Name = (string)dr[MEMBER_NAME];

            if (!(dr[MEMBER_DESCRIPTION] is System.DBNull))
            {
                m_Description = (string)dr[MEMBER_DESCRIPTION];
            }
            else
            {
                m_Description = null;
            }

            // A DBNull reference becomes Guid.Empty, which UpdateMember turns back into
            // DBNull.Value, so a null reference round-trips unchanged.
            if (!(dr[MEMBER_IDXMLDEFINITION] is System.DBNull))
            {
                m_IDXMLDefinition = DWConvertion.ToGuid(dr[MEMBER_IDXMLDEFINITION].ToString());
            }
            else
            {
                m_IDXMLDefinition = Guid.Empty;
            }
        }

        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            // RefreshMember does not fill m_XMLDefinition. Loading lazy properties first puts the
            // definition into the field before it is written to the array.
            if (!LazyLoaded()) LoadLazyProperties(true);

            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
            arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
            arr[dt.Columns.IndexOf(MEMBER_XMLDEFINITION)] = m_XMLDefinition;

            // Guid.Empty is written as DBNull.Value instead of an all-zero key.
            if (m_IDXMLDefinition == Guid.Empty)
            {
                arr[dt.Columns.IndexOf(MEMBER_IDXMLDEFINITION)] = DBNull.Value;
            }
            else
            {
                arr[dt.Columns.IndexOf(MEMBER_IDXMLDEFINITION)] = m_IDXMLDefinition;
            }
        }

        protected override void LoadLazy(DataRow dr, bool refresh)
        {
            if (this.IsValid)
            {
                // Equivalent to !m_Lazy_XMLDefinition || refresh. If the text is loaded and
                // refresh is false, the current value is kept, including one assigned through the
                // setter and not yet saved. If refresh is true, it is reread from the row.
                if (!m_Lazy_XMLDefinition || (m_Lazy_XMLDefinition && refresh != false))
                {
                    if (!(dr[MEMBER_XMLDEFINITION] is System.DBNull))
                    {
                        m_XMLDefinition = (string)dr[MEMBER_XMLDEFINITION];
                    }
                    else
                    {
                        m_XMLDefinition = null;
                    }
                    // Set even when the column was DBNull, so a null definition counts as loaded
                    // and is not read again without refresh.
                    m_Lazy_XMLDefinition = true;


                }
            }

        }


        /// <summary>
        /// Update the data and the set of child collections, which have been derived from 
        /// the ChildCollectionInfo (set in factory).
        /// </summary>
        /// <param name="recursive">update the child objects.</param>
        /// <returns>false: update failed.</returns>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            if (this.IsValid)
            {
                if (this.IsCheckedout || this.IsNew)
                {
                    // update data (this class) at first
                    if (!this.Update(throwException)) return false;
                }

                // The permission's own row is saved before its link collection, which is saved
                // only when recursive is true and the collection was built.
                if (recursive && m_SsoRolePermissions != null && !m_SsoRolePermissions.UpdateChilds(recursive, throwException)) return false;
            }
            return true;
        }



        #endregion // Overrides of base class

        #region "Properties"

        [DispId(50000)]
        [Description("read-only ID of the data object")]
        public string ID
        {
            // Returns the key in lower-case text without calling OnAccess.
            get { return m_ID.ToString(); }
        }

        [DispId(50001)]
        [Description("Returns the parent object.")]
        new public SsoPermissions Parent
        {
            get
            {
                OnAccess();
                // Casts the base's m_Parent to SsoPermissions.
                return (SsoPermissions)m_Parent;
            }
        }

        [DispId(50002)]
        [Description("return the SsoPermissionHistories collection")]
        public SsoPermissionHistories History
        {
            get
            {
                try
                {
                    // A new history collection is built on every read.
                    SsoPermissionHistories fcol = new SsoPermissionHistories(this.Root);
                    fcol.Init(this);
                    return fcol;
                }
                catch (Exception ex)
                {
                    throw new COMTreeException(ex);
                }
            }
        }

        [DispId(110)]
        [Description("Name of the SSO Permission")]
        public string Name
        {
            get { OnAccess(); return this.m_Name; }
            set
            {
                if (this.CanChange(true))
                {
                    m_Name = value;
                    SetChanged();
                }
            }
        }

        [DispId(120)]
        [Description("Description of the SSO permission")]
        public string Description
        {
            get { OnAccess(); return this.m_Description; }
            set
            {
                if (this.CanChange(true))
                {
                    m_Description = value;
                    SetChanged();
                }
            }
        }

        [DispId(130)]
        [Description("XML document containing the language specific display names and the value range")]
        public string XMLDefinition
        {
            get
            {
                try
                {
                    // Lazy loading is triggered only when the definition has not been loaded and
                    // the base reports lazy properties as not loaded; otherwise the field is
                    // returned as it is.
                    OnAccess();
                    if (!m_Lazy_XMLDefinition && !LazyLoaded())
                    {
                        LoadLazyProperties(true);
                    }
                    return this.m_XMLDefinition;
                }
                catch (Exception ex)
                {
                    throw new COMTreeException(ex);
                }
            }
            set
            {
                if (this.CanChange(true))
                {
                    m_XMLDefinition = value;
                    // Marking the text as loaded keeps a later LoadLazy call without refresh from
                    // overwriting the assigned value.
                    m_Lazy_XMLDefinition = true;

                    SetChanged();
                }
            }
        }

        [DispId(140)]
        [Description("Referenced ID of the XML definition")]
        public string IDXMLDefinition
        {
            // With no reference, the getter returns Guid.Empty's text,
            // 00000000-0000-0000-0000-000000000000.
            get { OnAccess(); return this.m_IDXMLDefinition.ToString(); }
            set
            {
                if (this.CanChange(true))
                {
                    // new Guid throws for null or badly formatted text. Assigning the all-zero
                    // form stores Guid.Empty, which is saved as DBNull.Value.
                    m_IDXMLDefinition = new Guid(value); SetChanged();
                }
            }
        }

        [DispId(114400)]
        [Description("Returns the main SsoRolePermissions collection.")]
        public SsoRolePermissions SsoRolePermissions
        {
            get
            {
                try
                {
                    // Built once, and only when the permission has a non-empty key; otherwise the
                    // getter returns null.
                    if (m_SsoRolePermissions == null && Identification() != Guid.Empty)
                    {
                        m_SsoRolePermissions = Root.Factory.CreateSsoRolePermissions(this, this.IsReadOnly);
                        // The same link collection type as on the role, filtered by IDPerm instead
                        // of IDRole, with the upper-case key.
                        m_SsoRolePermissions.Init(WC_PREFIX + "IDPerm='" + Identification().ToString().ToUpper() + "'" );
                    }
                    return m_SsoRolePermissions;
                }
                catch (Exception ex)
                {
                    throw new COMTreeException(ex);
                }
            }
        }



        #endregion

        #region "Methods"



        [DispId(50100)]
        [Description("Return the culture specific name of the object.")]
        public string NameByCulture(string Culture)
        {
            // Reading this.XMLDefinition goes through the property, so the definition is lazily
            // loaded if needed. A null result from PermissionXML.Name falls back to Name.
            string strName = PermissionXML.Name(this.XMLDefinition, Culture);

            if (strName == null)
            {
                strName = this.Name;
            }

            return strName;

        }

        [DispId(50101)]
        [Description("Return the culture specific description of the object.")]
        public string DescriptionByCulture(string Culture)
        {
            // Like NameByCulture, this reads the definition through the property and falls back to
            // Description when PermissionXML.Description returns null.
            string strDescription = PermissionXML.Description(this.XMLDefinition, Culture);

            if (strDescription == null)
            {
                strDescription = this.Description;
            }

            return strDescription;

        }



        #endregion
    }

    #endregion







}
