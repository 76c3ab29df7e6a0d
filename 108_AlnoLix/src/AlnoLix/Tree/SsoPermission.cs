/*
 * Represents an SSO permission with a name, a description, an XML definition and an optional
 * definition id, plus a child collection of role permissions keyed on this permission's id.
 * RefreshMember reads the plain columns. XMLDefinition is a lazy column: LoadLazy fills it,
 * FreeUnchangedLazyProperties drops it again when it has not been edited, and UpdateMember loads
 * it before writing. UpdateWithChildCollections saves this record and then, when recursive, the
 * role permission children. NameByCulture and DescriptionByCulture pick a culture-specific text
 * from the XML and fall back to the plain columns.
 */
using System;
using System.Data;
using System.Collections.Specialized;

using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree
{
	public class SsoPermission : DataObjectBase 
	{


		internal const String CLASSNAME = "SsoPermission";
		internal const String OBJECT_TYPE = "SsoPermission";
		internal const bool OBJECTGROUP_SSO = true;

		internal const String MEMBER_ID = "ID";
		internal const String MEMBER_NAME = "Name";
		internal const String MEMBER_DESCRIPTION = "Description";
		internal const String MEMBER_XMLDEFINITION = "XMLDefinition";
		internal const string MEMBER_IDXMLDEFINITION = "IDXMLDefinition";

        private ZalneZa.Common.ObjectId _id;
        public static String Property_ID
        {
            get { return MEMBER_ID; }
        }

        public static String Property_Name
        {
            get { return MEMBER_NAME; }
        }

        public static String Property_Description
        {
            get { return MEMBER_DESCRIPTION; }
        }

        public static String Property_XMLDefinition
        {
            get { return MEMBER_XMLDEFINITION; }
        }

        public static String Property_IDXMLDefinition
        {
            get { return MEMBER_IDXMLDEFINITION; }
        }


        internal override StringCollection DataMembers()
        {
            return new StringCollection { 
MEMBER_ID,
MEMBER_NAME,
MEMBER_DESCRIPTION,
MEMBER_XMLDEFINITION,
MEMBER_IDXMLDEFINITION
                 };
        }


		private Guid m_ID;
		/// <summary>
		/// Starts as an empty string, and Clear resets it to one, so IdentificationName returns an
		/// empty string rather than null for a cleared record.
		/// </summary>
		private String m_Name = "";

		private String m_Description;
		private String m_XMLDefinition;
		/// <summary>
		/// The lazy flag is true once the field holds a loaded or assigned value; the changed flag
		/// is true while an assigned value is unsaved. Together they decide whether the text may be
		/// discarded.
		/// </summary>
		private bool m_Lazy_XMLDefinition;
		private bool m_Changed_XMLDefinition;
		private Guid m_IDXMLDefinition;

		/// <summary>
		/// Created on first use of SsoRolePermissions and null until then, so refresh, unload and
		/// update skip it.
		/// </summary>
		private SsoRolePermissions m_SsoRolePermissions;




        protected internal SsoPermission(DataCollectionBase<SsoPermission> Parent, bool ReadOnly)
            : base(Parent, ReadOnly) { }


        #region DataObjectBase

        public override Guid Identification() { return m_ID; }

        internal override void Identification(Guid ID) { m_ID = ID; }

        internal override String IdentificationColumn() { return MEMBER_ID; }

        internal override bool IsSsoMember() { return true; }

        internal override bool MultipleParentType() { return true; }


        public override String IdentificationName()
        {
            OnAccess();
            return m_Name;
        }

		public override String ObjectType()
		{
			return OBJECT_TYPE;
		}

		public static String ObjectName()
		{
			return OBJECT_TYPE;
		}


        /// <summary>
        /// Only an already-loaded child collection is refreshed, and a record with an empty ID
        /// skips the refresh entirely.
        /// </summary>
        protected override void RefreshCollections()
        {
            if (ID == Guid.Empty)
                return;

            if (m_SsoRolePermissions != null)
                m_SsoRolePermissions.ForceRefresh();
        }


        protected override bool MakeNameUnique() {
            return false;
        }


        protected internal override void Clear() {
            base.Clear();

            m_Name = "";
            m_Description = null;
            m_XMLDefinition = null;
            m_Lazy_XMLDefinition = false;
            m_Changed_XMLDefinition = false;
            m_IDXMLDefinition = Guid.Empty;
            m_SsoRolePermissions = null;        
        }


        internal override bool SupportLazyLoading() { return true; }

        internal override void RefreshMember(DataRow dr)
        {
			m_ID = (Guid)DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_Name = (String)dr[MEMBER_NAME];

			// A DBNull description becomes null, and a DBNull definition id becomes Guid.Empty.
			// XMLDefinition is not read here; LoadLazy reads it.
			if(!(dr[MEMBER_DESCRIPTION] is DBNull))
				m_Description = (String)dr[MEMBER_DESCRIPTION];
			else m_Description = null;

			if( (dr[MEMBER_IDXMLDEFINITION] is DBNull) == false )
				m_IDXMLDefinition = (Guid)DWConvertion.ToGuid(dr[MEMBER_IDXMLDEFINITION].ToString());
			else m_IDXMLDefinition = Guid.Empty;
		}


        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            // Loads the lazy properties first so that an unloaded definition is not written out as
            // null.
            if (!LazyLoaded())
                LoadLazyProperties(true);

			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;

			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
			arr[dt.Columns.IndexOf(MEMBER_XMLDEFINITION)] = m_XMLDefinition;

			// Guid.Empty is stored as DBNull, the reverse of RefreshMember: an empty id becomes
			// DBNull and reads back as Guid.Empty.
			if(m_IDXMLDefinition==Guid.Empty)
				arr[dt.Columns.IndexOf(MEMBER_IDXMLDEFINITION)] = DBNull.Value;
			else arr[dt.Columns.IndexOf(MEMBER_IDXMLDEFINITION)] = (Guid)m_IDXMLDefinition;

		}

        
        protected override void UpdateMemberFinished()
        {
            // After a save, the definition counts as unchanged, so FreeUnchangedLazyProperties may
            // drop it.
            m_Changed_XMLDefinition = false;
        }

       
        protected override void LoadLazy(DataRow dr, bool refresh)
        { 
            if (IsValid == false)
                return;

            // Loads when the field is not loaded yet, or whenever refresh is true. For example, a
            // loaded field with refresh false keeps its value, including unsaved edits. With
            // refresh true, the edits are overwritten and the changed flag is cleared.
            if (m_Lazy_XMLDefinition == false || (m_Lazy_XMLDefinition && refresh != false))
            {
				if(!(dr[MEMBER_XMLDEFINITION] is DBNull))
					m_XMLDefinition = (String)dr[MEMBER_XMLDEFINITION];
				else m_XMLDefinition = null;

				m_Lazy_XMLDefinition = true;
				m_Changed_XMLDefinition = false;

            }
            
        }


        protected override void FreeUnchangedLazyProperties(bool recursive) {
			// Only loaded, unedited text is discarded; edited text stays until it is saved.
			if(m_Lazy_XMLDefinition == true && m_Changed_XMLDefinition == false)
			{
				m_Lazy_XMLDefinition = false; 
				m_XMLDefinition = null;
			}

			// Passes the unload on to the child collection, but only when recursive and only if
			// that collection was ever created.
			if (recursive && m_SsoRolePermissions != null)
				m_SsoRolePermissions.UnloadLazyProperties(recursive);
        }

        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            if (IsValid) {

                // The record itself is written only when it is checked out or new. Its children
                // are still updated when it is valid, and a false result from either step stops
                // the save.
                if (IsCheckedout || IsNew) {
                    if ( Update(throwException) == false)
                        return false;
                }


				if(recursive && m_SsoRolePermissions != null && m_SsoRolePermissions.UpdateChilds(recursive, throwException) == false)
					return false;

			}
        
            return true;
        }


        #endregion


        public Guid ID { get { return m_ID; } }
        
        public ZalneZa.Common.ObjectId Oid
        {
            get
            {
                // The ObjectId is built once from m_ID and kept, even if m_ID later changes.
                _id = _id ?? new ZalneZa.Common.ObjectId(m_ID);
                return _id;
            }
        }

        public SsoPermissionHistories History
        {
            get
            {
                // A new histories collection is created on every read.
                SsoPermissionHistories histories = Root().Factory.CreateSsoPermissionHistories(Root(), this);

                return histories;
            }
        }
        
		public String Name
		{
			get {
                OnAccess();
				return m_Name;
			}
			set {
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();

				if ( CanChange(true) ) 	
                {

					m_Name = value;
					SetChanged();
				}
			}
		}
		
		public String Description
		{
			get {
                OnAccess();
				return m_Description;
			}
			set {
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();

				if ( CanChange(true) ) 
				{
					m_Description = value;
					SetChanged();
				}
			}
		}

		public String XMLDefinition
		{
			get {
                OnAccess();
                // The getter loads lazy properties only when neither the field nor the object is
                // loaded yet.
                if (m_Lazy_XMLDefinition == false && LazyLoaded() == false)
                    LoadLazyProperties(true);

                return m_XMLDefinition;
			}
			set {
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();

				if ( CanChange(true) ) 
				{
					m_XMLDefinition = value;
                    // Setting both flags keeps the new value from being dropped by
                    // FreeUnchangedLazyProperties or replaced by LoadLazy without refresh.
                    m_Lazy_XMLDefinition = true;
					m_Changed_XMLDefinition = true;
					SetChanged();
				}
			}
		}

		public Guid IDXMLDefinition
		{
			get {
                OnAccess();
				return m_IDXMLDefinition;
			}
			set {
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();

				if ( CanChange(true) ) 
				{
					m_IDXMLDefinition = value;
					SetChanged();
				}
			}
		}

		public SsoRolePermissions SsoRolePermissions
		{
			get
			{
				// Created once, and only for a non-empty id, so a record with an empty id returns
				// null. It is filtered on IDPerm equal to the upper-case id, and !IsNew is passed
				// to Init.
				if (m_SsoRolePermissions == null && Identification() != Guid.Empty)
				{
					m_SsoRolePermissions = Root().Factory.CreateSsoRolePermissions(this, IsReadOnly);
					m_SsoRolePermissions.Init(WC_PREFIX + "IDPerm='" + Identification().ToString().ToUpper() + "'", !IsNew);
				}
				return m_SsoRolePermissions;
			}
		}

		public string NameByCulture(string culture)
            {
                // Reading XMLDefinition may trigger lazy loading. A null lookup result falls back
                // to the Name column, for example when the XML has no entry for the culture.
                string ret = PermissionXML.Name(XMLDefinition, culture);
                if(ret==null)
                    ret = Name;
                return ret;
			}

		public string DescriptionByCulture(string culture)
			{
                // Uses the same lookup as NameByCulture, falling back to the Description column
                // when the XML yields null.
                string ret = PermissionXML.Description(XMLDefinition, culture);
                if(ret==null)
                    ret = Description;
                return ret;
			}
	}
}
